/*
 * Drives the Loading and NewMainMenu scenes to check that the game downloads or reuses the asset
 * bundle, retries when offline, fills the loading bar, fades the menu background and requests a
 * menu ad. Each test calls Game.Reset first, loads a scene with Scenes.Load and advances simulated
 * time with Engine.Run. It then asserts on the loader's text, PlayerPrefs, the bar and the active
 * scene name.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LoadingTests
{
    /// <summary>
    /// Expression-bodied, so it looks the script up again on each access and returns the fresh
    /// instance after Scenes.Load reloads the scene.
    /// </summary>
    static AssetsLoadingScript Loader => Game.Find<AssetsLoadingScript>();

    [Fact]
    public void FirstStartDownloadsTheNewBundleAndOpensTheMenu()
    {
        Game.Reset();
        // Setting this key to 1 marks a first start, and the next assertion expects the new-bundle
        // download message.
        PlayerPrefs.SetInt("IsFirsttime", 1);
        Scenes.Load("Loading");
        Assert.Equal(APPCONSTANTS.DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE, Loader.ShowText.text);
        // A single 0.02 s step is expected to finish the download and store the expected hash
        // under AS_BUNDLE_HASH.
        Engine.Run(0.02f);
        Assert.Equal("5d41402abc4b2a76b9719d911017c592", PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH));
        Engine.Run(1.1f);
        Assert.Equal("NewMainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void OfflineStartUsesTheCachedBundleOrRetriesEveryTwoSeconds()
    {
        Game.Reset();
        Scenes.Load("Loading");
        // This first online run caches the bundle, which gives the offline run below something to
        // fall back on.
        Loader.LoadDLCButton();
        Engine.Run(0.02f);
        Scenes.Load("Loading");
        Application.internetReachability = NetworkReachability.NotReachable;
        Loader.LoadDLCButton();
        Engine.Run(1.1f);
        Assert.Equal("NewMainMenu", SceneManager.GetActiveScene().name);

        // Clearing PlayerPrefs removes the cached-bundle record, so the offline start has nothing
        // to use and shows the no-connection message.
        PlayerPrefs.DeleteAll();
        Scenes.Load("Loading");
        Loader.LoadDLCButton();
        Assert.Equal(APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, Loader.ShowText.text);
        // Blanking the text means the next assertion can only pass if a retry writes the message
        // again; 2.02 s is just past one two-second interval.
        Loader.ShowText.text = "";
        Engine.Run(2.02f);
        Assert.Equal(APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, Loader.ShowText.text);
        // With the network back, a later retry succeeds, and 3.2 s covers that retry plus the wait
        // before the menu opens.
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Engine.Run(3.2f);
        Assert.Equal("NewMainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void FailedDownloadsShowNoConnectionAndRetryEveryTwoSeconds()
    {
        Game.Reset();
        // An empty temporary folder used as the server makes every download fail.
        string server = Directory.CreateTempSubdirectory().FullName;
        APPCONSTANTS.SERVER_URL = new Uri(server + "/").AbsoluteUri;
        Scenes.Load("Loading");
        Loader.LoadDLCButton();
        Assert.Equal(APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, Loader.ShowText.text);
        // Copying only the AssetBundles file is not enough, because after one retry interval the
        // message is still shown.
        File.Copy(new Uri(Scenes.LocalServer() + "AssetBundles").LocalPath, Path.Combine(server, "AssetBundles"));
        Engine.Run(2.1f);
        Assert.Equal(APPCONSTANTS.NO_INTERNET_CONNECTION_MSG, Loader.ShowText.text);
        // Pointing back at the full local server lets the next retry succeed.
        APPCONSTANTS.SERVER_URL = Scenes.LocalServer();
        Engine.Run(3.2f);
        Assert.Equal("NewMainMenu", SceneManager.GetActiveScene().name);
        Directory.Delete(server, true);
    }

    [Fact]
    public void LoadingBarStartsAfterASecondAndGrowsByItsStep()
    {
        Game.Reset();
        Scenes.Load("Loading");
        AssetsLoadingScript loader = Loader;
        // Pre-filling the bar to 0.5 lets the check at 0.98 s show that nothing touched it during
        // the first second.
        loader.FillBar.value = 0.5f;
        loader.StartDisclaimer();
        Engine.Run(0.98f);
        Assert.Equal(0.5f, loader.FillBar.value);
        // Crossing the one-second mark starts the bar, and the percentage reads "0%".
        Engine.Run(0.04f);
        Assert.Equal("0%", loader.percentage.text);
        // Each barset call adds one step, so three calls read "3%".
        for (int i = 0; i < 3; i++)
            loader.barset();
        Assert.Equal("3%", loader.percentage.text);
        Engine.Run(0.04f);
        Assert.Equal("NewMainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void MenuBackgroundFadesToTheNextPictureEveryThreeSeconds()
    {
        Game.Reset();
        Scenes.Load("NewMainMenu");
        BackGroundChange background = Game.Find<BackGroundChange>();
        Sprite next = background.bG2.sprite;
        Engine.Run(4);
        // At 4 s the fade is roughly halfway, so bG1's alpha falls between 0.4 and 0.6.
        Assert.InRange(background.bG1.color.a, 0.4f, 0.6f);
        Engine.Run(1.1f);
        // Once the fade ends, bG1 shows the queued picture at full alpha and bG2 takes another
        // picture from sprites.
        Assert.Same(next, background.bG1.sprite);
        Assert.Equal(1, background.bG1.color.a);
        Assert.Contains(background.bG2.sprite, background.sprites);
    }

    [Fact]
    public void MenuAdButtonAsksForItsInterstitial()
    {
        Game.Reset();
        Scenes.Load("NewMainMenu");
        Game.Find<UnlockLevels>().Consoli1(2);
        // The argument 2 must appear in the logged interstitial request.
        Assert.Contains("ConsoliAds: interstitial 2", Game.Log);
    }
}
