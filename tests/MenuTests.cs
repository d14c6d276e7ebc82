/*
 * Checks the splash scene and the options menu by driving a fresh Run with typed commands (wait,
 * key, click, select) and then reading the screen log, the widgets' states and the managers'
 * fields. Screen holds everything a run has shown since it began, while Do returns only what its
 * own commands produced, so each assertion reads whichever of the two it needs. Each Run clears
 * the stored options first, so a test sees the menu's starting options unless it reloads the menu
 * within the same run, as the last test does.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	/// <summary>
	/// Reads the box's state directly, because a checkbox prints a checked or unchecked line only
	/// when its value flips, so a box that starts unchecked and is never clicked never appears on
	/// screen.
	/// </summary>
	static bool Checked(string name) { return GameObject.Find(name).GetComponent<UICheckbox>().isChecked; }

	[Fact]
	public void SplashFadesInAndAnyKeyLoadsTheMenu()
	{
		var run = new Run(0);
		var label = GameObject.Find("SplashLabel").GetComponent<UILabel>();
		// The splash label starts almost transparent, and two seconds of game time must bring it
		// to full alpha, compared to three decimal places.
		Assert.True(label.alpha < 0.1f);
		run.Do("wait 2");
		Assert.Equal(1f, label.alpha, 3);
		Assert.Contains("text SplashLabel = TOUCH THE SCREEN TO START", run.Screen);
		// Space stands for any key: it swaps the prompt for LOADING... and loads scene 1, which
		// the screen logs as a scene line.
		var shown = run.Do("key space");
		Assert.Contains("text SplashLabel = LOADING...", shown);
		Assert.Contains("scene 1", shown);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MenuShowsTheStoredOptionsAndTheManagersFollow()
	{
		var run = new Run(1);
		foreach (var box in new[] { "Checkbox20", "Checkbox_Singles", "Checkbox_Nominative", "Checkbox_Translation" })
			Assert.Contains("checked " + box + "\n", run.Screen);
		foreach (var box in new[] { "Checkbox50", "CheckboxAll", "Checkbox_Plurals", "Checkbox_Accusative", "Checkbox_Dative", "Checkbox_Genitive" })
			Assert.False(Checked(box));
		Assert.Contains("text Difficulty = EASY", run.Screen);
		// The LevelManager's flags mirror the boxes: twenty words, singular, nominative and
		// translation are on, and everything else is off.
		var level = Run.Find<LevelManager>();
		Assert.True(level.maxWords20F && level.singlesF && level.nominativF && level.translationF);
		Assert.False(level.maxWords50F || level.pluralsF || level.akkusativF || level.dativF || level.genitivF);
		var score = Run.Find<ScoreManager>();
		// EASY maps to 1 and HIGH to 3, and a choice in the popup reaches the ScoreManager within
		// the same Do call.
		Assert.Equal(1, score.GetDifficulty());
		run.Do("select Difficulty HIGH");
		Assert.Equal(3, score.GetDifficulty());
		Assert.Equal("HIGH", score.GetDifficultyText());
	}

	[Fact]
	public void EachCheckboxReachesItsSetterAndStartNeedsANumberAndACase()
	{
		var run = new Run(1);
		var level = Run.Find<LevelManager>();
		string[] boxes = { "Checkbox50", "CheckboxAll", "Checkbox20", "Checkbox_Translation", "Checkbox_Plurals", "Checkbox_Accusative", "Checkbox_Dative", "Checkbox_Genitive" };
		string[] flags = { "maxWords50F", "maxWordsAllF", "maxWords20F", "translationF", "pluralsF", "akkusativF", "dativF", "genitivF" };
		// Each click must flip the flag of the same index, which Run.Field reads by reflection so
		// that private fields work too.
		for (int i = 0; i < boxes.Length; i++)
		{
			bool before = Run.Field<bool>(level, flags[i]);
			run.Do("click " + boxes[i]);
			Assert.NotEqual(before, Run.Field<bool>(level, flags[i]));
			// The plural and case boxes are clicked back off, so after the loop singular is the
			// only number and nominative the only case.
			if (i >= 4)
				run.Do("click " + boxes[i]);
		}

		// Unticking nominative leaves no case, so Start hides and the warning shows; ticking
		// dative gives a case back, unticking singles leaves no number, and ticking plurals gives
		// one back.
		var shown = run.Do("click Checkbox_Nominative", "wait 0.1");
		Assert.False(level.nominativF);
		Assert.Contains("hidden Start", shown);
		Assert.Contains("shown MandatoryWarning", shown);
		shown = run.Do("click Checkbox_Dative", "wait 0.1");
		Assert.Contains("shown Start", shown);
		Assert.Contains("hidden MandatoryWarning", shown);
		Assert.Contains("hidden Start", run.Do("click Checkbox_Singles", "wait 0.1"));
		Assert.False(level.singlesF);
		Assert.Contains("shown Start", run.Do("click Checkbox_Plurals", "wait 0.1"));
	}

	[Fact]
	public void ReloadKeepsTheOptionsCreditsOpenAndExitEndsTheRun()
	{
		var run = new Run(1);
		// Leaves dative as the only case, with all words and HIGH difficulty, then starts a round
		// and pauses with escape before Restart reloads the menu within the same run.
		run.Do("click Checkbox_Nominative", "click Checkbox_Dative", "click CheckboxAll", "select Difficulty HIGH", "click Start", "key escape");
		var shown = run.Do("click Restart", "wait 0.1");
		Assert.Contains("scene 1", shown);
		Assert.Contains("checked Checkbox_Dative", shown);
		Assert.Contains("text Difficulty = HIGH", shown);
		// The options outlive the reload: nominative, 20 and 50 stay off, All stays on, and the
		// time scale stopped by the pause is back to 1.
		Assert.False(Checked("Checkbox_Nominative") || Checked("Checkbox20") || Checked("Checkbox50"));
		Assert.True(Checked("CheckboxAll"));
		Assert.Equal(1f, Time.timeScale);

		Assert.Contains("scene 2", run.Do("click Credits", "wait 0.1"));
		Assert.Equal(2, Application.loadedLevel);

		// Exit is tried in a fresh run of the menu and must set the engine's quit flag.
		new Run(1).Do("click Exit");
		Assert.True(Engine.quit);
	}
}
