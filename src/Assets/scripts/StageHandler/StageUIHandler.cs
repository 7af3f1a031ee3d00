/*
 * In-stage HUD: it registers as GlobalData.stageUI, listens for the bullet's game-end event, and
 * on that event shows the menu and slides its own panels off-screen.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class StageUIHandler : MonoBehaviour
{
    public RectTransform[] topRects;
    public RectTransform[] bottomRects;

    public RectTransform eventBasket;

    void Awake()
    {
        GlobalData.stageUI = this;
    }

    void Start ()
    {
        // GlobalData.bullet must be set by Start; the matching unsubscribe is in OnDisable.
        GlobalData.bullet.OnGameEnd += OnGameEnd;
    }

    void OnDisable()
    {
        GlobalData.bullet.OnGameEnd -= OnGameEnd;
    }

    void OnGameEnd()
    {
        GlobalData.menu.SetActiveMenus(true);
        GlobalData.menu.ShowMenuInGameEnd();
        OutUI();
    }

    private void OutUI()
    {
        int i = 0;

        for(i = 0; i<topRects.Length; i++)
        {
            // Only y changes: top rects move to 100 and bottom rects to -200 over 0.4 s, and x is
            // kept.
            topRects[i].DOAnchorPos(new Vector2(topRects[i].anchoredPosition.x, 100), 0.4f).SetEase(Ease.OutQuart);
        }

        for (i = 0; i < bottomRects.Length; i++)
        {
            bottomRects[i].DOAnchorPos(new Vector2(bottomRects[i].anchoredPosition.x, -200), 0.4f).SetEase(Ease.OutQuart);
        }
    }

    //다시 시작 기능
    public void Restart()
    {
        GlobalData.menu.OnStartButton();
    }

    //메뉴로 나가기 기능
    public void BackToMenu()
    {
        GlobalData.menu.OnBackButton();
    }
}
