/*
 * Checks the scene 3 tools through what they print when the scene loads: a dictionary manager's
 * words in every case, a city list cut to one city, a file finder listing each dictionary and its
 * entries, and a word picker that labels a monster. Run.Lines drops each line's game time so
 * printed lines can be matched whole, and IsWord marks where a printed word list ends.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

/// <summary>The word-list tools of scene 3.</summary>
public class ToolsTests
{
	static bool IsWord(string line) { return Regex.IsMatch(line, "^(Nom|Akk|Dat|Gen) "); }

	[Fact]
	public void DictionaryManagerPrintsAndShufflesTheWordsOfEveryCase()
	{
		var run = new Run(3);
		// Takes the lines after the GetWordList online... marker for as long as they are word
		// lines.
		var printed = run.Lines.SkipWhile(line => line != "GetWordList online...").Skip(1).TakeWhile(IsWord).ToList();
		Assert.Equal(100, printed.Count);
		foreach (var word in new[] { "Akk Den Hund", "Dat Der Katze", "Gen Des Hundes", "Gen Des Buches", "Dat Den Kindern", "Gen Des Obstes" })
			Assert.Contains(word, printed);
		Assert.DoesNotContain("Nom Die *", printed);
		var words = Run.Field<List<DictWord>>(Run.Find<DictionaryManager>(), "wordList").Select(w => w.wordCase + " " + w.article + " " + w.nomen).ToList();
		// The manager's wordList holds the same entries as were printed but in another order,
		// which shows the list is shuffled after printing.
		Assert.Equal(printed.OrderBy(w => w), words.OrderBy(w => w));
		Assert.NotEqual(printed, words);
	}

	[Fact]
	public void XmlManagerCitiesPrintsOnlyTheChosenCitysWordsInEveryCase()
	{
		var run = new Run(3);
		// The city words follow a line that reads just D: 24 entries, none of them from the other
		// places.
		var printed = run.Lines.SkipWhile(line => line != "D").Skip(1).TakeWhile(IsWord).ToList();
		Assert.Equal(24, printed.Count);
		foreach (var word in new[] { "Akk Den Bahnhof", "Gen Des Bahnhofs", "Dat Der Brücke", "Dat Den Bahnhöfen", "Gen Des Museums" })
			Assert.Contains(word, printed);
		Assert.DoesNotContain(printed, line => line.Contains("Park") || line.Contains("Kirche") || line.Contains("Rathaus"));
	}

	[Fact]
	public void FileFinderPrintsEachDictionaryWithItsEntries()
	{
		var lines = new Run(3).Lines;
		// Paths are matched by their ending, written with forward slashes.
		Assert.Contains(lines, line => line.EndsWith("Data/Dictionaries/Dictionary.xml"));
		Assert.Contains(lines, line => line.EndsWith("Data/Dictionaries/Cities.xml"));
		Assert.Contains("Level", lines);
		Assert.Contains("Nom_Singular = Lehrer", lines);
		Assert.Contains("CityName = München", lines);
	}

	[Fact]
	public void WordSelectGivesTheMonsterANounWithItsArticleAsTag()
	{
		new Run(3);
		string noun = GameObject.Find("Monster_Text").GetComponent<TextMesh>().text;
		// The monster's tag and its text must form one of the three article and noun pairs.
		Assert.Contains(GameObject.Find("Monster").tag + " " + noun, new[] { "Der Lehrer", "Die Tür", "Das Auto" });
	}
}
