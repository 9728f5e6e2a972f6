using System;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The engine's part: starts the game from scene 0, turns typed commands into taps, clicks, keys
/// and time, and prints what a player would see.
/// </summary>
public static class Host {
	const string COMMANDS = "Commands: wait SECONDS, tap ROW COL, click NAME, key Escape";

	public static void Main(string[] args) {
		Console.WriteLine(COMMANDS);
		Start(args.Length > 0 ? args[0] : "game.prefs");
		Console.Write(Screen());
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			if (words.Length == 2 && words[0] == "wait") {
				Engine.Wait(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			} else if (words.Length == 3 && words[0] == "tap") {
				Tap(int.Parse(words[1]), int.Parse(words[2]));
			} else if (words.Length == 2 && words[0] == "click") {
				Click(words[1]);
			} else if (words.Length == 2 && words[0] == "key" && Enum.TryParse(words[1], out KeyCode key)) {
				Key(key);
			} else {
				Console.WriteLine(COMMANDS);
				continue;
			}
			Console.Write(Screen());
		}
	}

	/// <summary>
	/// Opens the saved settings and loads scene 0 of the registered scenes.
	/// </summary>
	public static void Start(string prefsFile) {
		Engine.Reset();
		PlayerPrefs.Open(prefsFile);
		Scenes.Register();
		Application.LoadLevel(0);
		Engine.Frame();
	}

	/// <summary>
	/// Taps the tile at a map cell as NGUI's camera does: press, release, click.
	/// </summary>
	public static bool Tap(int row, int col) {
		ItemScripts tile = _Tiles().FirstOrDefault(t => t.GetPos().x == row && t.GetPos().y == col);
		if (tile == null) {
			Console.WriteLine("No tile at " + row + " " + col);
			return false;
		}
		tile.gameObject.SendMessage("OnPress");
		tile.gameObject.SendMessage("OnPress");
		tile.gameObject.SendMessage("OnClick");
		_Frame();
		return true;
	}

	public static bool Click(string name) {
		Button button = Engine.roots.SelectMany(t => t.GetComponentsInChildren<Button>())
			.FirstOrDefault(b => b.name == name && b.gameObject.activeInHierarchy);
		if (button == null) {
			Console.WriteLine("No button " + name + " on screen");
			return false;
		}
		button.target.SendMessage(button.handler, button.gameObject);
		_Frame();
		return true;
	}

	public static void Key(KeyCode key) {
		Engine.keyUp = key;
		_Frame();
	}

	/// <summary>
	/// Runs one frame, and one more when it asked for another scene, so that the screen shows it.
	/// </summary>
	static void _Frame() {
		Engine.Frame();
		if (Engine.levelToLoad >= 0) {
			Engine.Frame();
		}
	}

	/// <summary>
	/// The active labels, sliders, sprites and buttons, then the board with row 1 at the bottom: a
	/// tile's type, '*' on a selected tile, '!' on a blinking one while it is hidden.
	/// </summary>
	public static string Screen() {
		StringBuilder screen = new StringBuilder("----\n");
		foreach (Component c in Engine.roots.SelectMany(t => t.GetComponentsInChildren<Component>())) {
			if (!c.gameObject.activeInHierarchy || c.GetComponent<ItemScripts>()) {
				continue;
			}
			if (c is UILabel) {
				screen.AppendLine(c.name + ": " + ((UILabel)c).text.Replace("\n", " | "));
			} else if (c is UISlider) {
				screen.AppendLine(c.name + ": " + ((UISlider)c).value.ToString("0.00"));
			} else if (c is UISprite) {
				screen.AppendLine("[" + c.name + "]");
			}
		}
		string[] buttons = Engine.roots.SelectMany(t => t.GetComponentsInChildren<Button>()).Select(b => b.name).ToArray();
		if (buttons.Length > 0) {
			screen.AppendLine("Buttons: " + string.Join(" ", buttons));
		}
		AnimalGamePlayControl game = AnimalGamePlayControl.instance;
		if (_BoardShown()) {
			LevelDetailScript level = game.listLevel[game.idxTestLevel];
			ItemScripts[] tiles = _Tiles();
			screen.AppendLine("    |" + string.Concat(Enumerable.Range(1, level.col).Select(y => y.ToString().PadLeft(4))));
			for (int x = level.row; x >= 1; x--) {
				screen.Append(x.ToString().PadLeft(3) + " |");
				for (int y = 1; y <= level.col; y++) {
					ItemScripts tile = tiles.FirstOrDefault(t => t.GetPos().x == x && t.GetPos().y == y);
					string cell = tile == null ? "." : tile.name + (tile.selectedObj.activeSelf ? "*" : tile.GetComponent<UISprite>().enabled ? "" : "!");
					screen.Append(cell.PadLeft(4));
				}
				screen.AppendLine();
			}
		}
		return screen.ToString();
	}

	/// <summary>
	/// The board is on screen, and can be tapped, while the HUD is.
	/// </summary>
	static bool _BoardShown() {
		AnimalGamePlayControl game = AnimalGamePlayControl.instance;
		return game && game.hudGame.hudWindow.activeInHierarchy;
	}

	static ItemScripts[] _Tiles() {
		return _BoardShown() ? AnimalGamePlayControl.instance.listItems.GetComponentsInChildren<ItemScripts>() : new ItemScripts[0];
	}
}
