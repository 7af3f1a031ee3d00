/*
 * Slides a store panel in from above and out again, and lets the player scroll its row of items
 * sideways with snapping. Awake collects the child ItemHandler components, lays them out 200 units
 * apart, works out how far left the row may go, and parks the panel hidden at y 450. ActiveStore
 * and DeactiveStore tween the panel down and up under one shared tween id. While the store is
 * open, OnTouchDown, Drag and OnTouchEnd must arrive in that order: the first records the start
 * points and flags every item as dragging, the second makes the row follow the pointer, and the
 * third snaps it to a 200-unit slot and then clears the flags.
 */
using UnityEngine;
using DG.Tweening;

public class StoreMenuHandler : MonoBehaviour {
    public RectTransform dragPanel;

    /// <summary>
    /// Multiplier on the pointer movement since the last Drag call, turned into extra throw
    /// distance when the touch ends.
    /// </summary>
    public float dragSpeedOffset;

    // 아이템들
    ItemHandler[] items;
    RectTransform rectTransform;

    bool isActive;

    /// <summary>
    /// startDragX and prevDragContentX are the pointer and panel x at touch-down, prevDragPoint is
    /// the pointer x at the last Drag call, and dragLimitX is the leftmost panel x allowed.
    /// </summary>
    float startDragX, prevDragPoint, prevDragContentX, dragLimitX;


    void Awake()
    {
        // 아이템 할당
        items = GetComponentsInChildren<ItemHandler>();
        rectTransform = GetComponent<RectTransform>();

        // Each item beyond five adds 200 units of scroll: 5 items give -200 and 8 give -800.
        dragLimitX = -200f - 200f * (items.Length - 5);

        // 스토어메뉴 숨기기 
        rectTransform.anchoredPosition = new Vector2(rectTransform.anchoredPosition.x, 450f);
        gameObject.SetActive(false);

        // 아이템 동적 포지션 설정
        SetItemPositions();
    }


    void SetItemPositions()
    {
        for (int i = 0; i < items.Length; i++)
        {
            RectTransform itemRect = items[i].GetComponent<RectTransform>();

            // 크기조절
            items[i].rectScaleX = 450f / rectTransform.rect.height;
            items[i].itemIndex = i;

            // 위치 잡기
            itemRect.anchoredPosition = new Vector3(-300f + 200f * i, -140f);
        }
    }

    #region 열기, 닫기
    public void ActiveStore()
    {
        if (isActive)
        {
            return;
        }

        float moveTime = 0.3f;
        isActive = true;
        gameObject.SetActive(true);

        // Opening and closing share this id, so killing it stops a half-finished close, and its
        // deactivating callback, from fighting the new motion.
        DOTween.Kill("activeStore");
        rectTransform.DOLocalMoveY(0f, moveTime).SetEase(Ease.OutQuart).SetId("activeStore");
    }

    public void DeactiveStore()
    {
        if (!isActive)
        {
            return;
        }

        float moveTime = 0.3f;
        isActive = false;

        DOTween.Kill("activeStore");
        // The object is deactivated only after the slide ends, so the exit stays visible.
        rectTransform.DOLocalMoveY(450f, moveTime).SetEase(Ease.InQuart).SetId("activeStore").OnComplete(OnDeactiveStore);
    }

    void OnDeactiveStore()
    {
        gameObject.SetActive(false);
    }
    #endregion


    #region 드래그
    public void OnTouchDown()
    {
        if (!isActive)
        {
            return;
        }


        for (int i = 0; i < items.Length; i++)
        {
            items[i].isDrag = true;
        }

        // Stops any running follow or snap tween so the new drag starts from where the row
        // actually is.
        DOTween.Kill("dragMenu");
        DOTween.Kill("dragMenuEnd");

        startDragX = Input.mousePosition.x;

        prevDragPoint = startDragX;
        prevDragContentX = dragPanel.anchoredPosition.x;
    }

    public void Drag()
    {
        if (!isActive)
        {
            return;
        }

        float currentX = Input.mousePosition.x;

        // Past either end the row moves at one tenth of the pointer delta, which gives a
        // rubber-band feel; between the ends it follows the pointer one to one.
        if (dragPanel.anchoredPosition.x > 0f)
        {
            dragPanel.DOLocalMoveX((prevDragContentX + (currentX - startDragX)) / 10f, 0.1f).SetId("dragMenu").SetUpdate(UpdateType.Fixed);
        }
        else if(dragPanel.anchoredPosition.x < dragLimitX)
        {
            dragPanel.DOLocalMoveX(dragLimitX + (currentX - startDragX) / 10f, 0.1f).SetId("dragMenu").SetUpdate(UpdateType.Fixed);
        }
        else
        {
            dragPanel.DOLocalMoveX(prevDragContentX + (currentX - startDragX), 0.1f).SetId("dragMenu").SetUpdate(UpdateType.Fixed);
        }

        // Kept so that OnTouchEnd measures only the last bit of movement as flick speed.
        prevDragPoint = currentX;
    }

    public void OnTouchEnd()
    {
        if (!isActive)
        {
            return;
        }

        float stopPointX;

        // 끊지 않고 붙어서 가게끔
        float speedOffset = (Input.mousePosition.x - prevDragPoint) * dragSpeedOffset;

        // The int cast truncates toward zero, and the -100 shift turns this into rounding to the
        // nearest 200 for negative positions: x -250 gives -1.75, which truncates to -1 and lands
        // on -200, while x -350 gives -2.25 and lands on -400.
        stopPointX = 200f * (int)((dragPanel.anchoredPosition.x + speedOffset - 100f) / 200f);

        if(stopPointX < dragLimitX)
        {
            stopPointX = dragLimitX;
        }
        else if(stopPointX > 0)
        {
            stopPointX = 0;
        }

        // Longer snaps take longer: a slot 400 units away adds 0.2 s to the 0.3 s base.
        float timeOffset = Mathf.Abs((dragPanel.anchoredPosition.x - stopPointX) / 2000f);

        dragPanel.DOLocalMoveX(stopPointX, 0.3f + timeOffset).SetId("dragMenuEnd").SetUpdate(UpdateType.Fixed).SetEase(Ease.OutBack).OnComplete(OnDragMotionComplete);
    }


    /// <summary>
    /// Items stay flagged as dragging until the snap has fully settled.
    /// </summary>
    void OnDragMotionComplete()
    {
        for (int i = 0; i < items.Length; i++)
        {
            items[i].isDrag = false;
        }
    }
    #endregion
}
