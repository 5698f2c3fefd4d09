// Stand-ins for NGUI's UISprite, LeanTween and Unity Ads (an ad service): only what the scripts use.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UISprite : MonoBehaviour
{
    public float fillAmount = 1;
    public string spriteName;
}

public static class LeanTween
{
    internal class Tween
    {
        public GameObject gameObject;
        public Action<float> callback;
        public float from, to, time, elapsed;
    }

    internal static List<Tween> tweens = new List<Tween>();

    /// <summary>
    /// Returns nothing here, unlike LeanTween, whose value call returns a tween description to
    /// chain settings on.
    /// </summary>
    public static void value(GameObject gameObject, Action<float> callback, float from, float to, float time)
    {
        tweens.Add(new Tween { gameObject = gameObject, callback = callback, from = from, to = to, time = time });
    }

    public static void cancel(GameObject gameObject)
    {
        tweens.RemoveAll(t => t.gameObject == gameObject);
    }

    // Runs in scaled time and ends on the last value.
    internal static void Advance(float dt)
    {
        foreach (var t in tweens.ToArray())
        {
            t.elapsed = Math.Min(t.elapsed + dt, t.time);
            t.callback(t.from + (t.to - t.from) * t.elapsed / t.time);
            if (t.elapsed >= t.time) tweens.Remove(t);
        }
    }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        static bool initialized;

        /// <summary>
        /// Always true here, unlike Unity Ads, which reports support by platform.
        /// </summary>
        public static bool isSupported { get { return true; } }

        public static void Initialize(string gameId) { initialized = true; }

        /// <summary>
        /// True as soon as Initialize has run, unlike Unity Ads, which waits until an ad is ready.
        /// </summary>
        public static bool IsReady() { return initialized; }

        public static void Show() { Console.WriteLine("Unity ad shown"); }
    }
}
