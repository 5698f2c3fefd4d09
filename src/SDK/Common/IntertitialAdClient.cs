using System;

namespace SDK.Common
{
	/// <summary>
	/// What a platform's interstitial ad client does. Each placement is named by a string.
	/// </summary>
	public interface IntertitialAdClient
	{
		void setAdListener ();

		void loadAds (String placement);

		void showAds (String placement);

		void loadAndShowAds (String placement);

		void showTest (String str);
	}

	/// <summary>
	/// Receives the ad answers, each with the placement's name.
	/// </summary>
	public interface IAdListener
	{
		void onAdLoaded (String placement);

		void onAdError (String placement, String error);

		void onAdDismissed (String placement);
	}
}
