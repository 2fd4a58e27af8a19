/*
 * Drives the in-level UI of a stunt driving game: panels for the brief, start, pause, tutorial,
 * level complete and failed, plus the stunt, coin and drift counters. Start caches the
 * GameManagerScript and the vehicle's CarRotate, which later calls read for stunt progress and
 * rotation. Most panel switches are paired with a Time.timeScale change, so timed waits that must
 * run while the game is frozen use real time. Coins, unlocked levels and popup counters are stored
 * in PlayerPrefs, and the ad methods call the ad managers and Unity Ads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Analytics;
using UnityEngine.Advertisements;

public class UIController : MonoBehaviour

{
    public GameObject InGameUI;
    public GameObject PausePanel;
    public GameObject LevelCompleteP;
    public GameObject LevelFailedP;
    public GameObject briefPanel;
    public GameObject levelStartPanel;
    public GameObject PauseButton;
    public GameObject MideBriefPanel;

    public GameObject loading;
    public GameObject TimerTick;

    public GameObject TutorialPanel;
	public GameObject tilt;
	public GameObject airbrakes;
	public GameObject throttle;
    public GameObject stunt;
    public Text summarytext;
    public Text coinstext;
   
    /// <summary>
    /// Static, so it survives scene reloads: the tutorial coroutine clears it, and the tutorial
    /// then plays at most once per app session.
    /// </summary>
    public static bool tut =true;
    public int nextlevel;
    public GameObject extraTime;
    public float direction;
    public GameObject showCoins;
    public Text DriftText;
    GameManagerScript gm;
    public GameObject CheckPointUi;
    CarRotate cr;
    public GameObject RewardVideoPOpup;
    public GameObject VideoNotAvalible;
    public Text TotalStuntsTex;
    // Use this for initialization
    void Start()
    {
        nextlevel = PlayerPrefs.GetInt("NextLevel");
        Analytics.CustomEvent("LevelStarted" + SceneManager.GetActiveScene().name);
        gm = FindObjectOfType<GameManagerScript>();
        // gm must be found before this line, because the vehicle is reached through it; Start
        // throws if the scene has no GameManagerScript.
        cr = gm.Vehicle.GetComponent<CarRotate>();
        summarytext.text = "Perform " + gm.TotalStunt + " Front or Back Flips to complete the level.";
        UpdateStunt();
        AdsManager.instance.HideAdmobBanner();
    }
   

    // Update is called once per frame
    void Update()
    {

    }
    public void UpdateStunt()
    {
        // Shows progress as completed over required, e.g. "2/5".
        TotalStuntsTex.text = gm.StuntCompleted + "/" + gm.TotalStunt;
    }
    public void UpdateCoins()
    {
        coinstext.text = PlayerPrefs.GetInt("GetCoins").ToString();
    }

    public void ShowAd()
    {
        string placementId = "rewardedVideo";
        Debug.Log("rewardedvideo");
        // The result of the rewarded video is delivered later to AdCallbackhanler, not returned
        // here.
        var options = new ShowOptions {resultCallback = AdCallbackhanler };

        if (Advertisement.IsReady(placementId))
        {
            Advertisement.Show(placementId, options);
        }
        else
        {
            // With no ad ready, the notice appears and Notavail hides it one real-time second
            // later.
            VideoNotAvalible.SetActive(true);
            RewardVideoPOpup.SetActive(false);
            StartCoroutine(Notavail());
        }
    }
    IEnumerator Notavail()
    {
        // Real time is used so the notice still closes when the game is paused at timeScale 0.
        yield return new WaitForSecondsRealtime(1f);
        VideoNotAvalible.SetActive(false);
    }

    /// <summary>
    /// Dispatches on the string given by the caller; any other value does nothing.
    /// </summary>
    public void WatchVideo(string todo)
    {
        if (todo == "showpopup")
        {
            RewardVideoPOpup.SetActive(true);
        }
        if (todo == "hidePopup")
        {
            RewardVideoPOpup.SetActive(false);
        }
        if (todo == "showad")
        {
            ShowAd();
            RewardVideoPOpup.SetActive(false);
        }
    }
    private void AdCallbackhanler(ShowResult result)
    {
        
		 switch (result)
		{
			// Only a finished video grants the reward; skipped or failed videos only log.
			case ShowResult.Finished:
				RevivePlayer();
				Debug.Log("Ad Finished. Rewarding player...");
				break;
				
			case ShowResult.Skipped:
				Debug.Log("Ad Skipped");
				break;
				
			case ShowResult.Failed:
                Debug.Log("Ad failed");
				break;
		}
    }
    public void RotateAngelCar(float f)
    {
        cr.Rotate(f);
    }
    public void  IncreaseTimePanel()
    {
        FindObjectOfType<PurchaseCoins>().IncreaseTimeAct(true);

    }
    public void UpdateDriftPoints()
    {
         // t is reset here on every call, so the value left from the previous call is never
         // carried over.
         t = .1f * Time.deltaTime;
        if (t != 2f)
        {
            // Each passing call adds one drift point; when the counter reaches 1000, those 1000
            // points are added to the saved coins and the counter starts again from 0.
            score_temp += 1;
            DriftText.text ="+"+ score_temp;
            t = 0;
            if (score_temp==1000) { 
                PlayerPrefs.SetInt("GetCoins", PlayerPrefs.GetInt("GetCoins") + score_temp);
                UpdateCoins();
                score_temp = 0;
            }
        }
    }
    public void GiveCoins(int c)
    {
       
        // Adds to the stored balance before showing it, so UpdateCoins reads the new total.
        PlayerPrefs.SetInt("GetCoins", PlayerPrefs.GetInt("GetCoins") + c);
        showCoins.GetComponent<Text>().text = c.ToString();
        UpdateCoins();
        showCoins.SetActive(true);
        // Started by name, so cf is found by string; it uses scaled time and will not advance
        // while timeScale is 0.
        StartCoroutine("cf");
    }
    IEnumerator cf()
    {
        yield return new WaitForSeconds(5f);
        showCoins.SetActive(false);
    }
    public void RevivePlayer()
    {
        // Static flag, so it is still set after Restart reloads the scene.
        GameManagerScript.checkpointactive = true;
        Restart();
    }
    
    public void HintOk()
    {
        GetComponent<AudioSource>().Play();
        StartLevel();
        briefPanel.SetActive(false);
    }

    public void StartLevel()
    {
        GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        
		InGameUI.SetActive(true);
        // TutorialPanel may be unset in some scenes; then the tutorial is skipped and tut stays
        // true.
        if (tut)
        {
            if (TutorialPanel != null)
                StartCoroutine(Tutorial());
		
        }
        levelStartPanel.SetActive(false);
        AdsManager.instance.HideAdmobBanner();
    }
    IEnumerator Tutorial()
    {
        // Cleared before the first wait so a second StartLevel call cannot queue the tutorial
        // again.
        tut = false;
        yield return new WaitForSecondsRealtime(.5f);
        // The game freezes while the hints show, so the waits below use real time; with scaled
        // waits the coroutine would never resume.
        Time.timeScale = 0;
        TutorialPanel.SetActive(true);
        throttle.SetActive(true);
        yield return new WaitForSecondsRealtime(3f);
        throttle.SetActive(false);
        airbrakes.SetActive(true);
        yield return new WaitForSecondsRealtime(3f);
        airbrakes.SetActive(false);
        tilt.SetActive(true);
        yield return new WaitForSecondsRealtime(3f);
        tilt.SetActive(false);
        TutorialPanel.SetActive(false);
        Time.timeScale = 1;
    }

    public void StartLevelsub()
    {
		
        // Pauses and then unpauses within the same call, so the net state is running with the
        // in-game UI visible.
        Time.timeScale = 0;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
        InGameUI.SetActive(false);
        PausePanel.SetActive(true);
		Time.timeScale = 1;
		
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
		
        InGameUI.SetActive(true);
        PausePanel.SetActive(false);
       
    }


    public void PauseGame()
    {
        GetComponent<AudioSource>().Play();
        Time.timeScale = 0;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = false;
        InGameUI.SetActive(false);
        PausePanel.SetActive(true);
        // TimerTick is optional; its sound is muted while paused and restored in ResumeGame.
        if (TimerTick)
        {
            TimerTick.GetComponent<AudioSource>().volume = 0;
        }
        StartCoroutine(PauseAd());
        Analytics.CustomEvent("Level" + SceneManager.GetActiveScene().buildIndex + ": PauseClicked", null);
    }
    public IEnumerator PauseAd()
    {
        yield return new WaitForSeconds(0);
        ConsoliAds.Instance.ShowInterstitial(3);
        AdsManager.instance.ShowAdmobBannerLarge();
        Debug.Log("Pause");        
    }
    public void ResumeGame()
    {
        GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
        InGameUI.SetActive(true);
        PausePanel.SetActive(false);
        if (TimerTick)
        {
            TimerTick.GetComponent<AudioSource>().volume = 1;
        }
        AdsManager.instance.HideAdmobBanner();
    }



    public void Restart()
    {
        GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        // Reloads the current scene by name, which discards this controller; static flags such as
        // checkpointactive are what carry over.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        loading.SetActive(true);
        AdsManager.instance.HideAdmobBanner();

    }

    public void BackToMM()
    {
        loading.SetActive(true);
        GetComponent<AudioSource>().Play();
        Time.timeScale = 1;
        // These static flags are set before loading scene 0 so the menu scene can read them on
        // arrival.
        MMController.DirectLS = true;
        PopUpCounter.ispopupshow = true;
        MMController.DirectLS = true;
        SceneManager.LoadScene(0);
        AdsManager.instance.HideAdmobBanner();
    }
    

    public void LoadNextLevel()
    {
        loading.SetActive(true);
        Time.timeScale = 1;
        StartCoroutine("Loading");
        AdsManager.instance.HideAdmobBanner();
    }

    public IEnumerator Loading()
    {
        // Real-time wait so the delay still passes if something has set timeScale to 0.
        yield return new WaitForSecondsRealtime(4);
        MMController.DirectLS = true;
        PopUpCounter.ispopupshow = true;
        SceneManager.LoadScene(0);
        // Counts level transitions; the default of 1 makes the first stored value 2.
        PlayerPrefs.SetInt("ShowInappPopUp", PlayerPrefs.GetInt("ShowInappPopUp", 1) + 1);
    }

    public IEnumerator loading1Ad()
    {
        yield return new WaitForSeconds(0);
        Debug.Log("Loading 1");
    }
    /// <summary>
    /// Same hand-off as Loading, but with a 2 second wait and the menu loaded by name instead of
    /// index 0.
    /// </summary>
    public IEnumerator GameFinishLoading()
    {
         loading.SetActive(true);
        yield return new WaitForSecondsRealtime(2);
        MMController.DirectLS = true;
        PopUpCounter.ispopupshow = true;
        SceneManager.LoadScene("NewMainMenu");
        PlayerPrefs.SetInt("ShowInappPopUp", PlayerPrefs.GetInt("ShowInappPopUp", 1) + 1);

    }
    
    public void LevelComlete()
    {
        Debug.Log("UiComplete");
        Time.timeScale = 0;
		LevelCompleteP.SetActive(true);
        InGameUI.SetActive(false);
        StartCoroutine(GameplayAd());
        // Scene names must parse as integers. Unlocking advances only from the highest reached
        // level and stops at 9: in scene "3" with LevelsUnlocked 3, it becomes 4; with
        // LevelsUnlocked 5, nothing changes.
        if (PlayerPrefs.GetInt("LevelsUnlocked") <= int.Parse(SceneManager.GetActiveScene().name) && PlayerPrefs.GetInt("LevelsUnlocked") < 9)
        {
            PlayerPrefs.SetInt("LevelsUnlocked", int.Parse(SceneManager.GetActiveScene().name) + 1);
            int a = PlayerPrefs.GetInt("LevelsUnlocked");
            print("Levels after 10 " + a);            
        }
        // Every completion awards 100 coins, whether or not a level was unlocked.
        PlayerPrefs.SetInt("GetCoins", PlayerPrefs.GetInt("GetCoins") + 100);

        Analytics.CustomEvent("LevelComplete" + SceneManager.GetActiveScene().name);
    }
    public void LevelFailed()
    {
        Time.timeScale = 0;
        LevelFailedP.SetActive(true);
        // With no checkpoint recorded, the Revive button is hidden, since reviving restarts from a
        // checkpoint.
        if (GameManagerScript.checkpointname == null)
        {
            GameObject.Find("Revive").SetActive(false);
        }
        InGameUI.SetActive(false);
        Analytics.CustomEvent("LevelFailed" + SceneManager.GetActiveScene().name);
        StartCoroutine(GameplayAdFail());
    }

    public IEnumerator GameplayAd()
    {        
        yield return new WaitForSeconds(0);
        ConsoliAds.Instance.ShowInterstitial(4);
        AdsManager.instance.ShowAdmobBannerLarge();
        AdsManager.instance.HideAdmobBanner();
        Debug.Log("Pause");        
    }
    public IEnumerator GameplayAdFail()
    {        
        yield return new WaitForSeconds(0);
        ConsoliAds.Instance.ShowInterstitial(5);
        AdsManager.instance.ShowAdmobBannerLarge();
        AdsManager.instance.HideAdmobBanner();
        Debug.Log("Pause");
    }

    /// <summary>
    /// Closes the mid-level brief and resumes normal time.
    /// </summary>
    public void BriefEndOk()
    {
        MideBriefPanel.SetActive(false);
        Time.timeScale = 1;
    }
    /// <summary>
    /// Shared state for UpdateDriftPoints: t is a per-call time value and score_temp holds the
    /// drift points not yet turned into coins.
    /// </summary>
    float t;
    int score_temp;
}
