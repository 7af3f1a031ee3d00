using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// Holds the ad button's RectTransform, which ItemInfoPanelHandler scales and moves.
/// </summary>
public class UpgradeADButtonHandler : MonoBehaviour {
    public RectTransform rect;
    // Use this for initialization
    void Awake () {
    }
}
