/*
 * Bridges to a native Android SDK through Unity's JNI helpers. The constructor caches the current
 * Unity activity and the SDK and ad Java classes. startSDK calls the SDK's static init with the
 * activity and an SDKListener proxy. The proxy forwards onSuccess and onError callbacks from Java
 * to the C# ISDKListener. exitApp and showTest pass the activity on to static methods of the ad
 * class.
 */
using SDK.Common;
using System;
using UnityEngine;

namespace SDK.Android
{
	#region Public Classes

	internal class AndroidSDKClient : SDKClient
	{
		private AndroidJavaObject activity;
		private AndroidJavaClass sdk;
		private AndroidJavaClass ads;
		private ISDKListener listener;

		public AndroidSDKClient (ISDKListener listener)
		{
			this.listener = listener;

			AndroidJavaClass UnityPlayer = new AndroidJavaClass (Utils.UnityActivityClassName);
			this.activity = UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
			this.sdk = new AndroidJavaClass (Utils.SDKClassName);
			this.ads = new AndroidJavaClass (Utils.AdsClassName);
		}

		public void startSDK ()
		{
			this.sdk.CallStatic ("init", this.activity,"g", new SDKListener(this.listener));
		}

		public void exitApp ()
		{
			this.ads.CallStatic ("onBackPress", this.activity);
		}

        public void showTest(String str)
        {
            this.ads.CallStatic("showTest", this.activity,str);
        } 
	}

	#endregion

	#region Inner Classes

	/// <summary>
	/// Unity calls these methods by name when Java invokes the matching methods of the listener
	/// interface.
	/// </summary>
	internal class SDKListener : AndroidJavaProxy
	{
		private ISDKListener listener;

		internal SDKListener (ISDKListener listener) : base (Utils.SDKListenerClassName)
		{
			this.listener = listener;
		}

		private void onSuccess ()
		{
			this.listener.onSuccess ();
		}

		private void onError ()
		{
			this.listener.onError ();
		}
	}

	#endregion

	#region Utils Functions

	class Utils
	{
		public const string SDKClassName = "com.inhouse.sdk.InHouseSDK";
		public const string AdsClassName = "com.inhouse.sdk.InHouseAd";
		public const string AdsListenerClassName = "com.inhouse.sdk.AdsListener";
		public const string SDKListenerClassName = "com.inhouse.sdk.RequestListener";
		public const string UnityActivityClassName = "com.unity3d.player.UnityPlayer";
	}

	#endregion
}
