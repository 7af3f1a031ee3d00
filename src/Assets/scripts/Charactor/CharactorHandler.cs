/*
 * Base class for the moving characters. Awake picks a random horizontal speed between bounds built
 * on GlobalData.scrollSpeed. Each frame, until isHit is set, the object moves by that speed and
 * then EnterFrame runs. Subclasses with their own Update call UpdateForParent to get the same
 * movement.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class CharactorHandler : ObjectHandler {

	public SpriteRenderer[] renderers;
	public float minSpeed, maxSpeed;
	public Vector3 speed;
	public int activeStageLevel;

	float targetSpeed;

	void Awake () 
	{
		minSpeed = GlobalData.scrollSpeed + minSpeed;
		maxSpeed = GlobalData.scrollSpeed + maxSpeed;

		// For example, with scrollSpeed 0.3 and a minSpeed offset of 0.1, minSpeed becomes 0.4;
		// the gap 0.1 is under 0.2, so minSpeed is set to 0.2 outright. maxSpeed is capped at
		// scrollSpeed.
		if (minSpeed - GlobalData.scrollSpeed < 0.2f) minSpeed = 0.2f;
		if (maxSpeed > GlobalData.scrollSpeed) maxSpeed = GlobalData.scrollSpeed;


		targetSpeed = UnityEngine.Random.Range (minSpeed, maxSpeed);
		speed = new Vector3 (targetSpeed, 0f, 0f);
	}

	void Update(){
		
		if(!isHit){
			// This is a per-frame step scaled by timeScale rather than deltaTime, so slow motion
			// also slows the movement.
			this.transform.position += speed * Time.timeScale; 
		}

						
		EnterFrame ();
	}

	public void UpdateForParent(){
		if(!isHit){
			
			// When scrolling has stopped, a negative speed is applied in reverse, so the character
			// keeps moving in the positive x direction.
			if (GlobalData.scrollSpeed == 0f && speed.x < 0f)
				this.transform.position -= speed * Time.timeScale;
			else
				this.transform.position += speed * Time.timeScale;

		}
						
		EnterFrame ();
	}

	public void SetColor(Color32 targetColor){
		
		for (int i = 0; i < renderers.Length; i++) {			
			renderers [i].color = targetColor;
		}
	}
}
