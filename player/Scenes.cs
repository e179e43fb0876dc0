// The scenes that the Unity editor would hold, built in code: the map (Menu), Level1 to Level20 and
// Loading. Art is blank: objects have no picture, and clips are silent and named.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Registers the game's scenes with the host, by build index.</summary>
public static class Scenes
{
    /// <summary>
    /// Enemy names in kind order. Enemy uses the index 0, 1 or 2 as its kind, Common lists the kill
    /// clips in EnemySounds in the same order, and the info panel labels the enemies in this order.
    /// </summary>
    static readonly string[] Enemies = { "Robot", "Tank", "OtoBoom" };

    /// <summary>
    /// Scenes are added as Menu, then Level1 to Level20, then Loading. The map comes first, which
    /// is what Game.Start's LoadScene(0) expects, and level n sits n places after it, the same
    /// number BuildLevel passes to Common as scenesValue.
    /// </summary>
    public static void Register()
    {
        Host.AddScene("Menu", BuildMenu);
        for (int i = 1; i <= 20; i++)
        {
            // A for loop has one i shared by every iteration. A lambda that captured i directly
            // would see its final value, 21, in every level. Copying it into level gives each
            // closure its own number.
            int level = i;
            Host.AddScene("Level" + i, () => BuildLevel(level));
        }
        Host.AddScene("Loading", BuildLoading);
    }

    /// <summary>A weapon's build price: Tower1 200 and Tower2 300, as Choose_tower shows.</summary>
    public static int TowerCost(int n) => new[] { 200, 300, 250, 350, 150, 400, 450, 500, 550, 600 }[n - 1];

    /// <summary>
    /// The parent is set before the position, so x, y and z are local to the parent, or world
    /// coordinates when there is no parent. Deactivating comes last, so the object is already
    /// inactive when callers add components to it, and their Awake waits until something turns it
    /// on.
    /// </summary>
    static GameObject Make(string name, GameObject parent = null, bool active = true, float x = 0, float y = 0, float z = 0)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.transform.localPosition = new Vector3(x, y, z);
        if (!active) go.SetActive(false);
        return go;
    }

    /// <summary>
    /// Each button is its own object named after the button, which is the name Game's tap and drag
    /// commands look objects up by.
    /// </summary>
    static Button Btn(string name, GameObject parent, bool active = true) => Make(name, parent, active).AddComponent<Button>();

    static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Make(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    /// <summary>
    /// One sample on one channel at 44100 Hz, not streamed: a silent clip that carries only its
    /// name.
    /// </summary>
    static AudioClip Clip(string name) => AudioClip.Create(name, 1, 1, 44100, false);

    /// <summary>What every scene but Loading holds: GameManager, SoundManager, the ad components and the camera.</summary>
    static GameManagerBehavior Common(int scenesValue)
    {
        // The manager is returned so each caller can fill in scene-specific fields, such as
        // goldLabel, which GameManager's Gold setter and LoadAchi write to.
        GameManagerBehavior gm = Make("GameManager").AddComponent<GameManagerBehavior>();
        gm.scenesValue = scenesValue;
        gm.SoundMap = Clip("MapMusic");
        gm.SoundLevel = Clip("LevelMusic");
        SoundManager sound = Make("SoundManager").AddComponent<SoundManager>();
        sound.musicSource = Make("Music", sound.gameObject).AddComponent<AudioSource>();
        sound.efxSource = Make("Effects", sound.gameObject).AddComponent<AudioSource>();
        sound.Click = Clip("Click");
        sound.Scroll = Clip("Scroll");
        sound.PullGun = Clip("PullGun");
        sound.BuildGun = Clip("BuildGun");
        sound.UpGrade = Clip("Upgrade");
        sound.SellGun = Clip("SellGun");
        sound.VictoryClip = Clip("Victory");
        sound.EnemySounds = new[] { Clip("RobotDown"), Clip("TankDown"), Clip("OtoBoomDown") };
        Make("Banner").AddComponent<AndroidAdMobBanner>();
        Make("FullScreenAd").AddComponent<AndroidAdMobBannerInterstitial>();
        // The camera sits at z -10, on the near side of the objects at z 0 and, in a level, the
        // ground at z 1.
        Make("Main Camera", z: -10).AddComponent<Camera>();
        return gm;
    }

    /// <summary>The settings panel and its reset dialog, on the map and in a level.</summary>
    static GameObject Settings(GameObject parent, GameObject gridMap)
    {
        // The settings panel and the reset dialog are built at the scene root and start inactive.
        // The caller's parent and gridMap are only stored as references; on the map gridMap is
        // null, since the map has no grid.
        GameObject panel = Make("PanelSetting", active: false);
        MainSetting setting = panel.AddComponent<MainSetting>();
        GameObject buttons = Make("Buttons", panel);
        setting.btn_MusicOff = Btn("MusicOff", buttons);
        setting.btn_MusicOn = Btn("MusicOn", buttons);
        setting.btn_SoundOff = Btn("SoundOff", buttons);
        setting.btn_SoundOn = Btn("SoundOn", buttons);
        setting.btn_VibrateOff = Btn("VibrateOff", buttons);
        setting.btn_VibrateOn = Btn("VibrateOn", buttons);
        setting.btn_GridOff = Btn("GridOff", buttons);
        setting.btn_GridOn = Btn("GridOn", buttons);
        setting.btn_AlwayOff = Btn("AlwaysOff", buttons);
        setting.btn_AlwayOn = Btn("AlwaysOn", buttons);
        setting.btn_Back = Btn("SettingBack", buttons);
        setting.btn_Reset = Btn("Reset", buttons);
        setting.panel_Setting = panel;
        setting.panel_Button = buttons;
        setting.border_Left = Make("BorderLeft", panel);
        setting.border_Right = Make("BorderRight", panel);
        setting.GridMap = gridMap;
        setting.GameObject_parent = parent;
        // This links the two panels both ways: ResetGame's GameObject_parent points back at the
        // settings panel, and MainSetting keeps the reset panel in panel_Reset.
        GameObject reset = Make("PanelReset", active: false);
        ResetGame resetGame = reset.AddComponent<ResetGame>();
        resetGame.Panel_DialogReset = Make("Dialog", reset, y: 420);
        resetGame.Reset = Btn("ResetOk", resetGame.Panel_DialogReset);
        resetGame.Back = Btn("ResetBack", resetGame.Panel_DialogReset);
        resetGame.Panel_Reset = reset;
        resetGame.GameObject_parent = panel;
        setting.panel_Reset = reset;
        return panel;
    }

    static void BuildMenu()
    {
        // Templates go under this inactive root, so their scripts do not run where they are built.
        // On the map the root holds only the achievement row.
        GameObject prefabs = Make("Prefabs", active: false);
        // Passing 0 marks the map for GameManager, which then shows the saved money instead of
        // running a wave.
        GameManagerBehavior gm = Common(0);

        GameObject title = Make("PanelTitle", y: 350);
        StartGame startGame = title.AddComponent<StartGame>();
        startGame.btn_Start = Btn("Start", title);
        // Only Start and More carry their own AudioSource, each with a Click clip.
        startGame.btn_Start.gameObject.AddComponent<AudioSource>().clip = Clip("Click");
        startGame.btn_More = Btn("More", title);
        startGame.btn_More.gameObject.AddComponent<AudioSource>().clip = Clip("Click");
        startGame.btn_Setting = Btn("TitleSetting", title);
        startGame.panelStart = title;

        GameObject map = Make("PanelMap", active: false);
        startGame.panelMap = map;
        SelectLevel select = map.AddComponent<SelectLevel>();
        AdManager ads = map.AddComponent<AdManager>();
        select.panelMap = map;
        select.btn_Level = new Button[20];
        // The loop makes 21 panels but only 20 buttons: the continue skips the button and stars
        // for LevelPanel21. Each StarLevel gets a zero-based level, so LevelPanel1's stars use
        // level 0.
        select.panel_Level = new GameObject[21];
        for (int i = 1; i <= 21; i++)
        {
            GameObject levelPanel = Make("LevelPanel" + i, map, false);
            select.panel_Level[i - 1] = levelPanel;
            if (i > 20) continue;
            select.btn_Level[i - 1] = Btn("Level" + i, levelPanel);
            StarLevel star = Make("StarLevel", levelPanel).AddComponent<StarLevel>();
            star.level = i - 1;
            star.obj1 = Make("Star1", star.gameObject, false);
            star.obj2 = Make("Star2", star.gameObject, false);
            star.obj3 = Make("Star3", star.gameObject, false);
        }
        select.text_TotalStar = Label("TotalStar", map);
        // One label serves both the manager and AdManager, so both write to the same gold display.
        gm.goldLabel = ads.Gold = Label("Gold", map);
        select.btn_Setting = Btn("Setting", map);
        select.btn_Infor = Btn("Info", map);
        select.btn_Achievement = Btn("Achievement", map);
        select.btn_Exit = Btn("Exit", map);
        // SelectLevel and AdManager share the FreeGold button, just as they share the gold label.
        select.btn_FreeGOLD = ads.FreeGold = Btn("FreeGold", map);
        Button leaderboard = Btn("Leaderboard", map);
        GPPS gpps = leaderboard.gameObject.AddComponent<GPPS>();
        leaderboard.onClick.AddListener(gpps.Show_LeaderBoard_SignIn);
        GameObject difficulty = Make("PanelDifficulty", map);
        select.panelStart = difficulty;
        select.btn_Easy = Btn("Easy", difficulty);
        select.btn_Medium = Btn("Medium", difficulty);
        select.btn_Hard = Btn("Hard", difficulty);

        GameObject pick = Make("PanelPickGun", active: false);
        select.panel_PickGun = pick;
        PickGun pickGun = pick.AddComponent<PickGun>();
        pickGun.panel_PickGun = pick;
        pickGun.GameObject_parent = map;
        pickGun.panel_Scroll = Make("Scroll", pick);
        pickGun.panel_Button = Make("Buttons", pick);
        // Only Gun1 starts active. Gun i's buy button sits at index i - 2, covering guns 2 to 10.
        // Its price label shows i * 100, so Buy2 reads 200$ and Buy3 300$, a figure set apart from
        // TowerCost.
        pickGun.gun_Main = new Button[10];
        pickGun.btn_Buy = new Button[9];
        pickGun.gun_War = new GameObject[14];
        pickGun.growLight = new GameObject[10];
        // gun_Number holds five ints, left at 0 here.
        pickGun.gun_Number = new int[5];
        for (int i = 1; i <= 10; i++)
        {
            pickGun.gun_Main[i - 1] = Btn("Gun" + i, pickGun.panel_Scroll, i == 1);
            if (i > 1)
            {
                pickGun.btn_Buy[i - 2] = Btn("Buy" + i, pickGun.panel_Scroll);
                Label("Price", pickGun.btn_Buy[i - 2].gameObject, i * 100 + "$");
            }
        }
        // Chosen i carries ChooseGun with valueGun i - 1, the zero-based gun number, and a Button
        // on the same object. Its glow is made in the scroll panel, not on the chosen object.
        for (int i = 1; i <= 10; i++)
        {
            GameObject chosen = Make("Chosen" + i, pickGun.panel_Button, false);
            ChooseGun choose = chosen.AddComponent<ChooseGun>();
            choose.Gun = chosen.AddComponent<Button>();
            choose.panel_Gun = chosen;
            choose.valueGun = i - 1;
            pickGun.gun_War[i - 1] = chosen;
            pickGun.growLight[i - 1] = Make("Glow" + i, pickGun.panel_Scroll, false);
        }
        // gun_War has 14 slots: the ten Chosen objects fill 0 to 9, and Empty1 to Empty4 fill 10
        // to 13.
        for (int i = 1; i <= 4; i++) pickGun.gun_War[9 + i] = Make("Empty" + i, pickGun.panel_Button, false);
        pickGun.money = Label("Money", pickGun.panel_Button);
        pickGun.btn_Back = Btn("PickBack", pickGun.panel_Button);
        pickGun.btn_Play = Btn("Play", pickGun.panel_Button);
        pickGun.PickGoldSound = Clip("PickGold");
        pickGun.DontClick_sound = Clip("DontClick");

        GameObject warning = Make("PanelWarning", active: false);
        Warning warn = warning.AddComponent<Warning>();
        warn.Panel_DialogWarning = Make("Dialog", warning, y: 420);
        warn.Reset = Btn("WarningOk", warn.Panel_DialogWarning);
        warn.Back = Btn("WarningBack", warn.Panel_DialogWarning);
        warn.Panel_Warning = warning;
        // Warning's parent is the pick-gun panel, not the map.
        warn.GameObject_parent = pick;
        pickGun.panel_Warning = warning;

        GameObject info = Make("PanelInfo", active: false);
        select.panel_Infor = info;
        Infor infor = info.AddComponent<Infor>();
        infor.panel_infor = info;
        infor.GameObject_parent = map;
        infor.panel_Button = Make("Buttons", info);
        infor.panel_Scroll = Make("Scroll", info);
        infor.btn_EnemyOff = Btn("EnemyTab", infor.panel_Button);
        infor.btn_TowerOff = Btn("TowerTab", infor.panel_Button);
        // Of the four tabs only TowerTabOn starts inactive, and PanelTower does too, so the info
        // panel opens on the enemy list.
        infor.btn_EnemyOn = Btn("EnemyTabOn", infor.panel_Button);
        infor.btn_TowerOn = Btn("TowerTabOn", infor.panel_Button, false);
        infor.panel_Enemy = Make("PanelEnemy", infor.panel_Scroll);
        foreach (string enemy in Enemies) Label(enemy, infor.panel_Enemy, enemy);
        infor.panel_Tower = Make("PanelTower", infor.panel_Scroll, false);
        // Tower i's label shows TowerCost(i): Tower1 200$, Tower3 250$, Tower10 600$.
        for (int i = 1; i <= 10; i++) Label("Tower" + i, infor.panel_Tower, TowerCost(i) + "$");
        infor.btn_Back = Btn("InfoBack", info);

        GameObject achievements = Make("PanelAchievements", active: false);
        select.panel_Achievement = achievements;
        Achievements achi = achievements.AddComponent<Achievements>();
        achi.panel_Achievements = achievements;
        achi.panel_Scroll = Make("Scroll", achievements);
        achi.panel_AchiScroll = Make("List", achi.panel_Scroll);
        achi.btn_Back = Btn("AchiBack", achievements);
        achi.GameObject_parent = map;
        achi.AchievementItem = AchievementItem(prefabs);
        // Each entry holds two text parts, a saved key, the count needed and the money paid; the
        // first needs 10 on KillRobot and pays 300.
        achi.achi = new[]
        {
            Achi("Kill", "robots", "KillRobot", 10, 300),
            Achi("Kill", "tanks", "KillTank", 5, 300),
            Achi("Kill", "enemies", "KillTotalEnemy", 50, 500),
            Achi("Win", "levels on easy", "WinEasy", 1, 100),
            Achi("Win", "levels on medium", "WinMedium", 1, 200),
            Achi("Win", "levels on hard", "WinHard", 1, 300),
            Achi("Win", "times", "VictoryTimes", 5, 500),
            Achi("Finish", "levels", "TotalLevelDone", 5, 500),
            Achi("Collect", "stars", "StarLeaderBoard", 10, 500),
        };

        select.panel_Setting = Settings(map, null);

        GameObject quit = Make("PanelQuit", active: false);
        select.Panel_Exit = quit;
        Quitgame quitGame = quit.AddComponent<Quitgame>();
        quitGame.Panel_DialogQuit = Make("Dialog", quit, y: 420);
        quitGame.Quit = Btn("Quit", quitGame.Panel_DialogQuit);
        quitGame.Back = Btn("QuitBack", quitGame.Panel_DialogQuit);
        quitGame.Panel_Quit = quit;
        quitGame.GameObject_parent = map;

        // Cloud i starts at x -600 at height 200 * i, that is 200 and 400, with its end point at x
        // 600 at the same height and speed 1.
        for (int i = 1; i <= 2; i++)
        {
            cloudMove cloud = Make("Cloud" + i, x: -600, y: 200 * i).AddComponent<cloudMove>();
            cloud.StartPoint = new Vector2(-600, 200 * i);
            cloud.EndPoint = new Vector2(600, 200 * i);
            cloud.speed = 1;
        }
    }

    static Achievement Achi(string infor1, string infor2, string key, int total, int money)
        => new Achievement { infor1 = infor1, infor2 = infor2, key = key, totalProgress = total, money = money };

    static GameObject AchievementItem(GameObject prefabs)
    {
        // Built once under the inactive Prefabs root as the row template that Achievements
        // receives in AchievementItem.
        GameObject item = Make("AchievementItem", prefabs);
        AchiementItem row = item.AddComponent<AchiementItem>();
        row.text_Name = Label("Title", item);
        row.text_infor = Label("Info", item);
        row.text_Money = Label("Reward", item);
        row.btn_Money = Btn("Claim", item);
        row.DoneAchi = Make("Done", item);
        row.Icon = Make("Icon", item);
        row.PickGold = Clip("PickGold");
        return item;
    }

    /// <summary>
    /// Loading does not call Common, so it has no GameManager, SoundManager, ad components or
    /// camera.
    /// </summary>
    static void BuildLoading()
    {
        Make("Loading").AddComponent<Loading>();
        Make("SimpleAds").AddComponent<SimpleAds>();
    }

    static void BuildLevel(int level)
    {
        GameObject prefabs = Make("Prefabs", active: false);
        // level is never 0, so GameManager treats this scene as a level and runs the wave.
        GameManagerBehavior gm = Common(level);
        // Six waypoints give five straight legs of 6, 3, 6, 3 and 6 units, 24 in all. Enemies
        // spawn at the first waypoint and cost a life at the last. MoveEnemy covers speed units a
        // second, so a Robot at 1.5 walks the path in 16 seconds, a Tank in 24 and an OtoBoom in
        // 12.
        Vector2[] path = { new Vector2(-9, 0), new Vector2(-3, 0), new Vector2(-3, 3), new Vector2(3, 3), new Vector2(3, 0), new Vector2(9, 0) };
        gm.waypoints = new GameObject[path.Length];
        for (int i = 0; i < path.Length; i++) gm.waypoints[i] = Make("Waypoint" + i, x: path[i].x, y: path[i].y);

        // GridMap starts inactive, and GameManager turns it on only when the saved Grid value is
        // 2. The same object also goes to every drag handler and to the settings panel.
        GameObject gridMap = Make("GridMap", active: false);
        // The ground sits at z 1, behind the path, with a 30 by 20 collider that covers the whole
        // 18 by 3 extent of the path.
        GameObject ground = Make("Ground", z: 1);
        ground.AddComponent<BoxCollider2D>().size = new Vector2(30, 20);
        ground.AddComponent<DelPrefab>();

        // One inactive control panel is shared; its four buttons are handed to every build spot
        // below.
        GameObject controlPanel = Make("ControlPanel", active: false);
        Control control = Make("Control").AddComponent<Control>();
        Control_PlayGame play = control.gameObject.AddComponent<Control_PlayGame>();
        control.panel_control = controlPanel;
        control.btn_Uplevel = Btn("Upgrade", controlPanel);
        control.btn_Uplevel.gameObject.AddComponent<UpLevelPointerDown>();
        Label("Cost", control.btn_Uplevel.gameObject);
        control.btn_Sell = Btn("Sell", controlPanel);
        control.btn_Sell.gameObject.AddComponent<SellPointerDown>();
        Label("Value", control.btn_Sell.gameObject);
        control.btn_DoneUp = Btn("DoneUp", controlPanel);
        control.btn_DoneSell = Btn("DoneSell", controlPanel);

        // The range marker and the hit and boom effects are made first because Enemy, Tower and
        // PlaceTower take them as arguments.
        GameObject range = Make("Range marker", prefabs);
        GameObject hit = Effect("Hit effect", prefabs);
        GameObject boom = Effect("Boom effect", prefabs);
        GameObject[] enemyPrefabs = new GameObject[3];
        for (int i = 0; i < 3; i++) enemyPrefabs[i] = Enemy(prefabs, i, boom);
        control.prefab_Tower = new GameObject[10];
        for (int i = 1; i <= 10; i++) control.prefab_Tower[i - 1] = Tower(prefabs, i, hit);

        Vector2[] spots = { new Vector2(-6, 1.5f), new Vector2(-6, -1.5f), new Vector2(-1.5f, 1.5f), new Vector2(1.5f, 1.5f), new Vector2(6, 1.5f), new Vector2(6, -1.5f) };
        control.tower = new GameObject[6];
        control.towerUI = new GameObject[6];
        control.tower_gun = new GameObject[6];
        // Each spot gets a collider and a PlaceTower whose index matches its slot in
        // control.tower. tower_gun is left with six empty entries.
        for (int i = 0; i < 6; i++)
        {
            GameObject spot = Make("Spot" + (i + 1), x: spots[i].x, y: spots[i].y);
            spot.AddComponent<BoxCollider2D>();
            PlaceTower place = spot.AddComponent<PlaceTower>();
            place.index = i;
            place.btn_Uplevel = control.btn_Uplevel;
            place.btn_Sell = control.btn_Sell;
            place.btn_DoneUp = control.btn_DoneUp;
            place.btn_DoneSell = control.btn_DoneSell;
            place.panel_control = controlPanel;
            place.prefab_ChooseGun = range;
            control.tower[i] = spot;
        }
        for (int i = 0; i < 6; i++)
        {
            // Each Slot stands at the same position as its spot, and its value matches the spot's
            // index.
            Slot slot = Make("Slot" + (i + 1), x: spots[i].x, y: spots[i].y).AddComponent<Slot>();
            slot.value = i;
            control.towerUI[i] = slot.gameObject;
        }
        // The level's gold label sits at the scene root; the manager fills it when Start sets Gold
        // to startGold.
        gm.goldLabel = Label("Gold", null);

        GameObject gunBar = Make("GunBar", y: -6);
        play.Gun_play = new GameObject[10];
        for (int i = 1; i <= 10; i++)
        {
            // PlayGun i sits at x -11 + 2i, from -9 to 9 in steps of 2, and all start inactive.
            // Each one drags the template DragItem builds, and its UpdateGun holds TowerCost(i).
            GameObject gun = Make("PlayGun" + i, gunBar, false, -11 + 2 * i);
            DragHandeler drag = gun.AddComponent<DragHandeler>();
            drag.prefabItem = DragItem(prefabs, i);
            drag.panel_Gun = gunBar;
            drag.GridMap = gridMap;
            UpdateGun update = gun.AddComponent<UpdateGun>();
            update.tower = Make("On", gun);
            update.valueGun = TowerCost(i);
            play.Gun_play[i - 1] = gun;
        }
        // The speed and pause buttons come in pairs: X2 and Pause start active, X1 and Play start
        // inactive.
        play.btn_x2 = Btn("X2", null);
        play.btn_x1 = Btn("X1", null, false);
        play.btn_pause = Btn("Pause", null);
        play.btn_play = Btn("Play", null, false);
        play.btn_Setting = Btn("GameSetting", null);
        Choose_tower choose = Make("ChooseTower").AddComponent<Choose_tower>();
        choose.tower1 = Make("Tower1On", choose.gameObject);
        choose.tower1_off = Make("Tower1Off", choose.gameObject);
        choose.tower2 = Make("Tower2On", choose.gameObject);
        choose.tower2_off = Make("Tower2Off", choose.gameObject);

        GameObject menu = Make("PanelMenu", active: false);
        // The listener captures menu and only turns the in-game menu on.
        Btn("Menu", null).onClick.AddListener(() => menu.SetActive(true));
        Menu_Ingame menuIngame = menu.AddComponent<Menu_Ingame>();
        menuIngame.panel_menu = menu;
        menuIngame.panel_Dialog = Make("Dialog", menu, y: -420);
        menuIngame.btn_Resume = Btn("Resume", menuIngame.panel_Dialog);
        menuIngame.btn_Setting = Btn("MenuSetting", menuIngame.panel_Dialog);
        menuIngame.btn_Replay = Btn("Replay", menuIngame.panel_Dialog);
        menuIngame.btn_Exit = Btn("ExitGame", menuIngame.panel_Dialog);
        // One settings panel is shared by the play controls and the in-game menu; its parent is
        // the Control object.
        play.panel_Setting = menuIngame.panel_Setting = Settings(control.gameObject, gridMap);

        GameObject victoryPanel = Make("PanelVictory", active: false);
        Victory victory = victoryPanel.AddComponent<Victory>();
        victory.panel_Victory = victoryPanel;
        victory.panel_Image = Make("Image", victoryPanel);
        victory.WinAnimator = Make("Win", victoryPanel).AddComponent<Animator>();
        victory.FIREANIMATOR = Make("FireLeft", victoryPanel).AddComponent<Animator>();
        victory.FIREANIMATORRIGHT = Make("FireRight", victoryPanel).AddComponent<Animator>();
        victory.money = Label("VictoryMoney", victoryPanel);
        victory.score = Label("VictoryScore", victoryPanel);
        victory.btn_Finish = Btn("Finish", victoryPanel);
        // PanelDefeat is its own root object, not a child of the victory panel, and the manager
        // gets the same object below.
        victory.panel_Defeat = Make("PanelDefeat", active: false);

        gm.panel_Victory = victoryPanel;
        // panel_Defeat must be assigned before Health is set, because the Health setter opens
        // panel_Defeat once lives drop to 0 or below. With 5 lives the setter does not reach it
        // here.
        gm.panel_Defeat = victory.panel_Defeat;
        gm.GridMap = gridMap;
        gm.startGold = 600;
        gm.Health = 5;
        // A new enemy comes once more than 2 seconds have passed since the previous one, counting
        // from the manager's Start.
        gm.spawnInterval = 2;
        // Level n sends n + 2 enemies, the three kinds in turn.
        List<GameObject> wave = new List<GameObject>();
        // For example, level 4 makes 6 entries: Robot, Tank, OtoBoom, Robot, Tank, OtoBoom, each
        // pointing at one of the three shared templates.
        for (int i = 0; i < level + 2; i++) wave.Add(enemyPrefabs[i % 3]);
        gm.enemies = wave.ToArray();
    }

    static GameObject Effect(string name, GameObject prefabs)
    {
        // Effect templates sit under Prefabs like the others.
        GameObject effect = Make(name, prefabs);
        effect.AddComponent<ParticleSystem>().duration = 0.5f;
        effect.AddComponent<DesTroyParticle>();
        return effect;
    }

    /// <summary>Robot, Tank and OtoBoom: speed, health, gold, score and kill sound.</summary>
    static GameObject Enemy(GameObject prefabs, int kind, GameObject boom)
    {
        // Parallel arrays indexed by kind: Robot has speed 1.5, health 100, gold 50 and score 100;
        // Tank has 1, 200, 80 and 200; OtoBoom has 2, 80, 60 and 150.
        float[] speed = { 1.5f, 1f, 2f };
        float[] health = { 100, 200, 80 };
        int[] gold = { 50, 80, 60 };
        int[] score = { 100, 200, 150 };
        GameObject enemy = Make(Enemies[kind], prefabs);
        // GameManager counts objects with this tag to decide that no enemy is left.
        enemy.tag = "Enemy";
        MoveEnemy move = enemy.AddComponent<MoveEnemy>();
        // MoveEnemy restores speedDefault on every enable, so a pooled enemy comes back without
        // any slow.
        move.speed = move.speedDefault = speed[kind];
        move.value = gold[kind];
        move.scoreBonus = score[kind];
        // Because indexSound equals kind, it picks the matching kill clip from Common's
        // EnemySounds.
        move.indexSound = kind;
        enemy.AddComponent<CircleCollider2D>().radius = 0.3f;
        enemy.AddComponent<EnemyDestructionDelegate>();
        // Only OtoBoom gets the component that holds the boom effect.
        if (kind == 2) enemy.AddComponent<OnDesTroyOtoBoom>().Boom = boom;
        GameObject bar = Make("HealthBar", enemy, y: 0.5f);
        HealthBar healthBar = bar.AddComponent<HealthBar>();
        // Both values are set, and HealthBar.OnEnable copies maxHealth into currentHealth again on
        // each enable.
        healthBar.maxHealth = healthBar.currentHealth = health[kind];
        // HealthBar.Update looks up this Renderer every frame to show or hide the bar.
        bar.AddComponent<Renderer>();
        return enemy;
    }

    /// <summary>
    /// Tower n: three levels, each with its visualization. Between them every attack script: 1 and 7
    /// bullets, 2 and 8 splash shells, 6 mortar shells, 3 and 9 an aura, 4 and 10 an aura that slows, 5
    /// a slow.
    /// </summary>
    static GameObject Tower(GameObject prefabs, int n, GameObject hit)
    {
        GameObject tower = Make("Tower" + n, prefabs);
        TowerData data = tower.AddComponent<TowerData>();
        // The trigger copies data.radius when the tower is built, so the two start equal at 2.5.
        data.radius = 2.5f;
        CircleCollider2D rangeTrigger = tower.AddComponent<CircleCollider2D>();
        rangeTrigger.isTrigger = true;
        rangeTrigger.radius = data.radius;
        // kind maps towers 7 to 10 onto 1 to 4 (7→1, 8→2, 9→3, 10→4), while 5 and 6 keep their own
        // number. The shooting branch then takes kinds 1 and 2, plus tower 6.
        int kind = n > 6 ? n - 6 : n;
        GameObject bullet = null;
        if (kind == 1 || kind == 2 || n == 6)
        {
            tower.AddComponent<ShootEnemies>();
            // The name is picked by kind - 1, and only entries 0, 1 and 5 are reached, giving
            // Bullet1, Shell2, Mortar6, Bullet7 and Shell8.
            bullet = Make(new[] { "Bullet", "Shell", "", "", "", "Mortar" }[kind - 1] + n, prefabs);
            if (kind == 1)
            {
                BulletBehavior b = bullet.AddComponent<BulletBehavior>();
                // n / 7 is integer division: 0 for tower 1 and 1 for tower 7, giving damage 30 and
                // 40.
                b.damage = 30 + 10 * (n / 7);
                b.Prefab_BulletDestroy = hit;
            }
            else if (kind == 2)
            {
                BulletArea b = bullet.AddComponent<BulletArea>();
                b.damage = 40;
                b.speed = 8;
                CircleCollider2D splash = bullet.AddComponent<CircleCollider2D>();
                splash.isTrigger = true;
                splash.radius = 1;
            }
            else
            {
                // Only tower 6 reaches this branch.
                cannon c = bullet.AddComponent<cannon>();
                c.damage = 50;
                c.range = 1.5f;
                bullet.AddComponent<Renderer>();
            }
        }
        else
        {
            // Aura and slow towers have no shell, so bullet stays null in all their levels.
            Make("Effect", tower).AddComponent<ParticleSystem>();
            if (kind == 3) tower.AddComponent<AroundShotEnemies>().damage = 20;
            else if (kind == 4) tower.AddComponent<AroundNSlowEnemies>().damage = 15;
            else tower.AddComponent<SlowEnemies>();
        }
        int cost = TowerCost(n);
        data.levels = new List<TowerLevel>();
        // Only Level1's visualization starts active. For Tower1 the levels cost 200, 300 and 400
        // and sell for 100, 250 and 450; at level 3 the formula gives (600 + 300) / 2. fireRate
        // runs 1, 0.8, 0.6 and SlowSpeed 0.5, 0.65, 0.8. All three levels share one bullet
        // template.
        for (int i = 0; i < 3; i++)
        {
            GameObject visualization = Make("Level" + (i + 1), tower, i == 0);
            visualization.AddComponent<Animator>();
            data.levels.Add(new TowerLevel
            {
                cost = cost + 100 * i,
                // Half of what the tower has cost so far.
                sell = (cost * (i + 1) + 100 * i * (i + 1) / 2) / 2,
                visualization = visualization,
                bullet = bullet,
                fireRate = 1f - 0.2f * i,
                // Below the Tank's speed of 1 at every level, so a slowed enemy still walks.
                SlowSpeed = 0.5f + 0.15f * i,
                levelCurrent = i + 1,
            });
        }
        return tower;
    }

    static GameObject DragItem(GameObject prefabs, int n)
    {
        GameObject item = Make("Drag" + n, prefabs);
        ValueTower value = item.AddComponent<ValueTower>();
        // valueTower is zero-based, the same numbering as ChooseGun's valueGun. The Green and Red
        // children start hidden.
        value.valueTower = n - 1;
        value.sideBlue = Make("Green", item, false);
        value.sideRed = Make("Red", item, false);
        return item;
    }
}
