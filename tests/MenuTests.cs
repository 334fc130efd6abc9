/*
 * Tests for a game menu, each starting a fresh scene through Host, then pressing buttons, sending
 * messages, pressing keys or waiting, and checking the loaded level, PlayerPrefs, console output
 * and leaderboard scores. Output captures what an action writes to the console so store links and
 * leaderboard text can be checked.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests
{
	internal static string Output(Action action)
	{
		TextWriter was = Console.Out;
		var output = new StringWriter();
		Console.SetOut(output);
		// Restoring in finally puts back the previous writer even when the action throws, so later
		// tests don't write into a discarded buffer.
		try { action(); } finally { Console.SetOut(was); }
		return output.ToString();
	}

	[Fact]
	public void NewGameKeepsTheBonusAndStartsTheMap()
	{
		Host.Start();
		PlayerPrefs.SetInt("AddPlayerGold", 50);
		// An unrelated key that NewGame is expected to reset to 0, while the 50 bonus set above
		// still shows in a money value of 150.
		PlayerPrefs.SetInt("SomethingOld", 1);
		Host.Press("NewGame");
		Assert.Equal("MainMap5", Application.loadedLevelName);
		Assert.Equal(150f, PlayerPrefs.GetFloat("ST_ID1money"));
		Assert.Equal(1000f, PlayerPrefs.GetFloat("ST_ID1mineral"));
		Assert.Equal(3000f, PlayerPrefs.GetFloat("ST_ID1technology"));
		Assert.Equal(0, PlayerPrefs.GetInt("SomethingOld"));
	}

	/// <summary>
	/// Ads ready and finished lead to a cleared level; ads not ready fall back to Advertising once
	/// and open the battle level, here M1 for battle 1; skipped or failed stay in Main.
	/// </summary>
	[Theory]
	[InlineData(true, ShowResult.Finished, 0, "SCN_LevelClear_M", 0)]
	[InlineData(false, ShowResult.Finished, 1, "SCN_LevelSpace_M1", 1)]
	[InlineData(true, ShowResult.Skipped, 0, "Main", 0)]
	[InlineData(true, ShowResult.Failed, 1, "Main", 0)]
	public void AnAdComesBeforeABonusBattle(bool unityAdsReady, ShowResult result, int battle, string level, int fallbackVideos)
	{
		Host.Start();
		// Emptying the ready zones makes Unity Ads report not ready.
		if (!unityAdsReady) Advertisement.ReadyZones.Clear();
		Advertisement.Result = result;
		// Taken before the message so its Watched count can be read afterwards.
		var fallback = UnityEngine.Object.FindObjectOfType<Advertising>();
		Host.Send("MainMenu", "ShowAds", battle);
		Assert.StartsWith(level, Application.loadedLevelName);
		// Staying in Main must also remove the Block object.
		if (level == "Main") Assert.Null(GameObject.Find("Block"));
		Assert.Equal(fallbackVideos, fallback.Watched);
	}

	[Fact]
	public void OtherGamesOpenTheirStorePages()
	{
		Host.Start();
		string output = Output(() => { foreach (string game in new[] { "MadRacerGame", "SRGame", "SCGame", "SCIGame" }) Host.Press(game); });
		// Counting distinct store lines proves each of the four buttons opens its own page.
		Assert.Equal(4, output.Split('\n').Where(l => l.StartsWith("OpenURL https://play.google.com/store/apps/details?id=")).Distinct().Count());
	}

	[Fact]
	public void ClearGameDeletesTheSave()
	{
		Host.Start();
		PlayerPrefs.SetFloat("ST_ID1money", 900);
		Host.Press("ClearGame");
		Assert.Empty(Engine.Prefs);
	}

	[Fact]
	public void EscapeQuitsAndMarksBothTutorialsSkipped()
	{
		Host.Start();
		Host.Key(KeyCode.Escape);
		Assert.True(Engine.Quitted);
		Assert.Equal("Skip", PlayerPrefs.GetString("SkipTutorial"));
		Assert.Equal("Skip", PlayerPrefs.GetString("SkipTutorialBattle"));
	}

	[Fact]
	public void TheDeviceIdIsShown()
	{
		Host.Start();
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, GameObject.Find("ID_Device").GetComponent<tk2dTextMesh>().text);
		// Guards against the label check passing on two empty strings.
		Assert.NotEmpty(SystemInfo.deviceUniqueIdentifier);
	}

	[Theory]
	[InlineData("ru-RU", "Новая игра")]
	[InlineData("de-DE", "New game")]
	public void TheLabelTakesTheSystemLanguage(string culture, string text)
	{
		CultureInfo was = CultureInfo.CurrentUICulture;
		CultureInfo.CurrentUICulture = new CultureInfo(culture);
		try { Host.Start(); }
		finally { CultureInfo.CurrentUICulture = was; }
		// The culture is already restored here, so the label text must have been set during Start.
		Assert.Equal(text, GameObject.Find("Label").GetComponent<tk2dTextMesh>().text);
	}

	[Fact]
	public void SigningInAFrameLaterPostsTheScores()
	{
		Host.Start();
		PlayerPrefs.SetInt("WinnerCount", 3);
		// WinnerCount is set after Start, so the wait gives the delayed sign-in time to read and
		// post it.
		Host.Wait(0.1f);
		Assert.Equal(3, PlayGamesPlatform.Instance.Scores["YOUR_LEADERBOARD_ID_WINNER"]);
	}

	[Fact]
	public void LeaderboardsGetTheFourScores()
	{
		Host.Start();
		PlayerPrefs.SetInt("ST_ID1PointFraction", 12);
		PlayerPrefs.SetInt("WinnerCount", 3);
		PlayerPrefs.SetInt("Structuring_0_ResearchCount", 2);
		PlayerPrefs.SetInt("Structuring_3_ResearchCount", 7);
		PlayerPrefs.SetInt("HP_Hero_level", 4);
		PlayerPrefs.SetInt("Speed_Hero_level", 1);
		Host.Send("GooglePlay", "PostLeaderBoard");
		Host.Send("GooglePlay", "WinnerCountInc");
		string board = Output(() => Host.Send("GooglePlay", "ShowLeaderBoard"));
		Assert.True(Social.localUser.authenticated);
		var scores = PlayGamesPlatform.Instance.Scores;
		Assert.Equal(12, scores["YOUR_LEADERBOARD_ID_STRATEG"]);
		Assert.Equal(3, scores["YOUR_LEADERBOARD_ID_WINNER"]);
		Assert.Equal(2, scores["YOUR_LEADERBOARD_ID_ARMY"]);
		// 5 is the two hero levels summed, 4 + 1; ARMY takes only Structuring_0's 2.
		Assert.Equal(5, scores["YOUR_LEADERBOARD_ID_POWERHERO"]);
		// The increment ran after the post, so the stored count is 4 while the board still shows
		// the posted 3.
		Assert.Equal(4, PlayerPrefs.GetInt("WinnerCount"));
		Assert.Contains("Leaderboard YOUR_LEADERBOARD_ID_WINNER: 3", board);
	}
}
