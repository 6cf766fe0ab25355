/*
 * Sets up a driving level and runs its countdown. Start reads the current level and car numbers
 * and saved settings, activates only the chosen level and car, and moves the car to that level's
 * start point. Six seconds later it starts a once-per-second countdown whose length grows with the
 * level number. Each tick counts remaining time down and spent time up, lowers the high score,
 * turns the timer red near the end, and fires the level-failed event when time runs out. Update
 * mirrors speed, coins and the parking score to the UI every frame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using _CustomUtilities;

public class gameplayController : MonoBehaviour {

    public GameObject[] Levels;

    public GameObject[] Cars;

    public GameObject[] LevelPositions;

    public GameObject[] Env;

    public Material[] DTime;

    public GameObject[] EnvironmentPosition;

    public GameObject[] OnewayTraffic;

    public GameObject[] TwowayTraffic;


    private Text timer_Text;

    public static int minutes;

    public static int seconds;

    private Text _timerText;

    /// <summary>
    /// Resolves the timer text from the main UI panel on first use and caches it for later reads.
    /// </summary>
    public Text TimerText
    {
        get
        {
            if (_timerText.IsNull())
            {
                _timerText = _UIController.Instance.mainUI_panel.Timer_Text;
            }
            return _timerText;
        }
    }

    public Text CoinsUI;

    public Text ScoreAchieved;

    public Text SpeedText;

    public GameObject timePannel;

    public int SelectedLevel;

    public int CarPref;

    private int Mode;

    private int Environment;

    private int DayTime;

    private int Traffic;

    public GameObject SelectedCar;

    public GameObject ControlsMode;

    public GameObject MainCamera;

    public Transform DefaultPosition;


    /// <summary>
    /// Elapsed time, counted up by Timer alongside the countdown; Start resets both to zero.
    /// </summary>
    public static int spentMinutes, spentSeconds;
    public static bool timeController;
    /// <summary>
    /// Countdown length in seconds, computed in Start and split into minutes and seconds by
    /// StartTimer.
    /// </summary>
    public static int levelTimer= 0;

    void Start()
    {
        // Grows as base + multiplier × n × ln(n), with n being the level number plus one; for
        // level 0, ln(1) is 0, so the timer is just baseValue rounded.
        levelTimer = Mathf.RoundToInt(Constants.baseValue + Constants.multiplierValue * (_DataManager.Instance.CurrentLevelNo + 1) * Mathf.Log(_DataManager.Instance.CurrentLevelNo + 1));
        if(SelectedLevel > 9)
        {
            SelectedLevel = 0;
        }
        spentMinutes = 0;
        spentSeconds = 0;
		RCC_Settings.instance.useSteeringWheelForSteering = true;
		RCC_Settings.instance.useAccelerometerForSteering = false;
        // Level and car numbers come from the data manager and replace any values set in the
        // inspector.
        SelectedLevel = _DataManager.Instance.CurrentLevelNo;
        CarPref = _DataManager.Instance.CurrentCarNo;
        Mode = PlayerPrefs.GetInt("Mode");
        Environment = PlayerPrefs.GetInt("Environment", 0);
        // Timer takes one off this value on each tick, so finishing sooner leaves a higher score.
        _DataManager.Instance.HighScore = 10000;
        Traffic = PlayerPrefs.GetInt("Traffic");
        ManageLevels();
        // Runs after SelectedLevel is read, because ManageCars places the car through
        // SpawnPosition, which indexes LevelPositions by it.
        ManageCars();
        // Timer ticks do nothing while timeController is false, so the countdown stays frozen
        // until StartTimer sets it true.
        timeController = false;
        Invoke("waitt", 6);
    }

    public void waitt()
    {
        StartTimer();
    }

   /// <summary>
   /// Activates only the car at index CarPref, keeps it as SelectedCar and places it; if CarPref
   /// matches no index, every car is hidden and nothing is placed.
   /// </summary>
   private void ManageCars()
    {
        for (int i = 0; i < Cars.Length; i++)
        {
            if (i == CarPref)
            {
                Cars[i].SetActive(true);
                SelectedCar = Cars[i];
                SpawnPosition();
                
            }
            else
            {
                Cars[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows only the level whose index equals SelectedLevel; an out-of-range value hides all of
    /// them.
    /// </summary>
    private void ManageLevels()
    {
        for (int i = 0; i < Levels.Length;i++)
        {
            if(i == SelectedLevel)
            {
                Levels[i].SetActive(true);
            }
            else
            {
                Levels[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Activates the environment at index Environment and moves SelectedCar to the matching
    /// EnvironmentPosition, so both arrays must line up by index and SelectedCar must already be
    /// set.
    /// </summary>
    private void EnvironmentSelection()
    {
        for(int i = 0; i < Env.Length; i++)
        {
            if(i == Environment)
            {
                Env[i].SetActive(true);
                SelectedCar.transform.position = EnvironmentPosition[i].transform.position;
                SelectedCar.transform.rotation = EnvironmentPosition[i].transform.rotation;
            }
            else
            {
                Env[i].SetActive(false);
            }
        }
    }

    /// <summary>
    /// Sets the skybox to the material at index DayTime; no other index changes anything.
    /// </summary>
    private void timeModeSelection()
    {
        for(int i = 0; i < DTime.Length;i++)
        {
            if(i == DayTime)
            {
                RenderSettings.skybox = DTime[i];
            }
            else
            {

            }
        }
    }

    /// <summary>
    /// In mode 1, Traffic 1 hides the one-way traffic objects and any other value hides the two-way
    /// ones; in every other mode, the two-way ones are hidden.
    /// </summary>
    private void trafficSelection()
    {
        if(Mode == 1)
        {
            if(Traffic == 1)
            {
                for(int i=0;i< OnewayTraffic.Length;i++)
                {
                    OnewayTraffic[i].gameObject.SetActive(false);
                }
            }
            else
            {
                for(int i = 0;i< TwowayTraffic.Length;i++)
                {
                    TwowayTraffic[i].gameObject.SetActive(false);
                }
            }
        }
        else
        {
            for(int i=0;i< TwowayTraffic.Length; i++)
            {
                TwowayTraffic[i].SetActive(false);
            }
        }
    }

    void Timer()
    {
        if (timeController)
        {
            // With 00:01 left, one tick shows 00:00. The next tick drops minutes to -1 with
            // seconds at 59 and leaves the display at 00:00. The tick after that fails this check
            // and falls to the else branch.
            if (minutes >= 0 && seconds >= 0)
            {
                seconds--;
                spentSeconds++;
                _DataManager.Instance.HighScore--;
                if (seconds < 0)
                {
                    minutes--;
                    seconds = 59;
                }
                if (spentSeconds > 59)
                {
                    spentMinutes++;
                    spentSeconds = 0;
                }
                // From 00:29 down, each tick turns the text red and gives it a short scale punch.
                if (minutes <= 0 && seconds < 30)
                {
                    TimerText.color = Color.red;
                    TimerText.transform.DOPunchScale(new Vector3(TimerText.transform.localScale.x + .02f, TimerText.transform.localScale.y + .02f), duration: 0.3f, vibrato: 1, elasticity: 0.2f);
                }
                // Skips the redraw once minutes goes negative, so 00:00 stays on screen for the
                // tick before the failure.
                if (minutes >= 0)
                {
                    TimerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
                }
            }
            else
            {
                // Stops the countdown first, so a time out fails the level once.
                timeController = false;
                _EventManager.OnLevelFailed.Invoke();
            }
        }
    }

    /// <summary>
    /// Splits levelTimer into minutes and seconds (125 gives 02:05), shows the result, enables
    /// ticking and schedules Timer with no initial delay, then once every second.
    /// </summary>
    public void StartTimer()
    {
        // The level label shows this GameObject's name.
        _UIController.Instance.mainUI_panel.LevelText.text = this.gameObject.name;
        minutes = levelTimer / 60;
        seconds = levelTimer % 60;
        TimerText.text = minutes.ToString("00") + ":" + seconds.ToString("00");
        timeController = true;
        InvokeRepeating("Timer", 0, 1);
    }

    void MapActive()
    {
        MainCamera.SetActive(true);
    }

    /// <summary>
    /// Refreshes speed, coins and the parking score each frame; mode 0 shows the score as
    /// Score/Target, and other modes show the score alone.
    /// </summary>
    void Update()
    {
        SpeedText.text = RCC_DashboardInputs.mySpeed.ToString();
        CoinsUI.text = _DataManager.Instance.Coins.ToString();
        if (Mode == 0)
        {
            ScoreAchieved.text = ""+ReverseParkCheck.Score+"/"+ ReverseParkCheck.TargetScore;
        }
        else
        {
            ScoreAchieved.text = ReverseParkCheck.Score.ToString();
        }
    }

    /// <summary>
    /// Each case from 0 to 9 moves and turns the selected car to match LevelPositions at
    /// SelectedLevel; any other level leaves the car where it is, so LevelPositions needs an entry
    /// for each level used.
    /// </summary>
    void SpawnPosition()
    {
        Debug.Log("In spawn position");
        switch (SelectedLevel)
        {
            case 0:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;

            case 1:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;
            case 2:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;

            case 3:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;

            case 4:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;
            case 5:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;

            case 6:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;

            case 7:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;
            case 8:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;
            case 9:
                SelectedCar.transform.position = LevelPositions[SelectedLevel].transform.position;
                SelectedCar.transform.rotation = LevelPositions[SelectedLevel].transform.rotation;
                break;

            default:
                break;
        }
    }

    public void ObjectivePannelCheck()
    {

    }
}
