/*
 * Splash scene startup. Initializes Admob with a top-centre banner and loads an interstitial,
 * initializes Unity Ads and logs its state, and unfreezes time. A coroutine then waits two seconds
 * and loads the next scene in build order.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
using admob;
using ChartboostSDK;

public class SplashScript : MonoBehaviour {

    // Use this for initialization
    void Start()
    {
        Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_UNIT_ID",
                 "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        Admob.Instance().loadInterstitial();

        Advertisement.Initialize("YOUR_UNITY_ADS_GAME_ID");
        Debug.Log("Unity Ads initialized: " + Advertisement.isInitialized);
        Debug.Log("Unity Ads is supported: " + Advertisement.isSupported);
        Debug.Log("Unity Ads test mode enabled: " + Advertisement.testMode);

        Time.timeScale = 1;
      
        StartCoroutine(LoadMainMenu());
    }

    // Update is called once per frame
    void Update()
    {

    }

    IEnumerator LoadMainMenu()
    {
        // WaitForSeconds counts scaled time, so it relies on the Time.timeScale = 1 set in Start.
        yield return new WaitForSeconds(2);

        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
    }
}
