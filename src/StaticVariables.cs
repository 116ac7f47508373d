/*
 * Holds game-wide state in static fields, so values survive scene loads; instances of the
 * component do nothing. reset clears per-run flags and counters, but not levelId, targetTime,
 * TotalTime, TotalPassengerPark, audioMute, or the ad and menu flags.
 */
using UnityEngine;

public class StaticVariables : MonoBehaviour
{
    /// <summary>
    /// Stays at 10 until a LevelSelection handler sets it.
    /// </summary>
    public static int levelId = 10;
    public static int MaxLevels = 10;
    public static bool SoundToggle = true;

    /// <summary>
    /// Steps 1 to 3 to 2 and back to 1 as LevelSelection.backbtnfun rotates among Unity Ads,
    /// Chartboost and Admob.
    /// </summary>
    public static int AdValue = 1;

    public static bool MainMenuBool = true;
    public static bool Splashbool = true;
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public static float targetTime = 0;
    public static bool isGameOver = false;
    public static bool SecondPart = false;
    public static bool isLevelCompleted = false;
    public static int SelectionIndex;
    public static bool GameOverWater = false;
    public static bool ArrowChange = false;
    public static bool ArrowFinal = false, joyStickControl = false;
    public static int PickAnimalCount = 0, DropAnimalCount =0;
    public static int AnimalInLevel, AnimalIndexPick = 0;
    public static bool SteerControlActive = false, AutoSelectLevel = false;
    public static bool VehicleCheck1 = false, VehicleCheck2 = false, VehicleCheck3 = false, VehicleCheck4 = false, audioMute = false;
    public static bool JoyStickActive = false;

    /// <summary>
    /// Copied from targetTime at level start, so TotalTime - targetTime is the time used, which
    /// GameManager pays out as coins.
    /// </summary>
    public static float TotalTime = 0.0f;
    public static int TotalPassengerPark = 0;

    

    /// <summary>
    /// GameManager.Start calls this before LevelIntialize writes the level's time and passenger
    /// values.
    /// </summary>
    public static void reset()
    {
        isGameOver = false;
        SecondPart = false;
        isLevelCompleted = false;
        GameOverWater = false;
        ArrowChange = false;
        ArrowFinal = false;
        joyStickControl = false;
        PickAnimalCount = 0;
        AnimalInLevel = 3;
        AnimalIndexPick = 0;
        DropAnimalCount = 0;
        SteerControlActive = false;
        AutoSelectLevel = false;
        JoyStickActive = false;
    }
}
