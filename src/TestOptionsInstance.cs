using UnityEngine;

public class TestOptionsInstance : MonoBehaviour {

	/// <summary>
	/// Holds a value set in the Inspector; nothing here reads it.
	/// </summary>
	public int cv;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
