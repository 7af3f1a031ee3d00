/*
 * Base for stage controllers, holding the wall-pass tuning values and the stage's BGM tracks;
 * subclasses override NextStage, GraphicEnable and failToThroughWall. PlayBGM records the playing
 * index, so StopBGM and OnGameEnd stop the right track.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class StageHandler : MonoBehaviour {

    //통과 기준 속도
    public float throughWallSpeedLimit;
    public float throughWallSpeedReduce;

    public Transform cameraBasket;

    public MenuBGMHandler[] bgms = new MenuBGMHandler[4];
    private int currentBgmNum;

    public AudioSource endBGB;

    public void InitBGM()
    {
    }

    public virtual void NextStage()
    {
        
    }

    public virtual void GraphicEnable(bool value)
    {

    }

    public virtual void failToThroughWall()
    {
        // Shared failure step, showing tutorial 15 at the bullet; overrides call it first.
        GlobalData.tutorials.ActiveTutorial(15, GlobalData.bullet.transform.position);
    }

    public void OnGameEnd()
    {
        bgms[currentBgmNum].StopBGM();
        endBGB.Play();
        StageDataHandler.stageData.playNum++;
        Debug.Log("stage" + GlobalData.currentStage + " play num : " + StageDataHandler.stageData.playNum);
        // The play count as a percentage of 20 plays, capped at 100: 7 plays give 35.
        float airRatio = ((StageDataHandler.stageData.playNum / 20f) * 100);

        if(airRatio >= 100)
        {
            airRatio = 100;
        }

        GlobalData.menu.startItemsPanel.DeselectAll();
    }

    //BGM 멈춤
    public void StopBGM()
    {
        bgms[currentBgmNum].StopBGM();
    }

    //BGM 넘버 순차실행 동작
    public void PlayBGM(int bgmNum)
    {
        //현재 bgm이 다음 bgm동작과 다른 경우 현재 bgm멈춤
        if (bgmNum != currentBgmNum)
        {
            // Replaying the current index skips the stop and calls PlayBGM on the same track
            // again.
            bgms[currentBgmNum].StopBGM();
        }

        bgms[bgmNum].PlayBGM();
        currentBgmNum = bgmNum;
    }
}
