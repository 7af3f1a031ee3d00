/*
 * Caches the best results of one stage at a time. SetCurrentStageIndex loads the saved record
 * named "stage", then the index, then "Data", and copies its best values into public static
 * fields. The other methods write records and then reload through it. Init only sets its flag.
 */
using UnityEngine;
using GameDataEditor;

public class StageDataHandler : MonoBehaviour
{
    public static GDEStageDataData stageData = null;
    public static float bestProgress;
    public static float bestRecord;
    public static int bestEarned;
    public static int bestSmashed;
    public static float bestSpeed;
    static bool isInit = false;
    static int stageIndex;

    public static void Init()
    {
        if (isInit) return;
        isInit = true;

    }

    public static void SetCurrentStageIndex(int index)
    {
        stageIndex = index;
        GDEDataManager.DataDictionary.TryGetCustom("stage" + index + "Data", out stageData);

        bestProgress = stageData.bestProgress;
        bestRecord = stageData.bestRecord;
        bestEarned = stageData.bestEarned;
        bestSmashed = stageData.bestSmashed;
        bestSpeed = stageData.bestSpeed;
    }

    public static void SetBestProgressAndRecord(float targetRecord, float targetProgress)
    {
        GDEDataManager.DataDictionary.TryGetCustom("stage" + stageIndex + "Data", out stageData);

        stageData.bestRecord = targetRecord;
        stageData.bestProgress = targetProgress;
        // Reloading refreshes the static best values from the record that was just written.
        SetCurrentStageIndex(stageIndex);
    }

    public static void ResetData()
    {
        // Stages 0 to 3 are reset. After each one, the stage last chosen by SetCurrentStageIndex
        // is reloaded.
        for (int index = 0; index < 4; index++)
        {
            GDEDataManager.DataDictionary.TryGetCustom("stage" + index + "Data", out stageData);

            stageData.ResetAll();

            SetCurrentStageIndex(stageIndex);
        }
    }
}
