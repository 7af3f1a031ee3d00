/*
 * Turns a back button's touch area on and off by enabling its Image, which Awake disables at
 * start.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class BackButtonHandler : MonoBehaviour
{
    public RectTransform rectTransform;
    public Image touchArea;

    void Awake()
    {
        touchArea.enabled = false;
    }

    public void Active()
    {
        touchArea.enabled = true;
    }

    public void Deactive()
    {
        touchArea.enabled = false;
    }
}
