/*
 * Builds the object trees of the three scenes and wires each script's fields by hand. Register
 * adds the builders in build order, and Engine runs a builder when its index is loaded. Objects
 * come from _Add, which parents them and sets their active state, and _Button, which attaches a
 * Button naming the target and method a click calls. Windows that start hidden are built inactive,
 * and templates leave the scene through Engine.Prefab so only Instantiate copies them.
 */
using UnityEngine;

/// <summary>
/// A button: a click calls its handler on the target's scripts, with the button object.
/// </summary>
public class Button : MonoBehaviour {
	/// <summary>
	/// Object whose scripts all receive the click: Host.Click sends handler to it through
	/// SendMessage, passing the button's own object as the argument.
	/// </summary>
	public GameObject target;
	public string handler;
}

/// <summary>
/// What the engine's scene files would hold: the three scenes in build order, every Inspector field
/// wired.
/// </summary>
public static class Scenes {

	/// <summary>
	/// The call order sets the indices 0, 1 and 2 that LoadLevel(int) uses; LoadLevel(string) looks
	/// up the same index by these names, so an unknown name gives -1 and nothing loads.
	/// </summary>
	public static void Register() {
		Engine.AddScene("0.Loading", _BuildLoading);
		Engine.AddScene("1.Menu", _BuildMenu);
		Engine.AddScene("2.Game", _BuildGame);
	}

	static void _BuildLoading() {
		LoadingLv loading = _Add<LoadingLv>("Loading", null);
		loading.progressBar = _Add<UISlider>("Progress", loading.transform);
	}

	static void _BuildMenu() {
		StartMenuManager menu = _Add<StartMenuManager>("Menu", null);
		_Add<AudioSource>("Music", menu.transform).clip = new AudioClip { name = "music" };
		menu.gameWindow = _Add("GameWindow", menu.transform);
		_Button("0", "BtnClickPlay", menu.gameWindow, menu.gameObject);
		_Button("1", "BtnClickPlay", menu.gameWindow, menu.gameObject);
		menu.btnContinue = _Button("BtnClickContinue", null, menu.gameWindow, menu.gameObject);
		foreach (string name in new[] { "BtnClickHelp", "BtnClickHighScore", "BtnClickSound", "BtnClickExit" }) {
			_Button(name, null, menu.gameWindow, menu.gameObject);
		}
		menu.SoundLock = _Add<UISprite>("SoundLock", menu.gameWindow.transform).gameObject;
		// Built inactive, so its label and button are left out of Host.Screen and cannot be
		// clicked until a script activates the window.
		menu.helpWindow = _Add("HelpWindow", menu.transform, false);
		_Add<UILabel>("Help", menu.helpWindow.transform).text = "Tap two tiles of one kind that a line with at most two turns joins.";
		_Button("BtnCloseHelp", null, menu.helpWindow, menu.gameObject);
		menu.highScore = new HightScore();
		menu.highScore.highScoreWindow = _Add("HighScoreWindow", menu.transform, false);
		Transform window = menu.highScore.highScoreWindow.transform;
		menu.highScore.lblLatestLevel = _Add<UILabel>("LatestLevel", window);
		menu.highScore.lblLatestScore = _Add<UILabel>("LatestScore", window);
		menu.highScore.lblBestLevel = _Add<UILabel>("BestLevel", window);
		menu.highScore.lblBestScore = _Add<UILabel>("BestScore", window);
		_Button("BtnCloseHelp", null, menu.highScore.highScoreWindow, menu.gameObject);
		_Add<StartAppBackPlugin>("StartAppBack", null);
	}

	static void _BuildGame() {
		AnimalGamePlayControl game = _Add<AnimalGamePlayControl>("Game", null);
		Transform root = game.transform;

		// Clips carry only a name; the stub's AudioSource.Play logs that name, which is how sounds
		// appear in the output.
		game.soundGame = new SoundGameScript();
		game.soundGame.clipSelection = new AudioClip { name = "selection" };
		game.soundGame.clipCorrect = new AudioClip { name = "correct" };
		game.soundGame.clipWrong = new AudioClip { name = "wrong" };
		game.soundGame.clipLevelCompleted = new AudioClip { name = "levelCompleted" };
		game.soundGame.clipLevelLoaded = new AudioClip { name = "levelLoaded" };
		game.soundGame.clipLevelSwap = new AudioClip { name = "swap" };
		game.soundGame.clipTrue = new AudioClip { name = "true" };
		game.soundGame.actionSound = _Add<AudioSource>("ActionSound", root);
		game.soundGame.levelSound = _Add<AudioSource>("LevelSound", root);
		// Parent of the tile objects: Host._Tiles and Host.Screen find tiles as the ItemScripts
		// under this transform.
		game.listItems = _Add("Board", root).transform;

		game.hudGame = new HUDGameScript();
		HUDGameScript hud = game.hudGame;
		hud.hudWindow = _Add("HUD", root);
		Transform hudT = hud.hudWindow.transform;
		hud.txtlevel = _Add<UILabel>("Level", hudT);
		hud.txtsearch = _Add<UILabel>("Hints", hudT);
		hud.txtswap = _Add<UILabel>("Shuffles", hudT);
		hud.txtscore = _Add<UILabel>("Score", hudT);
		hud.lblMode = _Add<UILabel>("Mode", hudT);
		hud.timeLine = _Add<UISlider>("Time", hudT);
		hud.lblNameItem = _ScoreText("NameItem", hudT);
		hud.scoreText = _ScoreText("ScoreEffect", hudT);
		foreach (string name in new[] { "BtnClickPause", "ButtonClickSearch", "ButtonClickSwap" }) {
			_Button(name, null, hud.hudWindow, game.gameObject);
		}

		game.completedGame = new CompletedGameScript();
		// This window and the failed, paused and game-over windows below start inactive, with
		// buttons that target the game object.
		game.completedGame.completedWindow = _Add("CompletedWindow", root, false);
		Transform window = game.completedGame.completedWindow.transform;
		game.completedGame.txtTitle = _Add<UILabel>("Title", window);
		game.completedGame.txtScore = _Add<UILabel>("Score", window);
		game.completedGame.txtDescription = _Add<UILabel>("Description", window);
		game.completedGame.btnNext = _Button("BtnClickNextLevel", null, game.completedGame.completedWindow, game.gameObject);
		_Button("BtnClickHome", null, game.completedGame.completedWindow, game.gameObject);

		game.failedGame = new FailedGameScript();
		game.failedGame.failedWindow = _Add("FailedWindow", root, false);
		window = game.failedGame.failedWindow.transform;
		game.failedGame.txtTitle = _Add<UILabel>("Title", window);
		game.failedGame.txtScore = _Add<UILabel>("Score", window);
		game.failedGame.txtDescription = _Add<UILabel>("Description", window);
		_Button("BtnClickReplay", null, game.failedGame.failedWindow, game.gameObject);
		_Button("BtnClickHome", null, game.failedGame.failedWindow, game.gameObject);

		game.pausedGame = new PauseGameScript();
		game.pausedGame.pausedWindow = _Add("PausedWindow", root, false);
		game.pausedGame.txtlevel = _Add<UILabel>("Level", game.pausedGame.pausedWindow.transform);
		game.pausedGame.txtScore = _Add<UILabel>("Score", game.pausedGame.pausedWindow.transform);
		_Button("BtnClickContinuePause", null, game.pausedGame.pausedWindow, game.gameObject);
		_Button("BtnClickHome", null, game.pausedGame.pausedWindow, game.gameObject);

		game.overGame = new GameOverScript();
		game.overGame.gameOverWindow = _Add("GameOverWindow", root, false);
		game.overGame.txtlevel = _Add<UILabel>("Level", game.overGame.gameOverWindow.transform);
		game.overGame.txtScore = _Add<UILabel>("Score", game.overGame.gameOverWindow.transform);
		_Button("BtnClickHome", null, game.overGame.gameOverWindow, game.gameObject);

		LoadingLv loading = _Add<LoadingLv>("LoadingWindow", root);
		loading.isLoadingStart = false;
		loading.progressBar = _Add<UISlider>("Progress", loading.transform);
		game.loadingWindow = loading.gameObject;

		// Arguments follow _Level's order: level, row, col, unlockItem, maxTime, bonnusTimes,
		// direction; level 0 has 2 rows and 4 columns, so Host.Screen prints row 2 then row 1,
		// each with columns 1 to 4.
		game.listLevel = new[] {
			_Level(0, 2, 4, 2, 1f, 2f, LevelDetailScript.DirectionMove.None),
			_Level(1, 4, 4, 3, 2f, 2f, LevelDetailScript.DirectionMove.BotToTop),
			_Level(2, 4, 6, 5, 3f, 8f, LevelDetailScript.DirectionMove.LeftToRight)
		};

		game.items = new ItemDetailScript();
		game.items.listNames = new[] { "Cat", "Dog", "Frog", "Lion", "Owl", "Panda" };
		game.items.lineRenderMat = new Material { name = "line" };
		// The tile template: its sprite, ItemScripts and tweens sit on the Item object itself
		// because their names are null, and Selected is an inactive child.
		GameObject item = _Add("Item", null);
		_Add<UISprite>(null, item.transform);
		ItemScripts itemScripts = _Add<ItemScripts>(null, item.transform);
		itemScripts.selectedObj = _Add("Selected", item.transform, false);
		// Effect is its own root, outside the Item tree, so every Instantiate of the item leaves
		// effectPrefab pointing at this one template, while Selected and the tweens point at each
		// clone's copies.
		itemScripts.effectPrefab = Engine.Prefab(_Add("Effect", null));
		itemScripts.tAlpha = _Add<TweenAlpha>(null, item.transform);
		itemScripts.tScale = _Add<TweenScale>(null, item.transform);
		// Engine.Prefab takes the template out of the roots, so no frame starts or updates it and
		// Host.Screen does not list it; the fields set above stay wired.
		game.items.itemPrefab = Engine.Prefab(item);
		game.pathPrefab = Engine.Prefab(_Add<UISprite>("Path", null).gameObject);
		game.pointPrefab = Engine.Prefab(_Add<UISprite>("Point", null).gameObject);
	}

	static LevelDetailScript _Level(int level, int row, int col, int unlockItem, float maxTime, float bonnusTimes, LevelDetailScript.DirectionMove direction) {
		LevelDetailScript detail = new LevelDetailScript();
		detail.level = level;
		detail.row = row;
		detail.col = col;
		detail.unlockItem = unlockItem;
		detail.maxTime = maxTime;
		detail.bonnusTimes = bonnusTimes;
		detail.directionType = direction;
		return detail;
	}

	/// <summary>
	/// The label and both tweens go on the ScoreText object itself, since the null names make
	/// _Add&lt;T&gt; use the parent.
	/// </summary>
	static ScoreText _ScoreText(string name, Transform parent) {
		ScoreText text = _Add<ScoreText>(name, parent);
		_Add<UILabel>(null, text.transform);
		text.tweenAl = _Add<TweenAlpha>(null, text.transform);
		text.tweenScale = _Add<TweenScale>(null, text.transform);
		return text;
	}

	/// <summary>
	/// A null handler falls back to the button's name, so BtnClickHome calls BtnClickHome on the
	/// target's scripts; as a child of window, the button is hidden whenever the window is.
	/// </summary>
	static GameObject _Button(string name, string handler, GameObject window, GameObject target) {
		Button button = _Add<Button>(name, window.transform);
		button.target = target;
		button.handler = handler ?? name;
		return button.gameObject;
	}

	/// <summary>
	/// A null parent keeps the object among the roots that the GameObject constructor added it to;
	/// active false hides it and its subtree.
	/// </summary>
	static GameObject _Add(string name, Transform parent, bool active = true) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Adds the component to a new object of that name, or with no name to the parent itself.
	/// </summary>
	static T _Add<T>(string name, Transform parent) where T : Component, new() {
		return (name == null ? parent.gameObject : _Add(name, parent)).AddComponent<T>();
	}
}
