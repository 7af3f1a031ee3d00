/*
 * Builds and drives a vertical stack of booster gauge cells that share one fractional charge
 * value. Start calls SetBoostersNumber, which clones the scene cell upward and fills every cell,
 * and this must happen before AddGuage or UseBooster, which both depend on the array. AddGuage
 * raises the charge and UseBooster spends one whole unit. Both then go through SetGuage, which
 * clamps the charge and splits it into full, partial and empty cells.
 */
using UnityEngine;

public class BoosterPanelHandler : MonoBehaviour
{
    public BoosterGuageHandler boosterGuage;
    private BoosterGuageHandler[] boosterGuages;
    private float currentGuage;
    private int totalGuage;

    private void Awake()
    {
        GlobalData.boosterUI = this;
    }

    private void Start()
    {
        SetBoostersNumber(UpgradeDataHandler.slamNum + 3);
    }
    /// <summary>
    /// The scene cell becomes index 0, so num must be at least 1. Each clone sits 25 units above
    /// the one before it, so num 4 gives offsets of 0, 25, 50 and 75. The charge starts full at
    /// num.
    /// </summary>
    public void SetBoostersNumber(int num)
    {
        boosterGuages = new BoosterGuageHandler[num];
        boosterGuages[0] = boosterGuage;
        
        currentGuage = num;
        totalGuage = num;

        for (int i = 0; i < num - 1; i++)
        {
            GameObject dot = Instantiate(boosterGuage.gameObject, boosterGuage.rectTransform.anchoredPosition, boosterGuage.rectTransform.rotation) as GameObject;
            RectTransform dotRect = dot.GetComponent<RectTransform>();
            dotRect.SetParent(this.transform, false);
            dotRect.anchoredPosition = new Vector2(dotRect.anchoredPosition.x, dotRect.anchoredPosition.y + 25 * (i + 1));

            boosterGuages[i + 1] = dot.GetComponent<BoosterGuageHandler>();
        }

    }

    public void AddGuage(float addNum)
    {
        // A full charge ignores further gains. A partial gain that overshoots is clamped back in
        // SetGuage.
        if (currentGuage >= totalGuage)
        {
            return;
        }

        currentGuage += addNum;
        SetGuage();
    }

    public bool UseBooster()
    {
        // A booster needs one whole unit of charge, so 0.9 is refused and returns false.
        if (currentGuage >= 1)
        {
            currentGuage -= 1;
            SetGuage();
            
            return true;
        }
        return false;
    }

    private void SetGuage()
    {
        if (currentGuage >= totalGuage)
        {
            currentGuage = totalGuage;
        }
        else if (currentGuage < 0)
        {
            currentGuage = 0;
        }
        // Cells below floorNum are full, the cell at floorNum shows the remainder, and cells above
        // it are empty. For a charge of 2.4 with 4 cells, this gives 1, 1, 0.4, 0. At full charge
        // floorNum equals the length, so every cell is full.
        int floorNum = Mathf.FloorToInt(currentGuage);
        float modNum = currentGuage % 1;

        for (int i = 0; i < boosterGuages.Length; i++)
        {
            if (i < floorNum)
            {
                boosterGuages[i].SetGuage(1);
            }
            else if (i > floorNum)
            {
                boosterGuages[i].SetGuage(0);
            }
            else
            {
                boosterGuages[i].SetGuage(modNum);
            }
        }
    }
}
