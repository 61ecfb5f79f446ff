// The game's scene, laid out in code as the editor's scene holds it, and the host's part of Unity:
// loading it and running its frames. The art is blank: clips with names only, no meshes or textures.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds static state shared by every call. Build fills the two lists that Find, Get and Load read,
/// so Build, directly or through Load, must run before any lookup. A later Build clears them and
/// forgets the previous scene's objects.
/// </summary>
public static class GameScene
{
    /// <summary>
    /// Load, Tap, Wait and the tests each advance the engine by this fixed step of one thirtieth of
    /// a second. It matches the fpsTarget of 30 given to SetFPS in BuildPanels.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    /// <summary>
    /// Make fills this with every object it creates, keyed by name. A later object with the same
    /// name replaces the earlier one, so a name made many times resolves to the last one built:
    /// PositionMarker to Land_3's RabbitPosition15, and Model or Turret to Rabbit_Apple's.
    /// </summary>
    static readonly Dictionary<string, GameObject> s_Named = new Dictionary<string, GameObject>();
    /// <summary>
    /// Holds every object made through Panel, in creation order, and Load walks it to hide all but
    /// the first screen.
    /// </summary>
    static readonly List<GameObject> s_Panels = new List<GameObject>();
    /// <summary>
    /// This must equal a name given to Panel in BuildPanels; if no panel matches it, Load hides
    /// every panel.
    /// </summary>
    const string FirstScreen = "PanelMainMenu";

    // Any object of the scene by its name, active or not.
    public static GameObject Find(string name)
    {
        // An unknown name throws KeyNotFoundException rather than giving null. Objects cloned at
        // run time are not here, since Instantiate builds them with the GameObject constructor and
        // not with Make.
        return s_Named[name];
    }

    public static T Get<T>(string name)
    {
        // Gives null when the named object lacks a component of type T.
        return Find(name).GetComponent<T>();
    }

    // Builds the scene, activates it and runs its first frame; then only the first screen stays up.
    public static void Load()
    {
        // Reset runs before Build because each new GameObject adds itself to Engine's object list
        // in its constructor.
        Engine.Reset();
        GameObject root = Build();
        // Activating the root wakes the whole tree at once, after Build has wired every field.
        root.SetActive(true);
        // The first frame runs while all panels are still active. The loop then hides every panel
        // except FirstScreen, and Prefabs stays inactive throughout.
        Engine.Step(FrameTime);
        foreach (GameObject panel in s_Panels)
        {
            if (panel.name != FirstScreen)
                NGUITools.SetActive(panel, false);
        }
    }

    // A click, as NGUI sends it to the button's object.
    public static void Click(string name)
    {
        // The message is delivered at once, with no frame stepped, so callers step the engine
        // themselves when the handler's effects show only on a later frame.
        Find(name).SendMessage("OnClick");
    }

    // A tap at the screen point of the object's collider, for one frame.
    public static void Tap(GameObject target)
    {
        // The cast expects a SphereCollider. Any other collider type throws InvalidCastException,
        // and an object with no collider gives null here, which then fails when center is read.
        SphereCollider sphere = (SphereCollider)target.collider;
        // The sphere's center is local, so it is rotated by the object's rotation and added to its
        // position before projection. A rabbit with no rotation and center (0, 0.8, 0) is tapped
        // 0.8 above its origin; scale is not applied.
        Input.PressAt(Camera.main.WorldToScreenPoint(target.transform.position + target.transform.rotation * sphere.center));
        // One frame is then stepped so the game's scripts can act on the press.
        Engine.Step(FrameTime);
    }

    public static void Wait(float seconds)
    {
        // Whole frames are stepped until at least the given time has passed, so the time is
        // rounded up. Wait(0.05f) steps at time 0 and about 0.033 and stops at about 0.067, two
        // frames; zero or a negative time steps none.
        for (float time = 0f; time < seconds; time += FrameTime)
            Engine.Step(FrameTime);
    }

    /// <summary>
    /// Calling Build alone gives an inactive root with no frame run; only Load activates the root
    /// and steps the first frame.
    /// </summary>
    public static GameObject Build()
    {
        // The lists are cleared first so that a rebuild does not leave old objects reachable by
        // name or old panels for Load to hide.
        s_Named.Clear();
        s_Panels.Clear();
        GameObject root = Make("Scene", null);
        // The root stays inactive while the scene is built, because AddComponent wakes an object
        // only when it is active in the hierarchy. Scripts therefore do not wake before the lines
        // below set their fields.
        root.SetActive(false);
        GameObject prefabs = Make("Prefabs", root);
        // Prefabs stays inactive even after the root is activated, so the templates under it never
        // wake, since activeInHierarchy needs every ancestor's flag. A clone is made with no
        // parent and keeps its template's own flag, so it comes out active.
        prefabs.SetActive(false);

        Make("GameParameter", root).AddComponent<GameParameter>();
        GameObject aim = Make("AimTarget", root, 0f, 1.5f, 1f);
        GameObject mainDirect = Make("MainDirect", root, 0f, 1.5f, 0f);

        GameObject cameraObject = Make("MainCamera", root, 0f, 2f, 0f);
        // Tap projects through Camera.main, which in Unity is the camera tagged MainCamera, and
        // this is the only object given that tag.
        cameraObject.tag = "MainCamera";
        cameraObject.AddComponent<Camera>();
        MainCamera mainCamera = cameraObject.AddComponent<MainCamera>();

        GameObject player = Make("Player", root, 0f, 1.5f, 1f);
        player.AddComponent<PlayerCollider>().m_MainCamera = mainCamera;
        player.AddComponent<SphereCollider>().radius = 1.5f;

        EffectManager effects = Make("EffectManager", root).AddComponent<EffectManager>();
        effects.m_EffectPrefabs = new GameObject[] { Make("Effect_HitRabbit", prefabs), Make("Effect_HitWood", prefabs), Make("Effect_Boom", prefabs) };
        foreach (GameObject effect in effects.m_EffectPrefabs)
            effect.AddComponent<ParticleEmitter>();

        SoundManager sounds = Make("SoundManager", root).AddComponent<SoundManager>();
        // The array has one slot for each enum value from 0 through SOUND_HIT_TO_WATERMELON_02,
        // indexed by the value's integer.
        sounds.SoundClip = new AudioClip[(int)enumSoundType.SOUND_HIT_TO_WATERMELON_02 + 1];
        for (int i = 0; i < sounds.SoundClip.Length; i++)
            sounds.SoundClip[i] = new AudioClip { name = ((enumSoundType)i).ToString() };

        Music music = Make("Music", root).AddComponent<Music>();
        // MUSIK_LAST serves as the count, so it gets no clip of its own; slots 0 through
        // MUSIK_LAST - 1 are filled.
        music.MusicClip = new AudioClip[(int)enumMusikType.MUSIK_LAST];
        for (int i = 0; i < music.MusicClip.Length; i++)
            music.MusicClip[i] = new AudioClip { name = ((enumMusikType)i).ToString() };

        GameObject ads = Make("AdMob", root);
        AdMob_Banner banner = ads.AddComponent<AdMob_Banner>();
        AdMob_Interstitial interstitial = ads.AddComponent<AdMob_Interstitial>();

        EnvironManager environ = Make("EnvironManager", root).AddComponent<EnvironManager>();
        environ.AimTarget = aim;
        environ.MainDirect = mainDirect;
        environ.m_AdMob_Banner = banner;
        environ.m_AdMob_Interstitial = interstitial;
        // The four land levels line up with the four names in BuildPanels' levelNames; LandLevel
        // gets level numbers 0 to 3.
        environ.m_LandLevelPrefabs = new GameObject[4];
        for (int i = 0; i < environ.m_LandLevelPrefabs.Length; i++)
            environ.m_LandLevelPrefabs[i] = LandLevel(i, prefabs);
        // Each fruit is built first and passed in, so Rabbit can store it as its turret's
        // m_CurentShot. All three rabbits and their fruits sit under Prefabs.
        environ.m_CrazyRabbitPrefabs = new GameObject[]
        {
            Rabbit("Rabbit_Pumpkin", Fruit("Bullet_Pumpkin", enumBulletType.BULLET_TYPE_PUMPKIN, prefabs), prefabs),
            Rabbit("Rabbit_Watermelon", Fruit("Bullet_Watermelon", enumBulletType.BULLET_TYPE_WATERMELON, prefabs), prefabs),
            Rabbit("Rabbit_Apple", Fruit("Bullet_Apple", enumBulletType.BULLET_TYPE_APPLE, prefabs), prefabs),
        };

        GameObject waterFall = Make("WaterFall", root, 0f, 3f, 30f);
        waterFall.AddComponent<Renderer>();
        waterFall.AddComponent<WaterFall>();
        Make("Sign", root, -9f, 1f, 10f).AddComponent<Look_To_Object>().CurentTarget = cameraObject;
        GameObject cannonBall = Make("CannonBall", prefabs);
        cannonBall.AddComponent<Rigidbody>();
        // The rigidbody property looks the component up, so the Rigidbody must be added to the
        // cannonball before this line reads it.
        Make("Cannon", root, 20f, 5f, 40f).AddComponent<ShootBullet>().projectile = cannonBall.rigidbody;

        // The UI is built last because its buttons are wired to environ and banner, which must
        // already exist.
        BuildPanels(Make("UI Root", root), environ, banner);
        return root;
    }

    static void BuildPanels(GameObject ui, EnvironManager environ, AdMob_Banner banner)
    {
        ui.AddComponent<SetFPS>().fpsTarget = 30;
        // The third argument tags help, game bar, pause and both result panels InGameMenu. Menu,
        // market, levels and options stay Untagged.
        GameObject menu = Panel("PanelMainMenu", ui, false);
        GameObject help = Panel("PanelHelp", ui, true);
        GameObject bar = Panel("PanelGameBar", ui, true);
        GameObject pause = Panel("PanelPause", ui, true);
        GameObject results = Panel("PanelResults", ui, true);
        GameObject pumpkinResults = Panel("PanelPumpkinResults", ui, true);
        GameObject market = Panel("PanelMarket", ui, false);
        GameObject levels = Panel("PanelLevels", ui, false);
        GameObject options = Panel("PanelOptions", ui, false);
        environ.PanelResults = results;
        environ.PanelPumpkin = pumpkinResults;
        environ.PanelPause = pause;

        foreach (enumGameMode mode in new[] { enumGameMode.GAME_MODE_NORMAL, enumGameMode.GAME_MODE_PUMPKIN })
        {
            // One button is made per mode: ButtonPlay for normal and ButtonPlayPumpkin for
            // pumpkin. Both close the menu, open the game bar and use help as their help panel.
            NGUI_TapToPlay play = Make(mode == enumGameMode.GAME_MODE_NORMAL ? "ButtonPlay" : "ButtonPlayPumpkin", menu).AddComponent<NGUI_TapToPlay>();
            play.en_GameMode = mode;
            play.CloseMenuPanel = menu;
            play.OpenMenuPanel_1 = bar;
            play.HelpMenuPanel = help;
            play.m_AdMob_Banner = banner;
        }
        // The final memory argument is 1 for the buttons on the main menu and 2 for the market
        // button on the levels panel.
        OpenButton("ButtonOptions", menu, options, menu, enumOpenPanel.PANEL_SELECT_OPTIONS, 1);
        OpenButton("ButtonMarket", menu, market, menu, enumOpenPanel.PANEL_SELECT_MARKET, 1);
        OpenButton("ButtonLevels", menu, levels, menu, enumOpenPanel.PANEL_SELECT_LEVEL, 1);
        Make("ButtonQuit", menu).AddComponent<NGUI_ApplicationQuit>();
        Make("ButtonMoreGames", menu).AddComponent<NGUI_OpenUrl>().sUrlAdress = "https://example.com/moonshine-rabbit";
        Make("ButtonCloseAll", menu).AddComponent<NGUI_CloseAllPanel>().OpenMenuPanel_01 = menu;

        Make("ButtonCloseHelp", help).AddComponent<NGUI_CloseHelp>().CloseMenuPanel = help;

        GameBarManager barManager = bar.AddComponent<GameBarManager>();
        // The top-score labels sit on the main menu, although the game bar's manager holds them.
        barManager.TopScoresLabel = Label("LabelTopScores", menu);
        barManager.TopPumpkinLabel = Label("LabelTopPumpkin", menu);
        barManager.PanelRabbitsScores = Make("PanelRabbitsScores", bar);
        barManager.PanelPumpkinScores = Make("PanelPumpkinScores", bar);
        barManager.NumPabbitsOnTheLevel = Label("LabelRabbits", barManager.PanelRabbitsScores);
        barManager.NeutralizePabbits = Label("LabelNeutralized", barManager.PanelRabbitsScores);
        barManager.NumPumpkinLabel = Label("LabelPumpkins", barManager.PanelPumpkinScores);
        barManager.CoinsLabel = Label("LabelCoins", bar);
        // The four life sprites are named Life1 to Life4, while their array indexes run from 0 to
        // 3.
        barManager.uil_Life = new UISprite[4];
        for (int i = 0; i < barManager.uil_Life.Length; i++)
            barManager.uil_Life[i] = Make("Life" + (i + 1), bar).AddComponent<UISprite>();
        // ButtonPause closes the bar and opens pause; ButtonContinue below does the reverse, with
        // the matching option.
        ChangeButton("ButtonPause", bar, bar, pause, NGUI_ChangePanel.enumChangeAddOption.SET_GAME_PAUSE);

        ChangeButton("ButtonContinue", pause, pause, bar, NGUI_ChangePanel.enumChangeAddOption.SET_GAME_CONTINUE);
        // The main-menu button on the pause panel closes both pause and bar before opening the
        // menu.
        NGUI_EndUpGame toMenu = Make("ButtonMainMenu", pause).AddComponent<NGUI_EndUpGame>();
        toMenu.en_EndUpGame = NGUI_EndUpGame.enumEndUpGame.END_UP_MAIN_MENU;
        toMenu.CloseMenuPanel_01 = pause;
        toMenu.CloseMenuPanel_02 = bar;
        toMenu.OpenMenuPanel_01 = menu;
        toMenu.m_AdMob_Banner = banner;

        // Results prefixes every label with the panel's name, so the two result panels get
        // distinct names in the registry, for example PanelResultsScore and
        // PanelPumpkinResultsScore.
        Results(results, "ButtonResultPlay", bar, menu, banner);
        Results(pumpkinResults, "ButtonPumpkinOk", bar, menu, banner);

        NGUI_Market marketManager = market.AddComponent<NGUI_Market>();
        marketManager.CoinLabel = Label("LabelMarketCoins", market);
        marketManager.KeyLabel = Label("LabelMarketKeys", market);
        NGUI_MarketBotton buyLife = Make("ButtonBuyLife", market).AddComponent<NGUI_MarketBotton>();
        buyLife.en_BuyChange = NGUI_MarketBotton.enumBuyChange.BUY_ONE_LIFE_POINT;
        // A life costs 10 coins and the boost below costs 20.
        buyLife.iItemsCost = 10;
        buyLife.CostLabel = Label("LabelLifeCost", market);
        NGUI_MarketBotton boost = Make("ButtonBoost", market).AddComponent<NGUI_MarketBotton>();
        boost.en_BuyChange = NGUI_MarketBotton.enumBuyChange.BOOST_SCORES_BONUS;
        boost.iItemsCost = 20;
        boost.CostLabel = Label("LabelBoostCost", market);
        boost.BoostSlider = Make("SliderBoost", market).AddComponent<UISlider>();
        Make("ButtonMarketClose", market).AddComponent<NGUI_ClosePanel>().ClosePanel = market;

        NGUI_ChangeLevel changeLevel = levels.AddComponent<NGUI_ChangeLevel>();
        changeLevel.LLevelName = Label("LabelLevelName", levels);
        changeLevel.LLevelDescr = Label("LabelLevelDescr", levels);
        changeLevel.LLevelLock = Label("LabelLevelLock", levels, "Locked");
        string[] levelNames = { "Garden", "Forest", "River", "Hills" };
        changeLevel.m_NGUI_Levelslist = new NGUI_Levelslist[levelNames.Length];
        for (int i = 0; i < levelNames.Length; i++)
        {
            changeLevel.m_NGUI_Levelslist[i] = new NGUI_Levelslist
            {
                NGUI_LevelSprite = Make("LevelSprite" + i, levels).AddComponent<UISprite>(),
                iLevelCost = 50 * i,
                LCharName = Label("LevelName" + i, levels, levelNames[i]),
                LCharDescr = Label("LevelDescr" + i, levels, "Unlock " + levelNames[i] + " for " + 50 * i + " coins"),
            };
        }
        // The third number moves the level index by -1 for back and 1 for forward, and is 0
        // otherwise. The last number is 1 for select, 2 for buy and 0 for the arrows.
        Selector("ButtonLevelBack", levels, changeLevel, -1, 0);
        Selector("ButtonLevelForward", levels, changeLevel, 1, 0);
        Selector("ButtonBuyLevel", levels, changeLevel, 0, 2);
        // Selector returns the button's object so it can be stored here as BottomSelectLevel.
        changeLevel.BottomSelectLevel = Selector("ButtonSelectLevel", levels, changeLevel, 0, 1);
        OpenButton("ButtonLevelsMarket", levels, market, levels, enumOpenPanel.PANEL_SELECT_MARKET, 2);
        Make("ButtonLevelsClose", levels).AddComponent<NGUI_ClosePanel>().ClosePanel = levels;

        options.AddComponent<SetMenuSoundVolume>();
        // Each volume slider object carries both a UISlider and its volume script.
        GameObject musicSlider = Make("SliderMusic", options);
        musicSlider.AddComponent<UISlider>();
        musicSlider.AddComponent<NGUI_OptionsMusicVol>();
        GameObject soundSlider = Make("SliderSound", options);
        soundSlider.AddComponent<UISlider>();
        soundSlider.AddComponent<NGUI_OptionsSoundVol>();
        Make("ButtonOptionsClose", options).AddComponent<NGUI_ClosePanel>().ClosePanel = options;
    }

    static void Results(GameObject panel, string buttonName, GameObject bar, GameObject menu, AdMob_Banner banner)
    {
        NGUI_MenuResults results = panel.AddComponent<NGUI_MenuResults>();
        results.ScoreLabel = Label(panel.name + "Score", panel);
        results.CoinLabel = Label(panel.name + "Coins", panel);
        results.AllCoinLabel = Label(panel.name + "AllCoins", panel);
        results.TopScoreLabel = Label(panel.name + "TopScore", panel);
        results.NewTopScoreLabel = Label(panel.name + "NewTop", panel, "New top score!");
        results.LabelPlay = Label(panel.name + "Play", panel, "Play");
        results.LabelOk = Label(panel.name + "Ok", panel, "OK");
        NGUI_EndUpGame button = Make(buttonName, panel).AddComponent<NGUI_EndUpGame>();
        button.en_EndUpGame = NGUI_EndUpGame.enumEndUpGame.END_UP_RESULT_PANEL;
        button.CloseMenuPanel_01 = panel;
        button.CloseMenuPanel_02 = bar;
        button.OpenMenuPanel_01 = menu;
        // Besides the menu, the bar is set as a third panel to open, while CloseMenuPanel_02 also
        // names the bar.
        button.OpenMenuPanel_03 = bar;
        button.m_AdMob_Banner = banner;
    }

    // 16 rabbit positions in four rising rows; every other one has a double door before it.
    static GameObject LandLevel(int level, GameObject prefabs)
    {
        GameObject land = Make("Land_" + level, prefabs);
        LevelContent content = land.AddComponent<LevelContent>();
        content.m_RabbitPositionList = new RabbitPosition[16];
        for (int i = 0; i < content.m_RabbitPositionList.Length; i++)
        {
            int row = i / 4;
            // Each row of four shifts 4 apart, odd rows move 2 right, each level moves 0.2 right,
            // and rows rise 0.6 and recede 3. For i = 5 on level 0, row 1 gives x = -6 + 4 + 2 =
            // 0, y = 0.6 and z = 17.
            float x = -6f + 4f * (i % 4) + 2f * (row % 2) + 0.2f * level;
            float y = 0.6f * row;
            float z = 14f + 3f * row;
            RabbitPosition position = Make("RabbitPosition" + i, land).AddComponent<RabbitPosition>();
            content.m_RabbitPositionList[i] = position;
            // These positions are local to the RabbitPosition, which sits at the land's origin.
            // The marker and fill place share the point, and the support is 0.2 below it.
            position.m_PositionMarker = Make("PositionMarker", position.gameObject, x, y, z);
            position.m_FillPlace = Make("FillPlace", position.gameObject, x, y, z);
            position.m_Support = Make("Support", position.gameObject, x, y - 0.2f, z);
            // Even indices 0, 2 up to 14 get a door, eight in all, 0.8 above and 1.2 nearer in z.
            // For i = 0 on level 0 the door is at (-6, 0.8, 12.8).
            if (i % 2 == 0)
                position.m_HidingObstacle = Obstacle(position.gameObject, new Vector3(x, y + 0.8f, z - 1.2f));
        }
        return land;
    }

    static HidingObstacle Obstacle(GameObject parent, Vector3 at)
    {
        GameObject obstacleObject = Make("HidingObstacle", parent, at.x, at.y, at.z);
        // Tap aims at this collider's center, so the doors can be tapped.
        obstacleObject.AddComponent<SphereCollider>().radius = 0.9f;
        HidingObstacle obstacle = obstacleObject.AddComponent<HidingObstacle>();
        obstacle.CurentObstacleType = HidingObstacleType.DOUBLE_DOOR;
        // The two doors sit 0.45 either side of the obstacle's center. Each has three part
        // children and its own Animation.
        obstacle.LeftDoor = Make("LeftDoor", obstacleObject, -0.45f, 0f, 0f);
        obstacle.RightDoor = Make("RightDoor", obstacleObject, 0.45f, 0f, 0f);
        obstacle.LeftDoorPart = new GameObject[3];
        obstacle.RightDoorPart = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            obstacle.LeftDoorPart[i] = Make("LeftDoorPart" + i, obstacle.LeftDoor);
            obstacle.RightDoorPart[i] = Make("RightDoorPart" + i, obstacle.RightDoor);
        }
        obstacle.LeftDoor.AddComponent<Animation>();
        obstacle.RightDoor.AddComponent<Animation>();
        return obstacle;
    }

    static GameObject Rabbit(string name, GameObject fruit, GameObject prefabs)
    {
        GameObject rabbit = Make(name, prefabs);
        Rabbit_Cell cell = rabbit.AddComponent<Rabbit_Cell>();
        cell.fRabbitLife = 50f;
        SphereCollider body = rabbit.AddComponent<SphereCollider>();
        // Tap aims at this center, 0.8 above the rabbit's origin, and the radius is 0.6.
        body.center = new Vector3(0f, 0.8f, 0f);
        body.radius = 0.6f;

        GameObject model = Make("Model", rabbit);
        model.AddComponent<Animation>();
        cell.m_Rabbit = model.AddComponent<AnimationManager_Rabbit>();
        // The clips carry names only.
        cell.m_Rabbit.Kick_01 = Clip("Kick_01");
        cell.m_Rabbit.Wake_up_01 = Clip("Wake_up_01");
        cell.m_Rabbit.EmotionJoy_01 = Clip("EmotionJoy_01");
        cell.m_Rabbit.EmotionJoy_02 = Clip("EmotionJoy_02");
        cell.m_Rabbit.EmotionJoy_03 = Clip("EmotionJoy_03");
        cell.m_Rabbit.Hit_01 = Clip("Hit_01");
        cell.m_Rabbit.Hit_02 = Clip("Hit_02");
        cell.m_Rabbit.Dead_01 = Clip("Dead_01");
        cell.m_Rabbit.Dead_02 = Clip("Dead_02");

        cell.m_Turret = Make("Turret", rabbit, 0f, 1.2f, 0f).AddComponent<Turret>();
        // The turret is a chain of footing, tower and barrel, with the gun tip 0.5 ahead of the
        // barrel. Its shot is the fruit template, not a copy.
        cell.m_Turret.m_TurretFooting = Make("TurretFooting", cell.m_Turret.gameObject);
        cell.m_Turret.m_TurretTower = Make("TurretTower", cell.m_Turret.m_TurretFooting);
        cell.m_Turret.m_TurretBarrel = Make("TurretBarrel", cell.m_Turret.m_TurretTower);
        cell.m_Turret.m_GunTip = Make("GunTip", cell.m_Turret.m_TurretBarrel, 0f, 0f, 0.5f).transform;
        cell.m_Turret.m_CurentShot = fruit;
        return rabbit;
    }

    static GameObject Fruit(string name, enumBulletType type, GameObject prefabs)
    {
        GameObject fruit = Make(name, prefabs);
        fruit.tag = "Bullet";
        Bullet bullet = fruit.AddComponent<Bullet>();
        bullet.en_BulletType = type;
        fruit.AddComponent<Rigidbody>();
        fruit.AddComponent<SphereCollider>().radius = 0.3f;
        fruit.AddComponent<Renderer>();
        Make("SplashEffect", fruit).AddComponent<ParticleEmitter>();
        // The parts root starts inactive, so its three kinematic parts stay hidden until something
        // activates it.
        bullet.partsInnerRoot = Make("Parts", fruit);
        bullet.partsInnerRoot.SetActive(false);
        bullet.partsTransform = new Transform[3];
        for (int i = 0; i < bullet.partsTransform.Length; i++)
        {
            // The x offset 0.1 * (i - 1) places the parts at -0.1, 0 and 0.1, all 0.1 up.
            GameObject part = Make("Part" + i, bullet.partsInnerRoot, 0.1f * (i - 1), 0.1f, 0f);
            part.AddComponent<Rigidbody>().isKinematic = true;
            bullet.partsTransform[i] = part.transform;
        }
        return fruit;
    }

    static GameObject Make(string name, GameObject parent, float x = 0f, float y = 0f, float z = 0f)
    {
        GameObject go = new GameObject(name);
        // Passing false to SetParent keeps local values. localPosition is set afterwards either
        // way, so x, y and z are always relative to the parent, or to the world when the parent is
        // null.
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.transform.localPosition = new Vector3(x, y, z);
        // This overwrites any earlier object of the same name in the registry.
        s_Named[name] = go;
        return go;
    }

    static GameObject Panel(string name, GameObject ui, bool inGame)
    {
        GameObject panel = Make(name, ui);
        s_Panels.Add(panel);
        if (inGame)
            panel.tag = "InGameMenu";
        return panel;
    }

    static UILabel Label(string name, GameObject parent, string text = "")
    {
        UILabel label = Make(name, parent).AddComponent<UILabel>();
        label.text = text;
        return label;
    }

    static AnimationClip Clip(string name)
    {
        return new AnimationClip { name = name };
    }

    /// <summary>
    /// This helper takes the panel to open before the one to close, while ChangeButton below takes
    /// them in the reverse order.
    /// </summary>
    static void OpenButton(string name, GameObject parent, GameObject open, GameObject close, enumOpenPanel type, int memory)
    {
        NGUI_OpenPanel button = Make(name, parent).AddComponent<NGUI_OpenPanel>();
        button.OpenPanel = open;
        button.ClosePanel = close;
        button.en_OpenPanelType = type;
        button.iMemoryPanel = memory;
    }

    static void ChangeButton(string name, GameObject parent, GameObject close, GameObject open, NGUI_ChangePanel.enumChangeAddOption option)
    {
        NGUI_ChangePanel button = Make(name, parent).AddComponent<NGUI_ChangePanel>();
        button.ClosePanel = close;
        button.OpenPanel = open;
        button.en_ChangeAddOption = option;
    }

    static GameObject Selector(string name, GameObject parent, NGUI_ChangeLevel changeLevel, int direct, int selectOrBuy)
    {
        NGUI_Character_Selector button = Make(name, parent).AddComponent<NGUI_Character_Selector>();
        button.m_ChangeLevel = changeLevel;
        button.iDirect = direct;
        button.iSelectOrBuy = selectOrBuy;
        return button.gameObject;
    }
}
