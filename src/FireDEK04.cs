/*
 * Fires one of six guns, chosen by a key or by one of six UI buttons, once SetOpenFireF has opened
 * fire. ButtonClicked stores the clicked button's tag; Update matches that tag or a key press and
 * calls FireGun, which clears the tag, starts a one-second reload, spawns the projectile and
 * panel, and optionally animates the gun and plays its sound.
 */
using UnityEngine;

public class FireDEK04 : MonoBehaviour {
	public Transform[] myGuns;
	public GameObject[] projectile;
	public AudioSource[] weaponAudio;
	public Transform[] onoEmpty;
	public GameObject[] onoPanel;
	float reloadTime;
	float nextFireTime;
	bool openFireF;
	public GameObject derButton, dieButton, dasButton, denButton, demButton, desButton;
	ScoreManager scoreManager;
	GameObject buttonClicked;
	string buttonClickedTag;
	void Start () {
		reloadTime = 1f;
		openFireF = false;		
		scoreManager = (ScoreManager)FindObjectOfType(typeof(ScoreManager));
		buttonClickedTag = string.Empty;
		UIEventListener.Get ( derButton).onClick = ButtonClicked;
		UIEventListener.Get ( dieButton).onClick = ButtonClicked;
		UIEventListener.Get ( dasButton).onClick = ButtonClicked;
		UIEventListener.Get ( denButton).onClick = ButtonClicked;
		UIEventListener.Get ( demButton).onClick = ButtonClicked;
		UIEventListener.Get ( desButton).onClick = ButtonClicked;
	}
	
	void Update () {	
		if (openFireF == true)
		{
			// A clicked tag persists until FireGun clears it, so a click during reload, or before
			// fire opens, fires later.
			if(Input.GetKeyDown ("q") || buttonClickedTag == "DERButton")
			if (Time.time > nextFireTime)
				FireGun(0, 1, 1);
			
			if(Input.GetKeyDown ("w")|| buttonClickedTag == "DIEButton")
			if (Time.time > nextFireTime)
	 			FireGun(1, 1, 1);
			
			if(Input.GetKeyDown ("a")|| buttonClickedTag == "DASButton")
			if (Time.time > nextFireTime)
	 			FireGun(2, 0, 0);
			
			if(Input.GetKeyDown ("s")|| buttonClickedTag == "DENButton")
			if (Time.time > nextFireTime)
	 			FireGun(3, 0, 0);
			
			if(Input.GetKeyDown ("z")|| buttonClickedTag == "DEMButton")
			if (Time.time > nextFireTime)
	 			FireGun(4, 0, 1);	
	
			if(Input.GetKeyDown ("x")|| buttonClickedTag == "DESButton")
			if (Time.time > nextFireTime)
	 			FireGun(5, 1, 1);
		}
	}
	
	
	// indices = [0, 1, 2, 3, 4, 5]
 	public virtual void FireGun(int indice, int animate, int audio)
	{
			// animate and audio count only when 1: guns 2 and 3 fire with neither, gun 4 with
			// sound only.
			buttonClicked = null;
			buttonClickedTag = string.Empty;
			int	   gunsFired =scoreManager.GetGunFired();
			// The ScoreManager guns-fired count stops being raised once it reaches 4.
			if (gunsFired < 4)
				scoreManager.IncreaseGunFired ();
	        nextFireTime = Time.time +reloadTime;
	        // Each gun needs a child named _MuzzlePosition, whose position and rotation the
	        // projectile takes.
	        Instantiate(projectile[indice], myGuns[indice].Find("_MuzzlePosition").position, myGuns[indice].Find("_MuzzlePosition").rotation);
	        Instantiate(onoPanel[indice], onoEmpty[indice].position, onoEmpty[indice].rotation);
			 
			 if (animate == 1)
			 {
			 myGuns[indice].animation.Stop();
			 myGuns[indice].animation.Play();
			 }
			 if (audio == 1)
			 {			
				weaponAudio[indice].pitch = 1;
				weaponAudio[indice].volume = 0.125f;
			 	weaponAudio[indice].Play();
			 }
	}
	
	public virtual void ButtonClicked(GameObject go) {
	
			buttonClicked = go;
			// Update compares this tag with each button's expected tag, so the six buttons need
			// those exact tags.
			buttonClickedTag = buttonClicked.tag;
	}
	
	public virtual void SetOpenFireF()
	{
	
		openFireF = true;
	}
}
