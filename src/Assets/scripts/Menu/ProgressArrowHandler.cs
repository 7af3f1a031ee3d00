/*
 * Moves a progress arrow and scrolls its dotted line. SetProgress tweens the arrow to 800 units
 * times the value and starts scrolling, which Update advances by movingUVX each frame.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ProgressArrowHandler : MonoBehaviour
{
    public RawImage dotsLine;
    public float movingUVX;
    private float lineUvX;

    private bool isActive;

    private RectTransform rectTransform;
    void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        rectTransform.anchoredPosition3D = new Vector3(0, 0, 0);
    }

    void Update()
    {
        if (isActive == true)
        {
            lineUvX += movingUVX;

            // Wraps the offset into 0–1, e.g. 0.98 + 0.05 gives 0.03.
            lineUvX = Mathf.Repeat(lineUvX, 1);

            dotsLine.uvRect = new Rect(lineUvX, dotsLine.uvRect.y, dotsLine.uvRect.width, dotsLine.uvRect.height);
        }
    }

    public void SetProgress(float value)
    {
        // Example: a value of 0.5 moves the arrow to x = 400 over one second.
        rectTransform.DOLocalMoveX(800 * value, 1).SetEase(Ease.OutQuad);
        isActive = true;
    }

    public void activeProgressArrow(float screenScale)
    {
        rectTransform.DOLocalMoveY(-58 * screenScale, 0.3f);
    }

    public void DeactiveProgressArrow()
    {
        rectTransform.DOLocalMoveY(0, 0.3f);
    }
    void OnCompleteDeactiveActiveMoion()
    {
        isActive = false;
    }

}
