/*
 * When a thrown bullet enters this trigger, sets its height from its scale and calls impact with a
 * factor that depends on the stage.
 */
using UnityEngine;

public class GroundHittestHandler : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "bullet" && GlobalData.bullet.isThrow) {
			// The new y is -2 plus the x scale, so a scale of 0.7 puts the bullet at -1.3.
			GlobalData.bullet.transform.position = new Vector3(GlobalData.bullet.transform.position.x, -2 + GlobalData.bullet.transform.localScale.x * 1, GlobalData.bullet.transform.position.z);

			// Stages 0 to 3 pass factors from 0.9 down to 0.6. Any other stage gets only the
			// height change, with no impact.
			if (GlobalData.currentStage == 0) {
				GlobalData.bullet.impact (0.9f, true, false);
			} else if (GlobalData.currentStage == 1) {
				GlobalData.bullet.impact (0.8f, true, false);
			} else if (GlobalData.currentStage == 2) {
				GlobalData.bullet.impact (0.7f, true, false);
			} else if (GlobalData.currentStage == 3) {
				GlobalData.bullet.impact (0.6f, true, false);
			}
		}
	}
}
