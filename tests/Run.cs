using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A new run of Play at a scene, driven by typed commands as a player drives it.</summary>
public class Run
{
	readonly StringWriter screen = new StringWriter();
	readonly Host host;

	public Run(int scene)
	{
		// A new run of the program: the stored options start afresh.
		typeof(OptionsInstance).GetField("optionsInstance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		host = new Host(scene, screen);
	}

	public string Screen { get { return screen.ToString(); } }

	/// <summary>The screen's lines without their game time.</summary>
	public List<string> Lines { get { return Screen.Split('\n').Select(line => line.Length > 8 ? line.Substring(8) : "").ToList(); } }

	/// <summary>Carries out the commands and returns what the screen showed meanwhile.</summary>
	public string Do(params string[] commands)
	{
		int start = screen.GetStringBuilder().Length;
		foreach (var command in commands)
			host.Do(command);
		return Screen.Substring(start);
	}

	/// <summary>Waits in small steps, at most the given seconds, until the screen shows the text.</summary>
	public bool WaitFor(string text, float seconds)
	{
		int start = screen.GetStringBuilder().Length;
		for (float waited = 0; waited < seconds; waited += 0.1f)
		{
			Do("wait 0.1");
			if (Screen.Substring(start).Contains(text))
				return true;
		}
		return false;
	}

	public static T Find<T>() where T : Component { return (T)Object.FindObjectOfType(typeof(T)); }

	public static T Field<T>(object target, string name)
	{
		return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).GetValue(target);
	}

	/// <summary>The key of each article's gun.</summary>
	public static string KeyOf(string article)
	{
		return "key " + "qwaszx"["Der Die Das Den Dem Des".IndexOf(article) / 4];
	}

	/// <summary>The article the monster on screen is tagged with.</summary>
	public static string MonsterArticle()
	{
		return GameObject.FindWithTag("MonsterPivot").transform.Find("Monster").gameObject.tag;
	}
}
