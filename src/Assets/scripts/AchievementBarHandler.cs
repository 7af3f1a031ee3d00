/*
 * Drives the animated life of one achievement banner with DOTween. Awake collapses every part,
 * Popup expands it, and then a chain of tween callbacks slides it to the side, waits, slides it
 * off and destroys it. Every tween uses SetUpdate(true), so the banner keeps animating while
 * Time.timeScale is zero. PushSide and PullDown let the owning handler move older banners aside
 * and stack them downward when a newer one appears. basketList is the owner's list, and the banner
 * removes itself from it just before it is destroyed.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using System.Collections.Generic;

public class AchievementBarHandler : MonoBehaviour {

	public RectTransform rect;
	public RectTransform mask;
	public RectTransform ringCircle;
	public RectTransform rectBG;
	public RectTransform rightCircle;
	public RectTransform shadowBasket;
	public RectTransform leftShadow;
	public RectTransform rightShadow;
	public Text title;
	public Text content;
	public RawImage icon;
	public GameObject achievementButton;
	public float startY;

	/// <summary>
	/// Shared list owned by the handler that spawned this banner; OnCompleteAll removes this entry
	/// from it.
	/// </summary>
	public List<AchievementBarHandler> basketList;

	/// <summary>
	/// Counts how many times newer banners have pushed this one down; on the fourth push it leaves
	/// the screen.
	/// </summary>
	private int pullDownNum;
	private bool isPushSide;
	/// <summary>
	/// isInvoke and isCompleteInvoke mark that an id-tagged waiting tween is pending, so PullDown
	/// knows which one to kill.
	/// </summary>
	private bool isInvoke;
	private bool isCompleteInvoke;

	private void Awake ()
	{
		mask.localPosition = new Vector2(0, mask.localPosition.y);
		ringCircle.localPosition = new Vector2(0, ringCircle.localPosition.y);
		rectBG.localScale = new Vector2(0, 1);
		leftShadow.localPosition = new Vector2(-15, 0);
		rightShadow.localPosition = new Vector2(15, 0);
		rightCircle.localPosition = new Vector2(0, rightCircle.localPosition.y);
		rightCircle.gameObject.SetActive(false);
		title.rectTransform.localPosition = new Vector2(-250, title.rectTransform.localPosition.y);
		content.rectTransform.localPosition = new Vector2(-250, content.rectTransform.localPosition.y);
		mask.localScale = new Vector2(0, 0);
		ringCircle.localScale = new Vector2(0, 0);
		shadowBasket.localScale = new Vector2(0, 0);
		rect.localPosition = new Vector3(0, startY);
	}

	public void Popup ()
	{
		float delayTime = 0.7f;
		// Read after the owner has parented the banner, so the PullDown offsets are measured from
		// where the popup starts.
		startY = rect.localPosition.y;
		rect.localScale = new Vector2(1, 1);
		mask.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetDelay(0.1f).SetUpdate(true);
		ringCircle.DOScale(1, 0.3f).SetEase(Ease.OutBack).SetUpdate(true);
		shadowBasket.DOScale(new Vector2(1.3f, 1), 0.3f).SetEase(Ease.OutBack).SetUpdate(true);
		// The side-expansion tweens all share delayTime, so they start only after the 0.3 s
		// scale-in has finished.
		mask.DOLocalMoveX(-123, 0.5f).SetEase(Ease.OutBack).SetDelay(delayTime).SetUpdate(true);
		ringCircle.DOLocalMoveX(-123, 0.5f).SetEase(Ease.OutBack).SetDelay(delayTime).SetUpdate(true).OnStart(OnStartPopupExtends);
		rightCircle.DOLocalMoveX(123, 0.5f).SetEase(Ease.OutBack).SetDelay(delayTime).SetUpdate(true);
		rectBG.DOScaleX(1, 0.5f).SetEase(Ease.OutBack).SetDelay(delayTime).SetUpdate(true);
		leftShadow.DOLocalMoveX(-140, 0.5f).SetEase(Ease.OutBack).SetDelay(delayTime).SetUpdate(true);
		rightShadow.DOLocalMoveX(140, 0.5f).SetEase(Ease.OutBack).SetDelay(delayTime).SetUpdate(true);
		shadowBasket.DOScale(new Vector2(1, 1), 0.05f).SetEase(Ease.OutQuart).SetDelay(delayTime).SetUpdate(true);
		title.rectTransform.DOLocalMoveX(-0.7f, 0.5f).SetEase(Ease.OutBack).SetDelay(delayTime + 0.1f).SetUpdate(true);
		content.rectTransform.DOLocalMoveX(-1.7f, 0.5f).SetEase(Ease.OutBack).SetDelay(delayTime + 0.2f).SetUpdate(true).OnComplete(OnCompletePopupExtends);
	}

	private void OnStartPopupExtends ()
	{		
		rightCircle.gameObject.SetActive(true);
	}

	private void OnCompletePopupExtends ()
	{
		// A banner that a newer one has already pushed aside skips its own timed push.
		if(isPushSide) {
			return;
		}

		isInvoke = true;

		// The Z tween is used for its completion callback, which runs PushSideInvoke after 2
		// seconds. The id built from the title lets PullDown cancel it.
		rect.DOLocalMoveZ(0, 2).SetId(title.text + "PushSideInvoke").SetUpdate(true).OnComplete(PushSideInvoke);
	}

	private void OnCompleteShowPopup ()
	{
		isCompleteInvoke = true;

		rect.DOScaleZ(1, 2).SetId(title.text + "OnCompleteAllInvoke").SetUpdate(true).OnComplete(OnCompleteAllInvoke);
	}

	private void OnCompleteAllInvoke ()
	{
		isCompleteInvoke = false;

		rect.DOLocalMoveX(570, 0.2f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(OnCompleteAll);
	}

	private void PullDown ()
	{
		// From the fourth push on, the banner is already leaving, so further calls are ignored.
		if(pullDownNum > 4) {
			return;
		}

		pullDownNum ++;

		if(isInvoke) {
			isInvoke = false;
			DOTween.Kill(title.text + "PushSideInvoke");
		}

		// On the fourth push the banner slides out at once, and any pending 2 s wait is killed so
		// its own slide-out does not also start.
		if(pullDownNum == 4) {
			if(isCompleteInvoke) {
				DOTween.Kill(title.text + "OnCompleteAllInvoke");
			}

			rect.DOLocalMoveX(570, 0.2f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(OnCompleteAll);
		} else {
			// Each push lowers the banner by 90 units; for example, with startY 0 the second push
			// moves it to Y -180.
			rect.DOLocalMoveY(startY - 90 * pullDownNum, 0.5f).SetEase(Ease.InOutSine).SetUpdate(true);
		}
	}

	private void OnCompleteAll ()
	{
		basketList.Remove(this);
		DestroyImmediate(gameObject);
	}

	private void PushSideInvoke ()
	{
		isInvoke = false;

		rect.DOLocalMoveX(485, 0.8f).SetEase(Ease.InOutBack).SetUpdate(true).OnComplete(OnCompleteShowPopup);
	}

	public void PushSide (bool isForced = false)
	{
		achievementButton.SetActive(false);
		// The first push only flags the banner, and when forced it also slides it to X 485. Later
		// pushes stack it downward.
		if(isPushSide) {
			PullDown();
			return;
		}

		isPushSide = true;
		if(isForced) {
			rect.DOLocalMoveX(485, 0.8f).SetEase(Ease.OutBack).SetUpdate(true).OnComplete(OnCompleteShowPopup);
		}
	}

	public void OnAchievementUI ()
	{
		if(GlobalData.currentMenuStatus == MenuStatus.IN_GAME && !GlobalData.tutorials.isTutorial && !GlobalData.pauseHandler.isPause) {
			GlobalData.pauseHandler.OnPause();
		}

		Social.ShowAchievementsUI();
	}

}
