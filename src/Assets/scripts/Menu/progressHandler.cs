/*
 * Draws a progress bar by sliding a background rect, and scrolls a line texture's UV sideways each
 * frame while motion is on. SetProgress places the background and hides the dotted line at exactly
 * 0 or 1. The activate and deactivate methods ramp the scroll speed up to movingUVX or down to 0
 * over 1 s. Per-frame scrolling turns off only after the ramp down completes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class progressHandler : MonoBehaviour {
    public float progress;
    public RectTransform progressBG;
    public RawImage line;
    public RectTransform dotsLine;
    public float movingUVX;

    bool isActiveLineMotion = false;
    float lineScrollSpeed = 0;
    float lineUvX;

    // Use this for initialization
    void Awake () {
        SetProgress(progress);
    }
	
	// Update is called once per frame
	void Update () {
        if (isActiveLineMotion) {
            lineUvX += lineScrollSpeed;
            // Wraps the offset into [0,1): 0.98 plus 0.05 becomes 0.03. The speed is added per
            // frame, so the scroll rate follows the frame rate.
            lineUvX = Mathf.Repeat(lineUvX, 1f);
            line.uvRect = new Rect(lineUvX, line.uvRect.y, line.uvRect.width, line.uvRect.height);
        }
	}

    public void SetProgress(float value)
    {
        progress = value;
        if (progress == 0 || progress == 1) {
            dotsLine.gameObject.SetActive(false);
        }
        else
        {
            dotsLine.gameObject.SetActive(true);
        }
        // Full travel is 800 units: progress 0.25 puts the background at x = 200.
        progressBG.anchoredPosition = new Vector2(800 * (progress / 1), progressBG.anchoredPosition.y);
    }

    public void ActiveLineMotion ()
    {
        DOTween.To(() => lineScrollSpeed, x => lineScrollSpeed = x, movingUVX, 1f).SetEase(Ease.InCubic);
        // The flag is set at once, so scrolling runs while the speed ramps up from its current
        // value.
        isActiveLineMotion = true;
    }

    public void DeactiveLineMotion ()
    {
        DOTween.To(() => lineScrollSpeed, x => lineScrollSpeed = x, 0f, 1f).SetEase(Ease.InExpo).OnComplete(OnCompleteDeactiveActiveMoion);
    }

    void OnCompleteDeactiveActiveMoion ()
    {
        isActiveLineMotion = false;
    }
}
