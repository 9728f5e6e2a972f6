/*
 * Runs a pair-matching board: each level copies its settings from listLevel, builds an integer
 * grid ringed by empty cells, and instantiates one sprite per occupied cell under listItems. A tap
 * goes through _SelectOneItem, which asks _checkTwoPoint whether two same-typed cells can be
 * joined by a clear path of at most three straight segments. A match scores, frees both cells, may
 * shift the remaining tiles and schedules a win check. Update drives the countdown, re-searches
 * the board a few seconds after each match and shuffles when no pair is left. Progress, board and
 * remaining time are kept in PlayerPrefs, and curLevel.map is the state from which sprites are
 * destroyed and redrawn whenever it is shuffled or compacted.
 */
using System.Collections;
using UnityEngine;

public class AnimalGamePlayControl : MonoBehaviour {

	/// <summary>
	/// Set in Start so other scripts can reach the running instance.
	/// </summary>
	public static AnimalGamePlayControl instance;
	/// <summary>
	/// Value of an empty cell in curLevel.map; also used as the "none" coordinate in Vector2
	/// results such as (-1,-1).
	/// </summary>
	const int DEFAULT_MIN = -1;
	/// <summary>
	/// Seconds used for three waits: before counting remaining tiles for a win, before re-checking
	/// a shuffled board, and after a match before the automatic search in Update.
	/// </summary>
	const int TIME_RESEARCH = 3;
	/// <summary>
	/// Index into listLevel of the level to build; loaded from the saved PassLevel and rewritten by
	/// _SetCurrentLevel with curLevel.level, so each entry's level value has to equal its position
	/// in listLevel.
	/// </summary>
	public int idxTestLevel = 0;

	public HUDGameScript hudGame;
	public CompletedGameScript completedGame;
	public FailedGameScript failedGame;
	public PauseGameScript pausedGame;
	public GameOverScript overGame;
	public GameObject loadingWindow;
	
	/// <summary>
	/// Working copy of the active level's settings, with row and col widened by the border ring;
	/// the grid lives in its map.
	/// </summary>
	private LevelDetailScript curLevel;
	public LevelDetailScript[] listLevel;
	public ItemDetailScript items;
	public SoundGameScript soundGame;
	
	public Transform listItems;
	public GameObject pathPrefab;
	public GameObject pointPrefab;
	
	// Make size element
	[HideInInspector]
	public Vector2[] pathResult;
	
	/// <summary>
	/// Cell size in local units; recomputed by _DrawMap and reused by _ShowPath so path markers
	/// land on the drawn cells.
	/// </summary>
	private float CellWidth = 100;
	private float CellHeight = 100;
	
	// Level Time
	private float curTimeLevel = 0;
	private float maxTimeLevel;
	
	/// <summary>
	/// Seconds since the last match, or 0 when idle; a match seeds it with a positive value so
	/// Update starts counting and runs the automatic search once it passes TIME_RESEARCH.
	/// </summary>
	private float lastTimeSwap = 0;
	
	/// <summary>
	/// While set, Update stops the countdown and Escape returns to the menu; the completed, failed,
	/// paused and game-over screens all set it.
	/// </summary>
	private bool isPause = false;
	/// <summary>
	/// Set while the loading window is up, before _CreateNewLevel has built a board.
	/// </summary>
	private bool isLoading = false;

    private bool isLoadAds = false;
    /// <summary>
    /// Time.time of the previous match, used for the quick-match bonus in _ActionToAddScore.
    /// </summary>
    private float timeLastAdScore = 0;
	private bool isShowStartApp = false;
	
	// Selected 2 item
	private GameObject firstItem;
	/// <summary>
	/// Second tapped tile; while both this and firstItem are set, further taps are ignored until
	/// _ResetSelection clears them.
	/// </summary>
	private GameObject nextItem;

	// Use this for initialization
	void Start () {
		instance = this;
		
		_TurnOnOffSound();
		
		// Progress is loaded before the loading screen so idxTestLevel, score, search and swap
		// already hold saved values when _CreateNewLevel runs.
		if (PlayerPrefs.HasKey("PassLevel")) 
		{
			_LoadGame();
		}
		
		_ShowLoading();
	}
	
	/// <summary>
	/// Shows the loading window and hands control to it; the board itself is built only when
	/// _CreateNewLevel is called, and isLoading keeps Update from running the timer meanwhile.
	/// </summary>
	void _ShowLoading() {
		completedGame.completedWindow.SetActive(false);
		
		loadingWindow.SetActive(true);
		loadingWindow.SendMessage("_CallRestartStart");
		
		hudGame.hudWindow.SetActive(false);
		
		isLoading = true;
	}
	
	/// <summary>
	/// _SetCurrentLevel must run before _ResetNewLevel because the fill and draw steps read
	/// curLevel's widened row and col.
	/// </summary>
	public void _CreateNewLevel() 
	{
		isLoading = false;
		hudGame.hudWindow.SetActive(true);
		
		_SetCurrentLevel(idxTestLevel);
		_ResetNewLevel();
		
		// A saved board that was paused after its last pair is checked for the win.
		if (listItems.GetComponentsInChildren<ItemScripts>().Length == 0) {
			StartCoroutine(_CheckWin());
		}
	}
	
	private void _TurnOnOffSound() {
		// GetInt returns 0 for a missing key, so sound is muted unless LockSound was stored as 1.
		int soundState = PlayerPrefs.GetInt("LockSound");
		
		if (soundState == 1) {
			// Turn On Sound in Game
			_TurnOnOrOffAudioSource(1);
		} else {
			// Turn Off Sound in Game
			_TurnOnOrOffAudioSource(0);
		}
	}
	
	/// <summary>
	/// Sets the same volume, 1 or 0 here, on every AudioSource under this object.
	/// </summary>
	private void _TurnOnOrOffAudioSource(float volum ){
		var audioSources = gameObject.GetComponentsInChildren<AudioSource>();
		foreach (var audio in audioSources)
		{
 			audio.volume = volum;
		}
	}
	
	void Update () {
		// While paused or loading, Escape leaves for the menu instead of pausing.
		if (isPause || isLoading) {
			if (Input.GetKeyUp(KeyCode.Escape)) {
				BtnClickHome();
			} 
			return;
		}
		
		// The timer only runs while time remains; at 0 the else branch shows the failed screen,
		// which sets isPause so this branch does not repeat.
		if (curTimeLevel > 0 ) {
			curTimeLevel -= Time.deltaTime;
			// The slider shows the remaining fraction, e.g. 90 s left of 180 s gives 0.5.
			hudGame.timeLine.value = curTimeLevel / maxTimeLevel;
			
			// Counting only continues from a positive value, so 0 means no search is pending.
			if (lastTimeSwap > 0) {
				lastTimeSwap += Time.deltaTime;
			}
			
			// Three seconds after a match the board is searched without highlighting; with no
			// joinable pair left it is shuffled, which costs a swap.
			if (lastTimeSwap > TIME_RESEARCH) {
				lastTimeSwap = 0f;
				
				if (!_IsSearchAllItem(false)) {
					ButtonClickSwap();
				}
			}
			
			if (Input.GetKeyUp(KeyCode.Escape)) {
				BtnClickPause();
			} 
		} else {
			curTimeLevel = 0;
			hudGame.timeLine.value = 0;
			
			_ShowFailedGame();
		}
		
	}


	/// <summary>
	/// Fills curLevel.map either from the saved board or from a new random layout, then
	/// instantiates the sprites.
	/// </summary>
	public void _ResetNewLevel() {
        GoogleMobileAdsScript.HideBanner();
		// Show Effect
		_PlayLevelSound(soundGame.clipLevelLoaded);
		
		// A saved board is used only together with saved progress; _FillMap(true) first marks
		// every cell empty so the border and any cell not restored stay empty.
		if (PlayerPrefs.HasKey("DataMap") && PlayerPrefs.HasKey("PassLevel")) {
            _FillMap(true);
			_LoadAllDataMap();
		} else {
			_FillMap();
			_RandomMap();
		}
		
		_DrawMap();
	}
	
	
	/// <summary>
	/// Converts grid cells to local positions, with row index x on the vertical axis and column
	/// index y on the horizontal one, and creates one item per non-empty interior cell.
	/// </summary>
	private void _DrawMap(bool isShowEffect = true){
		
		// Reset Value
		CellWidth = CellHeight = 100;
		
		int x, y, tmpX, tmpY;
		
		float tmpWidth = CellWidth * curLevel.FIX_COL;
		float tmpHeight = CellHeight * curLevel.FIX_ROW;
		
		// The board's total size is FIX_COL by FIX_ROW cells of 100 units, shared among the
		// interior cells; e.g. FIX_COL 8 with col 10 (8 interior plus border) gives CellWidth 100,
		// while col 12 gives 80.
		CellWidth = tmpWidth / (curLevel.col - 2);
		CellHeight = tmpHeight / (curLevel.row - 2);
		
		// Origin offset: with col 10 and CellWidth 100, tmpX is -450, so columns 1 and 8 sit at
		// -350 and 350; with row 10 and CellHeight 100, tmpY is -500, placing rows 1 to 8 from
		// -400 to 300.
		tmpX = (int)(-(CellWidth * ((curLevel.col - 1) / 2.0f)) );
		tmpY = (int)(-(CellHeight * (curLevel.row / 2.0f)) );
		
		
		for (x = 1; x < curLevel.row - 1; x++) {
			for (y = 1; y < curLevel.col - 1; y++) {
				
				if (curLevel.map[x][y] == DEFAULT_MIN) {
					continue;
				}
				
				GameObject item = Instantiate(items.itemPrefab, transform.position, Quaternion.identity) as GameObject;
				
				// The item's name is its type number; _SelectOneItem compares names to match types
				// and other methods parse it back to an int.
				item.name = string.Empty + curLevel.map[x][y];
				item.transform.parent = listItems;
				item.transform.localPosition = new Vector3(tmpX + y * CellWidth, tmpY + x * CellHeight, 0);
				
				UISprite sTmp = item.GetComponent<UISprite>();
				sTmp.spriteName = "item" + curLevel.map[x][y] ;
				sTmp.MakePixelPerfect();
				sTmp.width = (int) CellWidth;
				sTmp.height = (int) CellHeight;
				sTmp.CalculateBounds();
				
				ItemScripts iTmp = item.GetComponent<ItemScripts>();
				// The grid cell is stored on the item so a tap can be mapped back to curLevel.map.
				iTmp.SetPos(new Vector2(x, y) );
				
				if(isShowEffect) {
					iTmp.ShowEffects();
				}
				
			}
		}
	}
	
	/// <summary>
	/// Allocates map at the widened size; with isDefault every cell is empty, otherwise the border
	/// ring is empty and interior cells are filled in adjacent equal pairs.
	/// </summary>
	private void _FillMap(bool isDefault = false) {
		
		int x , y;
		int cnt = 0;
		
		curLevel.map = new int[curLevel.row][];
		for (x = 0; x < curLevel.row; x++) {
			curLevel.map[x] = new int[curLevel.col];
			for (y = 0; y < curLevel.col; y++) {
				
				if(isDefault) {
					curLevel.map[x][y] = DEFAULT_MIN;
				} else {
					if (x == 0 || y == 0 || x == curLevel.row - 1 || y == curLevel.col - 1){
						curLevel.map[x][y] = DEFAULT_MIN;
					} else if (y + 1 < curLevel.col - 1) {
						curLevel.map[x][y] = cnt;
						curLevel.map[x][y+1] = cnt;
						y++;
					}
					
					// cnt advances once per loop pass, border passes included, and wraps to 0
					// after reaching unlockItem, so types run from 0 to unlockItem; e.g.
					// unlockItem 4 gives five types.
					if (cnt >= curLevel.unlockItem) {
						cnt = 0;
					} else {
						cnt++;
					}	
					
				}
				
			}
		}
		
	} 
	
	/// <summary>
	/// Shuffles interior tiles by swapping each with a random cell; since it only swaps, the count
	/// of each type from _FillMap is kept.
	/// </summary>
	private void _RandomMap() {
		
		int x, y, tmpInfo, tmpX, tmpY;
		
		for (x = 1; x < curLevel.row - 1; x++) {
			for (y = 1; y < curLevel.col - 1; y++) {
				
				tmpInfo = curLevel.map[x][y];
				if (tmpInfo >= 0) {
					// Random.Range with int arguments excludes the upper bound, so targets run
					// from row 1 to row-3 and column 1 to col-3.
					tmpX = Random.Range(1, curLevel.row - 2);
					tmpY = Random.Range(1, curLevel.col - 2);
					
					curLevel.map[x][y] = curLevel.map[tmpX][tmpY];
					curLevel.map[tmpX][tmpY] = tmpInfo;
					
				}
				
			}
		}
	}
	
	/// <summary>
	/// Writes interior cells row by row as space-separated numbers, empty cells as -1, plus the
	/// remaining time; nothing is saved while curLevel.level is 0 or below.
	/// </summary>
	private void _SaveAllDataMap() {
		
		if (curLevel.level <= 0) { return; }
		
		int x, y, tmpInfo;
		string strData = string.Empty;
		
		for (x = 1; x < curLevel.row - 1; x++) {
			for (y = 1; y < curLevel.col - 1; y++) {
				
				tmpInfo = curLevel.map[x][y];
				strData += tmpInfo + " ";
				
			}
		}
		
		strData.Trim();
		
		PlayerPrefs.SetString("DataMap", strData);
		PlayerPrefs.SetFloat("CurTimeLevel", curTimeLevel);
	}
	
	/// <summary>
	/// Reads the string written by _SaveAllDataMap back into the interior in the same row-by-row
	/// order.
	/// </summary>
	private void _LoadAllDataMap() {
		
		int x, y, mapInfo, index;
		string data = PlayerPrefs.GetString("DataMap");
		string[] arrData = data.Split( new char[]{' '} );
		
		for(x = 1; x < curLevel.row - 1; x++) {
			for(y = 1; y< curLevel.col - 1; y++) {
		
				// Flat index in that order; with col 10 (8 interior columns), cell x 2, y 3 maps
				// to 1 * 8 + 2 = 10.
				index = (x - 1) * (curLevel.col - 2) + (y - 1);
				// An entry that is missing or fails to parse is skipped, leaving the cell empty
				// from _FillMap(true).
				try {
					mapInfo = int.Parse( arrData[index] );
					curLevel.map[x][y] = mapInfo;
				} catch ( System.Exception ) {}
			}
		}
	}
	
	
	/// <summary>
	/// First tap stores the tile; a second tap on a same-named tile tries a path, while a different
	/// type plays the wrong sound and clears both.
	/// </summary>
	public void _SelectOneItem(GameObject item) {
		
		// A pair is already being resolved.
		if (firstItem && nextItem) { return; }
		
		if (firstItem == null) {
			firstItem = item;
			
			_PlayActionSound(soundGame.clipSelection);
			
		} else {
			
			if (firstItem.name.Equals(item.name)) {
				nextItem = item;
				_CheckPath();
			} else {
				nextItem = item;
				_PlayActionSound(soundGame.clipWrong);
				
				_ResetSelection();
			} 			
			
		}
	}
	
	
	/// <summary>
	/// On success _checkTwoPoint has just filled pathResult; _ShowPath must run before
	/// _ActionToAddScore, which destroys both tiles and clears firstItem, whose sprite the path
	/// markers copy.
	/// </summary>
	private void _CheckPath() {
		
		Vector2 pos1 = firstItem.GetComponent<ItemScripts>().GetPos();
		Vector2 pos2 = nextItem.GetComponent<ItemScripts>().GetPos();
		
		if (_checkTwoPoint(pos1, pos2)) {
			
			_ShowPath();
			
			// add score
			_ActionToAddScore(pos1, pos2);
			
			// Reset Path
			pathResult = null;
			
			_PlayActionSound(soundGame.clipCorrect);
			
		} else {
			_PlayActionSound(soundGame.clipWrong);
			
			// Destroy Item Selection
			_ResetSelection();
		}
		
	}
	
	/// <summary>
	/// Unhighlights and forgets both selections; either may already be null.
	/// </summary>
	private void _ResetSelection() {
		if (nextItem) {
			nextItem.GetComponent<ItemScripts>().ToggleSelected(false);
			nextItem = null;
		}
		
		if (firstItem) {
			firstItem.GetComponent<ItemScripts>().ToggleSelected(false);
			firstItem = null;
		}
	}
	
	
	/// <summary>
	/// Scores a match, frees both cells, refills time, compacts tiles if the level has a direction,
	/// and schedules the win check.
	/// </summary>
	private void _ActionToAddScore(Vector2 pos1, Vector2 pos2) {
		
		// Calculator Score
		lastTimeSwap = Time.deltaTime;
		
		float tmpAddScore = Time.time - timeLastAdScore;
		
		// If call 2 time under 2 second. Calculator Score
		if (tmpAddScore < 2) {
			tmpAddScore = 2 - tmpAddScore;
			tmpAddScore *= 10;
		} else{
			tmpAddScore = 0;
		}
		
		int score = 10 + (int)tmpAddScore;

		hudGame.score +=  score;		
		hudGame.scoreText.ShowEffect("+" + score, 
								(firstItem.transform.localPosition + nextItem.transform.localPosition) / 2) ;
		
		// The type number indexes listNames, so listNames needs an entry for every type drawn.
		if (items.listNames.Length > 0) {
			hudGame.lblNameItem
					.ShowEffect(string.Empty + items.listNames[int.Parse(firstItem.name)], 
								Vector3.zero ) ;
		}
		
		timeLastAdScore = Time.time;
		
		firstItem.GetComponent<ItemScripts>().DestroyMe();
		nextItem.GetComponent<ItemScripts>().DestroyMe();
		
		// Marking the cells empty lets searches, compaction and the win count see them as free.
		curLevel.map[(int)pos1.x][(int)pos1.y] = DEFAULT_MIN;
		curLevel.map[(int)pos2.x][(int)pos2.y] = DEFAULT_MIN;
		
		_ResetSelection();
		
		// Each match adds a quarter of bonnusTimes seconds, capped at the level's full time.
		curTimeLevel += curLevel.bonnusTimes/4f;
        if (curTimeLevel > maxTimeLevel)
        {
 			curTimeLevel = maxTimeLevel;
			
		}
		
		_ShowHUD();
		
		// Compaction rebuilds the sprites from the map, so it has to follow the map update above.
		_AutoMoveDirection(pos1, pos2);
		
		StartCoroutine(_CheckWin());
	}
	
	/// <summary>
	/// The wait lets tile destruction finish before the remaining items are counted. A pause, or a
	/// failed level, in the meantime stops the completed screen from showing; resuming an empty
	/// board checks again.
	/// </summary>
	IEnumerator _CheckWin() {
		
		// Wait direaction time to show check win
		yield return new WaitForSeconds(TIME_RESEARCH);
		
		// Counts the tiles still under listItems after the wait.
		ItemScripts[] list = listItems.GetComponentsInChildren<ItemScripts>();
		if (list == null || (list.Length == 0 && isPause == false)) {
			_ShowCompletedGame();
		} 
		
		yield return null;
	}
	
	
	/// <summary>
	/// Grants one more search and swap and moves to the next listLevel entry, which also saves
	/// progress.
	/// </summary>
	private void _UpLevel() {
		hudGame.search++;
		hudGame.swap++;
		
		_SetCurrentLevel(curLevel.level + 1);
	}
	
	/// <summary>
	/// Copies the listLevel entry into a new curLevel, applies the mode, sets the timer, widens the
	/// grid by a border ring and refreshes the HUD.
	/// </summary>
	private void _SetCurrentLevel( int idx) {
		
        //Get Mode
        hudGame.mode = PlayerPrefs.GetInt("Mode");

        curLevel = new LevelDetailScript();
        curLevel.level = listLevel[idx].level;

        curLevel.row = listLevel[idx].row;
        curLevel.col = listLevel[idx].col;
        curLevel.unlockItem = listLevel[idx].unlockItem;

        curLevel.maxTime = listLevel[idx].maxTime;
        curLevel.bonnusTimes = listLevel[idx].bonnusTimes;
        curLevel.directionType = listLevel[idx].directionType;
		
		// Save Idx New Level
		idxTestLevel = curLevel.level;

        // Easy mode (0) halves the type count with integer division and doubles the time, e.g.
        // unlockItem 9 becomes 4.
        if (hudGame.mode == 0)
        {
            curLevel.unlockItem = curLevel.unlockItem / 2;
            curLevel.maxTime = curLevel.maxTime * 2;
            hudGame.lblMode.text = "Easy";

        }
        else
        {
             hudGame.lblMode.text = "Hard";
        }
		
		// maxTime is scaled by 60 to give the seconds counted down in Update.
		maxTimeLevel = curLevel.maxTime * 60;
		
		// A stored remaining time, saved on pause, is resumed; a non-positive or over-limit value
		// falls back to the full time.
		if (PlayerPrefs.HasKey("CurTimeLevel") ) {
			curTimeLevel = PlayerPrefs.GetFloat("CurTimeLevel");
		} else {
			curTimeLevel = maxTimeLevel;
		}
		
		if (curTimeLevel <= 0 || curTimeLevel > maxTimeLevel) {
			curTimeLevel = maxTimeLevel;
		}
		
		// Adds an empty ring on every side so paths can run around the outside of the tiles.
		curLevel.row += 2;
		curLevel.col += 2;
		
		_ShowHUD();
		
		// Index 0 is never saved here.
		if (idx > 0) {
			_SaveGame();
		}
	}

	/// <summary>
	/// Stores the reached level, score, and remaining searches and swaps; _LoadGame reads the same
	/// keys back.
	/// </summary>
	private void _SaveGame() {
		
		PlayerPrefs.SetInt("PassLevel", curLevel.level);
		
		PlayerPrefs.SetInt("Score", hudGame.score);
		PlayerPrefs.SetInt("Search", hudGame.search);
		PlayerPrefs.SetInt("Swap", hudGame.swap);
		
		_SaveBestScore();
		
	}
	
	private void _LoadGame() {
		
		// Save Idx New Level
		idxTestLevel = PlayerPrefs.GetInt("PassLevel");
		
		// Load Score
		hudGame.score = PlayerPrefs.GetInt("Score");
		
		hudGame.search= PlayerPrefs.GetInt("Search");
		hudGame.swap= PlayerPrefs.GetInt("Swap");
	}
	
	/// <summary>
	/// Clears the saved run, board, time and mode so the next start begins anew; best scores are
	/// kept.
	/// </summary>
	private void _DeleteKeyLatest() {
		PlayerPrefs.DeleteKey("PassLevel");
		
		PlayerPrefs.DeleteKey("Score");
		PlayerPrefs.DeleteKey("Search");
		PlayerPrefs.DeleteKey("Swap");
		
		PlayerPrefs.DeleteKey("DataMap");
		PlayerPrefs.DeleteKey("CurTimeLevel");
        PlayerPrefs.DeleteKey("Mode");
	}
	
	
	// Save Score
	private void _SaveBestScore(){
		
		// When either the level or the score beats the stored best, both are written together from
		// the current run.
		int bestPassLevel = PlayerPrefs.GetInt("BestPassLevel");
		int bestScore = PlayerPrefs.GetInt("BestScore");
		
		if (bestPassLevel < curLevel.level 
			|| bestScore < hudGame.score) 
		{
			PlayerPrefs.SetInt("BestPassLevel", curLevel.level);
			PlayerPrefs.SetInt("BestScore", hudGame.score);
		}
		
	}
	
	private void _ShowHUD() {
		// Levels are shown 1-based.
		hudGame.txtlevel.text = string.Empty + (curLevel.level + 1);
		hudGame.txtswap.text = string.Empty + hudGame.swap;
		hudGame.txtsearch.text = string.Empty + hudGame.search;
		hudGame.txtscore.text = string.Empty + hudGame.score;
	}
	
	
	//Show Completed
	private void _ShowCompletedGame() {
		
		// Saved board and time are cleared first, so _UpLevel's call to _SetCurrentLevel starts
		// the next level with full time.
		PlayerPrefs.DeleteKey("DataMap");
		PlayerPrefs.DeleteKey("CurTimeLevel");
		
		bool isWin = false; 
		// Finishing the last listLevel entry ends the game.
		if (curLevel.level + 1 >= listLevel.Length) {
			isWin = true;
		}
		// Destroy All Item
		_DeleteAllItems();
		
		//TMP
		int tmpLevel = curLevel.level + 1;
		
		completedGame.completedWindow.SetActive(true);
		hudGame.hudWindow.SetActive(false);
		
		if (isWin) {
			completedGame.txtTitle.text = "Completed Game";
			completedGame.txtScore.text = "Level: " + tmpLevel + "   Score: " + hudGame.score;
			
			completedGame.txtDescription.text = "You are victory in this game! \n Great....";
			
			completedGame.btnNext.SetActive(false);
			
			// Save Best Score
			_SaveBestScore();
			// Delete all key latest
			_DeleteKeyLatest();
			
		} else {
			completedGame.txtTitle.text = "Completed Level " + tmpLevel;
			completedGame.txtScore.text = "Score: " + hudGame.score;
			// listLevel[tmpLevel] is the next level, which exists because this branch is taken
			// only before the last entry.
			completedGame.txtDescription.text = 
				"Next level: " + (tmpLevel + 1) + "\nRow: " + listLevel[tmpLevel].row + "\nCollumn: " + listLevel[tmpLevel].col+ "\n";
		
            if (hudGame.mode == 0)
            {

                completedGame.txtDescription.text += "Unlock Items: " + (listLevel[tmpLevel].unlockItem / 2) + "\n";
            }
            else
            {
                completedGame.txtDescription.text += "Unlock Items: " + listLevel[tmpLevel].unlockItem + "\n";
            }
			
			completedGame.btnNext.SetActive(true);
			
			_UpLevel();
		}
		
		// Stops Update until a button resumes play.
		isPause = true;
	}
	
	void _ShowFailedGame() {
		
		// Clearing board and time but keeping PassLevel makes Replay rebuild the same level with a
		// new layout and full time.
		PlayerPrefs.DeleteKey("DataMap");
		PlayerPrefs.DeleteKey("CurTimeLevel");
		
		_DeleteAllItems();
		
		int tmpLevel = curLevel.level + 1;
		
		failedGame.failedWindow.SetActive(true);
		hudGame.hudWindow.SetActive(false);
		
		failedGame.txtTitle.text = "Failed Level " + tmpLevel;
		failedGame.txtScore.text = "Score: " + hudGame.score;
		// Row and column come from listLevel because curLevel's are widened by 2.
		failedGame.txtDescription.text = "Current level: " + tmpLevel + "\nRow: " + listLevel[curLevel.level].row + "\nCollumn: " + listLevel[curLevel.level].col+ "\nUnlock Items: " + curLevel.unlockItem + "\n";
		
		isPause = true;
	}
	

	public void BtnClickPause() {
		_ShowPausedGame();
	}
	
	/// <summary>
	/// Saves the board and remaining time so a later start resumes this layout.
	/// </summary>
	void _ShowPausedGame() {
		
		int tmpLevel = curLevel.level + 1;
		
		pausedGame.pausedWindow.SetActive(true);
		hudGame.hudWindow.SetActive(false);
		
		pausedGame.txtlevel.text = "Level: " + tmpLevel;
		pausedGame.txtScore.text = "Score: " + hudGame.score;
		
		_SaveAllDataMap();
		
		isPause = true;
	}
	
	/// <summary>
	/// Reached when a shuffle is needed with no swaps left; records the best score and deletes the
	/// saved run.
	/// </summary>
	void _ShowGameOver() {
		
		// Destroy All Item
		_DeleteAllItems();
		
		//TMP
		int tmpLevel = curLevel.level + 1;
		
		overGame.gameOverWindow.SetActive(true);
		hudGame.hudWindow.SetActive(false);
		
		overGame.txtlevel.text = "Level: " + tmpLevel;
		overGame.txtScore.text = "Score: " + hudGame.score;
		
		// Save Best Score
		_SaveBestScore();
		// Delete all key latest
		_DeleteKeyLatest();
		
		isPause = true;
	}
	
	//Action Button On Click
	public void BtnClickContinuePause() {
		// Clearing isPause lets Update run the countdown again.
		isPause = false;
		
		hudGame.hudWindow.SetActive(true);
		pausedGame.pausedWindow.SetActive(false);
        GoogleMobileAdsScript.HideBanner();
		
		// A win check skipped while paused runs again.
		if (listItems.GetComponentsInChildren<ItemScripts>().Length == 0) {
			StartCoroutine(_CheckWin());
		}
	}
	
	/// <summary>
	/// Goes through the loading window, which leads to _CreateNewLevel for the unchanged
	/// idxTestLevel.
	/// </summary>
	public void BtnClickReplay() {
		isPause = false;
		
		hudGame.hudWindow.SetActive(true);
		failedGame.failedWindow.SetActive(false);
		
		_ShowLoading();
	}
	
	/// <summary>
	/// idxTestLevel has already been advanced by _UpLevel when the completed screen was shown.
	/// </summary>
	public void BtnClickNextLevel() {
		isPause = false;
		
		hudGame.hudWindow.SetActive(true);
		completedGame.completedWindow.SetActive(false);

		_ShowLoading();
	}
	
	public void BtnClickHome() {
		// Go Home
		Application.LoadLevel("1.Menu");
	}

	/// <summary>
	/// Highlights one joinable pair and spends a search; if none exists the board is shuffled,
	/// which spends a swap rather than a search.
	/// </summary>
	public void ButtonClickSearch() {
		if (hudGame.search == 0) { return; }
		
		if ( _IsSearchAllItem() ) {
			hudGame.search--;
			
			_ShowHUD();
			
		} else {
			ButtonClickSwap();
		}
	}
	
	/// <summary>
	/// With no swaps left the game ends instead of shuffling.
	/// </summary>
	public void ButtonClickSwap() {
		if (isPause) { return; }
		
		if (hudGame.swap == 0) {
			_ShowGameOver();
			// End Game By Score
			return;
		}
		
		// Sprites are destroyed and rebuilt from the shuffled map.
		_DeleteAllItems();
		
		// Random position in map and redraw this again
		_SwapingMap();
		
		_DrawMap();
		
		// Update User Interface
		hudGame.swap--;
		_ShowHUD();
		
		// Set Sound when random map
		soundGame.levelSound.clip = soundGame.clipLevelSwap;
        soundGame.levelSound.Play();
		
		// Re-checks after a delay; a still-stuck board is shuffled again, repeating until a pair
		// exists or swaps run out.
		StartCoroutine(_RecheckSwap());
	}
	
	IEnumerator _RecheckSwap() {
		
		yield return new WaitForSeconds(TIME_RESEARCH);
		
		Debug.Log("Recheck swap again!");
		
		// ReSearch all map Item
		if (!_IsSearchAllItem(false)) {
			ButtonClickSwap();
		} 
	}
	
	private void _DeleteAllItems() {
		ItemScripts[] listItemsObj = listItems.GetComponentsInChildren<ItemScripts>();
		foreach (ItemScripts item in listItemsObj)
		{
			Destroy(item.gameObject);
		}
		
	}
	
	
	// Search Item exsit in map
	private bool _IsSearchAllItem (bool isShowSelection = true ) {
				
		// Scans every cell, border included, and stops at the first tile with a joinable partner;
		// with isShowSelection both are set blinking.
		int x, y, type = DEFAULT_MIN;
		int cntItem = 0;
		
		Vector2 result;
		
		// Searching
		for (x = 0; x < curLevel.row; x++) {
			for (y = 0; y < curLevel.col; y++) {
				
				type = curLevel.map[x][y];
				
				if (type != DEFAULT_MIN) {
					
					// Count Item 
					cntItem++;
					
					Vector2 p1 = new Vector2(x, y);
					
					
					result = _CheckingOneItemHasPath(p1);
					if (result.x >= 0) {
						
						// Show Selection
						if(isShowSelection) {
							_Note2ObjectSearched(type, p1, result);
						}
						
						return true;
					}
					
				}
			}
		}
		
		// An empty board counts as found, so a cleared level is never shuffled.
		return cntItem == 0;
	}
	
	// Seaching One Item Has Parth
	private Vector2 _CheckingOneItemHasPath(Vector2 p1) {
		
		// Returns the first other cell of the same type that can be joined with p1, or (-1,-1)
		// when there is none.
		int x, y;
		
		int x1 = (int)p1.x;
		int y1 = (int)p1.y;
		
		int type = curLevel.map[x1][y1];
		
		Vector2 p2 = new Vector2(DEFAULT_MIN, DEFAULT_MIN);
		
		for (x = 0; x < curLevel.row; x++) {
			for (y = 0; y < curLevel.col; y++) {
				if (curLevel.map[x][y] == type) {
					
					if (x != x1 || y != y1) {
						// Next item
						p2 = new Vector2(x, y);
						
						if (_checkTwoPoint(p1, p2)) {
							return p2;
						}
						
					}
					
				}
			}
		}
		
		return new Vector2(DEFAULT_MIN, DEFAULT_MIN);
	}
	
	/// <summary>
	/// Finds the sprites by parsed type name and grid position and starts their blink.
	/// </summary>
	private void _Note2ObjectSearched(int type, Vector2 p1, Vector2 p2) {
		
		int intName = 0;
		Vector2 pos = Vector2.zero;
		
		ItemScripts[] list = listItems.GetComponentsInChildren<ItemScripts>();
		foreach (ItemScripts item in list)
		{
			intName = int.Parse(item.name);
			pos = item.GetPos();
			
			if( intName == type ) {
				if (p1.x == pos.x && p1.y == pos.y) {
					item.StartBlink();
				}
				
				if (p2.x == pos.x && p2.y == pos.y) {
					item.StartBlink();
				}
			}
		}
	}
	
	// Swaping value
	private void _SwapingMap() {
		
		// Walks the interior swapping tiles pairwise: the first tile found becomes p1, the next
		// p2, and the one after triggers the swap without being recorded itself; e.g. tiles A, B,
		// C, D swap A with B, then D starts a new pair.
		int x , y, info;
		
		Vector2 p1 = new Vector2(DEFAULT_MIN, DEFAULT_MIN);
		Vector2 p2 = new Vector2(DEFAULT_MIN, DEFAULT_MIN);
		
		for (x = 1; x < curLevel.row - 1; x++) { 
			
			for (y = 1; y < curLevel.col - 1; y++) { 
				
				info = curLevel.map[x][y];
				
				if (info >= 0) {
					if (p1.x == DEFAULT_MIN) {
						p1 = new Vector2(x, y);
						
                        // After picking p1, Random.Range(0, 5) / 2 skips 0, 1 or 2 more cells
                        // before p2 so pairings vary; a skip past the row end just carries on in
                        // the next row.
                        int rd = Random.Range(0, 5);
                        y = y + rd / 2;

						
					} else if (p2.x == DEFAULT_MIN) {
						p2 = new Vector2(x, y);
					} else {
						info = curLevel.map[(int)p2.x][(int)p2.y];
						
						curLevel.map[(int)p2.x][(int)p2.y] = curLevel.map[(int)p1.x][(int)p1.y];
						curLevel.map[(int)p1.x][(int)p1.y] = info;
						
						// Reset New Position
						p1 = new Vector2(DEFAULT_MIN, DEFAULT_MIN);
						p2 = new Vector2(DEFAULT_MIN, DEFAULT_MIN);
					}
				}
				
			}
		}
		
	}
	
	// Directional Move Item
	void _AutoMoveDirection(Vector2 pos1, Vector2 pos2) {
		
		// Levels with a direction shift tiles to close the two freed cells, then redraw without
		// the appear effect.
		if (curLevel.directionType == LevelDetailScript.DirectionMove.None) {
			return;
		}
		
		_DeleteAllItems();
		
		_MoveDirection(pos1, pos2);
		
		_DrawMap(false);
		
	}
	
	/// <summary>
	/// Each case compacts the line or lines through the two freed cells; split cases use row / 2 or
	/// col / 2 as the boundary between halves.
	/// </summary>
	void _MoveDirection(Vector2 pos1, Vector2 pos2) {
		
		int p1X = (int)pos1.x;
		int p2X = (int)pos2.x;
		
		int p1Y = (int)pos1.y;
		int p2Y = (int)pos2.y;
		
		switch (curLevel.directionType)
		{
			//-------------------------------------------------
		case LevelDetailScript.DirectionMove.BotToTop :
			_MoveItemBottomToTop(1, curLevel.row - 2, p1Y);
			_MoveItemBottomToTop(1, curLevel.row - 2, p2Y);
			break;
			
			//-------------------------------------------------	
		case LevelDetailScript.DirectionMove.TopToBot :
			_MoveItemTopToBottom(1, curLevel.row - 2, p1Y);
			_MoveItemTopToBottom(1, curLevel.row - 2, p2Y);
			break;
			
			//-------------------------------------------------	
		case LevelDetailScript.DirectionMove.BotTopToMid :
			_MoveItemBottomToTop(1, curLevel.row / 2, p1Y);
			_MoveItemTopToBottom(curLevel.row / 2, curLevel.row - 2, p1Y);
			
			_MoveItemBottomToTop(1, curLevel.row / 2, p2Y);
			_MoveItemTopToBottom(curLevel.row / 2, curLevel.row - 2, p2Y);
			break;
			
			//-------------------------------------------------		
		case LevelDetailScript.DirectionMove.MidToBotTop :
			_MoveItemBottomToTop(curLevel.row / 2, curLevel.row - 2, p1Y);
			_MoveItemTopToBottom(1, curLevel.row / 2, p1Y);
			
			_MoveItemBottomToTop(curLevel.row / 2, curLevel.row - 2, p2Y);
			_MoveItemTopToBottom(1, curLevel.row / 2, p2Y);
			break;
			
			//-------------------------------------------------		
		case LevelDetailScript.DirectionMove.RightToBot_LeftToTop :
			// Only the columns of the matched tiles move: left-half columns gather toward higher
			// x, right-half ones toward lower x.
			for(int y = 1; y < curLevel.col / 2; y ++) {
				if (y == p1Y || y == p2Y) {
					_MoveItemBottomToTop(1, curLevel.row - 2, y);
				}
			}
			
			for (int y = curLevel.col / 2; y < curLevel.col - 1; y ++) {
				if (y == p1Y || y == p2Y) {
					_MoveItemTopToBottom(1, curLevel.row - 2, y);
				}
			}
			
			break;
			
			//-------------------------------------------------
		case LevelDetailScript.DirectionMove.RightToTop_LeftToBot :
			for(int y = 1; y < curLevel.col / 2; y ++) {
				if (y == p1Y || y == p2Y) {
					_MoveItemTopToBottom(1, curLevel.row - 2, y);
				}
			}
			
			for (int y = curLevel.col / 2; y < curLevel.col - 1; y ++) {
				if (y == p1Y || y == p2Y) {
					_MoveItemBottomToTop(1, curLevel.row - 2, y);
				}
			}
			break;
			
			//-------------------------------------------------
		case LevelDetailScript.DirectionMove.LeftToRight :
			_MoveItemLeftToRight(1, curLevel.col - 2, p1X);
			_MoveItemLeftToRight(1, curLevel.col - 2, p2X);
			break;
			//-------------------------------------------------
			
		case LevelDetailScript.DirectionMove.RightToLeft :
			_MoveItemRightToLeft(1, curLevel.col - 2, p1X);
			_MoveItemRightToLeft(1, curLevel.col - 2, p2X);
			break;
			
			//-------------------------------------------------
		case LevelDetailScript.DirectionMove.LeftRightToMid:
			_MoveItemLeftToRight(1, curLevel.col / 2, p1X);
			_MoveItemRightToLeft(curLevel.col / 2, curLevel.col - 2, p1X);
			
			_MoveItemLeftToRight(1, curLevel.col / 2, p2X);
			_MoveItemRightToLeft(curLevel.col / 2, curLevel.col - 2, p2X);
			break;
			
			//-------------------------------------------------
		case LevelDetailScript.DirectionMove.MidToLeftRight:
			_MoveItemLeftToRight(curLevel.col / 2, curLevel.col - 2, p1X);
			_MoveItemRightToLeft(1, curLevel.col / 2, p1X); 
			
			_MoveItemLeftToRight(curLevel.col / 2, curLevel.col - 2, p2X);
			_MoveItemRightToLeft(1, curLevel.col / 2, p2X); 
			break;
			
			//-------------------------------------------------
		case LevelDetailScript.DirectionMove.TopToRight_BotToLeft :
			for (int x = 1; x < curLevel.row / 2; x ++) {
				if (x == p1X || x == p2X) {
					_MoveItemRightToLeft(1, curLevel.col - 2, x);
				}
			}
			
			for (int x = curLevel.row / 2; x < curLevel.row - 1; x ++) {
				if (x == p1X || x == p2X) {
					_MoveItemLeftToRight(1, curLevel.col - 2, x);
				}
			}
			break;
			
			//-------------------------------------------------
		case LevelDetailScript.DirectionMove.TopToLeft_BotToRight :
			for (int x = 1; x < curLevel.row / 2; x ++) {
				if (x == p1X || x == p2X) {
					_MoveItemLeftToRight(1, curLevel.col - 2, x);
				}
			}
			
			for (int x = curLevel.row / 2; x < curLevel.row - 1; x ++) {
				if (x == p1X || x == p2X) {
					_MoveItemRightToLeft(1, curLevel.col - 2, x);
				}
			}
			break;
			
			//-------------------------------------------------
		case LevelDetailScript.DirectionMove.Mid_To_LeftRightBotTop :
			// Move Top To Bottom va Bottom To Top
			for (int y = 1; y < curLevel.col - 1; y ++) {
				_MoveItemTopToBottom(1, curLevel.row / 2, y);
				_MoveItemBottomToTop(curLevel.row / 2, curLevel.row - 2, y);
			}
			
			// Move Left To Right va Right To Left
			for (int x = 1; x < curLevel.row - 1; x ++) {
				_MoveItemRightToLeft(1, curLevel.col / 2, x); 
				_MoveItemLeftToRight(curLevel.col / 2, curLevel.col - 2, x);
			}
			break;
			
			//-------------------------------------------------
		case LevelDetailScript.DirectionMove.LeftRightBotTop_To_Mid :
			// Move Bottom To Top Va Top To Bottom
			for (int y = 1; y < curLevel.col - 1; y ++) {
				_MoveItemBottomToTop(1, curLevel.row / 2, y);
				_MoveItemTopToBottom(curLevel.row / 2, curLevel.row - 2, y);
			}
			
			// Move Right To Left Va Left To Right
			for (int x = 1; x < curLevel.row - 1; x ++) {
				_MoveItemLeftToRight(1, curLevel.col / 2, x);
				_MoveItemRightToLeft(curLevel.col / 2, curLevel.col - 2, x); 
			}
			break;
		}
			 
	}
	
	/// <summary>
	/// Gathers tiles toward toX in column y: from toX downward, each empty cell takes the nearest
	/// tile below it; e.g. cells 1 to 4 holding A, -, B, - become -, -, A, B.
	/// </summary>
	void _MoveItemBottomToTop(int fromX, int toX, int y) {
		
		if (fromX == toX) { 
			return; 
		}
		
		int x = 0;
		int x1 = 0;  
		
		for (x = toX; x > fromX; x--) {
			int info = curLevel.map[x][y];
			
			if (info == DEFAULT_MIN) {
				for (x1 = x - 1; x1 >= fromX; x1 --) {
					int info1 = curLevel.map[x1][y];
					
					if (info1 != DEFAULT_MIN) {
						// Destroy
						curLevel.map[x1][y] = curLevel.map[x][y];
						curLevel.map[x][y] = info1;
						break;
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Mirror of _MoveItemBottomToTop, gathering the tiles of column y toward fromX.
	/// </summary>
	void _MoveItemTopToBottom(int fromX, int toX, int y) {
		
		if (fromX == toX) { 
			return; 
		}
		
		int x = 0;
		int x2 = 0;  
		
		for (x = fromX; x < toX; x++) {
			int info = curLevel.map[x][y];
			
			if (info == DEFAULT_MIN) {
				for (x2 = x + 1; x2 <= toX; x2 ++) {
					int info2 = curLevel.map[x2][y];
					
					if (info2 != DEFAULT_MIN) {
						// Destroy
						curLevel.map[x2][y] = curLevel.map[x][y];
						curLevel.map[x][y] = info2;
						break;
					}
				}
			}
			
		}
	}
	
	/// <summary>
	/// Same compaction along row x, gathering tiles toward toY.
	/// </summary>
	void _MoveItemLeftToRight(int fromY, int toY, int x) {
		
		if (fromY == toY) { 
			return; 
		}
		
		int y = 0;
		int y1 = 0;  
		
		for (y = toY; y > fromY; y--) {
			int info = curLevel.map[x][y];
			
			if (info == DEFAULT_MIN) {
				for (y1 = y - 1; y1 >= fromY; y1 --) {
					int info1 = curLevel.map[x][y1];
					
					if (info1 != DEFAULT_MIN) {
						// Destroy
						curLevel.map[x][y1] = curLevel.map[x][y];
						curLevel.map[x][y] = info1;
						break;
					}
				}
			}
			
		}
		
	}
	
	/// <summary>
	/// Along row x, gathering tiles toward fromY.
	/// </summary>
	void _MoveItemRightToLeft(int fromY, int toY, int x) {
		
		if (fromY == toY) { 
			return; 
		}
		
		int y = 0;
		int y2 = 0;  
		
		for (y = fromY; y < toY; y++) {
			int info = curLevel.map[x][y];
			
			if (info == DEFAULT_MIN) {
				for (y2 = y + 1; y2 <= toY; y2 ++) {
					int info2 = curLevel.map[x][y2];
					
					if (info2 != DEFAULT_MIN) {
						// Destroy
						curLevel.map[x][y2] = curLevel.map[x][y];
						curLevel.map[x][y] = info2;
						break;
					}
				}
			}
			
		}
	}
	
	// Search Item 
	private bool _checkLineX(int y1, int y2, int x, bool isNote = false) {
		
		// Tests whether cells y1..y2 of row x are all empty; with isNote the two ends are
		// excluded, so y1 2, y2 5 checks 3 and 4, and adjacent ends check nothing and pass.
		if (y1 == y2 && !isNote) {
			if (curLevel.map[x][y1] > DEFAULT_MIN) {
				return false;
			}	
			return true;
		}
		
		int yMin = System.Math.Min(y1, y2);
		int yMax = System.Math.Max(y1, y2);
		
		if (isNote) {
			yMin ++;
			yMax --;
		}
		
		for (int y = yMin; y <= yMax; y ++) {
			if (curLevel.map[x][y] > DEFAULT_MIN) {
				return false;
			}
		}
		
		return true;
	}
	
	private bool _checkLineY(int x1, int x2, int y, bool isNote = false)
	{
		// Column counterpart of _checkLineX over rows x1..x2 of column y.
		if (x1 == x2 && !isNote) {
			if (curLevel.map[x1][y] > DEFAULT_MIN) {
				return false;
			}
			
			return true;
		}
		
		int xMin = System.Math.Min(x1, x2);
		int xMax = System.Math.Max(x1, x2);
		
		if(isNote) {
			xMin ++;
			xMax --;
		}
			
		for (int x = xMin; x <= xMax; x ++)	{
			if (curLevel.map[x][y] > DEFAULT_MIN) {
				return false;
			}
		}
		
		return true;
	}
	
	
	/// <summary>
	/// Looks for a path inside the bounding box, with pMin the end with smaller y: first the two
	/// L-shapes through a free corner, then Z-shapes turning in an intermediate column, storing any
	/// path found through _ResetPath.
	/// </summary>
	private bool _checkRectX(Vector2 p1, Vector2 p2) {
		
		Vector2 pMin = p1;
		Vector2 pMax = p2;
		
		if (p1.y > p2.y) {
			pMin = p2;
			pMax = p1;
		}
		
		// Corner (pMin.x, pMax.y): row pMin.x from pMin to the corner and column pMax.y from the
		// corner to pMax must be empty, ends excluded.
		if (curLevel.map[(int)pMin.x][(int)pMax.y] == DEFAULT_MIN) {
			
			if (_checkLineX((int)pMin.y, (int)pMax.y, (int)pMin.x, true) && 
				_checkLineY((int)pMin.x, (int)pMax.x, (int)pMax.y, true)){
				
				_ResetPath(3, pMin, new Vector2(pMin.x, pMax.y), pMax, new Vector2(DEFAULT_MIN, DEFAULT_MIN) );
				return true;
			}
			
		}
	    
		if (curLevel.map[(int)pMax.x][(int)pMin.y] == DEFAULT_MIN) {
			
			if (_checkLineX((int)pMin.y, (int)pMax.y, (int)pMax.x, true) && 
				_checkLineY((int)pMin.x, (int)pMax.x, (int)pMin.y, true)){
				
				_ResetPath(3, pMin, new Vector2(pMax.x, pMin.y), pMax, new Vector2(DEFAULT_MIN, DEFAULT_MIN));
				return true;
			}
		}
		
		// Z-shape: row pMin.x from pMin.y+1 to y, column y between the two rows, and row pMax.x
		// from y to pMax.y-1 must all be empty.
		for (int y = (int)pMin.y + 1; y < (int)pMax.y; y ++) {
			if ( _checkLineX((int)pMin.y + 1, y, (int)pMin.x) && 
				_checkLineY((int)pMin.x, (int)pMax.x, y) && 
				_checkLineX((int)pMax.y - 1, y, (int)pMax.x) ) {
				
				_ResetPath(4, pMin, new Vector2(pMin.x, y), new Vector2(pMax.x, y), pMax );
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Same search with pMin the end with smaller x; the Z-shapes turn in an intermediate row.
	/// </summary>
	private bool _checkRectY(Vector2 p1, Vector2 p2) {
		
		Vector2 pMin = p1;
		Vector2 pMax = p2;
		
		if (p1.x > p2.x) {
			pMin = p2;
			pMax = p1;
		}
		
		if (curLevel.map[(int)pMin.x][(int)pMax.y] == DEFAULT_MIN) {
			
			if (_checkLineX((int)pMin.y, (int)pMax.y, (int)pMin.x, true) && 
				_checkLineY((int)pMin.x, (int)pMax.x, (int)pMax.y, true)){
				
				_ResetPath(3, pMin, new Vector2(pMin.x, pMax.y), pMax, new Vector2(DEFAULT_MIN, DEFAULT_MIN) );
				return true;
			}
	    }
	    
		if ( curLevel.map[(int)pMax.x][(int)pMin.y] == DEFAULT_MIN) { 
			
			if (_checkLineX((int)pMin.y, (int)pMax.y, (int)pMax.x, true) && 
				_checkLineY((int)pMin.x, (int)pMax.x, (int)pMin.y, true)){
				
				_ResetPath(3, pMin, new Vector2(pMax.x, pMin.y), pMax, new Vector2(DEFAULT_MIN, DEFAULT_MIN));
				return true;
			}
		}
		
		for (int x = (int)pMin.x + 1; x < (int)pMax.x; x ++) {
			if ( _checkLineY((int)pMin.x + 1, x, (int)pMin.y) && 
				_checkLineX((int)pMin.y, (int)pMax.y, x) && 
				_checkLineY((int)pMax.x - 1, x, (int)pMax.y) ) {
				
				_ResetPath(4, pMin, new Vector2(x, pMin.y), new Vector2(x, pMax.y), pMax );
				return true;
			}
		}
			
		return false;
	}
	
	/* Kiem tra hinh chu nhat voi 2 diem p1, p2 o ben phai */
	private bool _checkMoreRight(Vector2 p1, Vector2 p2) {
		
		// U-shaped path leaving both tiles to the right: for each column beyond the larger y, up
		// to the border column, both turning cells and the three segments must be empty; an
		// occupied turning cell ends the search, since any farther column would pass through it.
		Vector2 p1_B, p2_B;
		int vertical = 1;
		
		int y = (int)p1.y;
		if (p1.y < p2.y) {
			y = (int)p2.y;
		}
		
		for (int Bx = y +  vertical; Bx <  curLevel.col; Bx ++) {
			
			p1_B = new Vector2( p1.x, Bx );
			p2_B = new Vector2( p2.x, Bx );
			
			if (curLevel.map[(int)p1_B.x][(int)p1_B.y] != DEFAULT_MIN || 
				curLevel.map[(int)p2_B.x][(int)p2_B.y] != DEFAULT_MIN) {
				return false;
			}
			
			bool beginY = _checkLineX( (int)p1.y + vertical, (int)p1_B.y, (int)p1_B.x);
			bool midX = _checkLineY( (int)p1_B.x, (int)p2_B.x, (int)p2_B.y);
			bool endY = _checkLineX( (int)p2.y + vertical, (int)p2_B.y, (int)p2_B.x);
			
			if (beginY && midX && endY) {
				_ResetPath(4, p1, p1_B, p2_B, p2);
				return true;
			}
		} 
		
		return false;
	}
	
	private bool _checkMoreLeft(Vector2 p1, Vector2 p2) {
		
		// Same U-shape toward smaller columns, down to border column 0.
		Vector2 p1_B, p2_B;
		int vertical = -1;
		
		int y = (int)p1.y;
		if (p1.y > p2.y) {
			y = (int)p2.y;
		}
		
		for (int Bx = y +  vertical; Bx >  DEFAULT_MIN; Bx --) {
			
			p1_B = new Vector2( p1.x, Bx );
			p2_B = new Vector2( p2.x, Bx );
			
			if (curLevel.map[(int)p1_B.x][(int)p1_B.y] != DEFAULT_MIN || 
				curLevel.map[(int)p2_B.x][(int)p2_B.y] != DEFAULT_MIN) {
				return false;
			}
			
			bool beginY = _checkLineX( (int)p1.y + vertical, (int)p1_B.y, (int)p1_B.x);
			bool midX = _checkLineY( (int)p1_B.x, (int)p2_B.x, (int)p2_B.y);
			bool endY = _checkLineX( (int)p2.y + vertical, (int)p2_B.y, (int)p2_B.x);
			
			if (beginY && midX && endY) {
				_ResetPath(4, p1, p1_B, p2_B, p2);
				return true;
			}
		} 
		
		return false;
	}
	
		
	private bool _checkMoreBottom(Vector2 p1, Vector2 p2) {
		
		// Same U-shape toward smaller rows, down to border row 0.
		Vector2 p1_B, p2_B;
		int vertical = -1;
		
		int x = (int)p1.x;
		if (p1.x > p2.x) {
			x = (int)p2.x;
		}
		
		for (int By = x +  vertical; By >  DEFAULT_MIN; By --) {
			
			p1_B = new Vector2( By, (int)p1.y );
			p2_B = new Vector2( By, (int)p2.y );
			
			if (curLevel.map[(int)p1_B.x][(int)p1_B.y] != DEFAULT_MIN || 
				curLevel.map[(int)p2_B.x][(int)p2_B.y] != DEFAULT_MIN) {
				return false;
			}
			
			bool beginY = _checkLineY( (int)p1.x + vertical, (int)p1_B.x, (int)p1_B.y);
			bool midX = _checkLineX( (int)p1_B.y, (int)p2_B.y, (int)p2_B.x);
			bool endY = _checkLineY( (int)p2.x + vertical, (int)p2_B.x, (int)p2_B.y);
			
			if (beginY && midX && endY) {
				_ResetPath(4, p1, p1_B, p2_B, p2);
				return true;
			}
		} 
		
		return false;
	}
	
	private bool _checkMoreTop(Vector2 p1, Vector2 p2) {
		
		// Same U-shape toward larger rows, up to border row row-1.
		Vector2 p1_B, p2_B;
		int vertical = 1;
		
		int x = (int)p1.x;
		if (p1.x < p2.x) {
			x = (int)p2.x;
		}
		
		for (int By = x +  vertical; By <  curLevel.row; By ++) {
			
			p1_B = new Vector2( By, (int)p1.y );
			p2_B = new Vector2( By, (int)p2.y );
			
			if (curLevel.map[(int)p1_B.x][(int)p1_B.y] != DEFAULT_MIN || 
				curLevel.map[(int)p2_B.x][(int)p2_B.y] != DEFAULT_MIN) {
				return false;
			}
			
			bool beginY = _checkLineY( (int)p1.x + vertical, (int)p1_B.x, (int)p1_B.y);
			bool midX = _checkLineX( (int)p1_B.y, (int)p2_B.y, (int)p2_B.x);
			bool endY = _checkLineY( (int)p2.x + vertical, (int)p2_B.x, (int)p2_B.y);
			
			if (beginY && midX && endY) {
				_ResetPath(4, p1, p1_B, p2_B, p2);
				return true;
			}
		} 
		
		return false;
	}
	
	/// <summary>
	/// Decides whether p1 and p2 join with at most two turns, trying simpler shapes first:
	/// neighbours, straight line, in-box L and Z, then U-shapes outward; a true result leaves that
	/// path in pathResult, while false leaves it as an earlier call set it.
	/// </summary>
	private bool _checkTwoPoint(Vector2 p1, Vector2 p2) {
		
		// A cell never matches itself.
		if (p1.x == p2.x && p1.y == p2.y) { 
			return false;
		}
		
		Vector2 tmpNull = new Vector2(DEFAULT_MIN, DEFAULT_MIN);
		
		// Orthogonal neighbours join directly.
		if ((p1.x == p2.x) && (p1.y == p2.y + 1 || p2.y == p1.y + 1) 
				|| (p1.y == p2.y) && (p1.x == p2.x + 1 || p2.x == p1.x + 1) ) {
			
			_ResetPath(2, p1, p2, tmpNull, tmpNull);
			return true;
		}
		
		// Search theo 1 phương thẳng dọc 
		// Kiem tra co dang nam tren 1 duong thang dung
		if (p1.x == p2.x && _checkLineX((int)p1.y, (int)p2.y, (int)p1.x, true)) {
			_ResetPath(2, p1, p2, tmpNull, tmpNull);
			return true;
		}
		
		if (p1.y == p2.y && _checkLineY((int)p1.x, (int)p2.x, (int)p1.y, true)) {
			_ResetPath(2, p1, p2, tmpNull, tmpNull);
			return true;
		}
		
		if (_checkRectX(p1, p2) ) {
			return true;
		}
		
		if (_checkRectY(p1, p2) ) {
			return true;
		}
		
		//---------------------------------------------
		
		if (_checkMoreLeft(p1, p2)) {
			return true;
		}
		
		if (_checkMoreRight(p1, p2)) {
			return true;
		}
		
		if (_checkMoreTop(p1, p2)) {
			return true;
		}
		
		if (_checkMoreBottom(p1, p2)) {
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Stores the first num points as the path; num outside 2..4 clears it.
	/// </summary>
	private void _ResetPath(int num, Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4) {
		pathResult = new Vector2[num];
		
		switch (num) {
			case 2:
				pathResult[0] = p1;
				pathResult[1] = p2;
				break;
			case 3:
				pathResult[0] = p1;
				pathResult[1] = p2;
				pathResult[2] = p3;
				break;
			case 4: 
				pathResult[0] = p1;
				pathResult[1] = p2;
				pathResult[2] = p3;
				pathResult[3] = p4;
				break;	
			default :
				pathResult = null;
				break;
		}
	}
	
	// Show path option paly
	private void _ShowPath() {
		
		// For each segment, spawns two small markers with the first tile's sprite and a bar
		// between them, using the same origin as _DrawMap, and destroys all three after 0.3 s.
		if (pathResult != null)
		{
			
			int tmpX = (int)(-(CellWidth * ((curLevel.col - 1) / 2.0f)) );
			int tmpY = (int)(-(CellHeight * (curLevel.row / 2.0f)) );
			
			for (int i = 0; i < pathResult.Length - 1; i++) {
				
				Vector3 sp1 = new Vector3 (tmpX + pathResult[i].y * CellWidth, tmpY + pathResult[i].x * CellHeight);
				Vector3 sp2 = new Vector3 (tmpX + pathResult[i+1].y * CellWidth, tmpY + pathResult[i+1].x * CellHeight);
				
				GameObject path_beginPos = Instantiate(pointPrefab, transform.position, Quaternion.identity) as GameObject;
				path_beginPos.transform.parent = listItems.transform;
				path_beginPos.transform.localPosition = sp1;
				
				UISprite sTmp = path_beginPos.GetComponent<UISprite>();
				sTmp.MakePixelPerfect();
				sTmp.width = (int) CellWidth / 3;
				sTmp.height = (int) CellHeight / 3;
				sTmp.CalculateBounds();
				
				if(firstItem) {
					sTmp.spriteName = firstItem.GetComponent<UISprite>().spriteName;
				}
				
				GameObject path_endPos = Instantiate(pointPrefab, transform.position, Quaternion.identity) as GameObject;
				path_endPos.transform.parent = listItems.transform;
				path_endPos.transform.localPosition = sp2;
				
				sTmp = path_endPos.GetComponent<UISprite>();
				sTmp.MakePixelPerfect();
				sTmp.width = (int) CellWidth / 3;
				sTmp.height = (int) CellHeight / 3;
				sTmp.CalculateBounds();
				
				if(firstItem) {
					sTmp.spriteName = firstItem.GetComponent<UISprite>().spriteName;
				}
				
				GameObject path = Instantiate(pathPrefab, transform.position, Quaternion.identity) as GameObject;
				path.transform.parent = listItems.transform;
				
				sTmp = path.GetComponent<UISprite>();
				path.transform.localPosition = (sp1 + sp2) / 2;
				
				sTmp.MakePixelPerfect();
				
				// Equal y means a vertical segment, so the bar is thin and spans the row distance
				// plus 10; e.g. rows 2 to 5 with CellHeight 100 give height 310.
				if (pathResult[i].y == pathResult[i+1].y) {
					sTmp.width = (int) CellWidth / 12;
					sTmp.height = (int) (CellHeight * System.Math.Abs(pathResult[i].x - pathResult[i+1].x)) + 10;
				} else {
					sTmp.width = (int) (CellWidth * System.Math.Abs(pathResult[i].y - pathResult[i+1].y)) + 10;
					sTmp.height = (int) (CellHeight / 10);
				}
				
				sTmp.CalculateBounds();
				
				Destroy(path, .3f);
				Destroy(path_beginPos, .3f);
				Destroy(path_endPos, .3f);
			}
		} else {
			Debug.Log("Path Null"); 
		}
	}
	
	
	// Action Sound
	private void _PlayActionSound(AudioClip clip) {
		// Replaces whatever clip this source was playing.
		soundGame.actionSound.clip = clip;
		soundGame.actionSound.Play();
	}
	
	private void _PlayLevelSound(AudioClip clip) {
		// Level sounds use their own source, so they do not cut off action sounds.
		soundGame.levelSound.clip = clip;
		soundGame.levelSound.Play();
	}

}
