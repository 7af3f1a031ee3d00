using UnityEngine;
using UnityEngine.UI;

public class StartItemHandler : MonoBehaviour {
	/// <summary>
	/// not byable image
	/// </summary>
	public GameObject notByable;
	/// <summary>
	/// selected image
	/// </summary>
	public Image selectImage;
	/// <summary>
	/// price text
	/// </summary>
	public Text priceText;
	/// <summary>
	/// item description text
	/// </summary>
	public Text itemInfo;
	/// <summary>
	/// Gets the price of start item
	/// </summary>
	public int price;
	/// <summary>
	/// item index in StartItemsPanelHandler
	/// </summary>
	public int index;
	/// <summary>
	/// Is this item seleted?
	/// </summary>
	public bool isSelect;
	/// <summary>
	/// sound of purchase item
	/// </summary>
	public AudioSource purchaseSound;
	/// <summary>
	/// sound of undo purchase item
	/// </summary>
	public AudioSource undoPurchaseSound;
	/// <summary>
	/// sound of unable to purchase
	/// </summary>
	public AudioSource unableSound;
	bool isByable = true;

	private void Awake () {
		selectImage.gameObject.SetActive (false);
		notByable.SetActive (false);

		priceText.text = price.ToString ();
	}
	public void SetItemByable (bool value) {
		// A selected item keeps its state; byable is only updated while the item is unselected.
		if (isSelect == true) {
			return;
		}
		if (value) {
			isByable = true;
			notByable.SetActive (false);
		} else {
			isByable = false;
			notByable.SetActive (true);
		}
	}
	public void Deselect () {
		isSelect = false;
		selectImage.gameObject.SetActive (false);
		// This clears the selection without any gold change, unlike SelectItem.
		GlobalDataHandler.SetStartItem (index, false);
	}
	/// <summary>
	/// Selects the item without a charge or a sound; a second call is ignored.
	/// </summary>
	public void EarnItem () {
		if (isSelect == false) {
			isSelect = true;
			selectImage.gameObject.SetActive (true);
			GlobalDataHandler.SetStartItem (index, true);
		} else {
			return;
		}
	}
	public void SelectItem(bool isForced = false) {
		// isForced skips the byable check, the sounds and the gold change. StartItemsPanelHandler
		// uses it to restore stored selections.
		if (!isForced && isByable == false) {
			unableSound.Play ();
			return;
		}
		if (isSelect) {
			isSelect = false;
			selectImage.gameObject.SetActive (false);
			GlobalDataHandler.SetStartItem (index, false);
			if (!isForced) {
				undoPurchaseSound.Play();
				// Gets the negated price, the opposite of the purchase branch, and analytics is
				// given the opposite sign.
				GlobalDataHandler.SubtractTotalGold (-price);
				SwayAnalystic.ChangeGold (price);
			}
		} else {
			isSelect = true;
			selectImage.gameObject.SetActive (true);
			GlobalDataHandler.SetStartItem (index, true);
			if (!isForced) {
				purchaseSound.Play();
				GlobalDataHandler.SubtractTotalGold (price);
				SwayAnalystic.ChangeGold (-price);
			}
		}
	}
}
