/*
 * Animates a header made of a background, title, level label and icons between three layouts:
 * resting, selected (with back and play buttons, progress bar and panel) and a full-height loading
 * layout. It also recolors and relabels the header per level. Start records the resting positions
 * and a screen-ratio factor, scaleY, that multiplies most later target offsets, so the motion
 * methods rely on Start having run. Most layout tweens are tagged with the object's name, and each
 * motion method first kills that tag, so a new motion replaces an unfinished one. Loading runs
 * PrepareLoading, whose last tween hands control to menu.loadingStart, and then LoadingComplete,
 * which restores the menu layout or hides the controls depending on menu.loadingTarget.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class StageTitleHandler : MonoBehaviour {

	public RectTransform container;
	public RectTransform bgRect;
	public Image bg;
	public Image bgLeft;
	public Text title;
	public Text stageNum;
	public Image completeIcon;
	public Image playingIcon;
	public Image lockIcon;
	/// <summary>
	/// ChangeLevel indexes both color arrays by targetLevel and Start uses index 0, so each array
	/// needs an entry for every targetLevel passed in.
	/// </summary>
	public Color32[] bgColors;
	public Color32[] titleColors;
	public RectTransform rectTransform;
	public ProgressBarHandler progressBar;
	public UIPanelHandler uiPanel;
	public BackButtonHandler backButton;
	public PlayButtonHandler playButton;
	public IconsHandler icons;
	public RectTransform loadingRect;
	public RectTransform loadingTxt;
	public MenuHandler menu;
	public GameObject touchArea;
	/// <summary>
	/// A value of zero keeps the play button's gold panel hidden in SetStageStatus, and any value
	/// at or below zero leaves the button's fade untouched in SetPurchaseStartable.
	/// </summary>
	public int startGold;

	/// <summary>
	/// Resting values read in Start. DeselectMotion and LoadingComplete tween back to these, so
	/// they must be captured before any motion moves the elements.
	/// </summary>
	float oriY;
	float bgOriScaleY;
	float bgOriY;
	float titleOriX;
	float stageNumOriX;
	float iconsOriX;
	float loadingTxtOriX;

	/// <summary>
	/// Set once in Start from the camera's pixel size. It scales the buttons and multiplies most
	/// target offsets so positions follow the screen's shape.
	/// </summary>
	float scaleY;
	/// <summary>
	/// Captured in Awake, before any tween runs, so DeactivateButtons can put the lock icon and the
	/// icons row back after ActivateButtons shifts them.
	/// </summary>
	Vector3 lockOriScale;
	float lockOriX;

	void Awake(){
		lockOriScale = lockIcon.rectTransform.localScale;
		lockOriX = icons.rectTransform.localPosition.x;

		// All three state icons start hidden, and SetStageStatus turns on the ones that match the
		// stage state.
		completeIcon.enabled = false;
		playingIcon.enabled = false;
		lockIcon.enabled = false;

		// The gold label is filled in Awake, so it is already set when SetStageStatus later shows
		// the gold panel.
		playButton.goldText.text = startGold.ToString();
	}

	// Use this for initialization
	void Start () {
		// The header starts in the index 0 colors, the same colors ChangeLevel(0) produces.
		bg.color = bgColors[0];
		bgLeft.color = bgColors[0];
		title.color  = titleColors[0];

		// Worked values: 1920x1080 gives a ratio of 1.7778 and scaleY 1; 1440x1080 gives 1.3333
		// and scaleY 1.3333; 2560x1080 gives 2.3704 and scaleY 0.75. Relatively narrower screens
		// therefore get larger buttons and offsets.
		scaleY = 1.7777778f / ((float)Camera.main.pixelWidth / (float)Camera.main.pixelHeight);
		// These reads come before any tween in this class moves the elements, so they hold the
		// resting layout that later motions return to.
		oriY = container.anchoredPosition.y;
		bgOriScaleY = bgRect.localScale.y;
		bgOriY = bgRect.localPosition.y;
		titleOriX = title.rectTransform.localPosition.x;
		stageNumOriX = stageNum.rectTransform.localPosition.x;
		iconsOriX = icons.rectTransform.localPosition.x;
		loadingTxtOriX = loadingTxt.localPosition.x;

		// Both buttons grow in x and y by scaleY, and z is kept.
		backButton.rectTransform.localScale = new Vector3(backButton.rectTransform.localScale.x*scaleY, backButton.rectTransform.localScale.y*scaleY, backButton.rectTransform.localScale.z);
		playButton.rectTransform.localScale = new Vector3(playButton.rectTransform.localScale.x*scaleY, playButton.rectTransform.localScale.y*scaleY, playButton.rectTransform.localScale.z);

		// -84*scaleY is the buttons' hidden position. ActivateButtons slides them to y 0, and
		// DeactivateButtons returns them to this same value.
		backButton.rectTransform.anchoredPosition = new Vector2(backButton.rectTransform.anchoredPosition.x, -84*scaleY);
		playButton.rectTransform.anchoredPosition = new Vector2(playButton.rectTransform.anchoredPosition.x, -84*scaleY);

		// A zero scale keeps the spinner invisible until PrepareLoading scales it up.
		loadingRect.localScale = Vector3.zero;
		// The spinner shifts by 80*(scaleY-1): no shift at scaleY 1, about +26.7 at 1.3333, and
		// -20 at 0.75.
		loadingRect.anchoredPosition = new Vector2(loadingRect.anchoredPosition.x+(80*(scaleY-1)), loadingRect.anchoredPosition.y);
		loadingTxt.gameObject.SetActive(false);

		// The first label is the level-1 text for the device language, and any language not listed
		// falls to the last branch. ChangeLevel rewrites this label later.
		if(GlobalData.phoneLanguage == SystemLanguage.English){
			stageNum.text = "level 1";

		}
		else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
			stageNum.text = "レベル 1";
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
			stageNum.text = "Nivel 1";
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
			stageNum.text = "一等";
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
			stageNum.text = "一等";
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
			stageNum.text = "1 уровень";
		}
		else if(GlobalData.phoneLanguage == SystemLanguage.French){
			stageNum.text = "Level 1";
		}
		else{
			stageNum.text = "level 1";
		}
	}

	/// <summary>
	/// Moves into the same selected layout as SelectMotion but leaves the progress bar and panel
	/// alone. It stores GlobalData.currentStage as the current stage index and brings the buttons
	/// in.
	/// </summary>
	public void ChangeStage(){
		float tweenTime = 0.3f;

		// Kill(name) stops only tweens given SetId(name), so the untagged button, color and
		// progress-bar tweens keep running. A killed tween does not run its OnComplete.
		DOTween.Kill(name);

		// The touch area stays off while the header is selected; in this class only
		// OnCompleteScorePanelHide turns it back on.
		touchArea.SetActive(false);

		// Container targets are y -145*scaleY over 0.45 s and x -44*scaleY+10*scaleY = -34*scaleY
		// over 0.3 s, which is -145 and -34 at scaleY 1.
		container.DOLocalMoveY(-145*scaleY, tweenTime*1.5f).SetEase(Ease.InOutQuart).SetId(name);
		container.DOLocalMoveX(-44*scaleY+(10*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);

		// Title, level label and icons move right of their resting x by 90*scaleY: 90 at scaleY 1
		// and 120 at 1.3333.
		title.rectTransform.DOLocalMoveX(titleOriX+(80*scaleY)+(10*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);
		stageNum.rectTransform.DOLocalMoveX(stageNumOriX+(80*scaleY)+(10*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);
		icons.rectTransform.DOLocalMoveX(iconsOriX+(80*scaleY)+(10*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);

		// The background widens to x scale 5, grows 30% taller and drops by 0.5*scaleY.
		bgRect.DOScaleY(bgOriScaleY*1.3f, tweenTime).SetEase(Ease.InOutSine).SetId(name);
		bgRect.DOScaleX(5f, tweenTime).SetEase(Ease.InOutSine).SetId(name);
		bgRect.DOLocalMoveY(bgOriY-(0.5f*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);

		StageDataHandler.SetCurrentStageIndex(GlobalData.currentStage);

		ActivateButtons();
	}

	/// <summary>
	/// isInMenu chooses where progress and panel data come from: stored best progress and
	/// SetUIDatas in the menu, or the running game's current progress otherwise. The layout tweens
	/// are the same as in ChangeStage.
	/// </summary>
	public void SelectMotion(bool isInMenu=true){
		float tweenTime = 0.3f;

		DOTween.Kill(name);

		touchArea.SetActive(false);

		container.DOLocalMoveY(-145*scaleY, tweenTime*1.5f).SetEase(Ease.InOutQuart).SetId(name);
		container.DOLocalMoveX(-44*scaleY+(10*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);

		title.rectTransform.DOLocalMoveX(titleOriX+(80*scaleY)+(10*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);
		stageNum.rectTransform.DOLocalMoveX(stageNumOriX+(80*scaleY)+(10*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);
		icons.rectTransform.DOLocalMoveX(iconsOriX+(80*scaleY)+(10*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);

		bgRect.DOScaleY(bgOriScaleY*1.3f, tweenTime).SetEase(Ease.InOutSine).SetId(name);
		bgRect.DOScaleX(5f, tweenTime).SetEase(Ease.InOutSine).SetId(name);
		bgRect.DOLocalMoveY(bgOriY-(0.5f*scaleY), tweenTime).SetEase(Ease.InOutSine).SetId(name);
		
		ActivateButtons();

		StageDataHandler.SetCurrentStageIndex(GlobalData.currentStage);

		// In the menu the bar shows the stored best progress with a timed reveal. In game it shows
		// the progress of the current run through the in-game display.
		if(isInMenu){
			progressBar.progressNum = StageDataHandler.bestProgress;
			progressBar.ShowProgressBar(tweenTime);
		}
		else{
			progressBar.progressNum = GlobalData.progressUI.currentProgressNum;
			progressBar.ShowProgressBarInGame();
		}
		// The panel is enabled and reset to its default position before it slides to y 0. The 0.15
		// s delay (tweenTime/2) starts it after the container has begun moving.
		uiPanel.gameObject.SetActive(true);
		uiPanel.SetDefaultPosition();
		uiPanel.rectTransform.DOLocalMoveY(0, tweenTime).SetEase(Ease.InOutQuart).SetDelay(tweenTime/2).SetId(name);

		// Both SelectMotion and DeselectMotion reset currentIndex to 1, so the panel always opens
		// on the same index.
		uiPanel.currentIndex = 1;

		if(isInMenu){
			uiPanel.SetUIDatas();			
		}

		// CheckItemBuyable runs in both modes, even though the panel data is refreshed only in the
		// menu.
		uiPanel.CheckItemBuyable();
	}

	/// <summary>
	/// Reverses the selected layout. It tweens every element back to the resting values cached in
	/// Start, hides the buttons and progress bar, and lifts the panel away.
	/// </summary>
	public void DeselectMotion(){
		float tweenTime = 0.3f;
		
		DOTween.Kill(name);

		container.DOLocalMoveX(0, tweenTime).SetEase(Ease.InOutSine).SetId(name);
		container.DOLocalMoveY(oriY, tweenTime*1.5f).SetEase(Ease.InOutQuart).SetId(name);

		title.rectTransform.DOLocalMoveX(titleOriX, tweenTime).SetEase(Ease.InOutSine).SetId(name);
		stageNum.rectTransform.DOLocalMoveX(stageNumOriX, tweenTime).SetEase(Ease.InOutSine).SetId(name);
		icons.rectTransform.DOLocalMoveX(iconsOriX, tweenTime).SetEase(Ease.InOutSine).SetId(name);

		bgRect.DOScaleY(bgOriScaleY, tweenTime).SetEase(Ease.InOutSine).SetId(name);
		// The x scale returns over 0.45 s while the y scale returns over 0.3 s, so the width
		// shrinks after the height has settled.
		bgRect.DOScaleX(1f, tweenTime*1.5f).SetEase(Ease.InOutSine).SetId(name);
		bgRect.DOLocalMoveY(bgOriY, tweenTime).SetEase(Ease.InOutSine).SetId(name);

		DeactivateButtons();

		progressBar.HideProgressBar(tweenTime*1.5f);
		
		// The panel rises to 350*scaleY. Its OnComplete turns the touch area back on and disables
		// the panel, but if another motion kills the name tag first, neither happens from here.
		uiPanel.rectTransform.DOLocalMoveY(350*scaleY, tweenTime).SetEase(Ease.InOutQuart).OnComplete(OnCompleteScorePanelHide).SetId(name);

		uiPanel.currentIndex = 1;
	}

	/// <summary>
	/// Switches to the loading layout: the header rises and the background stretches, the loading
	/// text slides in and the spinner appears. When the text tween ends, the actual load starts
	/// through OnCompletePrepareLoading.
	/// </summary>
	public void PrepareLoading(){
		float tweenTime = 0.5f;

		DOTween.Kill(name);
		// The spinner runs under its own id, so the Kill(name) in LoadingComplete leaves it
		// spinning. It is stopped only here, and the angle reset starts each new spin from 0.
		DOTween.Kill(name+"loadingRotation");

		loadingRect.eulerAngles = new Vector3(0,0,0);

		// SetUpdate(UpdateType.Normal, true) makes these tweens ignore Time.timeScale, so the
		// loading motion still plays when game time is slowed or stopped.
		container.DOLocalMoveY(225*scaleY, tweenTime).SetEase(Ease.InOutQuart).SetUpdate(UpdateType.Normal, true).SetId(name);

		// The background's y scale of 10 is undone by the menu branch of LoadingComplete or by
		// SetPositionForInGame.
		bg.rectTransform.DOScaleY(10f, tweenTime).SetEase(Ease.InOutQuart).SetUpdate(UpdateType.Normal, true).SetId(name);

		// The offset is 60*scaleY+50*(scaleY-1): 60 at scaleY 1 and about 96.7 at 1.3333.
		title.rectTransform.DOLocalMoveX(titleOriX+(60*scaleY)+(50f*(scaleY-1)), tweenTime).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true).SetId(name);
		stageNum.rectTransform.DOLocalMoveX(stageNumOriX+(60*scaleY)+(50f*(scaleY-1)), tweenTime).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true).SetId(name);
		icons.rectTransform.DOLocalMoveX(iconsOriX+(60*scaleY)+(50f*(scaleY-1)), tweenTime).SetEase(Ease.OutQuart).SetUpdate(UpdateType.Normal, true).SetId(name);

		loadingTxt.gameObject.SetActive(true);
		// The loading text slides by 270+120*(scaleY-1): 270 at scaleY 1 and 310 at 1.3333. Its
		// OnComplete after 0.5 s calls menu.loadingStart, so loading begins only once this tween
		// finishes, and not at all if the tween is killed first.
		loadingTxt.DOLocalMoveX(loadingTxtOriX+(270+(120*(scaleY-1))), tweenTime).SetEase(Ease.InOutQuart).SetUpdate(UpdateType.Normal, true).SetId(name).OnComplete(OnCompletePrepareLoading);

		// Over 1 s the spinner grows to x scale scaleY and y scale 1. It also turns -360 degrees
		// per second, and SetLoops(-1) repeats the turn without end.
		loadingRect.DOScale(new Vector3(1f*scaleY,1,1), 1f).SetUpdate(UpdateType.Normal, true).SetId(name);
		loadingRect.DOLocalRotate(new Vector3(0f,0f,-360), 1f, RotateMode.FastBeyond360).SetLoops(-1).SetEase(Ease.Linear).SetUpdate(UpdateType.Normal, true).SetId(name+"loadingRotation");

		// This progress-bar move has no id, so Kill(name) cannot interrupt it.
		progressBar.rectTransform.DOLocalMoveY(-400, tweenTime/2).SetEase(Ease.InOutQuart).SetUpdate(UpdateType.Normal, true);

		DeactivateButtons();

		// ChangeLevel(0) returns the colors to index 0 and relabels the header to the selected
		// stage's first level; for example, currentSelectStageNum 2 gives "Level 9".
		ChangeLevel(0);
	}

	/// <summary>
	/// Ends loading. The spinner shrinks, and the loading text, title, label and icons always tween
	/// back to rest after a 0.1 s delay. Then menu.loadingTarget chooses between restoring the menu
	/// layout and hiding the header's controls.
	/// </summary>
	public void LoadingComplete(){
		float tweenTime = 1f;
		float delay = 0.1f;

		// The spinner's rotation tween has its own id and keeps running after this kill. Only its
		// scale falls to zero, over about 0.33 s.
		DOTween.Kill(name);

		loadingRect.DOScale(Vector3.zero, tweenTime/3).SetId(name).SetDelay(delay);
		loadingTxt.DOLocalMoveX(loadingTxtOriX, tweenTime/3).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay);

		title.rectTransform.DOLocalMoveX(titleOriX, tweenTime/2).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay);
		stageNum.rectTransform.DOLocalMoveX(stageNumOriX, tweenTime/2).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay);
		icons.rectTransform.DOLocalMoveX(iconsOriX, tweenTime/2).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay);

		// This is an exact string comparison; any other target, including null, takes the else
		// branch.
		if(menu.loadingTarget == "menu"){
			// OnStart fires when this container tween actually begins, after the 0.1 s delay. It
			// hides the loading text and calls menu.InitAgain.
			container.DOLocalMoveX(0, tweenTime).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay).OnStart(OnStartReturnMenuMotion);
			container.DOLocalMoveY(oriY, tweenTime/3).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay);

			bg.rectTransform.DOScaleY(1, tweenTime/2).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay);

			bgRect.DOScaleY(bgOriScaleY, tweenTime/3).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay);
			bgRect.DOScaleX(1f, tweenTime/3).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay);
			bgRect.DOLocalMoveY(bgOriY, tweenTime/3).SetEase(Ease.InOutQuart).SetId(name).SetDelay(delay);

			DeactivateButtons();

			uiPanel.rectTransform.DOLocalMoveY(350*scaleY, tweenTime).SetEase(Ease.InOutQuart).OnComplete(OnCompleteScorePanelHide).SetId(name).SetDelay(delay);
			uiPanel.currentIndex = 1;

			// The progress bar goes back to its default position here; PrepareLoading had moved it
			// to y -400.
			progressBar.SetDefaultPosition();
		}
		else{
			// When loading leads anywhere other than the menu, the panel, progress bar and both
			// buttons are switched off. SetPositionForInGame turns the bar and buttons back on,
			// but not the panel.
			uiPanel.gameObject.SetActive(false);
			progressBar.gameObject.SetActive(false);
			backButton.gameObject.SetActive(false);
			playButton.gameObject.SetActive(false);
		}
	}

	void OnStartReturnMenuMotion(){
		loadingTxt.gameObject.SetActive(false);
		menu.InitAgain();
	}

	/// <summary>
	/// Snaps to the selected layout with zero-duration tweens, using the same targets as
	/// ChangeStage and SelectMotion. These tweens have no id, so Kill(name) does not cancel them.
	/// </summary>
	public void SetPositionForInGame(){
		float tweenTime = 0f;

		// The objects that LoadingComplete disabled are turned back on before they are positioned.
		progressBar.gameObject.SetActive(true);
		backButton.gameObject.SetActive(true);
		playButton.gameObject.SetActive(true);

		progressBar.SetPositionForInGame();

		container.DOLocalMoveY(-145*scaleY, tweenTime);
		container.DOLocalMoveX(-44*scaleY+(10*scaleY), tweenTime);

		// Setting the background's y scale back to 1 undoes the stretch of 10 from PrepareLoading.
		bg.rectTransform.DOScaleY(1f, tweenTime);

		title.rectTransform.DOLocalMoveX(titleOriX+(80*scaleY)+(10*scaleY), tweenTime);
		stageNum.rectTransform.DOLocalMoveX(stageNumOriX+(80*scaleY)+(10*scaleY), tweenTime);
		icons.rectTransform.DOLocalMoveX(iconsOriX+(80*scaleY)+(10*scaleY), tweenTime);

		bgRect.DOScaleY(bgOriScaleY*1.3f, tweenTime);
		bgRect.DOScaleX(5f, tweenTime).SetEase(Ease.InOutSine);
		bgRect.DOLocalMoveY(bgOriY-(0.5f*scaleY), tweenTime);

		ActivateButtons();
	}

	/// <summary>
	/// Runs as the OnComplete of the loading-text tween in PrepareLoading. It hides the panel
	/// before the menu starts loading.
	/// </summary>
	void OnCompletePrepareLoading(){
		uiPanel.gameObject.SetActive(false);
		menu.loadingStart();
	}

	/// <summary>
	/// Runs as the OnComplete of the panel's upward tween in DeselectMotion and in the menu branch
	/// of LoadingComplete. It reopens the touch area closed by the select motions.
	/// </summary>
	void OnCompleteScorePanelHide(){
		touchArea.SetActive(true);
		uiPanel.gameObject.SetActive(false);
	}

	/// <summary>
	/// Recolors the header and relabels it for one level of the currently selected stage.
	/// menu.currentSelectStageNum must already hold that stage, because it is read when the label
	/// number is computed.
	/// </summary>
	public void ChangeLevel(int targetLevel, bool isFirst=false){
		float tweenTime = 0.5f;
		
		// With isFirst the color tweens have zero duration, so the new colors appear without a
		// fade.
		if(isFirst){
			tweenTime = 0;
		}

		// Each DOTween.To reads the current color through the getter and writes the in-between
		// values through the setter. targetLevel must be a valid index in both color arrays.
		DOTween.To(()=> this.bg.color, x=> this.bg.color = x, bgColors[targetLevel], tweenTime).SetEase(Ease.OutSine).SetUpdate(UpdateType.Normal, true);
		DOTween.To(()=> this.bgLeft.color, x=> this.bgLeft.color = x, bgColors[targetLevel], tweenTime).SetEase(Ease.OutSine).SetUpdate(UpdateType.Normal, true);
		DOTween.To(()=> this.title.color, x=> this.title.color = x, titleColors[targetLevel], tweenTime).SetEase(Ease.OutSine).SetUpdate(UpdateType.Normal, true);

		// The menu gets the target color at once, while the header fades toward it over tweenTime.
		menu.ChangeUIColors(bgColors[targetLevel]);

		// The label number is n = currentSelectStageNum*4 + targetLevel + 1. Stage 0 with
		// targetLevel 0 gives 1, and stage 2 with targetLevel 1 gives 10. Only n from 1 to 16 has
		// a branch; for any other n the colors still change but the label keeps its old text.
		if((menu.currentSelectStageNum*4)+targetLevel+1 == 1){ //1-1
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "level 1";

			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 1";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 1";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "一等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "一等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "1 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 1";
			}
			else{
				stageNum.text = "level 1";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 2){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 2";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 2";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 2";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "二等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "二等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "2 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 2";
			}
			else{
				stageNum.text = "Level 2";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 3){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 3";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 3";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 3";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "三等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "三等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "3 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 3";
			}
			else{
				stageNum.text = "Level 3";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 4){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 4";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 4";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 4";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "四等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "四等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "4 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 4";
			}
			else{
				stageNum.text = "Level 4";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 5){ //2-1
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 5";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 5";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 5";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "五等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "五等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "5 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 5";
			}
			else{
				stageNum.text = "Level 5";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 6){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 6";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 6";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 6";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "六等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "六等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "6 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 6";
			}
			else{
				stageNum.text = "Level 6";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 7){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 7";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 7";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 7";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "七等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "七等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "7 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 7";
			}
			else{
				stageNum.text = "Level 7";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 8){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 8";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 8";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 8";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "八等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "八等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "8 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 8";
			}
			else{
				stageNum.text = "Level 8";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 9){ //3-1
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 9";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 9";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 9";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "九等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "九等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "9 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 9";
			}
			else{
				stageNum.text = "Level 9";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 10){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 10";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 10";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 10";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "十等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "十等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "10 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 10";
			}
			else{
				stageNum.text = "Level 10";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 11){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 11";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 11";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 11";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "十一等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "十一等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "11 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 11";
			}
			else{
				stageNum.text = "Level 11";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 12){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 12";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 12";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 12";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "十二等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "十二等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "12 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 12";
			}
			else{
				stageNum.text = "Level 12";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 13){ //4-1
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 13";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 13";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 13";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "十三等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "十三等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "13 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 13";
			}
			else{
				stageNum.text = "Level 13";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 14){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 14";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 14";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 14";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "十四等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "十四等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "14 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 14";
			}
			else{
				stageNum.text = "Level 14";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 15){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 15";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 15";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 15";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "十五等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "十五等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "15 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 15";
			}
			else{
				stageNum.text = "Level 15";
			}
		}
		else if((menu.currentSelectStageNum*4)+targetLevel+1 == 16){ 
			if(GlobalData.phoneLanguage == SystemLanguage.English){
				stageNum.text = "Level 16";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Japanese){
				stageNum.text = "レベル 16";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Spanish){
				stageNum.text = "Nivel 16";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Korean){
				stageNum.text = "十六等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified){
				stageNum.text = "十六等";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.Russian){
				stageNum.text = "16 уровень";
			}
			else if(GlobalData.phoneLanguage == SystemLanguage.French){
				stageNum.text = "Level 16";
			}
			else{
				stageNum.text = "Level 16";
			}
		}
	}

	/// <summary>
	/// Applies a state code: 0 shows the complete icon, 1 hides the complete and lock icons, and 2
	/// shows the lock and hides the play button. Any other value skips all three branches, and
	/// every call ends by refreshing the gold fade.
	/// </summary>
	public void SetStageStatus(int value){
		if(value == 0){ //completed
			completeIcon.enabled = true;
			playingIcon.enabled = false;
			lockIcon.enabled = false;

			playButton.gameObject.SetActive(true);

			if(startGold != 0){
				playButton.goldPanel.gameObject.SetActive(true);
			}
		}
		else if(value == 1){ //not completed
			// Code 1 leaves playingIcon as it was, unlike codes 0 and 2, which both switch it off.
			completeIcon.enabled = false;
			lockIcon.enabled = false;

			playButton.gameObject.SetActive(true);

			if(startGold != 0){
				playButton.goldPanel.gameObject.SetActive(true);
			}
		}
		else if(value == 2){ //locked
			lockIcon.enabled = true;
			completeIcon.enabled = false;
			playingIcon.enabled = false;

			// Locking hides only the play button, and the gold panel's state is left unchanged.
			playButton.gameObject.SetActive(false);
		}

		SetPurchaseStartable();
	}

	/// <summary>
	/// Dims the play button's gold parts when startGold is more than GlobalData.totalGold; for
	/// example, a cost of 50 with 30 gold fades them to 0.3 and the arrow to 0.1. The zero-duration
	/// fades take effect at once, and a cost of zero or less changes nothing.
	/// </summary>
	public void SetPurchaseStartable(){
		if(startGold > 0){
			if(startGold > GlobalData.totalGold){
				playButton.goldIcon.DOFade(0.3f, 0f);
				playButton.goldText.DOFade(0.3f, 0f);
				playButton.Arrow.DOFade(0.1f, 0f);
			}
			else{
				playButton.goldIcon.DOFade(1f, 0f);
				playButton.goldText.DOFade(1f, 0f);
				playButton.Arrow.DOFade(0.5f, 0f);
			}
		}
	}

	/// <summary>
	/// Slides both buttons from their hidden offset up to y 0 after a 0.2 s delay. These tweens
	/// have no id, so Kill(name) in the motion methods does not stop them.
	/// </summary>
	void ActivateButtons(){
		float tweenTime = 0.3f;

		backButton.Active();
		playButton.Active();

		// A locked header moves the icons row to x 392 and reshapes the lock icon.
		// DeactivateButtons reverses this only if the lock is still enabled when it runs.
		if(lockIcon.enabled){
			icons.rectTransform.DOLocalMoveX(392, 0.3f).SetEase(Ease.InOutSine);
			lockIcon.rectTransform.DOScale(new Vector2(0.03427168f, 0.09078422f), 0.3f).SetEase(Ease.InOutSine);
		}

		// The buttons move by anchoredPosition, the same property Start set to -84*scaleY. This
		// makes x 0 as well as y 0 the shown position.
		DOTween.To(()=> backButton.rectTransform.anchoredPosition, x=> backButton.rectTransform.anchoredPosition = x, new Vector2(0, 0), tweenTime).SetEase(Ease.OutQuart).SetDelay(0.2f).SetUpdate(UpdateType.Normal, true);
		DOTween.To(()=> playButton.rectTransform.anchoredPosition, x=> playButton.rectTransform.anchoredPosition = x, new Vector2(0, 0), tweenTime).SetEase(Ease.OutQuart).SetDelay(0.2f).SetUpdate(UpdateType.Normal, true);
	}

	/// <summary>
	/// Mirrors ActivateButtons with a shorter 0.2 s slide and no delay, returning both buttons to
	/// the hidden offset.
	/// </summary>
	void DeactivateButtons(){
		float tweenTime= 0.2f;

		backButton.Deactive();
		playButton.Deactive();

		if(lockIcon.enabled){
			// The icons row and lock icon return to lockOriX and lockOriScale, the values captured
			// in Awake.
			icons.rectTransform.DOLocalMoveX(lockOriX, 0.3f).SetEase(Ease.InOutSine);
			lockIcon.rectTransform.DOScale(lockOriScale, 0.3f).SetEase(Ease.InOutSine);
		}

		// The buttons return to y -84*scaleY, the same hidden spot Start gave them, so repeated
		// select and deselect cycles stay aligned.
		DOTween.To(()=> backButton.rectTransform.anchoredPosition, x=> backButton.rectTransform.anchoredPosition = x, new Vector2(0, -84*scaleY), tweenTime).SetEase(Ease.InOutSine).SetUpdate(UpdateType.Normal, true);
		DOTween.To(()=> playButton.rectTransform.anchoredPosition, x=> playButton.rectTransform.anchoredPosition = x, new Vector2(0, -84*scaleY), tweenTime).SetEase(Ease.InOutSine).SetUpdate(UpdateType.Normal, true);
	}
}
