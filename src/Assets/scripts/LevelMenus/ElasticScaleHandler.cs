using UnityEngine;
using DG.Tweening;

public class ElasticScaleHandler : MonoBehaviour
{
    SpriteRenderer[] heads;
    /// <summary>
    /// Scales are captured once in Awake, so Deactive always returns to the original size even
    /// after an interrupted Active.
    /// </summary>
    Vector3[] oriScales;

    void Awake()
    {
        heads = GetComponentsInChildren<SpriteRenderer>();
        oriScales = new Vector3[heads.Length];

        for (int i = 0; i < heads.Length; i++)
        {
            oriScales[i] = heads[i].transform.localScale;
        }
    }
    public void Active()
    {
        // The id is global to DOTween, so this kill also stops the motion of every other
        // ElasticScaleHandler.
        DOTween.Kill("elasticScaleMotion");
        for (int i = 0; i < heads.Length; i++)
        {
            heads[i].transform.DOScale(oriScales[i] * 1.3f, Random.Range(0.5f, 1f)).SetEase(Ease.OutElastic).SetId("elasticScaleMotion");
        }
    }
    public void Deactive()
    {
        DOTween.Kill("elasticScaleMotion");
        for (int i = 0; i < heads.Length; i++)
        {
            heads[i].transform.DOScale(oriScales[i], 1).SetEase(Ease.OutBack).SetId("elasticScaleMotion");
        }
    }
}
