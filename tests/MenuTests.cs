/*
 * Drives the menu scene through text commands such as "click", "wait" and "key" sent by Run and
 * Program.Execute, then checks named scene objects, saved PlayerPrefs, the data manager and the
 * shared log. The static helpers find an object by exact name and read its activity, button state,
 * position, stat bars and coin totals. Others reload the scene, backdate the last-opened date or
 * feed a completed purchase straight to the purchase handler. Tests that must survive a restart
 * pass one temporary file path to Program.Start twice, with PlayerPrefs.Save called in between,
 * and delete the file in finally.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The menu (scene MyMenu), played through the example's commands.</summary>
public class MenuTests : GameTest
{
    /// <summary>
    /// Away is where the locked and exit panels rest once hidden; Left and Right are where showroom
    /// cars sit when they are not the car in view.
    /// </summary>
    static readonly Vector3 Away = new Vector3(0, 2000, 0), Left = new Vector3(-10, 0, 0), Right = new Vector3(10, 0, 0);
    /// <summary>
    /// The order is relied on by index: Paid(Skus[0]) grants 5000 coins, Skus[1] and Skus[2]
    /// together 25000, Skus[3] the extra cars, Skus[4] all levels, and Skus[5] is the product
    /// bought by both remove-ads buttons.
    /// </summary>
    static readonly string[] Skus = { InAppPurchases.SKU_PURCHASE_CONSUMABLE_COINS_500, InAppPurchases.SKU_PURCHASE_CONSUMABLE_COINS_1500,
        InAppPurchases.SKU_PURCHASE_CONSUMABLE_COINS_2500, InAppPurchases.SKU_PURCHASE_NONCONSUMABLE_BUSES,
        InAppPurchases.SKU_PURCHASE_NONCONSUMABLE_AllLEVELS, InAppPurchases.SKU_PURCHASE_NONCONSUMABLE_COINS_REMOVEADS };

    /// <summary>
    /// First throws when no listed object has exactly this name, so a misspelt name fails the test
    /// at the lookup rather than at the assertion.
    /// </summary>
    static GameObject Obj(string name) => Engine.Objects(true).First(g => g.name == name);
    static bool On(string name) => Obj(name).activeInHierarchy;
    static bool Can(string name) => Obj(name).GetComponent<Button>().interactable;
    static Vector3 Pos(string name) => Obj(name).transform.position;
    /// <summary>
    /// The order is fixed as speed, acceleration, handling, braking, matching the expected arrays
    /// in the showroom tests.
    /// </summary>
    static float[] Bars() => new[] { "SpeedBar", "AccelerationBar", "HandlingBar", "BrakingBar" }.Select(b => Get<Image>(b).fillAmount).ToArray();
    /// <summary>
    /// Coins is the data manager's total shown on the menu; CarCoins is the saved "CoinsController"
    /// value that car purchases spend, for example 5000 - 3000 = 2000 after buying the second car.
    /// </summary>
    static int Coins => _DataManager.Instance.Coins;
    static int CarCoins => PlayerPrefs.GetInt("CoinsController");
    /// <summary>
    /// The short wait lets the reloaded scene's start-up code run before anything is asserted.
    /// </summary>
    void Reload() { Engine.LoadScene("MyMenu"); Run("wait 0.1"); }
    /// <summary>
    /// The date is written with DateTime.ToString in the current culture; one day back offers the
    /// next daily bonus.
    /// </summary>
    static void Yesterday(int days = 1) => PlayerPrefs.SetString("GAME_LAST_OPENED", DateTime.Now.AddDays(-days).ToString());
    /// <summary>
    /// Every product is wrapped as Consumable here, including those the store sells as
    /// non-consumable, and ProcessPurchase is called directly, so no store request is made.
    /// </summary>
    static void Paid(string id) => Object.FindObjectOfType<InAppPurchases>().ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition(id, ProductType.Consumable))));

    [Fact]
    public void MenuOpens()
    {
        _DataManager.Instance.Coins = 1200;
        PlayerPrefs.SetInt("CoinsController", 300);
        // A zero time scale checks that loading the menu sets it back to 1.
        Time.timeScale = 0;
        Reload();
        Assert.True(On("MainMenu"));
        Assert.False(On("LevelSelection"));
        Assert.False(On("LoadingScreen"));
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<AudioSource>("AudioManager").isPlaying);
        // The menu and car-selection labels show the data manager's 1200, while the total label
        // shows the 300 saved under "CoinsController".
        Assert.Equal(new[] { "1200", "1200", "300" }, new[] { TextOf("MenuCoinsText"), TextOf("CarSelectionCoinsText"), TextOf("TotalCoinsText") });
        // With "Music" set to 1, the reloaded menu leaves the audio source stopped.
        PlayerPrefs.SetInt("Music", 1);
        Reload();
        Assert.False(Get<AudioSource>("AudioManager").isPlaying);
    }

    [Fact]
    public void CarShowroom()
    {
        // Waiting a second lets the showroom finish moving its cars before their positions are
        // read.
        Run("wait 1");
        Assert.Equal(Vector3.zero, Pos("ShowroomCar1"));
        Assert.Equal("Owned", TextOf("PriceText"));
        Assert.Equal(new[] { 0.6f, 0.7f, 0.5f, 0.8f }, Bars());
        Run("click NextButton", "wait 1");
        Assert.Equal(Left, Pos("ShowroomCar1"));
        Assert.Equal(Vector3.zero, Pos("ShowroomCar2"));
        // The second car costs 3000 and the third 6000; only the first starts owned.
        Assert.Equal("3000", TextOf("PriceText"));
        Assert.Equal(new[] { 0.7f, 0.8f, 0.6f, 0.9f }, Bars());
        Assert.True(On("BuyPanel"));
        Assert.False(On("PlayButton"));
        Run("click PreviousButton", "wait 1");
        Assert.Equal(Vector3.zero, Pos("ShowroomCar1"));
        Assert.Equal(Right, Pos("ShowroomCar2"));
        Assert.Equal("Owned", TextOf("PriceText"));
        Assert.Equal(new[] { 0.6f, 0.7f, 0.5f, 0.8f }, Bars());
        Assert.False(On("BuyPanel"));
        Assert.True(On("PlayButton"));
        // Car3Button jumps straight to the third car, so both earlier cars end at Left and
        // CurrentCarNo becomes the zero-based index 2.
        Run("click Car3Button", "wait 1");
        Assert.Equal(new[] { Left, Left, Vector3.zero }, new[] { Pos("ShowroomCar1"), Pos("ShowroomCar2"), Pos("ShowroomCar3") });
        Assert.Equal("6000", TextOf("PriceText"));
        Assert.False(On("PlayButton"));
        Assert.Equal(2, _DataManager.Instance.CurrentCarNo);
        Assert.Equal(new[] { 0.8f, 0.8f, 0.9f, 0.8f }, Bars());
    }

    [Fact]
    public void BuyCar_StaysOwnedAfterRestart()
    {
        var path = Path.GetTempFileName();
        try
        {
            // The temporary path is handed to both starts so the second one sees what the first
            // saved.
            Program.Start(path);
            PlayerPrefs.SetInt("CoinsController", 5000);
            Run("click NextButton", "click BuyButton");
            // 5000 saved coins minus the 3000 price leaves 2000.
            Assert.Equal(2000, CarCoins);
            Assert.Equal("2000", TextOf("TotalCoinsText"));
            Assert.Equal("Owned", TextOf("PriceText"));
            Assert.True(On("PlayButton"));
            Assert.False(On("BuyPanel"));
            // Without this save the restarted program would not see the bought car or the new
            // balance.
            PlayerPrefs.Save();
            Program.Start(path);
            Run("click NextButton");
            Assert.Equal("Owned", TextOf("PriceText"));
            Assert.True(On("PlayButton"));
            Assert.Equal("2000", TextOf("TotalCoinsText"));
        }
        finally { File.Delete(path); }
    }

    [Fact]
    public void LevelSelection()
    {
        // With LevelsUnlocked at 2, levels 1 to 3 are playable, so one more level than the count
        // is open; levels 4 to 9 show their first child.
        _DataManager.Instance.LevelsUnlocked = 2;
        Run("click PlayButton");
        Assert.False(On("MainMenu"));
        Assert.True(On("LevelSelection"));
        for (int i = 1; i <= 9; i++)
        {
            Assert.Equal(i <= 3, Can("Level" + i));
            Assert.Equal(i > 3, Obj("Level" + i).transform.GetChild(0).gameObject.activeSelf);
        }
        Run("click LevelBackButton");
        Assert.True(On("MainMenu"));
        Assert.False(On("LevelSelection"));
        // The OK button on the locked notice slides it Away and brings the levels panel back to
        // the centre within half a second.
        Run("click PlayButton", "click LockedOkButton", "wait 0.5");
        Assert.Equal(Away, Pos("LockedPanel"));
        Assert.Equal(Vector3.zero, Pos("LevelsPanel"));
        Get<Button>("Level3").onClick.Invoke(); // the click, before its frame loads the level
        Assert.True(On("LoadingScreen"));
        // After 0.04 s the gameplay scene is active, and Level3 is stored as the zero-based level
        // number 2.
        Run("wait 0.04");
        Assert.Equal("Scene_Gameplay", Engine.activeScene);
        Assert.Equal(2, _DataManager.Instance.CurrentLevelNo);
        Assert.True(On("Level3"));
        Assert.False(On("Level1"));
    }

    [Fact]
    public void Store_FromMenuAndLevelSelection()
    {
        Run("click StoreButton");
        Assert.True(On("Store"));
        Assert.True(On("BoosterPanel"));
        Assert.False(On("RealCurrencyPanel"));
        Assert.False(On("MainMenu"));
        Run("click StoreBackButton");
        Assert.False(On("Store"));
        Assert.True(On("MainMenu"));
        Run("click PlayButton", "click LevelStoreButton");
        Assert.True(On("Store"));
        Assert.False(On("LevelSelection"));
    }

    [Fact]
    public void InAppPurchases_UnpaidGrantsNothing_PaidGrantsCoins()
    {
        // On this platform purchasing is unavailable, so each button logs a request followed by a
        // failure.
        Run("click RemoveAdsButton", "click StoreButton", "click SpeedBooster");
        foreach (var b in new[] { "Buy5000Coins", "Buy10000Coins", "Buy15000Coins", "BuyBusesButton", "BuyAllLevelsButton", "BuyRemoveAdsButton" }) Run("click " + b);
        foreach (var id in Skus)
        {
            Assert.Contains("Purchasing product asychronously: '" + id + "'", log);
            Assert.Contains("OnPurchaseFailed: FAIL. Product: '" + id + "', PurchaseFailureReason: PurchasingUnavailable", log);
        }
        // The remove-ads product fails twice because both RemoveAdsButton on the menu and
        // BuyRemoveAdsButton in the store request it.
        Assert.Equal(2, log.Count(l => l.Contains("'" + Skus[5] + "', PurchaseFailureReason")));
        // No failed purchase changes coins, car coins, buses, unlocked levels or CurrentNo.
        Assert.Equal(new[] { 0, 0, 0, 0, 0 }, new[] { Coins, CarCoins, PlayerPrefs.GetInt("buses"), _DataManager.Instance.LevelsUnlocked, _DataManager.Instance.CurrentNo });
        Paid(Skus[0]);
        Assert.Equal(5000, Coins);
        Assert.Equal(5000, CarCoins);
        Run("click RestorePurchasesButton");
        // Restoring is refused outright on this platform and reports it in the log.
        Assert.Contains("RestorePurchases FAIL. Not supported on this platform. Current = LinuxPlayer", log);
    }

    [Fact]
    public void DailyBonus()
    {
        // A last-opened date one day back makes the reload show the bonus panel with only the
        // first bonus available.
        Yesterday();
        Reload();
        Assert.True(On("BonusPanel"));
        Assert.True(Can("Bonus1"));
        Assert.Equal("Click to avail Bonus", TextOf("Bonus1Text"));
        Assert.False(Can("Bonus2"));
        Run("click Bonus1");
        // The first bonus is worth 100 coins and disables its button once taken.
        Assert.Equal(100, Coins);
        Assert.False(Can("Bonus1"));
        Run("click CloseBonusButton");
        Assert.False(On("BonusPanel"));
    }

    [Fact]
    public void Exit()
    {
        // Escape on the main menu logs an interstitial and slides the exit panel to the centre.
        Run("key Escape", "wait 0.5");
        Assert.Contains("ConsoliAds: interstitial shown (0)", log);
        Assert.Equal(Vector3.zero, Pos("ExitPanel"));
        Run("click ExitNoButton", "wait 0.5");
        Assert.Equal(Away, Pos("ExitPanel"));
        // Answering No only hides the panel; no quit is requested.
        Assert.False(Engine.quitRequested);
        Run("key Escape", "wait 0.5", "click ExitYesButton");
        Assert.True(Engine.quitRequested);
        Assert.Contains("Application.Quit", log);
    }

    [Fact]
    public void MoreAppsAndRateUs_OpenStoreLinks()
    {
        // Each button logs one OpenURL line, in click order.
        Run("click MoreAppsButton", "click RateUsButton");
        Assert.Equal(new[] { "Application.OpenURL: market://search?q=Calvetec", "Application.OpenURL: market://details?id=com.calvetec.high.school.gangster.bully.student" },
            log.Where(l => l.StartsWith("Application.OpenURL")));
    }

    [Fact]
    public void TransitionsRunOnStart()
    {
        // Each list records a value read at every complete event of one transition.
        var alpha = new List<float>(); var moved = new List<Vector2>(); var colours = new List<Color>(); var scales = new List<Vector3>();
        Get<TransitionAlpha>("Logo").completeAction.AddListener(() => alpha.Add(Get<Image>("Logo").color.a));
        Get<TransitionMove>("Banner").completeAction.AddListener(() => moved.Add(((RectTransform)Find("Banner").transform).anchoredPosition));
        Get<TransitionColor>("Title").completeAction.AddListener(() => colours.Add(Get<Text>("Title").color));
        Get<TransitionScale>("PlayButton").completeAction.AddListener(() => scales.Add(Find("PlayButton").transform.localScale));
        Run("wait 0.48"); // 0.5 s in: ease-out alpha at 3/4, ease-in move a quarter of the way
        Assert.Equal(0.75f, Get<Image>("Logo").color.a, 3);
        // The banner eases in from y 300 to 200, so a quarter of the way is 300 - 100 * 0.25 =
        // 275.
        Assert.Equal(275f, ((RectTransform)Find("Banner").transform).anchoredPosition.y, 2);
        Run("wait 0.6");
        Assert.Equal(new[] { 1f }, alpha);
        Assert.Equal(1f, Get<Image>("Logo").color.a);
        // After completing, the alpha transition removes its own component from the logo.
        Assert.Null(Find("Logo").GetComponent<TransitionAlpha>());
        Assert.Equal(new[] { new Vector2(0, 200) }, moved);
        // Title and PlayButton complete again a second later, back at white and unit scale, so
        // they go out and return.
        Assert.Equal(new[] { Color.yellow }, colours);
        Assert.Equal(new[] { new Vector3(1.1f, 1.1f, 1) }, scales);
        Run("wait 1");
        Assert.Equal(new[] { Color.yellow, Color.white }, colours);
        Assert.Equal(new[] { new Vector3(1.1f, 1.1f, 1), Vector3.one }, scales);
        // The alpha transition never fires a second time.
        Assert.Single(alpha);
    }

    // Rules, branches and error paths the menu rests on.

    [Fact]
    public void Showroom_NextStopsAtThirdCar_PreviousAtFirst()
    {
        // A third Next has no effect: the button is hidden once the third car is in view.
        Run("click NextButton", "click NextButton", "click NextButton", "wait 1");
        Assert.False(On("NextButton"));
        Assert.Equal(Vector3.zero, Pos("ShowroomCar3"));
        Assert.Equal(2, _DataManager.Instance.CurrentCarNo);
        Assert.Equal(new[] { 0.8f, 0.8f, 0.9f, 0.8f }, Bars());
        Run("click PreviousButton");
        Assert.True(On("NextButton"));
        Run("click PreviousButton", "click PreviousButton", "wait 1");
        Assert.False(On("PreviousButton"));
        Assert.Equal(new[] { Vector3.zero, Right, Right }, new[] { Pos("ShowroomCar1"), Pos("ShowroomCar2"), Pos("ShowroomCar3") });
        Assert.Equal(0, _DataManager.Instance.CurrentCarNo);
        Assert.Equal("Owned", TextOf("PriceText"));
        Run("click NextButton");
        Assert.True(On("PreviousButton"));
    }

    [Fact]
    public void BuyCar_TooFewCoins_ShowsInsufficientForOneSecond_ExactPriceBuys()
    {
        // One coin short of the 3000 price.
        PlayerPrefs.SetInt("CoinsController", 2999);
        Run("click NextButton", "click BuyButton");
        Assert.True(On("InsufficientBalanceText"));
        Assert.Equal(2999, CarCoins);
        Assert.False(On("PlayButton"));
        // The insufficient-balance text stays up for 0.9 s and is gone at 1.0 s.
        Run("wait 0.9");
        Assert.True(On("InsufficientBalanceText"));
        Run("wait 0.1");
        Assert.False(On("InsufficientBalanceText"));
        PlayerPrefs.SetInt("CoinsController", 3000);
        Run("click BuyButton");
        // Exactly 3000 coins buys the car and leaves 0.
        Assert.Equal(0, CarCoins);
        Assert.Equal("Owned", TextOf("PriceText"));
    }

    [Fact]
    public void LockedLevel_CannotBeClicked()
    {
        Run("click PlayButton");
        // Execute returns a message instead of clicking when the named button is inactive or not
        // interactable, so the scene stays on level selection.
        Assert.StartsWith("no active, interactable button Level2", Program.Execute("click Level2"));
        Assert.Equal("MyMenu", Engine.activeScene);
        Assert.True(On("LevelSelection"));
    }

    [Fact]
    public void Store_BoosterDearerThanCoins_OpensRealMoneyPanel_BackWalksTheStack()
    {
        // 1500 coins cover the speed booster but not the shield booster, which opens the
        // real-money panel and leaves the coins untouched.
        _DataManager.Instance.Coins = 1500;
        Run("click PlayButton", "click LevelStoreButton", "click SpeedBooster");
        Assert.True(On("BoosterPanel"));
        Assert.False(On("RealCurrencyPanel"));
        Run("click ShieldBooster");
        Assert.False(On("BoosterPanel"));
        Assert.True(On("RealCurrencyPanel"));
        Assert.Equal(1500, Coins);
        // Each back press undoes one step: real-money panel to booster panel, then the store
        // closes to level selection, then to the main menu.
        Run("click StoreBackButton");
        Assert.True(On("BoosterPanel"));
        Assert.False(On("RealCurrencyPanel"));
        Assert.True(On("Store"));
        Run("click StoreBackButton");
        Assert.False(On("Store"));
        Assert.True(On("LevelSelection"));
        Run("click LevelBackButton");
        Assert.True(On("MainMenu"));
    }

    [Fact]
    public void Iap_CompletedPurchases_GrantCoinsBusesLevelsAndNoInterstitials()
    {
        // The second and third products grant 10000 and 15000, which reach both totals.
        Paid(Skus[1]);
        Paid(Skus[2]);
        Assert.Equal(25000, Coins);
        Assert.Equal(25000, CarCoins);
        // The buses product takes effect after a reload, marking the second and third cars as
        // owned.
        Paid(Skus[3]);
        Reload();
        Run("click NextButton");
        Assert.Equal("Owned", TextOf("PriceText"));
        Run("click NextButton");
        Assert.Equal("Owned", TextOf("PriceText"));
        Assert.True(On("PlayButton"));
        // The all-levels product makes all nine level buttons interactable.
        Paid(Skus[4]);
        Run("click PlayButton");
        Assert.All(Enumerable.Range(1, 9), i => Assert.True(Can("Level" + i)));
        // After the remove-ads product, Escape still opens the exit panel but logs no
        // interstitial.
        Paid(Skus[5]);
        Run("click LevelBackButton", "key Escape", "wait 0.5");
        Assert.Equal(Vector3.zero, Pos("ExitPanel"));
        Assert.DoesNotContain(log, l => l.StartsWith("ConsoliAds: interstitial"));
        Assert.Equal(25000, Coins);
    }

    [Fact]
    public void Exit_EscapeIgnoredOutsideTheMainMenu()
    {
        // Escape outside the main menu neither moves the exit panel nor logs an ad.
        Run("click PlayButton", "key Escape", "wait 0.5");
        Assert.Equal(Away, Pos("ExitPanel"));
        Assert.DoesNotContain(log, l => l.StartsWith("ConsoliAds"));
    }

    [Fact]
    public void DailyBonus_SameDayNone_EachLaterDayTheNextBonus_UntilAllFiveGiven()
    {
        var path = Path.GetTempFileName();
        try
        {
            // A first start with this path shows no bonus panel.
            Program.Start(path);
            Assert.False(On("BonusPanel"));
            for (int day = 1; day <= 5; day++)
            {
                Yesterday();
                PlayerPrefs.Save();
                Program.Start(path); // a fresh start: the click comes with no frame between
                Assert.True(On("BonusPanel"));
                // Only the bonus for the current day is interactable.
                for (int i = 1; i <= 5; i++) Assert.Equal(i == day, Can("Bonus" + i));
                Run("click Bonus" + day, "click CloseBonusButton");
                // Bonus k is worth 100 * k, so the running total is 100 * (1 + … + day) = 50 * day
                // * (day + 1); for example day 2 gives 300 and day 5 gives 1500.
                Assert.Equal(50 * day * (day + 1), Coins);
                // A reload on the same day offers nothing more.
                Reload();
                Assert.False(On("BonusPanel"));
            }
            // With all five bonuses taken, even a gap of three days brings no panel.
            Yesterday(3);
            Reload();
            Assert.False(On("BonusPanel"));
        }
        finally { File.Delete(path); }
    }

    [Fact]
    public void Transitions_OnCall_EachTypeEasingAndDirection()
    {
        MenuManager.Instance.Loading_Image.gameObject.SetActive(true); // shows the LoadingIcon
        // How far each object is from the point a fraction f along its own from-to path.
        var tweens = new (dynamic t, Func<float, float> off)[]
        {
            (Get<TransitionAlpha>("Logo"), f => Math.Abs(Get<Image>("Logo").color.a - f)),
            (Get<TransitionColor>("Title"), f => Math.Abs((1 - Get<Text>("Title").color.b) / (1 - Color.yellow.b) - f)),
            (Get<TransitionMove>("Banner"), f => Math.Abs((300 - ((RectTransform)Find("Banner").transform).anchoredPosition.y) / 100 - f)),
            (Get<TransitionRotate>("LoadingIcon"), f => Quaternion.Angle(Find("LoadingIcon").transform.rotation, Quaternion.Euler(0, 0, 360 * f)) / 360),
            (Get<TransitionScale>("PlayButton"), f => Math.Abs((Find("PlayButton").transform.localScale.x - 1) / 0.1f - f)),
        };
        // At a complete event: T at the end value "to", F at "from" (* for the turn, where both are the same rotation).
        string At(Func<float, float> off) => off(1) < 1e-4f ? (off(0) < 1e-4f ? "*" : "T") : off(0) < 1e-4f ? "F" : "?";
        // Mismatches are gathered so a single assertion reports every failing combination
        // together.
        var bad = new List<string>();
        // With oneTime off, each transition keeps its component and can be started again across
        // the loop.
        foreach (var (t, _) in tweens) t.oneTime = false;
        foreach (TweenType type in Enum.GetValues(typeof(TweenType)))
            foreach (EaseType ease in Enum.GetValues(typeof(EaseType)))
                foreach (var forward in new[] { true, false })
                {
                    // Once completes once at its end value; Loop completes twice back at its start
                    // value; PingPong completes at one end and then the other. Reversing swaps T
                    // and F.
                    string want = type == TweenType.Once ? (forward ? "T" : "F") : type == TweenType.Loop ? (forward ? "FF" : "TT") : (forward ? "TF" : "FT");
                    // The position expected at the half-way point is 0.5 with no easing, 0.25 with
                    // ease-in-quad, and 0.75 for the remaining ease.
                    float mid = ease == EaseType.None ? .5f : ease == EaseType.EaseInQuad ? .25f : .75f;
                    var seen = tweens.Select(_ => "").ToArray();
                    for (int i = 0; i < tweens.Length; i++)
                    {
                        // The for-loop variable is shared by every lambda, so each listener
                        // captures its own copy k to append to its own entry.
                        int k = i;
                        var (t, off) = tweens[i];
                        t.type = type;
                        t.easing = ease;
                        UnityEvent complete = t.completeAction;
                        // Listeners from the previous combination are removed so only this run's
                        // events are recorded.
                        complete.RemoveAllListeners();
                        complete.AddListener(() => seen[k] += At(off));
                        t.start(forward);
                    }
                    Run("wait 0.5");
                    for (int i = 0; i < tweens.Length; i++)
                        if (tweens[i].off(mid) > 1e-3f) bad.Add($"{type} {ease} {(forward ? "forward" : "reverse")} #{i}: not at {mid} half way");
                    // A '*' from the rotation counts as either letter, since its start and end are
                    // the same orientation.
                    Run("wait 1.6");
                    for (int i = 0; i < tweens.Length; i++)
                        if (seen[i].Length != want.Length || seen[i].Where((c, j) => c != '*' && c != want[j]).Any())
                            bad.Add($"{type} {ease} {(forward ? "forward" : "reverse")} #{i}: complete events {seen[i]}, expected {want}");
                }
        // A transitionParams entry's own duration times both passes of a PingPong.
        var pong = tweens.Select(_ => "").ToArray();
        for (int i = 0; i < tweens.Length; i++)
        {
            int k = i;
            var (t, off) = tweens[i];
            t.type = TweenType.PingPong;
            // A per-entry duration of 0.5 s lets both PingPong passes complete within the 1.1 s
            // wait.
            t.transitionParams = new[] { new TransitionParams { duration = 0.5f } };
            UnityEvent complete = t.completeAction;
            complete.RemoveAllListeners();
            complete.AddListener(() => pong[k] += At(off));
            t.start(true, 0);
        }
        Run("wait 1.1");
        for (int i = 0; i < tweens.Length; i++)
            if (pong[i].Length != 2 || pong[i].Where((c, j) => c != '*' && c != "TF"[j]).Any()) bad.Add($"PingPong with its own duration #{i}: complete events {pong[i]}, expected TF");
        // The failure message lists every mismatch, one per line.
        Assert.True(bad.Count == 0, string.Join("\n", bad));
    }
}
