/*
 * Base class for one tutorial. It holds the captions, icons, step counter and completion flag that
 * TutorialsHandler reads. It also declares virtual ActivateTutorial, NextStep and Close, which
 * subclasses override.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using DG.Tweening;

public class TutorialHandler : MonoBehaviour {

	public GameObject textRect;
	public Text[] tutorialTexts;

	public Image nextIcon;

	public Image closeIcon;

	public int currentStep;

	public bool isComplete;

	public RectTransform thisRect;

	void OnDestroy() {
		if (textRect != null)
			Destroy (textRect.gameObject);
	}

	public void initBase() {
		for (int i = 0; i < tutorialTexts.Length; i++) {
			tutorialTexts [i].DOFade (0, 0).SetUpdate (true);
		}
		textRect.SetActive (false);
		thisRect = GetComponent<RectTransform> ();
	}

	public virtual void ActivateTutorial(Vector2 startPosition = default(Vector2)) {
		currentStep = 0;
	}

	public virtual void NextStep() {
	}

	public virtual void Close() {
	}

	public Vector2 WorldToCanvasPosition(Vector3 position) {
		// Example: viewport (0.5,0.5) on a 1080×1920 canvas with pivot (0.5,0.5) gives
		// (540,960)−(540,960) = (0,0), the canvas centre.
		Vector2 temp = Camera.main.WorldToViewportPoint(position);
		temp.x *= GlobalData.canvasRect.sizeDelta.x;
		temp.y *= GlobalData.canvasRect.sizeDelta.y;
		temp.x -= GlobalData.canvasRect.sizeDelta.x*GlobalData.canvasRect.pivot.x;
		temp.y -= GlobalData.canvasRect.sizeDelta.y*GlobalData.canvasRect.pivot.y;
		return temp;
	}
}
