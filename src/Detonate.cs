/*
 * At start, pushes every rigidbody within radius of this object outward with an explosion of
 * power.
 */
using UnityEngine;

public class Detonate : MonoBehaviour {
public float radius;
public float power;


	void Start () {
		Vector3 pos = transform.position;
		Collider[] hitColliders = Physics.OverlapSphere(pos, radius);
		foreach(Collider hit in hitColliders){
			if (!hit)
				continue;
			if (hit.rigidbody)
				hit.rigidbody.AddExplosionForce(power, pos, radius, 3.0f);
		}
	}
}
