using UnityEngine;

public class SteakRemoval : MonoBehaviour {

	private GameObject monsterBallPivot;
	private GameObject bombPivot;

	// Use this for initialization
	void Start () {
		bombPivot = GameObject.FindWithTag ("BombPivot");
		monsterBallPivot = GameObject.FindWithTag ("MonsterBallPivot");
	}
	
	// Update is called once per frame
	void Update () {	
		// Once this object falls below local y -15, both tagged pivots are destroyed.
		if(transform.localPosition.y < -15){
			Destroy(monsterBallPivot);
			Destroy(bombPivot);
		}
	}
}
