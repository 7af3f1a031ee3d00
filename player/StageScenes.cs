// The scene tables "stage0".."stage3": the objects, components and inspector values the Unity scene files held.
// The course has 16 levels, 4 a stage; scene "stageN" plays its last 16 - 4N levels (StageNHandler.stages), each ending
// at a wall (stageEndWalls). The menu's root object (MenuHandler, with the tutorials, the info and earned-gold result
// panels and the loading screen) survives into these scenes; the stage reaches it through GlobalData.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class StageScenes
{
    const float GroundTop = -1.8f;          // GroundHittestHandler puts the stone back at y = -2 + its scale (0.7): just clear of the ground
    const float WallX = 100f;               // where each level's end wall waits (NextStage moves it to 0 in WallX / (54 x speed) s)
    const float CourseLength = 25000f;      // GlobalData.distance of the 16 levels (25 km on TimePanelHandler, 6.25 km a stage)

    /// <summary>
    /// Any number other than 0, 1 or 2 builds stage 3; BuildScene only passes 0 to 3.
    /// </summary>
    public static void Build(int stage)
    {
        if (stage == 0) Stage0();
        else if (stage == 1) Stage1();
        else if (stage == 2) Stage2();
        else Stage3();
    }

    static void Stage0()
    {
        // Each stage takes the shared setup from Common with its own handler and camera types,
        // then adds only its extras: rain in stages 0 and 1, glow and fog in stage 0.
        Stage0Handler h = Common<Stage0Handler, Stage0CameraHandler>(0);
        h.rainParticle = SceneKit.Add<ParticleSystem>("Stage/Rain");
        h.graphics = new[] { SceneKit.Obj("Stage/Graphics/Glow"), SceneKit.Obj("Stage/Graphics/Fog") };
    }

    static void Stage1()
    {
        Stage1Handler h = Common<Stage1Handler, Stage1CameraHandler>(1);
        h.rainParticle = SceneKit.Add<ParticleSystem>("Stage/Rain");
    }

    static void Stage2()
    {
        Common<Stage2Handler, Stage2CameraHandler>(2);
    }

    static void Stage3()
    {
        Stage3Handler h = Common<Stage3Handler, Stage3CameraHandler>(3);
        h.testObject = Prefabs.ReversCannon();          // key B
    }

    // ---- what every stage holds ----

    static H Common<H, C>(int stage) where H : StageHandler where C : StageCameraHandler
    {
        // Stage N holds 16 - 4N levels: 16, 12, 8 and 4 for stages 0 to 3.
        int levels = 16 - 4 * stage;

        GameObject cam = SceneKit.Obj("CameraBasket/Main Camera");
        cam.tag = "MainCamera";
        // Ten units in front of the scene; an orthographic size of 5 shows 10 units of height.
        cam.transform.localPosition = new Vector3(0f, 0f, -10f);
        Camera camera = SceneKit.Add<Camera>("CameraBasket/Main Camera");
        camera.orthographic = true;
        camera.orthographicSize = 5f;
        SceneKit.Add<BloomOptimized>("CameraBasket/Main Camera").enabled = false;     // on when graphics are
        C camHandler = SceneKit.Add<C>("CameraBasket/Main Camera");
        camHandler.Smoothing = 2f;
        camHandler.ZoomSpeed = 2f;

        H h = SceneKit.Add<H>("Stage");
        h.throughWallSpeedLimit = 0.7f;
        h.throughWallSpeedReduce = 0.2f;
        h.cameraBasket = SceneKit.Obj("CameraBasket").transform;
        // These three fields are filled by name through SceneKit.Set rather than by assignment.
        SceneKit.Set(h, "cameraHandler", camHandler);
        WallCrashHandler crash = SceneKit.Add<WallCrashHandler>("Stage");
        crash.wallCrack = Prefabs.WallCrack();
        crash.wallCrackHole = Prefabs.WallCrackHole();
        crash.crashs = Prefabs.Debris();
        crash.particleNum = 8;

        StageObject[] stages = new StageObject[levels];
        GameObject[] walls = new GameObject[levels];
        MenuBGMHandler[] bgms = new MenuBGMHandler[levels];
        // Level object, end wall and music share index i, so stages[i], stageEndWalls[i] and
        // bgms[i] all belong to the same local level.
        for (int i = 0; i < levels; i++)
        {
            stages[i] = Level(stage, i);
            walls[i] = Wall(i);
            bgms[i] = Bgm("Stage/BGM/Level" + i);
        }
        SceneKit.Set(h, "stages", stages);
        SceneKit.Set(h, "stageEndWalls", walls);
        h.bgms = bgms;
        h.endBGB = SceneKit.Add<AudioSource>("Stage/EndBGM");
        h.endBGB.clip = new AudioClip();

        SceneKit.Obj("Stage/Ground").transform.localPosition = new Vector3(0f, GroundTop, 0f);
        SceneKit.Add<GroundHittestHandler>("Stage/Ground");
        // A 400 by 40 box with offset -20 runs from the Ground object's y down 40 units, so its
        // top edge sits at GroundTop.
        BoxCollider2D ground = SceneKit.Add<BoxCollider2D>("Stage/Ground");
        ground.size = new Vector2(400f, 40f);
        ground.offset = new Vector2(0f, -20f);

        SceneKit.Add<GameHandler>("GameHandler").stage = h;
        StageUI();
        return h;
    }

    // ---- levels: the spawners of each level of the course ----

    sealed class SpawnRow
    {
        /// <summary>
        /// One row of the spawner table below, in its column order.
        /// </summary>
        public string name; public int from; public float distance, offset;
        public SpawnRow(string name, int from, float distance, float offset) { this.name = name; this.from = from; this.distance = distance; this.offset = offset; }
    }

    // enemy prefab, first level of the course it comes at, createDistance and distanceRandomOffset (scroll units, about
    // 60 a second at full speed; CreateScrollCharactorHandler takes off what the upgrades give: supplies, birds,
    // rockets and cranks come only once upgraded)
    static readonly SpawnRow[] spawners =
    {
        new SpawnRow("Soldier",        0,  20f,   6f),
        new SpawnRow("Bomber",         0,  90f,  30f),
        new SpawnRow("Deserter",       0, 300f, 100f),
        new SpawnRow("Supply_fire",    0, 700f, 100f),
        new SpawnRow("Supply_shield",  0, 700f, 100f),
        new SpawnRow("Supply_speed",   0, 700f, 100f),
        new SpawnRow("GoblinBird",     0, 700f, 100f),
        new SpawnRow("Shield",         4, 200f,  60f),
        new SpawnRow("Hammer",         4, 300f,  80f),
        new SpawnRow("Rocket",         8, 700f, 100f),
        new SpawnRow("Crank",          8, 700f, 100f),
        new SpawnRow("EnemyCannon",   12, 300f,  80f),
    };

    /// <summary>
    /// course = 4 * stage + i places the level in the course of 16. Stage 2, level 1 gives course
    /// 9: every row with from up to 9 gets a spawner, so all but EnemyCannon, and no ReversCannon
    /// is added.
    /// </summary>
    static StageObject Level(int stage, int i)
    {
        int course = 4 * stage + i;
        // Paths number a scene's levels from 0 whatever the stage, so Level0 of stage 3 is course
        // level 12.
        string path = "Stage/Level" + i;
        StageObject level = SceneKit.Add<StageObject>(path);
        CreateScrollObjectHandler clouds = SceneKit.Add<CreateScrollObjectHandler>(path);
        clouds.targetScrollObject = Prefabs.Picture("Cloud");
        // Clouds and bats are added to every level, whatever its place in the course.
        clouds.scrollInterval = 25f;
        clouds.scrollOffset = 0.3f;
        clouds.randonOffset = 10f;
        CreateObjectHandlerByTime bats = SceneKit.Add<CreateObjectHandlerByTime>(path);
        bats.targetObject = Prefabs.Picture("Bat");
        bats.createInterval = 300f;
        bats.randonOffset = 100f;
        foreach (SpawnRow r in spawners)
        {
            if (course < r.from) continue;
            // Each spawner sits on its own child of the level, named after the enemy, next to an
            // ObjectCreator.
            CreateScrollCharactorHandler c = SceneKit.Add<CreateScrollCharactorHandler>(path + "/" + r.name);
            c.charactor = Prefabs.Enemy(r.name);
            c.createDistance = r.distance;
            c.distanceRandomOffset = r.offset;
            SceneKit.Add<ObjectCreator>(path + "/" + r.name);
        }
        // Course levels 12 to 15 also get a ReversCannon event every 1500 scroll units, give or
        // take 300; stage 0 covers them as its levels 12 to 15, stage 3 as 0 to 3.
        if (course >= 12)
        {
            CreateEventObjectHandler e = SceneKit.Add<CreateEventObjectHandler>(path + "/ReversCannon");
            e.charactor = Prefabs.ReversCannon();
            e.createDistance = 1500f;
            e.distanceRandomOffset = 300f;
            SceneKit.Add<ObjectCreator>(path + "/ReversCannon");
        }
        return level;
    }

    static GameObject Wall(int i)
    {
        GameObject wall = SceneKit.Obj("Stage/Walls/Wall" + i);
        // Every wall starts at x = WallX with z = 1.
        wall.transform.localPosition = new Vector3(WallX, 0f, 1f);
        SceneKit.Add<SpriteRenderer>("Stage/Walls/Wall" + i);
        return wall;
    }

    static MenuBGMHandler Bgm(string path)
    {
        // Each level's music is a looping source with a 60-second clip.
        SceneKit.Add<AudioSource>(path).clip = new AudioClip { length = 60f };
        MenuBGMHandler m = SceneKit.Add<MenuBGMHandler>(path);
        m.isLoop = true;
        return m;
    }

    // ---- the stage's UI (the result panels are the menu's) ----

    static void StageUI()
    {
        StageUIHandler ui = UI<StageUIHandler>("Canvas");
        ui.topRects = new[] { Rect("Canvas/Top") };
        ui.bottomRects = new[] { Rect("Canvas/Bottom") };
        ui.eventBasket = Rect("Canvas/EventBasket");

        UI<TimePanelHandler>("Canvas/Top/TimePanel").timeText = UI<Text>("Canvas/Top/TimePanel/Distance");

        ProgressPanelHandler progress = UI<ProgressPanelHandler>("Canvas/Top/ProgressPanel");
        // Measured against the full CourseLength, not only the levels this scene holds.
        progress.totalDistance = CourseLength;
        progress.progressMask = Rect("Canvas/Top/ProgressPanel/Mask");
        progress.progressMask.sizeDelta = new Vector2(360f, 12f);
        progress.progressUI = Rect("Canvas/Top/ProgressPanel/Mask/Bar");
        progress.bestProgress = Rect("Canvas/Top/ProgressPanel/Best");

        GoldPanelHandler gold = UI<GoldPanelHandler>("Canvas/Top/GoldPanel");
        gold.text = UI<Text>("Canvas/Top/GoldPanel/Gold");
        // The gold text reads "0" when the scene opens.
        gold.text.text = "0";
        gold.icon = Rect("Canvas/Top/GoldPanel/Icon");
        gold.coinParticle = Prefabs.CoinParticle().GetComponent<CoinParticleHandler>();

        BoosterPanelHandler booster = UI<BoosterPanelHandler>("Canvas/Bottom/BoosterPanel");
        BoosterGuageHandler guage = UI<BoosterGuageHandler>("Canvas/Bottom/BoosterPanel/Guage");
        guage.rectTransform = Rect("Canvas/Bottom/BoosterPanel/Guage");
        guage.mask = Rect("Canvas/Bottom/BoosterPanel/Guage/Mask");
        guage.mask.sizeDelta = new Vector2(20f, 20f);
        guage.icon = UI<Image>("Canvas/Bottom/BoosterPanel/Guage/Icon");
        booster.boosterGuage = guage;

        BulletDurabilityPanelHandler durability = UI<BulletDurabilityPanelHandler>("Canvas/Durability");
        durability.circularMask = UI<Image>("Canvas/Durability/Mask");
        durability.circularRing = UI<Image>("Canvas/Durability/Ring");

        PausePanelHandler pause = UI<PausePanelHandler>("Canvas/PausePanel");
        pause.bg = UI<Image>("Canvas/PausePanel/BG");
        pause.pauseIcon = UI<Image>("Canvas/PausePanel/PauseIcon");
        pause.playIcon = UI<Image>("Canvas/PausePanel/PlayIcon");
        pause.homeBtn = Rect("Canvas/PausePanel/Home").gameObject;
        // The settings button is built by MenuScene.Settings, the same helper as the menu uses.
        pause.settingBtn = MenuScene.Settings("Canvas/PausePanel/Setting").gameObject;
    }

    /// <summary>
    /// Rect adds a RectTransform and UI calls it before adding T, so every UI component here sits
    /// on an object with a RectTransform.
    /// </summary>
    static RectTransform Rect(string path) { return SceneKit.Add<RectTransform>(path); }

    static T UI<T>(string path) where T : Component
    {
        Rect(path);
        return SceneKit.Add<T>(path);
    }
}
