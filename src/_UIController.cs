/*
 * Runs the gameplay scene's interface and end-of-level flow. Each level-passed or level-failed
 * event increments a counter in _EventManager. Every third result freezes time and opens the
 * rating panel, and dismissing it through Rateus_Panel_Away or RateUs resumes the pass or fail
 * path that FailPass selects. Both paths grant coins, show their panel, mute every AudioSource and
 * freeze time 1.3 seconds later through TimeScaleMethod. Reviving, resuming and the objective
 * buttons set time back to 1.
 */
using DG.Tweening;
using GameAnalyticsSDK;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using _CustomUtilities;

public class _UIController : MonoBehaviour
{
	public static _UIController Instance;
	//There could be multiple Panels so define them here
	public MainUI_ViewPresenter mainUI_panel;
	public LevelComplete_ViewPresenter levelPassed_panel;
	public Gameover_ViewPresenter gameOver_panel;
    public GameObject  pause_panel;
    public ObjectivePanel_ViewPresenter Objective_Panel;
    public GameObject Rate_US_Panel;
    public Button ReviveButton;
    public ScoreUpdate PauseScoreAnimateScript, PassScoreAnimateScript, FailScoreAnimateScript;
    public Text levelCompleteTime, levelActualTime, rewardedCoins;
    /// <summary>
    /// levelCompleteAd and levelFailAd let the pass and fail paths each show their interstitial at
    /// most once while this component lives; cameraDecider tells Camera_Changing whether its next
    /// call shows or hides the car camera.
    /// </summary>
    public bool adsManager = true, levelCompleteAd = true, levelFailAd = true, cameraDecider = true;
    public static int modValue;
    public gameplayController GPC;
    public Camera[] tempCameras;
    public AudioSource[] _audioSource;
    public GameObject rateUsPanel, levelPassPanel, levelFailPanel, levelObjectivePanel, pausePanel, MainCamera, waitPanel;
    public Transform _samplePanelPosition, _sampleAwayPosition;
    /// <summary>
    /// Selects the path the rating panel continues into: true after a pass that opened it, false
    /// after any fail.
    /// </summary>
    bool FailPass;
    public static bool Ads_Manager = true, LvlFail;
    public int levelComplitionTime;
    public Image filledStar;
    public string[] objectivesText;
    public Text Objective;
    public ResetPositionManager rpm;
    public GameObject siren;
    void Awake()
	{
		Instance = this;
	}
    private void OnEnable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent += OnRewardedVideoCompleted;
		_EventManager.OnLevelPassed += Level_Passed;
		_EventManager.OnLevelFailed += Level_Failed;
    }

    private void OnDisable()
    {
        ConsoliAds.onRewardedVideoAdCompletedEvent -= OnRewardedVideoCompleted;
		_EventManager.OnLevelPassed -= Level_Passed;
		_EventManager.OnLevelFailed -= Level_Failed;
    }
    void Start()
    {
        FailScoreAnimateScript.enabled = false;
        PassScoreAnimateScript.enabled = false;
        FailPass = false;
        LvlFail = false;
        // A saved Controlls value of 0, which is also what an unset key returns, turns on
        // steering-wheel input in the vehicle settings.
        if (PlayerPrefs.GetInt("Controlls") == 0)
        {
            RCC_Settings.Instance.useSteeringWheelForSteering = true;
        }
        else { RCC_Settings.Instance.useSteeringWheelForSteering = false; }
        rpm = FindObjectOfType<ResetPositionManager>();

        // objectivesText is indexed by the saved level number, so it needs an entry for every
        // level number that can be saved.
        Objective.text = objectivesText[_DataManager.Instance.CurrentLevelNo].ToString();
        siren = GameObject.FindGameObjectWithTag("Siren");
        // Invoke counts scaled time, so once time freezes at 0.35 seconds, the five-second
        // wait-panel delay only advances after something sets time back to 1.
        Invoke("time", 0.35f);
        Invoke("waitpanel", 5f);
        GameAnalytics.NewDesignEvent("GamePlay");
    }
    void time()
    {
        Time.timeScale = 0;
    }
    public void ReviveButtonPressed()
    {
        // The completion event subscribed in OnEnable calls OnRewardedVideoCompleted; a new
        // rewarded ad is requested right after one is shown.
        ConsoliAds.Instance.ShowRewardedVideo(2);
        ConsoliAds.Instance.LoadRewarded(2);
    }
    public void OnRewardedVideoCompleted()
    {
        // Cancels the freeze scheduled by the fail path, so the revived game keeps running at
        // normal speed.
        CancelInvoke("TimeScaleMethod");
        FailPass = false;
        LvlFail = false;
        Time.timeScale = 1;
        levelFailPanel.SetActive(false);
        Reset_PR();
    }
    public void Reset_PR()
    {
        if (gameplayController.minutes <= 0) { gameplayController.minutes = 1; }
        gameplayController.timeController = true;
        // Stops the ResetPositionManager's body and places it 4 units above its reset point with
        // the reset rotation; for example, a reset point at y = 10 gives y = 14.
        rpm.GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
        Vector3 tempPosition = rpm.resetPosition.transform.position;
        rpm.transform.position = new Vector3(tempPosition.x, (tempPosition.y) + 4, tempPosition.z);
        rpm.transform.rotation = rpm.resetRotation.transform.rotation;
        _audioSource = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < _audioSource.Length; i++) { _audioSource[i].mute = false; }
    }
    public void waitpanel()
    {
        waitPanel.SetActive(false);
    }
    public void Main_Menu()
    {
        // A Music value of 0 means music is on, as in AudioManager.Start, so the click plays only
        // then.
        if (PlayerPrefs.GetInt("Music") == 0) { AudioManager.instance.PlayButtonSound(); }
        if (_DataManager.Instance.CurrentNo != 1) { ConsoliAds.Instance.ShowInterstitial(1); }
        SceneManager.LoadScene("MyMenu");
    }
    public void Next_Level()
    {
        _DataManager.Instance.CurrentLevelNo++;
        // The incremented number is wrapped into 0 to 8 and stored in both the data manager and
        // modValue; for example, level index 8 becomes 9 % 9 = 0, the first level.
        modValue = _DataManager.Instance.CurrentLevelNo = _DataManager.Instance.CurrentLevelNo % 9;
        if (PlayerPrefs.GetInt("Music") == 0) { AudioManager.instance.PlayButtonSound(); }
        if (_DataManager.Instance.CurrentNo != 1) { ConsoliAds.Instance.ShowInterstitial(1); }
        SceneManager.LoadScene("Scene_Gameplay");
    }
	void Level_Passed()
	{
        Debug.Log("PASSED :" + PersistentSingleton<_EventManager>.Instance._winCounter);
        PersistentSingleton<_EventManager>.Instance._winCounter++; // Rating us

        // Unlocks the next level; replaying an earlier level never lowers LevelsUnlocked.
        _DataManager.Instance.LevelsUnlocked = Mathf.Max(_DataManager.Instance.LevelsUnlocked, _DataManager.Instance.CurrentLevelNo + 1);        
        
        // Level_Failed increments the same counter, so any three results in a row, such as two
        // fails and then a pass, open the rating panel on the third.
        if (PersistentSingleton<_EventManager>.Instance._winCounter >= 3)
        {
            FailPass = true;
            Debug.Log("PASSED IN :" + PersistentSingleton<_EventManager>.Instance._winCounter);
            PersistentSingleton<_EventManager>.Instance._winCounter = 0;
            // The rewards wait for the prompt: Rateus_Panel_Away runs the pass functionality.
            // The game, and so the level timer, stays frozen while the prompt is open.
            Time.timeScale = 0;
            rateUsPanel.SetActive(true);
            return;
        }
        Level_Pass_Functionality();
    }
    public void Rateus_Panel_Away()
    {
        // Restores normal speed before continuing, because either path's delayed freeze is an
        // Invoke that counts scaled time.
        Time.timeScale = 1;
        rateUsPanel.SetActive(false);
        if (PlayerPrefs.GetInt("Music") == 0) { AudioManager.instance.PlayButtonSound(); }
        if (!FailPass) { Level_Failed_Functionality(); }
        else if (FailPass) { Level_Pass_Functionality(); }
    }
    public void Level_Pass_Functionality()
    {
        gameplayController.timeController = false;
        levelPassPanel.SetActive(true);
        // Shows levelTimer split into minutes and seconds, then the stored spent minutes and
        // seconds, each as two digits.
        levelActualTime.text = (gameplayController.levelTimer / 60).ToString("00") + ":" + (gameplayController.levelTimer % 60).ToString("00");
        levelCompleteTime.text = gameplayController.spentMinutes.ToString("00") + ":" + gameplayController.spentSeconds.ToString("00");
        // One tier applies: under 1 minute gives 2000 coins and 3 stars, 1 minute gives 1500, 2 or
        // more gives 800, added to Coins and to CoinsController.
        if (gameplayController.spentMinutes < 1)
        {
            rewardedCoins.text = "2000";
            _DataManager.Instance.Coins += 2000;
            // The star fill follows the same tiers: full, two thirds, or one third.
            filledStar.fillAmount = 1;
            PlayerPrefs.SetInt("CoinsController", PlayerPrefs.GetInt("CoinsController") + 2000);
        }
        else if (gameplayController.spentMinutes < 2)
        {
            _DataManager.Instance.Coins += 1500;
            rewardedCoins.text = "1500";
            filledStar.fillAmount = 0.67f;
            PlayerPrefs.SetInt("CoinsController", PlayerPrefs.GetInt("CoinsController") + 1500);
        }
        else
        {
            rewardedCoins.text = "800";
            _DataManager.Instance.Coins += 800;
            filledStar.fillAmount = 0.33f;
            PlayerPrefs.SetInt("CoinsController", PlayerPrefs.GetInt("CoinsController") + 800);
        }

        if (levelCompleteAd)
            if (_DataManager.Instance.CurrentNo != 1)
            {
                ConsoliAds.Instance.ShowInterstitial(1);
                levelCompleteAd = false;
            }
        _audioSource = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < _audioSource.Length; i++) { _audioSource[i].mute = true; }
        PassScoreAnimateScript.enabled = true;
        // The freeze waits 1.3 seconds, which lets the score animation start while time still
        // runs.
        Invoke("TimeScaleMethod", 1.3f);
        GameAnalytics.NewDesignEvent("Level Pass");
    }
	public void Level_Failed()
	{
        // LvlFail is static, and only Start or a completed rewarded video clears it.
        LvlFail = true;
        PersistentSingleton<_EventManager>.Instance._winCounter++; // Rating us
        // Clearing FailPass makes Rateus_Panel_Away continue into the fail path if the rating
        // panel opens.
        FailPass = false;
        if (PersistentSingleton<_EventManager>.Instance._winCounter >= 3)
        {
            PersistentSingleton<_EventManager>.Instance._winCounter = 0;
            // The rewards wait for the prompt: Rateus_Panel_Away runs the fail functionality.
            // The game, and so the level timer, stays frozen while the prompt is open.
            Time.timeScale = 0;
            rateUsPanel.SetActive(true);
            return;
        }
        Level_Failed_Functionality();
    }
    void Level_Failed_Functionality()
    {
        // Fail rewards add 250 coins, and HighScore is assigned a fixed 250.
        _DataManager.Instance.Coins += 250;
        levelFailPanel.SetActive(true);
        FailScoreAnimateScript.enabled = true;
        Invoke("TimeScaleMethod", 1.3f);
        _DataManager.Instance.HighScore = 250;
        if (levelFailAd)
            if (_DataManager.Instance.CurrentNo != 1)
            {
                ConsoliAds.Instance.ShowInterstitial(1);
                levelFailAd = false;
            }
        _audioSource = FindObjectsOfType<AudioSource>();
        for (int i = 0; i < _audioSource.Length; i++) { _audioSource[i].mute = true; }
        GameAnalytics.NewDesignEvent("Level Fail");
    }
	public void Move_Away_Panels(string name)
	{
		// Accepts only the three names below, and any other string does nothing; the matching
		// panel slides to the away marker over half a second.
		if (name == "level_passed") 
		{ 
			//Very sample method.Will improve when better idea arrives
			levelPassed_panel.transform.DOMove(_sampleAwayPosition.position,.5f);
		} 
		else if(name == "level_failed")
		{   //Method can be improved adding new Level_Failed Panel Canvas
			gameOver_panel.transform.DOMove(_sampleAwayPosition.position,.5f);	
		}
        else if(name == "pause_panel")
        {
            pause_panel.transform.DOMove(_sampleAwayPosition.position, .5f);
        }
	}
    public void ReviveFunctionality()
    {
        // Time is set to 1 first because DOTween moves use scaled time by default and would not
        // advance while time is frozen.
        Time.timeScale = 1f;
        gameOver_panel.transform.DOMove(_sampleAwayPosition.position, .4f);
    }
    public void Restart_Game()
    {
        if (PlayerPrefs.GetInt("Music") == 0) { AudioManager.instance.PlayButtonSound(); }
        if (_DataManager.Instance.CurrentNo != 1) { ConsoliAds.Instance.ShowInterstitial(1); }
        SceneManager.LoadScene("Scene_Gameplay");
    }
    public void Toggle_Pause(bool p_value)
    {
        if(p_value)
        {
            pausePanel.SetActive(true);
            // The state has to be GamePause before the delayed TimeScaleMethod runs, because that
            // state is what makes it mute every source.
            _GameManager.Instance.currentGameState = eGameState.GamePause;
            if (PlayerPrefs.GetInt("Music") == 0) { AudioManager.instance.PlayButtonSound(); }
            siren.GetComponent<AudioSource>().enabled = false;
            // Notifies every registered IPausable, such as _SoundManager, which pauses its own
            // source.
            _PauseManager.Instance.Pause();
            Invoke("TimeScaleMethod", 1.3f);
        }
        else
        {
            if (PlayerPrefs.GetInt("Music") == 0) { AudioManager.instance.PlayButtonSound(); }
            // Cancels a freeze that is still pending when the game is resumed within 1.3 seconds
            // of pausing.
            CancelInvoke("TimeScaleMethod");
            _PauseManager.Instance.Resume();
            _GameManager.Instance.currentGameState = eGameState.Gameplay;
            _audioSource = FindObjectsOfType<AudioSource>();
            for (int i = 0; i < _audioSource.Length; i++) { _audioSource[i].mute = false; }
            // The siren source was disabled rather than muted on pause, so it has to be re-enabled
            // separately.
            siren.GetComponent<AudioSource>().enabled = true;
            Time.timeScale = 1;
            pausePanel.SetActive(false);

        }
    }

    void ScoreUpdate()
    {
        PauseScoreAnimateScript.enabled = true;
    }
    void TimeScaleMethod()
    {
        // Only a pause needs muting here, because the pass and fail paths have already muted every
        // source.
        if (_GameManager.Instance.currentGameState == eGameState.GamePause)
        {
            _audioSource = FindObjectsOfType<AudioSource>();
            for (int i = 0; i < _audioSource.Length; i++) { _audioSource[i].mute = true; }
        }
        Time.timeScale = 0;
    }
    public void OK_Objective_Panel()
    {
        Time.timeScale = 1;
        Objective_Panel.transform.DOMove(_sampleAwayPosition.position, .4f);
    }

    public void Show_Checkpoint_Panel(string objective)
    {
        Objective_Panel.objective_text.text = objective;
        // Slides the objective panel to the panel marker; OK_Objective_Panel restores time and
        // slides it back to the away marker.
        Objective_Panel.transform.DOMove(_samplePanelPosition.position, .4f);
    }
    public void RateUs()
    {
        // Records that the player rated, then resumes the pass or fail path just as dismissing the
        // panel does.
        _DataManager.Instance.RateUs = 1;
        Rateus_Panel_Away();
    }
    //For Inspector
    public void Buy_Item()
    {
        Debug.Log("Buy Item Called");
        
    }

    private void PurchaseSuccessfull(string category, string id, float amount)
    {
        Debug.Log("Purchase Successfull called");
        // Only the remove-ads product turns off ads and hides the remove-ads buttons on both
        // result panels; any other id is only logged.
        if (id == _GameManager.RemoveAds_IAP_Key)
        {
            _AdsManager.mShowAds = false;
            levelPassed_panel._removeAds.gameObject.SetActive(false);
            gameOver_panel._removeAds.gameObject.SetActive(false);
        }
    }
    public void Revive()
    {
        SceneManager.LoadScene("Scene_Gameplay");
    }

    public void Objective_PlayButton()
    {
        Time.timeScale = 1;
        if (PlayerPrefs.GetInt("Music") == 0) {AudioManager.instance.PlayButtonSound();}
        Invoke("timescale", 1f);
    }
    public void timescale()
    {
        Time.timeScale = 1f;
    }
    public void Camera_Changing()
    {
        if (cameraDecider)
        {
            // The current car number is the camera index, so tempCameras needs an entry for each
            // car number.
            tempCameras[_DataManager.Instance.CurrentCarNo].gameObject.SetActive(true);
            cameraDecider = false;
        }
        else
        {
            tempCameras[_DataManager.Instance.CurrentCarNo].gameObject.SetActive(false);
            cameraDecider = true;
        }
    }
}
