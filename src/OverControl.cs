/*
 * Shows the end-of-level panel and handles its buttons. init pauses time, shows lb[0] and nect for
 * a = 0 or lb[1] alone otherwise, and starts loading two interstitials. Home and Next show the
 * matching ad if it has loaded, and the dismissed or error handler then changes scene and restores
 * time. Without a loaded ad they change scene at once.
 */
using UnityEngine;

public class OverControl : MonoBehaviour
{

    public GameObject[] lb;

    public GameObject nect;
    SDK.Api.InterstitialAdControl interAdControl;
    bool isLoadedBackToMenu;
    bool isLoadedNextLevel;
    public void init(int a)
    {
        // Time stays stopped until a scene change sets timeScale back to 1.
        Time.timeScale = 0;

        if (a == 0)
        {

            lb[0].SetActive(true);
            lb[1].SetActive(false);
            // nect may be left unassigned, so it is checked before use.
            if (nect != null)
            {
                nect.SetActive(true);
            }
        }
        else
        {
            lb[0].SetActive(false);
            lb[1].SetActive(true);
            if (nect != null)
            {
                nect.SetActive(false);
            }

        }
        // Each init call builds a new ad control and subscribes to it.
        interAdControl = new SDK.Api.InterstitialAdControl();
        interAdControl.setAdListener();
        interAdControl.AdLoaded += HandleAdLoaded;
        interAdControl.AdError += HandleAdError;
        interAdControl.AdDismissed += HandleAdDismissed;
        interAdControl.loadAds("back_to_menu");
        interAdControl.loadAds("next_level");
    }

    public void Home()
    {
        // A loaded ad delays the scene change until the ad is dismissed or fails. The flag stays
        // set, so HandleAdError still loads the menu when the ad fails to show.
        if (isLoadedBackToMenu)
        {
            interAdControl.showAds("back_to_menu");
        }
        else
        {
            Application.LoadLevel("menu");
            Time.timeScale = 1;
        }
    }

    public void replay()
    {

        // Reloads the current scene index, with no ad.
        Application.LoadLevel(Application.loadedLevel);
        Time.timeScale = 1;
    }

    public void Next()
    {
        if (isLoadedNextLevel)
        {
            interAdControl.showAds("next_level");
        }
        else
        {
            // Loads the next scene index in build order.
            Application.LoadLevel(Application.loadedLevel + 1);
            Time.timeScale = 1;
        }
    }
    public void HandleAdLoaded(System.Object sender, SDK.Api.AdListenerEventAgr args)
    {
        if (args.param == "back_to_menu")
        {
            isLoadedBackToMenu = true;
        }
        else if (args.param == "next_level")
        {
            isLoadedNextLevel = true;
        }
        interAdControl.showTest("HandleAdLoaded event received with param = " + args.param);
    }

    public void HandleAdError(System.Object sender, SDK.Api.AdListenerEventAgr args)
    {
        if (args.param == "back_to_menu")
        {
            if (isLoadedBackToMenu)
            {
                Application.LoadLevel("menu");
                Time.timeScale = 1;
            }
        }
        else if (args.param == "next_level")
        {
            {
                // Only a failure after loading moves on; a preload failure leaves
                // isLoadedNextLevel false, so Next loads directly.
                if (isLoadedNextLevel)
                {
                    Application.LoadLevel(Application.loadedLevel + 1);
                    Time.timeScale = 1;
                }
            }
        }
        interAdControl.showTest("HandleAdFailed event received with param = " + args.param + " - " + args.error);
    }
    public void HandleAdDismissed(System.Object sender, SDK.Api.AdListenerEventAgr args)
    {
        if (args.param == "back_to_menu")
        {
            Application.LoadLevel("menu");
            Time.timeScale = 1;
        }
        else if (args.param == "next_level")
        {
            Application.LoadLevel(Application.loadedLevel + 1);
            Time.timeScale = 1;
        }

        interAdControl.showTest("HandleAdDismissed event received with param = " + args.param);
    }
}
