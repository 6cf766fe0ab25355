// The two scenes, built in code as the engine would load them: objects, the fields a scene file fills, buttons
// wired to their handlers as the inspector would, and the hidden fields the game's custom inspectors set.
// Art and sounds are blank placeholders.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, wiring references and button listeners directly; Menu and
/// Gameplay are the two builders, and the private helpers create and configure single objects.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Creates the shared positions, managers and IAP catalog first, then the canvas panels; main
    /// menu, loading screen and exit panel stay active, while level selection, store and bonus
    /// panel start inactive.
    /// </summary>
    public static void Menu()
    {
        var canvasPosition = Obj("CanvasPosition").transform;
        // Panels are parked at this point, 2000 units up, to keep them out of view; the exit panel
        // and the level objective panel start there.
        var awayPosition = Obj("AwayPosition", null, new Vector3(0, 2000, 0)).transform;
        // Setting tag through the component tags its GameObject, so the Manager and MainCamera
        // objects carry those tags.
        Obj("Manager").AddComponent<_GameManager>().tag = "Manager";
        Obj("MainCamera").AddComponent<Camera>().tag = "MainCamera";
        Audio();
        var iap = Obj("IAP").AddComponent<InAppPurchases>();
        // Order is the index BuyItem uses: the remove-ads button calls BuyItem(5), the sixth
        // entry, and store button i calls BuyItem(i), so Buy10000Coins buys the second entry,
        // whose Rewarded_Coins is 10000; the three non-consumables carry 0.
        iap.In_App_items = new[]
        {
            Item(InAppPurchases.SKU_PURCHASE_CONSUMABLE_COINS_500, InAppItem.IAP_Type.Consumable, 5000),
            Item(InAppPurchases.SKU_PURCHASE_CONSUMABLE_COINS_1500, InAppItem.IAP_Type.Consumable, 10000),
            Item(InAppPurchases.SKU_PURCHASE_CONSUMABLE_COINS_2500, InAppItem.IAP_Type.Consumable, 15000),
            Item(InAppPurchases.SKU_PURCHASE_NONCONSUMABLE_BUSES, InAppItem.IAP_Type.Non_Consumable, 0),
            Item(InAppPurchases.SKU_PURCHASE_NONCONSUMABLE_AllLEVELS, InAppItem.IAP_Type.Non_Consumable, 0),
            Item(InAppPurchases.SKU_PURCHASE_NONCONSUMABLE_COINS_REMOVEADS, InAppItem.IAP_Type.Non_Consumable, 0),
        };
        var menu = Obj("MenuManager").AddComponent<MenuManager>();
        // The level selection gets these same two transforms below.
        menu._sampleCanvasPosition = canvasPosition;
        menu._sampleAwayPosition = awayPosition;
        Obj("MenuTweens").AddComponent<ButtonsTweening>();
        var canvas = Obj("Canvas").transform;

        // The main menu, with the car showroom.
        var main = Obj("MainMenu", canvas);
        // The menu manager keeps this presenter as its main panel, while the showroom shares the
        // same object.
        var mainMenu = menu._mainMenu_Panel = main.AddComponent<MainMenuViewPresenter>();
        var showroom = main.AddComponent<PlayerSelection>();
        var logo = Obj("Logo", main.transform);
        logo.AddComponent<Image>();
        // Set writes these by name, as they may be private serialized fields; the logo fades alpha
        // from 0 to 1, and the title ping-pongs toward yellow with oneTime off.
        Set(logo.AddComponent<TransitionAlpha>(), "from", 0f, "to", 1f, "easing", EaseType.EaseOutQuad);
        var title = Obj("Title", main.transform);
        title.AddComponent<Text>().text = "Main Menu";
        Set(title.AddComponent<TransitionColor>(), "to", Color.yellow, "type", TweenType.PingPong, "oneTime", false);
        var banner = Obj("Banner", main.transform);
        banner.AddComponent<Image>();
        // The banner moves from y 300 to y 200 with ease-in.
        Set(banner.AddComponent<TransitionMove>(), "from", new Vector2(0, 300), "to", new Vector2(0, 200), "easing", EaseType.EaseInQuad);
        var coins = Obj("Coins", main.transform).AddComponent<coinsManager>();
        coins.CoinsMainMenu = Label("MenuCoinsText", main.transform);
        coins.CarSelectionCoins = Label("CarSelectionCoinsText", main.transform);
        showroom.TotalCoins = Label("TotalCoinsText", main.transform);
        // The showroom's handler runs before the menu manager's.
        var play = Button("PlayButton", main.transform, () => { showroom.PlayButtonPressed(); menu.On_Play_Button_Pressed(); });
        play.gameObject.AddComponent<RectTransform>();
        // The play button scales between 1 and 1.1 in ping-pong with oneTime off.
        Set(play.gameObject.AddComponent<TransitionScale>(), "from", Vector3.one, "to", new Vector3(1.1f, 1.1f, 1), "type", TweenType.PingPong, "oneTime", false);
        // One button is held by both the main menu presenter and the showroom.
        mainMenu.btnPlay = showroom.PlayButton = play;
        Button("StoreButton", main.transform, mainMenu.Onclick_Store);
        mainMenu.btnMoreApps = Button("MoreAppsButton", main.transform, menu.More_Apps);
        Button("RateUsButton", main.transform, menu.RateUs);
        mainMenu._removeAds = Button("RemoveAdsButton", main.transform, () => iap.BuyItem(5));
        // Both start buttons target the gameplay scene, one by index 1 and one by name, with
        // different key and flag arguments.
        Button("QuickStartButton", main.transform, () => _SceneManager.Instance.LoadNewSceneAsychronous(1, KeyCode.None, true));
        Button("TapToStartButton", main.transform, () => _SceneManager.Instance.LoadNewSceneAsychronous("Scene_Gameplay", KeyCode.Space, false));
        // nextButton and previousButton hold the Image added to each button object, not the
        // Button.
        showroom.nextButton = Button("NextButton", main.transform, showroom.Next).gameObject.AddComponent<Image>();
        showroom.previousButton = Button("PreviousButton", main.transform, showroom.Previous).gameObject.AddComponent<Image>();
        // Copying i into car gives each closure its own value; the loop variable itself is shared,
        // so without the copy every car button would pass 3.
        for (int i = 0; i < 3; i++) { int car = i; Button("Car" + (i + 1) + "Button", main.transform, () => showroom.SetValue(car)); }
        showroom.Bar1 = Obj("SpeedBar", main.transform).AddComponent<Image>();
        showroom.Bar2 = Obj("AccelerationBar", main.transform).AddComponent<Image>();
        showroom.Bar3 = Obj("HandlingBar", main.transform).AddComponent<Image>();
        showroom.Bar4 = Obj("BrakingBar", main.transform).AddComponent<Image>();
        showroom.PriceText = Label("PriceText", main.transform);
        showroom.BuyPanel = Obj("BuyPanel", main.transform);
        Button("BuyButton", showroom.BuyPanel.transform, showroom.BuyPlayer);
        showroom.UnsufficientBalance = Label("InsufficientBalanceText", main.transform, "Not enough coins");
        // The insufficient-balance message starts hidden.
        showroom.UnsufficientBalance.gameObject.SetActive(false);
        var points = Obj("Showroom");
        // Showroom points sit at x -10, 0 and 10; every showroom car starts at OutRight, the x 10
        // point.
        showroom.OutLeft = Obj("OutLeft", points.transform, new Vector3(-10, 0, 0)).transform;
        showroom.Inner = Obj("Inner", points.transform).transform;
        showroom.OutRight = Obj("OutRight", points.transform, new Vector3(10, 0, 0)).transform;
        showroom._Player = new[] { Obj("ShowroomCar1", points.transform, showroom.OutRight.position), Obj("ShowroomCar2", points.transform, showroom.OutRight.position), Obj("ShowroomCar3", points.transform, showroom.OutRight.position) };
        // Prices and ownership are indexed like _Player: car 1 is free and owned, while cars 2 and
        // 3 cost 3000 and 6000 and are not owned.
        showroom.UnicornPrice = new List<int> { 0, 3000, 6000 };
        showroom.isBuy = new[] { true, false, false };

        // Level selection.
        var selection = Obj("LevelSelection", canvas, null, false);
        var levels = menu._levelSelection_Panel = selection.AddComponent<LevelSelection_ViewPresenter>();
        levels._sampleCanvasPosition = canvasPosition;
        levels._sampleAwayPosition = awayPosition;
        levels.Level_Selection_Panel = Obj("LevelsPanel", selection.transform);
        // Nine level buttons; only the first is interactable and only the later eight have an
        // active Lock child, so clicking Level2 at first is refused.
        levels.btn_levels = new Button[9];
        for (int i = 0; i < 9; i++)
        {
            // level copies i so each button selects its own index, 0 for Level1 through 8 for
            // Level9.
            int level = i;
            var button = levels.btn_levels[i] = Button("Level" + (i + 1), levels.Level_Selection_Panel.transform, () => levels.Select_Level(level));
            button.interactable = i == 0;
            Obj("Lock", button.transform, null, i > 0).AddComponent<Image>();
        }
        levels.Level_Locked_Panel = Obj("LockedPanel", selection.transform);
        Label("LockedText", levels.Level_Locked_Panel.transform, "Finish the previous level to unlock this one");
        Button("LockedOkButton", levels.Level_Locked_Panel.transform, levels.Ok_Pressed_LockedLevel);
        // The objective panel waits at the away point.
        levels.Objective_Panel = Obj("LevelObjectivePanel", selection.transform, awayPosition.position).AddComponent<ObjectivePanel_ViewPresenter>();
        levels.btn_back = Button("LevelBackButton", selection.transform, () => { levels.BackButton(); levels.On_Back_Pressed(); });
        Button("LevelStoreButton", selection.transform, levels.Onclick_Store);
        // One loading screen is shared: the menu manager holds its RawImage and the level
        // selection holds the object itself.
        var loading = Obj("LoadingScreen", canvas);
        menu.Loading_Image = loading.AddComponent<RawImage>();
        levels.Loading_Image = loading;
        // The loading icon rotates to 360 in a loop with oneTime off.
        Set(Obj("LoadingIcon", loading.transform).AddComponent<TransitionRotate>(), "to", 360f, "type", TweenType.Loop, "oneTime", false);

        // The store: boosters for coins, and the real-money panel.
        var storeObject = Obj("Store", canvas, null, false);
        var store = menu._storePanel = storeObject.AddComponent<Store_ViewPresenter>();
        store.Booster_Panel = Obj("BoosterPanel", storeObject.transform);
        // Boosters are built at the root and then moved under the booster panel, keeping their
        // local transform values; speed costs 1000 and shield 2000.
        foreach (var booster in new[] { Booster("SpeedBooster", StoreItemType.SpeedBooster, 1000, store), Booster("ShieldBooster", StoreItemType.ShieldBooster, 2000, store) })
            booster.transform.SetParent(store.Booster_Panel.transform, false);
        // The real-money panel starts inactive inside the store, while the booster panel is
        // active.
        store.RealCurrency_Panel = Obj("RealCurrencyPanel", storeObject.transform, null, false);
        var products = new[] { "Buy5000Coins", "Buy10000Coins", "Buy15000Coins", "BuyBusesButton", "BuyAllLevelsButton", "BuyRemoveAdsButton" };
        // item copies i so product button i buys IAP entry i, matching the catalog order above.
        for (int i = 0; i < products.Length; i++) { int item = i; Button(products[i], store.RealCurrency_Panel.transform, () => iap.BuyItem(item)); }
        Button("RestorePurchasesButton", store.RealCurrency_Panel.transform, iap.RestorePurchases);
        Button("StoreBackButton", storeObject.transform, store.On_Back_Pressed);

        // The exit panel waits out of sight.
        menu.Exit_Panel = Obj("ExitPanel", canvas, awayPosition.position);
        Label("ExitText", menu.Exit_Panel.transform, "Do you want to quit?");
        Button("ExitYesButton", menu.Exit_Panel.transform, () => menu.Exit_Panel_Button_Pressed(true));
        Button("ExitNoButton", menu.Exit_Panel.transform, () => menu.Exit_Panel_Button_Pressed(false));

        // The daily bonus, with the five bonuses its inspector sets.
        var bonusObject = Obj("BonusPanel", canvas, null, false);
        var bonusPanel = menu._bonus_Panel = bonusObject.AddComponent<BonusPanel_ViewPresenter>();
        // Five bonus buttons start non-interactable; each listener passes its own BonusButton,
        // captured from a per-iteration local.
        bonusPanel._bonusButtonList = new BonusButton[5];
        for (int i = 0; i < 5; i++)
        {
            var button = Obj("Bonus" + (i + 1), bonusObject.transform).AddComponent<Button>();
            button.interactable = false;
            Label("Bonus" + (i + 1) + "Text", button.transform, "Day " + (i + 1));
            var bonusButton = bonusPanel._bonusButtonList[i] = button.gameObject.AddComponent<BonusButton>();
            button.onClick.AddListener(() => bonusPanel.Avail_Bonus(bonusButton));
        }
        // The coin shower starts hidden.
        bonusPanel._coinShowerParticles = Obj("CoinShower", bonusObject.transform, null, false);
        Button("CloseBonusButton", bonusObject.transform, bonusPanel.Close_Bonus_Panel);
        var daily = Obj("DailyBonus").AddComponent<DailyBonusManager>();
        daily._useDailyBonus = true;
        // Fills the first five _dailyBonuses entries, which must already exist: entry i gets day
        // (eDay)i and 100 × (i + 1) coins, so Day3 gives 300.
        for (int i = 0; i < 5; i++)
        {
            daily._dailyBonuses[i]._useBonus = true;
            daily._dailyBonuses[i]._dayForBonus = (eDay)i;
            daily._dailyBonuses[i]._coinsReward = 100 * (i + 1);
        }
        // A DailyBonus component must already be on this object, as no code here adds one.
        var bonus = daily.GetComponent<DailyBonus>();
        bonus.BonusPanel = bonusPanel;
        bonus._bonusPanelObject = bonusObject;
    }

    /// <summary>
    /// Builds positions, managers and audio, then nine levels, the first level's surroundings,
    /// three cars and the gameplay interface.
    /// </summary>
    public static void Gameplay()
    {
        var panelPosition = Obj("PanelPosition").transform;
        var awayPosition = Obj("AwayPosition", null, new Vector3(0, 2000, 0)).transform;
        var manager = Obj("Manager");
        manager.tag = "Manager";
        manager.AddComponent<_GameManager>();
        var gameplayManager = manager.AddComponent<_GameplayManager>();
        // Helicopter is the selected controller type for this scene.
        gameplayManager.SelectedController = eControllerType.Helicopter;
        var mainCamera = Obj("MainCamera", null, new Vector3(0, 10, -10));
        mainCamera.AddComponent<Camera>().tag = "MainCamera";
        mainCamera.transform.rotation = Quaternion.Euler(20, 0, 0);
        // Audio returns the SoundManager object, so this clip goes to that object's AudioSource,
        // not the AudioManager's.
        Audio().GetComponent<AudioSource>().clip = new AudioClip("gameplay music");
        var siren = Obj("Siren").AddComponent<AudioSource>();
        siren.tag = "Siren";
        siren.clip = new AudioClip("siren");
        var resetPoint = Obj("ResetPoint", null, new Vector3(0, 0, 150)).transform;
        // An inactive holder for the helicopter camera and NOS pickup templates that the cars
        // reference.
        var prefabs = Obj("Prefabs", null, null, false).transform;
        var heliCamera = Obj("HeliCamera", prefabs);
        heliCamera.AddComponent<Camera>();
        var pickup = Obj("NosPickup", prefabs);

        // Nine levels, each with its start, checkpoints (the second one flagged) and a finish tagged Pass.
        var levelManager = gameplayManager.levelManagerViewPresenter = Obj("Levels").AddComponent<LevelManager_ViewPresenter>();
        // levels and starts are index-aligned: level i sits at x 100 × i, inactive, with its start
        // at the same point, and the controller gets both arrays.
        var levels = levelManager.levels = new GameObject[9];
        var starts = new GameObject[9];
        for (int i = 0; i < 9; i++)
        {
            var level = levels[i] = Obj("Level" + (i + 1), levelManager.transform, new Vector3(100 * i, 0, 0), false);
            starts[i] = Obj("Level" + (i + 1) + "Start", level.transform, new Vector3(100 * i, 0, 0));
            var checkpoints = level.AddComponent<CheckPointManager>();
            var flicker = Obj("Flicker", level.transform, null, false);
            var points = new GameObject[5];
            // Each level gets five points at z 100 to 500: Checkpoint1 to 3, Finish and
            // FinishFlag; in Level3, Checkpoint2 is at (200, 0, 200), and only the first two
            // points start active.
            for (int c = 0; c < 5; c++)
            {
                points[c] = Obj(c < 3 ? "Checkpoint" + (c + 1) : c == 3 ? "Finish" : "FinishFlag", level.transform, new Vector3(100 * i, 0, 100 * (c + 1)), c < 2);
                // FinishFlag gets no collider and no trigger.
                if (c == 4) continue;
                // Of the four colliders only Checkpoint1's starts enabled.
                points[c].AddComponent<BoxCollider>().enabled = c == 0;
                // Finish has a collider and the Pass tag but no CheckPointTrigger.
                if (c == 3) { points[c].tag = "Pass"; continue; }
                var trigger = points[c].AddComponent<CheckPointTrigger>();
                // Only Checkpoint2 has point set; all three triggers share the level's hidden
                // Flicker object.
                trigger.point = c == 1;
                trigger.flicker = flicker;
            }
            checkpoints.checkPoints = points;
        }

        // The world around the first level's road, before the cars, so that a civilian's sweep meets the
        // sidewalk ahead first and a bus last.
        var civilian = Obj("Civilian", null, new Vector3(10, 0, 50));
        // A yaw of -90 faces the civilian along -x, toward the sidewalk at x 5.
        civilian.transform.rotation = Quaternion.Euler(0, -90, 0);
        civilian.AddComponent<SWS.splineMove>();
        civilian.AddComponent<Animation>();
        civilian.AddComponent<AudioSource>().playOnAwake = false;
        civilian.AddComponent<BoxCollider>();
        civilian.AddComponent<_HumanManager>();
        Obj("Sidewalk", null, new Vector3(5, 0, 50)).AddComponent<BoxCollider>();
        var water = Obj("Water", null, new Vector3(0, 0, 500));
        // Water, tagged Water, lies at z 500.
        water.tag = "Water";
        water.AddComponent<BoxCollider>();
        var parking = Obj("ParkingSpot", null, new Vector3(0, 0, 450)).AddComponent<ColorChanger>();
        parking.gameObject.AddComponent<BoxCollider>();
        // Parking starts with its green child hidden and its blue one shown.
        parking.green = Obj("ParkingGreen", parking.transform, null, false);
        parking.blue = Obj("ParkingBlue", parking.transform);
        Obj("Billboard", null, new Vector3(0, 5, 80)).AddComponent<_CustomUtilities.CameraFacingBillboard>();

        // The controller gets the level list, their start points and the main camera.
        var controller = Obj("Level").AddComponent<gameplayController>();
        controller.Levels = levels;
        controller.LevelPositions = starts;
        controller.MainCamera = mainCamera;
        controller.Cars = new GameObject[3];
        var carCameras = new Camera[3];
        // Each of the three cars gets the same setup; controller.Cars and carCameras are
        // index-aligned.
        for (int i = 0; i < 3; i++)
        {
            var car = controller.Cars[i] = Obj("Car" + (i + 1));
            // Car roots are tagged Player and their BusBody children Bus, each with its own
            // BoxCollider.
            car.tag = "Player";
            car.AddComponent<Rigidbody>();
            car.AddComponent<BoxCollider>();
            car.AddComponent<RCC_CarControllerV3>();
            var body = Obj("BusBody", car.transform);
            body.tag = "Bus";
            body.AddComponent<BoxCollider>();
            var reset = car.AddComponent<ResetPositionManager>();
            // Revives use resetPoint, at z 150, for both position and rotation.
            reset.resetPosition = reset.resetRotation = resetPoint;
            car.AddComponent<GameplayScript>().ResetPosition = resetPoint.gameObject;
            var crash = car.AddComponent<CollisionEx>();
            crash._cameraPrefab = heliCamera;
            // CollisionEx gets the helicopter camera template and a spawn point at world (0, 20,
            // -20), the car being at the origin.
            crash._cameraSpawnPosition = Obj("CameraSpawn", car.transform, new Vector3(0, 20, -20)).transform;
            var explosion = Obj("Explosion", car.transform, null, false).AddComponent<ParticleSystem>();
            var source = car.AddComponent<AudioSource>();
            source.playOnAwake = false;
            // These fields are set by name; the explosion particle object starts hidden and the
            // car's source does not play on awake.
            Set(crash, "explosion_ps", explosion, "explosion_sfx", new AudioClip("explosion"), "audio_source", source);
            var nos = car.AddComponent<audios>();
            nos.NOS = Obj("NOS", car.transform);
            nos.Pickup = pickup;
            // Each car camera starts inactive and is handed to the interface through carCameras.
            carCameras[i] = Obj("CarCamera", car.transform, null, false).AddComponent<Camera>();
            // Every car gets NOSButton and ExplodeButton children with the same names, so a click
            // by name reaches whichever one GameObject.Find returns.
            Button("NOSButton", car.transform, nos.StartNos);
            Button("ExplodeButton", car.transform, crash.Explode);
        }

        // The interface.
        var ui = Obj("UI").AddComponent<_UIController>();
        ui.GPC = controller;
        ui.tempCameras = carCameras;
        ui.MainCamera = mainCamera;
        ui._samplePanelPosition = panelPosition;
        ui._sampleAwayPosition = awayPosition;
        ui.objectivesText = new string[9];
        // One objective string per level index, 0 to 8.
        for (int i = 0; i < 9; i++) ui.objectivesText[i] = "Level " + (i + 1) + ": take the prisoners through every checkpoint to the jail";

        var hud = ui.mainUI_panel = Obj("HUD", ui.transform).AddComponent<MainUI_ViewPresenter>();
        hud.Timer_Text = Label("TimerText", hud.transform, "00:00");
        hud.LevelText = Label("LevelText", hud.transform);
        controller.SpeedText = Label("SpeedText", hud.transform);
        controller.CoinsUI = Label("CoinsText", hud.transform);
        controller.ScoreAchieved = Label("ScoreText", hud.transform);
        // The pause button passes true and the resume button passes false to the same toggle.
        hud.btn_pauseButton = Button("PauseButton", hud.transform, () => ui.Toggle_Pause(true));
        Button("CameraButton", hud.transform, ui.Camera_Changing);
        var hint = Label("HintText", hud.transform, "Follow the arrows to the next checkpoint");
        hint.gameObject.SetActive(false);
        // The hint stays hidden until this button starts _GameManager's timer coroutine with 2 and
        // the hint object.
        Button("HintButton", hud.transform, () => _GameManager.Instance.StartCoroutine(_GameManager.Instance.Timer_To_Activate_Object(2, hint.gameObject)));
        // The prisoner zone at z 250 has a collider and a hidden label in the HUD.
        var morePrisoners = Obj("PrisonerZone", null, new Vector3(0, 0, 250)).AddComponent<MorePrisoners>();
        morePrisoners.gameObject.AddComponent<BoxCollider>();
        morePrisoners.morePrisoners = Label("MorePrisonersText", hud.transform, "Pick up more prisoners here").gameObject;
        morePrisoners.morePrisoners.SetActive(false);

        // The objective panel starts inactive; ui.Objective_Panel and ui.levelObjectivePanel both
        // point at it, and its text is shared as ui.Objective.
        var objective = ui.Objective_Panel = Obj("ObjectivePanel", ui.transform, null, false).AddComponent<ObjectivePanel_ViewPresenter>();
        ui.levelObjectivePanel = objective.gameObject;
        objective.objective_text = ui.Objective = Label("ObjectiveText", objective.transform);
        // Objective_PlayButton runs before OK_Objective_Panel.
        objective.ok_btn = Button("ObjectivePlayButton", objective.transform, () => { ui.Objective_PlayButton(); ui.OK_Objective_Panel(); });
        var controls = Obj("ControlSelection", ui.transform).AddComponent<ControlSelection>();
        controls.ObjectivePannel = objective.gameObject;
        Button("SteerButton", controls.transform, controls.SteerSelect);
        Button("ArrowsButton", controls.transform, controls.ArrowSelect);
        Button("TiltButton", controls.transform, controls.TiltSelect);
        // The wait panel is an active label reading Loading...
        ui.waitPanel = Label("WaitPanel", ui.transform, "Loading...").gameObject;

        // Pass, fail and pause panels start inactive, each reachable through two ui fields.
        var passed = ui.levelPassed_panel = Obj("LevelPassPanel", ui.transform, null, false).AddComponent<LevelComplete_ViewPresenter>();
        ui.levelPassPanel = passed.gameObject;
        Label("PassTitle", passed.transform, "Level complete");
        ui.levelActualTime = Label("LevelTime", passed.transform);
        ui.levelCompleteTime = Label("TimeSpent", passed.transform);
        ui.rewardedCoins = Label("RewardCoins", passed.transform);
        ui.filledStar = Obj("Stars", passed.transform).AddComponent<Image>();
        // Stars start at fill 0, so ShowScreen prints fill 0 for them.
        ui.filledStar.fillAmount = 0;
        // Score labels are named by prefix, so this panel gets PassScore, PassDistance and
        // PassSpeed; counters are 1000 here, 250 on fail and 500 on pause.
        ui.PassScoreAnimateScript = Score(passed.gameObject, "Pass", 1000);
        passed.next_btn = Button("NextLevelButton", passed.transform, ui.Next_Level);
        passed.restartLevel_btn = Button("PassRestartButton", passed.transform, ui.Restart_Game);
        passed.mainMenu_btn = Button("PassMenuButton", passed.transform, ui.Main_Menu);

        var failed = ui.gameOver_panel = Obj("LevelFailPanel", ui.transform, null, false).AddComponent<Gameover_ViewPresenter>();
        ui.levelFailPanel = failed.gameObject;
        Label("FailTitle", failed.transform, "Level failed");
        ui.FailScoreAnimateScript = Score(failed.gameObject, "Fail", 250);
        ui.ReviveButton = Button("ReviveButton", failed.transform, ui.ReviveButtonPressed);
        failed.restartLevel_btn = Button("FailRestartButton", failed.transform, ui.Restart_Game);
        failed.mainMenu_btn = Button("FailMenuButton", failed.transform, ui.Main_Menu);

        var pause = Obj("PausePanel", ui.transform, null, false);
        ui.pause_panel = ui.pausePanel = pause;
        pause.AddComponent<PausePanel_ViewPresenter>()._objectiveText = Label("PauseObjectiveText", pause.transform, "Paused");
        ui.PauseScoreAnimateScript = Score(pause, "Pause", 500);
        Button("ResumeButton", pause.transform, () => ui.Toggle_Pause(false));
        Button("PauseRestartButton", pause.transform, ui.Restart_Game);
        Button("PauseMenuButton", pause.transform, ui.Main_Menu);

        var rateUs = ui.rateUsPanel = ui.Rate_US_Panel = Obj("RateUsPanel", ui.transform, null, false);
        var rating = rateUs.AddComponent<rateUsScript>();
        rating.rateUsPanel = rateUs;
        rating.star = new Sprite("star");
        rating.FilledStar = new Sprite("filled star");
        rating.Message = Label("ThanksText", rateUs.transform, "Thank you for rating us");
        rating.Stars = new Button[5];
        // stars copies i, so Star1 passes 0 and Star5 passes 4; the rating script runs before
        // ui.RateUs.
        for (int i = 0; i < 5; i++)
        {
            int stars = i;
            rating.Stars[i] = Button("Star" + (i + 1), rateUs.transform, () => { rating.RateUs(stars); ui.RateUs(); });
            // Each star button's Image starts with the empty star sprite.
            rating.Stars[i].gameObject.AddComponent<Image>().sprite = rating.star;
        }
        Button("LaterButton", rateUs.transform, ui.Rateus_Panel_Away);
    }

    /// <summary>The scene's AudioManager and _SoundManager, each with its source and placeholder clips.</summary>
    static GameObject Audio()
    {
        // Builds two objects and returns the SoundManager one, not the AudioManager.
        var audio = Obj("AudioManager");
        audio.AddComponent<AudioSource>();
        var music = audio.AddComponent<AudioManager>();
        music.GPbgSound = new AudioClip("background music");
        music.buttonSound = new AudioClip("button");
        var sounds = Obj("SoundManager");
        sounds.AddComponent<AudioSource>();
        var manager = sounds.AddComponent<_SoundManager>();
        manager._levelCompleteSound = new AudioClip("level complete");
        manager._levelFailSound = new AudioClip("level failed");
        manager._buttonClickSound = new AudioClip("click");
        return sounds;
    }

    /// <summary>
    /// Parents without keeping world position, then sets the world position if one is given, and
    /// sets the active state last; objects are active by default.
    /// </summary>
    static GameObject Obj(string name, Transform parent = null, Vector3? position = null, bool active = true)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent, false);
        if (position.HasValue) go.transform.position = position.Value;
        go.SetActive(active);
        return go;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        // The text is empty unless one is given.
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Button Button(string name, Transform parent, UnityAction onClick)
    {
        var button = Obj(name, parent).AddComponent<Button>();
        button.onClick.AddListener(onClick);
        return button;
    }

    static ScoreUpdate Score(GameObject panel, string prefix, int counter)
    {
        // Adds ScoreUpdate with its counter and three labels under the panel.
        var score = panel.AddComponent<ScoreUpdate>();
        score.counter = counter;
        score.ScoreText = Label(prefix + "Score", panel.transform);
        score.DistanceText = Label(prefix + "Distance", panel.transform);
        score.SpeedText = Label(prefix + "Speed", panel.transform);
        return score;
    }

    static GameObject Booster(string name, StoreItemType type, int price, Store_ViewPresenter store)
    {
        // Built at the scene root, so the caller reparents it; its Button buys this same item
        // through the store.
        var item = Obj(name).AddComponent<Store_Item>();
        item._type = type;
        item.price = price;
        item.gameObject.AddComponent<Button>().onClick.AddListener(() => store.BuyBooster(item));
        return item.gameObject;
    }

    static InAppItem Item(string id, InAppItem.IAP_Type type, int coins)
    {
        return new InAppItem { IAP_ID = id, Type = type, Rewarded_Coins = coins };
    }

    /// <summary>Sets fields by name, public or serialized private, as the inspector does.</summary>
    static void Set(object target, params object[] namesAndValues)
    {
        // Arguments alternate name and value; an odd count, an unknown field name or a value of
        // the wrong type throws.
        for (int i = 0; i < namesAndValues.Length; i += 2)
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, namesAndValues[i + 1]);
    }
}
