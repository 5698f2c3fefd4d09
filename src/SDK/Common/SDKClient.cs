using System;

namespace SDK.Common
{
	/// <summary>
	/// What a platform's SDK client does: start the SDK and show a test text.
	/// </summary>
	public interface SDKClient
	{
		void startSDK ();

		void showTest (String str);
	}

	/// <summary>
	/// Receives the SDK's answer to startSDK.
	/// </summary>
	public interface ISDKListener
	{
		void onSuccess ();

		void onError ();
	}
}
