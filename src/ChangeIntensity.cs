using UnityEngine;

public class ChangeIntensity : MonoBehaviour {

public int speed;
int maxIntensity;
int direction;
	// Use this for initialization
	void Start () {
		maxIntensity = 8;
		direction = 1;
		transform.light.intensity = 0;
	}
	
	// Update is called once per frame
	void Update () {
		
		// Making sure that the speed doesnt exceed the maxIntensity
		if (transform.light.intensity >= maxIntensity || transform.light.intensity <= 0)
		direction = direction * -1;
		
		// Adjusting intensity
		transform.light.intensity += direction * speed * Time.deltaTime;
	}
}
