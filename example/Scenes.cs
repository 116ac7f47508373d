// The five scenes, built in code where the Unity editor would load them: the game's scripts on
// objects named and tagged as the scripts look them up, with every public field they use wired.
// Objects that the game starts hidden start inactive. Per-level arrays share one set of objects.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// List order gives the build indices used by LoadLevel(int) and loadedLevel: Splash is 0 and
    /// GamePlay is 4.
    /// </summary>
    public static void Register() => Engine.scenes.AddRange(new (string, Action)[]
    {
        ("Splash", Splash), ("MainMenu", MainMenu), ("AutoSelection", AutoSelection), ("LevelSelection", LevelSelection), ("GamePlay", GamePlay),
    });

    static void Splash() => Obj("Splash").AddComponent<SplashScript>();

    static void MainMenu()
    {
        var menu = Obj("MainMenu");
        menu.AddComponent<AudioSource>();
        var script = menu.AddComponent<MainMenuScript>();
        Fields(script, "-LoadingScreen -ExitDialog SoundOn SoundOff");
        script.Sound = Img("Sound");
        // The circle is a child of LoadingScreen, so it is inactive in the hierarchy while the
        // screen is hidden.
        Obj("LoadingCircle", script.LoadingScreen).AddComponent<CircleRotate>();
    }

    static void AutoSelection()
    {
        var selection = Obj("AutoSelection");
        selection.AddComponent<AudioSource>();
        var script = selection.AddComponent<AutoSelectionScript>();
        var turntable = Obj("Turntable");
        turntable.AddComponent<RickshawRotate>();
        // Only Vehicles0 starts active. All five are children of the turntable.
        script.Vehicles = Objs(5, "Vehicles", turntable, 1);
        foreach (var vehicle in script.Vehicles)
            Obj(vehicle.name + "Wheel", vehicle).AddComponent<WheelRotate>();
        script.SceneObjects = Objs(5, "SceneObjects");
        Fields(script, "-RewardAdScreen -Nocoin BuyButton CoinText BuyButtonText");
        var ads = selection.AddComponent<AdManager>();
        ads.zone = "rewardedVideo";
        // The ad panel is a new active object, and videoFail starts hidden.
        Fields(ads, "panel -videoFail");
    }

    static void LevelSelection()
    {
        var selection = Obj("LevelSelection");
        selection.AddComponent<AudioSource>();
        var script = selection.AddComponent<LevelSelection>();
        var panel = Obj("LevelPanel");
        script.SceneObjects = new[] { panel };
        // The buttons and locks are children of the one panel, so hiding the panel hides all
        // twenty.
        script.LevelButtons = Objs(10, "LevelButtons", panel);
        foreach (var button in script.LevelButtons) button.AddComponent<Button>();
        script.Locks = Objs(10, "Locks", panel);
        Fields(script, "-loadingIMG");
    }

    static void GamePlay()
    {
        var camera = Obj("RccCamera");
        camera.AddComponent<Camera>();
        camera.AddComponent<AudioSource>();
        var mapCamera = Obj("MapCamera");
        mapCamera.AddComponent<Camera>();
        // The animal camera starts both inactive and disabled.
        var animalCamera = Obj("AnimalCamera", active: false);
        animalCamera.AddComponent<Camera>().enabled = false;
        // The tag lets a lookup by tag find the joystick. Obj also gives it a BoxCollider.
        var joystick = Obj("Joystick", active: false, tag: "Joystick");
        joystick.AddComponent<ETCJoystick>();
        Img("JoystickImage", joystick);

        var manager = Obj("GameManager");
        var game = manager.AddComponent<GameManager>();
        Fields(game, "LevelcompleteText -FailScreen -SuccessScreen -PauseScreen -ExitDialog Loading -RewardedAdScreen SoundOn SoundOff Tilt Rightleft Steering");
        game.MainCamera = camera;
        game.Sound = Img("Sound");
        game.ControlBtn = Img("ControlBtn");
        game.ObjectiveScreen = Obj("ObjectiveScreen", active: false);
        Obj("ObjectiveText", game.ObjectiveScreen).AddComponent<Text>();
        // With active 0, all ten levels start inactive.
        game.Levels = Objs(10, "Levels", active: 0);
        game.GameControls = Objs(5, "GameControls");
        // Only the first four controls get an Image. GameControls4 has none.
        foreach (var control in game.GameControls.Take(4)) control.AddComponent<Image>();
        game.LevelPosition = Objs(9, "LevelPosition");
        // The positions are at x = 20, 40, ... 180. For example, LevelPosition1 is at (40, 0, 0).
        for (var i = 0; i < 9; i++) game.LevelPosition[i].transform.position = new Vector3(20 * (i + 1), 0, 0);
        var ads = manager.AddComponent<AdManager>();
        ads.zone = "rewardedVideo";
        // The ad manager shares the game's RewardedAdScreen instead of getting its own panel.
        ads.panel = game.RewardedAdScreen;
        Fields(ads, "-videoFail");
        Fields(manager.AddComponent<TimeManagerScript>(), "TimeText");

        var truck = Obj("truck", tag: "Truck");
        var collisions = truck.AddComponent<CollisionManager>();
        truck.AddComponent<Rigidbody>();
        truck.AddComponent<RCCCarControllerV2>();
        Obj("TruckBody", truck).AddComponent<MeshRenderer>();
        Obj("TruckWheels", truck).AddComponent<MeshRenderer>();
        var pick = Obj("PickAnimalObjects", active: false);
        var drop = Obj("DropAnimalObjects", active: false);
        // The zoo lot starts hidden at x = 20.
        var zoo = Obj("ZooParking", active: false, tag: "ZooParkingCollider");
        zoo.transform.position = new Vector3(20, 0, 0);
        // The truck lot starts active at x = -20.
        var truckParking = Obj("TruckParking", tag: "ParkingCollider");
        truckParking.transform.position = new Vector3(-20, 0, 0);
        // The stands are children of the pick and drop groups, so they hide along with them.
        var standPick = Obj("TruckStandPick", pick, tag: "TruckStandPickBody");
        var standDrop = Obj("TruckStandDrop", drop, tag: "TruckStandDropBody");
        foreach (var stand in new[] { standPick, standDrop })
            stand.AddComponent<MeshRenderer>().materials = Materials(3, stand.name);
        collisions.JoystickControl = joystick;
        collisions.RccCamera = camera;
        collisions.AnimalCamera = animalCamera;
        collisions.MapCamera = mapCamera;
        collisions.Truck = truck;
        // Same puts one object in every level's slot, so all levels share these objects.
        collisions.PickAnimalObjects = Same(pick);
        collisions.DropAnimalObjects = Same(drop);
        collisions.PickParking = Same(truckParking);
        collisions.DropParking = Same(zoo);
        collisions.LevelFinishParking = Same(Obj("LevelFinishParking", active: false));
        collisions.AnimalStandingPick = Same(Obj("AnimalStandingPick"));
        collisions.TruckMaterials = Materials(5, "TruckMaterials");
        collisions.CircularImage = Obj("CircularImage").AddComponent<Image>();
        collisions.CircularImage.fillAmount = 0;

        // COW0 to COW4 all start inactive.
        var loadedLooks = Objs(5, "COW", active: 0);
        // Both animals are wired to the same cameras, truck, pick group, pick stand, zoo lot and
        // COW array, including SHEEP, which sits under the drop group.
        AnimalCollisionManager Animal(string name, GameObject parent)
        {
            var animal = Obj(name, parent);
            animal.AddComponent<Animator>();
            animal.AddComponent<BoxCollider>();
            var script = animal.AddComponent<AnimalCollisionManager>();
            script.JoystickControl = joystick;
            script.RccCamera = camera;
            script.AnimalCamera = animalCamera;
            script.MapCamera = mapCamera;
            script.PickAnimalObjects = pick;
            script.Truck = truck;
            script.TruckStand = standPick;
            script.DropParking = zoo;
            script.COW = loadedLooks;
            Fields(script, "Animal");
            return script;
        }
        var goat = Animal("GOAT", pick);
        goat.gameObject.AddComponent<GoatAnimator>();
        goat.AnimalsLevel = Objs(3, "AnimalsLevel", pick, 1);
        // These share the ParkingCollider tag with TruckParking. A lookup by tag finds
        // TruckParking first while it is active, because it was created earlier.
        goat.PickParking = Objs(3, "PickParking", pick, 1, "ParkingCollider");
        // With active 0, none of the parked animals shows at the start.
        goat.ParkedAnimals = Objs(3, "ParkedAnimals", pick, 0);
        goat.AnimalsStandingPick = Objs(3, "AnimalsStandingPick", pick);
        var sheep = Animal("SHEEP", drop);
        sheep.gameObject.AddComponent<SheepAnimator>();
        sheep.AnimalsDrop = Objs(3, "AnimalsDrop", drop, 1);
        sheep.AnimalDropParking = Objs(3, "AnimalDropParking", drop, 1, "LevelFinish");
        // The first drop spot is at (0, 0, -20).
        sheep.AnimalDropParking[0].transform.position = new Vector3(0, 0, -20);
        sheep.AnimalFinish = Objs(3, "AnimalFinish", drop, 0);
        sheep.SheepStandingDrop = Objs(3, "SheepStandingDrop", drop);

        // The tags, with the colliders Obj adds, let contacts be made by tag, as in "hit truck
        // Goat".
        Obj("Goat", tag: "Goat").AddComponent<Animator>().gameObject.AddComponent<GoatEAtAnimator>();
        Obj("Sheep", tag: "Sheep").AddComponent<Animator>().gameObject.AddComponent<SheepEatAnimator>();
        Obj("Cow", tag: "Cow").AddComponent<Animator>().gameObject.AddComponent<CowAnimator>();
        foreach (var hazard in new[] { "Water", "SpeedPoints", "RoadBlocker" }) Obj(hazard, tag: hazard);

        var walker = Obj("Walker");
        walker.AddComponent<NavMeshAgent>();
        var points = Objs(3, "PatrolPoint").Select(p => p.transform).ToArray();
        (points[0].position, points[1].position, points[2].position) = (new Vector3(-10, 0, 0), new Vector3(-10, 0, 10), new Vector3(-20, 0, 10));
        walker.AddComponent<Patrol>().points = points;
        var watch = Obj("RoadWatch");
        watch.transform.position = new Vector3(40, 0, -30);
        watch.AddComponent<RayCastDetection>();
        Obj("Arrow").AddComponent<ArrowLookAt>().target = truck.transform;
    }

    /// <summary>A new object; a tagged one gets a BoxCollider, as everything the scripts meet by tag has.</summary>
    static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        var o = new GameObject(name);
        o.transform.parent = parent?.transform;
        o.SetActive(active);
        // Untagged objects get no collider.
        if (tag == null) return o;
        o.tag = tag;
        o.AddComponent<BoxCollider>();
        return o;
    }

    static GameObject Img(string name, GameObject parent = null) => Obj(name, parent).AddComponent<Image>().gameObject;

    /// <summary>count objects named name0, name1, ...; the first active ones are active.</summary>
    static GameObject[] Objs(int count, string name, GameObject parent = null, int active = int.MaxValue, string tag = null) =>
        Enumerable.Range(0, count).Select(i => Obj(name + i, parent, i < active, tag)).ToArray();

    /// <summary>
    /// The array has length MaxLevels, and every entry is the same object.
    /// </summary>
    static GameObject[] Same(GameObject o) => Enumerable.Repeat(o, StaticVariables.MaxLevels).ToArray();

    static Material[] Materials(int count, string name) =>
        Enumerable.Range(0, count).Select(i => new Material { name = name + i }).ToArray();

    /// <summary>Gives each named public field a new object (or sprite) named after it; "-Name" starts inactive.</summary>
    static void Fields(Component script, string names)
    {
        // Names are separated by single spaces.
        foreach (var name in names.Split(' '))
        {
            // The leading "-" is stripped before the field lookup. A name that is not a public
            // field leaves field null and throws on the next line.
            var field = script.GetType().GetField(name.TrimStart('-'));
            var type = field.FieldType;
            // A GameObject field gets a new object, and a Component field gets a new active object
            // carrying that component. Every other field gets a Sprite.
            field.SetValue(script, type == typeof(GameObject) ? Obj(field.Name, active: name[0] != '-')
                : type.IsSubclassOf(typeof(Component)) ? Obj(field.Name).AddComponent(type)
                : new Sprite { name = field.Name });
        }
    }
}
