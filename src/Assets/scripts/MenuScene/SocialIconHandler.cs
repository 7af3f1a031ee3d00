/*
 * Toggles two social icons between a collapsed spot at local x 0 and their authored x positions.
 * Awake records those positions before collapsing the icons. Each slide is a 0.3-second DOTween
 * move with an InOutQuart ease. The icons' own handlers open the leaderboard and achievement views
 * through SocialHandler.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class SocialIconHandler : MonoBehaviour
{
    public Image leaderboardIcon;
    public Image achievementIcon;
    private float leaderboardOriX;
    private float achievementOriX;
    private bool isShowing = false;

    private void Awake()
    {
        // The authored x positions are the expanded targets, so they must be read before the lines
        // below overwrite them.
        leaderboardOriX = leaderboardIcon.rectTransform.localPosition.x;
        achievementOriX = achievementIcon.rectTransform.localPosition.x;

        // A Vector2 converts to a Vector3 with z set to 0, so this also sets local z to 0.
        leaderboardIcon.rectTransform.localPosition = new Vector2(0, leaderboardIcon.rectTransform.localPosition.y);
        achievementIcon.rectTransform.localPosition = new Vector2(0, achievementIcon.rectTransform.localPosition.y);
    }

    public void OnClickIcon()
    {
        // isShowing holds the last requested state. ShowIcons and HideIcons set it too, so direct
        // calls from elsewhere keep the next click's direction right.
        if(!isShowing)
        {
            isShowing = true;
            ShowIcons();
        }
        else
        {
            isShowing = false;
            HideIcons();
        }
    }

    public void ShowLeaderboard()
    {
        SocialHandler.ShowGameCenter();
    }

    public void ShowAchievement()
    {
        SocialHandler.ShowAchievement();
    }

    public void ShowIcons()
    {
        isShowing = true;
        leaderboardIcon.rectTransform.DOLocalMoveX(leaderboardOriX, 0.3f).SetEase(Ease.InOutQuart);
        achievementIcon.rectTransform.DOLocalMoveX(achievementOriX, 0.3f).SetEase(Ease.InOutQuart);
    }

    public void HideIcons()
    {
        isShowing = false;
        leaderboardIcon.rectTransform.DOLocalMoveX(0, 0.3f).SetEase(Ease.InOutQuart);
        achievementIcon.rectTransform.DOLocalMoveX(0, 0.3f).SetEase(Ease.InOutQuart);
    }
}
