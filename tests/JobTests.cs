/*
 * Drives each player-facing feature of the game end to end, from splash and menus through vehicle
 * purchase, level choice, pick-up, loading and drop. Every test starts from the state that Play's
 * constructor resets, loads a scene with Start, and feeds commands through Do: clicks, waits,
 * enter, exit and hit. Waits advance the game clock, so the order and length of commands decide
 * what is on screen at each assertion. Assertions read the scene name, object activity, component
 * fields, coins in PlayerPrefs and counted log lines. PickUp, Load and DropAll must run in that
 * order, because each continues where the previous one left the run.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

/// <summary>One test a job, played from the scene where a player meets it.</summary>
public class JobTests : Play
{
    /// <summary>
    /// Unity returns Euler angles in the 0–360 range, so the arrow and decoration checks compare
    /// against values such as 90, 180 and 270 rather than negatives.
    /// </summary>
    static Vector3 Angles(string name) => O(name).transform.rotation.eulerAngles;

    [Fact]
    public void Splash_InitialisesAdsAndOpensTheMainMenuAfterTwoSeconds()
    {
        // At 1.9 s, just under the two-second switch, ads are already initialised but the scene is
        // still Splash. The extra 0.2 s then crosses the switch.
        Start("Splash", "wait 1.9");
        Assert.True(Advertisement.isInitialized);
        Assert.Equal("Splash", Engine.scene.name);
        Do("wait 0.2");
        Assert.Equal("MainMenu", Engine.scene.name);
    }

    [Fact]
    public void MainMenu_AdOverlayPlaySoundExitAndLinks()
    {
        Start("MainMenu", "wait 0.1");
        // Entering the menu logs exactly one interstitial. The loading overlay is up at 0.1 s and
        // gone by 4.1 s.
        Assert.Equal(1, Logged("AdMob: interstitial shown"));
        Assert.True(Active("LoadingScreen"));
        Do("wait 4");
        Assert.False(Active("LoadingScreen"));
        Do("click MainMenuScript.SoundBtn");
        // Sound off both mutes the scene's AudioSource and swaps the icon sprite.
        Assert.True(Get<AudioSource>("MainMenu").mute);
        Assert.Equal("SoundOff", Get<Image>("Sound").sprite.name);
        Do("click MainMenuScript.ExitBtn");
        Assert.True(Active("ExitDialog"));
        // No closes the dialog, and the two link buttons each log one OpenURL line, which gives
        // the count of 2 below.
        Do("click MainMenuScript.NoBtn", "click MainMenuScript.MoreApps", "click MainMenuScript.RateUS");
        Assert.False(Active("ExitDialog"));
        Assert.Equal(2, Engine.log.Count(l => l.StartsWith("OpenURL https://")));
        Do("click MainMenuScript.Play", "wait 0.1");
        Assert.Equal("AutoSelection", Engine.scene.name);
        // The mute carries into the next scene's AudioSource, so the setting outlives the scene
        // change.
        Assert.True(Get<AudioSource>("AutoSelection").mute);
        Do("click AutoSelectionScript.MainMenuBtn", "wait 0.1", "click MainMenuScript.ExitBtn", "click MainMenuScript.YesBtn");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void VehicleSelection_WrapsOverFiveVehiclesWithPricesAndCoins()
    {
        // 1234 coins checks the coin label, and BuyCheck2 = 1 marks vehicle 2 as already bought
        // for the last step.
        PlayerPrefs.SetFloat("Coins", 1234);
        PlayerPrefs.SetInt("BuyCheck2", 1);
        Start("AutoSelection", "wait 0.1");
        Assert.Equal("1234", Get<Text>("CoinText").text);
        Assert.False(Active("BuyButton"));
        // Back from index 0 wraps round to index 4, priced 40000.
        Do("click AutoSelectionScript.BackBtn");
        Assert.True(Active("Vehicles4"));
        Assert.False(Active("Vehicles0"));
        Assert.Equal("40000", Get<Text>("BuyButtonText").text);
        // Two steps forward from 4 wrap through 0 to 1, priced 5000.
        Do("click AutoSelectionScript.ForwardBtn", "click AutoSelectionScript.ForwardBtn");
        Assert.True(Active("Vehicles1"));
        Assert.True(Active("BuyButton"));
        Assert.Equal("5000", Get<Text>("BuyButtonText").text);
        // Index 2 is marked bought in prefs, so both its buy button and price text are hidden.
        Do("click AutoSelectionScript.ForwardBtn");
        Assert.False(Active("BuyButton"));
        Assert.False(Get<Text>("BuyButtonText").enabled);
    }

    [Fact]
    public void VehiclePurchase_NoCancelsYesPaysOnceAndTheVehicleLeadsToLevels()
    {
        // 6000 coins covers vehicle 1's price of 5000, leaving 1000 after the purchase.
        PlayerPrefs.SetFloat("Coins", 6000);
        Start("AutoSelection", "wait 0.1", "click AutoSelectionScript.ForwardBtn", "click AutoSelectionScript.SelectBtn");
        Assert.True(Active("RewardAdScreen"));
        Assert.False(Active("SceneObjects1"));
        // No closes the confirm screen, brings the vehicle objects back and charges nothing.
        Do("click AutoSelectionScript.No");
        Assert.False(Active("RewardAdScreen"));
        Assert.True(Active("SceneObjects1"));
        Assert.Equal(6000, Coins);
        // Yes deducts the price once and stores BuyCheck1 = 1, which hides the buy button.
        Do("click AutoSelectionScript.SelectBtn", "click AutoSelectionScript.Yes");
        Assert.Equal(1000, Coins);
        Assert.Equal(1, PlayerPrefs.GetInt("BuyCheck1"));
        Assert.False(Active("BuyButton"));
        // Selecting the now-owned vehicle goes on to LevelSelection without charging again.
        Do("wait 0.1", "click AutoSelectionScript.SelectBtn", "wait 0.1");
        Assert.Equal("LevelSelection", Engine.scene.name);
        Assert.Equal(1000, Coins);
    }

    [Fact]
    public void VehicleSelection_FinishedRewardedAdAddsFiveHundredCoins()
    {
        // Ads are initialised first so the rewarded show pays out. Coins start at zero after
        // DeleteAll, so the 500 seen afterwards is exactly the reward.
        Advertisement.Initialize("test");
        Start("AutoSelection", "wait 0.1", "click AutoSelectionScript.YesBtn", "wait 0.1");
        Assert.Equal(500, Coins);
        Assert.Equal("500", Get<Text>("CoinText").text);
    }

    [Fact]
    public void LevelSelection_ButtonShowsLoadingAndAdThenLoadsGamePlayAfterFourSeconds()
    {
        // With 2 unlocked levels, buttons 0 and 1 are enabled and locks 2 to 9 are shown. The loop
        // checks all ten indices.
        PlayerPrefs.SetInt("UnlockedLevels", 2);
        Start("LevelSelection", "wait 0.1");
        for (var i = 0; i < 10; i++)
        {
            Assert.Equal(i >= 2, Active("Locks" + i));
            Assert.Equal(i < 2, Get<Button>("LevelButtons" + i).enabled);
        }
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
        // The level-two button sets levelId to 2, shows the loading image and one interstitial.
        // GamePlay then loads between 3.9 and 4.1 s later.
        Do("click LevelSelection.LevelTwo");
        Assert.Equal(2, StaticVariables.levelId);
        Assert.True(Active("loadingIMG"));
        Assert.False(Active("LevelPanel"));
        Assert.Equal(1, Logged("AdMob: interstitial shown"));
        Do("wait 3.9");
        Assert.Equal("LevelSelection", Engine.scene.name);
        Do("wait 0.2");
        Assert.Equal("GamePlay", Engine.scene.name);
    }

    [Fact]
    public void GamePlay_StartsTheChosenLevelAtItsPositionWithObjective()
    {
        // levelId 3 activates Levels2 and places the truck at LevelPosition1. The level list is
        // offset by one from levelId, and the position list by two.
        StaticVariables.levelId = 3;
        Start("GamePlay", "wait 0.02");
        Assert.True(Active("Levels2"));
        Assert.False(Active("Levels0"));
        Assert.Equal(O("LevelPosition1").transform.position, O("truck").transform.position);
        // The clock starts at 400 s, and 0.02 s of play has already ticked a little off it.
        Assert.InRange(StaticVariables.targetTime, 399.9f, 400f);
        // Showing the objective pauses time, and OK resumes it.
        Do("click GameManager.ObjectiveToDisplay");
        Assert.Equal(0, Time.timeScale);
        Assert.Equal("Load Lion into Truck and Transport to Zoo", Get<Text>("ObjectiveText").text);
        Do("click GameManager.OkButtonClicked");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Active("ObjectiveScreen"));
    }

    [Fact]
    public void Clock_CountsDownThenTheFinishedRewardedAdAddsTwentyFiveSeconds()
    {
        // After 99.9 s of 400, 300.1 s remain, which reads 05:00 because the seconds are
        // truncated.
        Start("GamePlay", "wait 99.9");
        Assert.Equal("05:00", Get<Text>("TimeText").text);
        // 300.2 s more runs the clock past zero. Time pauses and the rewarded offer appears with
        // the gameplay controls hidden.
        Do("wait 300.2");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Active("RewardedAdScreen"));
        Assert.False(Active("GameControls4"));
        Assert.False(Get<Image>("GameControls0").enabled);
        Advertisement.Initialize("test");
        // A finished ad adds 25 s to the expired clock, and the 0.02 s wait ticks a little off it
        // again. That is why 24.5–25 is accepted.
        Do("click GameManager.RewardedAdYes", "wait 0.02");
        Assert.InRange(StaticVariables.targetTime, 24.5f, 25f);
        Assert.True(Active("GameControls4"));
        Assert.True(Get<Image>("GameControls0").enabled);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void GamePlay_PauseResumeSoundExitRateRestartNextAndHome()
    {
        Start("GamePlay", "wait 0.1", "click GameManager.PauseGame");
        Assert.True(Active("PauseScreen"));
        Assert.Equal(0, Time.timeScale);
        Do("click GameManager.ResumeGame");
        Assert.False(Active("PauseScreen"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Active("GameControls4"));
        // In gameplay, the sound toggle is the static SoundToggle rather than an AudioSource.
        Do("click GameManager.SoundBtn");
        Assert.False(StaticVariables.SoundToggle);
        Assert.Equal("SoundOff", Get<Image>("Sound").sprite.name);
        Do("click GameManager.ExitBtn");
        Assert.True(Active("ExitDialog"));
        Do("click GameManager.NoBtn", "click GameManager.RateUS");
        Assert.False(Active("ExitDialog"));
        // Only RateUS is clicked, so there is exactly one OpenURL line.
        Assert.Single(Engine.log, l => l.StartsWith("OpenURL https://"));
        Do("click GameManager.RestartGame", "wait 0.02");
        // Restart reloads GamePlay, which logs a second scene line.
        Assert.Equal(2, Logged("-- scene GamePlay"));
        Do("click GameManager.Next", "wait 0.02");
        Assert.Equal("AutoSelection", Engine.scene.name);
        // Start does not rerun Play's constructor, so these flags, set by the earlier scenes in
        // this test, stay set unless cleared here before Home reopens MainMenu.
        StaticVariables.MainMenuBool = StaticVariables.Splashbool = false;
        Start("GamePlay", "wait 0.1", "click GameManager.Home", "wait 0.04");
        Assert.Equal("MainMenu", Engine.scene.name);
        Assert.True(Active("LoadingScreen"));
        Start("GamePlay", "wait 0.1", "click GameManager.ExitBtn", "click GameManager.YesBtn");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ControlButton_CyclesWheelTiltAndButtons()
    {
        Start("GamePlay", "wait 0.1");
        var car = Get<RCCCarControllerV2>("truck");
        // Each tuple is the state after one more click, starting from the default: wheel, tilt,
        // buttons, then wheel again. The sprite names the mode the following click will select.
        foreach (var (wheel, tilt, sprite) in new[] { (true, false, "Tilt"), (false, true, "Rightleft"), (false, false, "Steering"), (true, false, "Tilt") })
        {
            Do("click GameManager.changeControl");
            // SteerControlActive follows steeringWheelControl, which is why wheel appears twice in
            // the expected tuple.
            Assert.Equal((wheel, tilt, wheel), (car.steeringWheelControl, car.useAccelerometerForSteer, StaticVariables.SteerControlActive));
            Assert.Equal(sprite, Get<Image>("ControlBtn").sprite.name);
        }
    }

    [Fact]
    public void Water_EndsTheRunInTheFailScreenWithAnAdAfterThreeSeconds()
    {
        // Entering Water shows the fail screen between 2.9 and 3.1 s later. It pauses time and
        // shows one interstitial.
        Start("GamePlay", "wait 0.1", "enter truck Water", "wait 2.9");
        Assert.False(Active("FailScreen"));
        Do("wait 0.2");
        Assert.True(Active("FailScreen"));
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(1, Logged("AdMob: interstitial shown"));
    }

    [Fact]
    public void PickUp_FifteenSecondsInTheParkingHandControlToTheAnimal()
    {
        // SelectionIndex 2 is checked at the end against the stand's material in slot 2.
        StaticVariables.SelectionIndex = 2;
        Start("GamePlay", "wait 0.1", "enter truck ParkingCollider", "wait 14.9");
        // After 14.9 of the 15 s needed, the fill is 14.9 / 15 ≈ 0.993, inside the asserted range.
        Assert.InRange(Get<Image>("CircularImage").fillAmount, 0.98f, 0.999f);
        Assert.False(Active("GOAT"));
        Do("wait 0.2");
        // Crossing 15 s hands control to the animal. The joystick and animal camera come on, and
        // the truck is frozen and hidden. The circle also resets.
        Assert.True(Active("GOAT"));
        Assert.True(Active("Joystick"));
        Assert.True(Get<Camera>("AnimalCamera").enabled);
        Assert.False(Active("RccCamera"));
        Assert.False(Active("TruckParking"));
        Assert.Equal(0, Get<Image>("CircularImage").fillAmount);
        Assert.Equal(RigidbodyConstraints.FreezePosition, Get<Rigidbody>("truck").constraints);
        Assert.False(Get<MeshRenderer>("TruckBody").enabled);
        Assert.Equal("TruckMaterials2", Get<MeshRenderer>("TruckStandPick").materials[2].name);
    }

    [Fact]
    public void Loading_ThreeSpotsLoadTheAnimalThenTheTruckHeadsForTheZoo()
    {
        PickUp();
        // Each loading spot needs 3 s. At 2.9 s the first spot is still shown, and at 3.1 s it
        // gives way to the next spot and one parked animal.
        Do("enter GOAT ParkingCollider", "wait 2.9");
        Assert.True(Active("PickParking0"));
        Do("wait 0.2");
        Assert.False(Active("PickParking0"));
        Assert.True(Active("PickParking1"));
        Assert.True(Active("ParkedAnimals0"));
        // After a 3 s gap, 2.9 s in the second spot is not enough to park animal 1.
        Do("wait 3", "enter GOAT ParkingCollider", "wait 2.9");
        Assert.False(Active("ParkedAnimals1"));
        // Completing the second spot and then a full third one brings the count to three. Loading
        // ends with the truck visible and unfrozen, the truck camera back, the zoo parking shown
        // and the arrow at 90.
        Do("wait 0.2", "enter GOAT ParkingCollider", "wait 3.1");
        Assert.Equal(3, StaticVariables.PickAnimalCount);
        Assert.False(Active("PickAnimalObjects"));
        Assert.True(Active("ZooParking"));
        Assert.True(Active("RccCamera"));
        Assert.True(Active("COW0"));
        Assert.True(Get<MeshRenderer>("TruckBody").enabled);
        Assert.Equal(RigidbodyConstraints.None, Get<Rigidbody>("truck").constraints);
        Assert.Equal(90, Angles("Arrow").y, 2);
    }

    [Fact]
    public void Drop_ThreeDropsCompleteTheLevelAndPayTheReward()
    {
        // Level 1 is the highest unlocked level here, so completing it raises UnlockedLevels to 2.
        PlayerPrefs.SetFloat("Coins", 100);
        PlayerPrefs.SetInt("UnlockedLevels", 1);
        PickUp();
        Load();
        // Drops need 3 s each. The second drop, checked at 2.9 s, has not yet finished
        // AnimalFinish1.
        Do("enter truck ZooParkingCollider", "wait 15.1", "enter SHEEP LevelFinish", "wait 6.1", "enter SHEEP LevelFinish", "wait 2.9");
        Assert.False(Active("AnimalFinish1"));
        Do("wait 0.2", "enter SHEEP LevelFinish", "wait 3.1");
        Assert.True(Active("SuccessScreen"));
        Assert.Equal(0, Time.timeScale);
        // Payout is the starting coins plus 10 per elapsed second plus 2000. For example, with 350
        // s left this is 100 + 500 + 2000 = 2600.
        var coins = 100 + (400 - StaticVariables.targetTime) * 10 + 2 * 1000;
        Assert.Equal(coins, Coins, 0.5);
        Assert.Equal(Mathf.Round(coins).ToString(), Get<Text>("LevelcompleteText").text);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
        // The joystick is released and the arrow turns to 180 once the level completes.
        Assert.False(Get<ETCJoystick>("Joystick").activated);
        Assert.Equal(180, Angles("Arrow").y, 2);
    }

    [Fact]
    public void Drop_OnLevelTwoPaysForThisRunWhateverTheLastRunLeftOnTheClock()
    {
        StaticVariables.levelId = 1;
        // A 30 s run on level 1 comes first. PickUp then restarts on level 2, and the payout must
        // use the new run's clock plus 3000.
        Start("GamePlay", "wait 30");
        PickUp(2);
        Load();
        DropAll();
        Assert.Equal((400 - StaticVariables.targetTime) * 10 + 3000, Coins, 0.5);
    }

    [Fact]
    public void Arrow_PointsAtTheTruckParkingAfterTwoSeconds()
    {
        Start("GamePlay", "wait 1.9");
        Assert.Equal(90, Angles("Arrow").y, 2);
        Do("wait 0.2");
        // The arrow turns from 90 to 270 between 1.9 and 2.1 s.
        Assert.Equal(270, Angles("Arrow").y, 2);
    }

    [Fact]
    public void Animals_EatWalkIdleAndDie()
    {
        PickUp();
        // After PickUp, the goat and sheep start in their eat state.
        Assert.True(Get<Animator>("Goat").GetBool("isEat"));
        Assert.True(Get<Animator>("Sheep").GetBool("isEat"));
        Do("click GoatAnimator.Walk");
        Assert.True(Get<Animator>("GOAT").GetBool("isWalk"));
        // Walk and Idle set and clear isWalk on the controlled GOAT. The sheep uses its own
        // isWalking flag. The truck hitting Goat sets isDead.
        Do("click GoatAnimator.Idle", "click SheepEatAnimator.Walk", "click CowAnimator.Walk", "hit truck Goat");
        Assert.False(Get<Animator>("GOAT").GetBool("isWalk"));
        Assert.True(Get<Animator>("Sheep").GetBool("isWalking"));
        Assert.True(Get<Animator>("Cow").GetBool("isWalk"));
        Assert.True(Get<Animator>("Goat").GetBool("isDead"));
    }

    [Fact]
    public void Patrol_WalksItsPointsInALoop()
    {
        // 12 s gives the patrol time to visit three points and return to the first. The first four
        // Destination log lines must follow that loop.
        Start("GamePlay", "wait 12");
        var points = new[] { "PatrolPoint0", "PatrolPoint1", "PatrolPoint2", "PatrolPoint0" }.Select(p => "Destination" + p);
        Assert.Equal(points, Engine.log.Where(l => l.StartsWith("Destination")).Take(4));
    }

    [Fact]
    public void RayDetection_LogsWhenTheTruckIsAhead()
    {
        const string seen = "There is something in front of the object!";
        // Play's log is not cleared between the two Starts, but level 1 leaves the count at zero.
        // Any later match therefore comes from the level 3 run.
        StaticVariables.levelId = 1;
        Start("GamePlay", "wait 0.2");
        Assert.Equal(0, Logged(seen));
        StaticVariables.levelId = 3;
        Start("GamePlay", "wait 0.2");
        Assert.True(Logged(seen) > 0);
    }

    [Fact]
    public void Decorations_SpinTheLoadingCircleTurntableAndWheels()
    {
        Start("MainMenu", "wait 1");
        // Angles are those reached after 1 s of play: the circle about z, the turntable about y
        // and a wheel about x.
        Assert.Equal(39.2, Angles("LoadingCircle").z, 1);
        Start("AutoSelection", "wait 1");
        Assert.Equal(25, Angles("Turntable").y, 1);
        Assert.Equal(250, Angles("Vehicles0Wheel").x, 1);
    }
}
