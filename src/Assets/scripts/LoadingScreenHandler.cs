/*
 * A loading curtain that survives scene changes. LoadScene slides two door panels together to
 * cover the screen, the new scene then loads asynchronously, and afterwards the doors slide apart
 * and the object deactivates. Only one instance survives, registered in GlobalData.loadingScreen.
 * Calls run in order: StartLoadingMotion, then StartLoad, LoadingComplete, EndLoadingMotion and
 * DeactiveGameObject.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingScreenHandler : MonoBehaviour {
	public RectTransform leftDoor;
	public RectTransform rightDoor;

	private float sideX;
	private float tweenTime = 1f;

	void Start () {
	}

	void Awake() {
		// A second copy that arrives with a new scene destroys itself before setup, so the first
		// instance and its door sizes are kept.
		if (GlobalData.loadingScreen && GlobalData.loadingScreen != this) {
			Destroy (gameObject);
			return;
		}

		DontDestroyOnLoad(gameObject);
		GlobalData.loadingScreen = this;

		// Each door is half the screen wide and starts off-center at plus or minus that width. On
		// a 1080-wide screen the doors are 540 wide at ±540; integer division makes 1081 give 540
		// too.
		sideX = Screen.width / 2;
		leftDoor.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Screen.width / 2);
		leftDoor.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, Screen.height);
		rightDoor.SetSizeWithCurrentAnchors (RectTransform.Axis.Horizontal, Screen.width / 2);
		rightDoor.SetSizeWithCurrentAnchors (RectTransform.Axis.Vertical, Screen.height);

		leftDoor.localPosition = new Vector3 (-sideX, leftDoor.position.y, leftDoor.position.z);
		rightDoor.localPosition = new Vector3 (+sideX, rightDoor.position.y, rightDoor.position.z);
	}

	public void LoadScene(string sceneName) {
		StartLoadingMotion(sceneName);
	}

	IEnumerator StartLoad(string sceneName) {
	    AsyncOperation asyncOp = Application.LoadLevelAsync(sceneName);
		// Yields once per frame until the load completes.
		while (!asyncOp.isDone) {
			yield return true;
		}
		LoadingComplete ();
	}

	void LoadingComplete() {
		EndLoadingMotion ();
	}

	void EndLoadingMotion() {
		float delayTime = 0.2f;
		// Only the left door's tween has a completion callback, which starts the delayed
		// deactivation; the right door moves alongside it.
		leftDoor.DOLocalMoveX(-sideX, tweenTime).SetDelay(delayTime).SetUpdate(UpdateType.Fixed).SetEase(Ease.InQuart).OnComplete(delegate(){
			StartCoroutine("DeactiveGameObject");
		});

		rightDoor.DOLocalMoveX(+sideX, tweenTime).SetDelay(delayTime).SetUpdate(UpdateType.Fixed).SetEase(Ease.InQuart);
	}

	void StartLoadingMotion(string sceneNam) {
		gameObject.SetActive (true);
		// The scene load starts only when the left door's closing tween completes, so the screen
		// is covered first.
		leftDoor.DOLocalMoveX(0, tweenTime).SetUpdate(UpdateType.Fixed).SetEase(Ease.OutBounce).OnComplete(delegate(){
			StartCoroutine("StartLoad", sceneNam);
		});

		rightDoor.DOLocalMoveX(0, tweenTime).SetUpdate(UpdateType.Fixed).SetEase(Ease.OutBounce);
	}

	IEnumerator DeactiveGameObject() {
		// Waits one more second after the doors open before hiding the object.
		yield return new WaitForSeconds(1.0f);
		gameObject.SetActive (false);
	}
}
