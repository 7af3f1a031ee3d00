// Scene "menu": the objects, components and inspector values of the first scene (stage map, menu UI, intro,
// loading screen, camera). The whole menu UI hangs under "Canvas", which holds MenuHandler: MenuHandler.Awake
// keeps it across scene loads and destroys the copy that a later load of "menu" builds.
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using static SceneKit;

public static class MenuScene
{
    /// <summary>
    /// Four titles, read by index in StageTitles, whose titles array and loop are also sized 4; a
    /// shorter array would throw IndexOutOfRangeException there.
    /// </summary>
    static readonly string[] stageNames = { "STAGE 1", "STAGE 2", "STAGE 3", "STAGE 4" };
    /// <summary>
    /// One count per tutorial, in tutorial order: Tutorials gives tutorial i tutorialTextCounts[i]
    /// Text labels, so tutorial 1 gets four (Text0..Text3) and tutorial 5 gets one. The 16 entries
    /// must match the 16 tutorials built there.
    /// </summary>
    static readonly int[] tutorialTextCounts = { 2, 4, 3, 2, 3, 1, 1, 3, 2, 3, 3, 3, 1, 2, 2, 3 };
    /// <summary>
    /// Labels of the three start items, indexed by the item's slot in StartItems.
    /// </summary>
    static readonly string[] startItemNames = { "fire potion", "shield potion", "speed potion" };
    /// <summary>
    /// RandomBox sizes box.items by this array, so each name here becomes one Item label under the
    /// basket.
    /// </summary>
    static readonly string[] boxItemNames = { "fire potion", "shield potion", "speed potion", "2000 gold" };
    /// <summary>
    /// The length sets how many Info rows the info panel gets (five here), and each row takes its
    /// title from the matching entry.
    /// </summary>
    static readonly string[] infoTitles = { "best distance", "best progress", "best gold", "best smashed", "best speed" };
    /// <summary>
    /// One store card per name; StoreMenu derives each card's price from its position in this list.
    /// </summary>
    static readonly string[] storeCards = { "Catapult", "Stone", "Boots", "Bomb", "Shield" };

    /// <summary>
    /// Builds in a fixed order: the Canvas object first, since every UI path below starts with
    /// "Canvas/", then the panels under it, then the world objects (camera, stage map, loading
    /// screen) that sit outside it.
    /// </summary>
    public static void Build()
    {
        Canvas("Canvas");
        MenuHandler menu = Add<MenuHandler>("Canvas");
        // The menu's drag speed factor is 1, twice the store's 0.5 set in StoreMenu.
        menu.dragSpeedOffset = 1;
        // The two music sources go through Bgm, which sets their clip's length before adding
        // MenuBGMHandler; the other sounds are plain AudioSources with a blank clip from Sound.
        menu.menuBGM0 = Bgm("Canvas/Sounds/MenuBGM0");
        menu.menuBGM1 = Bgm("Canvas/Sounds/MenuBGM1");
        menu.menuBGMEnd = Sound("Canvas/Sounds/MenuBGMEnd");
        menu.startBtnSound = Sound("Canvas/Sounds/Start");
        menu.backBtnSound = Sound("Canvas/Sounds/Back");
        menu.purchaseSound = Sound("Canvas/Sounds/Purchase");
        menu.unableSound = Sound("Canvas/Sounds/Unable");
        // The dimming image is a MenuHandler field; ModBG is only created here, and Intro picks it
        // up later by the same path.
        menu.deemdBG = Add<Image>("Canvas/DeemdBG");
        Obj("Canvas/ModBG");
        StageTitles();
        UIPanel();
        // The stage-clear popup gets an empty stage number label next to its fixed "clear!" text.
        Add<StageClearHandler>("Canvas/StageClear");
        Label("Canvas/StageClear/stageNumTxt", "");
        Label("Canvas/StageClear/clearTxt", "clear!");
        GameOutPopup();
        StoreMenu("Canvas/Store");
        Settings("Canvas/SettingPanel");
        Add<SocialIconHandler>("Canvas/SocialIcon");
        StarPanel();
        Achievements();
        Tutorials();
        Add<MainHandler>("Canvas/Main");
        Intro();

        // These three build objects with no Canvas path; MainCamera and StageMap are public so
        // they can be called from outside this class as well.
        MainCamera();
        StageMap();
        LoadingScreen();
    }

    static void StageTitles()
    {
        // Each handler below gets its own transform through an explicit cast to RectTransform,
        // which throws InvalidCastException if that transform is a plain Transform.
        StageTitlePanelHandler panel = Add<StageTitlePanelHandler>("Canvas/StageTitlePanel");
        panel.rectTransform = (RectTransform)panel.transform;
        panel.titles = new StageTitleHandler[4];
        for (int i = 0; i < 4; i++)
        {
            // Each title lives under Title0..Title3; its texts, background and icons hang off
            // Container, while buttons, loading parts and touch area sit directly under the title.
            string p = "Canvas/StageTitlePanel/Title" + i;
            StageTitleHandler t = panel.titles[i] = Add<StageTitleHandler>(p);
            t.rectTransform = (RectTransform)t.transform;
            t.container = Rect(p + "/Container");
            t.bgRect = Rect(p + "/Container/BG");
            t.bg = Add<Image>(p + "/Container/BG");
            t.bgLeft = Add<Image>(p + "/Container/BGLeft");
            t.title = Label(p + "/Container/Title", stageNames[i]);
            t.stageNum = Label(p + "/Container/StageNum", "");
            // The Icons holder gets its own handler, but its Complete, Playing and Lock images are
            // handed to the title, not to that handler.
            t.icons = Add<IconsHandler>(p + "/Container/Icons");
            t.icons.rectTransform = (RectTransform)t.icons.transform;
            t.completeIcon = Add<Image>(p + "/Container/Icons/Complete");
            t.playingIcon = Add<Image>(p + "/Container/Icons/Playing");
            t.lockIcon = Add<Image>(p + "/Container/Icons/Lock");
            // Colors turns each hex value into a Color32, so 0x5FA2A4 becomes (95, 162, 164, 255);
            // every title gets the same four background and four title colors, as fresh arrays.
            t.bgColors = Colors(0x5FA2A4, 0x4F8C9E, 0x7A6FA0, 0xA0606F);
            t.titleColors = Colors(0xFFFFFF, 0xF0F0E0, 0xE0E0FF, 0xFFE0E0);
            string bar = "Canvas/ProgressBar" + i;   // fixed on the screen, not moving with the titles
            // The bar keeps its Bar rect and a Percent label that starts at "0%".
            t.progressBar = Add<ProgressBarHandler>(bar);
            t.progressBar.rectTransform = (RectTransform)t.progressBar.transform;
            t.progressBar.progressBar = Rect(bar + "/Bar");
            t.progressBar.txt = Label(bar + "/Percent", "0%");
            // Back and play buttons each get an Image on their own object as touchArea, so one
            // GameObject holds both the handler and the Image.
            t.backButton = Add<BackButtonHandler>(p + "/BackButton");
            t.backButton.rectTransform = (RectTransform)t.backButton.transform;
            t.backButton.touchArea = Add<Image>(p + "/BackButton");
            t.playButton = Add<PlayButtonHandler>(p + "/PlayButton");
            t.playButton.rectTransform = (RectTransform)t.playButton.transform;
            t.playButton.touchArea = Add<Image>(p + "/PlayButton");
            // The play button carries a gold panel with an empty amount text and an icon, next to
            // an arrow image.
            t.playButton.goldPanel = Rect(p + "/PlayButton/GoldPanel");
            t.playButton.goldText = Label(p + "/PlayButton/GoldPanel/Gold", "");
            t.playButton.goldIcon = Add<Image>(p + "/PlayButton/GoldPanel/Icon");
            t.playButton.Arrow = Add<Image>(p + "/PlayButton/Arrow");
            t.loadingRect = Rect(p + "/Loading");
            t.loadingTxt = Label(p + "/LoadingText", "loading").rectTransform;
            t.loadingTxt.localPosition = new Vector3(-600, 0, 0);            // behind the screen's edge until it slides out
            t.touchArea = Obj(p + "/TouchArea");
            // Start gold grows by 1000 per stage index: 0, 1000, 2000 and 3000 for Title0..Title3.
            t.startGold = i * 1000;
        }
    }

    static void UIPanel()
    {
        UIPanelHandler ui = Add<UIPanelHandler>("Canvas/UIPanel");
        ui.rectTransform = (RectTransform)ui.transform;
        // The panel's button sound and the list of images it may recolor, which holds only BG.
        ui.normalBtnSound = Sound("Canvas/UIPanel/ButtonSound");
        ui.willChangeColors = new[] { Add<Image>("Canvas/UIPanel/BG") };

        InfoPanelHandler info = Add<InfoPanelHandler>("Canvas/UIPanel/InfoPanel");
        info.rectTransform = (RectTransform)info.transform;
        info.infoRects = Rect("Canvas/UIPanel/InfoPanel/Infos");
        for (int i = 0; i < infoTitles.Length; i++)
        {
            string p = "Canvas/UIPanel/InfoPanel/Infos/Info" + i;
            InfoHandler h = Add<InfoHandler>(p);
            h.rectTransform = (RectTransform)h.transform;
            h.icon = Add<Image>(p + "/Icon");
            h.titleTxt = Label(p + "/Title", infoTitles[i]);
            // Only the first row, "best distance", starts with the number "0"; the other four
            // start with "-".
            h.number = Label(p + "/Number", i == 0 ? "0" : "-");
            h.unit = Label(p + "/Unit", "");
            // Each row also has a Result rect whose text starts as "-".
            h.resultRect = Rect(p + "/Result");
            h.resultTxt = Label(p + "/Result/Text", "-");
        }
        // The three start-item slots are built inside the info panel.
        StartItems("Canvas/UIPanel/InfoPanel/StartItems");

        ScorePanelHandler score = Add<ScorePanelHandler>("Canvas/UIPanel/ScorePanel");
        score.rectTransform = (RectTransform)score.transform;
        score.worldScrollRect = Add<ScrollRect>("Canvas/UIPanel/ScorePanel/World");
        score.friendsScrollRect = Add<ScrollRect>("Canvas/UIPanel/ScorePanel/Friends");
        // The player's own rows are built before the lists, because Scores stores the row it is
        // given as that list's myScore.
        score.worldMe = ScoreRow("Canvas/UIPanel/ScorePanel/WorldMe");
        score.friendsMe = ScoreRow("Canvas/UIPanel/ScorePanel/FriendsMe");
        // The world and friends lists each get ten rows under their own Content object.
        score.worldScores = Scores("Canvas/UIPanel/ScorePanel/World/Content", score.worldMe);
        score.friendsScore = Scores("Canvas/UIPanel/ScorePanel/Friends/Content", score.friendsMe);

        UpgradePanelHandler upgrade = Add<UpgradePanelHandler>("Canvas/UIPanel/UpgradePanel");
        upgrade.rectTransform = (RectTransform)upgrade.transform;
        string u = "Canvas/UIPanel/UpgradePanel/UpgradeItems";
        // Chained assignment: one UpgradeItemsHandler is both upgrade.upgradeRect and items;
        // below, one ItemsContentHandler is referenced from items.items and ui.itemsContent.
        UpgradeItemsHandler items = upgrade.upgradeRect = Add<UpgradeItemsHandler>(u);
        items.scrollRect = Add<ScrollRect>(u + "/Scroll");
        items.scrollBar = Add<Scrollbar>(u + "/Scrollbar");
        items.upgradeSound = Sound(u + "/UpgradeSound");
        items.tapSound = Sound(u + "/TapSound");
        items.unableSound = Sound(u + "/UnableSound");
        ItemsContentHandler content = items.items = ui.itemsContent = Add<ItemsContentHandler>(u + "/Scroll/Content");
        content.rectTransform = (RectTransform)content.transform;
        // Eighteen upgrade items, Item0..Item17; the array is sized before the loop fills it.
        content.items = new UpgradeItemHandler[18];
        for (int i = 0; i < 18; i++)
        {
            string p = u + "/Scroll/Content/Item" + i;
            UpgradeItemHandler it = content.items[i] = Add<UpgradeItemHandler>(p);
            it.rectTransform = (RectTransform)it.transform;
            it.bg = Add<Image>(p + "/BG");
            it.iconImage = Add<Image>(p + "/Icon");
            it.notByableIcon = Add<Image>(p + "/NotBuyable");
            it.levelText = Label(p + "/Level", "");
        }
        // The first item is the starting selection; this has to follow the loop, once
        // content.items[0] is filled.
        items.currentSelectItem = content.items[0];

        string ip = u + "/ItemInfoPanel";
        ItemInfoPanelHandler infoPanel = items.itemInfoPanel = Add<ItemInfoPanelHandler>(ip);
        infoPanel.itemName = Label(ip + "/Name", "");
        infoPanel.levelText = Label(ip + "/Level", "");
        infoPanel.itemInfoText = Label(ip + "/Info", "");
        infoPanel.itemIconImage = Add<Image>(ip + "/Icon");
        infoPanel.guageValue = Rect(ip + "/Gauge");
        // One upgrade button handler is shared by the item info panel and the UI panel; its Button
        // sits on the same object as the handler.
        UpgradeButtonHandler button = infoPanel.upgradeButton = ui.upgradeButton = Add<UpgradeButtonHandler>(ip + "/UpgradeButton");
        button.touchArea = Add<Button>(ip + "/UpgradeButton");
        button.UpgradeText = Label(ip + "/UpgradeButton/Label", "upgrade");
        button.priceRect = Rect(ip + "/UpgradeButton/Price");
        button.priceText = Label(ip + "/UpgradeButton/Price/Text", "");
        button.goldIcon = Add<Image>(ip + "/UpgradeButton/Price/Icon");
        // The ad button keeps only its rect; its "free box" label is set by path and not stored.
        infoPanel.adButton = Add<UpgradeADButtonHandler>(ip + "/ADButton");
        infoPanel.adButton.rect = (RectTransform)infoPanel.adButton.transform;
        Label(ip + "/ADButton/Label", "free box");
        // The random box panel sits under UIPanel, not under the item info panel, though the info
        // panel holds the reference.
        infoPanel.randomBox = RandomBox("Canvas/UIPanel/RandomBox");

        TotalGoldHandler gold = ui.totalGoldHandler = Add<TotalGoldHandler>("Canvas/UIPanel/TotalGold");
        gold.rect = (RectTransform)gold.transform;
        gold.goldIcon = Rect("Canvas/UIPanel/TotalGold/Icon");
        gold.goldNum = Label("Canvas/UIPanel/TotalGold/Gold", "");

        string e = "Canvas/UIPanel/EarnGoldPanel";
        // The earn-gold panel offers two choices, each an image on its own rect: AD with the
        // double-gold label, and NoAD to take the gold as is.
        EarnGoldPanelHandler earn = Add<EarnGoldPanelHandler>(e);
        earn.bg = Add<Image>(e + "/BG");
        earn.goldRect = Rect(e + "/Gold");
        earn.goldText = Label(e + "/Gold/Text", "0");
        earn.adRect = Rect(e + "/AD");
        earn.adClickImage = Add<Image>(e + "/AD");
        Label(e + "/AD/Label", "x2 gold (ad)");
        earn.noRect = Rect(e + "/NoAD");
        earn.noADClickImage = Add<Image>(e + "/NoAD");
        Label(e + "/NoAD/Label", "take gold");
        earn.goldSound = Sound(e + "/GoldSound");
        earn.coinParticle = Add<EarnCoinParticleHandler>(e + "/CoinParticle");
        // The coin the particle spawns is the Coin prefab, a plain sprite picture.
        earn.coinParticle.coinObject = Prefabs.Coin();
        ui.itemBuyableIcon = Obj("Canvas/UIPanel/ItemBuyableIcon");
    }

    static void StartItems(string path)
    {
        // The panel's array and the loop both use 3, matching startItemNames.
        StartItemsPanelHandler panel = Add<StartItemsPanelHandler>(path);
        panel.startItems = new StartItemHandler[3];
        for (int i = 0; i < 3; i++)
        {
            string p = path + "/StartItem" + i;
            StartItemHandler it = panel.startItems[i] = Add<StartItemHandler>(p);
            // Every start item costs 300, and its price label starts empty.
            it.price = 300;
            it.notByable = Obj(p + "/NotBuyable");
            // The Selected image carries a fixed "selected" label that is not stored in a field.
            it.selectImage = Add<Image>(p + "/Selected");
            Label(p + "/Selected/Label", "selected");
            it.priceText = Label(p + "/Price", "");
            it.itemInfo = Label(p + "/Info", startItemNames[i]);
            // Three sounds per item: buying, undoing a purchase and refusing.
            it.purchaseSound = Sound(p + "/PurchaseSound");
            it.undoPurchaseSound = Sound(p + "/UndoSound");
            it.unableSound = Sound(p + "/UnableSound");
        }
    }

    static ScoreContentsHandler Scores(string path, ScoreHandler me)
    {
        // One ranking list: the handler on the Content object, the given row as the player's own
        // entry, and ten rows Score0..Score9 built by ScoreRow.
        ScoreContentsHandler s = Add<ScoreContentsHandler>(path);
        s.rect = (RectTransform)s.transform;
        s.myScore = me;
        s.ScoresArray = new ScoreHandler[10];
        for (int i = 0; i < 10; i++) s.ScoresArray[i] = ScoreRow(path + "/Score" + i);
        return s;
    }

    static ScoreHandler ScoreRow(string p)
    {
        // One ranking row: a rank label over its RankingBG image, name and score texts, all empty,
        // and a RawImage for the picture.
        ScoreHandler h = Add<ScoreHandler>(p);
        h.rectTransform = (RectTransform)h.transform;
        h.rankingBg = Add<Image>(p + "/RankingBG");
        h.ranking = Label(p + "/RankingBG/Ranking", "");
        h.userName = Label(p + "/Name", "");
        h.scoreTxt = Label(p + "/Score", "");
        h.userPicture = Add<RawImage>(p + "/Picture");
        return h;
    }

    static RandomBoxPanelHandler RandomBox(string p)
    {
        // The box is split into top, middle and bottom rects under a Basket; the prize labels sit
        // under Basket/Items, one per boxItemNames entry, so Item3 shows "2000 gold".
        RandomBoxPanelHandler box = Add<RandomBoxPanelHandler>(p);
        box.rect = (RectTransform)box.transform;
        box.deemd = Add<Image>(p + "/Deemd");
        box.basket = Rect(p + "/Basket");
        box.box = Rect(p + "/Basket/Box");
        box.boxTop = Rect(p + "/Basket/Box/Top");
        box.boxMiddle = Rect(p + "/Basket/Box/Middle");
        box.boxBottom = Rect(p + "/Basket/Box/Bottom");
        Label(p + "/Basket/Box/Label", "tap the box");
        box.itemsRect = Rect(p + "/Basket/Items");
        box.items = new RectTransform[boxItemNames.Length];
        for (int i = 0; i < boxItemNames.Length; i++) box.items[i] = Label(p + "/Basket/Items/Item" + i, boxItemNames[i]).rectTransform;
        box.drumRoll = Sound(p + "/DrumRoll");
        return box;
    }

    static void GameOutPopup()
    {
        // Only the question text is kept as a field; the OK and Cancel labels are set by path
        // alone.
        GameOutPopupHandler popup = Add<GameOutPopupHandler>("Canvas/GameOutPopup");
        popup.deemdBG = Add<Image>("Canvas/GameOutPopup/Deemd");
        popup.bg = Add<Image>("Canvas/GameOutPopup/BG");
        popup.text = Label("Canvas/GameOutPopup/BG/Text", "Do you want to quit the game?");
        Label("Canvas/GameOutPopup/BG/OK", "ok");
        Label("Canvas/GameOutPopup/BG/Cancel", "cancel");
    }

    // The store's card strip.
    static void StoreMenu(string path)
    {
        // The store gets a fixed 800 x 450 size and half the menu's drag factor (0.5 against
        // MenuHandler's 1).
        StoreMenuHandler store = Add<StoreMenuHandler>(path);
        ((RectTransform)store.transform).sizeDelta = new Vector2(800, 450);
        store.dragSpeedOffset = 0.5f;
        store.dragPanel = Rect(path + "/Items");
        for (int i = 0; i < storeCards.Length; i++)
        {
            string p = path + "/Items/Card" + i;
            ItemHandler card = Add<ItemHandler>(p);
            // The price base rises by 100 per position, from Catapult at 100 and Stone at 200 up
            // to Shield at 500; every card caps at level 10.
            card.indexPrice = 100 * (i + 1);
            card.maxLevel = 10;
            card.forVisibleContent = Obj(p + "/Content");
            Label(p + "/Name", storeCards[i]);
            // The info text is built from the card name, as in "Bomb: raises its power with each
            // level", and the card keeps only the label's rect.
            card.info = Label(p + "/Info", storeCards[i] + ": raises its power with each level").rectTransform;
            card.guage = Rect(p + "/Gauge");
            card.upgradeButtonBG = Add<Image>(p + "/Upgrade");
            card.levelText = Label(p + "/Level", "");
            card.priceText = Label(p + "/Price", "");
        }
        Label(path + "/Title", "store");
    }

    // The settings popup with its sound and graphic switches (also behind the pause panel's Setting button in a stage).
    public static SettingPanelHandler Settings(string s)
    {
        // The path is a parameter, so the same layout can be built under another parent; Build
        // passes "Canvas/SettingPanel", and the panel is returned for the caller to keep.
        SettingPanelHandler panel = Add<SettingPanelHandler>(s);
        panel.rect = (RectTransform)panel.transform;
        panel.deemdBG = Add<Image>(s + "/Deemd");
        panel.settingBtn = Rect(s + "/SettingButton");
        panel.popupBox = Rect(s + "/Popup");
        panel.closeBtn = Rect(s + "/CloseButton");
        Label(s + "/Popup/Title", "settings");
        panel.soundControlHandler = Add<SoundControlHandler>(s + "/Popup/Sound");
        Label(s + "/Popup/Sound/Label", "sound");
        // The graphic control is reached only by its path; the panel stores just the sound
        // control.
        GraphicControlHandler graphic = Add<GraphicControlHandler>(s + "/Popup/Graphic");
        Label(s + "/Popup/Graphic/Label", "graphic");
        graphic.lowHighText = Label(s + "/Popup/Graphic/LowHigh", "");
        return panel;
    }

    static void StarPanel()
    {
        // Five star images Star0..Star4 sit in the popup together with the OK background and text.
        StarPanelHandelr star = Add<StarPanelHandelr>("Canvas/StarPanel");
        star.bg = Add<Image>("Canvas/StarPanel/BG");
        star.popup = Add<Image>("Canvas/StarPanel/Popup");
        Label("Canvas/StarPanel/Popup/Title", "Do you like the game? Please rate it.");
        star.stars = new Image[5];
        for (int i = 0; i < 5; i++) star.stars[i] = Add<Image>("Canvas/StarPanel/Popup/Star" + i);
        star.okBG = Add<Image>("Canvas/StarPanel/Popup/OK");
        star.okText = Label("Canvas/StarPanel/Popup/OK/Text", "ok");
    }

    static void Achievements()
    {
        AchievementHandler ach = Add<AchievementHandler>("Canvas/Achievements");
        ach.rect = (RectTransform)ach.transform;
        // The bar comes from the AchievementBar prefab's own AchievementBarHandler, not from an
        // object under Canvas/Achievements.
        ach.achivementBar = Prefabs.AchievementBar().GetComponent<AchievementBarHandler>();
    }

    static void Tutorials()
    {
        // All 16 tutorials share the container's one Next and one Close image.
        TutorialsHandler th = Add<TutorialsHandler>("Canvas/Tutorials");
        th.bgRect = Rect("Canvas/Tutorials/BG");
        th.nextIcon = Add<Image>("Canvas/Tutorials/Next");
        th.closeIcon = Add<Image>("Canvas/Tutorials/Close");
        th.touchAreaImage = Obj("Canvas/Tutorials/TouchArea");
        th.tutorials = new TutorialHandler[16];
        for (int i = 0; i < 16; i++)
        {
            string p = "Canvas/Tutorials/Tutorial" + i;
            // Each tutorial's script type is looked up by name in MenuHandler's assembly, such as
            // "MenuTutorial3"; Assembly.GetType gives null when no such name exists, and the cast
            // needs that type to be a TutorialHandler.
            TutorialHandler t = th.tutorials[i] = (TutorialHandler)Add(p, typeof(MenuHandler).Assembly.GetType("MenuTutorial" + i));
            t.nextIcon = th.nextIcon;
            t.closeIcon = th.closeIcon;
            // The texts live outside the tutorial object, under Texts{i}, with one empty label per
            // counted line.
            t.textRect = Obj("Canvas/Tutorials/Texts" + i);
            t.tutorialTexts = new Text[tutorialTextCounts[i]];
            for (int k = 0; k < t.tutorialTexts.Length; k++) t.tutorialTexts[k] = Label("Canvas/Tutorials/Texts" + i + "/Text" + k, "");
        }
    }

    static void Intro()
    {
        string p = "Canvas/Intro";
        IntroHandler intro = Add<IntroHandler>(p);
        intro.rect = (RectTransform)intro.transform;
        intro.bg = Add<Image>(p + "/BG");
        intro.logo = Rect(p + "/Logo");
        intro.m = Add<Image>(p + "/Logo/M");
        // Each logo letter gets both an Image and a Shadow on the same object.
        intro.mShadow = Add<Shadow>(p + "/Logo/M");
        intro.o = Add<Image>(p + "/Logo/O");
        intro.oShadow = Add<Shadow>(p + "/Logo/O");
        intro.d = Add<Image>(p + "/Logo/D");
        intro.dShadow = Add<Shadow>(p + "/Logo/D");
        intro.emboss = Add<Image>(p + "/Logo/Emboss");
        intro.circle0 = Add<Image>(p + "/Logo/Circle0");
        intro.circle1 = Add<Image>(p + "/Logo/Circle1");
        intro.slam = Add<Image>(p + "/Logo/Slam");
        Label(p + "/Logo/Slam/Text", "SLAM");
        intro.bang = Add<Image>(p + "/Logo/Bang");
        Label(p + "/Logo/Bang/Text", "BANG");
        intro.touchToStartText = Label(p + "/TouchToStart", "touch to start");
        // The "touch to start" text starts fully transparent (alpha 0) but with white RGB.
        intro.touchToStartText.color = new Color(1, 1, 1, 0);
        // Four bars and four mini circles are filled in one loop; three side bars and two clouds
        // follow.
        intro.bars = new RectTransform[4];
        intro.miniCircles = new RectTransform[4];
        for (int i = 0; i < 4; i++)
        {
            intro.bars[i] = Rect(p + "/Bar" + i);
            intro.miniCircles[i] = Rect(p + "/MiniCircle" + i);
        }
        intro.sideBars = new Image[3];
        for (int i = 0; i < 3; i++) intro.sideBars[i] = Add<Image>(p + "/SideBar" + i);
        intro.clouds = new[] { Add<Image>(p + "/Cloud0"), Add<Image>(p + "/Cloud1") };
        // The ModBG object that Build created earlier, reached again by the same path.
        intro.modBG = Obj("Canvas/ModBG");
    }

    public static void MainCamera()
    {
        // Tagged "MainCamera", placed 10 units back on z, with a 37.3 field of view and the
        // Standard Assets bloom and blur effects.
        GameObject cam = Obj("Main Camera");
        cam.tag = "MainCamera";
        cam.transform.position = new Vector3(0, 0, -10);
        Add<Camera>("Main Camera").fieldOfView = 37.3f;
        Add<BloomOptimized>("Main Camera");
        Add<BlurOptimized>("Main Camera");
    }

    // The stage map in the world: a container of four stages of four levels each, and their backgrounds (also in scene "store").
    public static void StageMap()
    {
        // Stage s, level l gets the script named "LevelMenuHandler" + s + "_" + l, so stage 1,
        // level 0 gets LevelMenuHandler1_0; each level also gets Ground and wall sprites.
        StageMenuContainerHandler container = Add<StageMenuContainerHandler>("StageMap/Container");
        container.stageBG = Add<StageMenuBGHandler>("StageMap/BG");
        container.stageBG.bgs = new StageMenuBGColorHandler[4];
        container.stageMenus = new StageMenuHandler[4];
        for (int s = 0; s < 4; s++)
        {
            string p = "StageMap/Container/Stage" + s;
            StageMenuHandler stage = container.stageMenus[s] = Add<StageMenuHandler>(p);
            // The stage number is the 0-based index, 0..3.
            stage.stageNum = s;
            stage.levels = new LevelMenuHandler[4];
            for (int l = 0; l < 4; l++)
            {
                string lp = p + "/Level" + l;
                stage.levels[l] = (LevelMenuHandler)Add(lp, typeof(MenuHandler).Assembly.GetType("LevelMenuHandler" + s + "_" + l));
                Add<SpriteRenderer>(lp + "/Ground");
                Add<SpriteRenderer>(lp + "/wall");
            }
            // Bridges use BgColors without a mesh, so their meshs is an empty array; the
            // backgrounds BG0..BG3 get one MeshRenderer each.
            stage.bridgeTop = BgColors(p + "/BridgeTop", false);
            stage.btidgeBottom = BgColors(p + "/BridgeBottom", false);
            Add<StageManuSpriteColorHandler>(p + "/Colors").targetColors = Colors(0xFFFFFF, 0xE0E8FF, 0xFFE8C0, 0xC0C8E0);
            Add<SpriteRenderer>(p + "/Colors/Sprite");
            container.stageBG.bgs[s] = BgColors("StageMap/BG/BG" + s, true);
        }
        // The per-level extras come after the loop, and the casts rely on the scripts found by
        // name being these classes: stage 0, level 0 gets two clouds, level 1 gets one, and level
        // 2 gets a cloud sprite with no field.
        string l00 = "StageMap/Container/Stage0/Level0";
        ((LevelMenuHandler0_0)container.stageMenus[0].levels[0]).clouds = new[] { Obj(l00 + "/Cloud0").transform, Obj(l00 + "/Cloud1").transform };
        string l01 = "StageMap/Container/Stage0/Level1";
        ((LevelMenuHandler0_1)container.stageMenus[0].levels[1]).clouds = new[] { Obj(l01 + "/Cloud0").transform };
        Add<SpriteRenderer>("StageMap/Container/Stage0/Level2/Cloud0");
        // The tree heads of stage 1, level 0 sit under one ElasticScaleHandler with two head
        // sprites.
        ElasticScaleHandler trees = Add<ElasticScaleHandler>("StageMap/Container/Stage1/Level0/TreeHeads");
        Add<SpriteRenderer>("StageMap/Container/Stage1/Level0/TreeHeads/Head0");
        Add<SpriteRenderer>("StageMap/Container/Stage1/Level0/TreeHeads/Head1");
        ((LevelMenuHandler1_0)container.stageMenus[1].levels[0]).treeHeads = trees;
    }

    static StageMenuBGColorHandler BgColors(string path, bool mesh)
    {
        // Every call gets the same two four-color palettes as fresh arrays; with mesh false, meshs
        // is an empty array, not null.
        StageMenuBGColorHandler bg = Add<StageMenuBGColorHandler>(path);
        bg.meshs = mesh ? new[] { Add<MeshRenderer>(path + "/Mesh") } : new MeshRenderer[0];
        bg.topColors = Colors(0x9FD4E8, 0xF4C27A, 0x7C6BA8, 0x2E3A66);
        bg.bottomColors = Colors(0xE8F4F0, 0xF8E2B0, 0xB09AC8, 0x4A5A8C);
        return bg;
    }

    static void LoadingScreen()
    {
        // The RectTransform goes on first, then the handler that keeps the two door rects.
        Add<RectTransform>("LoadingScreen");
        LoadingScreenHandler loading = Add<LoadingScreenHandler>("LoadingScreen");
        loading.leftDoor = Rect("LoadingScreen/LeftDoor");
        loading.rightDoor = Rect("LoadingScreen/RightDoor");
    }

    /// <summary>
    /// Shorthand used for every field typed RectTransform.
    /// </summary>
    static RectTransform Rect(string path) { return Add<RectTransform>(path); }

    static MenuBGMHandler Bgm(string path)
    {
        // The AudioSource and its blank clip are made first, the clip's length is set to 60, and
        // then MenuBGMHandler is added on the same path.
        Sound(path).clip.length = 60;
        return Add<MenuBGMHandler>(path);
    }

    static AudioSource Sound(string path)
    {
        // Every sound gets a new AudioClip, so its clip is not null when Bgm sets the length.
        AudioSource a = Add<AudioSource>(path);
        a.clip = new AudioClip();
        return a;
    }

    static Color32[] Colors(params int[] rgb)
    {
        Color32[] c = new Color32[rgb.Length];
        // Splits 0xRRGGBB by shifts: for 0xA0606F, >>16 gives 0xA0 (160), >>8 gives 0xA060, whose
        // low byte 0x60 (96) survives the byte cast, and the last byte is 0x6F (111); alpha is
        // always 255, and bits above the lowest 24 are dropped.
        for (int i = 0; i < rgb.Length; i++) c[i] = new Color32((byte)(rgb[i] >> 16), (byte)(rgb[i] >> 8), (byte)rgb[i], 255);
        return c;
    }
}
