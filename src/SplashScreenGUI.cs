using UnityEngine;

public class SplashScreenGUI : MonoBehaviour {

	public UILabel splashScreenLabel;

	// Use this for initialization 
	void Start () {	
	
	}

	// Update is called once per frame
	void Update () { 
		// Prompt and input are ignored while a scene load is already running.
		if (!Application.isLoadingLevel) {
			splashScreenLabel.text = "TOUCH THE SCREEN TO START";
			if (Input.anyKey) {
				splashScreenLabel.text = "LOADING...";
				// Any key or touch loads scene index 1.
				Application.LoadLevel (1);
			}
		}
	}


}
