using UnityEngine;

public class Rotate : MonoBehaviour {

	public float endSpeedRotation;
	public float direction;

	private float speedRotation;

	// Use this for initialization
	void Start () {
		speedRotation = direction * endSpeedRotation;
	}
	
	// Update is called once per frame
	void Update () {
		// Spin grows with distance from x = 0: at x = 10 the speed is twice endSpeedRotation.
		speedRotation = direction * (endSpeedRotation + endSpeedRotation / 10 * Mathf.Abs (transform.position.x));
		transform.Rotate(0, speedRotation*Time.deltaTime, 0,Space.World);
	}
}
