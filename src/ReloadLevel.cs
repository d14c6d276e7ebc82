using UnityEngine;

public class ReloadLevel : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	void OnClick () {
		// Reloading the current scene restarts the round with fresh component state.
		Application.LoadLevel(Application.loadedLevel);
	}
}
