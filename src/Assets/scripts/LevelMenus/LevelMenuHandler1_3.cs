/*
 * Level menu variant that holds a smoke particle reference and does nothing on Active or Deactive.
 */
using UnityEngine;

public class LevelMenuHandler1_3 : LevelMenuHandler
{
    public ParticleSystem smokeParticle;

    void Awake()
    {
    }

    public override void Active()
    {
    }
    public override void Deactive()
    {
    }
}
