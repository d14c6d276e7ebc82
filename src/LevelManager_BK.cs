/*
 * Runs one round of a German article-and-case drill. GameOn copies the option flags into the
 * shared OptionsInstance, builds the word list from the XML asset, shuffles it, caps it at
 * maxWords and brings the UFO in. Update spawns one monster per word whenever the field is clear,
 * and tags each monster with its expected article so Projectile can check hits against it. After
 * the last word's light cone expires, the UFO departs; once it passes x 40 and the last monster is
 * gone, the round-results GUI appears. Escape toggles a pause GUI that freezes Time.timeScale and
 * audio.
 */
using UnityEngine;
using System;
using System.Xml;
using System.Collections.Generic;

[Serializable]
public class LevelManager_BK : MonoBehaviour
{
    /// <summary>
    /// Cap on words per round; SetMax20Words, SetMax50Words and SetMaxAllWords write 20, 50 or
    /// 99999 here.
    /// </summary>
    public int maxWords;
    public bool maxWords20F;
    public bool maxWords50F;
    public bool maxWordsAllF;
    /// <summary>
    /// The number flags (singlesF, pluralsF) and the four case flags select which forms GetWordList
    /// builds from each XML entry; if both number flags or all case flags are false, the list is
    /// empty and no monster spawns.
    /// </summary>
    public bool singlesF;
    public bool pluralsF;
    public bool nominativF;
    public bool akkusativF;
    public bool dativF;
    public bool genitivF;
    /// <summary>
    /// When true, ReadyMonster shows the word's noun_LD in nLDGUI; otherwise that label stays
    /// empty.
    /// </summary>
    public bool translationF;
    public TextAsset xmlFile;
    public GUIText nLDGUI;
    public GUIText weaponsReadyTextMesh;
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
    GameObject pausedGUIGameObject;
    public GameObject pausedGUI;   
    public AudioSource caseAudio;
    public AudioClip Nom_AudioClip;
    public AudioClip Akk_AudioClip;
    public AudioClip Dat_AudioClip;
    public AudioClip Gen_AudioClip;
    /// <summary>
    /// True from GameOn until the departing UFO passes x 40; it gates spawning, departure,
    /// light-cone timing and pause handling in Update.
    /// </summary>
    bool gameOn;
    GameObject ufoGameObject;
    /// <summary>
    /// Refreshed each frame only while a UFO exists; it starts false, so no monster spawns before
    /// the UFO's animation has been seen to stop.
    /// </summary>
    bool ufoNotArriving;
    GameObject ufoLightConeObject;
    bool ufoLightConeOn;
    /// <summary>
    /// Holds an absolute Time.time deadline while a cone is shown, and the plain duration
    /// otherwise.
    /// </summary>
    float timeToLightConeOff;
    /// <summary>
    /// Makes sure the departure animation is started once per round.
    /// </summary>
    bool ufoDepartsFlag;
    GameObject monsterGameObject;
    GameObject monsterMat;
    GameObject textGameObject;
    TextMesh textTextMesh;
    ScoreManager scoreManager;
    /// <summary>
    /// All generated words; only the first wordListCount entries are played.
    /// </summary>
    List<Word> wordList = new List<Word>();
    /// <summary>
    /// Words to play this round: the list size, or maxWords if that is smaller.
    /// </summary>
    int wordListCount;
    /// <summary>
    /// Index of the next word to spawn; reaching wordListCount starts the UFO departure.
    /// </summary>
    int wordIndex;
    bool paused;
    GameObject monsterBallPivot;
    /// <summary>
    /// Set when the round ends and cleared as soon as the results GUI is instantiated, so it
    /// appears once.
    /// </summary>
    bool roundResultsGUIF;
    /// <summary>
    /// Shared settings object from the OptionsInstance lazy singleton, fetched when this component
    /// is created.
    /// </summary>
    OptionsInstance optionsInstance = OptionsInstance.GetOptionsInstance();		
    string difficultyText;
    CameraShaker cameraShake;
    FireDEK04 fireDEK04;

    public virtual void Start()
    {
        // Restores normal time and audio in case the scene was entered while paused.
        SetNormalTime();
        gameOn = false;
        paused = false;
        roundResultsGUIF = false;
        ufoLightConeOn = false;
        timeToLightConeOff = ufoLightConeDuration;
        ufoDepartsFlag = false;
        // Update and GameOn use ScoreManager, CameraShaker and FireDEK04 directly, so each must
        // exist in the scene.
        scoreManager = (ScoreManager)FindObjectOfType(typeof(ScoreManager));
        scoreManager.SetGunFired(0);

		cameraShake = (CameraShaker) FindObjectOfType(typeof(CameraShaker));
		fireDEK04 = (FireDEK04) FindObjectOfType(typeof(FireDEK04));


    }

    public virtual void GameOn()
    {
        // Flags are written to the shared OptionsInstance before the list is built, so it holds
        // the settings this round uses.
        UpdateOptionsInstance();
        gameOn = true;
        wordIndex = 0;
        GetWordList();
        wordListCount = wordList.Count;
        // This shuffle runs over the whole list before wordListCount is capped, so the words kept
        // are a random pick from all generated ones. Example: 120 words with maxWords 20 shuffles
        // all 120, then plays the first 20.
        RandomizeWordList();
        if(wordList.Count>maxWords)
            wordListCount = maxWords;
        // Reshuffles only the first wordListCount entries.
        RandomizeWordList();
        scoreManager.SetMonsterCounter(wordListCount);
        UFOArrives();
    }

    public virtual void Update()
    {
        // Looked up every frame, even with no round running, because the results test at the end
        // also waits for this object to be gone.
        monsterBallPivot = GameObject.FindWithTag("MonsterBallPivot");
        if(gameOn)
        {
            // ufoNotArriving changes only while a UFO exists; after the UFO is destroyed it keeps
            // its last value.
            if(ufoGameObject != null)
                if(ufoGameObject.animation.isPlaying)
                    ufoNotArriving = false;
                else
                    ufoNotArriving = true;
            // A monster spawns only when none is alive, no MonsterBallPivot object remains, words
            // are left, the UFO is not animating and no camera shake runs; Monsterwalk enables the
            // shake when a monster gets through, which holds back the next spawn.
            if(monsterGameObject==null && monsterBallPivot==null && wordIndex < wordListCount && ufoNotArriving && !cameraShake.enabled)
            {
                turnUfoLightConeOn();
                // ReadyMonster finds the new monster's parts by tag, so the pivot must be
                // instantiated first.
                Instantiate(monsterPivot,spawnPoint.Find("_SpawnPoint").position,spawnPoint.Find("_SpawnPoint").rotation);
                ReadyMonster(wordIndex);
                wordIndex++;
                weaponsReadyTextMesh.text = "WEAPONS READY";
                // Turns firing back on after Projectile.Explode disabled it on a kill.
                fireDEK04.enabled = true;
            }
            // The round ends only once the last word has spawned and its light cone has expired.
            if(wordIndex >= wordListCount && ufoGameObject != null && !ufoLightConeOn)
            {
                if(!ufoDepartsFlag)
                    UFODeparts();
                // Destroying the UFO also stops the ufoGameObject checks above for the rest of the
                // round.
                if(ufoGameObject.transform.position.x >= 40)
                {
                    gameOn = false;
                    roundResultsGUIF = true;
                    Destroy(ufoGameObject);
                }
            }
            // Example: duration 2 with a spawn at Time.time 10 puts the deadline at 12.
            if(ufoLightConeObject != null && ufoLightConeOn && Time.time>timeToLightConeOff)
                turnUfoLightConeOff();
            if(Input.GetKeyDown(KeyCode.O))
            {
                print("Click");
                Application.CaptureScreenshot("Screenshot-09022014.png");
            }
            // Looked up before the Escape test, so SetPausedF destroys the pause GUI currently
            // shown.
            pausedGUIGameObject = GameObject.FindWithTag("PauseGUI");
            // Escape toggles pause: with no PauseGUI object it creates one and freezes time and
            // audio, otherwise it resumes. Update still runs when timeScale is 0, so the key works
            // while paused.
            if (Input.GetKeyDown(KeyCode.Escape))
                if(pausedGUIGameObject == null)
                {
                    Instantiate(pausedGUI);
                    Time.timeScale = 0;
                    AudioListener.pause = true;
                    paused = true;
                }
                else
                    SetPausedF(false);
        }
        // Runs outside the gameOn block, because the results wait for the last monster and ball
        // pivot to go after gameOn is already false.
        if(roundResultsGUIF && monsterGameObject==null && monsterBallPivot==null)
        {
            roundResultsGUIF = false;
            Instantiate(roundResultsGUI);
        }
    }

    /// <summary>
    /// Reads Level elements whose children are entries and whose grandchildren are named fields,
    /// then adds one Word per enabled case for each enabled number. Example: singlesF and pluralsF
    /// with nominativF and dativF give up to four words per entry. wordList is appended to, not
    /// cleared.
    /// </summary>
    public void GetWordList()
    {
        // Declared outside the entry loop, so an entry lacking a field keeps the previous entry's
        // value for it.
        string wordNumber = null;
        string lmArticle = null;
        string lmSingularNoun = null;
        string lmSingularGenitiveNoun = null;
        string lmPluralNoun = null;
        string lmPluralDativeNoun = null;
        string ldArticle = null;
        string ldSingularNoun = null;
        string ldPluralNoun = null;

        var xmlDoc = new XmlDocument();
        Word myWord = null;
        xmlDoc.LoadXml(xmlFile.text);
        wordNode = xmlDoc.GetElementsByTagName ("Level");
        foreach (XmlNode level in wordNode)
        {
            var entries = level.ChildNodes;
            foreach (XmlNode entry in entries)
            {
                var nodes = entry.ChildNodes;
                foreach (XmlNode node in nodes)
                {
                    var nodeName = node.Name;
                    if (nodeName == "WordNumber")
                        wordNumber = node.InnerText;
                    else if(nodeName == "Article_LM")
                        lmArticle = node.InnerText;
                    else if(nodeName == "NounSingle_LM")
                        lmSingularNoun = node.InnerText;
                    else if(nodeName == "NounPlural_LM")
                        lmPluralNoun = node.InnerText;
                    else if(nodeName == "NounSingleGenitiv_LM")
                        lmSingularGenitiveNoun = node.InnerText;
                    else if(nodeName == "NounPluralDativ_LM")
                        lmPluralDativeNoun = node.InnerText;
                    else if(nodeName == "Article_LD")
                        ldArticle = node.InnerText;
                    else if(nodeName == "NounSingle_LD")
                        ldSingularNoun = node.InnerText;
                    else if(nodeName == "NounPlural_LD")
                        ldPluralNoun = node.InnerText;
                }
                if(nominativF)
                {
                    if (singlesF)
                    {
                        myWord = new Word(wordNumber,"Nom",lmArticle,lmSingularNoun,ldArticle,ldSingularNoun);
                        wordList.Add(myWord);
                    }
                    // A plural noun of "*" marks an entry with no plural; it is skipped in every
                    // case.
                    if (pluralsF && lmPluralNoun!="*")
                    {
                        // Every nominative plural takes "Die".
                        myWord = new Word(wordNumber,"Nom","Die",lmPluralNoun,ldArticle,ldPluralNoun);
                        wordList.Add(myWord);
                    }
                }
                if(akkusativF)
                {
                    if(singlesF)
                    {
                        // Only the masculine article changes in the accusative. lmArticle is
                        // overwritten, so the dative and genitive blocks below see "Den"; their
                        // tests look only for "Die", so they still choose "Dem" and "Des".
                        if(lmArticle=="Der")
                            lmArticle = "Den";
                        myWord = new Word(wordNumber,"Akk",lmArticle,lmSingularNoun,ldArticle,ldSingularNoun);
                        wordList.Add(myWord);
                    }
                    if(pluralsF && lmPluralNoun!="*")
                    {
                        myWord = new Word(wordNumber,"Akk","Die",lmPluralNoun,ldArticle,ldPluralNoun);
                        wordList.Add(myWord);
                    }
                }
                if(dativF)
                {
                    if(singlesF)
                    {
                        string dativArticle;
                        // Feminine "Die" becomes "Der"; any other article becomes "Dem".
                        if(lmArticle=="Die")
                            dativArticle = "Der";
                        else
                            dativArticle = "Dem";
                        myWord = new Word(wordNumber,"Dat",dativArticle,lmSingularNoun,ldArticle,ldSingularNoun);
                        wordList.Add(myWord);
                    }
                    // Uses the separate dative plural form; "*" in the plural noun skips it too.
                    if(pluralsF && lmPluralNoun!="*")
                    {
                        myWord = new Word(wordNumber,"Dat","Den",lmPluralDativeNoun,ldArticle,ldPluralNoun);
                        wordList.Add(myWord);
                    }
                }
                if(genitivF)
                {
                    if(singlesF)
                    {
                        // Feminine nouns take "Der" with the plain singular noun; all others take
                        // "Des" with the separate genitive singular form.
                        if(lmArticle=="Die")
                        {
                            lmArticle = "Der";
                            myWord = new Word(wordNumber,"Gen",lmArticle,lmSingularNoun,ldArticle,ldSingularNoun);
                        }
                        else
                        {
                            lmArticle = "Des";
                            myWord = new Word(wordNumber,"Gen",lmArticle,lmSingularGenitiveNoun,ldArticle,ldSingularNoun);
                        }
                        wordList.Add(myWord);
                    }
                    if(pluralsF && lmPluralNoun!="*")
                    {
                        // Genitive plurals take "Der" with the ordinary plural noun.
                        myWord = new Word(wordNumber,"Gen","Der",lmPluralNoun,ldArticle,ldPluralNoun);
                        wordList.Add(myWord);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Swaps each position in [0, wordListCount) with a random position in the same range (int
    /// Random.Range excludes the upper bound), so entries past wordListCount never move;
    /// wordListCount must not exceed wordList.Count.
    /// </summary>
    public virtual void RandomizeWordList()
    {
        for(var i=0; i<wordListCount; i++)
        {
            var index = UnityEngine.Random.Range(0,wordListCount);
            Word tempWord = wordList[i];
            wordList[i] = wordList[index];
            wordList[index] = tempWord;
        }
    }

    public virtual void UFOArrives()
    {
        Instantiate(ufo, ufoPivot.position, ufoPivot.rotation);
        // The new UFO is found by tag rather than taken from Instantiate's result, so the prefab
        // must carry the UFO tag.
        ufoGameObject = GameObject.FindWithTag("UFO");
        ufoGameObject.animation.Play("UFOArrival");
    }

    public virtual void UFODeparts()
    {
        ufoDepartsFlag = true;
        ufoGameObject.animation.Play("UFODeparture");
    }

    public virtual void turnUfoLightConeOn()
    {
        // Removes a cone still shown before making a new one, so only one cone object is tracked
        // at a time.
        if(ufoLightConeOn)
            turnUfoLightConeOff();
        timeToLightConeOff = (Time.time + ufoLightConeDuration);
        ufoLightConeObject = (GameObject)Instantiate(ufoLightCone, ufoLightConePivot.position, ufoLightConePivot.rotation);
        ufoLightConeOn = true;
    }

    public virtual void turnUfoLightConeOff()
    {
        // Resets the deadline to the plain duration; it matters again only once turnUfoLightConeOn
        // sets a new absolute time.
        timeToLightConeOff = ufoLightConeDuration;
        ufoLightConeOn = false;
        Destroy(ufoLightConeObject);
    }

    /// <summary>
    /// Finds the newly spawned monster's parts by tag and dresses them for word i: case textures
    /// and sound chosen by wordCase, the noun text and the optional translation.
    /// </summary>
    public virtual void ReadyMonster(int i)
    {
        monsterGameObject = GameObject.FindWithTag("Monster");
        monsterMat = GameObject.FindWithTag("Monster_Mat");
        textGameObject = GameObject.FindWithTag("Monster_Text");
        textTextMesh = (TextMesh)textGameObject.GetComponent(typeof(TextMesh));
        
        // Texture names append the case code, such as "CaseDisplayDiffuse_Dat"; Projectile.Explode
        // restores the unsuffixed ones.
        caseDisplay.renderer.material.SetTexture("_DiffuseWithAlpha", (Texture)Resources.Load("CaseDisplayDiffuse_"+wordList[i].wordCase));
        caseDisplay.renderer.material.SetTexture("_Emmission", (Texture)Resources.Load("CaseDisplayEmmission_"+wordList[i].wordCase));

        // A case code outside these four plays no sound.
        switch (wordList[i].wordCase)
        {
            case "Nom":
                caseAudio.PlayOneShot (Nom_AudioClip);
                break;
            case "Akk":
                caseAudio.PlayOneShot (Akk_AudioClip);
                break;
            case "Dat":
                caseAudio.PlayOneShot (Dat_AudioClip);
                break;
            case "Gen":
                caseAudio.PlayOneShot (Gen_AudioClip);
                break;
        }

        // The monster's tag becomes its expected article, such as "Dem"; Projectile explodes only
        // when its own tag equals the tag of what it hits, so this tag is the answer key.
        monsterGameObject.tag = wordList[i].article_LM;

        textTextMesh.text = wordList[i].noun_LM;
        // Cleared first so a previous word's translation never remains when translationF is off.
        nLDGUI.text = string.Empty;
        if(translationF)
            nLDGUI.text = wordList[i].noun_LD;
    }
    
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
        // The difficulty comes from ScoreManager, so Start must have run first.
        difficultyText = scoreManager.GetDifficultyText();
        optionsInstance.SetDifficultyPopupListSelection(difficultyText);
    }

    public virtual void SetMax20Words(bool state)
    {
        // maxWords becomes 20 whatever state is, so of the three cap setters the last one called
        // decides the cap.
        maxWords = 20;
        maxWords20F = state;
    }

    public virtual void SetMax50Words(bool state)
    {
        maxWords = 50;
        maxWords50F = state;
    }

    public virtual void SetMaxAllWords(bool state)
    {
        // With 99999 the cap only takes effect on lists longer than that.
        maxWords = 99999;
        maxWordsAllF = state;
    }

    public virtual void SetSinglesF(bool state)
    {
        singlesF = state;
    }

    public virtual void SetPluralsF(bool state)
    {
        pluralsF = state;
    }

    public virtual void SetNominativF(bool state)
    {
        nominativF = state;
    }

    public virtual void SetAkkusativF(bool state)
    {
        akkusativF = state;
    }

    public virtual void SetDativF(bool state)
    {
        dativF = state;
    }

    public virtual void SetGenitivF(bool state)
    {
        genitivF = state;
    }

    public virtual void SetTranslationF(bool state)
    {
        translationF = state;
    }

    public virtual void SetPausedF(bool state)
    {
        // Always restores normal time and audio and destroys the pause GUI that Update found this
        // frame; state only sets paused.
        SetNormalTime();
        paused = state;
        Destroy(pausedGUIGameObject);
    }

    public virtual void SetNormalTime()
    {
        Time.timeScale = 1;
        AudioListener.pause = false;
    }
}
