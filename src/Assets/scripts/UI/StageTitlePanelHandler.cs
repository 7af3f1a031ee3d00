/*
 * Lays out stage title cards 800 units apart and slides the whole panel to show one card,
 * forwarding per-stage changes to the card at that index. Awake offsets and labels the cards with
 * their first level number (index*4+1, so card 2 reads "level 9"), and parks card 0 to the left
 * for Intro to slide in. LoadingComplete either settles the panel or lifts it away and then sets
 * the card up for play.
 */
using UnityEngine;
using DG.Tweening;

public class StageTitlePanelHandler : MonoBehaviour {
	public MenuHandler menu;
	public StageTitleHandler[] titles;
	public RectTransform rectTransform;

	public int currentSelectStage = 0;

	private void Awake () {
		SetPosition ();
		titles [0].rectTransform.localPosition = new Vector2 (-500, 0);
	}
	private void SetPosition () {
		for (int index = 0; index < titles.Length; index++) {
			titles [index].rectTransform.anchoredPosition = new Vector2 (titles [index].rectTransform.anchoredPosition.x + 800 * index, titles [index].rectTransform.anchoredPosition.y);
			titles [index].stageNum.text = "level " + (index * 4 + 1);
		}
	}
	public void Intro() {
		titles [0].rectTransform.DOLocalMoveX( 0, 0.5f).SetEase(Ease.OutBack);
	}
	public void SetProgressStage () {
		int progressStage = GlobalDataHandler.GetProgressStage ();
		for (int index = 0; index < titles.Length; index++) {
			// Cards before the stored progress stage show as passed, that card as in progress, and
			// later cards as unable.
			if (progressStage == index) {
				titles [index].SetStageStatus (StageStatus.PROGRESS);
			} else if (index < progressStage) {
				titles [index].SetStageStatus (StageStatus.PASSED);
			} else if (index > progressStage){
				titles [index].SetStageStatus (StageStatus.UNABLE);
			}
		}
	}
	public void SetPurchaseStartable (){
		for (int index = 0; index < titles.Length; index++) {
			titles [index].SetPurchaseStartable ();
		}
	}

	public void LoadingComplete (int targetStageNum) {
		currentSelectStage = targetStageNum;
		titles [currentSelectStage].LoadingComplete ();
		// Any loadingTarget other than "menu" takes the in-game path; both tweens run on fixed
		// update independent of time scale.
		if (menu.loadingTarget == "menu") {
			rectTransform.DOLocalMoveY (0, 1).SetEase (Ease.InOutQuart).SetDelay(0.2f).SetUpdate(UpdateType.Fixed, true);
		} else {
			rectTransform.DOLocalMoveY (700, 1).SetEase (Ease.InQuart).SetDelay(0.5f).SetUpdate(UpdateType.Fixed, true).OnComplete(OnCompleteLoadingCompleteMotion);
		}
	}
	void OnCompleteLoadingCompleteMotion () {
		rectTransform.DOLocalMoveY (-200, 0);
		titles [currentSelectStage].SetPositionForInGame ();
		menu.SetActiveMenus (false);
	}
	public void SelectMotion (int targetStageNum, bool isInMenu = true) {
		float tweenTime = 0.3f;
		rectTransform.DOLocalMoveY (0, tweenTime);
		titles [targetStageNum].SelectMotion (isInMenu);
		SetPurchaseStartable ();
	}
	public void ChangeStage (int targetStageNum) {
		titles [targetStageNum].ChangeStage();
		// Centres the target card, e.g. stage 2 puts the panel at x = -1600.
		rectTransform.localPosition = new Vector2 ((800) * -targetStageNum, rectTransform.localPosition.y);
	}
	public void DeselectMotion (int targetStageNum) {
		titles [targetStageNum].DeselectMotion ();
	}
	public void PrepareLoading (int targetStageNum) {
		titles [targetStageNum].PrepareLoading ();
	}
	public void ChangeColor (int targetStage,int targetLevel, bool isForced = false) {
		titles [targetStage].ChangeLevel(targetLevel, isForced);
	}
	public void TweenPercent (int stage, float percent) {
		// Negative percents clamp to 0; a percent of 1 moves the panel one card width (800) left,
		// matching ChangeStage's spacing.
		if (percent < 0) {
			percent = 0;
		}
		rectTransform.anchoredPosition = new Vector2(-800 * percent, rectTransform.anchoredPosition.y);
	}
}
