using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TotalGoldHandler : MonoBehaviour {
	/// <summary>
	/// total gold icon.
	/// </summary>
	public RectTransform goldIcon;
	/// <summary>
	/// total gold text
	/// </summary>
	public Text goldNum;
	public RectTransform rect;

	private void Awake () {
		// This is 0 on a 16:9 screen. On 1080x2160 it is 1.7778/2 - 1 ≈ -0.111, so the rect sits
		// at y ≈ -11.1.
		float aspect = 1.7777778f / ((float)Camera.main.pixelWidth/(float)Camera.main.pixelHeight) - 1;
		rect.anchoredPosition = new Vector2 (rect.anchoredPosition.x, 100 * aspect);
	}

	/// <summary>
	/// Sets the total gold.
	/// set player's total gold to text.
	/// if player's total gold is same with UI text, stop this action.
	/// </summary>
	public void SetTotalGold () {
		if (goldNum.text == GlobalData.totalGold.ToString ()) {
			return;
		}
		// The final value is written only to measure preferredWidth for the icon. The old text is
		// then restored so DOText scrambles from it.
		string rememberGold = goldNum.text;
		goldNum.text = GlobalData.totalGold.ToString ();
		SetTotalGoldRectPosition ();
		goldNum.text = rememberGold;
		goldNum.DOText (GlobalData.totalGold.ToString(), 0.5f, false, ScrambleMode.Numerals);
	}
	/// <summary>
	/// Sets the total gold rect position.
	/// set total gold rect transform position by the length of gold text.
	/// </summary>
	private void SetTotalGoldRectPosition () {
		// The icon sits half the text width plus 15 units left of centre.
		goldIcon.anchoredPosition = new Vector2 (-goldNum.preferredWidth / 2 - 15, goldIcon.anchoredPosition.y);
	}
}
