/*
 * Moves a shot forward and removes it after maxDistance. On a trigger hit it compares its tag with
 * the target's: a match runs Explode, which scores by the monster pivot's z, destroys the pivot,
 * resets the case display and translation and counts the monster down. A mismatch throws sparks
 * and deflects the shot at random. When myDeath is set, Explode also disables the article buttons
 * and firing until the next spawn.
 */
using UnityEngine;
using System;

[Serializable]
public class Projectile : MonoBehaviour
{

    public GameObject myExplosion;
    public GameObject mySparks;
    public GameObject myDeath;
    public GameObject myBomb;
    public float mySpeed;
    public float maxDistance;
    public GameObject scoreHit;
    
    float distanceTraveled;
    Monsterwalk monsterWalk;
    ScoreManager scoreManager;
    GameObject monsterPivot;
    GameObject caseDisplay;
    GUIText nLDGUI;
    int scoreThisHit;
    GameObject scoreHitTextGameObject;
	TextMesh scoreHitTextMesh;
	float scoreMultiplier;
	GameObject weaponsReadyTextGameObject;
    UILabel weaponsReadyTextMesh;
    FireDEK04	fireDEK04;

    public virtual void Start()
    {
        monsterWalk = (Monsterwalk) FindObjectOfType(typeof(Monsterwalk));
        scoreManager = (ScoreManager) FindObjectOfType(typeof(ScoreManager));
	   // Needs an active object tagged WeaponsReadyText carrying a UILabel.
	   weaponsReadyTextGameObject = GameObject.FindWithTag("WeaponsReadyText");
	   weaponsReadyTextMesh = (UILabel)weaponsReadyTextGameObject.GetComponent(typeof(UILabel));

    }

    public virtual void Update()
    {
        transform.Translate(Vector3.forward * mySpeed * Time.deltaTime);
        distanceTraveled += mySpeed * Time.deltaTime;
        if(distanceTraveled > maxDistance)
            Destroy(gameObject);
    }

    public virtual void OnTriggerEnter(Collider other)
    {
        // The monster's tag holds its expected article, set by LevelManager_BK.ReadyMonster.
        if(gameObject.tag == other.gameObject.tag)
        {
            Explode(other.gameObject);

        }else{
            Instantiate(mySparks,transform.position,Quaternion.identity);   
            // Pitches up by 81 to 119 degrees (int Random.Range excludes the upper bound), then
            // yaws by -45 to 39 degrees; the shot flies on until maxDistance.
            transform.Rotate(new Vector3((-1*(80+UnityEngine.Random.Range(1,40))),0,0),Space.Self);    
            transform.Rotate(new Vector3(0,UnityEngine.Random.Range(-45,40),0),Space.Self);
        }
    }

    public virtual void Explode(GameObject other)
    {
        monsterPivot = GameObject.FindWithTag("MonsterPivot");
        caseDisplay = GameObject.FindWithTag("CaseDisplay");
        nLDGUI = GameObject.Find("nLDGUI").guiText;
        float monsterPivotZ = monsterPivot.transform.position.z;
        // Offsets the pivot's z by the same constant that MonsterwalkBK.GetPositionZ subtracts.
        scoreManager.IncreaseScore(monsterPivotZ - 4.08982f);
        Instantiate(myExplosion,transform.position,Quaternion.identity);
        Destroy(monsterPivot);
        // Loads the unsuffixed textures, clearing the case shown by ReadyMonster.
        caseDisplay.renderer.material.SetTexture("_DiffuseWithAlpha", (Texture)Resources.Load("CaseDisplayDiffuse"));
        caseDisplay.renderer.material.SetTexture("_Emmission", (Texture)Resources.Load("CaseDisplayEmmission"));
        nLDGUI.text = string.Empty;
        if(myDeath!=null)
        {	
			weaponsReadyTextMesh.text = "WEAPONS RELOADING";
			
			//CODE TO DISABLE BUTTONS
			((UIButton)GameObject.Find("DERButton").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton)GameObject.Find("DIEButton").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton)GameObject.Find("DASButton").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton)GameObject.Find("DENButton").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton)GameObject.Find("DEMButton").GetComponent(typeof(UIButton))).isEnabled = false;
			((UIButton)GameObject.Find("DESButton").GetComponent(typeof(UIButton))).isEnabled = false;
            // Firing stays off until LevelManager_BK.Update enables FireDEK04 at the next spawn.
            fireDEK04 = (FireDEK04) FindObjectOfType(typeof(FireDEK04));
            fireDEK04.enabled = false;


			//END OF CODE

            Instantiate(myDeath,new Vector3(0,0,monsterPivotZ),Quaternion.identity);
            Instantiate(myBomb,transform.position,Quaternion.identity);
            Instantiate(scoreHit,new Vector3(0,3.5f,monsterPivotZ+2),Quaternion.identity);
            scoreHitTextGameObject = GameObject.FindWithTag("ScoreHitText");
			scoreHitTextMesh = (TextMesh)scoreHitTextGameObject.GetComponent(typeof(TextMesh));
			// Read after IncreaseScore above, so the popup shows this hit's score.
			scoreThisHit = scoreManager.GetScoreThisHit();
			scoreHitTextMesh.text = "+" + scoreThisHit;

        
        }
        scoreManager.SetGunFired(0);
        // Runs on every matching hit, counting down from the word count LevelManager_BK set.
        scoreManager.DecreaseMonsterCounter();
        Destroy(gameObject);
    }
	
}
