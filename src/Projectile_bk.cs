/*
 * Moves the object forward along its local z axis each frame and destroys it once the accumulated
 * travel exceeds maxDistance.
 */
using UnityEngine;

public class Projectile_bk : MonoBehaviour {
	public float mySpeed;
	public float maxDistance;
	private float distanceTraveled = 0;
	// Update is called once per frame
	void Update () {
		transform.Translate (Vector3.forward * mySpeed * Time.deltaTime);
		distanceTraveled += mySpeed * Time.deltaTime;
		if (distanceTraveled > maxDistance) {
			Destroy (gameObject);
		}
	}
}
