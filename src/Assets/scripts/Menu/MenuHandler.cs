/*
 * Runs the persistent main menu: a horizontally dragged strip of stages, stage selection, the
 * start and back flow, and scene loading. Awake keeps the first instance alive across scenes and
 * initializes data and services once. Update maps the strip's x position to a stage and level
 * index and, while dragging, tweens the strip after the pointer. OnDragStart, Update and OnDragEnd
 * share the drag fields, and OnDrageUpdate blends backgrounds between neighboring stages as the
 * strip moves. Selecting a stage sets isActive and MenuStatus.SELECT. OnStartButton charges gold
 * and sets loadingTarget, which loadingStart then loads asynchronously.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class MenuHandler : MonoBehaviour
{
    public Image deemdBG;

    public StageMenuContainerHandler stageContainer;
    public UIPanelHandler uiPanel;
    public GameOutPopupHandler gameOutPopup;
    public StoreMenuHandler store;
    public StartItemsPanelHandler startItemsPanel;
    public StageTitlePanelHandler stageTitlePanel;
    public StageClearHandler stageClearHandler;
    public TutorialsHandler tutorialsHandler;
    public AchievementHandler achievementHandler;
    public SettingPanelHandler settingPanel;
    public StarPanelHandelr starPanel;
    public SocialIconHandler socialIcon;

    private bool isActive;
    private bool isLoading;
    private bool isStoreActive;

    private Transform[] menusTransforms;
    private bool isDrag;
    private float startStagesX;
    private float startBgsX;
    private float prevDragContentX;
    /// <summary>
    /// Strip x when stage 0 is centered, and the rightmost drag limit; stage n sits at stageIndexX
    /// - stageIndexWidth * n, e.g. -246 for stage 2.
    /// </summary>
    private float stageIndexX = -6;
    /// <summary>
    /// Width of one stage on the strip; Update splits it into four 30-unit levels numbered 0 to 3.
    /// </summary>
    private float stageIndexWidth = 120;
    /// <summary>
    /// Past -stageLeftLimit the strip enters a 42-unit (stageIndexZOffset) band where the
    /// background blends toward the next stage.
    /// </summary>
    private float stageLeftLimit = 84;
    private float stageIndexZOffset = 42;
    /// <summary>
    /// Added before flooring in Update, so the selected stage and level switch 15 units before the
    /// boundary itself is reached.
    /// </summary>
    private float stageChangeInterval = 15;

    public float dragSpeedOffset;
    private RectTransform rectTransform;
    private float scaleX;

    public MenuBGMHandler menuBGM0;
    public MenuBGMHandler menuBGM1;
    public AudioSource menuBGMEnd;

    public AudioSource startBtnSound;
    public AudioSource backBtnSound;
    public AudioSource purchaseSound;
    public AudioSource unableSound;

    private float dragLimitX;

    public int currentSelectStageNum = 0;
    public int currentSelectLevelNum = 0;

    private float startDragPointX;
    private float prevDragPointX;
    /// <summary>
    /// Ring buffer of the last three per-frame pointer deltas, averaged in OnDragEnd to get the
    /// fling distance.
    /// </summary>
    private float[] dragSpeeds;
    private int dragSpeedCount;

    private bool isInit;

	public string loadingTarget;
    void Awake()
    {
        // A second menu, such as one from a reloaded scene, destroys itself, so the surviving
        // instance keeps its state.
        if (GlobalData.menu && GlobalData.menu != this)
        {
            Destroy(gameObject);
            return;
        }
        if(!isInit)
        {
            Application.targetFrameRate = 60;
            DOTween.Init();

            DontDestroyOnLoad(gameObject);

            GlobalData.menu = this;
            GlobalData.infoUI = uiPanel.infoPanel;
            GlobalDataHandler.upgradeButton = uiPanel.upgradeButton;
            GlobalData.tutorials = tutorialsHandler;
            
            isInit = true;
            rectTransform = GetComponent<RectTransform>();
            // scaleX is fixed at 1, so the scaling below leaves the layout constants unchanged.
            scaleX = 1;

            dragSpeeds = new float[3];

            stageIndexX *= scaleX;
            stageIndexWidth *= scaleX;
            stageLeftLimit *= scaleX;
            stageIndexZOffset *= scaleX;
            stageChangeInterval *= scaleX;

            SwayAnalystic.Init();
            ADHandler.Init();

            GameDataEditor.GDEDataManager.Init("gde_data", false);

            GlobalDataHandler.Init();
            StageDataHandler.Init();
            UpgradeDataHandler.Init();

            SocialHandler.Init();
            achievementHandler.Init();
            // The stored sound setting drives both the global listener volume and
            // GlobalData.soundEnabled, which later code checks before restoring volume.
            if(GlobalDataHandler.GetSoundEnable())
            {
                AudioListener.volume = 1;
            }
            else
            {
                AudioListener.volume = 0;
            }
            

            GlobalData.soundEnabled = GlobalDataHandler.GetSoundEnable();

            ADHandler.earnGoldPanel = uiPanel.earnGoldPanel;
        }
        // Resets selection and places the strip back on stage 0.
        GlobalData.currentMenuStatus = MenuStatus.DEFAULT;
        currentSelectStageNum = 0;
        currentSelectLevelNum = 0;
        GlobalData.canvasRect = rectTransform;
        stageClearHandler.gameObject.SetActive(false);
        stageContainer.SetScaleX(scaleX,0);
        stageContainer.transform.position = new Vector3(stageIndexX, stageContainer.transform.position.y,stageContainer.transform.position.z);
    }

    void Start()
    {
        GlobalDataHandler.CheckTestVersion();
        stageTitlePanel.SetProgressStage();
    }

    void OnApplicationFocus(bool focusStatus)
    {
        Debug.Log("application focus : " + focusStatus);
        if(focusStatus == true)
        {
            SocialHandler.CheckSocialConnect();
        }
    }

    void OnApplicationQuit()
    {
        
        Debug.Log("OnApplicationQuit");
        
    }

    public void StartFromIntro()
    {
        GlobalData.tutorials.ActiveTutorial(0, new Vector2());
    }
    void Update()
    {
        // Escape is ignored while loading. Otherwise it steps back according to the menu status:
        // it toggles the quit popup, leaves the selection, goes back, pauses or goes home in game,
        // or closes the star panel.
        if(Input.GetKeyDown(KeyCode.Escape) && !isLoading)
        {
            Debug.Log(GlobalData.currentMenuStatus);
            
            if(GlobalData.currentMenuStatus == MenuStatus.DEFAULT)
            {
                if(gameOutPopup.isShowing)
                {
                    gameOutPopup.HidePopup();
                }
                else
                {
                    gameOutPopup.ShowPopup();
                }
                
            }
            else if(GlobalData.currentMenuStatus == MenuStatus.SELECT)
            {
                OnBackButton();
            }
            else if(GlobalData.currentMenuStatus == MenuStatus.IN_GAME)
            {
                if(isActive == true)
                {
                    OnBackButton();
                }
                else
                {

                    if (GlobalData.pauseHandler.isPause == true)
                    {
                        GlobalData.pauseHandler.Home();
                    }
                    else
                    {
                        GlobalData.pauseHandler.OnPause();
                    }
                }
                
            }
            else if(GlobalData.currentMenuStatus == MenuStatus.STAR)
            {
                backBtnSound.Play();
                starPanel.HidePopup();
                
            }

        }



        // Stage and level tracking and drag following run only on the freely scrolling menu.
        if(GlobalData.currentMenuStatus != MenuStatus.DEFAULT)
        {
            return;
        }

        // Example: x = -6 gives floor(21/120) = 0; x = -110 gives floor(125/120) = 1.
        int tempStageNum = Mathf.FloorToInt((-stageContainer.transform.position.x + stageChangeInterval) / stageIndexWidth);
        
        // If the strip sits right of +15, the index is negative, and Update returns here before
        // the drag step.
        if(tempStageNum < 0)
        {
            return;    
        }
        if(tempStageNum != currentSelectStageNum)
        {
            currentSelectStageNum = tempStageNum;
        }

        // Level within the stage, 30 units each: at x = -80 in stage 0, floor(95/30) = 3.
        int tempLevelNum = Mathf.FloorToInt((-stageContainer.transform.position.x + stageChangeInterval - stageIndexWidth * currentSelectStageNum) / (30 * scaleX));

        // Colors are redrawn only when the level index actually changes.
        if(tempLevelNum != currentSelectLevelNum)
        {
            currentSelectLevelNum = tempLevelNum;

            stageContainer.ChangeColor(currentSelectStageNum, currentSelectLevelNum,false);
            stageTitlePanel.ChangeColor(currentSelectStageNum, currentSelectLevelNum, false);
        }

        if (isDrag == true)
        {
            float touchPointX = Input.mousePosition.x;
            
            // Beyond either end, the tween anchors at that limit and divides pointer travel by 250
            // instead of 25, so overscroll moves a tenth as far. With four stages the left limit
            // is -(480 - 42 + 6) = -444.
            if(stageContainer.transform.position.x > stageIndexX)
            {
                startStagesX = stageIndexX;

                stageContainer.transform.DOLocalMoveX(startStagesX + ((touchPointX - startDragPointX) / 250), 0.1f).OnUpdate(OnDrageUpdate).SetId("dragMenu");
            }
            else if(stageContainer.transform.position.x < -(stageIndexWidth * stageContainer.totalStageNum - stageIndexZOffset - stageIndexX))
            {
                startStagesX = -(stageIndexWidth * stageContainer.totalStageNum - stageIndexZOffset - stageIndexX);

                stageContainer.transform.DOLocalMoveX(startStagesX + ((touchPointX - startDragPointX) / 250), 0.1f).OnUpdate(OnDrageUpdate).SetId("dragMenu");
            }
            else
            {
                stageContainer.transform.DOLocalMoveX(startStagesX + ((touchPointX - startDragPointX) / 25), 0.1f).OnUpdate(OnDrageUpdate).SetId("dragMenu");
            }

            // The delta is positive when the pointer moves left; the index wraps after three
            // frames.
            dragSpeeds[dragSpeedCount] = prevDragPointX - touchPointX;
            prevDragPointX = touchPointX;
            dragSpeedCount++;

            if(dragSpeedCount >= dragSpeeds.Length)
            {
                dragSpeedCount = 0;
            }
        }
    }


    /// <summary>
    /// Restores the menu after returning from a stage. The strip is placed on
    /// currentSelectStageNum, and stages before it are colored as fully reached (level 3); for
    /// stage 2 the strip goes to x = -246.
    /// </summary>
    public void InitAgain()
    {
        GlobalData.currentMenuStatus = MenuStatus.DEFAULT;
        currentSelectLevelNum = 0;
        stageContainer.SetScaleX(scaleX, currentSelectStageNum);
        stageContainer.transform.localPosition = new Vector3(stageIndexX - stageIndexWidth * currentSelectStageNum, stageContainer.transform.localPosition.y, stageContainer.transform.localPosition.z);
        isActive = false;

        stageContainer.TweenBG(currentSelectStageNum,currentSelectStageNum);

        for (int i = 0; i < stageContainer.totalStageNum; i++)
        {
            if(i < currentSelectStageNum)
            {
                stageContainer.ChangeColor(i, 3, true);
            }
            else
            {
                stageContainer.ChangeColor(i, 0, true);
            }
            
        }
        menuBGM0.PlayBGM();
    }

    public void loadingStart()
    {
        Time.timeScale = 1;

        StartCoroutine(StartLoad(loadingTarget));
    }

    IEnumerator StartLoad(string sceneName)
    {
        // The scene is either "menu" or "stage" plus a number. After the yield the operation has
        // finished, so LoadingComplete follows.
        AsyncOperation asyncOp = Application.LoadLevelAsync(sceneName);
        yield return asyncOp;
        if (asyncOp.isDone)
        {
            LoadingComplete();
        }
    }

    void LoadingComplete()
    {
        EndLoadingMotion();
    }
    
    void EndLoadingMotion()
    {
        stageTitlePanel.LoadingComplete(currentSelectStageNum);
        // On returning to the menu, the settings panel slides in after 0.5 s. isLoading stays true
        // until that slide completes, so Escape and back stay blocked. SetUpdate with true keeps
        // the tween running regardless of timeScale.
        if(loadingTarget == "menu")
        {
            ADHandler.ForecedRequestAD();
            settingPanel.gameObject.SetActive(true);

            settingPanel.rect.DOLocalMoveY(0, 0.5f).SetEase(Ease.InOutQuart).SetDelay(0.5f).SetUpdate(UpdateType.Normal, true).OnComplete(EndNoADMotion);
            
        }
        else
        {
            settingPanel.gameObject.SetActive(false);
            isLoading = false;
        }

        
        
    }



    void EndNoADMotion()
    {
        isLoading = false;
    }

    /// <summary>
    /// Ignored while a stage is selected. It kills running drag tweens so the strip stops under the
    /// pointer, records both start positions, and clears the speed buffer so an earlier fling does
    /// not leak into this drag.
    /// </summary>
    public void OnDragStart()
    {
        if(isActive == true)
        {
            return;
        }
        isDrag = true;
        DOTween.Kill("dragMenu");
        DOTween.Kill("dragMenuEnd");
        startStagesX = stageContainer.transform.position.x;
        startDragPointX = Input.mousePosition.x;

        prevDragPointX = startDragPointX;
        System.Array.Clear(dragSpeeds, 0, dragSpeeds.Length);
    }

    public void OnDragEnd()
    {
        if(isActive == true)
        {
            return;
        }
        float totalDragSpeeed = 0;
        isDrag = false;
        for(int i = 0; i < dragSpeeds.Length; i++)
        {
            totalDragSpeeed += dragSpeeds[i];
        }

        // Example: deltas 12, 9 and 6 average to 9, so the target is localX - 9, clamped between
        // the left limit and stageIndexX.
        totalDragSpeeed /= dragSpeeds.Length;

        float targetPosX = stageContainer.transform.localPosition.x - (totalDragSpeeed / 1);

        if (targetPosX > stageIndexX)
        {
            targetPosX = stageIndexX;
        }
        else if (targetPosX < -(stageIndexWidth * stageContainer.totalStageNum - stageIndexZOffset - stageIndexX))
        {
            targetPosX = -(stageIndexWidth * stageContainer.totalStageNum - stageIndexZOffset - stageIndexX);
        }


        // Duration grows at 1 s per 50 units, clamped to 0.3–1.5 s: 30 units give 0.6 s, and 10
        // units give 0.2 s, raised to 0.3 s.
        float motionSpeed = Mathf.Abs(stageContainer.transform.localPosition.x - targetPosX) / 50;
        if (motionSpeed < 0.3f)
        {
            motionSpeed = 0.3f;
        }
        else if (motionSpeed > 1.5f)
        {
            motionSpeed = 1.5f;
        }
        stageContainer.transform.DOLocalMoveX(targetPosX, motionSpeed).OnUpdate(OnDrageUpdate).SetId("dragMenuEnd").SetEase(Ease.OutSine).OnComplete(OnDragMotionEnd);

    }

    public void Drag()
    {

        if(isActive == true)
        {
            return;
        }
    }

    /// <summary>
    /// Inside a transition band, blends the background and title between two stages. Only three
    /// bands are handled (stages 0–1, 1–2 and 2–3); elsewhere the current stage number is used. In
    /// the first band x = -84 gives 0, x = -105 gives 0.5 and x = -126 gives 1.
    /// </summary>
    void OnDrageUpdate()
    {
        float tempBGPos;
        if(stageContainer.transform.position.x < -stageLeftLimit)
        {
            if (stageContainer.transform.position.x > -(stageIndexWidth - stageIndexX))
            {
                tempBGPos = 1f - (((stageIndexWidth - stageIndexX) + stageContainer.transform.position.x) / stageIndexZOffset);
                stageContainer.TweenBG(currentSelectStageNum, tempBGPos);
                stageTitlePanel.TweenPercent(currentSelectStageNum, tempBGPos);
                return;
            }
            
        }

        if (stageContainer.transform.position.x < -stageLeftLimit - stageIndexWidth)
        {
            if (stageContainer.transform.position.x > -(stageIndexWidth - stageIndexX) - stageIndexWidth)
            {
                // Same formula shifted one stage: x = -204 gives 1 and x = -246 gives 2.
                tempBGPos = 2 - ((stageIndexWidth - stageIndexX + stageContainer.transform.position.x + stageIndexWidth) / stageIndexZOffset);
                stageContainer.TweenBG(currentSelectStageNum, tempBGPos);
                stageTitlePanel.TweenPercent(currentSelectStageNum, tempBGPos);
                return;
            }
        }
        
        if(stageContainer.transform.position.x < -stageLeftLimit - stageIndexWidth * 2)
        {
            if (stageContainer.transform.position.x > -(stageIndexWidth - stageIndexX) - stageIndexWidth * 2)
            {
                tempBGPos = 3 - ((stageIndexWidth - stageIndexX + stageContainer.transform.position.x + stageIndexWidth * 2) / stageIndexZOffset);
                stageContainer.TweenBG(currentSelectStageNum, tempBGPos);
                stageTitlePanel.TweenPercent(currentSelectStageNum, tempBGPos);
                return;
            }
        }

        stageTitlePanel.TweenPercent(currentSelectStageNum, currentSelectStageNum);
        stageContainer.TweenBG(currentSelectStageNum, currentSelectStageNum);

    }

    /// <summary>
    /// Clicks during a drag or while a stage is selected are ignored. If the strip rests inside a
    /// transition band, clicking either neighbor snaps the strip to that neighbor's band edge. The
    /// lower stage lands on its last level (3) and the higher one on level 0. Outside a band the
    /// strip does not move.
    /// </summary>
    public void OnButtonClick(int clickedStageNum)
    {
        if(isDrag == true)
        {
            return;
        }
        DOTween.Kill("dragMenu");
        DOTween.Kill("dragMenuEnd");


        float targetPosX = 0;
        bool isChangeScale = true;
        if (isActive == true)
        {
            return;
        }

        GlobalData.startStage = clickedStageNum;

        Debug.Log("clickedStageNum : " + clickedStageNum);
        if (stageContainer.transform.position.x < -stageLeftLimit && stageContainer.transform.position.x > -(stageIndexWidth - stageIndexX))
        {
            if (clickedStageNum == 0)
            {
                targetPosX = -stageLeftLimit;

                currentSelectLevelNum = 3;
            }
            else if (clickedStageNum == 1)
            {
                targetPosX = -(stageIndexWidth - stageIndexX);

                currentSelectLevelNum = 0;
            }
        }
        else if (stageContainer.transform.position.x < -stageLeftLimit - stageIndexWidth && stageContainer.transform.position.x > -(stageIndexWidth - stageIndexX) - stageIndexWidth)
        {
            if (clickedStageNum == 1)
            {
                targetPosX = -stageLeftLimit - stageIndexWidth;

                currentSelectLevelNum = 3;
            }
            else if (clickedStageNum == 2)
            {
                targetPosX = -(stageIndexWidth - stageIndexX) - stageIndexWidth;

                currentSelectLevelNum = 0;
            }
        }
        else if (stageContainer.transform.position.x < -stageLeftLimit - stageIndexWidth * 2 && stageContainer.transform.position.x > -(stageIndexWidth - stageIndexX) - stageIndexWidth * 2)
        {
            if (clickedStageNum == 2)
            {
                targetPosX = -stageLeftLimit - stageIndexWidth * 2;

                currentSelectLevelNum = 3;
            }
            else if (clickedStageNum == 3)
            {
                targetPosX = -(stageIndexWidth - stageIndexX) - stageIndexWidth * 2;

                currentSelectLevelNum = 0;
            }
        }
        else
        {
            isChangeScale = false;
        }
        currentSelectStageNum = clickedStageNum;

        SelectStage(clickedStageNum);
        if (isChangeScale == true)
        {
            float motionSpeed = 0.3f;
            stageContainer.transform.DOLocalMoveX(targetPosX, motionSpeed).OnUpdate(OnDrageUpdate).SetId("dragMenuEnd").SetEase(Ease.OutQuart).OnComplete(OnDragMotionEnd);
        }
        
    }

    /// <summary>
    /// Enters SELECT status, swaps the BGM and fires tutorial 1. It then fades the dim background
    /// to 60% alpha, brightened 1.2 times from the color ChangeUIColors set.
    /// </summary>
    void SelectStage(int targetStageNum)
    {
        isActive = true;
        GlobalData.currentStage = targetStageNum;
        GlobalData.currentMenuStatus = MenuStatus.SELECT;

        stageTitlePanel.SelectMotion(targetStageNum,true);
        stageTitlePanel.ChangeColor(targetStageNum, currentSelectLevelNum, false);

        menuBGM0.StopBGM();
        menuBGM1.PlayBGM();

        GlobalData.tutorials.ActiveTutorial(1, new Vector2());
        if(deemdBG.gameObject.activeSelf == false)
        {
            deemdBG.gameObject.SetActive(true);
        }
        deemdBG.DOColor(new Color(deemdBG.color.r * 1.2f, deemdBG.color.g * 1.2f, deemdBG.color.b * 1.2f, 0.6f), 0.3f).SetEase(Ease.OutSine);
    }

    public void RemoveBlur()
    {
    }

    void OnRemoveBlur()
    {
    }
    public void IsBluredBefore()
    {
    }
    /// <summary>
    /// Reverses SelectStage; the caller sets currentMenuStatus.
    /// </summary>
    void DeselectStage()
    {
        isActive = false;

        stageTitlePanel.DeselectMotion(currentSelectStageNum);

        menuBGM1.StopBGM();
        menuBGM0.PlayBGM();
        deemdBG.DOFade(0, 0.3f).SetEase(Ease.InSine);
    }

    void EndCameraBlurEndMotion()
    {
    }

    public void ChangeUIColors(Color32 targetColor)
    {
        uiPanel.SetColor(targetColor);
        stageClearHandler.ChangeColor(targetColor);
        gameOutPopup.ChangeColor(targetColor);

        // Alpha 0 keeps the dim layer invisible until SelectStage fades it in.
        deemdBG.color = new Color32(targetColor.r, targetColor.g, targetColor.b, 0);
    }

    public void SetActiveMenus(bool value)
    {
        stageTitlePanel.gameObject.SetActive(value);
    }
    public void ClearStage()
    {
        Debug.Log("클리어 스테이지 : 나오면 안되는 로그");
    }

    public void ShowMenuInGameEnd()
    {
        if(GlobalData.gameHandler.stage)
        {
            GlobalData.gameHandler.stage.OnGameEnd();
        }
        
        uiPanel.ShowResult();
        stageTitlePanel.SelectMotion(currentSelectStageNum,false);
        // The modulo turns the level into its position within the four-level stage, e.g. level 6
        // becomes 2.
        stageTitlePanel.ChangeColor(currentSelectStageNum, (GlobalData.currentLevel % 4), true);
        isActive = true;
    }

    /// <summary>
    /// Does nothing while loading. From SELECT it deselects and returns to DEFAULT; from IN_GAME it
    /// targets the menu scene and starts PrepareLoading. In every other case it reshows the title
    /// panel, sets timeScale back to 1 and restores volume if sound is enabled.
    /// </summary>
    public void OnBackButton()
    {
        Debug.Log("isLoading : " + isLoading);
        if(isLoading == true)
        {
            return;
        }

        socialIcon.HideIcons();

        currentSelectStageNum = GlobalData.currentStage;
        if (GlobalData.currentMenuStatus == MenuStatus.SELECT)
        {
            DeselectStage();

            GlobalData.currentMenuStatus = MenuStatus.DEFAULT;
        }
        else if(GlobalData.currentMenuStatus == MenuStatus.IN_GAME)
        {
            loadingTarget = "menu";
            PrepareLoading();
            stageTitlePanel.ChangeColor(currentSelectStageNum, 0, true);
        }
        stageTitlePanel.gameObject.SetActive(true);
        stageTitlePanel.rectTransform.DOLocalMoveY(0, 0.5f).SetUpdate(UpdateType.Normal, true);

        backBtnSound.Play();

        Time.timeScale = 1;
        if (GlobalData.soundEnabled == true)
        {
            AudioListener.volume = 1;
        }
    }

    public void OnStartButton()
    {

        // Entry costs 1000 gold per stage index, so stage 0 is free and stage 2 costs 2000. With
        // too little gold, unableSound plays and nothing else happens.
        if (GlobalData.totalGold < (currentSelectStageNum * 1000))
        {
            unableSound.Play();
            return;
        }

        socialIcon.HideIcons();

        if(currentSelectStageNum > 0)
        {
            GlobalDataHandler.SubtractTotalGold(currentSelectStageNum * 1000);
            purchaseSound.Play();
        }
        // For example "stage2"; loadingStart passes this as the scene name.
        loadingTarget = "stage" + currentSelectStageNum;
        UpgradeDataHandler.InitDatas();

        PrepareLoading();
        GlobalData.currentMenuStatus = MenuStatus.IN_GAME;
        GlobalData.startStage = currentSelectStageNum;

        menuBGM1.StopBGM();
        menuBGMEnd.Play();
        startBtnSound.Play();

        Time.timeScale = 1;
        if (GlobalData.soundEnabled == true)
        {
            AudioListener.volume = 1;
        }

        // Blocks Escape and back until EndLoadingMotion or EndNoADMotion clears it.
        isLoading = true;
        isActive = false;
    }

    void PrepareLoading()
    {
        // Slides the UI panel up 350 units and the settings panel up 100, ignoring timeScale. When
        // the UI slide ends, the dim background and the result view are hidden.
        uiPanel.rectTransform.DOLocalMoveY(350/scaleX, 0.3f).SetUpdate(UpdateType.Normal, true).OnComplete(OnCompeletePrepareLoading);
        stageTitlePanel.PrepareLoading(currentSelectStageNum);

        settingPanel.rect.DOLocalMoveY(100, 0.3f).SetEase(Ease.InOutQuart).SetUpdate(UpdateType.Normal, true);
    }

    void OnCompeletePrepareLoading()
    {
        deemdBG.gameObject.SetActive(false);
        uiPanel.HideResult();
    }
    /// <summary>
    /// Toggles the store; closing it sets the status back to SELECT.
    /// </summary>
    public void OnStoreButton()
    {
        if (isStoreActive == false)
        {
            GlobalData.currentMenuStatus = MenuStatus.STORE;

            isStoreActive = true;
            store.ActiveStore();
        }
        else
        {
            GlobalData.currentMenuStatus = MenuStatus.SELECT;

            isStoreActive = false;
            store.DeactiveStore();
        }
        
    }

    public void ResetGameCenter()
    {
        SocialHandler.ResetLeaderBoards();
    }
    public void ResetGameData()
    {
        GlobalDataHandler.ResetGlobalData();
        uiPanel.infoPanel.SetData();
    }

    public void ResetUpgrade()
    {
        UpgradeDataHandler.ResetData();
        uiPanel.upgradePanel.upgradeRect.items.InitItemData();
    }

    public void ResetTutorial()
    {
        GlobalDataHandler.ResetTutorial();
    }

    public void PlayAd()
    {
        SocialHandler.ShowGameCenter();

    }
    void OnDragMotionEnd()
    {
        isDrag = false;
    }

    void OnDeselectMotionEnd()
    {
        isActive = false;
        isStoreActive = false;

        GlobalData.currentMenuStatus = MenuStatus.DEFAULT;
    }

    void OnSelectMotionEnd()
    {
    }
}
