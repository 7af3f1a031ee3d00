/*
 * Plays a one-shot box animation as soon as it wakes: the box pops to scale 2 while its lid
 * squashes, rises for two seconds, shrinks to zero from the one-second mark and is destroyed when
 * the rise ends.
 */
using UnityEngine;
using DG;
using DG.Tweening;

public class TreasureBoxHandler : MonoBehaviour {

    public Transform boxTop;

    private void Awake()
    {
        ShowBox();
    }

    public void ShowBox()
    {
        transform.DOScaleX(2.0f, 1.0f).SetEase(Ease.OutElastic);
        transform.DOScaleY(2.0f, 0.7f).SetEase(Ease.OutElastic);
        transform.DOLocalMoveY(transform.position.y + 10, 2).SetEase(Ease.Linear).OnComplete(RemoveBox);

        boxTop.DOScaleY(0.2f, 1.0f).SetEase(Ease.OutBounce);

        transform.DOScaleX(0f, 0.5f).SetEase(Ease.InBack).SetDelay(1.0f);
        transform.DOScaleY(0f, 0.5f).SetEase(Ease.InBack).SetDelay(1.0f);
    }

    void RemoveBox()
    {
        Destroy(gameObject, 0);
    }
}
