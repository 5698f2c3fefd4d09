using SDK.Common;
using System;
using UnityEngine;

namespace SDK.Android
{
	#region Public Classes

	/// <summary>
	/// Android implementation of IntertitialAdClient. Each call goes to a static Java method on the
	/// ads class, with the current Unity activity as the first argument.
	/// </summary>
	internal class AndroidInterstitialAdClient : IntertitialAdClient
	{
		private AndroidJavaObject activity;
		private AndroidJavaClass ads;
		private IAdListener listener;

		public AndroidInterstitialAdClient (IAdListener listener)
		{
			this.listener = listener;

			AndroidJavaClass UnityPlayer = new AndroidJavaClass (Utils.UnityActivityClassName);
			this.activity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			this.ads = new AndroidJavaClass (Utils.AdsClassName);
		}

		public void setAdListener ()
		{
			// The C# listener is wrapped in a proxy so the Java side can call back into it.
			this.ads.CallStatic ("setAdListener", this.activity, new AdsListener (this.listener));
		}

		public void loadAds (String placement)
		{
			this.ads.CallStatic ("loadAds", this.activity, placement);
		}

		public void showAds (String placement)
		{
			this.ads.CallStatic ("showAds", this.activity, placement);
		}

		public void loadAndShowAds (String placement)
		{
			this.ads.CallStatic ("loadAndShowAds", this.activity, placement);
		}

		public void showTest (String str)
		{
			this.ads.CallStatic ("showTest", this.activity, str);
		}
	}

	#endregion

	#region Inner Classes

	/// <summary>
	/// AndroidJavaProxy matches Java callbacks by method name, so these names must stay.
	/// </summary>
	internal class AdsListener : AndroidJavaProxy
	{
		private IAdListener listener;

		internal AdsListener (IAdListener listener) : base (Utils.AdsListenerClassName)
		{
			this.listener = listener;
		}

		private void onAdLoaded (String placement)
		{
			this.listener.onAdLoaded (placement);
		}

		private void onAdError (String placement, String error)
		{
			this.listener.onAdError (placement, error);
		}

		private void onAdDismissed (String placement)
		{
			this.listener.onAdDismissed (placement);
		}
	}

	#endregion
}
