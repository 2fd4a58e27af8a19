/*
 * Gets the gameplay asset bundle onto the device and then opens the main menu. LoadDLCFromCache
 * fetches the manifest bundle and reads the gameplay bundle's hash from it. It then asks Unity's
 * cache for that version, downloading only when the cached copy differs. Offline, it falls back to
 * the hash kept in PlayerPrefs. Every failure writes a message to ShowText and restarts the
 * coroutine two seconds later through DisableInternetPanel. On success Start_Disclaimer runs
 * StartLoading, which starts the progress bar and loads NewMainMenu.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Networking;
public class AssetsLoadingScript : MonoBehaviour
{
    #region AS_BUNDLE_VARIABLES
    /// <summary>
    /// Static, so the loaded bundle outlives this component and scene changes; each new load
    /// attempt unloads it first.
    /// </summary>
    private static AssetBundle assetBundle = new AssetBundle();
    #endregion AS_BUNDLE_VARIABLES
    [Header("Loading Instructions")]
    public string[] Instructions;
    [Header("Display Items")]
    public Text ShowText;
    public Slider FillBar;
    float incrementvalue;
    private int i;
    private WWW AssetBundel;
    public Text percentage;
    List<string> sceneNames = new List<string>();
    // Use this for initialization
    void Start()
    {
        // Loading starts on its own only when the IsFirsttime preference is 1; otherwise it waits
        // for LoadDLCButton.
        if (PlayerPrefs.GetInt("IsFirsttime", 0) == 1)
        {
            StartCoroutine(LoadDLCFromCache());
        }
    }

    public void LoadDLCButton()
    {
        StartCoroutine(LoadDLCFromCache());
    }
    public void StartDisclaimer()
    {
        StartCoroutine(Start_Disclaimer());
    }
    IEnumerator Start_Disclaimer()
    {
        yield return new WaitForSeconds(1f);
        StartLoading();
        yield return new WaitForSeconds(5f);
    }

    public void StartLoading()
    {
        FillBar.value = 0;
        percentage.text = FillBar.value + "%";
        // The step is sized for 0.1 s ticks so the bar fills in two seconds per instruction: with
        // 5 instructions, 5*2*10 = 100, so the step is 0.01 and the bar is full after 100 ticks,
        // or 10 s.
        incrementvalue = Instructions.Length * 2 * 10;
        incrementvalue = 1 / incrementvalue;
        StartCoroutine(waitforchange());
        InvokeRepeating("barset", 0.1f, 0.1f);
    }

    public void barset()
    {

        FillBar.value += incrementvalue;
        percentage.text = Mathf.RoundToInt(FillBar.value * 100) + "%";
    }
    IEnumerator waitforchange()
    {
        // Yields once, so the scene load happens on the next frame, after the bar setup above.
        yield return new WaitForSeconds(0);
        SceneManager.LoadScene("NewMainMenu");
    }

    IEnumerator LoadDLCFromCache()
    {
        sceneNames.Clear();
        if (assetBundle != null)
        {
            // true also destroys objects loaded from the previous bundle.
            assetBundle.Unload(true);
        }

        WWW data = new WWW(APPCONSTANTS.SERVER_URL + APPCONSTANTS.AS_BUNDLE_STRING);
        while (!data.isDone)
        {
            // Checked on every frame of the manifest download; losing the connection switches to
            // the cached gameplay bundle instead of waiting.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                WWW asb = WWW.LoadFromCacheOrDownload(APPCONSTANTS.SERVER_URL + APPCONSTANTS.AS_BUNDLE_NAME, Hash128.Parse(PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH)));
                if (asb.assetBundle == null)
                {
                    ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
                    Invoke("DisableInternetPanel", 2);
                    yield break;
                }
                assetBundle = asb.assetBundle;
                sceneNames.AddRange(assetBundle.GetAllScenePaths());
                StartCoroutine(Start_Disclaimer());
                yield break;
            }
            yield return null;
        }
        // A download that ends with an error has no bundle, so it is tried again like an
        // offline start.
        if (data.assetBundle == null)
        {
            ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
            Invoke("DisableInternetPanel", 2);
            yield break;
        }

        AssetBundleManifest mainAsbMnfst = data.assetBundle.LoadAsset(APPCONSTANTS.AS_BUNDLE_MANIFEST_STRING) as AssetBundleManifest;
        Hash128 abHash128 = mainAsbMnfst.GetAssetBundleHash(APPCONSTANTS.AS_BUNDLE_NAME);
        // false keeps the manifest object just loaded while freeing the manifest bundle itself.
        data.assetBundle.Unload(false);
        data.Dispose();
        // A hash differing from the stored one means the server holds a newer gameplay bundle; the
        // version file request below only logs its error.
        if (!abHash128.Equals(Hash128.Parse(PlayerPrefs.GetString(APPCONSTANTS.AS_BUNDLE_HASH))))
        {
            ShowText.text = APPCONSTANTS.DOWNLOADING_GAME_ASSETS_MSG_NEW_AS_BUNDLE;
            using (UnityWebRequest wwwTxt = UnityWebRequest.Get(APPCONSTANTS.SERVER_URL + APPCONSTANTS.AS_BUNDLE_VERSION_FILE_NAME))
            {
                yield return wwwTxt.Send();
                if (wwwTxt.isError)
                {
                    Debug.Log(wwwTxt.error);
                }
            }
        }

        // Given the hash, Unity's cache returns the stored copy when it matches and downloads
        // otherwise.
        WWW asbB = WWW.LoadFromCacheOrDownload(APPCONSTANTS.SERVER_URL + APPCONSTANTS.AS_BUNDLE_NAME, abHash128);
        while (!asbB.isDone)
        {
            FillBar.value = asbB.progress;
            percentage.text = Mathf.RoundToInt(FillBar.value * 100) + "%";
            // Unlike the manifest step, going offline here aborts and retries rather than falling
            // back to the cache.
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
                Invoke("DisableInternetPanel", 2);
                yield break;
            }
            yield return null;
        }
        if (asbB.assetBundle == null)
        {
            ShowText.text = APPCONSTANTS.NO_INTERNET_CONNECTION_MSG;
            Invoke("DisableInternetPanel", 2);
            yield break;
        }
        // Stored once the bundle is had, so a later offline start asks the cache for this same hash.
        PlayerPrefs.SetString(APPCONSTANTS.AS_BUNDLE_HASH, abHash128.ToString());

        assetBundle = asbB.assetBundle;
        sceneNames.AddRange(assetBundle.GetAllScenePaths());
        StartCoroutine(Start_Disclaimer());
    }
    /// <summary>
    /// Each failure path invokes this after 2 s, restarting the load from the beginning.
    /// </summary>
    void DisableInternetPanel()
    {
        StartCoroutine(LoadDLCFromCache());
    }
}
