/*
 * Represents one entry in the upgrade shop list. SetData copies the level and limits from a
 * GDEupgradeItemData record and picks the name and description in the phone's language. It then
 * derives the next price and the progress fraction, updates the level label, and reports any level
 * achievement the item has reached. Upgrade raises the level, writes it back into the same record,
 * charges the gold and calls SetData again so every derived field matches the new level. Select
 * and Deselect only tint the background relative to the color captured in Awake.
 */
using UnityEngine;
using GameDataEditor;
using UnityEngine.UI;

public class UpgradeItemHandler : MonoBehaviour {

    public RectTransform rectTransform;
    public Image iconImage;
    public Image notByableIcon;
    public Image bg;
    public Text levelText;

    /// <summary>
    /// Position of this entry, passed on to the info panel and analytics; it is set from outside.
    /// </summary>
    public int index;
    public string itemName;
    public int level;
    public int maxLevel;
    public string infoText;
    public int currentPrice;
    /// <summary>
    /// The level divided by maxLevel; for example, level 3 of 10 gives 0.3.
    /// </summary>
    public float currentLevelPercent;
    /// <summary>
    /// Set when level reaches maxLevel; nothing here clears it again.
    /// </summary>
    public bool isMaxLevel;

    /// <summary>
    /// Display name in the phone's language. itemName keeps the untranslated name, which is used
    /// for achievement matching.
    /// </summary>
    public string itemNamWithTranslate; 
    
    Color oriColor;
    /// <summary>
    /// The record last passed to SetData; Upgrade writes the new level into it.
    /// </summary>
    GDEupgradeItemData itemData;

    void Awake()
    {
        // Captured once, so repeated Select calls don't keep raising the alpha, and Deselect
        // restores exactly this color.
        oriColor = bg.color;
    }

    public void Select()
    {
        bg.color = new Color(oriColor.r, oriColor.g, oriColor.b, oriColor.a + 0.3f);
    }

    public void Deselect()
    {
        bg.color = oriColor;
    }

    public void SetData(GDEupgradeItemData data)
    {
        itemData = data;

        itemName = data.name;
        level = data.level;
        maxLevel = data.maxLevel;

        // Languages without a branch here, English among them, fall back to the record's default
        // name and text.
        if (GlobalData.phoneLanguage == SystemLanguage.Korean)
        {
            itemNamWithTranslate = data.koreanName;
            infoText = data.koreanInfoText;
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Japanese)
        {
            itemNamWithTranslate = data.japaneseName;
            infoText = data.japaneseInfoText;
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseTraditional)
        {
            itemNamWithTranslate = data.chineseTraName;
            infoText = data.chineseTraInfoText;
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.ChineseSimplified)
        {
            itemNamWithTranslate = data.chineseSimName;
            infoText = data.chineseSimInfoText;
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Spanish)
        {
            itemNamWithTranslate = data.spanishName;
            infoText = data.spanishInfoText;
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Russian)
        {
            itemNamWithTranslate = data.russianName;
            infoText = data.russianInfoText;
        }
        else if (GlobalData.phoneLanguage == SystemLanguage.Indonesian)
        {
            itemNamWithTranslate = data.indonesianName;
            infoText = data.indonesianInfoText;
        }
        else
        {
            itemNamWithTranslate = data.name;
            infoText = data.infoText;
        }

        levelText.text = level.ToString();

        // The price doubles with each level, starting from costInterval. For example, a
        // costInterval of 25 costs 25 at level 0 and 200 at level 3.
        currentPrice = data.costInterval;

        for (int i = 0; i < level; i++)
        {
            currentPrice = currentPrice * 2;
        }

        currentLevelPercent = (float)level / (float)maxLevel;

        if (level == maxLevel)
        {
            isMaxLevel = true;
        }

        // Names must match exactly, including the dash characters and double spaces, and unlisted
        // items report nothing. Higher tiers are checked first, so each call reports at most one
        // achievement; a level 7 Catapult reports only the LV5 one. Because SetData runs on every
        // upgrade, the tier reached is reported again each time.
        if (itemName == "Catapult")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_CATAPULT_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_CATAPULT_LV5", 100);
        }
        else if (itemName == "stone - Speed")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SPEED_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SPEED_LV5", 100);
        }
        else if (itemName == "smash")
        {
            // smash uses lower thresholds, 8 and 4.
            if (level >= 8)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_SMASH_LV8", 100);
            else if (level >= 4)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_SMASH_LV4", 100);
        }
        else if (itemName == "Stone – Size up")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SIZE_UP_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SIZE_UP_LV5", 100);
        }
        else if (itemName == "Stone – Slam Bouncing")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SLAM_BOUNCING_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SLAM_BOUNCING_LV5", 100);
        }
        else if (itemName == "Stone – Friction")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_FRICTION_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_FRICTION_LV5", 100);
        }
        else if (itemName == "Stone – Health")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_HEALTH_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_HEALTH_LV5", 100);
        }
        else if (itemName == "Stone  - Smashing shield")
        {
            // This item's tiers are 5 and 3.
            if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SMASHING_SHIELD_LV5", 100);
            else if (level >= 3)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SMASHING_SHIELD_LV3", 100);
        }
        else if (itemName == "Stone  - Siege power")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SIEGE_POWER_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_STONE_SIEGE_POWER_LV5", 100);
        }
        else if (itemName == "orc")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_ORC_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_ORC_LV5", 100);
        }
        else if (itemName == "Treasure goblin")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_TREASURE_GOBLIN_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_TREASURE_GOBLIN_LV5", 100);
        }
        else if (itemName == "Bomber")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_BOMBER_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_BOMBER_LV5", 100);
        }
        else if (itemName == "Woodcopter")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_WOODCOPTER_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_WOODCOPTER_LV5", 100);
        }
        else if (itemName == "potion porter– fire")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_POTION_PORTER_FIRE_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_POTION_PORTER_FIRE_LV5", 100);
        }
        else if (itemName == "potion porter– wind")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_POTION_PORTER_WIND_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_POTION_PORTER_WIND_LV5", 100);
        }
        else if (itemName == "potion porter– Barrier")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_POTION_PORTER_BARRIER_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_POTION_PORTER_BARRIER_LV5", 100);
        }
        else if (itemName == "Cranker")
        {
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_CRANKER_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_CRANKER_LV5", 100);
        }
        else if (itemName == "Rocket goblin")
        {
            // Rocket goblin has a third tier at level 3.
            if (level >= 10)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_ROCKET_GOBLIN_LV10", 100);
            else if (level >= 5)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_ROCKET_GOBLIN_LV5", 100);
            else if (level >= 3)
                GlobalData.achievement.ReportAchievement("YOUR_ACHIEVEMENT_ID_ROCKET_GOBLIN_LV3", 100);
    }

    }

    /// <summary>
    /// Shows the not-buyable icon when the price exceeds the player's gold; exactly enough gold
    /// counts as buyable.
    /// </summary>
    public bool CheckBuyableItem()
    {
        if (currentPrice > GlobalData.totalGold)
        {
            notByableIcon.gameObject.SetActive(true);
            return false;
        }
        notByableIcon.gameObject.SetActive(false);
        return true;
    }

    /// <summary>
    /// Gold is not checked here; UpgradeItemsHandler.UpgradeItem compares the price with the gold
    /// before calling.
    /// </summary>
    public void Upgrade()
    {
        if (isMaxLevel)
            return;
        level++;
        itemData.level = level;

        // Saved because SetData below doubles currentPrice. For example, paying 100 at level 2
        // leaves currentPrice at 200, and analytics must log the 100 actually spent.
        int paidPrice = currentPrice;
        SwayAnalystic.UpgradeItem(index, itemName, level);
        // Charged before SetData runs, while currentPrice still holds the price of this upgrade.
        GlobalDataHandler.SubtractTotalGold(currentPrice);
        SetData(itemData);
        SwayAnalystic.ChangeGold(-paidPrice);
    }
}
