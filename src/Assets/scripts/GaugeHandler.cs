/*
 * Reads launch power from an animated gauge: activeGauge starts the animation, getGauge measures
 * how near the arrow is to the guide, and deactiveGauge freezes it.
 */
using UnityEngine;

public class GaugeHandler : MonoBehaviour {

	Transform _arrow;
	Transform _guide;

	public float guagePower;

	Animator _animator;

	void Start () {
		_arrow = transform.Find("Arrow");
		_guide = transform.Find("Guide");
		_animator = GetComponent<Animator>();
	}

	public float getGauge() {
		// A nearer arrow gives more power: distance 0.5 gives 0.8. Values above 1 become 1 and
		// values below 0 become 0.1. If tutorial 4 has not been played, the value is forced to 1.
		float gauge = 1.3F - Vector2.Distance(_arrow.position, _guide.position);

		if (gauge > 1) {
			gauge = 1;
		} else if (gauge < 0) {
			gauge = 0.1f;
		}

		if (!GlobalDataHandler.GetPlayedTutorial (4)) {
			gauge = 1f;
			GlobalData.tutorials.ActiveTutorial (4, Vector2.zero);
		}

		// With gauge 0.8, guagePower 10 and throwingPower 1, the result is 8 + 2 = 10.
		gauge = gauge * guagePower + 2f*UpgradeDataHandler.throwingPower;

		return gauge;
	}

	public void activeGauge() {
		_animator.SetTrigger("active");
	}

	public void deactiveGauge() {
		_animator.speed = 0;
	}
}
