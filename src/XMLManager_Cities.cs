/*
 * Builds a shuffled list of Word entries from an XML text asset, keeping only entries whose
 * CityCode matches citySelection. For each match it adds one Word per enabled case flag and per
 * enabled singular or plural flag. The article for each case is derived from the nominative
 * article, and the plural nouns come from their own fields. Start loads the list, records its
 * count, logs it and then shuffles it.
 */
using UnityEngine;
using System.Collections.Generic; 
using System.Xml; 

[System.Serializable]
public class XMLManager_Cities : MonoBehaviour {

	public TextAsset xmlFile;
	public XmlNodeList wordNode;
	public cityOptions citySelection;

	// public controls
	public bool singlesF;
	public bool pluralsF;
	public bool nominativF;
	public bool akkusativF;
	public bool dativF;
	public bool genitivF;
	public bool translationF;
	
	// private variables
	private List<Word> wordList = new List<Word>();
	private int wordListCount;
	private int wordIndex;
	public XMLManager_Cities(){
		wordList = new List<Word>();
	}
	
	// Use this for initialization 
	void Start () {
		// Order matters: wordListCount is read from the filled list, and PrintWordList and
		// RandomizeWordList loop up to it.
		wordIndex = 0;
		GetWordList (); 
		wordListCount = wordList.Count;
		PrintWordList ();
		RandomizeWordList ();
		// Set after loading, and GetWordList does not read this flag.
		translationF = true;
	}
	
	// Update is called once per frame 
	void Update () {
	}

	public void GetWordList () {

		// variables & objects
		string wN = null;
		string cityCode = null;
		string cityName = null; 
		string article_LM = null;
		string nounSingle_LM = null;
		string nounPlural_LM = null;
		string nounSingleGenitiv_LM = null;
		string nounPluralDativ_LM = null;
		string article_LD = null;
		string nounSingle_LD = null;
		string nounPlural_LD = null;
		string currentNodeString;
		
		XmlDocument xmlDoc = new XmlDocument();

		Word w = null;

		// procedure
		print("GetWordList online...");
		print(citySelection.ToString());

		xmlDoc.LoadXml(xmlFile.text); // load the file.
		// Each Level element's children are entries, and each entry's children are the named
		// fields read below.
		wordNode = xmlDoc.GetElementsByTagName("Level");

		// Only take words matching the Case selection
		foreach(XmlNode LevelNode in wordNode){
			XmlNodeList levelNodeContent = LevelNode.ChildNodes;
			foreach(XmlNode levelContent in levelNodeContent){
				XmlNodeList levelContents = levelContent.ChildNodes;
				// The field variables live outside the loops, so a field absent from one entry
				// keeps the previous entry's value.
				foreach(XmlNode currentNode in levelContents){
					currentNodeString = currentNode.Name;
					if(currentNodeString == "WordNumber"){
						wN = currentNode.InnerText;
					}else if(currentNodeString == "CityCode"){
						cityCode = currentNode.InnerText;
					}else if(currentNodeString == "CityName"){
						cityName = currentNode.InnerText;
					}else if(currentNodeString == "Article_LM"){
						article_LM = currentNode.InnerText;
					}else if(currentNodeString == "NounSingle_LM"){
						nounSingle_LM = currentNode.InnerText;
					}else if(currentNodeString == "NounPlural_LM"){
						nounPlural_LM = currentNode.InnerText;
					}else if(currentNodeString == "NounSingleGenitiv_LM"){
						nounSingleGenitiv_LM = currentNode.InnerText;
					}else if(currentNodeString == "NounPluralDativ_LM"){
						nounPluralDativ_LM = currentNode.InnerText;
					}else if(currentNodeString == "Article_LD"){
						article_LD = currentNode.InnerText;
					}else if(currentNodeString == "NounSingle_LD"){
						nounSingle_LD = currentNode.InnerText;
					}else if(currentNodeString == "NounPlural_LD"){
						nounPlural_LD = currentNode.InnerText;
					}
				}
				// Chosen instance is found; push it when necessary.
				if (citySelection.ToString() == cityCode) {
					// The Akkusativ and Dativ branches overwrite article_LM, so the Genitiv branch
					// checks this saved copy.
					string nominativeArticle_LM = article_LM;
					// Nominativ
					if (nominativF) {
						if (singlesF) {
							w = new Word (wN, "Nom", article_LM, nounSingle_LM, article_LD, nounSingle_LD);
							wordList.Add (w);
						}
						// A "*" plural marks a noun with no plural; plural entries use the fixed
						// articles Die, Die, Den and Der for the four cases.
						if (pluralsF && nounPlural_LM != "*") {
							w = new Word (wN, "Nom", "Die", nounPlural_LM, article_LD, nounPlural_LD);
							wordList.Add (w);
						}
					}
					// Akkusativ
					if (akkusativF) {
						if (singlesF) {
							// Only Der changes, to Den; Die and Das stay as they are.
							if (article_LM == "Der")
								article_LM = "Den";
							w = new Word (wN, "Akk", article_LM, nounSingle_LM, article_LD, nounSingle_LD);
							wordList.Add (w);
						}
						if (pluralsF && nounPlural_LM != "*") {
							w = new Word (wN, "Akk", "Die", nounPlural_LM, article_LD, nounPlural_LD);
							wordList.Add (w);
						}
					}
					// Dativ
					if (dativF) {
						if (singlesF) {
							// Die gives Der; every other article, including Den left by the
							// Akkusativ step, gives Dem.
							if (article_LM == "Die")
								article_LM = "Der";
							else
								article_LM = "Dem";
							w = new Word (wN, "Dat", article_LM, nounSingle_LM, article_LD, nounSingle_LD);
							wordList.Add (w);
						}
						// Dative plural uses its own noun form; "*" in NounPlural_LM skips it too.
						if (pluralsF && nounPlural_LM != "*") {
							w = new Word (wN, "Dat", "Den", nounPluralDativ_LM, article_LD, nounPlural_LD);
							wordList.Add (w);
						}
					}
					// Genitiv
					if (genitivF) {
						if (singlesF) {
							// Nominative Die gives Der with the plain singular noun; any other
							// article gives Des with the NounSingleGenitiv_LM form.
							if (nominativeArticle_LM == "Die") {
								article_LM = "Der";
								w = new Word (wN, "Gen", article_LM, nounSingle_LM, article_LD, nounSingle_LD);
							} else {
								article_LM = "Des";
								w = new Word (wN, "Gen", article_LM, nounSingleGenitiv_LM, article_LD, nounSingle_LD);
							}
							wordList.Add (w);
						}
						if (pluralsF && nounPlural_LM != "*") {
							w = new Word (wN, "Gen", "Der", nounPlural_LM, article_LD, nounPlural_LD);
							wordList.Add (w);
						}
					}
				}
			}
		}
			
	}

	/// <summary>
	/// Swaps each position with a uniformly chosen index over the whole list, bounded by the count
	/// recorded in Start; an empty list skips the loop.
	/// </summary>
	public void RandomizeWordList(){
		for (int i = 0; i < wordListCount; i++) {
			Word currentWord = wordList [i];
			int randomIndex = Random.Range (0, wordListCount);
			wordList [i] = wordList [randomIndex];
			wordList [randomIndex] = currentWord;
		}
	}

	public void PrintWordList(){
		for (int i = 0; i < wordListCount; i++)
			print(wordList[i].wordCase + " " + wordList[i].article_LM + " " + wordList[i].noun_LM);
	}
}
