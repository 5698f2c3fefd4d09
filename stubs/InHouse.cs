// Stand-in for the Java side of the in-house ad SDK (an ad service): no ads are fetched.
// Its answers reach the listener on a later frame, never inside the call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace com.inhouse.sdk
{
    public class InHouseSDK
    {
        public static void init(AndroidJavaObject activity, string key, AndroidJavaProxy listener)
        {
            Engine.Later(() => listener.Invoke("onSuccess"));
        }
    }

    public class InHouseAd
    {
        static AndroidJavaProxy listener;
        static HashSet<string> loaded = new HashSet<string>();

        public static void setAdListener(AndroidJavaObject activity, AndroidJavaProxy adsListener) { listener = adsListener; }

        public static void loadAds(AndroidJavaObject activity, string placement)
        {
            loaded.Add(placement);
            Answer("onAdLoaded", placement);
        }

        public static void showAds(AndroidJavaObject activity, string placement)
        {
            if (loaded.Remove(placement))
            {
                Console.WriteLine("ad shown: " + placement);
                Answer("onAdDismissed", placement);
            }
            else
            {
                Answer("onAdError", placement, "no ad loaded for " + placement);
            }
        }

        public static void loadAndShowAds(AndroidJavaObject activity, string placement)
        {
            loadAds(activity, placement);
            showAds(activity, placement);
        }

        public static void showTest(AndroidJavaObject activity, string text) { Console.WriteLine("test: " + text); }

        static void Answer(string method, params object[] args)
        {
            Engine.Later(() => listener.Invoke(method, args));
        }
    }
}
