/*
 * Static state shared across scenes and scripts: physics tuning values, current stage and menu
 * state, and references each handler registers itself into, such as gameHandler, bullet and
 * loadingScreen. Those references stay null until their owners assign them.
 */
using UnityEngine;

public class GlobalData {
	public static float scrollSpeed;
	public static float speedLimit;
	public static float frictionalForce = 0.01f;
	public static float bounceFrictional = 0.3f;
	public static float scrollFrictional = 0.3f;
	public static float gravity = 0.01f;
	public static float itemDuration = 4f;
	public static float throughWallSpeedLimit = 0.7f;
	public static float booster = 0.1f;
	/// <summary>
	/// Stage status starts as READY. GameHandler.ready sets it to READY again for each new throw,
	/// and fire moves it forward.
	/// </summary>
	public static string currentStageStatus = GameStatus.READY;
	/// <summary>
	/// GameHandler.Awake assigns groundY.
	/// </summary>
	public static float groundY;
	public static float endScrollSpeed = 0.1f;
	public static Camera camera;
	public static StageCameraHandler stageCamera;
	public static float distance;
	public static int currentLevel;
	public static bool soundEnabled = true;
	public static bool graphicEnabled = true;
	public static bool isChangeStage;
	public static int currentStage;
	public static string currentMenuStatus;
	public static SystemLanguage phoneLanguage;
	public static int gold = 100;
	
	public static string gunName;
	public static string bulletName;
	public static GunHandler gun;
	public static BulletHandler bullet;
	public static GameHandler gameHandler;

	public static MenuHandler menu;
	public static StageHandler stage;
	public static StageUIHandler stageUI;
	public static BoosterPanelHandler boosterUI;
	public static ProgressPanelHandler progressUI;
	public static GoldPanelHandler goldUI;
	public static TimePanelHandler timer;
	public static InfoPanelHandler infoUI;
	public static BulletDurabilityPanelHandler durabilityUI;
	public static LoadingScreenHandler loadingScreen;
	public static TutorialsHandler tutorials;
	public static AchievementHandler achievement;
	public static PausePanelHandler pauseHandler;

	/// <summary>
	/// When startItem2 is set, GameHandler raises the speed cap and GunHandler raises launch power,
	/// each by a factor of 1.5.
	/// </summary>
	public static bool	startItem0;
	public static bool	startItem1;
	public static bool	startItem2;

	public static int startStage;
	public static int totalGold;

	public static bool isPause;
	public static bool isNoADPurchased;

	public static RectTransform canvasRect;
}
