/*
 * Plays rounds of scene 1 from Start: the UFO's arrival, each monster with its noun, case, sound
 * and translation, the guns fired by keys and buttons, right and wrong hits, a monster that walks
 * past, the end-of-round results, pausing and the screenshot key. Time is advanced only by wait
 * commands, and WaitFor steps it in tenths of a second until a line appears, so a test need not
 * know exactly when a spawn or walk ends. Run.MonsterArticle reads the article from the monster's
 * tag and Run.KeyOf turns it into that gun's key, so a test can shoot right or wrong without
 * knowing the word.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class RoundTests
{
	/// <summary>
	/// The six article buttons, DERButton to DESButton, looked up by name on each call.
	/// </summary>
	static UIButton[] Buttons()
	{
		return new[] { "DER", "DIE", "DAS", "DEN", "DEM", "DES" }.Select(b => GameObject.Find(b + "Button").GetComponent<UIButton>()).ToArray();
	}

	[Fact]
	public void StartHidesTheMenuStoresTheOptionsCountsTheWordsAndTheUfoArrives()
	{
		var run = new Run(1);
		run.Do("click Checkbox_Accusative");
		// Start must hide the whole menu root, show the word count as four digits (0020, the
		// default twenty) and spawn the UFO.
		var shown = run.Do("click Start");
		Assert.Contains("hidden UI Root (2D)", shown);
		Assert.Contains("text MonsterCounter = 0020", shown);
		Assert.Contains("+ UFO(Clone)", shown);
		// The accusative box clicked before Start is kept in the stored options.
		Assert.True(OptionsInstance.GetOptionsInstance().GetAccusativeChkBox());
		var ufo = GameObject.FindWithTag("UFO");
		// The UFO enters from the far left, with x below -30, and after 4.1 seconds it stands at x
		// 0, within two decimals.
		Assert.True(ufo.transform.position.x < -30);
		run.Do("wait 4.1");
		Assert.Equal(0f, ufo.transform.position.x, 2);
	}

	[Fact]
	public void EachWordBringsAMonsterWithItsNounCaseSoundAndTranslationThatDropsAndWalks()
	{
		var run = new Run(1);
		// By 4.1 seconds the UFO has arrived and the first monster is out, its case shown as a
		// texture and played as a sound.
		run.Do("select Difficulty NORMAL", "click Start");
		var shown = run.Do("wait 4.1");
		Assert.Contains("+ UFOLightCone(Clone)", shown);
		Assert.Contains("+ MonsterPivot(Clone)", shown);
		Assert.Contains("texture CaseDisplay _DiffuseWithAlpha = CaseDisplayDiffuse_Nom", shown);
		Assert.Contains("sound Nominativ", shown);
		Assert.Contains("text WeaponsReadyText = WEAPONS READY", shown);
		// The noun on the monster must be the nominative singular of exactly one entry in the
		// shipped dictionary (Single fails on none or several), and that entry's Article must
		// equal the monster's tag.
		string noun = GameObject.FindWithTag("Monster_Text").GetComponent<TextMesh>().text;
		var word = XDocument.Load(Path.Combine(Application.dataPath, "Data", "Dictionaries", "Dictionary.xml"))
			.Descendants("Word").Single(w => (string)w.Element("Nom_Singular") == noun);
		Assert.Equal((string)word.Element("Article"), Run.MonsterArticle());
		// While the Translation box is on, the translation text nLDGUI shows the entry's
		// Nom_Singular_LD.
		Assert.Contains("text nLDGUI = " + (string)word.Element("Nom_Singular_LD"), shown);

		var pivot = GameObject.FindWithTag("MonsterPivot").transform;
		// 0.6 seconds after it appears, the pivot stands on the ground at y 0; over the next
		// second on NORMAL it moves about 6 units toward lower z.
		run.Do("wait 0.6");
		Assert.Equal(0f, pivot.position.y);
		float z = pivot.position.z;
		run.Do("wait 1");
		Assert.InRange(z - pivot.position.z, 5.95f, 6.05f);

		// A fresh run with Translation unticked must show no translation text for the first
		// monster.
		run = new Run(1);
		run.Do("click Checkbox_Translation", "click Start");
		Assert.DoesNotContain("text nLDGUI", run.Do("wait 4.1"));
	}

	[Fact]
	public void EachGunFiresOnceASecondWithItsProjectilePanelRecoilAndSound()
	{
		var run = new Run(1);
		run.Do("click Start");
		// Two presses of q and a click on DERButton at the same moment fire only once; screen
		// lines begin with the game time, so the match is made on the line's ending.
		var shown = run.Do("key q", "key q", "click DERButton");
		Assert.Single(shown.Split('\n'), line => line.EndsWith("+ DerProjectile(Clone)"));
		Assert.Contains("+ DerPanel(Clone)", shown);
		Assert.Contains("sound DerShot", shown);
		Assert.True(GameObject.Find("DerGun").animation.isPlaying);
		// A second later the gun fires again and its panel is removed.
		shown = run.Do("wait 1.02");
		Assert.Contains("+ DerProjectile(Clone)", shown);
		Assert.Contains("- DerPanel(Clone)", shown);
		shown = run.Do("wait 1.02", "key a");
		Assert.Contains("+ DasProjectile(Clone)", shown);
		Assert.DoesNotContain("sound", shown);
		Assert.False(GameObject.Find("DasGun").animation.isPlaying);
		run.Do("wait 1.02", "key s", "wait 1.02", "key z");
		Assert.Equal(4, Run.Find<ScoreManager>().GetGunFired());
	}

	[Fact]
	public void TheRightArticleDestroysTheMonsterAndScoresAWrongOneGlancesOff()
	{
		var run = new Run(1);
		// The 4.7 seconds are 4.1 for the UFO and the first monster plus 0.6 for the monster to
		// land.
		run.Do("click Start", "wait 4.7");
		string article = Run.MonsterArticle();
		// Picks a wrong gun on purpose, DIE when the monster takes DER and DER otherwise; the shot
		// glances off with sparks and the counter stays as it was.
		var shown = run.Do(Run.KeyOf(article == "Der" ? "Die" : "Der"), "wait 1.1");
		Assert.Contains("+ Sparks(Clone)", shown);
		Assert.DoesNotContain("MonsterCounter", shown);

		var score = Run.Find<ScoreManager>();
		// KeyOf maps the article to its gun's key: Das sits at index 8 of the article string, 8 /
		// 4 = 2, so the key is a.
		run.Do(Run.KeyOf(article));
		// The right shot must bring a bomb within two seconds; the reload text, the counter, this
		// hit's score and the total, padded to six digits, are then looked for in the whole screen
		// log.
		Assert.True(run.WaitFor("+ BombPivot(Clone)", 2));
		shown = run.Do("wait 0.1");
		Assert.Contains("text WeaponsReadyText = WEAPONS RELOADING", run.Screen);
		Assert.Contains("text MonsterCounter = 0012", run.Screen);
		Assert.Contains("text ScoreHit(Clone) = +" + score.GetScoreThisHit(), run.Screen);
		Assert.Contains("text Score = " + score.GetScore().ToString("D6"), run.Screen);
		Assert.Contains("- MonsterPivot(Clone)", run.Screen);
		// While the weapons reload, every button is off, the firing script is disabled and the
		// monster's ball is thrown upward.
		Assert.All(Buttons(), b => Assert.False(b.isEnabled));
		Assert.False(Run.Find<FireDEK04>().enabled);
		Assert.True(GameObject.Find("MonsterBall").rigidbody.velocity.y > 0);

		shown = run.Do("wait 4");
		// IndexOf gives -1 for a missing line, so the range check passes only if the ball pivot is
		// removed and is removed before the next monster appears.
		int cleared = shown.IndexOf("- MonsterBallPivot(Clone)");
		Assert.InRange(cleared, 0, shown.IndexOf("+ MonsterPivot(Clone)"));
		Assert.Contains("- BombPivot(Clone)", shown);
	}

	[Fact]
	public void AMonsterThatWalksPastShakesTheCameraAndHalvesTheNextHit()
	{
		var run = new Run(1);
		run.Do("select Difficulty HIGH", "click Start");
		// On HIGH no shot is fired, so the first monster walks past within ten seconds; that
		// counts one miss and halves the next hit's points.
		Assert.True(run.WaitFor("text WeaponsReadyText = WEAPONS OFFLINE", 10));
		Assert.Contains("text HalfPointsText = NEXT HIT = HALF POINTS", run.Screen);
		Assert.Contains("sound Crash", run.Screen);
		Assert.Contains("text MonsterCounter = 0012", run.Screen);
		var score = Run.Find<ScoreManager>();
		Assert.Equal(1, score.GetMissedMonsterCounter());
		Assert.Equal(0.5f, score.GetScoreMultiplier());
		Assert.All(Buttons(), b => Assert.False(b.isEnabled));
		var camera = GameObject.Find("Main Camera").transform;
		float moved = 0;
		// Ten samples 0.02 seconds apart keep the camera's largest sideways offset, and an offset
		// above 0.1 shows that it shook.
		for (int i = 0; i < 10; i++)
		{
			run.Do("wait 0.02");
			moved = Math.Max(moved, Math.Abs(camera.position.x));
		}
		Assert.True(moved > 0.1f);

		// Two seconds later the shaking has stopped, the camera is back at x 0, a new monster is
		// out and the buttons work again.
		var shown = run.Do("wait 2");
		Assert.False(Run.Find<CameraShaker>().enabled);
		Assert.Equal(0f, camera.position.x);
		Assert.Contains("+ MonsterPivot(Clone)", shown);
		Assert.Contains("text WeaponsReadyText = WEAPONS READY", shown);
		Assert.All(Buttons(), b => Assert.True(b.isEnabled));
		// Hitting that monster with its own article must use up the half-points penalty, so the
		// text becomes an empty line.
		run.Do("wait 0.6", Run.KeyOf(Run.MonsterArticle()));
		Assert.True(run.WaitFor("text HalfPointsText = \n", 2));
	}

	[Fact]
	public void AfterTheLastMonsterTheUfoDepartsAndTheResultsShow()
	{
		var run = new Run(1);
		// A three-word list replaces the level's words before Start, so the round has exactly
		// three monsters.
		Run.Find<LevelManager>().xmlFile = new TextAsset("Three", "<Words><Level>" +
			"<W><Article>Der</Article><Nom_Singular>Hund</Nom_Singular><Nom_Plural>Hunde</Nom_Plural></W>" +
			"<W><Article>Die</Article><Nom_Singular>Katze</Nom_Singular><Nom_Plural>Katzen</Nom_Plural></W>" +
			"<W><Article>Das</Article><Nom_Singular>Buch</Nom_Singular><Nom_Plural>Bücher</Nom_Plural></W></Level></Words>");
		run.Do("select Difficulty HIGH", "click Start");
		for (int monster = 0; monster < 3; monster++)
		{
			Assert.True(run.WaitFor("+ MonsterPivot(Clone)", 15));
			// The first monster is left to walk past and the other two are shot once they land,
			// giving 3 monsters, 1 missed and 2 of 3 hit, which shows as 66.
			if (monster > 0)
				run.Do("wait 0.6", Run.KeyOf(Run.MonsterArticle()));
		}
		Assert.True(run.WaitFor("+ RoundResultsGUI(Clone)", 20));
		run.Do("wait 0.1");
		// After the last monster the UFO leaves and the results screen appears.
		Assert.Contains("- UFO(Clone)", run.Screen);
		Assert.Contains("text TotalMonsters = 3", run.Screen);
		Assert.Contains("text MissedMonsters = 1", run.Screen);
		Assert.Contains("text Effectivity = 66", run.Screen);
	}

	[Fact]
	public void EscapePausesTimeAndSoundUntilEscapeOrResume()
	{
		var run = new Run(1);
		run.Do("click Start", "wait 4.7");
		var monster = GameObject.FindWithTag("MonsterPivot").transform;
		// Escape opens the pause screen and pauses the sound, and a second of waiting must move
		// neither the monster nor the game clock.
		var shown = run.Do("key escape");
		Assert.Contains("+ PauseGUI(Clone)", shown);
		Assert.Contains("sound paused", shown);
		float z = monster.position.z, time = Time.time;
		run.Do("wait 1");
		Assert.Equal(z, monster.position.z);
		Assert.Equal(time, Time.time);
		// A second escape closes the pause and the monster walks on; the Resume button must also
		// close it and set the time scale back to 1.
		shown = run.Do("key escape", "wait 0.5");
		Assert.Contains("- PauseGUI(Clone)", shown);
		Assert.Contains("sound on", shown);
		Assert.True(monster.position.z < z);
		shown = run.Do("key escape", "wait 0.1", "click Resume");
		Assert.Contains("- PauseGUI(Clone)", shown);
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void OSavesAScreenshotDuringARound()
	{
		const string name = "Screenshot-09022014.png";
		// A leftover file is deleted first so that only a new screenshot passes; o in the menu
		// must write nothing, o during a round must write the file, and the file is then removed.
		File.Delete(name);
		var run = new Run(1);
		run.Do("key o");
		Assert.False(File.Exists(name));
		run.Do("click Start", "key o");
		Assert.True(File.Exists(name));
		File.Delete(name);
	}

	[Fact]
	public void TheUfoSpinsTheConePulsesAndTheMonsterWalksAtItsAnimationSpeed()
	{
		var run = new Run(1);
		run.Do("click Start", "wait 4.1");
		var ufo = GameObject.FindWithTag("UFO").transform;
		var turned = ufo.rotation;
		var light = GameObject.FindWithTag("UFOLightCone").light;
		// low starts above and high below any intensity the test expects, so the first sample
		// replaces both; over sixty 0.02-second steps the cone must go above 7 and below 1, and
		// the UFO's rotation must change.
		float low = 8, high = 0;
		for (int i = 0; i < 60; i++)
		{
			run.Do("wait 0.02");
			low = Math.Min(low, light.intensity);
			high = Math.Max(high, light.intensity);
		}
		Assert.NotEqual(turned.y, ufo.rotation.y);
		Assert.True(high > 7 && low < 1);
		// Every animation state of the monster must run at speed 1.5 at the default difficulty.
		foreach (AnimationState state in GameObject.FindWithTag("MonsterPivot").transform.Find("Monster").animation)
			Assert.Equal(1.5f, state.speed);
	}
}
