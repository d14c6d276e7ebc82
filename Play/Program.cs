// The host program: does the engine's part for the game's scripts. It builds each scene in code, as
// its scene file would (Scenes.cs), runs the frames through the stand-in in stubs/, and reads typed
// commands, one a line: key K, click NAME, select NAME ITEM, wait S. End of input ends the run.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Host
{
	readonly TextWriter screen;

	/// <summary>Loads the scene and runs its first frame.</summary>
	public Host(int scene, TextWriter screen)
	{
		this.screen = screen;
		Application.dataPath = Root();
		Engine.Start(scene, Scenes.Build, screen);
		Engine.Frame();
	}

	/// <summary>The folder that holds Data/Dictionaries, above the program or the working folder.</summary>
	static string Root()
	{
		foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
			for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (Directory.Exists(Path.Combine(dir.FullName, "Data", "Dictionaries")))
					return dir.FullName;
		return Directory.GetCurrentDirectory();
	}

	/// <summary>Carries out one command; false once the game has quit.</summary>
	public bool Do(string command)
	{
		var words = command.Trim().Split(' ', 2);
		string rest = words.Length > 1 ? words[1].Trim() : "";
		switch (words[0])
		{
			case "":
				break;
			case "key":
				Engine.Press(rest);
				Engine.Frame();
				break;
			case "click":
				var target = GameObject.Find(rest);
				if (target == null)
					screen.WriteLine("nothing named " + rest + " is shown");
				else
				{
					Engine.Click(target);
					Engine.Frame();
				}
				break;
			case "select":
				int space = rest.LastIndexOf(' ');
				var list = space < 0 ? null : GameObject.Find(rest.Substring(0, space));
				var popup = list == null ? null : list.GetComponent<UIPopupList>();
				string item = rest.Substring(space + 1);
				if (popup == null || !popup.items.Contains(item))
					screen.WriteLine("no list with " + item + " is shown");
				else
				{
					Engine.Select(popup, item);
					Engine.Frame();
				}
				break;
			case "wait":
				float seconds;
				if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
					screen.WriteLine("wait takes seconds, e.g. wait 2.5");
				for (int i = 0; i < Math.Round(seconds / Engine.step) && !Engine.quit; i++)
					Engine.Frame();
				break;
			default:
				screen.WriteLine("commands: key K, click NAME, select NAME ITEM, wait S");
				break;
		}
		return !Engine.quit;
	}

	static void Main(string[] args)
	{
		var host = new Host(args.Length > 0 ? int.Parse(args[0]) : 0, Console.Out);
		string line;
		while ((line = Console.ReadLine()) != null && host.Do(line))
		{
		}
	}
}
