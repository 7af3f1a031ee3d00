/*
 * Level menu variant that holds a fire particle reference and does nothing on Active or Deactive.
 */
using UnityEngine;

public class LevelMenuHandler1_2 : LevelMenuHandler
{
    public ParticleSystem fireParticle;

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
