/*
 * Forwards list resets from the panel to its UpgradeItemsHandler, which reselects the first item.
 */
using UnityEngine;
using DG.Tweening;

public class UpgradePanelHandler : MonoBehaviour {

    public RectTransform rectTransform;
    public UpgradeItemsHandler upgradeRect;

    void Awake()
    {

    }

    public void ResetScrollRect()
    {
        upgradeRect.ResetScrollRect();
    }
}
