/*
 * Runs the main menu. It restores time after a paused game, shows the sound setting on a button
 * sprite, and on the first visit initialises Unity Ads and the ad SDK. Each visit preloads the
 * go_to_play interstitial if the SDK object exists. Play shows that ad when it has loaded and
 * leaves the scene change to the dismissed or error handler; otherwise the game scene loads
 * directly.
 */
using System;
using SDK;
using SDK.Api;
using SDK.Common;
using UnityEngine;
using UnityEngine.Advertisements;

public class MenuControl : MonoBehaviour
{
    /// <summary>
    /// Static, so it survives scene reloads and the one-time setup in Start runs only on the first
    /// menu visit.
    /// </summary>
    static int countPlay = 0;
    public UISprite _soundImg;
    SDK.Api.InterstitialAdControl interAdControl;
    bool isLoadedPlayGame;

    void Start()
    {
        Time.timeScale = 1;

        if (AudioControl.enablesound)
        {
            _soundImg.spriteName = "4";
        }
        else
        {
            _soundImg.spriteName = "5";
        }

        if (countPlay == 0)
        {
            countPlay++;
            if (Advertisement.isSupported)
            {
                Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");

            }
            sdkControl = new SDK.Api.SDKControl();
            sdkControl.onSuccess += HandleOnSuccess;
            sdkControl.onError += HandleOnError;
            sdkControl.startSDK();
            countPlay++;

        }
        interAdControl = new SDK.Api.InterstitialAdControl();
        interAdControl.setAdListener();
        interAdControl.AdLoaded += HandleAdLoaded;
        interAdControl.AdError += HandleAdError;
        interAdControl.AdDismissed += HandleAdDismissed;
        // sdkControl is static, so on later menu visits the preload starts straight away.
        if (sdkControl != null)
        {
            interAdControl.loadAds("go_to_play");
        }
    }
    private static SDK.Api.SDKControl sdkControl = null;
    void Update()
    {
        // The Android back key is reported as Escape, so it quits from the menu.
        if (Input.GetKeyDown(KeyCode.Escape))
        {

            Application.Quit();
        }
    }


    public void Play()
    {
        // Set only by HandleAdLoaded for go_to_play.
        if (isLoadedPlayGame)
        {
            interAdControl.showAds("go_to_play");
        }
        else
        {
            Application.LoadLevel("a");
        }
        AudioControl.Instance.OppenSound("bt");
    }

    public void rate()
    {
        AudioControl.Instance.OppenSound("bt");
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.fightergame");

    }

    public void sound()
    {

        // Turning sound on restarts the menu music and plays the click; turning it off stops every
        // sound.
        AudioControl.enablesound = !AudioControl.enablesound;

        if (AudioControl.enablesound)
        {
            AudioControl.Instance.OppenSound("527_bgm_a");
            AudioControl.Instance.OppenSound("bt");
            _soundImg.spriteName = "4";
        }
        else
        {

            AudioControl.Instance.StopAllSound();
            _soundImg.spriteName = "5";
        }
    }
    /// <summary>
    /// Once the SDK starts, the start_app ad is loaded and shown, and go_to_play is loaded for the
    /// Play button.
    /// </summary>
    public void HandleOnSuccess(System.Object sender, System.EventArgs args)
    {
        interAdControl.loadAndShowAds("start_app");
        interAdControl.loadAds("go_to_play");
        sdkControl.showTest("HandleOnSuccess");
    }
    public void HandleOnError(System.Object sender, System.EventArgs args)
    {

        sdkControl.showTest("HandleOnError");
    }

    public void HandleAdLoaded(System.Object sender, AdListenerEventAgr args)
    {
        if (args.param == "go_to_play")
        {
            isLoadedPlayGame = true;
        }
        interAdControl.showTest("HandleAdLoaded event received with param = " + args.param);
    }

    public void HandleAdError(System.Object sender, AdListenerEventAgr args)
    {
        if (args.param == "go_to_play")
        {
            // Only a failure after the ad has loaded moves to the game scene, since Play is then
            // waiting on the ad. A failure during preload leaves isLoadedPlayGame false, and Play
            // loads directly.
            if (isLoadedPlayGame)
            {
                Application.LoadLevel("a");
                isLoadedPlayGame = false;
            }
        }

        interAdControl.showTest("HandleAdFailed event received with param = " + args.param + " - " + args.error);
    }
    public void HandleAdDismissed(System.Object sender, AdListenerEventAgr args)
    {
        if (args.param == "go_to_play")
        {
            Application.LoadLevel("a");
            isLoadedPlayGame = false;
        }

        interAdControl.showTest("HandleAdDismissed event received with param = " + args.param);
    }

}
