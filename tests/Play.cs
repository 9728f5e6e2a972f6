using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through the example's scenes with a fresh settings file, keeping what it logs.
/// </summary>
public abstract class Play : IDisposable {
	protected readonly StringWriter log = new StringWriter();
	protected readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
	readonly TextWriter output = Console.Out;

	protected Play() {
		Console.SetOut(log);
		PlayerPrefs.Open(prefs);
	}

	public void Dispose() {
		Console.SetOut(output);
		File.Delete(prefs);
	}

	protected static AnimalGamePlayControl Game { get { return AnimalGamePlayControl.instance; } }

	/// <summary>
	/// Starts from scene 0 and waits for the menu.
	/// </summary>
	protected void Menu() {
		Host.Start(prefs);
		Engine.Wait(3.2f);
	}

	/// <summary>
	/// Continues a saved game on a known board, given as rows from the top with '.' for an empty
	/// cell, and waits until the level is built.
	/// </summary>
	protected void Continue(int level, string rows, LevelDetailScript.DirectionMove direction = LevelDetailScript.DirectionMove.None) {
		PlayerPrefs.SetInt("PassLevel", level);
		PlayerPrefs.SetString("DataMap", string.Join(" ", rows.Split('/').Reverse().SelectMany(r => r.Split(' ', StringSplitOptions.RemoveEmptyEntries))).Replace(".", "-1"));
		foreach (string key in new[] { "Mode", "Search", "Swap" }) {
			if (!PlayerPrefs.HasKey(key)) {
				PlayerPrefs.SetInt(key, key == "Mode" ? 1 : 5);
			}
		}
		Menu();
		Assert.True(Host.Click("BtnClickContinue"));
		Game.listLevel[level].directionType = direction;
		Engine.Wait(3.6f);
	}

	/// <summary>
	/// The board as the screen shows it, in the form that Continue takes.
	/// </summary>
	protected static string Board() {
		return string.Join(" / ", Host.Screen().Split('\n').Where(l => l.Length > 5 && l[4] == '|' && char.IsDigit(l[2]))
			.Select(l => string.Join(" ", l.Substring(5).Split(' ', StringSplitOptions.RemoveEmptyEntries))));
	}

	protected static void Match(int row1, int col1, int row2, int col2) {
		Assert.True(Host.Tap(row1, col1));
		Assert.True(Host.Tap(row2, col2));
	}

	protected static void Shows(params string[] lines) {
		string screen = Host.Screen();
		foreach (string line in lines) {
			Assert.Contains(line + "\n", screen);
		}
	}
}
