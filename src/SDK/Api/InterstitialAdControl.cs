using SDK.Common;
using System;

namespace SDK.Api
{
	/// <summary>
	/// The placement an ad answer is for, and the error's message when it failed.
	/// </summary>
	public class AdListenerEventAgr : EventArgs
	{
		public String param;
		public String error;
	}

	/// <summary>
	/// Loads and shows interstitial ads through the platform's client and raises AdLoaded, AdError
	/// and AdDismissed with the answers.
	/// </summary>
	public class InterstitialAdControl : IAdListener
	{
		private IntertitialAdClient client;

		public event EventHandler<AdListenerEventAgr> AdLoaded;

		public event EventHandler<AdListenerEventAgr> AdError;

		public event EventHandler<AdListenerEventAgr> AdDismissed;

		public InterstitialAdControl ()
		{
			this.client = SDKClientFactory.GetIAdClient (this);
		}

		public void setAdListener ()
		{
			this.client.setAdListener ();
		}

		public void loadAds (String placement)
		{
			this.client.loadAds (placement);
		}

		public void showAds (String placement)
		{
			this.client.showAds (placement);
		}

		public void loadAndShowAds (String placement)
		{
			this.client.loadAndShowAds (placement);
		}

		public void showTest (String str)
		{
			this.client.showTest (str);
		}

		public void onAdLoaded (String placement)
		{
			Raise (this.AdLoaded, placement, null);
		}

		public void onAdError (String placement, String error)
		{
			Raise (this.AdError, placement, error);
		}

		public void onAdDismissed (String placement)
		{
			Raise (this.AdDismissed, placement, null);
		}

		private void Raise (EventHandler<AdListenerEventAgr> handler, String placement, String error)
		{
			if (handler != null) {
				handler (this, new AdListenerEventAgr { param = placement, error = error });
			}
		}
	}
}
