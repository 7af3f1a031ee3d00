/*
 * Level menu variant that passes Active and Deactive on to its tree heads' ElasticScaleHandler.
 */
using UnityEngine;
using DG.Tweening;

public class LevelMenuHandler1_0 : LevelMenuHandler
{
    public ElasticScaleHandler treeHeads;

    void Awake()
    {
    }

    public override void Active()
    {
        treeHeads.Active();
    }
    public override void Deactive()
    {
        treeHeads.Deactive();
    }
}
