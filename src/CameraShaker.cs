using UnityEngine;
using System.Collections;

/// <summary>
/// Shakes the camera along x each time it is enabled and takes the weapons offline, then disables
/// itself so the next enable shakes again.
/// </summary>
public class CameraShaker : MonoBehaviour
	{
	
		public float startingShakeDistance;
		public float decreasePercentage;
		public float shakeSpeed;
		public int numberOfShakes;
		public UILabel weaponsReadyTextMesh;
		public AudioSource cameraShakeAudio;
		GameObject crashShield;
		Color color;
		float alpha0;
		float alpha100;
		ScoreManager scoreManager;
		FireDEK04 fireDEK04;
	
		/// <summary>
		/// Serialized inspector values override these defaults.
		/// </summary>
		public CameraShaker()
		{
			startingShakeDistance = 0.8f; //Any Number
			decreasePercentage = 0.5f; //Between 0 and 1
			shakeSpeed = 50; // Higher = shake faster
			numberOfShakes = 10; // Any number
			alpha100 = 0.5f;
		}
	
	public virtual void OnEnable ()
	{
		scoreManager = (ScoreManager)FindObjectOfType(typeof(ScoreManager));
		fireDEK04 	 = (FireDEK04)FindObjectOfType(typeof(FireDEK04));
		StartCoroutine(CameraShake());
	}
	 
	public	IEnumerator CameraShake() 
	{
		// Needs objects named CrashShield and the six article buttons in the scene.
		crashShield = GameObject.Find("CrashShield");
		 color = crashShield.renderer.material.color;
		float hitTime = Time.time; // Start time of the current shake
		float originalPosition = transform.localPosition.x; // Keep track of camera's position
		int shake = numberOfShakes; // Number of shakes
		float shakeDistance = startingShakeDistance;
		crashShield.renderer.material.color = new Color(color.r, color.g, color.b, alpha100);
		scoreManager.SetScoreMultiplier(0.5f, "NEXT HIT = HALF POINTS");
		cameraShakeAudio.Play();
		weaponsReadyTextMesh.text = "WEAPONS OFFLINE";
		GameObject.Find("DERButton").GetComponent<UIButton>().isEnabled      = false;
		GameObject.Find("DIEButton").GetComponent<UIButton>().isEnabled   = false;
		GameObject.Find("DASButton").GetComponent<UIButton>().isEnabled    = false;
		GameObject.Find("DENButton").GetComponent<UIButton>().isEnabled  = false;
		GameObject.Find("DEMButton").GetComponent<UIButton>().isEnabled    = false;
		GameObject.Find("DESButton").GetComponent<UIButton>().isEnabled  = false;
		fireDEK04.enabled = false;
	
		// numberOfShakes must be positive, because the loop stops only when the count is exactly
		// zero.
		while (shake != 0) // Shake as long as the shakes counted not reached
		{
		// Make the camera move
			float timer = (Time.time - hitTime) * shakeSpeed;
			Vector3 shakePosition = transform.localPosition;
			shakePosition.x = originalPosition+(Mathf.Sin (timer)*shakeDistance);
			transform.localPosition = shakePosition;
		// Iterate to next shake if one shake finished
			if (timer > Mathf.PI * 2)
			{
				hitTime = Time.time;
				shakeDistance *=  decreasePercentage;
				shake--;
			}
			yield return null; 
			// Continue next frame
		}
	
		// Reset Camera position
		Vector3 restPosition = transform.localPosition;
		restPosition.x = originalPosition;
		transform.localPosition = restPosition;
		
		// alpha0 is never assigned, so the shield goes back to alpha 0.
		crashShield.renderer.material.color = new Color(color.r, color.g, color.b, alpha0);
		
		// deactivate script
		enabled = false;
	}
}
