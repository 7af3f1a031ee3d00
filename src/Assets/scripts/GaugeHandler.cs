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
		float getGauge = 1.3F - Vector2.Distance(_arrow.position, _guide.position);

		if (getGauge > 1) {
			getGauge = 1;
		} else if (getGauge < 0) {
			getGauge = 0.1f;
		}

		if (!GlobalDataHandler.GetPlayedTutorial (4)) {
			getGauge = 1f;
			GlobalData.tutorials.ActiveTutorial (4, Vector2.zero);
		}

		getGauge = getGauge * guagePower + 2f*UpgradeDataHandler.throwingPower;

		return getGauge;
	}

	public void activeGauge() {
		_animator.SetTrigger("active");
	}

	public void deactiveGauge() {
		_animator.speed = 0;
	}
}
