/*
 * Runs the first stage's level flow: it shows one level's scrolling content at a time, reacts to
 * Space by starting a level change, and plays rain, lightning, music and bullet tints per level.
 * NextStage compares GlobalData.scrollSpeed with the upgrade-scaled limit set in Awake. If the
 * speed is above it, three DOTween callbacks break through the level's end wall; otherwise the
 * bullet is stopped by the wall. GlobalData.isChangeStage is set by NextStage and cleared only in
 * OnCompleteEndWallTween, which blocks Space and lightning during the change.
 */
using UnityEngine;

using DG.Tweening;

public class Stage0Handler : StageHandler {
	public Stage0CameraHandler cameraHandler;
	public ParticleSystem rainParticle;
	
	public StageObject[] stages;
	
	public GameObject[] stageEndWalls;
	public GameObject[] graphics;

	SpriteRenderer bulletSprite;
	WallCrashHandler wallCrash;
	/// <summary>
	/// Frame counter and its target for the lightning effect; both advance only while on level 2
	/// and not changing stage.
	/// </summary>
	private int lightingInterval;	
	private int lightningTargetInterval = 50;
	
	void Awake() {
		DOTween.Init();
		GlobalData.stage = this;
		wallCrash = GetComponent<WallCrashHandler>();
		// Upgrades lower the break-through limit, e.g. siegeSpeed 0.4 gives the inherited
		// throughWallSpeedLimit times 0.8.
		GlobalData.throughWallSpeedLimit = throughWallSpeedLimit * (1-0.5f*UpgradeDataHandler.siegeSpeed);
		InitBGM();
		SwayAnalystic.StartStage(0);
	}

	// Use this for initialization
	void Start () {
		// Starts at 1 so only stage 0 stays active; later stages are activated one by one in
		// OnChangeStage.
		for(int i=1;i<stages.Length;i++) {
			stages[i].gameObject.SetActive(false);
		}
		for(int i=0;i<stageEndWalls.Length;i++) {
			stageEndWalls[i].gameObject.SetActive(false);
		}
		GlobalData.currentLevel = 0;
		
		stages[GlobalData.currentLevel].gameObject.SetActive(true);
		
		
		stages[GlobalData.currentLevel].StartCreateScrollObjects();
		
		PlayBGM(0);

		if(!GlobalData.graphicEnabled) {
			for(int i=0;i<graphics.Length;i++) {
				if(graphics[i])
					graphics[i].SetActive(false);
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.Space) && !GlobalData.isChangeStage) {
			NextStage();
		}

		if(GlobalData.currentLevel == 2 && !GlobalData.isChangeStage) {
			lightingInterval++;
			
			// Counted in frames, not seconds; the integer Random.Range excludes its maximum, so
			// the next wait is 30 to 499 frames.
			if(lightingInterval>=lightningTargetInterval)
			{
				cameraHandler.lightning();
				lightningTargetInterval = Random.Range(30, 500);
				lightingInterval = 0;
			}
		}
	}

	public override void GraphicEnable(bool value){
		base.GraphicEnable(value);
		for(int i=0;i<graphics.Length;i++) {
			if(graphics[i])
				graphics[i].SetActive(value);
		}
	}
	
	public override void NextStage() {
		if(GlobalData.currentLevel == 15) //last stage
			return;
	
		// Integer division groups four levels per menu stage, e.g. leaving level 3 gives (3+1)/4 =
		// 1 and leaving level 5 gives 1.
		int nextStageNum = (GlobalData.currentLevel+1)/4;
		
		// The wall's x distance is scaled by the scroll speed, e.g. x 180 at speed 10 gives
		// 180/0.3/60/30 ≈ 0.33.
		float moveTime = stageEndWalls[GlobalData.currentLevel].transform.position.x/(GlobalData.scrollSpeed*0.3f/10)/60/30;
		
		Debug.Log("current speed : "+GlobalData.scrollSpeed);
					
		stages[GlobalData.currentLevel].StopCreateScrollObjects();
		
		GlobalData.isChangeStage = true;
		
		stageEndWalls[GlobalData.currentLevel].SetActive(true);
		
		GlobalData.bullet.EndEvent();
		
		if(GlobalData.scrollSpeed > GlobalData.throughWallSpeedLimit) {
			Debug.Log("currentLevel : "+GlobalData.currentLevel);
			if(GlobalData.currentLevel != 15) {
				// The callbacks fire in this order: OnCrashWall at moveTime/1.8, OnChangeStage at
				// moveTime/1.2, OnCompleteEndWallTween at 1.5×moveTime. Each reads currentLevel,
				// which OnChangeStage increments partway through.
				stageEndWalls[GlobalData.currentLevel].transform.DOMoveX(0f, (moveTime/1.2f)).SetEase(Ease.Linear).OnComplete(OnChangeStage);

				// The target Y equals the current Y, so this tween only works as a timer for
				// OnCrashWall.
				stageEndWalls[GlobalData.currentLevel].transform.DOMoveY(stageEndWalls[GlobalData.currentLevel].transform.position.y, (moveTime/1.8f)).OnComplete(OnCrashWall);
				stageEndWalls[GlobalData.currentLevel].transform.DOMoveX(-111f, moveTime).SetDelay((moveTime/2f)).SetEase(Ease.Linear).OnComplete(OnCompleteEndWallTween);

				cameraHandler.changeLevel(GlobalData.currentLevel+1);
				PlayBGM(GlobalData.currentLevel+1);
			}
			// The menu is updated only when the level change enters a different four-level group.
			if(GlobalData.menu.stageTitlePanel.currentSelectStage !=  nextStageNum)
			{
				Debug.Log("현재 플레이중인 스테이지는 : "+nextStageNum+" , "+GlobalData.timer.totalDistance);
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
			// The bullet and the wall move toward each other for moveTime/2, and then
			// failToThroughWall ends the run.
			GlobalData.bullet.transform.DOMoveX(4f, (moveTime/2f)).SetEase(Ease.InQuad);
			stageEndWalls[GlobalData.currentLevel].transform.DOMoveX(16.67f, moveTime/2f).SetEase(Ease.Linear).OnComplete(failToThroughWall);
			
		}
	}
	
	public override void failToThroughWall() {
		base.failToThroughWall();
		
		GlobalData.currentStageStatus = GameStatus.FLY_END;
		
		GlobalData.scrollSpeed = 0;
		
		// The bullet snaps back and drops to the ground over one second, and then its end
		// animation plays.
		GlobalData.bullet.transform.DOMoveX(0, 1f).SetEase(Ease.OutExpo);
		
		GlobalData.bullet.bulletSound.HitWall();
		GlobalData.bullet.transform.DOMoveY(-1.76f, 1f).SetEase(Ease.InCubic).OnComplete(GlobalData.bullet.ThrowEndAnimation);
		
		CreateCrack();
	}
	
	void CreateCrack() {
		GameObject crack = Instantiate(wallCrash.wallCrack, GlobalData.bullet.transform.position, new Quaternion()) as GameObject;
		crack.transform.SetParent(stageEndWalls[GlobalData.currentLevel].transform);
		
		// Sets the crack's local x and depth on the wall; the local y stays as it was from the
		// bullet's height at spawn.
		crack.transform.localPosition = new Vector3(-18.67f, crack.transform.localPosition.y, -0.5f);
	}
	
	void CreateCrackHole() {
		GameObject crack = Instantiate(wallCrash.wallCrackHole, GlobalData.bullet.transform.position, new Quaternion()) as GameObject;
		crack.transform.SetParent(stageEndWalls[GlobalData.currentLevel].transform);
		
		crack.transform.localPosition = new Vector3(-18.67f, crack.transform.localPosition.y, -0.5f);
	}
	
	void OnCrashWall() {
		GlobalData.bullet.bulletSound.CrashWall();
		CreateCrackHole();
	}
	
	void OnCompleteEndWallTween() {
		GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_PLACEHOLDER", 100f);
		// OnChangeStage has already incremented currentLevel, so currentLevel-1 is the wall that
		// was just passed.
		Destroy(stageEndWalls[GlobalData.currentLevel-1].gameObject);
		// This re-enables Space-triggered changes and level-2 lightning in Update.
		GlobalData.isChangeStage = false;
		GlobalData.bullet.isBoost = false;
	}
	
	void OnChangeStage() {
		bulletSprite = GlobalData.bullet.gameObject.GetComponentInChildren<SpriteRenderer>();
		
		Destroy(stages[GlobalData.currentLevel].gameObject);
		
		stages[GlobalData.currentLevel+1].gameObject.SetActive(true);
		
		stages[GlobalData.currentLevel+1].StartCreateScrollObjects();
		
		// The increment comes after the old stage is destroyed and the next one is started,
		// because both lines index with the old level.
		GlobalData.currentLevel++;
		
		// The siege upgrade softens the loss, e.g. siegeSpeed 0.5 keeps 0.75 of
		// throughWallSpeedReduce.
		GlobalData.scrollSpeed -= throughWallSpeedReduce*(1-UpgradeDataHandler.siegeSpeed/2);
		
		wallCrash.Crash();
		
		// Levels 1 to 4 tint the bullet; level 2 also starts rain, level 7 only starts rain, and
		// other levels keep the current tint.
		if(GlobalData.currentLevel == 1) {
			bulletSprite.color = new Color32(82,38,38,255);
			
		} else if(GlobalData.currentLevel == 2) {
			bulletSprite.color = new Color32(150,150,150,255);
			
			rainParticle.Play();
		} else if(GlobalData.currentLevel == 3) {
			bulletSprite.color = new Color32(83,98,112,255);
			
		} else if(GlobalData.currentLevel == 4) {
			bulletSprite.color = new Color32(166,166,166,255);
			
		} else if(GlobalData.currentLevel == 7) {
			rainParticle.Play();
		}
		
	}
}
