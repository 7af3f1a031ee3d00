/*
 * Drives one row of the stage info panel: a title, the current number, a unit label and a result
 * area that can be revealed or collapsed. Awake corrects the row's proportions for the screen's
 * aspect ratio relative to 16:9 and starts with the result hidden. BreakRecord animates the result
 * area away and moves the unit back to its hidden-result position.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class InfoHandler : MonoBehaviour
{
    public RectTransform rectTransform;
    public RectTransform resultRect;
    public Image icon;
    public Text titleTxt;
    public Text number;
    public Text resultTxt;



    public Text unit;

    /// <summary>
    /// Public but never read or written by this class.
    /// </summary>
    public float resultNum;
    private float scaleY;

    private void Awake()
    {
        // Ratio of 16:9 to the actual aspect. A 1920x1080 screen gives 1, and a 2340x1080 screen
        // (aspect about 2.17) gives about 0.82.
        scaleY = ( 16f / 9f ) / ( (float)Camera.main.pixelWidth / (float)Camera.main.pixelHeight );

        // Only the row's X is multiplied. The icon's X is divided by the same factor, while the
        // title and number heights are multiplied.
        rectTransform.localScale = new Vector3(rectTransform.localScale.x * scaleY,
                                               rectTransform.localScale.y,
                                               rectTransform.localScale.z);

        icon.rectTransform.localScale = new Vector3(icon.rectTransform.localScale.x / scaleY,
                                                    icon.rectTransform.localScale.y,
                                                    icon.rectTransform.localScale.z);

        titleTxt.rectTransform.localScale = new Vector3(titleTxt.rectTransform.localScale.x,
                                                        titleTxt.rectTransform.localScale.y * scaleY,
                                                        titleTxt.rectTransform.localScale.z);

        number.rectTransform.localScale = new Vector3(number.rectTransform.localScale.x,
                                                      number.rectTransform.localScale.y * scaleY,
                                                      number.rectTransform.localScale.z);

        resultTxt.text = "-";

        HideResult();
    }

    public void SetNumber(string value)
    {
        number.text = value;
    }

    public void ShowResult()
    {
        SetDefaultTransform();
        resultRect.gameObject.SetActive(true);
        // The unit moves right to x=334 to make room for the visible result, and back to x=230
        // when hidden.
        unit.rectTransform.anchoredPosition = new Vector2(334, unit.rectTransform.anchoredPosition.y);
    }

    public void HideResult()
    {
        SetDefaultTransform();
        resultRect.gameObject.SetActive(false);
        unit.rectTransform.anchoredPosition = new Vector2(230, unit.rectTransform.anchoredPosition.y);
    }

    public void SetUnit(string unitText = "")
    {
        unit.text = unitText;
    }

    public void BreakRecord()
    {
        float tweenTime = 0.3f;
        // Collapses the result to zero width while sliding it left, and returns the unit to the
        // hidden-result x of 230, all in 0.3 s.
        resultRect.DOAnchorPos(new Vector2(-50, 0), tweenTime).SetEase(Ease.InBack);
        resultRect.DOScaleX(0, tweenTime).SetEase(Ease.InBack);
        unit.rectTransform.DOAnchorPos(new Vector2(230, unit.rectTransform.anchoredPosition.y), tweenTime).SetEase(Ease.InBack);
    }

    /// <summary>
    /// Undoes any BreakRecord collapse and clears the result text, so each show or hide starts from
    /// a full-size, centred result.
    /// </summary>
    private void SetDefaultTransform()
    {
        resultRect.anchoredPosition = new Vector2(0, 0);
        resultRect.localScale = new Vector3(1, 1, 1);
        resultTxt.text = "-";
    }
}
