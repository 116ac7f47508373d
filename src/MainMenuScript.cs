/*
 * Main menu. Start shows an Admob banner. When StaticVariables.MainMenuBool is set, it tries an
 * interstitial and, if Splashbool is also set, shows the loading screen until Loading hides it
 * four seconds later. The sound button flips StaticVariables.audioMute, which the level-select and
 * gameplay scenes read in their own Start, and Play opens the next scene in build order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;
using ChartboostSDK;

public class MainMenuScript : MonoBehaviour {

    public GameObject LoadingScreen, Sound, ExitDialog;
    public Sprite SoundOn, SoundOff;

    AudioSource audio;

    // Use this for initialization

    void Start()
    {
        Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_UNIT_ID",
            "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        Admob.Instance().showBannerRelative(AdSize.Banner, AdPosition.TOP_CENTER, 0, "defaultBanner");
        Admob.Instance().loadInterstitial();
        audio = GetComponent<AudioSource>();

        Time.timeScale = 1;

        // GameManager.Home sets both flags before loading this scene, and nothing in this class
        // sets MainMenuBool back to false.
        if (StaticVariables.MainMenuBool)
        {
            if (Admob.Instance().isInterstitialReady())
            {
                Admob.Instance().showInterstitial();
            }

            if (StaticVariables.Splashbool == true)
            {
                LoadingScreen.SetActive(true);
            }

            Invoke("Loading", 4);
        }

        // Shows the stored mute state on both the audio source and the button sprite.
        if (StaticVariables.audioMute)
        {
            audio.mute = true;
            StaticVariables.audioMute = true;
            Sound.GetComponent<Image>().sprite = SoundOff;
        }
        else
        {
            audio.mute = false;
            StaticVariables.audioMute = false;
            Sound.GetComponent<Image>().sprite = SoundOn;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Play()
    {
        LoadingScreen.SetActive(true);
        Application.LoadLevel(SceneManager.GetActiveScene().buildIndex + 1);
    }

    public void MoreApps()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample+Developer");
    }

    public void RateUS()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zootruck");
    }


    /// <summary>
    /// Flips the shared audioMute flag, so the change carries into later scenes as well as this
    /// one.
    /// </summary>
    public void SoundBtn()
    {
        if (StaticVariables.audioMute)
        {
            audio.mute = false;
            StaticVariables.audioMute = false;
            Sound.GetComponent<Image>().sprite = SoundOn;
        }
        else
        {
            audio.mute = true;
            StaticVariables.audioMute = true;
            Sound.GetComponent<Image>().sprite = SoundOff;
        }
    }

    public void ExitBtn()
    {
        ExitDialog.SetActive(true);
    }

    public void YesBtn()
    {
        Application.Quit();
    }

    public void NoBtn()
    {
        ExitDialog.SetActive(false);
    }

    /// <summary>
    /// Clearing Splashbool means a later Start with MainMenuBool still set skips the loading screen
    /// until Home sets the flag again.
    /// </summary>
    public void Loading()
    {
        StaticVariables.Splashbool = false;
        LoadingScreen.SetActive(false);
    }
}
