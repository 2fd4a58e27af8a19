/*
 * Shared settings for the asset bundle loader: the server base address that bundle, manifest and
 * version-file names are appended to, the PlayerPrefs key holding the last gameplay bundle hash,
 * and the status messages shown while assets download.
 */
using UnityEngine;

public static class APPCONSTANTS
{

    /// <summary>
    /// Names are concatenated straight onto this, so it has to end with a slash.
    /// </summary>
    public static string SERVER_URL = "https://assets.example/unity.assets.bundle/3d/ArmyMonsterTruck/";


    public static string AS_BUNDLE_NAME = "gameplay";
    public static string AS_BUNDLE_STRING = "AssetBundles";
    public static string AS_BUNDLE_HASH = "AssetBundleHash";
    public static string AS_BUNDLE_MANIFEST_STRING = "AssetBundleManifest";
    public static string AS_BUNDLE_HASH_DEF_VAL = string.Empty;
    public static string AS_BUNDLE_VERSION_FILE_NAME = "Version.txt";
    public static string NO_INTERNET_CONNECTION_MSG = "UNABLE TO CONNECT TO INTERNET. CHECK YOUR INTERNET FOR DOWNLOADING GAME ASSETS.";
    public static string DOWNLOADING_GAME_ASSETS_MSG = "DOWNLOADING GAME ASSETS.";
    public static string NOT_COMPATIBLE_ASSET_BUNDLE_AVAILABLE = "YOU HAVE TO UPDATE YOUR APP, PLEASE UPDATE IT TO PLAY THE GAME.";
    public static string OUTDATED_APP_VERSION_MSG = "YOU ARE PLAYING THE OUTDATED APP VERSION, PLEASE GO TO PLAYSTORE TO ENJOY NEW FEATURES.";
    public static string DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE = "A NEW VERSION IS AVAILABLE, DOWNLOADING.";

    public static bool IS_LOG_ENABLED = true;
}
