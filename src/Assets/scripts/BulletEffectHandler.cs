/*
 * Base for timed bullet effects; subclasses override both virtual hooks.
 */
using UnityEngine;

public class BulletEffectHandler : MonoBehaviour{
    public bool isEffect = true;

	public virtual void SetEffectTime(float time){
	
	}

	public virtual void EndEffectByForce(){
	}
}
