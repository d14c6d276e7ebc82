/*
 * Quits the application when this object receives an OnClick message.
 */
using UnityEngine;

public class ExitGame : MonoBehaviour {
	
	void Start () {
	
	}
	
	void OnClick () {
		Application.Quit();		
	}
}
