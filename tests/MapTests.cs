/*
 * Drives the strategic map MainMap5 through Host and checks factions, lands, windows and saved
 * PlayerPrefs. Map starts the game and writes the given prefs before loading the map, so the scene
 * starts from them; tests then press buttons, send messages or call FractionSettings methods,
 * seeding Random right before captures and ends of move. The ad tests set Advertisement.ReadyZones
 * and Result to choose between a ready ad and the fallback.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The map ("MainMap5"): lands 1 2 3 below 4 5 6; the player holds 1 (capital) and 4, the neutral 2 and 3,
// the computer 5 and 6 (capital); 2 and 5 border the player.
public class MapTests
{
	// The map entered from the menu with these prefs saved (key, value pairs).
	static void Map(params object[] prefs)
	{
		Host.Start();
		// Prefs come as key, value pairs, so an odd count throws on prefs[i + 1]. The boxed type
		// picks the setter: int goes to SetInt, string to SetString, anything else is unboxed as
		// float, so a double such as 1000.0 throws InvalidCastException. Map("ST_ID1mineral",
		// 1000f, "ST_ID1LevelFraction", 3) calls SetFloat, then SetInt.
		for (int i = 0; i < prefs.Length; i += 2)
		{
			string key = (string)prefs[i];
			if (prefs[i + 1] is int) PlayerPrefs.SetInt(key, (int)prefs[i + 1]);
			else if (prefs[i + 1] is string) PlayerPrefs.SetString(key, (string)prefs[i + 1]);
			else PlayerPrefs.SetFloat(key, (float)prefs[i + 1]);
		}
		Host.Run("load MainMap5");
	}

	static T Get<T>(string name) { return Engine.FindAny(name).GetComponent<T>(); }
	static FractionSettings F(int id) { return Get<FractionSettings>("Fraction_" + id); }
	static LandPartSettings L(int id) { return Get<LandPartSettings>("Land_" + id); }
	static HeroSettings Hero { get { return Get<HeroSettings>("WindowHero"); } }
	static string Text(string name) { return Get<tk2dTextMesh>(name).text; }
	static bool On(string name) { return Engine.FindAny(name).activeInHierarchy; }
	/// <summary>
	/// Reads a public field by name as float; a missing field throws NullReferenceException and a
	/// non-float one InvalidCastException.
	/// </summary>
	static float Field(object o, string name) { return (float)o.GetType().GetField(name).GetValue(o); }

	static void OpenHero()
	{
		Host.Press("ShowHero");
		Host.Wait(0.1f);
	}

	[Fact]
	public void EnteringTheMapLoadsTheFactions()
	{
		// With lands 5 and 6 neutral, faction 2 holds none: land 5 turns grey, and SetFractDialog
		// and Fraction_2_Name go black with the button disabled.
		Map("ST_ID1mineral", 1000f, "ST_ID1LevelFraction", 3, "LP_ID5Fract", 0, "LP_ID6Fract", 0);
		Assert.Equal("1000", Text("TextMineral"));
		Assert.Equal("3", Text("TextLevel"));
		Assert.Equal(100f, F(1).money_plus);
		Assert.Equal(50f, F(1).mineral_plus);
		Assert.Equal(Color.gray, L(5).GetComponent<tk2dSprite>().color);
		Assert.Equal(Color.black, Get<tk2dSprite>("SetFractDialog").color);
		Assert.False(Get<tk2dButton>("SetFractDialog").enabled);
		Assert.Equal(Color.black, Get<tk2dTextMesh>("Fraction_2_Name").color);
	}

	[Fact]
	public void SelectingALandShowsItsInfoAndOffers()
	{
		Map();
		Host.Press("Land_2");
		Assert.True(On("WindowsLandInfo") && On("ButtonAtack") && !On("ButtonClean") && On("Tutorial_2"));
		Assert.Equal("20", Text("Award_Money"));
		// A press on Land_3 while Land_2's window is open keeps Land_2 selected; only after
		// closing does Land_3 show its clean-up offer, Land_2 going back to grey.
		Host.Press("Land_3");
		Assert.Same(L(2), Get<SelectMapPart>("MainCamera").SelectedLandSettings);
		Host.Press("Close_Panel_Info");
		Host.Wait(1);
		Host.Press("Land_3");
		Assert.True(On("ButtonClean") && !On("ButtonAtack") && On("Tutorial_3"));
		Assert.Equal(Color.gray, L(2).GetComponent<tk2dSprite>().color);
	}

	[Fact]
	public void AttackingALandSavesAndLoadsItsScene()
	{
		Map();
		Host.Press("Land_5");
		Host.Press("ButtonAtack");
		Assert.Equal("SCN_Land_5", Application.loadedLevelName);
		Assert.Equal(2, PlayerPrefs.GetInt("PlayerAtackFaction"));
		Assert.Equal(5, PlayerPrefs.GetInt("PlayerAtackLand"));
		Assert.Equal("GoAtack", PlayerPrefs.GetString("PlayerAtackStatus"));
		Assert.Equal(2, PlayerPrefs.GetInt("LP_ID5Fract"));
	}

	/// <summary>
	/// Clearing ReadyZones forces the fallback, which Watched records as 1. Battle 0 loads a
	/// SCN_LevelClear_M level, checked only by prefix, battle 1 SCN_LevelSpace_M1; a skipped or
	/// failed ad keeps the map with Block hidden.
	/// </summary>
	[Theory]
	[InlineData(true, ShowResult.Finished, 0, "SCN_LevelClear_M", 0)]
	[InlineData(false, ShowResult.Finished, 0, "SCN_LevelClear_M", 1)]
	[InlineData(true, ShowResult.Finished, 1, "SCN_LevelSpace_M1", 0)]
	[InlineData(true, ShowResult.Skipped, 0, "MainMap5", 0)]
	[InlineData(true, ShowResult.Failed, 1, "MainMap5", 0)]
	public void CleanUpOrSpaceBattleAfterAnAd(bool ready, ShowResult result, int battle, string level, int fallback)
	{
		Map();
		if (!ready) Advertisement.ReadyZones.Clear();
		Advertisement.Result = result;
		var ad = Object.FindObjectOfType<Advertising>();
		Host.Press("Land_3");
		Host.Send("MainCamera", "ShowAds", battle);
		Assert.StartsWith(level, Application.loadedLevelName);
		if (level == "MainMap5") Assert.False(On("Block"));
		Assert.Equal(fallback, ad.Watched);
	}

	[Fact]
	public void EscapeClosesWindowsThenReturnsToTheMenu()
	{
		Map("SkipTutorial", "Skip");
		Host.Press("Land_2");
		Host.Press("CloseToBank");
		// With the tutorial skipped, the first Escape only closes the windows; the second leaves
		// for Main, saving the money set just before.
		Host.Key(KeyCode.Escape);
		Assert.False(On("WindowsLandInfo") || On("WindowBank"));
		Assert.Equal("MainMap5", Application.loadedLevelName);
		F(1).money = 77;
		Host.Key(KeyCode.Escape);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(77f, PlayerPrefs.GetFloat("ST_ID1money"));
	}

	[Fact]
	public void ContinuingFindsTheMapAsItWasLeft()
	{
		Map("SkipTutorial", "Skip", "ST_ID1remaining_attacks", 3f);
		Host.Press("Land_2");
		// Seed 14 wins land 2 for 2 points; after two Escapes to Main, without quitting,
		// LoadGlobalMap must bring both back.
		Random.InitState(14);
		Host.Press("capture_this_territory");
		Host.Key(KeyCode.Escape);
		Host.Key(KeyCode.Escape);
		Assert.True(Application.loadedLevelName == "Main" && !Engine.Quitted);
		Host.Press("LoadGlobalMap");
		Assert.Equal("MainMap5", Application.loadedLevelName);
		Assert.Equal(1, L(2).Fract.ID);
		Assert.Equal(2, F(1).PointFraction);
		Assert.Equal("2/10", Text("TextPoint"));
	}

	[Fact]
	public void ExitGameQuitsAndMarksTheTutorialSkipped()
	{
		Map();
		Host.Press("ExitGame");
		Assert.True(Engine.Quitted);
		Assert.Equal("Skip", PlayerPrefs.GetString("SkipTutorial"));
	}

	[Fact]
	public void EscapeBeforeTheTutorialIsSkippedMarksItAndReturns()
	{
		Map();
		Host.Press("Land_2");
		// Unlike with the tutorial skipped, one Escape leaves for Main with the land window still
		// open, and marks the tutorial skipped.
		Host.Key(KeyCode.Escape);
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("Skip", PlayerPrefs.GetString("SkipTutorial"));
	}

	/// <summary>
	/// With no action points the capture is refused with WindowActionPoint, army 5 and text 0. Seed
	/// 1 with 3 points wins land 2 (green, 2 points, energy_plus 20, army 9); seed 2 loses (yellow,
	/// 1 point, army 7). Either spends one point, leaving 2.
	/// </summary>
	[Theory]
	[InlineData(0, 14, false, 0, "0/10")]
	[InlineData(3, 1, true, 2, "2/10")]
	[InlineData(3, 2, false, 1, "1/10")]
	public void CaptureWithoutBattle(int points, int seed, bool won, int score, string text)
	{
		Map("ST_ID1remaining_attacks", (float)points);
		Host.Press("Land_2");
		Random.InitState(seed);
		Host.Press("capture_this_territory");
		Assert.Equal(points == 0, On("WindowActionPoint"));
		Assert.Equal(won ? 1 : 0, L(2).Fract.ID);
		Assert.Equal(won ? Color.green : Color.yellow, L(2).GetComponent<tk2dSprite>().color);
		Assert.Equal(score, F(1).PointFraction);
		Assert.Equal(won ? 20f : 0f, F(1).energy_plus);
		Assert.Equal(points == 0 ? 5 : won ? 9 : 7, F(1).Army);
		Assert.Equal(text, Text("TextPoint"));
		Assert.Equal(points == 0 ? "0" : "2", Text("TextActionPoint"));
	}

	[Fact]
	public void EndOfMove()
	{
		// Prefs set a union countdown of 3 and an attack by faction 2 on land 4 with 2 moves, and
		// faction 2's Strong is raised to 10. The seeded end of move restores 3 attacks, pays
		// incomes, hands land 4 to faction 2 in red and moves the attacks to lands 2 and 3.
		Map("ST_ID1_F_ID0_NumberMoveUnion", 3, "LP_ID4AtackEnemy", 1, "LP_ID4FractAtack", 2, "LP_ID4NumberMoves", 2);
		Assert.Equal(Color.green, L(4).GetComponent<tk2dSprite>().color);
		F(2).Strong = 10;
		Random.InitState(1);
		Host.Press("EndMove");
		Assert.Equal(3f, F(1).remaining_attacks);
		Assert.Equal(2, F(1).StatusFractions[0].number_moves_union);
		Assert.Equal(100f, F(1).money);
		Assert.Equal(10f, F(1).food);
		Assert.Equal(150f, F(1).mineral);
		Assert.Same(F(2), L(4).Fract);
		Assert.Equal(Color.red, L(4).GetComponent<tk2dSprite>().color);
		Assert.True(!L(4).AtackEnemy && L(2).AtackEnemy && L(3).AtackEnemy && !L(5).AtackEnemy);
		Assert.Same(F(2), L(3).FractAtack);
		Assert.Equal(4, F(2).PointFraction);
		Assert.Equal(new[] { 2, 1 }, new[] { L(4).NumberMovesDeliveryNow, L(2).NumberMovesDeliveryNow });
	}

	[Fact]
	public void AComputerWithMovesLeftMakesPactsOnBothSides()
	{
		Map("LP_ID2Fract", 2, "LP_ID3Fract", 2, "LP_ID4Fract", 2);
		Random.InitState(2);
		Host.Press("EndMove");
		FractionSettings.StatusFraction mine = F(1).StatusFractions[0], theirs = F(2).StatusFractions[0];
		Assert.True(mine.union && mine.trade && theirs.union && theirs.trade);
		// The computer's own countdown has already run once this move.
		Assert.Equal(new[] { 3, 4, 2, 3 }, new[] { mine.number_moves_union, mine.number_moves_trade, theirs.number_moves_union, theirs.number_moves_trade });
		Assert.Equal(0f, F(2).remaining_attacks);
	}

	[Fact]
	public void DiplomacyOffersAUnion()
	{
		Map("ST_ID1remaining_attacks", 1f);
		Host.Press("SetFractDialog");
		Assert.True(On("WindowTalk") && On("UnionsMove5") && On("UnionsMove10") && !On("TradeMove5"));
		Assert.Same(F(2), Get<GUIControlPanel>("GUIControlPanel").DWTalkFractions.FractTalk);
		Host.Press("UnionsMove5");
		// Trade buttons appear only once a union is offered; after a reload the union and its
		// 5-move countdown remain.
		Assert.True(On("TradeMove5") && On("TradeMove10"));
		Host.Press("TradeMove5");
		Assert.True(F(1).StatusFractions[0].union && F(1).StatusFractions[0].trade && F(2).StatusFractions[0].trade);
		Host.Run("load MainMap5");
		Assert.Equal(5, F(1).StatusFractions[0].number_moves_union);
		Assert.True(F(1).StatusFractions[0].union && F(2).StatusFractions[0].union);
	}

	[Fact]
	public void BankAdsAndTheOneTimeAward()
	{
		Map();
		Host.Press("CloseToBank");
		Host.Press("BuyFreeMoney");
		Host.Press("BuyFreeMinerals");
		Host.Press("SetAwardVoid");
		Host.Press("SetAwardVoid");
		Assert.Equal("1500", Text("TextMoney"));
		Assert.Equal("8000", Text("TextMineral"));
		Assert.Equal("YES", PlayerPrefs.GetString("Voited"));
	}

	[Fact]
	public void RecruitingNeedsArmyAndStocks()
	{
		Map("ST_ID1Army", 1, "ST_ID1money", 100f, "ST_ID1mineral", 200f);
		// Army 1, money 100 and mineral 200 recruit one unit 0, saved as a count of 1; unit 1
		// opens the bank instead, and Army 0 brings the no-army dialog. The count survives a
		// reload.
		Host.Send("Fraction_1", "SetSolder1Info", 0);
		Assert.Equal(1, PlayerPrefs.GetInt("Fraction_1_Unit0"));
		Host.Send("Fraction_1", "SetSolder1Info", 1);
		Assert.True(On("WindowBank"));
		Assert.Equal(0, PlayerPrefs.GetInt("Fraction_1_Unit1"));
		F(1).Army = 0;
		Host.Send("Fraction_1", "SetSolder1Info", 0);
		Assert.True(On("DialogNotArmy"));
		Host.Run("load MainMap5");
		Assert.Equal(1, F(1).ArmyFraction.Unit[0].CountUnits);
	}

	[Fact]
	public void PointsRaiseTheLevel()
	{
		Map("ST_ID1remaining_attacks", 1f, "ST_ID1PointFraction", 9);
		Host.Press("Land_2");
		// Seed 1 wins the capture: 9 + 2 = 11 passes 10, so the level rises to 2 with 20 needed
		// next.
		Random.InitState(1);
		Host.Press("capture_this_territory");
		Assert.Equal("2", Text("TextLevel"));
		Assert.Equal("11/20", Text("TextPoint"));
		Assert.Equal(2, PlayerPrefs.GetInt("ST_ID1LevelFraction"));
	}

	/// <summary>
	/// Type 1 adds 2 points and type 2 adds 1. Reaching the threshold raises the level by one and
	/// doubles the threshold: 8 + 2 = 10 of 10 gives level 2 and 20, 39 + 2 = 41 of 40 gives 80,
	/// while 7 + 1 = 8 stays at level 1.
	/// </summary>
	[Theory]
	[InlineData(0, 10, 1, 2, 1, 10)]
	[InlineData(8, 10, 1, 10, 2, 20)]
	[InlineData(9, 10, 2, 10, 2, 20)]
	[InlineData(7, 10, 2, 8, 1, 10)]
	[InlineData(39, 40, 1, 41, 2, 80)]
	public void PointsAddUpAndLevelsDoubleTheNext(int points, int next, int type, int pointsAfter, int level, int nextAfter)
	{
		Map();
		FractionSettings f = F(1);
		f.PointFraction = points;
		f.NextLevelPointFraction = next;
		f.SetPoints(type);
		Assert.Equal(new[] { pointsAfter, level, nextAfter }, new[] { f.PointFraction, f.LevelFraction, f.NextLevelPointFraction });
	}

	[Fact]
	public void TheHeroScreenShowsStatsStepsAndCosts()
	{
		Map("HP_Hero_level", 2);
		OpenHero();
		Assert.Equal(new[] { "1500", "+15", "180", "30", "303", "4.6", "3", "490" },
			new[] { "THP", "TPHP", "TCHP", "TAtackRange", "TDamage", "TTimeRech", "TSpeed", "TCTimeRech" }.Select(Text));
		Assert.True(On("BuyHPFree") && !On("BuyRangeFree"));
	}

	[Theory]
	[InlineData(1, false)]
	[InlineData(4, true)]
	[InlineData(9, false)]
	[InlineData(10, true)]
	[InlineData(12, false)]
	public void FreeUpgradesAreOfferedAtEvenLevelsUpToTen(int level, bool offered)
	{
		Map("Speed_Hero_level", level);
		OpenHero();
		Assert.Equal(offered, On("BuySpeedFree"));
	}

	[Fact]
	public void BuyingEachUpgrade()
	{
		Map("ST_ID1money", 100000f);
		OpenHero();
		HeroSettings h = Hero;
		// Summed before any press, at level-1 prices; the five purchases must cost exactly that.
		float cost = h.CHP + h.CAtackRange + h.CDamage + h.CTimeRech + h.CSpeed;
		foreach (string b in new[] { "BuyHP", "BuyAtackRange", "BuyDamage", "BuyTimeRech", "BuySpeed" }) Host.Press(b);
		Assert.Equal(100000f - cost, F(1).money);
		Assert.Equal(new[] { 2, 2, 2, 2, 2 }, new[] { h.LHP, h.LAtackRange, h.LDamage, h.LTimeRech, h.LSpeed });
		Assert.Equal(1515f, h.HP);
		Assert.Equal(4.3424, h.TimeRech, 4);
		Assert.Equal(2, PlayerPrefs.GetInt("Speed_Hero_level"));
		Assert.False(On("WindowBuyQuest"));
	}

	[Theory]
	[InlineData(180f, 0f, 2)]
	[InlineData(179f, 179f, 1)]
	public void APurseMustHoldTheWholeCost(float money, float left, int level)
	{
		// 180 is the level-1 HP price: 180 buys the level and leaves 0, while 179 buys nothing and
		// opens WindowBuyQuest.
		Map("ST_ID1money", money);
		OpenHero();
		Host.Press("BuyHP");
		Assert.Equal(left, F(1).money);
		Assert.Equal(level, Hero.LHP);
		Assert.Equal(level == 1, On("WindowBuyQuest"));
	}

	/// <summary>
	/// Clearing ReadyZones forces the fallback, which grants the upgrade even with a skipped
	/// result; with a ready zone only a finished ad raises HP to 1515 and the level to 3. Award
	/// ends as "null" in every row.
	/// </summary>
	[Theory]
	[InlineData(true, ShowResult.Finished, 1515f, 3)]
	[InlineData(false, ShowResult.Skipped, 1515f, 3)]
	[InlineData(true, ShowResult.Skipped, 1500f, 2)]
	[InlineData(true, ShowResult.Failed, 1500f, 2)]
	public void AFreeUpgradeAfterAnAd(bool ready, ShowResult result, float hp, int level)
	{
		Map("HP_Hero_level", 2);
		if (!ready) Advertisement.ReadyZones.Clear();
		Advertisement.Result = result;
		OpenHero();
		Host.Press("BuyHPFree");
		Assert.Equal(hp, Hero.HP);
		Assert.Equal(level, PlayerPrefs.GetInt("HP_Hero_level"));
		Assert.Equal("null", Hero.Award);
	}

	/// <summary>
	/// The fallback, forced by clearing ReadyZones, pays 500 money or 3000 minerals whatever the
	/// result; a ready zone with a skipped or failed ad pays nothing.
	/// </summary>
	[Theory]
	[InlineData("BuyFreeMoney", true, ShowResult.Skipped, 500f, 0f)]
	[InlineData("BuyFreeMinerals", true, ShowResult.Failed, 0f, 3000f)]
	[InlineData("BuyFreeMoney", false, ShowResult.Skipped, 0f, 0f)]
	[InlineData("BuyFreeMinerals", false, ShowResult.Failed, 0f, 0f)]
	public void ABankAdPaysOnlyWhenWatched(string button, bool fallback, ShowResult result, float money, float mineral)
	{
		Map();
		if (fallback) Advertisement.ReadyZones.Clear();
		Advertisement.Result = result;
		Host.Press("CloseToBank");
		Host.Press(button);
		Assert.Equal(new[] { money, mineral }, new[] { F(1).money, F(1).mineral });
	}

	/// <summary>
	/// The rows fit 50 × mine / theirs when the player's level is lower and 100 less 50 × theirs /
	/// mine when higher: 1 against 4 gives 12.5, 4 against 2 gives 75. precent_union must give the
	/// player the same chance.
	/// </summary>
	[Theory]
	[InlineData(2, 4, 25f)]
	[InlineData(4, 2, 75f)]
	[InlineData(3, 3, 50f)]
	[InlineData(1, 4, 12.5f)]
	public void WinChancesFollowTheLevels(int mine, int theirs, float chance)
	{
		Map();
		F(1).LevelFraction = mine;
		F(2).LevelFraction = theirs;
		F(1).precent_atack(L(5));
		Assert.Equal(new[] { chance, 100 - chance }, new[] { F(1).precentWinMy, F(1).precentWinVrag });
		F(1).precent_union(F(2));
		Assert.Equal(chance, F(1).precentWinMy);
	}

	/// <summary>
	/// Each UnionsTradeCalc counts both pacts down. The rows show trade ending as it reaches 0, a
	/// union at 0 lasting one more call, and an ended union zeroing and ending trade too: 2 and 5
	/// after three calls leave both at 0 and off. A count of -1 never moves and keeps both on.
	/// </summary>
	[Theory]
	[InlineData(2, 2, 2, 0, 0, true, false)]
	[InlineData(2, 5, 3, 0, 0, false, false)]
	[InlineData(3, 1, 1, 2, 0, true, false)]
	[InlineData(-1, -1, 4, -1, -1, true, true)]
	public void PactsCountDown(int union, int trade, int moves, int unionAfter, int tradeAfter, bool unionOn, bool tradeOn)
	{
		Map();
		FractionSettings.StatusFraction s = F(1).StatusFractions[0];
		s.union = s.trade = true;
		s.number_moves_union = union;
		s.number_moves_trade = trade;
		for (int i = 0; i < moves; i++) Host.Send("Fraction_1", "UnionsTradeCalc");
		Assert.Equal(new object[] { unionAfter, tradeAfter, unionOn, tradeOn }, new object[] { s.number_moves_union, s.number_moves_trade, s.union, s.trade });
	}

	/// <summary>
	/// The pref fills the land's stock; after load the rows with 200, 300 and 400 keep nine tenths
	/// and pass a tenth into income, money on top of a base 100 (300 gives 130), while 15 empties
	/// with no income. EndMove then credits the income to the field named without _plus,
	/// energy_plus to energy.
	/// </summary>
	[Theory]
	[InlineData(2, "Now_energy", 200f, 180f, "energy_plus", 20f)]
	[InlineData(2, "Now_energy", 15f, 0f, "energy_plus", 0f)]
	[InlineData(3, "Now_Money", 300f, 270f, "money_plus", 130f)]
	[InlineData(3, "Now_Money", 0f, 0f, "money_plus", 100f)]
	[InlineData(5, "Now_technology", 400f, 360f, "technology_plus", 40f)]
	public void IncomeComesFromStocksAndEmptiesThem(int land, string stock, float value, float left, string income, float plus)
	{
		Map("LP_ID" + land + "Fract", 1, "LP_ID" + land + stock, value);
		Assert.Equal(left, Field(L(land), stock));
		Assert.Equal(plus, Field(F(1), income));
		Host.Press("EndMove");
		Assert.Equal(plus, Field(F(1), income.Replace("_plus", "")));
	}

	[Theory]
	[InlineData("MainMap5", "SkipTutorial")]
	[InlineData("SCN_LevelClear_M1", "SkipTutorialBattle")]
	public void ATutorialEndsSkippedAndStaysHidden(string level, string key)
	{
		Map();
		Host.Run("load " + level);
		var tutorial = Object.FindObjectOfType<TutorialManager>();
		// One call per step after the first reaches the last step without writing the key; one
		// more writes Skip and hides every step. The steps stay hidden after a reload, and the
		// other tutorial's key stays empty.
		for (int i = 1; i < tutorial.Steps.Length; i++) tutorial.SetTutorial();
		Assert.True(tutorial.Steps.Last().activeSelf);
		Assert.Equal("", PlayerPrefs.GetString(key));
		tutorial.SetTutorial();
		Assert.Equal("Skip", PlayerPrefs.GetString(key));
		Assert.DoesNotContain(tutorial.Steps, s => s.activeSelf);
		Host.Run("load " + level);
		Assert.DoesNotContain(Object.FindObjectOfType<TutorialManager>().Steps, s => s.activeSelf);
		Assert.Equal("", PlayerPrefs.GetString(key == "SkipTutorial" ? "SkipTutorialBattle" : "SkipTutorial"));
	}
}
