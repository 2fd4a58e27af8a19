using System;
using System.IO;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts each test as a fresh run of the game, and keeps what it logs.</summary>
static class Game
{
    static readonly StringWriter log = new StringWriter();

    public static string Log => log.ToString();

    public static void Reset()
    {
        Console.SetOut(log);
        log.GetStringBuilder().Clear();
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Advertisement.nextResult = null;
        APPCONSTANTS.SERVER_URL = Scenes.LocalServer();
        GameManagerScript.checkpointactive = false;
        GameManagerScript.checkpointname = null;
        GameManagerScript.StuntForCheckPoint = 0;
        GameManagerScript.CurrentCar_active = 0;
        UIController.tut = false;
        MMController.DirectLS = PopUpCounter.ispopupshow = false;
    }

    public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

    /// <summary>Loads a level and presses the start panel's OK, as a player would.</summary>
    public static GameManagerScript Play(string level)
    {
        Reset();
        Scenes.Load(level);
        Find<UIController>().HintOk();
        return Find<GameManagerScript>();
    }
}
