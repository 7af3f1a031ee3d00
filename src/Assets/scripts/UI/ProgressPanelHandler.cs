/*
 * Draws the run-progress bar and a best-progress marker, and advances the stage every sixteenth of
 * the run. FixedUpdate turns GlobalData.distance into a fraction of totalDistance, then adds the
 * scroll amount. The displayed fraction therefore lags by one step. The starting stage pre-fills
 * the bar in quarters. Once current progress passes the stored best, the best marker follows it.
 */
using UnityEngine;

public class ProgressPanelHandler : MonoBehaviour {
    public RectTransform progressMask;

    public RectTransform progressUI;
    public RectTransform bestProgress;
    public RectTransform[] dots;
    public float totalDistance;
    public float currentProgressNum;

    private float totalWidth;
    private float progressMaskOriX;
    private float progressUIOriX;
    private int currentLevel;
    
    private float bestProgressPercent;
    private float bestProgressIconX;
    private int currentStageTotalLevel = 16;
    private int nextLevel;

    private float startPercent;
    public float startDistance;

    // Use this for initialization
    void Awake () {
        // The mask's full width and both original x positions are captured here.
        // SetCurrentProgress depends on them to resize the mask and shift the bar.
        totalWidth = progressMask.sizeDelta.x;
        progressMaskOriX = progressMask.anchoredPosition.x;
        progressUIOriX = progressUI.anchoredPosition.x;
        GlobalData.distance = 0;
        GlobalData.progressUI = this;

        // Start stages 1 to 3 begin the bar at 0.25, 0.5 or 0.75. Any other value starts at 0.
        if (GlobalData.startStage == 1)
        {
            startPercent = 0.25f;
            startDistance = 6.25f;
        }
        else if (GlobalData.startStage == 2)
        {
            startPercent = 0.5f;
            startDistance = 12.5f;
        }
        else if (GlobalData.startStage == 3)
        {
            startPercent = 0.75f;
            startDistance = 18.75f;
        }
        else
        {
            currentStageTotalLevel = 16;
            startPercent = 0;
            startDistance = 0;
        }

        // With a fraction of 0, nextLevel equals the initial currentLevel of 0, so no stage change
        // is triggered here.
        SetCurrentProgress(0);
        bestProgressPercent = StageDataHandler.stageData.bestProgress;
        SetBestDistanceIcon(bestProgressPercent);
    }

    void SetBestDistanceIcon(float percent)
    {
        // Mathf.Lerp clamps its fraction to 0–1, so the result stays between -182 and 189.3. It is
        // then narrowed to between -176.6 and 178. For example, 0.5 gives -182 + 0.5 × 371.3 =
        // 3.65.
        bestProgressIconX = Mathf.Lerp(-182, 189.3f, percent);
        if (bestProgressIconX <= -176.6f)
        {
            bestProgressIconX = -176.6f;
        }
        else if (bestProgressIconX >= 178f)
        {
            bestProgressIconX = 178f;
        }
        bestProgress.localPosition = new Vector2(bestProgressIconX, bestProgress.localPosition.y);
    }

    void FixedUpdate()
    {
        SetCurrentProgress(GlobalData.distance / totalDistance);

        GlobalData.distance += GlobalData.scrollSpeed * Time.timeScale;
        if (currentProgressNum >= bestProgressPercent)
        {
            SetBestDistanceIcon(currentProgressNum);
        }
    }

    public void SetCurrentProgress(float percent)
    {
        // Caps the total so the bar never goes past full. With a start of 0.75, any percent above
        // 0.25 becomes 0.25.
        if (percent + startPercent > 1)
        {
            percent = 1 - startPercent;
        }
        currentProgressNum = percent + startPercent;
        progressMask.sizeDelta = new Vector2(totalWidth * currentProgressNum, progressMask.sizeDelta.y);
        // Centring the mask at its original left edge plus half its new width keeps its left edge
        // fixed, so it grows to the right. The progress UI shifts the opposite way by the same
        // amount.
        progressMask.anchoredPosition = new Vector2(progressMaskOriX - totalWidth / 2 + (progressMask.sizeDelta.x / 2), progressMask.anchoredPosition.y);

        progressUI.anchoredPosition = new Vector2(progressUIOriX + totalWidth / 2 - (progressMask.sizeDelta.x / 2), progressUI.anchoredPosition.y);

        // Stage steps count only distance travelled in this run, not startPercent. A percent of
        // 0.13 gives floor(2.08) = 2. Every change in this index calls NextStage.
        nextLevel = Mathf.FloorToInt(percent * currentStageTotalLevel);

        if (currentLevel != nextLevel)
        {
            currentLevel = nextLevel;
            GlobalData.stage.NextStage();
        }
    }
}
