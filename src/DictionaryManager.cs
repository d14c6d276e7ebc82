using UnityEngine;
using System.Collections.Generic;
using System.Xml; 

[System.Serializable]
 public class DictWord
{
	 public string dict;
  	 public  string topic;
	 public  string wordCase ;
	 public  string article;
	 public  string nomen;
	 public  string article_LD;
	 public  string noun_LD;
	
	public DictWord (string di, string to, string wC, string ar, string nom, string aLD ,string nLD)
	{
		this.dict = di;
		this.topic = to;
		this.wordCase = wC;
		this.article = ar;
		this.nomen = nom;
		this.article_LD = aLD;
		this.noun_LD = nLD;
	}
	
	public DictWord()
	{
	}
}

/// <summary>
/// Builds one DictWord per enabled case and number for each XML item. Set the flags before Start.
/// </summary>
public class DictionaryManager : MonoBehaviour {

	public TextAsset xmlFile;
	public XmlNodeList wordNode;
	public bool singlesF;
	public bool pluralsF;
	public bool nominativF;
	public bool akkusativF;
	public bool dativF;
	public bool genitivF;
	public bool translationF;
	
	List<DictWord> wordList = new List<DictWord>();
	int wordListCount;
	int wordIndex = 0;

	void Start () {
		wordIndex = 0;
	   	GetWordList();
	
		// The count is taken once after loading, so printing and shuffling cover only what
		// GetWordList added.
		wordListCount = wordList.Count;
		PrintWordList();
		RandomizeWordList();
	}
	
	void Update () {
	
	}
	

		public virtual void GetWordList()
	{
        XmlDocument xmlDoc = new XmlDocument(); 
		// With no resolver, DTDs and external entities in the file aren't fetched.
		xmlDoc.XmlResolver = null;
		DictWord dictWord = null;
	     // These are declared outside the loops, so a tag missing from an item keeps the previous
	     // item's value.
	     string dI=null, dIT=null, dAF=null, dNF=null, dNP=null,
	     		dAS=null, dAP=null, dDS=null, dDP=null, dGS=null, dGP=null,
	     		lA=null, dLS=null, dLP = null;
		
		print ("GetWordList online...");
		xmlDoc.LoadXml(xmlFile.text);
		wordNode = xmlDoc.GetElementsByTagName("Level");
		foreach(XmlNode childWord in wordNode)
		{
			 XmlNodeList lvlContent = childWord.ChildNodes;
			
			 foreach(XmlNode item in lvlContent)
				{
					XmlNodeList theSingles = item.ChildNodes;
				
				    foreach(XmlNode node in theSingles)
				    {
				    	var value = node.Name;
				        if (value == "Dictionary")
				        	dI =  node.InnerText;
				        else if (value == "Topic")
				        	dIT = node.InnerText;
				        else if (value == "Article")
				        	dAF = node.InnerText;
				        else if (value == "Nom_Singular")
				        	dNF = node.InnerText;
				        else if (value == "Nom_Plural")
				        	dNP = node.InnerText;
				        else if (value == "Akk_Singular")
				        	dAS = node.InnerText;
				        else if (value == "Akk_Plural")
				        	dAP = node.InnerText;
				        else if (value == "Dat_Singular")
				        	dDS = node.InnerText;
				        else if (value == "Dat_Plural")
				        	dDP = node.InnerText;
				        else if (value == "Gen_Singular")
				        	dGS = node.InnerText;
				        else if (value == "Gen_Plural")
				        	dGP = node.InnerText;
				        else if (value == "Article_LD")
				        	lA = node.InnerText;
				        else if (value == "Nom_Singular_LD")
				        	dLS = node.InnerText;
				        else if (value == "Nom_Plural_LD")
				        	dLP = node.InnerText;
			        } //foreach XmlNode node in theSingles
				      
				// Start creating Word Objects
					string nomArticle = dAF;
					// nomArticle keeps the nominative article, because dAF is rewritten below for
					// the other cases.
					if (nominativF==true)
					{
						if (singlesF==true){
				   			dictWord = new DictWord(dI, dIT, "Nom", dAF, dNF, lA, dLS );
							wordList.Add(dictWord);
						}
						// A Nom_Plural of "*" marks a noun with no plural. The Akk, Dat and Gen
						// plurals also check it.
						if (pluralsF==true && dNP !="*")
						{
							dictWord = new DictWord(dI, dIT, "Nom", "Die", dNP, lA, dLP );
							wordList.Add(dictWord);
						}
					}
					  
					if (akkusativF==true){
							if (singlesF==true){
					      		// Only Der changes in the accusative; Die and Das stay as they
					      		// are.
					      		if(dAF == "Der")
					      			dAF = "Den";
					      		
					      		dictWord = new DictWord(dI, dIT, "Akk", dAF, dAS, lA, dLS );
								wordList.Add(dictWord);
							}
							if (pluralsF==true && dNP !="*")
				      		{
					      		dictWord = new DictWord(dI, dIT, "Akk", "Die", dAP, lA, dLP ); 
								wordList.Add(dictWord);
							}
					}
					  
					if (dativF==true){
						if (singlesF==true){
							// dAF may already be Den here. Anything but Die becomes Dem, so Der,
							// Das and Den all give Dem.
							if(dAF == "Die")
					      			dAF = "Der";
					      		else	
					      			dAF = "Dem";
					      			
						dictWord = new DictWord(dI, dIT, "Dat", dAF , dDS, lA, dLS );
						wordList.Add(dictWord);
							}
				      		if (pluralsF==true && dNP !="*")
							{
							dictWord = new DictWord(dI, dIT, "Dat", "Den", dDP, lA, dLP ); 
							wordList.Add(dictWord);
							}
					}
					  
					if (genitivF==true){
						if (singlesF==true){
							// Reads nomArticle, since dAF was changed by the earlier cases.
							if(nomArticle == "Die")
					      			dAF = "Der";
					      		else	
					      			dAF = "Des";
					      			
						dictWord = new DictWord(dI, dIT, "Gen", dAF, dGS, lA, dLS );
						wordList.Add(dictWord);
							}
				      		if (pluralsF==true && dNP !="*")
							{
							dictWord = new DictWord(dI, dIT, "Gen", "Der", dGP, lA, dLP ); 
							wordList.Add(dictWord);
							}
					}
					  
			     } // foreach XmlNode item in lvlContent
		 
		  } // foreach XmlNode childWord in wordNode
		  
	}
	
	/// <summary>
	/// Swaps each slot with a random one from the whole list. The int Random.Range excludes its
	/// upper bound, so r stays in range.
	/// </summary>
	public virtual void RandomizeWordList()
	{
		for (int i = 0; i < wordListCount; i++)
		{
			var r = 0;
			DictWord currentItem = new DictWord();
			currentItem = wordList[i];
			r = Random.Range(0,wordListCount);
			wordList[i] = wordList[r]; 
			wordList[r] = currentItem; 
		}	
	}
	
	public virtual void PrintWordList()
	{
		for (int i = 0; i < wordListCount; i++)
			print (wordList[i].wordCase + " "+wordList[i].article + " "+ wordList[i].nomen);
	}
}
