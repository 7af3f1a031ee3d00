using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIPanelHandler : MonoBehaviour {
	/// <summary>
	/// The index.
	/// now in index.
	/// 0 = scores
	/// 1 = info
	/// 2 = upgrade
	/// </summary>
	public int currentIndex = 1;
	/// <summary>
	/// transition time.
	/// </summary>
	float tweenTime = 0.5f;
	/// <summary>
	/// This panel's rect tranform.
	/// </summary>
	public RectTransform rectTransform;
	/// <summary>
	/// The score panel.
	/// </summary>
	public ScorePanelHandler scorePanel;
	/// <summary>
	/// The info panel.
	/// </summary>
	public InfoPanelHandler infoPanel;
	/// <summary>
	/// The upgrade panel.
	/// </summary>
	public UpgradePanelHandler upgradePanel;
	/// <summary>
	/// The upgrade button.
	/// gotoUpgradePanel button SetFalse at max level.
	/// </summary>
	public UpgradeButtonHandler upgradeButton;
	/// <summary>
	/// The items content.
	/// see ItemsContentHandler.cs
	/// check buyable item
	/// </summary>
	public ItemsContentHandler itemsContent;
	/// <summary>
	/// The total gold handler.
	/// see TotalGoldHandler.cs
	/// total gold see UI text
	/// </summary>
	public TotalGoldHandler totalGoldHandler;
	/// <summary>
	/// The earn gold panel.
	/// see EarnGoldPanelHandler.cs
	/// Get Gold Result Panel
	/// </summary>
	public EarnGoldPanelHandler earnGoldPanel;
	/// <summary>
	/// The item buyable icon.
	/// item gotobutton icon
	/// </summary>
	public GameObject itemBuyableIcon;
	/// <summary>
	/// The normal button sound.
	/// </summary>
	public AudioSource normalBtnSound;
	/// <summary>
	/// Secondary UIs in game's color.
	/// </summary>
	public Image[] willChangeColors;

	/// <summary>
	/// scaleY for 16:9
	/// 1.77 is device aspect ratio's (16:9)
	/// pixelheight change by device.
	/// </summary>
	private float scaleY;
	private void Start () {
		// This is 1 on 16:9. On 1080x2160 it is ≈ 0.889, so the 350 offset becomes ≈ 311.
		scaleY = 1.7777778f / ((float)Camera.main.pixelWidth / (float)Camera.main.pixelHeight);
		SetDefaultPosition ();
	}
	/// <summary>
	/// Sets the default position.
	/// kill DOTween, panel, buttons
	/// 
	/// </summary>
	public void SetDefaultPosition () {
		// Every Goto* tween carries this GameObject's name as its id, so this stops any transition
		// in progress.
		DOTween.Kill (name);
		scorePanel.gameObject.SetActive (false);
		upgradePanel.gameObject.SetActive (false);
		infoPanel.gameObject.SetActive (true);
		upgradePanel.ResetScrollRect ();
		scorePanel.ResetScrollRects ();
		rectTransform.anchoredPosition = new Vector2(0, 350 * scaleY);
		// The score panel sits 800 units left and the upgrade panel 800 units right; this panel
		// moves +800 or -800 to bring one into view.
		scorePanel.rectTransform.anchoredPosition = new Vector2 (-800, 0);
		upgradePanel.rectTransform.anchoredPosition = new Vector2 (800, 0);
		totalGoldHandler.rect.localPosition = new Vector2 (0, totalGoldHandler.rect.localPosition.y);
		totalGoldHandler.SetTotalGold ();
	}

	#region motion
	/// <summary>
	/// Ons the compete transition.
	/// after panel tween, check the panel's active status
	/// </summary>
	void OnCompeteTransition () {
		// Runs when a slide completes and hides the panels no longer in view. In GotoInfoPanel and
		// GotoUpgradePanel two tweens call it, so it runs twice.
		if (currentIndex == 0) {
			infoPanel.gameObject.SetActive (false);
			scorePanel.LoadScores (GlobalData.currentStage);
		} else if(currentIndex == 1) {
			if (itemsContent.CheckBuyableItems ()) {
				itemBuyableIcon.SetActive (true);
			} else {
				itemBuyableIcon.SetActive (false);
			}
			scorePanel.gameObject.SetActive (false);
			upgradePanel.gameObject.SetActive (false);
		} else {
			infoPanel.gameObject.SetActive (false);
		}
	}
	/// <summary>
	/// Sets the user interface datas.
	/// set now character's information
	/// </summary>
	public void SetUIDatas() {
		infoPanel.SetData ();
	}
	/// <summary>
	/// Checks the item buyable.
	/// </summary>
	public void CheckItemBuyable () {
		itemBuyableIcon.SetActive (itemsContent.CheckBuyableItems ());
	}
	/// <summary>
	/// Sets the item buyable.
	/// </summary>
	public void SetItemBuyable () {
		// Runs the check without touching itemBuyableIcon; CheckItemBuyable also updates the icon.
		itemsContent.CheckBuyableItems ();
	}
	/// <summary>
	/// Sets the game result.
	/// </summary>
	public void ShowResult () {
		GlobalData.gameHandler.SetResult ();
		infoPanel.ShowResult ();
		earnGoldPanel.ShowResult ();
	}
	public void HideResult () {
		infoPanel.HideResult ();
	}
	public void SetColor (Color32 targetColor) {
		for (int index = 0; index < willChangeColors.Length; index++) {
			willChangeColors [index].color = targetColor;
		}
	}
	/// <summary>
	/// Gotoes the score panel.
	/// Goto scorepanel in first button
	/// run motion.
	/// </summary>
	public void GotoScorePanel() {
		// Returning early on the same panel avoids replaying the sound and the tweens.
		if (currentIndex == 0) {
			return;
		}
		// Kill does not complete the killed tweens, so an interrupted transition never runs its
		// OnComplete with the old index.
		DOTween.Kill (name);
		currentIndex = 0;
		scorePanel.gameObject.SetActive (true);
		scorePanel.ResetScores ();
		rectTransform.DOLocalMoveX (800, tweenTime).SetEase (Ease.InOutQuart).OnComplete(OnCompeteTransition).SetId(name);
		normalBtnSound.Play ();
	}
	/// <summary>
	/// Gotoes the info panel.
	/// </summary>
	public void GotoInfoPanel() {
		if (currentIndex == 1) {
			return;
		}
		DOTween.Kill (name);

		currentIndex = 1;
		infoPanel.gameObject.SetActive (true);
		rectTransform.DOLocalMoveX (0, tweenTime).SetEase (Ease.InOutQuart).OnComplete(OnCompeteTransition).SetId(name);
		// The gold display slides along with this panel, back to x 0.
		totalGoldHandler.rect.DOLocalMoveX (0, tweenTime).SetEase (Ease.InOutQuart).OnComplete(OnCompeteTransition).SetId(name);
		normalBtnSound.Play ();
	}
	/// <summary>
	/// Gotoes the upgrade panel.
	/// </summary>
	public void GotoUpgradePanel () {
		//panel setting
		if (currentIndex == 2) {
			return;
		}
		DOTween.Kill (name);

		currentIndex = 2;
		upgradePanel.gameObject.SetActive (true);
		totalGoldHandler.SetTotalGold ();
		rectTransform.DOLocalMoveX (-800, tweenTime).SetEase (Ease.InOutQuart).OnComplete(OnCompeteTransition).SetId(name);
		// The gold display moves off to the right while the upgrade panel is shown.
		totalGoldHandler.rect.DOLocalMoveX (800, tweenTime).SetEase (Ease.InOutQuart).OnComplete(OnCompeteTransition).SetId(name);
		GlobalData.tutorials.ActiveTutorial (2,new Vector2());
		normalBtnSound.Play ();

		ADHandler.CheckRewardAds ();
	}
	#endregion
}
