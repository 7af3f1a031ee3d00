/*
 * Shows the distance travelled as a kilometre label with three decimals and reports it as the
 * record distance. An offset is set in Awake from the start stage, using the same 6.25 / 12.5 /
 * 18.75 values as the progress bar. Counting runs only between the bullet's start and end events,
 * and only while the game is not paused.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimePanelHandler : MonoBehaviour {
    public Text timeText;
    public float distance;
    public float totalDistance;
    private bool isStarted;
    private float passedDistance;

    private void Awake()
    {
        distance = 0;
        GlobalData.timer = this;

        if (GlobalData.startStage == 1)
        {
            totalDistance = passedDistance = 6.25f;
        }
        else if (GlobalData.startStage == 2)
        {
            totalDistance = passedDistance = 12.5f;
        }
        else if (GlobalData.startStage == 3)
        {
            totalDistance = passedDistance = 18.75f;
        }
        else
        {
            totalDistance = passedDistance = 0;
        }
        SetDistanceText(passedDistance.ToString());
    }

    void Start()
    {
        // The handlers are attached in Start and detached in OnDisable, so a disabled panel stops
        // receiving game start and end events.
        GlobalData.bullet.OnGameEnd += OnGameEnd;
        GlobalData.bullet.OnGameStart += OnGameStart;
    }

    void OnDisable()
    {
        GlobalData.bullet.OnGameEnd -= OnGameEnd;
        GlobalData.bullet.OnGameStart -= OnGameStart;
    }

    void FixedUpdate()
    {
        if (isStarted && !GlobalData.isPause)
        {
            // The scroll speed is scaled by 1/1000 and by timeScale. The sum is rounded to
            // thousandths before the start offset is added, which keeps the label at three
            // decimals or fewer.
            distance += (GlobalData.scrollSpeed / 1000) * Time.timeScale;
            totalDistance = Mathf.Round(distance * 1000) / 1000 + passedDistance;
            SetDistanceText(totalDistance.ToString());
            GlobalData.gameHandler.SetRecordDistance(totalDistance);
        }
    }

    private void SetDistanceText(string distance)
    {
        // The fractional part is padded to three digits, so 6.25 becomes "6.250km" and 12.5
        // becomes "12.500km". A whole number such as 0 has no dot and becomes "0km".
        timeText.text = totalDistance.ToString();
        if (timeText.text.Split(new char[] { '.' }).Length == 2)
        {
            if (timeText.text.Split(new char[] { '.' })[1].Length == 2)
            {
                timeText.text += "0";
            }
            else if (timeText.text.Split(new char[] { '.' })[1].Length == 1)
            {
                timeText.text += "00";
            }
        }
        timeText.text += "km";
    }

    private void OnGameStart()
    {
        isStarted = true;
    }

    private void OnGameEnd()
    {
        isStarted = false;
    }

    private string FormatedTime(float value)
    {
        int intTime = Mathf.FloorToInt(value);
        int minute = intTime / 60;
        int second = intTime % 60;

        int fraction = (int)(value * 100);
        fraction = fraction % 100;

        return string.Format("{0:00}:{1:00}.{2:00}", minute, second, fraction);
    }
}
