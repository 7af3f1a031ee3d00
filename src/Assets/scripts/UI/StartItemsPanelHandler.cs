using UnityEngine;

public class StartItemsPanelHandler : MonoBehaviour {
	/// <summary>
	/// StartItemHandler objects
	/// hold this object in order.
	/// </summary>
	public StartItemHandler[] startItems;

	private void Awake () {
		//set item in all start item to his index.
		for (int index = 0; index < startItems.Length; index++) {
			// Indices must be set in Awake, because Start reads GetStartItem by these indices.
			startItems [index].index = index;
		}
	}
	private void Start () {
		// The order matters: stored items are selected first, so SetItemByable leaves them
		// unchanged.
		SetItemEnable ();
		SetItemByable ();
	}

	/// <summary>
	/// Deselect all items.
	/// </summary>
	public void DeselectAll () {
		for (int index = 0; index < startItems.Length; index++) {
			startItems [index].Deselect ();
		}
	}

	/// <summary>
	/// Earn the item.
	/// use for level up without money
	/// </summary>
	public void EarnItem (int index) {
		startItems [index].EarnItem ();
	}
	/// <summary>
	/// Sets the item enable.
	/// select every item that is stored as selected.
	/// </summary>
	public void SetItemEnable () {
		for (int index = 0; index < startItems.Length; index++) {
			if (GlobalDataHandler.GetStartItem (index)) {
				//select item.
				startItems [index].SelectItem (true);
			}
		}
	}
	/// <summary>
	/// Sets the item byable.
	/// set all item's enable and unable.
	/// </summary>
	public void SetItemByable () {
		for (int index = 0; index < startItems.Length; index++) {
			//if player's total gold is less than item's price, set the item unable.
			if (GlobalData.totalGold < startItems [index].price) {
				startItems [index].SetItemByable (false);
			} else {
				//or set the item enable.
				startItems [index].SetItemByable (true);
			}
		}
	}
}
