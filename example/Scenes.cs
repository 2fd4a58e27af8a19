// The host's scenes: what the game's scene files hold. When a scene loads, its objects are made
// here from the game's own scripts, with their fields set as the editor would set them.
using System;
using System.IO;
using System.Linq;
using Cinemachine;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Utility;

public static class Scenes
{
    static Scenes()
    {
        SceneManager.scenesInBuild = new[] { "Loading", "NewMainMenu", "1", "2" };
        SceneManager.sceneLoaded += (scene, mode) => Build(scene.name);
    }

    /// <summary>Loads a scene and plays its first frame.</summary>
    public static void Load(string name)
    {
        SceneManager.LoadScene(name);
        Engine.Run(0.02f);
    }

    /// <summary>stubs/server/ of this checkout as a file:// URL.</summary>
    public static string LocalServer()
    {
        DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory);
        while (!Directory.Exists(Path.Combine(dir.FullName, "stubs", "server")))
            dir = dir.Parent;
        return new Uri(Path.Combine(dir.FullName, "stubs", "server") + "/").AbsoluteUri;
    }

    /// <summary>Reports a contact to both objects, as the physics engine would.</summary>
    public static void Contact(string message, GameObject a, GameObject b)
    {
        foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) })
            self.SendMessage(message, message == "OnCollisionEnter" ? new Collision { gameObject = other } : other.GetComponent<Collider>());
    }

    /// <summary>Keeps a trigger contact for the given time, reported each physics step.</summary>
    public static void Hold(GameObject a, GameObject zone, float seconds)
    {
        for (int n = (int)Math.Round(seconds / 0.02f); n > 0; n--)
        {
            Contact("OnTriggerStay", a, zone);
            Engine.Run(0.02f);
        }
    }

    static void Build(string name)
    {
        if (name == "Loading")
            Loading();
        else if (name == "NewMainMenu")
            Menu();
        else
            Level(name);
    }

    static GameObject New(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.parent = parent?.transform;
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        New(name, parent, active).AddComponent<T>();

    static GameObject Zone(string name, string tag, float x, float z, bool active = true)
    {
        GameObject zone = New(name, null, active, tag);
        zone.transform.position = new Vector3(x, 0, z);
        zone.AddComponent<BoxCollider>().size = new Vector3(10, 10, 10);
        return zone;
    }

    static void Loading()
    {
        GameObject canvas = New("Canvas");
        AssetsLoadingScript loader = canvas.AddComponent<AssetsLoadingScript>();
        loader.Instructions = new[] { "Flip for stunts.", "Park in the zones.", "Mind the clock.", "Avoid the water.", "Reach the checkpoints." };
        loader.ShowText = Add<Text>("ShowText", canvas);
        loader.FillBar = Add<Slider>("FillBar", canvas);
        loader.percentage = Add<Text>("Percentage", canvas);
    }

    static void Menu()
    {
        GameObject canvas = New("Canvas");
        BackGroundChange background = canvas.AddComponent<BackGroundChange>();
        background.sprites = Enumerable.Range(1, 4).Select(i => new Sprite { name = "Background" + i }).ToArray();
        background.bG2 = Add<Image>("BG2", canvas);
        background.bG1 = Add<Image>("BG1", canvas);
        background.bG1.sprite = background.sprites[0];
        background.bG2.sprite = background.sprites[1];
        background.speed = 0.5f;
        canvas.AddComponent<UnlockLevels>();
    }

    static void Level(string name)
    {
        // The level waits behind its start panel until HintOk runs time.
        Time.timeScale = 0;
        New("Main Camera", tag: "MainCamera").AddComponent<AudioListener>();

        GameObject canvas = New("Canvas");
        canvas.AddComponent<AudioSource>();
        UIController ui = canvas.AddComponent<UIController>();
        ui.InGameUI = New("InGameUI", canvas, false);
        ui.PausePanel = New("PausePanel", canvas, false);
        ui.LevelCompleteP = New("LevelComplete", canvas, false);
        ui.LevelFailedP = New("LevelFailed", canvas, false);
        New("Revive", ui.LevelFailedP);
        ui.briefPanel = New("BriefPanel", canvas);
        ui.summarytext = Add<Text>("SummaryText", ui.briefPanel);
        ui.levelStartPanel = New("LevelStartPanel", canvas);
        ui.PauseButton = New("PauseButton", ui.InGameUI);
        ui.MideBriefPanel = New("MidBriefPanel", canvas, false);
        ui.loading = New("LoadingPanel", canvas, false);
        ui.TutorialPanel = New("TutorialPanel", canvas, false);
        ui.throttle = New("Throttle", ui.TutorialPanel, false);
        ui.airbrakes = New("Airbrakes", ui.TutorialPanel, false);
        ui.tilt = New("Tilt", ui.TutorialPanel, false);
        ui.stunt = New("StuntPopup", canvas, false);
        ui.coinstext = Add<Text>("CoinsText", ui.InGameUI);
        ui.extraTime = New("ExtraTime", canvas, false);
        ui.showCoins = Add<Text>("ShowCoins", canvas, false).gameObject;
        ui.DriftText = Add<Text>("DriftText", ui.InGameUI);
        ui.CheckPointUi = New("CheckPointUi", canvas, false);
        ui.RewardVideoPOpup = New("RewardVideoPopup", canvas, false);
        ui.VideoNotAvalible = New("VideoNotAvailable", canvas, false);
        ui.TotalStuntsTex = Add<Text>("TotalStunts", ui.InGameUI);
        Add<PurchaseCoins>("PurchaseCoins", canvas).IncreaseTimePanel = New("IncreaseTimePanel", canvas, false);

        GameObject prefab = New("GameManagerPrefab");
        prefab.AddComponent<Animator>();
        GameManagerScript gm = prefab.AddComponent<GameManagerScript>();
        gm.Canvas = canvas;
        gm.Level_clockTime = 120;
        gm.allowTimer = true;
        gm.explode = true;
        gm.explosion = New("Explosion", prefab, false);
        gm.timerText = Add<Text>("TimerText", ui.InGameUI);
        gm.timerTickSound = ui.TimerTick = Add<AudioSource>("TimerTick", prefab, false).gameObject;
        gm.ResetB = Add<Button>("ResetButton", ui.InGameUI).gameObject;
        gm.ShowCam = New("ShowCamera", prefab, false);
        gm.rccamera = Add<RCC_Camera>("RCCCamera", prefab);
        gm.CarVirtualCamera = Add<CinemachineVirtualCamera>("CarVirtualCamera", prefab);
        gm.CompleteVirtualCamera = Add<CinemachineVirtualCamera>("CompleteVirtualCamera", prefab);
        gm.carcamera = Add<SmoothFollow>("CarCamera", prefab);
        gm.bikecamera = Add<BikeCamera>("BikeCamera", prefab, false);
        gm.TruckCamera = New("TruckCamera", prefab, false);
        gm.CarControls = New("CarControls", ui.InGameUI);
        gm.BikeControls = New("BikeControls", ui.InGameUI, false);
        gm.cb_bike = gm.BikeControls.AddComponent<controlHub>();
        gm.StuntDetector = New("StuntDetector", prefab);
        gm.radarCam = New("RadarCamera", prefab);
        gm.radarCam.transform.position = new Vector3(0, 100, 0);
        gm.Total_Enemies = 3;
        gm.TotalStunt = name == "1" ? 3 : 0;

        Image parkingSplash = Add<Image>("ParkingSplash", ui.InGameUI);
        parkingSplash.fillAmount = 0;
        if (name == "1")
            Level1(gm, ui, parkingSplash);
        else
            PlaneLevel(gm, ui, parkingSplash);
        gm.radarCam.AddComponent<followplane>().planeTarget = gm.Vehicles[GameManagerScript.CurrentCar_active];
    }

    static GameObject Vehicle(string name)
    {
        GameObject vehicle = New(name, tag: "Player");
        vehicle.AddComponent<BoxCollider>();
        vehicle.AddComponent<Rigidbody>();
        vehicle.AddComponent<CarRotate>();
        return vehicle;
    }

    static void Level1(GameManagerScript gm, UIController ui, Image parkingSplash)
    {
        GameObject car = Vehicle("Car"), bike = Vehicle("Bike");
        gm.Vehicles = new[] { car, bike };
        gm.CurrentBike = bike.AddComponent<BikeControl>();
        gm.CurrentBike.enabled = false;
        New("Rider", bike).AddComponent<BikeAnimation>();
        bike.AddComponent<bikescript>();

        GameObject point1 = Zone("Point1", "point1", 0, 50), point2 = Zone("Point2", "point2", 0, 100, false);
        GameObject point3 = Zone("Point3", "point3", 0, 150, false), target = Zone("Target", "Target", 0, 200, false);
        GameObject complete = Zone("CompleteZone", "CompleteTag", 0, 300, false);
        Zone("Water", "Water", 60, 0);
        Zone("Checkpoint1", "Untagged", 0, 120).AddComponent<checkpoint>();
        LookAt arrow = Add<LookAt>("Arrow", ui.InGameUI);
        arrow.target = new[] { point1, point2, point3, target };
        Text hpText = Add<Text>("HPText", ui.InGameUI);
        Image hpBar = Add<Image>("HPBar", ui.InGameUI);
        GameObject totalled = New("TotalledSplash", ui.InGameUI, false), killed = New("KilledPanel", ui.InGameUI, false);
        GameObject endtrigger = Zone("EndTrigger", "endtrigger", 0, 20);
        foreach (GameObject vehicle in gm.Vehicles)
        {
            VehicleCollision vc = vehicle.AddComponent<VehicleCollision>();
            vc.gameManager = gm;
            vc.HP = 100;
            vc.mycar = vehicle == bike ? VehicleCollision.VehicleType.Bike : VehicleCollision.VehicleType.Car;
            vc.OnTrg = new VehicleCollision.tg();
            vc.arrow = arrow;
            vc.parkingSplash = parkingSplash;
            vc.totalledSplash = totalled;
            vc.killedpanel = killed;
            vc.HPText = hpText;
            vc.fuelbar = hpBar;
            vc.Endtrigger = endtrigger;
            vc.FollowP1 = point1;
            vc.FollowP2 = point2;
            vc.FollowP3 = point3;
            vc.target = target;
            vc.target2 = complete;
        }

        // Scene props.
        TweenPosition tween = Add<TweenPosition>("Bridge");
        tween.to = new Vector3(0, 10, 0);
        tween.duration = 2;
        tween.enabled = false;
        Zone("TweenTrigger", "Untagged", -60, 0).AddComponent<activtween>().tp = tween;
        Zone("CameraPoseTrigger", "Untagged", -60, 50).AddComponent<changecamerapose>().animplay = "Sidepose";
        bombexplosionscript bomb = Add<bombexplosionscript>("Bomb");
        bomb.Target = New("BombTarget");
        bomb.ExpParticle = New("BombExplosion", null, false);
        bomb.TimeToInstantiateParticle = 10;
        flash spawner = Add<flash>("FlashSpawner");
        spawner.transform.position = new Vector3(0, 0, 400);
        spawner.SpawnObject = New("Flash");
        attackontruck attack = Add<attackontruck>("AttackOnTruck");
        attack.BigRigGameobject = New("BigRig");
        attack.BigRigGameobject.transform.position = new Vector3(1000, 1, 0);
        attack.BonFire = New("BonFire");
        Zone("Terrain", "Terrain", 1000, 50).GetComponent<BoxCollider>().size = new Vector3(400, 20, 10);
        Add<planetRotate>("Planet").rotateFactorY = 20;

        GameObject pad = Zone("LandingPad", "Untagged", 0, -100);
        pad.AddComponent<Animator>();
        pad.AddComponent<helcopterlanding>();
        transmove heli = Add<transmove>("Helicopter");
        heli.transform.position = new Vector3(0, 50, -100);
        heli.targets = new[] { pad.transform, New("HeliTarget1").transform };
        heli.targets[1].position = new Vector3(0, 50, -1000);
        heli.speed = 10;
        New("HeliBody", heli.gameObject, tag: "helicopter").AddComponent<BoxCollider>();
    }

    static void PlaneLevel(GameManagerScript gm, UIController ui, Image parkingSplash)
    {
        GameObject plane = Vehicle("Plane");
        gm.Vehicles = new[] { plane };
        plane.AddComponent<AudioSource>();
        PlaneCollisions pc = plane.AddComponent<PlaneCollisions>();
        pc.explosionParticle = New("PlaneExplosion", plane, false);
        pc.splash = New("Splash", plane, false);
        pc.explosionSound = new AudioClip { name = "Explosion" };
        pc.parkingSplash = parkingSplash;
        pc.MidBriefPanel = ui.MideBriefPanel;
        pc.FalseRadarpoint = New("FalseRadarPoint");
        pc.RunwayRadarObject = New("RunwayRadarPoint", null, false);
        pc.LFailWrong = New("WrongRunway", ui.InGameUI, false);
        pc.MCamera = New("PlaneCamera");
        pc.MCamera.AddComponent<AutoCam>().m_Target = plane.transform;
        Zone("BriefPoint", "briefpoint", 0, 500);
        Zone("Runway", "Runway", 0, 1000);
        Zone("FalseRunway", "FalseRunway", 100, 1000);
    }
}
