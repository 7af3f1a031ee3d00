/*
 * Runs the stage-3 scene as a chain of up to four levels, each a StageObject that spawns scrolling
 * objects, with an end wall between levels. NextStage stops the current level's spawning, shows
 * its end wall and then branches on scroll speed. Above GlobalData.throughWallSpeedLimit, three
 * timed tweens on the wall fire OnCrashWall, OnChangeStage and OnCompleteEndWallTween in that
 * order. Otherwise the bullet stops against the wall through failToThroughWall.
 * GlobalData.isChangeStage stays raised for the whole transition and is cleared only in
 * OnCompleteEndWallTween, which keeps Space from starting another one.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class Stage3Handler : StageHandler {

    public Stage3CameraHandler cameraHandler;
    public StageObject[] stages;
    public GameObject[] stageEndWalls;

    public GameObject testObject;

    private SpriteRenderer bulletSprite;
    private WallCrashHandler wallCrash;

    void Awake ()
    {
        // Upgrades lower the pass threshold set below: with siegeSpeed 0.4 the limit becomes 0.8
        // of the inspector value.
        DOTween.Init();

        GlobalData.stage = this;
        wallCrash = GetComponent<WallCrashHandler>();

        //관통구간 속도 설정
        GlobalData.throughWallSpeedLimit = throughWallSpeedLimit * (1 - (0.5f * UpgradeDataHandler.siegeSpeed));

        InitBGM();
        SwayAnalystic.StartStage(3);
    }

    private void Start()
    {
        // Starts at 1 because index 0 is the starting level, which is activated just below.
        for (int i = 1; i < stages.Length; i++)
        {
            stages[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < stageEndWalls.Length; i++)
        {
            stageEndWalls[i].gameObject.SetActive(false);
        }

        GlobalData.currentLevel = 0;
        stages[GlobalData.currentLevel].gameObject.SetActive(true);
        stages[GlobalData.currentLevel].StartCreateScrollObjects();

        // Cached so OnChangeStage can tint the bullet grey; GlobalData.bullet must exist by Start.
        bulletSprite = GlobalData.bullet.gameObject.GetComponentInChildren<SpriteRenderer>();

        PlayBGM(0);
    }

    private void Update()
    {
        // Keyboard shortcuts: Space forces the next level unless a transition is running, and B
        // spawns testObject.
        if (Input.GetKeyDown(KeyCode.Space) && !GlobalData.isChangeStage)
        {
            NextStage();
        }

        if(Input.GetKeyDown(KeyCode.B))
        {
            testReversCannon();
        }
    }

    private void testReversCannon()
    {
        // Spawns only while the bullet is flying; because worldPositionStays is false, the object
        // sits at local (0, 0, -2) under this stage.
        if (GlobalData.currentStageStatus != GameStatus.FLY && GlobalData.currentStageStatus != GameStatus.FLY_EVENT)
            return;

        GameObject newMonster;

        Vector3 createPos = new Vector3(0, 0, -2);
        newMonster = Instantiate(testObject, createPos, transform.rotation) as GameObject;
        newMonster.transform.SetParent(transform, false);
    }

    /// <summary>
    /// moveTime divides the wall's x by scrollSpeed*0.03 and then by 1800; a wall at x 30 with
    /// speed 10 gives 30/0.3/1800 ≈ 0.056 s. The wall tweens use fractions of it: the crash at
    /// moveTime/1.8, the level change at moveTime/1.2 and the removal at 1.5×moveTime, so
    /// OnChangeStage always runs before OnCompleteEndWallTween.
    /// </summary>
    public override void NextStage()
    {
        //3단계 일 때는 동작 안함
        if (GlobalData.currentLevel == 3)
            return;

        //화면 끝까지 가는데 걸리는 시간 - 디버깅으로 확인한 결과 30FPS 기준 대략 계산식
        float moveTime = (stageEndWalls[GlobalData.currentLevel].transform.position.x /
                          (GlobalData.scrollSpeed * 0.3f / 10) / 60 / 30);

        // Integer division: levels 0 to 2 give (1..3)/4 = 0, so stageNumber is 3 here.
        int stageNumber = (GlobalData.currentLevel + 1) / 4 + 3;

        Debug.Log("current speed : " + GlobalData.scrollSpeed);

        //진행중이던 스크롤 스톱
        stages[GlobalData.currentLevel].StopCreateScrollObjects();

        GlobalData.isChangeStage = true;

        //관통구간 끝 벽 등장
        stageEndWalls[GlobalData.currentLevel].SetActive(true);

        GlobalData.bullet.EndEvent();

        //관통 구간 성공
        if (GlobalData.scrollSpeed > GlobalData.throughWallSpeedLimit)
        {
            if (GlobalData.currentLevel != 3)
            {
                //벽 움직임
                stageEndWalls[GlobalData.currentLevel].transform.DOMoveX(0, moveTime / 1.2f).SetEase(Ease.Linear)
                    .OnComplete(OnChangeStage);
                // Moving Y to its current value changes nothing; this tween only times OnCrashWall
                // at moveTime/1.8.
                stageEndWalls[GlobalData.currentLevel].transform.DOMoveY(stageEndWalls[GlobalData.currentLevel].transform.position.y, moveTime / 1.8f)
                    .OnComplete(OnCrashWall);//벽 좁아짐 
                stageEndWalls[GlobalData.currentLevel].transform.DOMoveX(-111, moveTime).SetEase(Ease.Linear).SetDelay(moveTime / 2)
                    .OnComplete(OnCompleteEndWallTween); //왼쪽으로 밀림

                // 카메라 움직임
                cameraHandler.changeLevel(GlobalData.currentLevel + 1);

                PlayBGM(GlobalData.currentLevel + 1);
            }


            // When the menu's selected stage differs, progress is set and the title panel, the
            // menu and GlobalData.currentStage all switch to this stage.
            if (GlobalData.menu.stageTitlePanel.currentSelectStage != stageNumber)
            {
                Debug.Log("현재 플레이중인 스테이지는 : " + stageNumber);

                GlobalDataHandler.SetProgressStage(stageNumber);
                GlobalData.menu.stageTitlePanel.SetProgressStage();
                GlobalData.menu.stageTitlePanel.DeselectMotion(GlobalData.menu.stageTitlePanel.currentSelectStage);
                GlobalData.menu.stageTitlePanel.ChangeStage(stageNumber);
                GlobalData.menu.currentSelectStageNum = stageNumber;
                GlobalData.menu.stageTitlePanel.currentSelectStage = stageNumber;

                GlobalData.currentStage = stageNumber;
            }
        }
        else //관통 구간 실패 -> 물리 현실 구현
        {
            // Failed pass: the bullet eases to x 4 while the wall slides to 16.67 over half of
            // moveTime, and then failToThroughWall runs.
            GlobalData.bullet.transform.DOMoveX(4f, moveTime / 2).SetEase(Ease.InQuad);
            //벽까지 이동
            stageEndWalls[GlobalData.currentLevel].transform.DOMoveX(16.67f, moveTime / 2).SetEase(Ease.Linear)
                .OnComplete(failToThroughWall);
        }
    }


    public override void failToThroughWall()
    {
        base.failToThroughWall();

        GlobalData.bullet.bulletSound.HitWall();

        //탄환 스탑
        GlobalData.currentStageStatus = GameStatus.FLY_END;
        GlobalData.scrollSpeed = 0;
        // The bullet settles to x 0 and falls to y -1.76 over one second before ThrowEndAnimation.
        GlobalData.bullet.transform.DOMoveX(0, 1).SetEase(Ease.OutExpo);
        GlobalData.bullet.transform.DOMoveY(-1.76f, 1).SetEase(Ease.InCubic).OnComplete(GlobalData.bullet.ThrowEndAnimation);

        CreateCrack();
    }

    void CreateCrack()
    {
        GameObject newCrack;
        newCrack = Instantiate(wallCrash.wallCrack, GlobalData.bullet.transform.position, new Quaternion()) as GameObject;
        newCrack.transform.SetParent(stageEndWalls[GlobalData.currentLevel].transform);
        // Parenting keeps the world position, then local x and z are overwritten, so the crack
        // sits on the wall face at the bullet's height.
        newCrack.transform.localPosition = new Vector3(-18.67f, newCrack.transform.localPosition.y, -0.5f);
    }

    void CreateCrackHole()
    {
        GameObject newCrackHole;
        newCrackHole = Instantiate(wallCrash.wallCrackHole, GlobalData.bullet.transform.position, new Quaternion()) as GameObject;
        newCrackHole.transform.SetParent(stageEndWalls[GlobalData.currentLevel].transform);
        newCrackHole.transform.localPosition = new Vector3(-18.67f, newCrackHole.transform.localPosition.y, -0.5f);
    }

    void OnCrashWall()
    {
        //충돌 소리
        GlobalData.bullet.bulletSound.CrashWall();

        //깨진 파편 생성
        CreateCrackHole();
    }

    void OnCompleteEndWallTween()
    {
        // Uses currentLevel - 1 because OnChangeStage has already advanced the level by the time
        // this tween ends.
        Destroy(stageEndWalls[GlobalData.currentLevel - 1].gameObject);

        //관통 가능
        GlobalData.isChangeStage = false;
        GlobalData.bullet.isBoost = false;
    }

    void OnChangeStage()
    {
        Destroy(stages[GlobalData.currentLevel].gameObject);
        stages[GlobalData.currentLevel + 1].gameObject.SetActive(true);
        stages[GlobalData.currentLevel + 1].StartCreateScrollObjects();
        GlobalData.currentLevel++;

        // Passing a wall costs speed: throughWallSpeedReduce 10 with siegeSpeed 0.4 subtracts 6.
        GlobalData.scrollSpeed -= throughWallSpeedReduce * (1 - UpgradeDataHandler.siegeSpeed);

        // Levels 1 and 2 burst debris and tint the bullet grey; level 3 only bursts debris.
        if (GlobalData.currentLevel == 1)
        {
            wallCrash.Crash();
            bulletSprite.color = new Color32(166, 166, 166, 255);
        }
        else if (GlobalData.currentLevel == 2)
        {
            wallCrash.Crash();
            bulletSprite.color = new Color32(166, 166, 166, 255);
        }
        else if (GlobalData.currentLevel == 3)
        {
            wallCrash.Crash();
        }
    }
}
