/*
 * Runs one gameplay level. Start sets up ads, audio and the shared static state, then
 * LevelIntialize places the truck, activates the level object and sets its timer and passenger
 * count. Each frame, Update polls StaticVariables for three outcomes: time below zero opens a
 * rewarded-ad offer, GameOverWater opens the fail screen, and isLevelCompleted with time left
 * opens the success screen and pays coins. Each pause-like screen sets Time.timeScale to 0 and
 * hides the on-screen controls, and the matching button handler restores both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using admob;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Shows the rounded total coin balance after a completed level, not just the coins earned in
    /// that level.
    /// </summary>
    public Text LevelcompleteText;
    public GameObject FailScreen, SuccessScreen, PauseScreen, ObjectiveScreen,
        MainCamera, ExitDialog, Sound, Loading, ControlBtn, RewardedAdScreen;

    /// <summary>
    /// Levels is indexed by levelId - 1 and LevelPosition by levelId - 2, so level 1 has no spawn
    /// entry. The first four GameControls entries are hidden through their Image; later entries are
    /// hidden by deactivating the object.
    /// </summary>
    public GameObject[] Levels, Truck, GameControls, LevelPosition;
    public Sprite SoundOn, SoundOff, Tilt, Rightleft, Steering;

    /// <summary>
    /// Cycled by changeControl through 0, 1, 2 and back to 0.
    /// </summary>
    private int controlMode;
    private AudioSource audio;
    /// <summary>
    /// Lets the rewarded-ad offer open at most once per scene load, because only Update clears it.
    /// </summary>
    private bool timeCheck = true;

    void Start()
    {
        Admob.Instance().initAdmob("YOUR_ADMOB_BANNER_UNIT_ID",
            "YOUR_ADMOB_INTERSTITIAL_UNIT_ID");
        Admob.Instance().loadInterstitial();

        // The AudioSource is read from MainCamera, so that field must be assigned before Start
        // runs.
        audio = MainCamera.GetComponent<AudioSource>();
        controlMode = 0;
        timeCheck = true;

        // Clears any global audio pause, so sound plays again after a scene reload.
        AudioListener.pause = false;

        // Applies the mute choice kept in StaticVariables by the menus to this scene's camera
        // audio.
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

        // reset runs before LevelIntialize, so the per-run flags are cleared before the level
        // values are written. It does not touch targetTime, TotalTime or TotalPassengerPark.
        StaticVariables.reset();

        LevelIntialize();
    }

    void Update()
    {
        // Reacts only when targetTime is below zero. A value of exactly 0 passes neither this
        // check nor the success check below.
        if (StaticVariables.targetTime < 0)
        {
            if (timeCheck)
            {
                // timeCheck is cleared first, so later frames where targetTime stays negative do
                // not reopen the offer.
                timeCheck = false;
                Time.timeScale = 0;
                GameControlsDisable();
                RewardedAdScreen.SetActive(true);
            }
        }

        // isGameOver is set at once, so the fail screen and its ad run on one frame only.
        // RewardedAdNo reaches this branch through GameOver.
        if (StaticVariables.GameOverWater == true && StaticVariables.isGameOver == false)
        {
            StaticVariables.isGameOver = true;
            Time.timeScale = 0;
            GameControlsDisable();
            FailScreen.SetActive(true);

            // Prefers a Unity Ads video and falls back to an Admob interstitial only if the video
            // is not ready. If neither is ready, no ad shows. The success path and PauseGame make
            // the same choice.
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
        }

        // Clearing isLevelCompleted makes this block run once per completion, because Update keeps
        // running while Time.timeScale is 0.
        if ((StaticVariables.targetTime) > 0 && StaticVariables.isLevelCompleted == true)
        {
            StaticVariables.isLevelCompleted = false;
            Time.timeScale = 0;
            GameControlsDisable();
            SuccessScreen.SetActive(true);

            // The joystick is found by tag, so an object tagged Joystick that has an ETCJoystick
            // must exist in the scene when this runs.
            GameObject.FindGameObjectWithTag("Joystick").GetComponent<ETCJoystick>().activated = false;
            GameObject.FindGameObjectWithTag("Joystick").GetComponent<ETCJoystick>().visible = false;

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

            // Adds (TotalTime - targetTime) * 10 plus TotalPassengerPark * 1000 to the stored
            // coins. For example, level 3 starts at 400; finishing with 150 left gives 250 * 10 +
            // 4 * 1000 = 6500 coins.
            float Coins = PlayerPrefs.GetFloat("Coins");
            Coins = Coins + ((StaticVariables.TotalTime - StaticVariables.targetTime) * 10) + (StaticVariables.TotalPassengerPark * 1000);
            PlayerPrefs.SetFloat("Coins", Coins);

            LevelcompleteText.text = Mathf.Round(PlayerPrefs.GetFloat("Coins")).ToString();

            // Unlocks the next level only when the level just finished equals UnlockedLevels. With
            // UnlockedLevels at 3, finishing level 3 stores 4, while replaying level 2 leaves it
            // at 3.
            if (PlayerPrefs.GetInt("UnlockedLevels") == StaticVariables.levelId)
            {
                PlayerPrefs.SetInt("UnlockedLevels", PlayerPrefs.GetInt("UnlockedLevels") + 1);
            }
        }
    }

    public void LevelIntialize()
    {
        // Level 1 keeps the truck where the scene places it. Level n moves the truck to
        // LevelPosition[n - 2], so level 3 uses LevelPosition[1].
        if (StaticVariables.levelId > 1)
        {
            GameObject.FindGameObjectWithTag("Truck").transform.position = LevelPosition[StaticVariables.levelId - 2].transform.position;
            GameObject.FindGameObjectWithTag("Truck").transform.rotation = LevelPosition[StaticVariables.levelId - 2].transform.rotation;
        }

        // Each case activates Levels[levelId - 1] and sets targetTime to 400; only
        // TotalPassengerPark differs (2, 3, 4, 5, 5, 6, 7, 8, 9, 10 for levels 1 to 10). A levelId
        // outside 1 to 10 activates nothing and leaves targetTime at its previous value.
        switch (StaticVariables.levelId)
        {
            case 1: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 2;
                break;

            case 2: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 3;
                break;

            case 3: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 4;
                break;

            case 4: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 5;
                break;

            case 5: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 5;
                break;

            case 6: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 6;
                break;

            case 7: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 7;
                break;

            case 8: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 8;
                break;
            case 9: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 9;
                break;
            case 10: Levels[StaticVariables.levelId - 1].SetActive(true);
                StaticVariables.targetTime = 400;

                StaticVariables.TotalPassengerPark = 10;
                break;
        }

        // Every level's TotalTime is the time it starts with, set in the switch above.
        StaticVariables.TotalTime = StaticVariables.targetTime;
    }

    /// <summary>
    /// Freezes play and writes the current level's task into the first child Text of
    /// ObjectiveScreen. OkButtonClicked undoes the freeze and hides the screen. A levelId outside 1
    /// to 10 leaves the text unchanged.
    /// </summary>
    public void ObjectiveToDisplay()
    {
        Time.timeScale = 0;
        GameControlsDisable();
        ObjectiveScreen.SetActive(true);

        switch (StaticVariables.levelId)
        {
            case 1:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Zebra into Truck and Transport to Zoo";
                break;
            case 2:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Elephant into Truck and Transport to Zoo";
                break;
            case 3:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Lion into Truck and Transport to Zoo";
                break;
            case 4:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Rhinoceros into Truck and Transport to Zoo";
                break;
            case 5:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Stag into Truck and Transport to Zoo";
                break;
            case 6:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Fox into Truck and Transport to Zoo";
                break;
            case 7:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Wolf into Truck and Transport to Zoo";
                break;
            case 8:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Bear into Truck and Transport to Zoo";
                break;
            case 9:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Sheep into Truck and Transport to Zoo";
                break;
            case 10:
                ObjectiveScreen.transform.GetChild(0).GetComponent<Text>().text = "Load Cow into Truck and Transport to Zoo";
                break;
        }
    }

    public void OkButtonClicked()
    {
        Time.timeScale = 1;
        GameControlsEnable();
        ObjectiveScreen.SetActive(false);
    }

    /// <summary>
    /// Entries 0 to 3 stay active and only their Image is hidden; later entries are deactivated.
    /// GameControlsEnable reverses the same split, so both methods must use the same index
    /// boundary.
    /// </summary>
    public void GameControlsDisable()
    {
        for (int i = 0; i < GameControls.Length; i++)
        {
            if (i < 4)
            {
                GameControls[i].GetComponent<Image>().enabled = false;
            }
            else
            {
                GameControls[i].SetActive(false);
            }
        }
    }

    public void GameControlsEnable()
    {
        for (int i = 0; i < GameControls.Length; i++)
        {
            if (i < 4)
            {
                GameControls[i].GetComponent<Image>().enabled = true;
            }
            else
            {
                GameControls[i].SetActive(true);
            }
        }
    }

    /// <summary>
    /// Besides freezing play and hiding the controls, this hides the joystick in joystick mode and
    /// turns off wheel steering when it is active. ResumeGame restores each one using the same
    /// flags.
    /// </summary>
    public void PauseGame()
    {
        PauseScreen.SetActive(true);
        Time.timeScale = 0;

        GameControlsDisable();

        if (StaticVariables.joyStickControl == true)
        {
            GameObject.FindGameObjectWithTag("Joystick").GetComponent<ETCJoystick>().activated = false;
            GameObject.FindGameObjectWithTag("Joystick").GetComponent<ETCJoystick>().visible = false;
        }

        if (StaticVariables.SteerControlActive == true)
        {
            GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
        }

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

    }

    public void ResumeGame()
    {
        PauseScreen.SetActive(false);
        Time.timeScale = 1;

        // In joystick mode, the button controls hidden by PauseGame stay hidden and the joystick
        // is shown again instead.
        if (StaticVariables.joyStickControl == false)
        {
            GameControlsEnable();
        }
        else
        {
            GameObject.FindGameObjectWithTag("Joystick").GetComponent<ETCJoystick>().activated = true;
            GameObject.FindGameObjectWithTag("Joystick").GetComponent<ETCJoystick>().visible = true;
        }

        // In joystick mode, GameControls[0] is deactivated as a whole object, not just through its
        // Image.
        if (StaticVariables.joyStickControl == true)
        {
            GameControls[0].SetActive(false);
        }

        // SteerControlActive is set by changeControl, so the wheel comes back only if wheel
        // steering is the chosen mode.
        if (StaticVariables.SteerControlActive == true)
        {
            GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
        }
    }

    /// <summary>
    /// Reloading the scene runs Start again, which resets the shared flags and sets up the same
    /// levelId.
    /// </summary>
    public void RestartGame()
    {
        Application.LoadLevel(Application.loadedLevel);
    }

    /// <summary>
    /// Loads build index 2 every time, whatever level was just played.
    /// </summary>
    public void Next()
    {
        Application.LoadLevel(2);
    }

    /// <summary>
    /// Both flags make MainMenuScript try an interstitial and show its loading screen when the menu
    /// starts.
    /// </summary>
    public void Home()
    {
        StaticVariables.MainMenuBool = true;
        StaticVariables.Splashbool = true;
        Application.LoadLevel("MainMenu");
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
    /// Only SoundToggle and the button sprite change here. The camera AudioSource and audioMute,
    /// which Start reads, stay as they are.
    /// </summary>
    public void SoundBtn()
    {
        if(StaticVariables.SoundToggle == true)
        {
            StaticVariables.SoundToggle = false;
            Sound.GetComponent<Image>().sprite = SoundOff;
        }
        else
        {
            StaticVariables.SoundToggle = true;
            Sound.GetComponent<Image>().sprite = SoundOn;
        }
    }

    /// <summary>
    /// Cycles through three modes, one per press: wheel steering, then accelerometer steering, then
    /// neither. controlMode starts at 0 in Start, so the first press in a run always picks wheel
    /// steering.
    /// </summary>
    public void changeControl()
    {
        if(controlMode == 0)
        {
            ControlBtn.GetComponent<Image>().sprite = Tilt;
            GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
            GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            StaticVariables.SteerControlActive = true;
        }
        else if (controlMode == 1)
        {
            ControlBtn.GetComponent<Image>().sprite = Rightleft;
            GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
            StaticVariables.SteerControlActive = false;
        }
        else
        {
            ControlBtn.GetComponent<Image>().sprite = Steering;
            GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
            GameObject.FindGameObjectWithTag("Truck").GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
            StaticVariables.SteerControlActive = false;
        }

        // Advances after the chosen branch runs and wraps 3 back to 0.
        controlMode++;

        if(controlMode == 3)
        {
            controlMode = 0;
        }   
    }

    /// <summary>
    /// Unfreezes time and hands over to the AdManager on this GameObject.
    /// </summary>
    public void RewardedAdYes()
    {
        Time.timeScale = 1;
        RewardedAdScreen.SetActive(false);
        GetComponent<AdManager>().ShowAd();
    }

    /// <summary>
    /// Time.timeScale is set to 1 before Invoke because Invoke counts scaled time and never fires
    /// while time is frozen. One second later, GameOver sets GameOverWater and Update shows the
    /// fail screen.
    /// </summary>
    public void RewardedAdNo()
    {
        Time.timeScale = 1;
        RewardedAdScreen.SetActive(false);
        Invoke("GameOver",1);
    }

    void GameOver()
    {
        StaticVariables.GameOverWater = true;
    }

    public void RateUS()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.zootruck");
    }
}
