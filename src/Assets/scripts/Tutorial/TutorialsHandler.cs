/*
 * Coordinates tutorials by index. ActiveTutorial shows one unless it was already played or another
 * is running, NextTutorial forwards each tap to it, and OnCompleteTutorial removes it and records
 * it as played. isTweening blocks taps while the close animation runs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using DG.Tweening;

public class TutorialsHandler : MonoBehaviour {
	public TutorialHandler[] tutorials;
	public RectTransform bgRect;
	public Image nextIcon;
	public Image closeIcon;

	public GameObject touchAreaImage;

	public bool isTutorial;

	public AudioMixerGroup audioMixer;


	private int currentTutorialIndex;

	private bool isTweening;

	// Use this for initialization
	void Awake () {
		touchAreaImage.SetActive (false);
		bgRect.gameObject.SetActive (false);
		nextIcon.DOFade (0, 0);
		closeIcon.DOFade (0, 0);
		nextIcon.gameObject.SetActive (false);
		closeIcon.gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		for (int i = 0; i < tutorials.Length; i++) {
			// Entries may be unassigned or already destroyed, and Unity compares destroyed objects
			// as null.
			if (tutorials [i])	tutorials[i].gameObject.SetActive(false);
		}
	}
	
	void OnCompleteTutorial() {
		isTutorial = false;
		isTweening = false;
		touchAreaImage.SetActive (false);
		bgRect.gameObject.SetActive (false);

		nextIcon.DOFade (0, 0).SetUpdate (true);
		closeIcon.DOFade (0, 0).SetUpdate (true);
		nextIcon.gameObject.SetActive (false);
		closeIcon.gameObject.SetActive (false);

		// The text panel is destroyed before the tutorial object. GlobalDataHandler then stores
		// this index as played, so ActiveTutorial will skip it later.
		DestroyImmediate (tutorials[currentTutorialIndex].textRect.gameObject);
		DestroyImmediate (tutorials[currentTutorialIndex].gameObject);

		GlobalData.menu.IsBluredBefore ();

		GlobalDataHandler.SetPlayedTutorial (currentTutorialIndex);
		GlobalDataHandler.CheckAllTutorialLearn ();
		SwayAnalystic.EndTutorial (currentTutorialIndex);
	}

	public void CheckPlayedTutorial() {
		for (int i = 0; i < tutorials.Length; i++) {
			if (GlobalDataHandler.GetPlayedTutorial (i)) {
				// Played tutorials are removed up front, so their slots read as null afterwards.
				DestroyImmediate (tutorials [i].gameObject);
			}
		}
	}

	public void ActiveTutorial(int index, Vector2 startPoint = default(Vector2)) {
		if (GlobalDataHandler.GetPlayedTutorial (index))
			return;
		// Only one tutorial runs at a time. A request while one is active is dropped, not queued.
		if (isTutorial == true)
			return;
		GlobalData.menu.RemoveBlur ();

		isTutorial = true;
		touchAreaImage.SetActive (true);

		nextIcon.gameObject.SetActive (true);
		closeIcon.gameObject.SetActive (true);

		currentTutorialIndex = index;
		// This is called directly, with no background tween before it.
		OnCompleteBGShow (startPoint);
		SwayAnalystic.StartTutorial (index);
	}

	public void NextTutorial() {
		if (isTweening == true)
			return;

		// Once the tutorial reports completion, the tap closes it. The 0.6s background tween
		// outlasts Close's 0.5s tweens before cleanup runs.
		if (tutorials [currentTutorialIndex].isComplete) {
			isTweening = true;
			tutorials [currentTutorialIndex].Close ();
			bgRect.DOScaleY (1, 0.6f).SetEase (Ease.InOutQuart).SetUpdate(true).OnComplete(OnCompleteTutorial);
		} else {
			tutorials [currentTutorialIndex].NextStep ();
		}
	}

	void OnCompleteBGShow(Vector2 startPoint) {
		bgRect.gameObject.SetActive (true);
		tutorials [currentTutorialIndex].gameObject.SetActive (true);
		tutorials [currentTutorialIndex].ActivateTutorial (startPoint);
	}
}
