/*
 * Builds a shuffled list of German noun forms from an XML asset, one entry per grammatical case
 * and number switched on in the inspector. GetWordList reads each noun's fields by element name
 * and picks the article for each case. Start runs GetWordList, stores the count, prints the list
 * and then shuffles it, in that order, because PrintWordList and RandomizeWordList loop only up to
 * the stored count.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Xml; 

/// <summary>
/// Holds one drilled form; the parameterless constructor leaves every field null.
/// </summary>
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
	
		// Must run after GetWordList; the print and shuffle loops use this stored value, not
		// wordList.Count.
		wordListCount = wordList.Count;
		PrintWordList();
		RandomizeWordList();
	}
	
	void Update () {
	
	}
	

		public virtual void GetWordList()
	{
        XmlDocument xmlDoc = new XmlDocument(); 
		// With no resolver the parser won't fetch external DTDs or entities named in the XML.
		xmlDoc.XmlResolver = null;
		DictWord dictWord = null;
	     // These live outside the loops, so a field missing from one item keeps the previous
	     // item's value instead of going back to null.
	     string dictionary=null, topic=null, article=null, nomSingular=null, nomPlural=null,
	     		akkSingular=null, akkPlural=null, datSingular=null, datPlural=null, genSingular=null, genPlural=null,
	     		articleLD=null, nomSingularLD=null, nomPluralLD = null;
		
		print ("GetWordList online...");
		xmlDoc.LoadXml(xmlFile.text);
		wordNode = xmlDoc.GetElementsByTagName("Level");
		// Expected layout is Level, then one child per noun, then that noun's fields as
		// grandchildren; other field names are ignored by the chain below.
		foreach(XmlNode childWord in wordNode)
		{
			 XmlNodeList lvlContent = childWord.ChildNodes;
			
			 foreach(XmlNode item in lvlContent)
				{
					XmlNodeList theSingles = item.ChildNodes;
				
				    foreach(XmlNode node in theSingles)
				    {
				    	var nodeName = node.Name;
				        if (nodeName == "Dictionary")
				        	dictionary =  node.InnerText;
				        else if (nodeName == "Topic")
				        	topic = node.InnerText;
				        else if (nodeName == "Article")
				        	article = node.InnerText;
				        else if (nodeName == "Nom_Singular")
				        	nomSingular = node.InnerText;
				        else if (nodeName == "Nom_Plural")
				        	nomPlural = node.InnerText;
				        else if (nodeName == "Akk_Singular")
				        	akkSingular = node.InnerText;
				        else if (nodeName == "Akk_Plural")
				        	akkPlural = node.InnerText;
				        else if (nodeName == "Dat_Singular")
				        	datSingular = node.InnerText;
				        else if (nodeName == "Dat_Plural")
				        	datPlural = node.InnerText;
				        else if (nodeName == "Gen_Singular")
				        	genSingular = node.InnerText;
				        else if (nodeName == "Gen_Plural")
				        	genPlural = node.InnerText;
				        else if (nodeName == "Article_LD")
				        	articleLD = node.InnerText;
				        else if (nodeName == "Nom_Singular_LD")
				        	nomSingularLD = node.InnerText;
				        else if (nodeName == "Nom_Plural_LD")
				        	nomPluralLD = node.InnerText;
			        } //foreach XmlNode node in theSingles
				      
				// Start creating Word Objects
					string nomArticle = article;
					// nomArticle keeps the nominative article, because article is rewritten below
					// for the other cases.
					if (nominativF==true)
					{
						if (singlesF==true){
				   			// Nominative singular keeps the XML article, so a Das noun yields Nom,
				   			// Das and its Nom_Singular.
				   			dictWord = new DictWord(dictionary, topic, "Nom", article, nomSingular, articleLD, nomSingularLD );
							wordList.Add(dictWord);
						}
						// A Nom_Plural of "*" marks a noun with no plural. The Akk, Dat and Gen
						// plurals also check it.
						if (pluralsF==true && nomPlural !="*")
						{
							// Plurals take a fixed article per case: Die for nominative and
							// accusative, Den for dative, Der for genitive.
							dictWord = new DictWord(dictionary, topic, "Nom", "Die", nomPlural, articleLD, nomPluralLD );
							wordList.Add(dictWord);
						}
					}
					  
					if (akkusativF==true){
							if (singlesF==true){
					      		// Only Der changes, to Den; this change carries into the dative
					      		// step.
					      		if(article == "Der")
					      			article = "Den";
					      		
					      		// Singular forms of every case reuse nomSingularLD and plural
					      		// forms reuse nomPluralLD.
					      		dictWord = new DictWord(dictionary, topic, "Akk", article, akkSingular, articleLD, nomSingularLD );
								wordList.Add(dictWord);
							}
							if (pluralsF==true && nomPlural !="*")
				      		{
					      		dictWord = new DictWord(dictionary, topic, "Akk", "Die", akkPlural, articleLD, nomPluralLD ); 
								wordList.Add(dictWord);
							}
					}
					  
					if (dativF==true){
						if (singlesF==true){
							// article may already be Den here. Anything but Die becomes Dem, so
							// Der, Das and Den all give Dem.
							if(article == "Die")
					      			article = "Der";
					      		else	
					      			article = "Dem";
					      			
						// Traced: Der becomes Den at accusative, then Dem here; Das becomes Dem;
						// Die becomes Der.
						dictWord = new DictWord(dictionary, topic, "Dat", article , datSingular, articleLD, nomSingularLD );
						wordList.Add(dictWord);
							}
				      		if (pluralsF==true && nomPlural !="*")
							{
							dictWord = new DictWord(dictionary, topic, "Dat", "Den", datPlural, articleLD, nomPluralLD ); 
							wordList.Add(dictWord);
							}
					}
					  
					if (genitivF==true){
						if (singlesF==true){
							// Reads nomArticle, since article was changed by the earlier cases.
							if(nomArticle == "Die")
					      			article = "Der";
					      		else	
					      			article = "Des";
					      			
						// Genitive singular is Der for Die nouns and Des otherwise; article keeps
						// this value until a later item's Article element replaces it.
						dictWord = new DictWord(dictionary, topic, "Gen", article, genSingular, articleLD, nomSingularLD );
						wordList.Add(dictWord);
							}
				      		if (pluralsF==true && nomPlural !="*")
							{
							dictWord = new DictWord(dictionary, topic, "Gen", "Der", genPlural, articleLD, nomPluralLD ); 
							wordList.Add(dictWord);
							}
					}
					  
			     } // foreach XmlNode item in lvlContent
		 
		  } // foreach XmlNode childWord in wordNode
		  
	}
	
	public virtual void RandomizeWordList()
	{
		// Each position swaps with a random one; integer Random.Range excludes its upper bound, so
		// r stays within 0 to wordListCount - 1, and an empty list skips the loop.
		for (int i = 0; i < wordListCount; i++)
		{
			DictWord currentItem = wordList[i];
			var r = Random.Range(0,wordListCount);
			wordList[i] = wordList[r]; 
			wordList[r] = currentItem; 
		}	
	}
	
	public virtual void PrintWordList()
	{
		// Prints each entry as case, article and noun, for example Akk, Den and the accusative
		// singular.
		for (int i = 0; i < wordListCount; i++)
			print (wordList[i].wordCase + " "+wordList[i].article + " "+ wordList[i].nomen);
	}
}
