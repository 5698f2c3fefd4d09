using SDK.Android;
using SDK.Common;

namespace SDK
{
	/// <summary>
	/// Factory to get SDKClient respective to platform
	/// </summary>
	class SDKClientFactory
	{
		/// <summary>
		/// This always returns the Android client. No other platform is chosen here.
		/// </summary>
		internal static SDKClient GetISDKClient (ISDKListener listener)
		{
			return new AndroidSDKClient (listener);
		}
		internal static IntertitialAdClient GetIAdClient (IAdListener listener)
		{
			return new AndroidInterstitialAdClient (listener);
		}
	}
}
