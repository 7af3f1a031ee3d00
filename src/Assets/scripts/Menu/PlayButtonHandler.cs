/*
 * The touch area starts disabled and the gold panel hidden. Active and Deactive switch whether the
 * touch area takes input.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class PlayButtonHandler : MonoBehaviour
{
    public RectTransform rectTransform;
    public Image touchArea;

    public RectTransform goldPanel;
    public Text goldText;
    public Image goldIcon;
    public Image Arrow;
    void Awake()
    {
        touchArea.enabled = false;
        goldPanel.gameObject.SetActive(false);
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
