/*
 * Keeps the gold total and its on-screen counter. SetCoin is the entry point: it adds the
 * stage-scaled gold and spawns a coin particle at the given world position. AddGuard is not
 * involved; AddGold animates the number and, during that animation, keeps the icon aligned to the
 * text's changing width. It also reports a gold achievement for the highest threshold reached.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class GoldPanelHandler : MonoBehaviour {
    public Text text;
    public RectTransform icon;
    public int goldNum;
    public CoinParticleHandler coinParticle;
    private float iconOriX;

    private void Awake()
    {
        // Stores the icon's x plus the starting text width. SetTextIconPos then subtracts the
        // current width, so the icon moves left by however much wider the number gets.
        iconOriX = icon.anchoredPosition.x + text.preferredWidth;
        GlobalData.goldUI = this;
    }

    private void AddGold(int targetGold)
    {
        // The amount is multiplied by one plus the current stage. For example, 10 coins at stage 2
        // add 30 gold.
        goldNum += targetGold + (targetGold * GlobalData.currentStage);

        // The previous count-up is killed first so two animations never write the text at once.
        // The new one starts after 0.7s and repositions the icon on every update.
        DOTween.Kill("goldAddTextMotion");
        text.DOText(goldNum.ToString(), 0.3f, false, ScrambleMode.Numerals).SetDelay(0.7f).OnUpdate(SetTextIconPos).SetId("goldAddTextMotion");

        // Only the single highest threshold reached is reported on each call, not every lower one.
        if (goldNum >= 5000)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_5000", 100);
        }
        else if (goldNum >= 4000)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_4000", 100);
        }
        else if (goldNum >= 3000)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_3000", 100);
        }
        else if (goldNum >= 2500)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_2500", 100);
        }
        else if (goldNum >= 2000)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_2000", 100);
        }
        else if (goldNum >= 1800)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_1800", 100);
        }
        else if (goldNum >= 1500)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_1500", 100);
        }
        else if (goldNum >= 1200)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_1200", 100);
        }
        else if (goldNum >= 1000)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_1000", 100);
        }
        else if (goldNum >= 800)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_800", 100);
        }
        else if (goldNum >= 500)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_500", 100);
        }
        else if (goldNum >= 300)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_300", 100);
        }
        else if (goldNum >= 100)
        {
            GlobalData.achievement.ReportAchievement("ACHIEVEMENT_ID_GOLD_100", 100);
        }
    }

    void SetTextIconPos()
    {
        icon.anchoredPosition = new Vector2(iconOriX - text.preferredWidth, icon.anchoredPosition.y);
    }

    public void SetCoin(Vector3 targetPosition, int coinNum)
    {
        AddGold(coinNum);
        // The count is set on the prefab's component before cloning, because Instantiate copies
        // component values. The spawned coin therefore carries this number. It appears 2 units
        // above the target at z -9.
        coinParticle.coinNum = coinNum;

        Instantiate(coinParticle.gameObject, new Vector3(targetPosition.x, targetPosition.y + 2, -9), this.transform.rotation);
    }
}
