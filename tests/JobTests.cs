using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// One test for each job in JOBS.md, in its order.
/// </summary>
public class JobTests : Play {
	const string PAIRS = ". . . . / . . . . / 2 3 3 2 / 0 1 1 0";

	[Fact]
	public void StartUpLoadingFillsTheBarThenOpensTheMenu() {
		Host.Start(prefs);
		Assert.Contains("Ad: banner banner-ad-unit loaded", log.ToString());
		Engine.Wait(1.45f);
		Shows("Progress: 0.50");
		Engine.Wait(1.5f);
		Assert.Equal(0, Application.loadedLevel);
		Engine.Wait(0.2f);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void MenuOpensWithoutContinueAndWithSoundOnFirstLaunch() {
		Menu();
		Assert.False(Host.Click("BtnClickContinue"));
		Assert.Equal(1, PlayerPrefs.GetInt("LockSound"));
		Assert.DoesNotContain("[SoundLock]", Host.Screen());
		Assert.Contains("Ad: banner shown", log.ToString());
		Assert.Contains("StartApp: ad loaded", log.ToString());
	}

	[Fact]
	public void NewEasyGameKeepsTheBestAndClearsTheLatest() {
		PlayerPrefs.SetInt("PassLevel", 2);
		PlayerPrefs.SetInt("Score", 30);
		PlayerPrefs.SetInt("BestScore", 50);
		Menu();
		Assert.True(Host.Click("0"));
		Assert.Equal(2, Application.loadedLevel);
		Assert.Equal(0, PlayerPrefs.GetInt("Mode"));
		Assert.False(PlayerPrefs.HasKey("PassLevel") || PlayerPrefs.HasKey("Score"));
		Assert.Equal(50, PlayerPrefs.GetInt("BestScore"));
		Engine.Wait(3.6f);
		Shows("Level: 1", "Mode: Easy");
	}

	[Fact]
	public void ContinueResumesTheSavedLevelBoardAndTime() {
		PlayerPrefs.SetInt("Score", 40);
		PlayerPrefs.SetInt("Search", 3);
		PlayerPrefs.SetInt("Swap", 2);
		PlayerPrefs.SetFloat("CurTimeLevel", 60f);
		Continue(1, PAIRS);
		Shows("Level: 2", "Hints: 3", "Shuffles: 2", "Score: 40", "Time: 0.50");
		Assert.Equal(PAIRS, Board());
	}

	[Fact]
	public void HelpOpensAndCloses() {
		Menu();
		Assert.True(Host.Click("BtnClickHelp"));
		Assert.Contains("Help: ", Host.Screen());
		Assert.False(Host.Click("BtnClickHelp"));
		Assert.True(Host.Click("BtnCloseHelp"));
		Assert.True(Host.Click("BtnClickHelp"));
	}

	[Fact]
	public void HighScoresShowZerosOnAFreshInstall() {
		Menu();
		Assert.True(Host.Click("BtnClickHighScore"));
		Shows("LatestLevel: Level:0", "LatestScore: Score:0", "BestLevel: Level:0", "BestScore: Score:0");
		Assert.True(Host.Click("BtnCloseHelp"));
		Assert.True(Host.Click("BtnClickHighScore"));
	}

	[Fact]
	public void SoundTurnsOffInTheMenuAndInTheGame() {
		Menu();
		AudioSource music = Engine.roots.SelectMany(t => t.GetComponentsInChildren<AudioSource>()).Single();
		Assert.True(Host.Click("BtnClickSound"));
		Assert.Equal(0, PlayerPrefs.GetInt("LockSound"));
		Assert.Equal(0f, music.volume);
		Shows("[SoundLock]");
		Assert.True(Host.Click("1"));
		Engine.Wait(3.6f);
		Assert.Contains("Sound levelLoaded at volume 0", log.ToString());
	}

	[Fact]
	public void ExitAndEscapeQuit() {
		Menu();
		Assert.True(Host.Click("BtnClickExit"));
		Assert.True(Engine.quit);
		Menu();
		Host.Key(KeyCode.Escape);
		Assert.True(Engine.quit);
		Assert.Contains("StartApp: no ad to show on Back", log.ToString());
	}

	[Fact]
	public void LevelLoadingShowsTheInterstitialThenBuildsTheLevel() {
		Menu();
		Host.Click("1");
		Engine.Wait(1.45f);
		Shows("Progress: 0.50");
		Assert.Equal("", Board());
		Engine.Wait(2.1f);
		Assert.DoesNotContain("Progress", Host.Screen());
		Assert.Equal(2, Board().Split('/').Length);
	}

	[Fact]
	public void LevelStartsWithAShuffledBoardOfPairsAndAFullTime() {
		Menu();
		Host.Click("1");
		Engine.Wait(3.6f);
		Shows("Level: 1", "Hints: 5", "Shuffles: 5", "Score: 0", "Mode: Hard", "Time: 1.00");
		string[] tiles = Board().Split(' ', '/').Where(t => t != "").ToArray();
		Assert.Equal(8, tiles.Length);
		Assert.All(tiles.GroupBy(t => t), g => Assert.True(g.Count() % 2 == 0 && int.Parse(g.Key) <= 2));
		Engine.Wait(6f);
		Shows("Time: 0.90");
	}

	[Fact]
	public void MatchScoresAndRemovesThePairAndAWrongPairDoesNot() {
		Continue(0, "0 2 2 1 / 0 1 3 3");
		Match(1, 1, 2, 1);
		Shows("Score: 10", "ScoreEffect: +10", "NameItem: Cat", "[Path(Clone)]");
		Assert.Contains("Sound correct", log.ToString());
		Match(2, 2, 1, 2);
		Assert.Contains("Sound wrong", log.ToString());
		Engine.Wait(0.5f);
		Assert.Equal(". 2 2 1 / . 1 3 3", Board());
	}

	[Fact]
	public void SlideMovesTheMatchedColumnsUp() {
		Continue(1, PAIRS, LevelDetailScript.DirectionMove.BotToTop);
		Match(1, 2, 1, 3);
		Assert.Equal(". 3 3 . / . . . . / 2 . . 2 / 0 . . 0", Board());
	}

	[Fact]
	public void CompletedLevelSavesAndNextLoadsTheNextLevel() {
		Continue(1, ". . . . / . . . . / . . . . / . 0 0 .");
		Match(1, 2, 1, 3);
		Host.Click("BtnClickPause");
		Engine.Wait(3f);
		Host.Click("BtnClickContinuePause");
		Engine.Wait(3f);
		Shows("Title: Completed Level 2", "Score: Score: 10", "Description: Next level: 3 | Row: 4 | Collumn: 6 | Unlock Items: 5 | ");
		Assert.Equal(new[] { 2, 6, 6, 2, 10 }, new[] { "PassLevel", "Search", "Swap", "BestPassLevel", "BestScore" }.Select(PlayerPrefs.GetInt));
		Assert.True(Host.Click("BtnClickNextLevel"));
		Engine.Wait(3.6f);
		Shows("Level: 3", "Hints: 6", "Shuffles: 6");
		Assert.Equal(4, Board().Split('/').Length);
	}

	[Fact]
	public void TimeOutFailsTheLevelAndReplayLoadsItAgain() {
		PlayerPrefs.SetFloat("CurTimeLevel", 1f);
		Continue(1, PAIRS);
		Engine.Wait(1f);
		Shows("Title: Failed Level 2", "Score: Score: 0", "Description: Current level: 2 | Row: 4 | Collumn: 4 | Unlock Items: 3 | ");
		Assert.True(Host.Click("BtnClickReplay"));
		Engine.Wait(3.6f);
		Shows("Level: 2", "Time: 1.00");
	}

	[Fact]
	public void PauseSavesTheBoardAndEscapeGoesHome() {
		Continue(1, PAIRS);
		Assert.True(Host.Click("BtnClickPause"));
		Shows("Level: Level: 2", "Score: Score: 0");
		Assert.Equal("0 1 1 0 2 3 3 2 -1 -1 -1 -1 -1 -1 -1 -1 ", PlayerPrefs.GetString("DataMap"));
		Assert.True(PlayerPrefs.HasKey("CurTimeLevel"));
		Assert.True(Host.Click("BtnClickContinuePause"));
		Assert.EndsWith("Ad: banner hidden\n", log.ToString());
		Host.Key(KeyCode.Escape);
		Shows("Level: Level: 2");
		Host.Key(KeyCode.Escape);
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void HintBlinksAJoinablePair() {
		Continue(1, PAIRS);
		Assert.True(Host.Click("ButtonClickSearch"));
		Shows("Hints: 4");
		Assert.Equal(2, Board().Count(c => c == '!'));
	}

	[Fact]
	public void ShuffleRedrawsTheBoardAndChecksAgain() {
		Continue(1, PAIRS);
		Assert.True(Host.Click("ButtonClickSwap"));
		Shows("Shuffles: 4");
		Assert.Contains("Sound swap", log.ToString());
		Assert.Equal(PAIRS.Split(' ').OrderBy(t => t), Board().Split(' ').OrderBy(t => t));
		Engine.Wait(3f);
		Assert.Contains("Recheck swap again!", log.ToString());
		Shows("Shuffles: 4");
	}

	[Fact]
	public void AdsShowAndHideTheBannerAndShowTheInterstitial() {
		Menu();
		Host.Click("1");
		Engine.Wait(3.6f);
		string[] ads = log.ToString().Split('\n').Where(l => l.StartsWith("Ad: ")).Distinct().ToArray();
		Assert.Equal(new[] { "Ad: banner banner-ad-unit created at Bottom", "Ad: banner banner-ad-unit loaded", "Ad: banner shown",
			"Ad: interstitial interstitial-ad-unit loaded", "Ad: banner hidden", "Ad: interstitial shown" }, ads);
	}
}
