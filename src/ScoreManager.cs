/*
 * Keeps the round's score, shot index, difficulty and monster counts, and mirrors the score and
 * the remaining-monster count into labels. Start must run before IncreaseScore or
 * SetScoreMultiplier, since both end up writing to the label that Start finds by the
 * HalfPointsText tag. A multiplier set through SetScoreMultiplier applies to one hit only, because
 * IncreaseScore resets it to 1 afterwards.
 */
using UnityEngine; 

public class ScoreManager : MonoBehaviour {


	public UILabel monsterCounterText;
	public UILabel scoreGUItext;
	public int difficultyLevel;
	public int[] scoreHit;

	private string difficultyText;
	private int scoreThisHit;
	private int score;
	private int gunFired;
	private int totalMonsterCounter;
	private int missedMonsterCounter;
	private int monsterCounter;
	private float scoreMultiplier;
	private GameObject halfPointsTextGameObject;
	private UILabel halfPointsTextMesh;

	private FireDEK04 fireDEK04;

	// Use this for initialization 
	void Start (){ 
		score = 0; 
		scoreGUItext.text = score.ToString ("D6"); 
		scoreMultiplier = 1.0f;

		halfPointsTextGameObject = GameObject.FindWithTag("HalfPointsText");
		halfPointsTextMesh = halfPointsTextGameObject.GetComponent (typeof(UILabel)) as UILabel;
	} 
	
	// Update is called once per frame 
	void Update () { 
		
	} 

	public void SetScore(int sC){
		score = sC;
	}

	public int GetScore(){
		return score;
	}

	/// <summary>
	/// Each hit scores difficulty*100 plus the per-shot value times positionZ in tenths, then scales
	/// by the multiplier.
	/// </summary>
	public void IncreaseScore(float positionZ){
		// positionZ 0.26 becomes 3 here after rounding.
		int positionZTenths = (int)Mathf.Round ((positionZ*10));
		// gunFired selects the per-shot value and must be at least 1; with difficulty 2,
		// scoreHit[0] = 50 and 3 tenths, this gives 200 + 150 = 350.
		scoreThisHit = difficultyLevel*100 + scoreHit [gunFired - 1]*positionZTenths;
		// A multiplier of 0.5 turns 350 into 175.
		scoreThisHit = (int)Mathf.Round (scoreThisHit * scoreMultiplier);
		score += scoreThisHit;
		scoreGUItext.text = score.ToString ("D6");

		SetScoreMultiplier (1, "");
	}

	public void SetGunFired(int gF){
		gunFired = gF;
	}

	public int GetGunFired(){
		return gunFired;
	}
	
	public void IncreaseGunFired(){
		gunFired++;
	}
	
	/// <summary>
	/// Sets both the round total used by the results screen and the remaining count that
	/// DecreaseMonsterCounter lowers.
	/// </summary>
	public void SetMonsterCounter (int mC){
		totalMonsterCounter = mC;
		monsterCounter = mC;
		monsterCounterText.text = monsterCounter.ToString ("D4");
	}

	public void DecreaseMonsterCounter(){
		monsterCounter--;
		monsterCounterText.text = monsterCounter.ToString ("D4");
	}

	public void IncreaseMissedMonsterCounter(){
		missedMonsterCounter++;
	}

	public void SetDifficulty(string difficulty){
		difficultyText = difficulty;
		// Any other string leaves difficultyLevel at its previous or Inspector value while still
		// storing the text.
		switch (difficulty) {
			case "EASY":
				difficultyLevel = 1;
				break;
			case "NORMAL":
				difficultyLevel = 2;
				break;
			case "HIGH":
				difficultyLevel = 3;
				break;
		}
	}

	public string GetDifficultyText(){
		return difficultyText;
	}

	public int GetDifficulty(){
		return difficultyLevel;
	}

	public int GetTotalMonsterCounter(){
		return totalMonsterCounter;
	}

	public int GetMissedMonsterCounter(){
		return missedMonsterCounter;
	}

	public void SetScoreMultiplier(float sM, string sMText){
		scoreMultiplier = sM;
		halfPointsTextMesh.text = sMText;
	}

	public float GetScoreMultiplier(){
		return scoreMultiplier;
	}

	public int GetScoreThisHit(){
		return scoreThisHit;
	}
}
