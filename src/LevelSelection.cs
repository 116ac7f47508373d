/*
 * Level-select scene. Start shows an Admob banner, applies the stored mute choice, and unlocks
 * buttons up to the UnlockedLevels value in PlayerPrefs. Each level handler checks that value
 * again and records the choice, then Loading hides the scene objects, shows an ad if one is ready
 * and loads the GamePlay scene four seconds later. The back button rotates among three ad networks
 * through StaticVariables.AdValue, then loads the previous scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;
using ChartboostSDK;

public class LevelSelection : MonoBehaviour
{
    /// <summary>
    /// Index 0 belongs to level 1. LevelButtons is walked up to StaticVariables.MaxLevels entries.
    /// </summary>
    public GameObject[] LevelButtons;
    public GameObject[] Locks;

    public GameObject loadingIMG;
    public GameObject [] SceneObjects;

    int unlockedLevels;

    static int LevelCounterLevelSel;
    public static bool oneTime =true;

    AudioSource audio;
   

    private void Awake()
    {
      
    }

    // Use this for initialization
    void Start()
    {
        Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_UNIT_ID",
            "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        Admob.Instance().loadInterstitial();

        // Unfreezes time in case the previous scene left it at 0; Loading's Invoke depends on
        // this.
        Time.timeScale = 1;
        audio = GetComponent<AudioSource>();

        if (StaticVariables.audioMute)
        {
            audio.mute = true;
            StaticVariables.audioMute = true;
        }
        else
        {
            audio.mute = false;
            StaticVariables.audioMute = false;
        }

        unlockedLevels = PlayerPrefs.GetInt("UnlockedLevels");

        // GetInt returns 0 for a missing key, so a first run stores 1 and level 1 is always open.
        if (unlockedLevels == 0)
        {
            unlockedLevels = 1;
            PlayerPrefs.SetInt("UnlockedLevels", unlockedLevels);
        }

        // Hides the lock overlay of each unlocked level; for example, UnlockedLevels 3 hides
        // Locks[0] to Locks[2].
        for (int i = 0; i < unlockedLevels; i++)
        {
            if (i < unlockedLevels)
            {
                Locks[i].SetActive(false);
            }
        }

        // Only the Button component is toggled, so locked buttons stay visible. With
        // UnlockedLevels 3 and MaxLevels 10, buttons 0 to 2 are enabled and 3 to 9 are disabled.
        for (int i = 0; i < StaticVariables.MaxLevels; i++)
        {
            if (i < unlockedLevels)
            {
                LevelButtons[i].GetComponent<Button>().enabled = true;
            }
            else
            {
                LevelButtons[i].GetComponent<Button>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Deactivates SceneObjects so only the loading image remains, then waits 4 seconds of scaled
    /// time before GamePlayLoad runs.
    /// </summary>
    public void Loading()
    {
        loadingIMG.SetActive(true);
        ObjectsDisable();

        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
        }
        else
        {
            if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
            }
        }
        Invoke("GamePlayLoad", 4);
    }

    void GamePlayLoad()
    {
        Application.LoadLevel("GamePlay");
    }

    /// <summary>
    /// Each LevelN handler re-reads UnlockedLevels and does nothing when N is higher. Otherwise it
    /// stores N as SelectedLevel and as levelId, which GameManager reads when the gameplay scene
    /// starts.
    /// </summary>
    public void LevelOne()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 1)
        {
            return;
        }
        PlayerPrefs.SetInt("SelectedLevel", 1);
        StaticVariables.levelId = 1;
        Loading();
    }

    public void LevelTwo()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 2)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", 2);
        StaticVariables.levelId = 2;
        Loading();
    }

    public void LevelThree()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 3)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", 3);
        StaticVariables.levelId = 3;
        Loading();
    }
    public void LevelFour()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 4)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", 4);
        StaticVariables.levelId = 4;
        Loading();
    }

    public void LevelFive()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 5)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", 5);
        StaticVariables.levelId = 5;
        Loading();
    }
    public void LevelSix()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 6)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", 6);
        StaticVariables.levelId = 6;
        Loading();
    }

    public void LevelSeven()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 7)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", 7);
        StaticVariables.levelId = 7;
        Loading();
    }

    public void LevelEight()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 8)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", 8);
        StaticVariables.levelId = 8;
        Loading();
    }
    public void LevelNine()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 9)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", 9);
        StaticVariables.levelId = 9;
        Loading();
    }
    public void LevelTen()
    {
        int unlocked = PlayerPrefs.GetInt("UnlockedLevels");

        if (unlocked < 10)
        {
            return;
        }

        PlayerPrefs.SetInt("SelectedLevel", 10);
        StaticVariables.levelId = 10;
        Loading();
    }

    public void backbtnfun()
    {
        // AdValue steps 1 to 3 to 2 and back to 1, so successive presses show a Unity Ads video,
        // then a Chartboost interstitial, then an Admob interstitial if ready. Any other value
        // shows nothing and stays unchanged.
        if (StaticVariables.AdValue == 1)
        {
            Advertisement.Show("video");
            StaticVariables.AdValue = 3;
        }
        else
        {
            if (StaticVariables.AdValue == 2)
            {
                if (Admob.Instance().isInterstitialReady())
                {
                    Admob.Instance().showInterstitial();
                }

                StaticVariables.AdValue = 1;
            }
            else
            {
                if (StaticVariables.AdValue == 3)
                {
                    Chartboost.showInterstitial(CBLocation.Default);

                    StaticVariables.AdValue = 2;
                }
            }
        }

        loadingIMG.SetActive(true);
        // Loads the scene one before this one in build order.
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex - 1);
    }

    void ObjectsDisable()
    {
        for(int i = 0; i < SceneObjects.Length;i++)
        {
            SceneObjects[i].SetActive(false);
        }
    }
}
