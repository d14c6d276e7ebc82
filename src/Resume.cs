/*
 * On click, unpauses play by passing false to the scene's LevelManager, which Start looks up once.
 */
using UnityEngine;

public class Resume : MonoBehaviour {

	private LevelManager levelManager;

	// Use this for initialization
	void Start () {
		levelManager = FindObjectOfType (typeof(LevelManager)) as LevelManager;
	}

	void OnClick () {
		levelManager.SetPausedF (false);
	}
}
