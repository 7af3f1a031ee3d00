/*
 * Slides a UI element left every frame while its stage is the current one and the menu is in the
 * select state. Once its x drops below removeX, the element's GameObject is destroyed.
 */
using UnityEngine;

public class ScrollRectObjectHandler : MonoBehaviour
{    
    public float scrollOffset;
    public bool isActive;
    public int stageNum;
    public float removeX = -40.0f;
    private RectTransform targetTransform;

    private void Awake()
    {
        targetTransform = transform as RectTransform;
    }

    private void Update()
    {
        if (stageNum == GlobalData.currentStage && GlobalData.currentMenuStatus == MenuStatus.SELECT)
        {
            // The step is 10*scrollOffset units per frame, with no deltaTime, so the speed follows
            // the frame rate. For example, scrollOffset 0.5 moves 5 units a frame.
            targetTransform.anchoredPosition3D -= Vector3.right * 10.0f * scrollOffset;

            if(targetTransform.anchoredPosition.x < removeX)
            {
                Destroy(gameObject);
            }
        }
    }
}
