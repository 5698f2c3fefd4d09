using SDK.Common;
using System;

namespace SDK.Api
{
	/// <summary>
	/// Starts the SDK through the platform's client and raises onSuccess or onError with its answer.
	/// </summary>
	public class SDKControl : ISDKListener
	{
		private SDKClient client;

		public event EventHandler<EventArgs> onSuccess;

		public event EventHandler<EventArgs> onError;

		public SDKControl ()
		{
			this.client = SDKClientFactory.GetISDKClient (this);
		}

		public void startSDK ()
		{
			this.client.startSDK ();
		}

		public void showTest (String str)
		{
			this.client.showTest (str);
		}

		void ISDKListener.onSuccess ()
		{
			if (this.onSuccess != null) {
				this.onSuccess (this, EventArgs.Empty);
			}
		}

		void ISDKListener.onError ()
		{
			if (this.onError != null) {
				this.onError (this, EventArgs.Empty);
			}
		}
	}
}
