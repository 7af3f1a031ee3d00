/*
 * Runs a star-rating popup. Awake hides it (transparent background, popup moved up 500, object
 * disabled) and dims the stars. ShowPopup slides it in and sets the menu status to STAR, while
 * HidePopup slides it out, disables the object when the tween ends and sets the status back to
 * SELECT. isClicked blocks further input once cancel or OK is accepted, until the next ShowPopup.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class StarPanelHandelr : MonoBehaviour {
	public Image bg;
	public Image popup;
	public Image[] stars;
	public Text okText;
	public Image okBG;

	int starNum;
	bool isStarClicked;
	bool isClicked;

	private void Awake () {
		bg.DOFade (0, 0);
		popup.rectTransform.localPosition = new Vector2 (0, 500);
		gameObject.SetActive (false);

		okText.DOFade (0.2f, 0).SetUpdate (UpdateType.Fixed, true);
		for (int index = 0; index < stars.Length; index++) {
			stars [index].DOColor (new Color(0,0,0,0.5f), 0.3f).SetUpdate (UpdateType.Fixed, true);
		}
	}
	public void OnCancel () {
		if (isClicked) {
			return;
		}
		isClicked = true;
		HidePopup ();
	}
	public void OnOk () {
		if (isClicked) {
			return;
		}
		// OK is ignored until a star has been picked; only the star at index 4 opens the URL.
		if (!isStarClicked) {
			return;
		}
		isClicked = true;
		if (starNum == 4) {
			Application.OpenURL ("market://details?id=com.obtetro.sbol");
		}
		HidePopup ();
	}
	public void ShowPopup () {
		float tweenTime = 0.5f;
		isClicked = false;
		gameObject.SetActive (true);
		bg.DOFade (0.6f, tweenTime).SetEase (Ease.OutQuart).SetUpdate (UpdateType.Fixed, true);
		popup.rectTransform.DOLocalMoveY (0, tweenTime).SetEase (Ease.OutQuart).SetUpdate (UpdateType.Fixed, true);
		GlobalData.currentMenuStatus = MenuStatus.STAR;
	}
	public void HidePopup ( ) {
		isClicked = true;
		float tweenTime = 0.5f;
		gameObject.SetActive (true);
		bg.DOFade (0, tweenTime).SetEase (Ease.InQuart).SetUpdate (UpdateType.Fixed, true);
		popup.rectTransform.DOLocalMoveY (500, tweenTime).SetEase (Ease.InQuart).SetUpdate (UpdateType.Fixed, true).OnComplete (OnCompleteHidePopup);
		GlobalData.currentMenuStatus = MenuStatus.SELECT;
	}
	public void OnStartClick (int index) {
		if (isClicked) {
			return;
		}
		float tweenTime = 0.1f;
		starNum = index;
		isStarClicked = true;
		okBG.DOFade (0.2f, tweenTime).SetUpdate (UpdateType.Fixed, true);
		okText.DOFade (1f, tweenTime).SetUpdate (UpdateType.Fixed, true);
		for (int i = 0; i < stars.Length; i++) {
			// Stars up to and including the clicked index turn white; e.g. index 2 lights stars 0,
			// 1 and 2 and dims the rest.
			if (i <= index) {
				stars [i].DOColor (new Color(1,1,1,1), tweenTime).SetUpdate (UpdateType.Fixed, true);
			} else {
				stars [i].DOColor (new Color(0,0,0,0.5f), 0.3f).SetUpdate (UpdateType.Fixed, true);
			}
		}
	}

	#region motion
	void OnCompleteHidePopup () {
		gameObject.SetActive (false);
	}
	#endregion
}
