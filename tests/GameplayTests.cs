/*
 * Drives the gameplay scene through the text commands of Program.Execute, such as click, wait,
 * enter, leave, hit, drive and key. After each step it checks active objects, HUD text,
 * Time.timeScale, coin balances, logged ad lines and sound state. Each test starts from GameTest's
 * fresh state, and the constructor also zeroes ReverseParkCheck's static Score and TargetScore,
 * because static fields outlive a single test. The helpers chain common sequences: PlayLevel
 * reaches play, Pass enters the three checkpoints and the finish in order, Fail hits the civilian
 * with the bus body, and Restart replays the fail panel's restart.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The gameplay (scene Scene_Gameplay) and the rules it rests on.</summary>
public class GameplayTests : GameTest
{
    public GameplayTests() { ReverseParkCheck.Score = ReverseParkCheck.TargetScore = 0; }

    /// <summary>
    /// Ads counts only log lines equal to this whole text, so the rewarded-video line checked in
    /// Revive ends differently and never adds to the count.
    /// </summary>
    const string Ad = "ConsoliAds: interstitial shown (1)";
    int Ads => log.Count(l => l == Ad);
    static int Coins => _DataManager.Instance.Coins;
    /// <summary>
    /// _winCounter reaches 1 after one fail in Countdown; RateUs and the star test both see the
    /// rate prompt at the third level end, whether that end is a pass or a fail.
    /// </summary>
    static int RateCounter => _EventManager.Instance._winCounter;
    static AudioSource Sound => Get<AudioSource>("SoundManager");
    /// <summary>
    /// Relies on GameObject.Find returning only active objects, so this tests whether an object is
    /// showing rather than whether it exists; Child reaches inactive objects.
    /// </summary>
    static bool Shown(string name) => Find(name) != null;

    /// <summary>A descendant of the active object parent, active or not.</summary>
    static GameObject Child(string parent, string name) { return Below(Find(parent).transform, name).gameObject; }
    /// <summary>
    /// Searches depth first, checking each child's own name before its subtree, so the first match
    /// in that order wins; it gives null when nothing matches, and Child then throws a
    /// NullReferenceException.
    /// </summary>
    static Transform Below(Transform t, string name)
    {
        for (int i = 0; i < t.childCount; i++)
        {
            var found = t.GetChild(i).name == name ? t.GetChild(i) : Below(t.GetChild(i), name);
            if (found != null) return found;
        }
        return null;
    }

    /// <summary>The countdown's text in seconds.</summary>
    static int Clock()
    {
        // Expects "mm:ss": "01:49" gives 1 * 60 + 49 = 109 seconds, and any other form throws
        // while parsing.
        var t = TextOf("TimerText").Split(':');
        return int.Parse(t[0]) * 60 + int.Parse(t[1]);
    }

    /// <summary>
    /// The order matters, since Checkpoints shows that Checkpoint2 is refused before Checkpoint1.
    /// </summary>
    void Pass() { Run("enter Checkpoint1", "enter Checkpoint2", "enter Checkpoint3", "enter Finish"); }
    void Fail() { Run("hit Civilian BusBody"); }
    /// <summary>
    /// The half-second wait lets the restarted level reach its freeze before control selection, as
    /// PlayLevel does.
    /// </summary>
    void Restart() { Run("click FailRestartButton", "wait 0.5", "click SteerButton", "click ObjectivePlayButton"); }

    [Fact]
    public void LevelStart()
    {
        // Seeds the balance for buying Car2 under the same key that LevelPassed later reads the
        // saved pass reward from.
        PlayerPrefs.SetInt("CoinsController", 3000);
        // Two unlocked levels open Level3, following the same level - 1 rule that PlayLevel uses.
        _DataManager.Instance.LevelsUnlocked = 2;
        Run("click Car2Button", "click BuyButton", "click PlayButton", "click Level3");
        Assert.True(Child("Levels", "Level3").activeSelf);
        Assert.False(Child("Levels", "Level1").activeSelf);
        Assert.True(Shown("Car2"));
        Assert.False(Shown("Car1") || Shown("Car3"));
        // Assert.Equal goes through Vector3.Equals, which compares each component exactly, unlike
        // the tolerant == operator.
        Assert.Equal(new Vector3(200, 0, 0), Find("Car2").transform.position);
        Run("click TiltButton");
        Assert.True(RCC_Settings.instance.useAccelerometerForSteering);
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering);
        Assert.False(Shown("ControlSelection"));
        Assert.StartsWith("Level 3:", TextOf("ObjectiveText"));
        // At 0.4 s, past the 0.35 s freeze, time stays at zero until the objective panel is
        // dismissed.
        Run("wait 0.4");
        Assert.Equal(0f, Time.timeScale);
        Run("wait 2", "click ObjectivePlayButton");
        Assert.Equal(1f, Time.timeScale);
        // WaitPanel shows 4.5 s after play starts and is gone by 4.7 s.
        Run("wait 4.5");
        Assert.True(Shown("WaitPanel"));
        Run("wait 0.2");
        Assert.False(Shown("WaitPanel"));
    }

    [Fact]
    public void Countdown()
    {
        PlayLevel();
        // For the first 5.5 s the timer still reads 00:00; by 6 s it shows the level's time,
        // checked as a one-second range so that either side of a tick passes.
        Run("wait 5.5");
        Assert.Equal("00:00", TextOf("TimerText"));
        Run("wait 0.5");
        int start = Clock();
        Assert.InRange(start, 109, 110);
        Run("wait 3");
        Assert.Equal(start - 3, Clock());
        // With one second left, the countdown must run out within the next 3 s.
        gameplayController.minutes = 0;
        gameplayController.seconds = 1;
        Run("wait 3");
        Assert.True(Shown("LevelFailPanel"));
        Assert.Equal(250, Coins);
        Assert.Equal(1, RateCounter);
        // Two more seconds must neither pay the 250 fail coins again nor count a second fail.
        Run("wait 2");
        Assert.Equal(250, Coins);
        Assert.Equal(1, RateCounter);
    }

    [Fact]
    public void Hud()
    {
        PlayLevel();
        // The expected 72 matches the drive value of 20 multiplied by 3.6.
        Run("wait 6.5", "drive 20");
        Assert.Equal("72", TextOf("SpeedText"));
        Assert.Equal("Level", TextOf("LevelText"));
        _DataManager.Instance.Coins = 300;
        ReverseParkCheck.Score = 2;
        ReverseParkCheck.TargetScore = 5;
        // One short frame lets the HUD pick up the values written directly above.
        Run("wait 0.02");
        Assert.Equal("300", TextOf("CoinsText"));
        Assert.Equal("2/5", TextOf("ScoreText"));
    }

    [Fact]
    public void Checkpoints()
    {
        PlayLevel();
        Run("wait 1.5");
        // Called through Program.Execute rather than Run, because a refused command returns text,
        // and Run would fail on that.
        Assert.NotEqual("", Program.Execute("enter Checkpoint2"));
        Run("enter Checkpoint1");
        Assert.False(Shown("Checkpoint1"));
        Assert.True(Shown("Checkpoint3"));
        Assert.True(Get<BoxCollider>("Checkpoint2").enabled);
        // Checkpoint2 slows time to 0.8 and holds the car still through 6 s; by 6.4 s time is back
        // to 1, the flicker is gone, and driving moves the car again.
        Run("enter Checkpoint2", "drive 20");
        Assert.Equal(0.8f, Time.timeScale);
        Assert.True(Shown("Flicker") && Shown("Finish"));
        Assert.True(Get<BoxCollider>("Checkpoint3").enabled);
        var car = Find("Car1").transform;
        var held = car.position;
        Run("wait 6");
        Assert.Equal(held, car.position);
        Run("wait 0.4");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("Flicker"));
        Run("drive 20", "wait 1");
        Assert.NotEqual(held, car.position);
        var manager = Child("Levels", "Level1").GetComponent<CheckPointManager>();
        manager.checkPoints = manager.checkPoints.Take(3).ToArray(); // the last checkpoint ends the array
        Run("enter Checkpoint3");
        Assert.False(Shown("Checkpoint3"));
    }

    [Fact]
    public void LevelPassed()
    {
        PlayLevel();
        // The two 6.5 s waits put the time spent between 5 and 9 s, while LevelTime shows the full
        // 1:50, the 110 s that Countdown reads at the start.
        Run("wait 6.5", "enter Checkpoint1", "enter Checkpoint2", "wait 6.5", "enter Checkpoint3", "enter Finish");
        Assert.True(Shown("LevelPassPanel"));
        Assert.Equal("01:50", TextOf("LevelTime"));
        Assert.Equal("00:" + gameplayController.spentSeconds.ToString("00"), TextOf("TimeSpent"));
        Assert.InRange(gameplayController.spentSeconds, 5, 9);
        // A pass well inside the first minute pays 2000 and fills every star; PassRewards covers
        // the lower tiers.
        Assert.Equal("2000", TextOf("RewardCoins"));
        Assert.Equal(1f, Get<Image>("Stars").fillAmount);
        Assert.Equal(2000, Coins);
        Assert.Equal(2000, PlayerPrefs.GetInt("CoinsController"));
        Assert.Equal(1, _DataManager.Instance.LevelsUnlocked);
        Assert.Equal("level complete", Sound.lastOneShot.name);
        Assert.Equal(1, Ads);
        Assert.True(Get<AudioSource>("AudioManager").mute);
        // The freeze comes between 1.2 and 1.4 s after the result, and PassScore reads 1000 by
        // then.
        Run("wait 1.2");
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("1000", TextOf("PassScore"));
    }

    [Fact]
    public void LevelFailed()
    {
        PlayLevel();
        Fail();
        Assert.True(Shown("LevelFailPanel"));
        // A fail pays 250 coins, which later tests add up.
        Assert.Equal(250, Coins);
        Assert.Equal("level failed", Sound.lastOneShot.name);
        Assert.Equal(1, Ads);
        Assert.True(Sound.mute);
        Run("wait 1.2");
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void RateUs()
    {
        PlayLevel();
        Fail();
        Restart();
        Fail();
        Restart();
        Pass();
        Assert.True(Shown("RateUsPanel"));
        Assert.False(Shown("LevelPassPanel"));
        // The pass reward is held back while the prompt is open: the balance has only the two fail
        // payments, 2 × 250 = 500, and reaches 2500 once LaterButton releases the 2000.
        Assert.Equal(500, Coins);
        Run("wait 80"); // the prompt's time is not the level's
        Run("click LaterButton");
        Assert.False(Shown("RateUsPanel"));
        Assert.True(Shown("LevelPassPanel"));
        Assert.Equal("2000", TextOf("RewardCoins"));
        Assert.Equal(2500, Coins);
    }

    [Fact]
    public void PauseResume()
    {
        PlayLevel();
        Run("wait 1");
        Assert.True(Sound.isPlaying);
        Run("click PauseButton");
        Assert.True(Shown("PausePanel"));
        // Pausing disables the siren and stops the sound manager; between 1.2 and 1.4 s later,
        // time freezes and the sound is muted, and Resume undoes each of these.
        Assert.False(Get<AudioSource>("Siren").enabled);
        Assert.False(Sound.isPlaying);
        Assert.True(_PauseManager.Instance.isPaused);
        Run("wait 1.2");
        Assert.Equal(1f, Time.timeScale);
        Run("wait 0.2");
        Assert.Equal(0f, Time.timeScale);
        Assert.True(Sound.mute);
        Run("click ResumeButton");
        Assert.False(Shown("PausePanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Sound.isPlaying && !Sound.mute);
        Assert.True(Get<AudioSource>("Siren").enabled);
        Assert.False(_PauseManager.Instance.isPaused);
    }

    [Fact]
    public void NextRestartMenu()
    {
        // Level 9 with eight levels unlocked; NextLevelButton after passing it wraps round to
        // level index 0, which is Level1.
        PlayLevel(9);
        Pass();
        Run("click NextLevelButton");
        Assert.Equal(0, _DataManager.Instance.CurrentLevelNo);
        Assert.True(Child("Levels", "Level1").activeSelf);
        Assert.False(Child("Levels", "Level9").activeSelf);
        // PauseRestartButton returns to control selection on the same level.
        Run("click SteerButton", "click PauseButton", "click PauseRestartButton");
        Assert.True(Shown("ControlSelection"));
        Assert.True(Child("Levels", "Level1").activeSelf);
        Run("click PauseButton", "click PauseMenuButton");
        Assert.Equal("MyMenu", Engine.activeScene);
        Assert.True(Shown("MainMenu"));
        // Four interstitials in all are logged by the time the menu is reached.
        Assert.Equal(4, Ads);
    }

    [Fact]
    public void Revive()
    {
        PlayLevel();
        // Driving first gives the car a velocity that the revive must clear.
        Run("wait 6.5", "drive 20", "wait 1");
        gameplayController.minutes = 0;
        gameplayController.seconds = 1;
        Run("wait 4");
        Assert.True(Shown("LevelFailPanel"));
        Assert.Equal(0f, Time.timeScale);
        // The revive shows a rewarded video, closes the panel, restores time and sound, places the
        // car at rest at (0, 4, 150) and grants between 1 and 60 minutes.
        Run("click ReviveButton");
        Assert.Contains("ConsoliAds: rewarded video shown (2)", log);
        Assert.False(Shown("LevelFailPanel"));
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(new Vector3(0, 4, 150), Find("Car1").transform.position);
        Assert.Equal(Vector3.zero, Get<Rigidbody>("Car1").velocity);
        Assert.False(Sound.mute);
        Assert.InRange(gameplayController.minutes * 60 + gameplayController.seconds, 60, 3600);
        // After the revive, the countdown again loses one second per second of waiting.
        Run("wait 1.5");
        int left = Clock();
        Run("wait 2");
        Assert.Equal(left - 2, Clock());
    }

    [Fact]
    public void CameraChange()
    {
        // Car numbers count from zero, so CurrentCarNo 2 plays Car3.
        _DataManager.Instance.CurrentCarNo = 2;
        PlayLevel();
        Run("click CameraButton");
        Assert.True(Child("Car3", "CarCamera").activeSelf);
        Run("click CameraButton");
        Assert.False(Child("Car3", "CarCamera").activeSelf);
    }

    [Fact]
    public void Nos()
    {
        PlayLevel();
        // The NOS pickup appears between 14.5 and 14.7 s, at (0, 0, 80).
        Run("wait 14.5");
        Assert.False(Shown("NosPickup(Clone)"));
        Run("wait 0.2");
        Assert.Equal(new Vector3(0, 0, 80), Find("NosPickup(Clone)").transform.position);
        // At drive 20, NOS doubles the forward velocity to 40 and ends within 2 s; after the Z key
        // it shows again and is gone one 0.02 s frame later.
        Run("drive 20", "click NOSButton");
        Assert.True(Shown("NOS"));
        Assert.Equal(new Vector3(0, 0, 40), Get<Rigidbody>("Car1").velocity);
        Run("wait 2");
        Assert.False(Shown("NOS"));
        Run("key Z");
        Assert.True(Shown("NOS"));
        Run("wait 0.02");
        Assert.False(Shown("NOS"));
    }

    [Fact]
    public void Civilians()
    {
        PlayLevel();
        new GameObject("Curb").AddComponent<BoxCollider>().transform.position = new Vector3(4, 0, 50); // swept after the bus
        Run("wait 0.1");
        // The civilian walks at speed 1, stops and idles after the car drives forward for 2.5 s,
        // and walks again after the car reverses for 1 s.
        Assert.Equal(1f, Get<SWS.splineMove>("Civilian").speed);
        Assert.Equal("walk", Get<Animation>("Civilian").playing);
        Run("drive 20", "wait 2.5", "drive 0", "wait 0.1");
        Assert.Equal(0f, Get<SWS.splineMove>("Civilian").speed);
        Assert.Equal("idle", Get<Animation>("Civilian").playing);
        Run("drive -20", "wait 1", "drive 0", "wait 0.1");
        Assert.Equal(1f, Get<SWS.splineMove>("Civilian").speed);
    }

    [Fact]
    public void WaterAndExplosion()
    {
        PlayLevel();
        // Entering water makes the car's body kinematic, and its position then stays put.
        Run("drive 20", "enter Water");
        Assert.True(Get<Rigidbody>("Car1").isKinematic);
        var inWater = Find("Car1").transform.position;
        Run("wait 0.5");
        Assert.Equal(inWater, Find("Car1").transform.position);
        // The explosion plays its effect and sound, puts a helicopter camera at (0, 20, -20) from
        // the car's water position, removes the car between 0.5 and 0.7 s, and then shows the fail
        // panel with 250 coins.
        Run("click ExplodeButton");
        Assert.True(Get<ParticleSystem>("Explosion").isPlaying);
        Assert.Equal("explosion", Get<AudioSource>("Car1").lastOneShot.name);
        Assert.Equal(inWater + new Vector3(0, 20, -20), Find("HeliCamera(Clone)").transform.position);
        Run("wait 0.5");
        Assert.True(Shown("Car1"));
        Run("wait 0.2");
        Assert.False(Shown("Car1"));
        Assert.True(Shown("LevelFailPanel"));
        Assert.Equal(250, Coins);
    }

    [Fact]
    public void ParkingAndPrisoners()
    {
        PlayLevel();
        Run("enter ParkingSpot");
        // ParkingGreen and ParkingBlue swap when the car enters and leaves the spot.
        Assert.True(Shown("ParkingGreen") && !Shown("ParkingBlue"));
        Run("leave ParkingSpot");
        Assert.True(Shown("ParkingBlue") && !Shown("ParkingGreen"));
        Assert.False(Shown("MorePrisonersText"));
        Run("enter PrisonerZone");
        Assert.True(Shown("MorePrisonersText"));
    }

    [Fact]
    public void ResultScore()
    {
        PlayLevel();
        Fail();
        // The fail score counts up: it is between 1 and 249 at 0.2 s and reaches 250 by 0.6 s.
        Run("wait 0.2");
        Assert.InRange(int.Parse(TextOf("FailScore")), 1, 249);
        Run("wait 0.4");
        Assert.Equal("250", TextOf("FailScore"));
        Assert.Equal("90 m.", TextOf("FailDistance"));
    }

    [Fact]
    public void Billboard()
    {
        PlayLevel();
        var camera = Find("MainCamera").transform;
        // Compared by a distance under 1e-3 rather than by equality, because the billboard's
        // forward comes from rotation maths.
        Assert.True((Find("Billboard").transform.forward - camera.forward).magnitude < 1e-3f);
        camera.rotation = Quaternion.Euler(0, 90, 0);
        Run("wait 0.02");
        Assert.True((Find("Billboard").transform.forward - camera.forward).magnitude < 1e-3f);
    }

    [Fact]
    public void SceneManager()
    {
        // Any key other than Space keeps the menu, with the prompt logged; Space then loads the
        // gameplay scene at Level1.
        Run("click TapToStartButton", "wait 0.5", "key A");
        Assert.Equal("MyMenu", Engine.activeScene);
        Assert.Contains("Tap to start...", log);
        Run("key Space");
        Assert.Equal("Scene_Gameplay", Engine.activeScene);
        Assert.True(Shown("Level1"));
    }

    [Fact]
    public void TimerActivatesObject()
    {
        PlayLevel();
        // HintText appears between 1.9 and 2.1 s after HintButton is clicked.
        Run("click HintButton", "wait 1.9");
        Assert.False(Shown("HintText"));
        Run("wait 0.2");
        Assert.True(Shown("HintText"));
    }

    [Fact]
    public void ArrowsSelection_ClearsBothSteeringFlags()
    {
        Run("click PlayButton", "click Level1", "click ArrowsButton");
        // ArrowsButton clears both steering flags and goes straight to the objective panel.
        Assert.False(RCC_Settings.instance.useSteeringWheelForSteering || RCC_Settings.instance.useAccelerometerForSteering);
        Assert.True(Shown("ObjectivePanel"));
    }

    [Fact]
    public void Countdown_PulsesRedInLastThirtySeconds()
    {
        PlayLevel();
        Run("wait 6.5");
        gameplayController.minutes = 0;
        // With 31 s left, the timer reads 00:30 and is still white one second later; over the next
        // 50 frames of 0.02 s it turns red at 00:29, grows above scale 1 at some frame, and ends
        // at exactly one.
        gameplayController.seconds = 31;
        Run("wait 1");
        Assert.Equal("00:30", TextOf("TimerText"));
        Assert.Equal(Color.white, Get<Text>("TimerText").color);
        float scale = 1;
        for (int i = 0; i < 50; i++) { Run("wait 0.02"); scale = Mathf.Max(scale, Find("TimerText").transform.localScale.x); }
        Assert.Equal("00:29", TextOf("TimerText"));
        Assert.Equal(Color.red, Get<Text>("TimerText").color);
        Assert.True(scale > 1);
        Assert.Equal(Vector3.one, Find("TimerText").transform.localScale);
    }

    [Fact]
    public void PassRewards_OneTierByTime_AddedToBothBalances()
    {
        _DataManager.Instance.Coins = 100;
        PlayerPrefs.SetInt("CoinsController", 100);
        PlayLevel();
        Run("enter Checkpoint1", "enter Checkpoint2", "enter Checkpoint3");
        // Setting spentMinutes before Finish moves the pass into a later tier: one minute pays
        // 1500 with 0.67 of the stars, and two minutes pay 800 with 0.33, each added to both
        // balances, 100 + 1500 = 1600, then 1600 + 800 = 2400.
        gameplayController.spentMinutes = 1;
        Run("enter Finish");
        Assert.Equal("1500", TextOf("RewardCoins"));
        // Assert.Equal on floats is exact, so the fill must be stored as exactly 0.67f.
        Assert.Equal(0.67f, Get<Image>("Stars").fillAmount);
        Assert.Equal(1600, Coins);
        Assert.Equal(1600, PlayerPrefs.GetInt("CoinsController"));
        Run("click NextLevelButton", "wait 0.5", "click SteerButton", "click ObjectivePlayButton", "enter Checkpoint1", "enter Checkpoint2", "enter Checkpoint3");
        gameplayController.spentMinutes = 2;
        Run("enter Finish");
        // Level 2's own time limit is 1:58.
        Assert.Equal("01:58", TextOf("LevelTime"));
        Assert.Equal("800", TextOf("RewardCoins"));
        Assert.Equal(0.33f, Get<Image>("Stars").fillAmount);
        Assert.Equal(2400, Coins);
        Assert.Equal(2400, PlayerPrefs.GetInt("CoinsController"));
    }

    [Fact]
    public void Replay_NeverLowersLevelsUnlocked()
    {
        // Passing level 2 with five levels already unlocked must leave the count at five.
        _DataManager.Instance.LevelsUnlocked = 5;
        Run("click PlayButton", "click Level2", "wait 0.5", "click SteerButton", "click ObjectivePlayButton");
        Pass();
        Assert.Equal(5, _DataManager.Instance.LevelsUnlocked);
    }

    [Fact]
    public void RateUs_StarFillsUpToIt_ThenFailPanel_AndCounterRestarts()
    {
        PlayLevel();
        Fail();
        Restart();
        Fail();
        Restart();
        // The third fail brings up the prompt and holds back its 250 coins until a star is chosen,
        // so the balance is 500 now and 750 after Star3.
        Fail();
        Assert.True(Shown("RateUsPanel"));
        Assert.Equal(500, Coins);
        Run("click Star3");
        // Stars up to the chosen one show the filled sprite, and the rest keep the empty one.
        var sprites = Enumerable.Range(1, 5).Select(i => Child("UI", "Star" + i).GetComponent<Image>().sprite.name).ToArray();
        Assert.Equal(new[] { "filled star", "filled star", "filled star", "star", "star" }, sprites);
        Assert.Equal(1, _DataManager.Instance.RateUs);
        Assert.False(Shown("RateUsPanel"));
        Assert.True(Shown("LevelFailPanel"));
        Assert.Equal(750, Coins);
        // After the prompt the counter starts over, so the next fail shows only the fail panel.
        Run("click FailRestartButton");
        Fail();
        Assert.True(Shown("LevelFailPanel") && !Shown("RateUsPanel"));
    }

    [Fact]
    public void AdsRemoved_NoInterstitialAtAnyBreak()
    {
        // With CurrentNo set to 1, no interstitial is logged at a fail, restart, pass, next level
        // or return to the menu.
        _DataManager.Instance.CurrentNo = 1;
        PlayLevel();
        Fail();
        Restart();
        Pass();
        Run("click NextLevelButton", "click PauseButton", "click PauseMenuButton");
        Assert.Equal("MyMenu", Engine.activeScene);
        Assert.Equal(0, Ads);
    }

    [Fact]
    public void Pause_ResumeCancelsFreeze_AndWorksAfterRestart()
    {
        PlayLevel();
        // Resuming half a second after pausing, before the freeze, cancels the freeze: 1.5 s later
        // time still runs and the sound is unmuted.
        Run("click PauseButton", "wait 0.5", "click ResumeButton", "wait 1.5");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Sound.mute);
        // After a restart, pausing and resuming still stop and start the sound.
        Run("click PauseButton", "click PauseRestartButton", "wait 0.5", "click SteerButton", "click ObjectivePlayButton", "click PauseButton");
        Assert.False(Sound.isPlaying);
        Run("click ResumeButton");
        Assert.True(Sound.isPlaying);
    }

    [Fact]
    public void Revive_BeforeFreeze_KeepsTimeRunning_CivilianFailsOnce()
    {
        PlayLevel();
        Fail();
        // Reviving straight after a fail, before the freeze, leaves time running; a second hit on
        // the civilian then shows no fail panel and pays nothing more.
        Run("click ReviveButton", "wait 2");
        Assert.Equal(1f, Time.timeScale);
        Assert.False(Shown("LevelFailPanel"));
        Fail();
        Assert.False(Shown("LevelFailPanel"));
        Assert.Equal(250, Coins);
    }

    [Fact]
    public void Triggers_IgnoreOthersThanThePlayer()
    {
        PlayLevel();
        // Triggers entered by the civilian leave Checkpoint1 showing and the prisoner text hidden.
        Run("enter Checkpoint1 Civilian", "enter PrisonerZone Civilian");
        Assert.True(Shown("Checkpoint1"));
        Assert.False(Shown("MorePrisonersText"));
        Run("enter ParkingSpot Civilian");
        Assert.True(Shown("ParkingGreen"));
    }

    [Fact]
    public void QuickStart_ActivatesAtOnce()
    {
        // QuickStartButton loads the gameplay scene with no wait.
        Run("click QuickStartButton");
        Assert.Equal("Scene_Gameplay", Engine.activeScene);
    }
}
