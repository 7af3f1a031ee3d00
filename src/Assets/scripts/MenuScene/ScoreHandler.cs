/*
 * Holds the UI references for one leaderboard row plus the user id it shows, which
 * ScoreContentsHandler uses to match loaded profiles to rows.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreHandler : MonoBehaviour
{
    public RectTransform rectTransform;
    public Image rankingBg;
    public Text ranking;
    public Text userName;
    public Text scoreTxt;
    public RawImage userPicture;
    public string userScoreID;

    private void Awake()
    {
        
    }

    /// <summary>
    /// Multiplies the current y scale instead of setting it, so each further call compounds. The
    /// rankingBg and userPicture keep their scale.
    /// </summary>
    public void SetScaleY(float targetScaleY)
    {
        ranking.rectTransform.localScale = new Vector3(ranking.rectTransform.localScale.x, ranking.rectTransform.localScale.y * targetScaleY, ranking.rectTransform.localScale.z);
        userName.rectTransform.localScale = new Vector3(userName.rectTransform.localScale.x, userName.rectTransform.localScale.y * targetScaleY, userName.rectTransform.localScale.z);
        scoreTxt.rectTransform.localScale = new Vector3(scoreTxt.rectTransform.localScale.x, scoreTxt.rectTransform.localScale.y * targetScaleY, scoreTxt.rectTransform.localScale.z);
    }
}
