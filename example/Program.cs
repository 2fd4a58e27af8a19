// The start: plays the loading scene, the menu and level 1 as a player would, printing what the
// player sees. The first argument, if any, is the asset server's URL (it must end with a slash).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static void Main(string[] args)
    {
        APPCONSTANTS.SERVER_URL = args.Length > 0 ? args[0] : Scenes.LocalServer();
        Console.WriteLine("== Loading from " + APPCONSTANTS.SERVER_URL);
        Scenes.Load("Loading");
        AssetsLoadingScript loader = UnityEngine.Object.FindObjectOfType<AssetsLoadingScript>();
        loader.LoadDLCButton();
        Console.WriteLine("Loading screen: " + loader.ShowText.text);
        Engine.Run(1.02f);
        Console.WriteLine("Loading bar: " + loader.percentage.text);
        Engine.Run(0.04f);

        BackGroundChange background = UnityEngine.Object.FindObjectOfType<BackGroundChange>();
        if (background == null)
            return; // no bundle yet: the loading screen keeps retrying, as shown above
        Console.WriteLine("== Menu; background " + background.bG1.sprite.name);
        Engine.Run(5.1f);
        Console.WriteLine("Background changed to " + background.bG1.sprite.name + ", next " + background.bG2.sprite.name);

        Console.WriteLine("== Level 1");
        Scenes.Load("1");
        GameManagerScript gm = UnityEngine.Object.FindObjectOfType<GameManagerScript>();
        UIController ui = UnityEngine.Object.FindObjectOfType<UIController>();
        VehicleCollision car = gm.Vehicle.GetComponent<VehicleCollision>();
        Console.WriteLine(ui.summarytext.text + " Vehicle: " + gm.Vehicle.name);
        ui.HintOk();
        Engine.Run(10);
        Show(gm, ui, car, "after the tutorial");

        Scenes.Contact("OnTriggerEnter", gm.Vehicle, car.Endtrigger);
        foreach (GameObject point in new[] { car.FollowP1, car.FollowP2, GameObject.Find("Checkpoint1"), car.FollowP3 })
        {
            Scenes.Contact("OnTriggerEnter", gm.Vehicle, point);
            Console.WriteLine("Reached " + point.name + "; arrow on " + car.arrow.target[car.arrow.i].name + (ui.CheckPointUi.activeSelf ? "; checkpoint saved" : ""));
        }
        gm.Vehicle.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 8);
        Scenes.Contact("OnCollisionEnter", gm.Vehicle, new GameObject("Wall"));
        for (int i = 0; i < 3; i++)
            gm.StuntSuccessful();
        Show(gm, ui, car, "after a hit and three flips");

        gm.Vehicle.GetComponent<Rigidbody>().velocity = Vector3.zero;
        Scenes.Contact("OnTriggerEnter", gm.Vehicle, car.target);
        Scenes.Hold(gm.Vehicle, car.target, 4.1f);
        Console.WriteLine("Parked; now on " + gm.Vehicle.name + ", bike camera " + gm.bikecamera.gameObject.activeSelf + ", bike controls " + gm.BikeControls.activeSelf + ", arrow on " + car.arrow.target[car.arrow.i].name);
        Engine.Run(0.1f);

        Scenes.Contact("OnTriggerEnter", gm.Vehicle, car.target2);
        Scenes.Hold(gm.Vehicle, car.target2, 2.1f);
        Show(gm, ui, car, "at the finish");
        Console.WriteLine("LevelsUnlocked " + PlayerPrefs.GetInt("LevelsUnlocked") + ", coins " + PlayerPrefs.GetInt("GetCoins"));
    }

    static void Show(GameManagerScript gm, UIController ui, VehicleCollision car, string when)
    {
        string[] panels = { "InGameUI", "PausePanel", "LevelComplete", "LevelFailed", "BriefPanel", "TutorialPanel" };
        Console.WriteLine("[" + when + "] timer " + gm.timerText.text + ", " + car.HPText.text + ", stunts " + ui.TotalStuntsTex.text
            + ", showing: " + string.Join(", ", panels.Where(p => GameObject.Find(p))));
    }
}
