/*
 * Runs one round of a German article-and-case word game in Unity. GameOn pushes the inspector
 * flags into the shared OptionsInstance, builds a word list from an XML asset with one entry per
 * chosen case and number, shuffles and caps it, then brings in the UFO. Update spawns one monster
 * at a time once the UFO's arrival animation has stopped, labels it through ReadyMonster and shows
 * a timed light cone. After the last word it sends the UFO off and opens the results screen. The
 * option setters keep the checkbox flags and a start-button flag in step, and Escape toggles a
 * pause screen that freezes time and audio.
 */
using System;
using System.Xml;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class LevelManager : MonoBehaviour
{
	/// <summary>
	/// Set to 20 in Start, then replaced in GameOn by 20, 50 or 99999, depending on the options.
	/// </summary>
	public int maxWords;
	/// <summary>
	/// Only the 20 and 50 flags are read back: GameOn picks 20 when the 20 flag is set, else 50,
	/// else all words.
	/// </summary>
	public bool  maxWords20F;
	public bool  maxWords50F;
	public bool  maxWordsAllF;
	/// <summary>
	/// Number filters; GetWordList adds singular entries only with singlesF and plural entries only
	/// with pluralsF.
	/// </summary>
	public bool  singlesF;
	public bool  pluralsF;
	/// <summary>
	/// Case filters, each adding its own entries per noun, so singles, plurals and all four cases
	/// turn a noun that has a plural into eight entries.
	/// </summary>
	public bool  nominativF;
	public bool  akkusativF;
	public bool  dativF;
	public bool  genitivF;
	/// <summary>
	/// When set, ReadyMonster shows the entry's noun_LD text in nLDGUI.
	/// </summary>
	public bool  translationF;

	public TextAsset xmlFile;
	public GUIText nLDGUI;
	public UILabel weaponsReadyTextMesh;

	/// <summary>
	/// Holds the Level elements from the latest parse; GetWordList walks their children.
	/// </summary>
	public XmlNodeList wordNode;
	public Transform spawnPoint;
	public GameObject monsterPivot;
	public GameObject caseDisplay;
	public Transform ufoPivot;
	public GameObject ufo;
	public Transform ufoLightConePivot;
	public GameObject ufoLightCone;
	public float ufoLightConeDuration;
	public GameObject roundResultsGUI;
	public GameObject pausedGUI;

	public AudioSource caseAudio;
	public AudioClip Nom_AudioClip;
	public AudioClip Akk_AudioClip;
	public AudioClip Dat_AudioClip;
	public AudioClip Gen_AudioClip;

	GameObject pausedGUIGameObject;

	bool gameOn;
    GameObject ufoGameObject;
    /// <summary>
    /// True once the UFO's animation has stopped, and monsters spawn only then; it starts false and
    /// keeps its value while no UFO exists.
    /// </summary>
    bool ufoNotArriving;

    GameObject ufoLightConeObject;
    bool ufoLightConeOn;
    float timeToLightConeOff;
	/// <summary>
	/// Makes UFODeparts start the departure animation only once per round.
	/// </summary>
	bool ufoDepartsFlag;

	GameObject monsterGameObject;
    GameObject monsterMat;
    GameObject textGameObject;
    TextMesh textTextMesh;
    ScoreManager scoreManager;

    /// <summary>
    /// GetWordList appends to this list; entries at or beyond wordListCount are never played.
    /// </summary>
    List<DictWord> wordList = new List<DictWord>();
    /// <summary>
    /// Number of entries played this round: the list length, capped at maxWords.
    /// </summary>
    int wordListCount;
    /// <summary>
    /// Index of the next entry to spawn; reaching wordListCount stops spawning.
    /// </summary>
    int wordIndex;
	bool paused;

	GameObject monsterBallPivot;

	/// <summary>
	/// Set when the UFO leaves; Update then opens the results GUI once no monster or ball remains.
	/// </summary>
	bool roundResultsGUIF;

	OptionsInstance optionsInstance = OptionsInstance.GetOptionsInstance();
	string difficultyText;

	CameraShaker cameraShake;
	FireDEK04 fireDEK04;

	/// <summary>
	/// True only when at least one number and at least one case are chosen.
	/// </summary>
	bool enableStartButton;
	
	GameObject uiRoot2D;

	/// <summary>
	/// Resets round state and finds the scene objects Update relies on; nothing of the round runs
	/// until GameOn sets gameOn.
	/// </summary>
	public virtual void Start()
	{
			SetNormalTime();
            gameOn = false;
			paused = false;
            maxWords = 20;
			roundResultsGUIF = false;
			ufoLightConeOn = false;
            timeToLightConeOff = ufoLightConeDuration;
			ufoDepartsFlag = false;
			uiRoot2D = GameObject.Find("UI Root (2D)");
            scoreManager = (ScoreManager)FindObjectOfType(typeof(ScoreManager));
            scoreManager.SetGunFired(0);

			cameraShake = (CameraShaker)FindObjectOfType(typeof(CameraShaker));
			fireDEK04 = (FireDEK04)FindObjectOfType(typeof(FireDEK04));
			enableStartButton = false;
	}

    public virtual void GameOn()
    {
            // Hides the 2D UI root found in Start before play begins.
            uiRoot2D.SetActive(false);
			// The local flags are pushed into the shared options first, so the checks below read
			// back exactly these flags.
			UpdateOptionsInstance();

            if (optionsInstance.GetMaxWords20ChkBox() == true)
                maxWords = 20;
            else if (optionsInstance.GetMaxWords50ChkBox() == true)
                maxWords = 50;
            else
                maxWords = 99999; // all words
			
			gameOn = true;
            wordIndex = 0;
            GetWordList();
            wordListCount = wordList.Count;
            // The first shuffle covers the full list, so capping at maxWords keeps a random
            // subset; e.g. 40 entries with maxWords 20 are all shuffled, the first 20 are kept,
            // and the second shuffle reorders only those.
            RandomizeWordList();

            if (wordList.Count > maxWords)
                wordListCount = maxWords;

            RandomizeWordList();
            scoreManager.SetMonsterCounter(wordListCount);
            UFOArrives();

    }

    public virtual void Update()
    {
        // Looked up every frame; a live monster ball blocks both spawning and the results screen.
        monsterBallPivot = GameObject.FindWithTag("MonsterBallPivot");

        if (gameOn) 
        {
                if (ufoGameObject != null)
                    if (ufoGameObject.animation.isPlaying)
                        ufoNotArriving = false;
                    else
                        ufoNotArriving = true;

                // A monster spawns only when the previous monster and ball are gone, words remain,
                // the UFO has stopped animating and camera shake is disabled.
                if(monsterGameObject == null && monsterBallPivot == null && wordIndex < wordListCount && ufoNotArriving && cameraShake.enabled == false) 
                {
                    turnUfoLightConeOn();

                    Instantiate(monsterPivot, spawnPoint.Find("_SpawnPoint").position, spawnPoint.Find("_SpawnPoint").rotation);
                    // ReadyMonster finds the new monster by tag, so it must come after the
                    // Instantiate, and it reads wordIndex before the increment.
                    ReadyMonster(wordIndex);
                    wordIndex ++;
                    // The six article buttons and the firing component are re-enabled for the new
                    // target.
                    weaponsReadyTextMesh.text = "WEAPONS READY";
					
					((UIButton)GameObject.Find("DERButton").GetComponent(typeof(UIButton))).isEnabled = true;
					((UIButton)GameObject.Find("DIEButton").GetComponent(typeof(UIButton))).isEnabled = true;
					((UIButton)GameObject.Find("DASButton").GetComponent(typeof(UIButton))).isEnabled = true;
					((UIButton)GameObject.Find("DENButton").GetComponent(typeof(UIButton))).isEnabled = true;
					((UIButton)GameObject.Find("DEMButton").GetComponent(typeof(UIButton))).isEnabled = true;
					((UIButton)GameObject.Find("DESButton").GetComponent(typeof(UIButton))).isEnabled = true;
					
					fireDEK04.enabled = true;
                }

                // The UFO leaves only after the last monster has spawned and its light cone has
                // gone off; the round ends when the UFO's x position reaches 40 or more.
                if (wordIndex >= wordListCount && ufoGameObject != null && ufoLightConeOn == false)
                {
						if(ufoDepartsFlag == false){
							UFODeparts();
						}
                    if (ufoGameObject.transform.position.x >= 40)
                    {
                        gameOn = false;
						roundResultsGUIF = true;
                        Destroy(ufoGameObject);    
                    }

                }

                // Time.time is scaled game time, so while paused the cone deadline also stands
                // still.
                if (ufoLightConeObject != null && ufoLightConeOn == true && Time.time > timeToLightConeOff)
                    turnUfoLightConeOff();

                if(Input.GetKeyDown(KeyCode.O) == true )
                {
                print("Click");
                // Each press overwrites the same file.
                Application.CaptureScreenshot("Screenshot-09022014.png");
                }

				// Looked up every frame so that SetPausedF can destroy the current pause screen.
				pausedGUIGameObject = GameObject.FindWithTag("PauseGUI");
                if(Input.GetKeyDown(KeyCode.Escape) == true )
                {
					// Escape toggles pause: with no pause screen present, one is created and time
					// and audio stop; otherwise SetPausedF resumes. Update still runs at timeScale
					// 0, so the second press is read.
					if(pausedGUIGameObject == null)
					{
						Instantiate(pausedGUI);
	                    Time.timeScale = 0;
	                    AudioListener.pause = true; // pause all sounds
                        paused = true; // set flag
					}
					else
						this.SetPausedF(false);
                }

        }

		// Checked outside the gameOn block, because gameOn is already false by the time the UFO
		// leaves; clearing the flag makes the results GUI appear only once.
		if(roundResultsGUIF == true && monsterGameObject == null && monsterBallPivot == null) {
				roundResultsGUIF = false;
				Instantiate(roundResultsGUI);
		} 

    }

    /// <summary>
    /// Parses xmlFile and appends DictWord entries for each child of every Level element. The
    /// temporary values persist across nouns, so a noun that lacks an element keeps the previous
    /// noun's text for it.
    /// </summary>
    public virtual void GetWordList()
    {
        XmlDocument xmlDoc = new XmlDocument();
        DictWord dictWordTmp = null;

        string dictionaryTmp=null;
        string topicTmp=null;
        string articleTmp=null;
        string articleLDTmp=null;
        string nom_SingularTmp=null;
        string nom_SingularLDTmp=null;
        string nom_PluraleTmp=null;
        string nom_PluraleLDTmp=null;
        string akk_SingularTmp=null;
        string akk_PluraleTmp=null;
        string dat_SingularTmp=null;
        string dat_PluraleTmp=null;
        string gen_SingularTmp=null;
        string gen_PluraleTmp=null;

        xmlDoc.LoadXml(xmlFile.text);
        wordNode = xmlDoc.GetElementsByTagName("Level");

        foreach(XmlNode node in wordNode)
        {
            XmlNodeList wordDetail = node.ChildNodes;
            foreach(XmlNode wd in wordDetail)
            {
                XmlNodeList wordProperties = wd.ChildNodes;
                foreach (XmlNode wp in wordProperties)
                {
                    switch(wp.Name)
                    {
                        case "Dictionary" :
                            dictionaryTmp = wp.InnerText;
                            break;
                        case "Topic" :
                            topicTmp = wp.InnerText;
                            break;
                        case "Article" :
                            articleTmp = wp.InnerText;
                            break;
                        case "Nom_Singular" :
                            nom_SingularTmp = wp.InnerText;
                            break;
                        case "Nom_Plural" :
                            nom_PluraleTmp = wp.InnerText;
                            break;
                        case "Akk_Singular" :
                            akk_SingularTmp = wp.InnerText;
                            break;
                        case "Akk_Plural" :
                            akk_PluraleTmp = wp.InnerText;
                            break;
                        case "Dat_Singular" :
                            dat_SingularTmp = wp.InnerText;
                            break;
                        case "Dat_Plural" :
                            dat_PluraleTmp = wp.InnerText;
                            break;
                        case "Gen_Singular" :
                            gen_SingularTmp = wp.InnerText;
                            break;
                        case "Gen_Plural" :
                            gen_PluraleTmp = wp.InnerText;
                            break;
                        case "Article_LD" :
                            articleLDTmp = wp.InnerText;
                            break;
                        case "Nom_Singular_LD" :
                            nom_SingularLDTmp = wp.InnerText;
                            break;
                        case "Nom_Plural_LD" :
                            nom_PluraleLDTmp = wp.InnerText;
                            break;
                    }
                }

                // Saved because the singular branches below rewrite articleTmp one after another.
                string articleBaseTmp = articleTmp;

                if(nominativF)
                {
                    if (singlesF)
                    {
                        dictWordTmp = new DictWord(dictionaryTmp,topicTmp,"Nom",articleTmp,nom_SingularTmp,articleLDTmp,nom_SingularLDTmp);
                        wordList.Add(dictWordTmp);
                    }
                    // An asterisk in Nom_Plural marks a noun with no plural; the accusative,
                    // dative and genitive plural checks reuse this field.
                    if(pluralsF && nom_PluraleTmp != "*")
                    {
                        // Plural entries use fixed articles: Die in nominative and accusative, Den
                        // in dative, Der in genitive.
                        dictWordTmp = new DictWord(dictionaryTmp,topicTmp,"Nom","Die",nom_PluraleTmp,articleLDTmp,nom_PluraleLDTmp);
                        wordList.Add(dictWordTmp);
                    }
                }

                if(akkusativF)
                {
                    if (singlesF)
                    {
                        // Only Der changes in the accusative, becoming Den; Die and Das stay as
                        // they are.
                        if(articleTmp == "Der")
                            articleTmp = "Den";
                        // Non-nominative entries still carry the nominative translation text.
                        dictWordTmp = new DictWord(dictionaryTmp,topicTmp,"Akk",articleTmp,akk_SingularTmp,articleLDTmp,nom_SingularLDTmp);
                        wordList.Add(dictWordTmp);
                    }
                    if(pluralsF && nom_PluraleTmp != "*")
                    {
                        dictWordTmp = new DictWord(dictionaryTmp,topicTmp,"Akk","Die",akk_PluraleTmp,articleLDTmp,nom_PluraleLDTmp);
                        wordList.Add(dictWordTmp);
                    }
                }
                if(dativF)
                {
                    if (singlesF)
                    {
                        // articleTmp may already read Den from the accusative step; anything other
                        // than Die gives Dem, so Der, Den and Das all map to Dem.
                        if(articleTmp == "Die")
                            articleTmp = "Der";
                        else
                            articleTmp = "Dem";

                        dictWordTmp = new DictWord(dictionaryTmp,topicTmp,"Dat",articleTmp,dat_SingularTmp,articleLDTmp,nom_SingularLDTmp);
                        wordList.Add(dictWordTmp);
                    }
                    if(pluralsF && nom_PluraleTmp != "*")
                    {
                        dictWordTmp = new DictWord(dictionaryTmp,topicTmp,"Dat","Den",dat_PluraleTmp,articleLDTmp,nom_PluraleLDTmp);
                        wordList.Add(dictWordTmp);
                    }
                }
                if(genitivF)
                {
                    if (singlesF)
                    {
                        // Tests the saved base article, because the dative step has already turned
                        // Die into Der; Die gives Der, and every other article gives Des.
                        if(articleBaseTmp == "Die")
                            articleTmp = "Der";
                        else
                            articleTmp = "Des";

                        dictWordTmp = new DictWord(dictionaryTmp,topicTmp,"Gen",articleTmp,gen_SingularTmp,articleLDTmp,nom_SingularLDTmp);
                        wordList.Add(dictWordTmp);
                    }
                    if(pluralsF && nom_PluraleTmp != "*")
                    {
                        dictWordTmp = new DictWord(dictionaryTmp,topicTmp,"Gen","Der",gen_PluraleTmp,articleLDTmp,nom_PluraleLDTmp);
                        wordList.Add(dictWordTmp);
                    }
                }           
            }
        }
    }

    /// <summary>
    /// Swaps each of the first wordListCount entries with a random entry in the same range; the
    /// integer Random.Range excludes its upper bound, so indices stay within 0 to wordListCount-1.
    /// </summary>
    public virtual void RandomizeWordList()
    {
        for(int i=0;i<wordListCount;i++)
        {
            DictWord d = wordList[i];
            int random = UnityEngine.Random.Range(0,wordListCount);
            wordList[i] = wordList[random];
            wordList[random] = d;
        }
    }



    public virtual void UFOArrives()
    {
        // The clone is fetched again by tag, and with several UFO-tagged objects FindWithTag may
        // return any one of them.
        Instantiate(ufo,ufoPivot.position,ufoPivot.rotation);
        ufoGameObject = GameObject.FindWithTag("UFO");
        // Update treats the UFO as arrived once this animation stops playing.
        ufoGameObject.animation.Play("UFOArrival");
    }

	public virtual void UFODeparts()
      {
        ufoDepartsFlag = true;
        ufoGameObject.animation.Play("UFODeparture");
      }

    public virtual void turnUfoLightConeOn()
    {
        // A cone still on from the previous monster goes first, so only one is ever shown.
        if(ufoLightConeOn)
            turnUfoLightConeOff();
        // E.g. at Time.time 12 with a duration of 3, Update turns the cone off on the first frame
        // after 15.
        timeToLightConeOff = Time.time + ufoLightConeDuration;
        // The clone itself is kept: a cone destroyed this frame could still be found by tag.
        ufoLightConeObject = (GameObject)Instantiate(ufoLightCone,ufoLightConePivot.position,ufoLightConePivot.rotation);
        ufoLightConeOn = true;

    }

    public virtual void turnUfoLightConeOff()
    {
        // Resets the deadline to the bare duration; Update checks it only while the cone is on, so
        // it matters only after turnUfoLightConeOn sets a new one.
        timeToLightConeOff = ufoLightConeDuration;
        ufoLightConeOn = false;
        Destroy(ufoLightConeObject);
    }

    /// <summary>
    /// Applies entry i to the monster just spawned: finds its parts by tag, sets the case display
    /// textures and sound, then tags the monster with the article and shows the noun.
    /// </summary>
    public virtual void ReadyMonster(int i)
    {
        monsterGameObject = GameObject.FindWithTag("Monster");
        monsterMat = GameObject.FindWithTag("Monster_Mat");
        textGameObject = GameObject.FindWithTag("Monster_Text");
        textTextMesh = (TextMesh)textGameObject.GetComponent(typeof(TextMesh));

        // Textures are loaded from Resources by name, e.g. case Akk loads CaseDisplayDiffuse_Akk
        // and CaseDisplayEmmission_Akk.
        caseDisplay.renderer.material.SetTexture("_DiffuseWithAlpha", (Texture)Resources.Load("CaseDisplayDiffuse_" + wordList[i].wordCase));
        caseDisplay.renderer.material.SetTexture("_Emmission", (Texture)Resources.Load("CaseDisplayEmmission_" + wordList[i].wordCase));

        // A case other than these four plays no sound.
        switch(wordList[i].wordCase){
			case "Nom":
				caseAudio.PlayOneShot(Nom_AudioClip);
	            break;
	        case "Akk":
				caseAudio.PlayOneShot(Akk_AudioClip);
	            break;
	        case "Dat":
				caseAudio.PlayOneShot(Dat_AudioClip);
	            break;
	        case "Gen":
				caseAudio.PlayOneShot(Gen_AudioClip);
	            break;
	    }



        // The monster's tag becomes the article text, e.g. Den for a masculine accusative
        // singular.
        monsterGameObject.tag = wordList[i].article;
        textTextMesh.text = wordList[i].nomen;
        // Cleared first so a previous translation does not remain when translation is off.
        nLDGUI.text = string.Empty;
		if(translationF == true)
        	nLDGUI.text = wordList[i].noun_LD;
    }

	/// <summary>
	/// Copies every checkbox flag and the score manager's difficulty text into the shared
	/// OptionsInstance; GameOn reads the word limit back right after this.
	/// </summary>
	public virtual void UpdateOptionsInstance()
	{
		
			optionsInstance.SetMaxWords20ChkBox(maxWords20F);
			optionsInstance.SetMaxWords50ChkBox(maxWords50F);
			optionsInstance.SetMaxWordsAllChkBox(maxWordsAllF);
		
			optionsInstance.SetSinglesChkBox(singlesF);
			optionsInstance.SetPluralsChkBox(pluralsF);
		
			optionsInstance.SetNominativeChkBox(nominativF);
			optionsInstance.SetAccusativeChkBox(akkusativF);
			optionsInstance.SetDativeChkBox(dativF);
			optionsInstance.SetGenitiveChkBox(genitivF);
			optionsInstance.SetTranslationChkBox(translationF);

            difficultyText = scoreManager.GetDifficultyText();
			optionsInstance.SetDifficultyPopupListSelection(difficultyText);
			
	}
	
	public virtual void SetMax20Words(bool state)
	{
		maxWords20F = state;
	}
	
	public virtual void SetMax50Words(bool state)
	{
		maxWords50F = state;
	}
	
	public virtual void SetMaxAllWords(bool state)
	{
		maxWordsAllF = state;
	}

	/// <summary>
	/// Each number and case setter recomputes the start-button flag; the word-limit and translation
	/// setters do not.
	/// </summary>
	public virtual void SetSinglesF(bool state)
	{
		singlesF = state;
		SetEnableStartButton();
	}
	
	public virtual void SetPluralsF(bool state)
	{
		pluralsF = state;
		SetEnableStartButton();
	}
	
	public virtual void SetNominativF(bool state)
	{
		nominativF = state;
		SetEnableStartButton();
	}
	
	public virtual void SetAkkusativF(bool state)
	{
		akkusativF = state;
		SetEnableStartButton();
	}
	
	public virtual void SetDativF(bool state)
	{
		dativF = state;
		SetEnableStartButton();
	}
	
	public virtual void SetGenitivF(bool state)
	{
		genitivF = state;
		SetEnableStartButton();
	}
	
	public virtual void SetTranslationF(bool state)
	{
		translationF = state;
	}
	
	/// <summary>
	/// E.g. singles on with no case chosen leaves the flag false, since GetWordList would then add
	/// no entries.
	/// </summary>
	public virtual void SetEnableStartButton()
	{
		enableStartButton = false;
		
		if(singlesF == true || pluralsF == true )
			if(nominativF == true || akkusativF == true|| dativF == true|| genitivF == true)
				enableStartButton = true;
	}
	
	public virtual bool GetEnableStartButton()
	{
		return enableStartButton;
	}

	/// <summary>
	/// Resumes time and audio whatever state is passed, then destroys the pause screen found in the
	/// latest Update.
	/// </summary>
	public virtual void SetPausedF(bool state)
	{
		this.SetNormalTime();
		
		paused = state;
		
		Destroy(pausedGUIGameObject);
		
	}

	public virtual void SetNormalTime()
	{
		Time.timeScale = 1.0f; // time normal	
		// Undoes the audio pause set by the Escape handler.
		AudioListener.pause = false;
	}
	
	
}
