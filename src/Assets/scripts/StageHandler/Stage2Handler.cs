/*
 * Runs the stage 2 levels, up to index 7, with the same flow as Stage1Handler. A bullet fast
 * enough breaks the end wall through three tweens whose callbacks crack the wall, swap to the next
 * level and destroy the passed wall. A slower one stops at the wall and ends the run. Progress is
 * saved as stage numbers 2 and 3, derived from the level index.
 */
using DG.Tweening;
using UnityEngine;

public class Stage2Handler : StageHandler
{
    public Stage2CameraHandler cameraHandler;

    public StageObject[] stages;

    public GameObject[] stageEndWalls;

    SpriteRenderer bulletSprite;

    WallCrashHandler wallCrash;

    void Awake()
    {
        DOTween.Init();

        GlobalData.stage = this;
        wallCrash = GetComponent<WallCrashHandler>();

        // A limit of 120 with siegeSpeed 0.5 is stored as 120 × 0.75 = 90.
        GlobalData.throughWallSpeedLimit = throughWallSpeedLimit * (1 - 0.5f * UpgradeDataHandler.siegeSpeed);

        InitBGM();
        SwayAnalystic.StartStage(2);
    }

    void Start()
    {
        // Starts at 1 so that level 0 stays active for the run.
        for (int i = 1; i < stages.Length; i++)
        {
            stages[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < stageEndWalls.Length; i++)
        {
            stageEndWalls[i].gameObject.SetActive(false);
        }

        GlobalData.currentLevel = 0;

        stages[0].gameObject.SetActive(true);
        stages[GlobalData.currentLevel].StartCreateScrollObjects();

        // Only cached here; the bullet keeps its tint until OnChangeStage recolours it at level 1
        // or 2.
        bulletSprite = GlobalData.bullet.gameObject.GetComponentInChildren<SpriteRenderer>();
        PlayBGM(0);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space) && !GlobalData.isChangeStage)
        {
            NextStage();
        }
    }

    public override void NextStage()
    {
        // Level 7 is the last one here, so there is no wall to pass.
        if(GlobalData.currentLevel == 7)
        {
            return;
        }

        // The offset of 2 maps levels 0–2 to stage 2 and levels 3–6 to stage 3.
        int nextStageNum = (GlobalData.currentLevel + 1) / 4 + 2;       // 스테이지 값

        // A wall at x = 60 with scrollSpeed 200 gives 60 / 6 / 60 / 30 ≈ 0.0056. A lower speed
        // stretches every tween below by the same factor.
        float moveTime = stageEndWalls[GlobalData.currentLevel].transform.position.x / (GlobalData.scrollSpeed * 0.3f / 10f) / 60f / 30f;

        Debug.Log("current speed : " + GlobalData.scrollSpeed);

        // Spawning stops and the flag is set before any tween starts, so Update cannot begin
        // another transition in the meantime.
        stages[GlobalData.currentLevel].StopCreateScrollObjects();
        GlobalData.isChangeStage = true;
        stageEndWalls[GlobalData.currentLevel].SetActive(true);
        GlobalData.bullet.EndEvent();

        // The test is strictly greater, so a speed equal to the limit fails.
        if (GlobalData.scrollSpeed > GlobalData.throughWallSpeedLimit)
        {
            if (GlobalData.currentLevel != 7)
            {
                // The wall reaches x = 0 at moveTime/1.2, where the level swaps. The Y tween to
                // its current y moves nothing and just fires OnCrashWall at moveTime/1.8. The last
                // X tween starts at moveTime/2 and ends with cleanup at 1.5 × moveTime.
                stageEndWalls[GlobalData.currentLevel].transform.DOMoveX(0, moveTime / 1.2f).SetEase(Ease.Linear)
                    .OnComplete(OnChangeStage);
                stageEndWalls[GlobalData.currentLevel].transform.DOMoveY(stageEndWalls[GlobalData.currentLevel].transform.position.y, moveTime / 1.8f)
                    .OnComplete(OnCrashWall);
                stageEndWalls[GlobalData.currentLevel].transform.DOMoveX(-111, moveTime).SetEase(Ease.Linear).SetDelay(moveTime / 2)
                    .OnComplete(OnCompleteEndWallTween);

                cameraHandler.changeLevel(GlobalData.currentLevel + 1);
                PlayBGM(GlobalData.currentLevel + 1);
            }

            
            // 기존의 스테이지와 비교했을 때 선택했던 스테이지보다 더 높으면 터치슬라이더 갱신
            if (GlobalData.menu.stageTitlePanel.currentSelectStage != nextStageNum)
            {
                Debug.Log("현재 플레이중인 스테이지는 : " + nextStageNum);
                // The new stage is saved first, then the title panel refreshes from it before its
                // selection moves.
                GlobalDataHandler.SetProgressStage(nextStageNum);
                GlobalData.menu.stageTitlePanel.SetProgressStage();

                GlobalData.menu.stageTitlePanel.DeselectMotion(GlobalData.menu.stageTitlePanel.currentSelectStage);
                GlobalData.menu.stageTitlePanel.ChangeStage(nextStageNum);
                GlobalData.menu.currentSelectStageNum = nextStageNum;
                GlobalData.menu.stageTitlePanel.currentSelectStage = nextStageNum;
                GlobalData.currentStage = nextStageNum;
            }
        }
        else
        {
            // The bullet and wall close in over half of moveTime before the failure handling runs.
            GlobalData.bullet.transform.DOMoveX(4, moveTime / 2).SetEase(Ease.InQuad);
            stageEndWalls[GlobalData.currentLevel].transform.DOMoveX(16.67f, moveTime / 2).SetEase(Ease.Linear)
                .OnComplete(failToThroughWall);
        }

    }

    /// <summary>
    /// Runs after the base failure handling and adds the hit sound, FLY_END status and a zero
    /// scroll speed, while the bullet drops to y = −1.76.
    /// </summary>
    public override void failToThroughWall()
	{
        base.failToThroughWall();

        GlobalData.bullet.bulletSound.HitWall();
        GlobalData.currentStageStatus = GameStatus.FLY_END;
        GlobalData.scrollSpeed = 0;
        GlobalData.bullet.transform.DOMoveX(0f, 1f).SetEase(Ease.OutExpo);
        GlobalData.bullet.transform.DOMoveY(-1.76f, 1f).SetEase(Ease.InCubic)
            .OnComplete(GlobalData.bullet.ThrowEndAnimation);

        CreateCrack();

    }

    /// <summary>
    /// The crack keeps the bullet's height but takes a fixed local x and z on the current wall.
    /// </summary>
    private void CreateCrack()
    {
        GameObject wallCrackObject = Instantiate(wallCrash.wallCrack, GlobalData.bullet.transform.position, new Quaternion()) as GameObject;
        wallCrackObject.transform.SetParent(stageEndWalls[GlobalData.currentLevel].transform);
		wallCrackObject.transform.localPosition = new Vector3(-18.67f, wallCrackObject.transform.localPosition.y, -0.5f);
    }

    private void CreateCrackHole()
    {
        GameObject wallCrackObject = Instantiate(wallCrash.wallCrackHole, GlobalData.bullet.transform.position, new Quaternion()) as GameObject;
        wallCrackObject.transform.SetParent(stageEndWalls[GlobalData.currentLevel].transform);
		wallCrackObject.transform.localPosition = new Vector3(-18.67f, wallCrackObject.transform.localPosition.y, -0.5f);
    }

    void OnCrashWall()
    {
        GlobalData.bullet.bulletSound.CrashWall();
        CreateCrackHole();
    }

    void OnCompleteEndWallTween()
    {
        // OnChangeStage has already incremented currentLevel by this point, so the passed wall is
        // one index back.
        Destroy(stageEndWalls[GlobalData.currentLevel - 1].gameObject);
        GlobalData.isChangeStage = false;
        GlobalData.bullet.isBoost = false;
    }

    void OnChangeStage()
    {
        // Called when the wall reaches x = 0. The old level is destroyed and the next one
        // activated before currentLevel moves on, since both use the pre-increment index.
        Destroy(stages[GlobalData.currentLevel].gameObject);
        stages[GlobalData.currentLevel + 1].gameObject.SetActive(true);
        stages[GlobalData.currentLevel + 1].StartCreateScrollObjects();
        GlobalData.currentLevel++;
        // Like stage 1, each wall removes throughWallSpeedReduce, scaled down by siegeSpeed.
        GlobalData.scrollSpeed -= throughWallSpeedReduce*(1 - UpgradeDataHandler.siegeSpeed);

        // Levels 1 and 2 reset the bullet tint to grey; from level 4 on, no crash effect plays.
        if(GlobalData.currentLevel == 1)
        {
            wallCrash.Crash();
            bulletSprite.color = new Color32(0xa6, 0xa6, 0xa6, 0xff);
           
        }
        else if(GlobalData.currentLevel == 2)
        {
            wallCrash.Crash();
            bulletSprite.color = new Color32(0xa6, 0xa6, 0xa6, 0xff);
            
        }else if(GlobalData.currentLevel == 3)
        {
            wallCrash.Crash();
        }
    }
}
