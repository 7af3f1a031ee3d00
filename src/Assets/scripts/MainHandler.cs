/*
 * Caps the frame rate at 60 and starts the game by loading the "store" scene through the loading
 * screen.
 */
using UnityEngine;

public class MainHandler : MonoBehaviour {
	
	void Start () {		
		Application.targetFrameRate = 60;
	}

	public void StartGame() {
		GlobalData.loadingScreen.LoadScene ("store");
	}
}
