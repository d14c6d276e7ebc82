// The host's part: the scenes built in code, as the scene files would give them (objects, names, tags,
// components, inspector values, prefabs and which widget notifies which method). Objects are made in the
// order the scene files run their scripts.
using System.IO;
using UnityEngine;

public static class Scenes
{
	/// <summary>
	/// One index ties together a button, gun, shot sound, panel, projectile and its tag. This order
	/// must match the der to des button fields set at the end of Round.
	/// </summary>
	static readonly string[] articles = { "Der", "Die", "Das", "Den", "Dem", "Des" };

	/// <summary>
	/// Levels 0 to 3 give the splash, round, credits and word-list tools; any other number builds
	/// nothing.
	/// </summary>
	public static void Build(int level)
	{
		switch (level)
		{
			case 0: Splash(); break;
			case 1: Round(); break;
			case 2: Credits(); break;
			case 3: WordListTools(); break;
		}
	}

	/// <summary>
	/// The tag is set only when one is given, so other objects keep the default tag. The position
	/// is local to the parent.
	/// </summary>
	static GameObject Make(string name, GameObject parent = null, string tag = null, Vector3 position = default(Vector3))
	{
		var go = new GameObject(name);
		if (tag != null)
			go.tag = tag;
		go.transform.parent = parent == null ? null : parent.transform;
		go.transform.localPosition = position;
		return go;
	}

	static UILabel Label(string name, GameObject parent, string text = "", string tag = null)
	{
		var label = Make(name, parent, tag).AddComponent<UILabel>();
		label.text = text;
		return label;
	}

	static GameObject Button(string name, GameObject parent, string tag = null)
	{
		var button = Make(name, parent, tag);
		button.AddComponent<UIButton>();
		return button;
	}

	static AudioSource Audio(GameObject go, string clip)
	{
		var source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(clip);
		return source;
	}

	/// <summary>A shown thing that rises and fades away, as the round's effects do.</summary>
	static GameObject Effect(string name, float duration, float rise, string tag = null)
	{
		var effect = Make(name, null, tag);
		effect.AddComponent<Renderer>();
		var ono = effect.AddComponent<Ono>();
		ono.duration = duration;
		ono.rise_speed = rise;
		return effect;
	}

	static TextAsset Xml(string file)
	{
		return new TextAsset(file, File.ReadAllText(Path.Combine(Application.dataPath, "Data", "Dictionaries", file + ".xml")));
	}

	static void Splash()
	{
		var root = Make("UI Root (2D)");
		var label = Label("SplashLabel", root);
		// Starts invisible so the tween fades it in over 1.5 s. The splash test checks for alpha
		// below 0.1 first and 1 after two seconds.
		label.alpha = 0;
		var fade = label.gameObject.AddComponent<TweenAlpha>();
		fade.duration = 1.5f;
		var splash = Make("SplashScreen");
		splash.AddComponent<SplashScreenGUI>().splashScreenLabel = label;
		var alphatest = splash.AddComponent<Alphatest>();
		alphatest.tweenAlpha = true;
		alphatest.buildPanelTweener = fade;
	}

	static void Credits()
	{
		Label("Credits", Make("UI Root (2D)"), "CREDITS");
	}

	static void WordListTools()
	{
		var dictionary = Make("DictionaryManager").AddComponent<DictionaryManager>();
		dictionary.xmlFile = Xml("Dictionary");
		dictionary.singlesF = dictionary.pluralsF = dictionary.translationF = true;
		dictionary.nominativF = dictionary.akkusativF = dictionary.dativF = dictionary.genitivF = true;
		var cities = Make("XMLManager_Cities").AddComponent<XMLManager_Cities>();
		cities.xmlFile = Xml("Cities");
		cities.citySelection = cityOptions.D;
		cities.singlesF = cities.pluralsF = cities.translationF = true;
		cities.nominativF = cities.akkusativF = cities.dativF = cities.genitivF = true;
		Make("FileFinder").AddComponent<FileFinder>();
		// Same name, tag and 3.5 height as the round's monster text.
		var text = Make("Monster_Text", Make("Monster", null, "Monster"), null, new Vector3(0, 3.5f, 0));
		text.AddComponent<TextMesh>();
		text.AddComponent<WordSelect>();
	}

	static void Round()
	{
		var manager = Make("LevelManager");
		var level = manager.AddComponent<LevelManager>();
		var scoring = Make("ScoreManager");
		var score = scoring.AddComponent<ScoreManager>();
		score.difficultyLevel = 1;
		score.scoreHit = new[] { 10, 5, 2, 1 };

		// The round's display.
		var hud = Make("HUD");
		// Six and four digits are the widths the tests read back, such as 000123 and 0020.
		score.scoreGUItext = Label("Score", hud, "000000");
		score.monsterCounterText = Label("MonsterCounter", hud, "0000");
		// Tagged with its own name, like the half-points label, so both can be found by tag. The
		// camera shaker and the level manager share this one label.
		var weaponsReady = Label("WeaponsReadyText", hud, "", "WeaponsReadyText");
		Label("HalfPointsText", hud, "", "HalfPointsText");
		var buttons = new GameObject[6];
		for (int i = 0; i < 6; i++)
			buttons[i] = Button(articles[i].ToUpperInvariant() + "Button", hud, articles[i].ToUpperInvariant() + "Button");
		var nLDGUI = Make("nLDGUI").AddComponent<GUIText>();
		Make("CrashShield").AddComponent<Renderer>().material.color = new Color(1, 0, 0, 0);
		var caseDisplay = Make("CaseDisplay", null, "CaseDisplay", new Vector3(0, 6, 30));
		// The case texture is set through this renderer's material, so the display needs one.
		caseDisplay.AddComponent<Renderer>();

		var camera = Make("Main Camera", null, null, new Vector3(0, 4, -6));
		var shake = camera.AddComponent<CameraShaker>();
		// Off at the start. The shake test expects it off again once the shake ends and the camera
		// is back at x 0.
		shake.enabled = false;
		shake.weaponsReadyTextMesh = weaponsReady;
		shake.cameraShakeAudio = Audio(camera, "Crash");

		// The guns, one an article, with their projectiles and panels.
		var guns = Make("Guns");
		var fire = guns.AddComponent<FireDEK04>();
		// All five arrays are indexed by article, from 0 for Der to 5 for Des, and are filled in
		// the loop below.
		fire.myGuns = new Transform[6];
		fire.projectile = new GameObject[6];
		fire.weaponAudio = new AudioSource[6];
		fire.onoEmpty = new Transform[6];
		fire.onoPanel = new GameObject[6];
		var ball = Make("MonsterBallPivot", null, "MonsterBallPivot");
		var steak = Make("MonsterBall", ball, null, new Vector3(0, 1, 0));
		steak.AddComponent<Renderer>();
		steak.AddComponent<Collider>();
		steak.AddComponent<Rigidbody>();
		steak.AddComponent<SteakRemoval>();
		var bomb = Make("BombPivot", null, "BombPivot");
		var detonate = bomb.AddComponent<Detonate>();
		detonate.radius = 10;
		detonate.power = 500;
		var scoreHit = Effect("ScoreHit", 1.5f, 1, "ScoreHitText");
		scoreHit.AddComponent<TextMesh>();
		var explosion = Effect("Explosion", 0.5f, 0);
		var sparks = Effect("Sparks", 0.5f, 0);
		for (int i = 0; i < 6; i++)
		{
			// x runs from -2.5 to 2.5 in steps of 1, so the six guns sit centred on 0.
			var at = new Vector3(i - 2.5f, 1, 0);
			var gun = Make(articles[i] + "Gun", guns, null, at);
			Make("_MuzzlePosition", gun, null, new Vector3(0, 0, 1));
			var recoil = gun.AddComponent<Animation>();
			recoil.playAutomatically = false;
			// The path is in local position and starts and ends at the gun's own place. A
			// different start would make the gun jump when the recoil plays. It pulls back 0.3
			// along z in 0.2 s.
			recoil.AddClip(new AnimationClip("Recoil", 0.2f, false, at, at - new Vector3(0, 0, 0.3f), at));
			fire.myGuns[i] = gun.transform;
			fire.weaponAudio[i] = Audio(gun, articles[i] + "Shot");
			fire.onoEmpty[i] = Make("Ono" + articles[i], guns, null, at + new Vector3(0, 2, 2)).transform;
			fire.onoPanel[i] = Engine.Prefab(Effect(articles[i] + "Panel", 1, 2));
			// Tagged with the article itself, e.g. Der, and named DerProjectile, the name the
			// firing test counts.
			var shot = Make(articles[i] + "Projectile", null, articles[i]);
			shot.AddComponent<Collider>().size = new Vector3(0.5f, 0.5f, 0.5f);
			var projectile = shot.AddComponent<Projectile>();
			projectile.mySpeed = 30;
			projectile.maxDistance = 40;
			projectile.myExplosion = explosion;
			projectile.mySparks = sparks;
			projectile.myDeath = ball;
			projectile.myBomb = bomb;
			projectile.scoreHit = scoreHit;
			fire.projectile[i] = Engine.Prefab(shot);
		}
		// These five become prefabs only after every projectile refers to them.
		foreach (var prefab in new[] { ball, bomb, scoreHit, explosion, sparks })
			Engine.Prefab(prefab);
		fire.derButton = buttons[0];
		fire.dieButton = buttons[1];
		fire.dasButton = buttons[2];
		fire.denButton = buttons[3];
		fire.demButton = buttons[4];
		fire.desButton = buttons[5];

		// What the level manager brings: UFO, light cone, monsters, pause screen and results.
		level.xmlFile = Xml("Dictionary");
		level.nLDGUI = nLDGUI;
		level.weaponsReadyTextMesh = weaponsReady;
		level.caseDisplay = caseDisplay;
		level.caseAudio = Audio(caseDisplay, "Case");
		level.Nom_AudioClip = new AudioClip("Nominativ");
		level.Akk_AudioClip = new AudioClip("Akkusativ");
		level.Dat_AudioClip = new AudioClip("Dativ");
		level.Gen_AudioClip = new AudioClip("Genitiv");
		level.spawnPoint = Make("SpawnPoint").transform;
		// Turned 180 degrees about y, so its forward points along -z, toward the camera at z -6.
		Make("_SpawnPoint", level.spawnPoint.gameObject, null, new Vector3(0, 10, 24.08982f)).transform.localRotation = Quaternion.Euler(0, 180, 0);
		var ufoStart = new Vector3(-40, 12, 24);
		// The pivot sits at the arrival clip's first point. The tests expect the UFO below x -30
		// at first and at x 0 after 4.1 s.
		level.ufoPivot = Make("UFOPivot", null, null, ufoStart).transform;
		var ufo = Make("UFO", null, "UFO");
		var flight = ufo.AddComponent<Animation>();
		flight.playAutomatically = false;
		flight.AddClip(new AnimationClip("UFOArrival", 4, false, ufoStart, new Vector3(0, 12, 24)));
		flight.AddClip(new AnimationClip("UFODeparture", 4, false, new Vector3(0, 12, 24), new Vector3(45, 12, 24)));
		var spin = ufo.AddComponent<Rotate>();
		spin.endSpeedRotation = 90;
		spin.direction = 1;
		level.ufo = Engine.Prefab(ufo);
		level.ufoLightConePivot = Make("UFOLightConePivot", null, null, new Vector3(0, 11, 24)).transform;
		var cone = Make("UFOLightCone", null, "UFOLightCone");
		// Starts dark. The stub clamps intensity to 0 to 8, and the pulse test looks for values
		// above 7 and below 1.
		cone.AddComponent<Light>().intensity = 0;
		cone.AddComponent<ChangeIntensity>().speed = 16;
		level.ufoLightCone = Engine.Prefab(cone);
		level.ufoLightConeDuration = 1.5f;

		var pivot = Make("MonsterPivot", null, "MonsterPivot");
		pivot.AddComponent<Monsterwalk>().maxDistance = 20;
		var monster = Make("Monster", pivot, "Monster");
		var body = monster.AddComponent<Collider>();
		// A 6 by 3 by 1 box raised by 1.5, so it spans y 0 to 3 above the monster's origin.
		body.size = new Vector3(6, 3, 1);
		body.center = new Vector3(0, 1.5f, 0);
		// The walk clip has no path points, so it loops without moving the monster.
		monster.AddComponent<Animation>().AddClip(new AnimationClip("Walk", 1, true));
		monster.AddComponent<MonsterSpeed>().animationSpeed = 1.5f;
		Make("Monster_Mat", monster, "Monster_Mat").AddComponent<Renderer>();
		Make("Monster_Text", monster, "Monster_Text", new Vector3(0, 3.5f, 0)).AddComponent<TextMesh>();
		level.monsterPivot = Engine.Prefab(pivot);

		var paused = Make("PauseGUI", null, "PauseGUI");
		Label("Paused", paused, "PAUSED");
		Button("Resume", paused).AddComponent<Resume>();
		Button("Restart", paused).AddComponent<ReloadLevel>();
		level.pausedGUI = Engine.Prefab(paused);

		var results = Make("RoundResultsGUI");
		var resultsGUI = results.AddComponent<RoundResultsGUI>();
		resultsGUI.totalMonsterCounterLabel = Label("TotalMonsters", results);
		resultsGUI.missedMonsterCounterLabel = Label("MissedMonsters", results);
		resultsGUI.effectivityLabel = Label("Effectivity", results);
		Button("PlayAgain", results).AddComponent<ReloadLevel>();
		level.roundResultsGUI = Engine.Prefab(results);

		// The menu: its checkboxes notify the level manager, the difficulty list the score manager;
		// the three word-count boxes are one radio group.
		var menu = Make("UI Root (2D)");
		menu.AddComponent<UpdateMainMenu>();
		menu.AddComponent<ManageStartButton>();
		// Each row pairs a checkbox name with the method it calls. The first three rows must stay
		// first, because the index below, not the name, makes them the word-count radio group.
		string[,] checkboxes = {
			{ "Checkbox20", "SetMax20Words" }, { "Checkbox50", "SetMax50Words" }, { "CheckboxAll", "SetMaxAllWords" },
			{ "Checkbox_Singles", "SetSinglesF" }, { "Checkbox_Plurals", "SetPluralsF" },
			{ "Checkbox_Nominative", "SetNominativF" }, { "Checkbox_Accusative", "SetAkkusativF" },
			{ "Checkbox_Dative", "SetDativF" }, { "Checkbox_Genitive", "SetGenitivF" },
			{ "Checkbox_Translation", "SetTranslationF" } };
		var wordCount = Make("WordCount", menu);
		for (int i = 0; i < checkboxes.GetLength(0); i++)
		{
			var checkbox = Make(checkboxes[i, 0], i < 3 ? wordCount : menu).AddComponent<UICheckbox>();
			// The message goes to the LevelManager's object, not to the menu.
			checkbox.eventReceiver = manager;
			checkbox.functionName = checkboxes[i, 1];
			if (i < 3)
				checkbox.radioButtonRoot = wordCount.transform;
		}
		// The tests expect EASY to give difficulty 1 and HIGH to give 3.
		var difficulty = Make("Difficulty", menu).AddComponent<UIPopupList>();
		difficulty.items = new[] { "EASY", "NORMAL", "HIGH" };
		difficulty.eventReceiver = scoring;
		difficulty.functionName = "SetDifficulty";
		var start = Button("Start", menu);
		// Start is wired in code so that one click reaches both the level manager and the guns.
		UIEventListener.Get(start).onClick = go =>
		{
			level.GameOn();
			fire.SetOpenFireF();
		};
		Label("MandatoryWarning", menu, "CHOOSE SINGULAR OR PLURAL AND A CASE");
		Button("Credits", menu).AddComponent<LoadCredits>();
		Button("Exit", menu).AddComponent<ExitGame>();
	}
}
