/*
 * Pins down the edge cases behind the job tests. These cover exact-price purchases, locked levels,
 * the ad rotation on Back, and skipped or failed rewarded ads. They also cover the one-time
 * rewarded offer, fail and success conditions, the clock format, controls on pause, and leaving
 * the parking. Play's constructor runs once per test, so the looping tests reset prefs, statics or
 * the log themselves where a case depends on them. ClockRunOut skips the 400 s countdown by
 * writing targetTime directly after the scene starts.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests : Play
{
    /// <summary>Gameplay with the clock run out and the rewarded-ad offer on screen.</summary>
    static void ClockRunOut()
    {
        Start("GamePlay", "wait 0.1");
        StaticVariables.targetTime = 0.01f;
        Do("wait 0.1");
    }

    [Fact]
    public void Purchase_AtExactlyThePriceShowsTheNoticeForOneSecond()
    {
        // Coins exactly equal to the 5000 price are refused, while 6000 succeeds, so the purchase
        // needs strictly more. The notice hides within 1.1 s and coins stay at 5000.
        PlayerPrefs.SetFloat("Coins", 5000);
        Start("AutoSelection", "wait 0.1", "click AutoSelectionScript.ForwardBtn", "click AutoSelectionScript.SelectBtn");
        Assert.True(Active("Nocoin"));
        Assert.False(Active("RewardAdScreen"));
        Assert.False(Active("SceneObjects1"));
        Do("wait 1.1");
        Assert.False(Active("Nocoin"));
        Assert.True(Active("SceneObjects1"));
        Assert.Equal(5000, Coins);
    }

    [Fact]
    public void LevelButton_AboveUnlockedLevelsDoesNothing()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        Start("LevelSelection", "wait 0.1");
        // Level three is locked with 2 unlocked, so levelId keeps its launch value of 10 and no
        // load starts.
        Do("click LevelSelection.LevelThree", "wait 4.1");
        Assert.Equal(10, StaticVariables.levelId);
        Assert.False(Active("loadingIMG"));
        Assert.Equal("LevelSelection", Engine.scene.name);
    }

    [Fact]
    public void Back_RotatesUnityAdsChartboostAndAdMob()
    {
        // Back rotates through three ad networks in order, and the fourth press wraps to Unity
        // Ads. The rotation survives scene reloads, and clearing the log after Start counts only
        // Back's ad.
        foreach (var ad in new[] { "Unity Ads: show video", "Chartboost: interstitial at Default", "AdMob: interstitial shown", "Unity Ads: show video" })
        {
            Start("LevelSelection", "wait 0.1");
            Engine.log.Clear();
            Do("click LevelSelection.backbtnfun", "wait 0.02");
            Assert.Equal(1, Logged(ad));
            Assert.Equal("AutoSelection", Engine.scene.name);
        }
    }

    [Fact]
    public void RewardedAd_SkippedOrFailedInVehicleSelectionShowsTheNoticeAndPaysNothing()
    {
        foreach (var skipped in new[] { true, false })
        {
            // Skipped means ads are initialised but the result is forced to Skipped. Failed means
            // ads are uninitialised. Both show videoFail for under 2.6 s, but only the failed case
            // also shows the panel.
            Advertisement.isInitialized = skipped;
            Advertisement.nextResult = skipped ? ShowResult.Skipped : null;
            Start("AutoSelection", "wait 0.1", "click AutoSelectionScript.YesBtn");
            Assert.True(Active("videoFail"));
            Assert.Equal(!skipped, Active("panel"));
            Do("wait 2.6");
            Assert.False(Active("videoFail"));
            Assert.Equal(0, Coins);
        }
    }

    [Fact]
    public void RewardedAd_SkippedOrFailedInGamePlayShowsTheNoticeThenTheFailScreen()
    {
        foreach (var result in new[] { ShowResult.Skipped, ShowResult.Failed })
        {
            // Both results replace the offer with videoFail. The fail screen follows between 2.4
            // and 2.6 s later.
            ClockRunOut();
            Advertisement.nextResult = result;
            Do("click GameManager.RewardedAdYes");
            Assert.True(Active("videoFail"));
            Assert.False(Active("RewardedAdScreen"));
            Do("wait 2.4");
            Assert.False(Active("FailScreen"));
            Do("wait 0.2");
            Assert.True(Active("FailScreen"));
            Assert.False(Active("videoFail"));
        }
    }

    [Fact]
    public void RewardedAdOffer_ComesOncePerRunAndNoEndsInTheFailScreen()
    {
        Advertisement.Initialize("test");
        ClockRunOut();
        // A second run-out in the same run no longer offers the ad, and time keeps running.
        Do("click GameManager.RewardedAdYes", "wait 0.1");
        StaticVariables.targetTime = 0.01f;
        Do("wait 0.1");
        Assert.False(Active("RewardedAdScreen"));
        Assert.Equal(1, Time.timeScale);
        ClockRunOut();
        // A fresh run offers it again. No leads to the fail screen between 0.9 and 1.1 s later.
        Do("click GameManager.RewardedAdNo", "wait 0.9");
        Assert.False(Active("FailScreen"));
        Do("wait 0.2");
        Assert.True(Active("FailScreen"));
    }

    [Fact]
    public void FailScreen_ComesOnceWhileGameOverWaterStaysSet()
    {
        Advertisement.Initialize("test");
        // The checkpoint fails the run within 1.1 s and disables its collider. Two seconds on,
        // GameOverWater is still set and only one video was logged.
        Start("GamePlay", "wait 0.1", "enter truck SpeedPoints", "wait 1.1");
        Assert.True(Active("FailScreen"));
        Assert.False(Get<BoxCollider>("SpeedPoints").enabled);
        Do("wait 2");
        Assert.True(StaticVariables.GameOverWater);
        Assert.Equal(1, Logged("Unity Ads: show video"));
    }

    [Fact]
    public void Hazards_HittingAGoatSheepOrCowKillsItAndFailsTheRunTwoSecondsLater()
    {
        foreach (var animal in new[] { "Goat", "Sheep", "Cow" })
        {
            // The hit at 0.2 s sets isDead at once. The fail screen follows between 1.9 and 2.1 s
            // later.
            Start("GamePlay", "wait 0.2", "hit truck " + animal, "wait 1.9");
            Assert.True(Get<Animator>(animal).GetBool("isDead"));
            Assert.False(Active("FailScreen"));
            Do("wait 0.2");
            Assert.True(Active("FailScreen"));
        }
    }

    [Fact]
    public void Loading_RoadBlockerOrCheckpointEndsTheRun()
    {
        foreach (var hazard in new[] { "RoadBlocker", "SpeedPoints" })
        {
            PickUp();
            // While loading, the goat entering either hazard fails the run within 1.1 s.
            Do($"enter GOAT {hazard}", "wait 1.1");
            Assert.True(Active("FailScreen"));
        }
    }

    [Fact]
    public void Success_NeedsTimeLeftPaysOnceAndUnlocksOnlyFromTheHighestLevel()
    {
        PlayerPrefs.SetInt("UnlockedLevels", 5);
        // With 5 unlocked, finishing level 3 leaves the count at 5, while level 5 raises it to 6.
        foreach (var (level, unlocked) in new[] { (3, 5), (5, 6) })
        {
            PlayerPrefs.SetFloat("Coins", 0);
            StaticVariables.levelId = level;
            Start("GamePlay", "wait 0.1", "click GameManager.ObjectiveToDisplay");
            O("Joystick").SetActive(true); // as after the drop, where the level completes
            // With no time left, a completed level neither succeeds nor pays.
            StaticVariables.targetTime = 0;
            StaticVariables.isLevelCompleted = true;
            Do("wait 0.1");
            Assert.False(Active("SuccessScreen"));
            Assert.Equal(0, Coins);
            // With 350 s left, the pay is (400 − 350) × 10 = 500, plus 1000 per parked passenger.
            StaticVariables.targetTime = 350;
            Do("wait 0.1", "wait 0.1");
            Assert.True(Active("SuccessScreen"));
            Assert.Equal(500 + 1000 * StaticVariables.TotalPassengerPark, Coins);
            Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevels"));
        }
    }

    [Fact]
    public void Clock_ReadsMinutesAndSeconds()
    {
        Start("GamePlay", "wait 0.1", "click GameManager.ObjectiveToDisplay");
        // 125.7 s minus the 0.02 s tick is 125.68, which is 2 min 5.68 s and reads 02:05.
        StaticVariables.targetTime = 125.7f;
        Do("wait 0.02");
        Assert.Equal("02:05", Get<Text>("TimeText").text);
    }

    [Fact]
    public void PauseAndResume_TurnTheWheelOrJoystickOffAndBackOn()
    {
        // The first changeControl click selects the wheel. Pause must switch it off and resume
        // must turn it back on.
        Start("GamePlay", "wait 0.1", "click GameManager.changeControl", "click GameManager.PauseGame");
        var car = Get<RCCCarControllerV2>("truck");
        Assert.False(car.steeringWheelControl);
        Do("click GameManager.ResumeGame");
        Assert.True(car.steeringWheelControl);
        // After PickUp the joystick steers. Pause hides and deactivates it, resume restores both,
        // and the truck controls stay hidden.
        PickUp();
        var stick = Get<ETCJoystick>("Joystick");
        Do("click GameManager.PauseGame");
        Assert.False(stick.activated || stick.visible);
        Do("click GameManager.ResumeGame");
        Assert.True(stick.activated && stick.visible);
        Assert.False(Active("GameControls0"));
    }

    [Fact]
    public void LeavingTheParking_EmptiesTheCircle()
    {
        // Leaving after 10 s empties the circle, so a further 10 s (20 s in all, past the 15 s
        // needed) still does not finish the pick-up. The timer restarts from zero.
        Start("GamePlay", "wait 0.1", "enter truck ParkingCollider", "wait 10", "exit truck ParkingCollider");
        Assert.Equal(0, Get<Image>("CircularImage").fillAmount);
        Do("enter truck ParkingCollider", "wait 10");
        Assert.False(Active("PickAnimalObjects"));
    }
}
