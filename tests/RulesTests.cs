/*
 * Checks the rules a round is built from by calling the managers directly rather than only reading
 * the screen: the word list LevelManager builds for each case and number, how the word count cuts
 * it, the score of a hit and the effectivity when no monster came. The tests call GetWordList,
 * IncreaseScore and the score setters themselves, and they read LevelManager's private wordList
 * through Run.Field.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules the round rests on.</summary>
public class RulesTests
{
	[Fact]
	public void TheWordListGivesEachCaseAndNumberItsArticleAndSkipsMissingPlurals()
	{
		new Run(1);
		var level = Run.Find<LevelManager>();
		// With every number and case on, each form of each word is built.
		level.singlesF = level.pluralsF = level.nominativF = level.akkusativF = level.dativF = level.genitivF = true;
		level.GetWordList();
		var words = Run.Field<List<DictWord>>(level, "wordList");
		string Forms(int skip, int take)
		{
			return string.Join(", ", words.Skip(skip).Take(take).Select(w => w.wordCase + " " + w.article + " " + w.nomen));
		}
		// A noun with a plural gives eight entries, nominative through genitive with the singular
		// before the plural in each case; Obst has no plural and gives only four, the last of the
		// 100.
		Assert.Equal(100, words.Count);
		Assert.Equal("Nom Der Lehrer, Nom Die Lehrer, Akk Den Lehrer, Akk Die Lehrer, Dat Dem Lehrer, Dat Den Lehrern, Gen Des Lehrers, Gen Der Lehrer", Forms(0, 8));
		Assert.Equal("Nom Die Tür, Nom Die Türen, Akk Die Tür, Akk Die Türen, Dat Der Tür, Dat Den Türen, Gen Der Tür, Gen Der Türen", Forms(32, 8));
		Assert.Equal("Nom Das Auto, Nom Die Autos, Akk Das Auto, Akk Die Autos, Dat Dem Auto, Dat Den Autos, Gen Des Autos, Gen Der Autos", Forms(64, 8));
		Assert.Equal("Nom Das Obst, Akk Das Obst, Dat Dem Obst, Gen Des Obstes", Forms(96, 4));
	}

	[Theory]
	[InlineData("", "0020")]
	[InlineData("Checkbox50", "0050")]
	[InlineData("CheckboxAll", "0100")]
	public void TheRoundIsCutTo20Or50OrKeepsAllWords(string box, string count)
	{
		var run = new Run(1);
		// Plurals and all cases are turned on so the list has enough words for each cut; with no
		// count box clicked, the default of twenty applies.
		run.Do("click Checkbox_Plurals", "click Checkbox_Accusative", "click Checkbox_Dative", "click Checkbox_Genitive");
		if (box != "")
			run.Do("click " + box);
		Assert.Contains("text MonsterCounter = " + count, run.Do("click Start"));
	}

	[Fact]
	public void AHitScoresByDifficultyShotCountAndDistanceAndAfterAnEscapeHalf()
	{
		var run = new Run(1);
		var score = Run.Find<ScoreManager>();
		// On NORMAL, a hit after two shots at distance 1.26 scores 200 + 5 × 13 = 265; with the
		// half multiplier, a hit after four shots at distance 2 scores (200 + 1 × 20) / 2 = 110,
		// for 375 in all, and the multiplier then returns to 1.
		run.Do("select Difficulty NORMAL");
		score.SetGunFired(2);
		score.IncreaseScore(1.26f);
		Assert.Equal(200 + 5 * 13, score.GetScoreThisHit());
		score.SetScoreMultiplier(0.5f, "NEXT HIT = HALF POINTS");
		score.SetGunFired(4);
		score.IncreaseScore(2f);
		Assert.Equal((200 + 1 * 20) / 2, score.GetScoreThisHit());
		Assert.Equal(375, score.GetScore());
		Assert.Equal(1f, score.GetScoreMultiplier());
	}

	[Fact]
	public void EffectivityIsZeroWhenNoMonsterCame()
	{
		var run = new Run(1);
		// The results screen opened with no monster must show 0, and the newline after 0 ensures
		// the value is exactly 0 and not a longer number that starts with 0.
		Object.Instantiate(Run.Find<LevelManager>().roundResultsGUI);
		Assert.Contains("text Effectivity = 0\n", run.Do("wait 0.02"));
	}
}
