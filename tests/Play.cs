using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a fresh game (statics as at launch) and plays it through the host's commands.</summary>
public abstract class Play
{
    static readonly (FieldInfo field, object value)[] launch =
        typeof(StaticVariables).GetFields(BindingFlags.Public | BindingFlags.Static).Select(f => (f, f.GetValue(null))).ToArray();

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        foreach (var (field, value) in launch) field.SetValue(null, value);
        Time.timeScale = 1;
        AudioListener.pause = false;
        Advertisement.isInitialized = false;
        Advertisement.nextResult = null;
        Engine.quit = false;
        Engine.log.Clear();
    }

    protected static void Start(string scene, params string[] commands)
    {
        Host.Start(scene);
        Do(commands);
    }

    protected static void Do(params string[] commands)
    {
        foreach (var command in commands) Host.Do(command);
    }

    protected static GameObject O(string name) => Engine.objects.First(o => o.name == name);
    protected static T Get<T>(string name) => O(name).GetComponent<T>();
    protected static bool Active(string name) => O(name).activeInHierarchy;
    protected static float Coins => PlayerPrefs.GetFloat("Coins");
    protected static int Logged(string line) => Engine.log.Count(l => l == line);

    /// <summary>Level levelId from its start to the moment the truck has waited 15 s in its parking.</summary>
    protected static void PickUp(int levelId = 1)
    {
        StaticVariables.levelId = levelId;
        Start("GamePlay", "wait 0.1", "enter truck ParkingCollider", "wait 15.1");
    }

    /// <summary>After the pick-up, the animal loaded at its three spots.</summary>
    protected static void Load()
    {
        for (var i = 0; i < 3; i++) Do("enter GOAT ParkingCollider", "wait 3.1");
    }

    /// <summary>After loading, 15 s in the zoo's parking and the three drops.</summary>
    protected static void DropAll()
    {
        Do("enter truck ZooParkingCollider", "wait 15.1");
        for (var i = 0; i < 3; i++) Do("enter SHEEP LevelFinish", "wait 3.1");
    }
}
