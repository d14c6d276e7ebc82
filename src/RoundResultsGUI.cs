/*
 * Shows end-of-round totals: Start reads the monster counts from the scene's ScoreManager,
 * computes a hit percentage and writes all three numbers to labels.
 */
using UnityEngine; 

public class RoundResultsGUI : MonoBehaviour {

	private ScoreManager scoreManager;
	private int totalMonsterCounter;
	private int missedMonsterCounter;
	private int effectivity;
	
	// Use this for initialization 
	void Start () { 
		scoreManager = FindObjectOfType (typeof(ScoreManager)) as ScoreManager;
		// Resets the multiplier to 1 and clears its label text.
		scoreManager.SetScoreMultiplier (1, "");

		totalMonsterCounter = scoreManager.GetTotalMonsterCounter ();
		missedMonsterCounter = scoreManager.GetMissedMonsterCounter ();

		if (totalMonsterCounter != 0) {
			// Integer division happens before rounding: 3 total and 1 missed gives 200 / 3 = 66,
			// and a zero total takes the else branch.
			effectivity = (int)Mathf.Round ((totalMonsterCounter - missedMonsterCounter) * 100 / totalMonsterCounter);
		} else {
			effectivity = 0;
		}
		totalMonsterCounterLabel.text = totalMonsterCounter.ToString ();
		missedMonsterCounterLabel.text = missedMonsterCounter.ToString (); 
		effectivityLabel.text = effectivity.ToString ();
	} 
	
	// Update is called once per frame 
	void Update () { 

	} 

	public UILabel totalMonsterCounterLabel; 
	public UILabel missedMonsterCounterLabel;
	public UILabel effectivityLabel;
} 
