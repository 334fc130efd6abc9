// "MainMap5" as the editor's scene would hold it: six lands in a 3x2 grid (x, y 0..300 x 0..200),
// the GUI on layer 10 at z=-1 above them (y from 300), every button at its own spot.
using System.Linq;
using UnityEngine;
using static Scenes;

public static class MapScene
{
	/// <summary>
	/// Counts the GUI spots handed out; P puts 30 spots a row, 15 apart, from y 300 up, so n 1
	/// gives (15, 300, -1) and n 30 starts a second row at (0, 315, -1).
	/// </summary>
	static int n;

	// The next free spot of the GUI.
	static Vector3 P() { n++; return new Vector3(15 * (n % 30), 300 + 15 * (n / 30), -1); }

	/// <summary>
	/// A button at the next spot that sends its own name to target.
	/// </summary>
	static GameObject B(string message, GameObject parent, GameObject target) { return Button(message, parent, P(), target).gameObject; }

	static GameObject Window(string name, GameObject parent)
	{
		GameObject o = Obj(name, parent, P());
		// Every window starts hidden at its own spot.
		o.SetActive(false);
		return o;
	}

	// Text objects named after the fields of o that take them.
	static void Texts(object o, GameObject parent, params string[] fields)
	{
		// GetField finds public fields only; a name with no such field gives null, and SetValue
		// then throws. Each text object gets the field's name and empty text.
		foreach (string f in fields) o.GetType().GetField(f).SetValue(o, Text(f, parent, P()));
	}

	static FractionSettings Fraction(int id, Color color, SelectMapPart map)
	{
		// LandPartSettings looks a faction up by the name "Fraction_" + id, so each land finds its
		// owner through this name.
		var f = Obj("Fraction_" + id, null, Vector3.zero).AddComponent<FractionSettings>();
		f.ID = id;
		f.fraction_color = color;
		f.Fraction_Name = "Fraction " + id;
		f.NextLevelPointFraction = 10;
		f.GlobalMapParts = map;
		return f;
	}

	public static void Build()
	{
		// Reset to 0 so every build puts each object on the same spot.
		n = 0;
		GameObject cam = Cam("MainCamera", new Vector3(0, 0, -10), new Vector3(0, 0, 1)).gameObject;
		var map = cam.AddComponent<SelectMapPart>();
		cam.AddComponent<GlobalMapControl>();
		map.Select_Land_Color = Color.yellow;

		GameObject gui = Obj("GUIControlPanel", null, P());
		var control = gui.AddComponent<GUIControl>();
		var panel = gui.AddComponent<GUIControlPanel>();
		control.WindowHero = Window("WindowHero", gui);
		control.WindowStudy = Window("WindowStudy", gui);
		control.WindowBank = Window("WindowBank", gui);
		control.WindowActionPoint = Window("WindowActionPoint", gui);
		control.WindowsBuy.WindowBuyQuest = Window("WindowBuyQuest", gui);
		GameObject info = control.DWLandInfo.WindowsLandInfo = Window("WindowsLandInfo", gui);
		control.DWLandInfo.Panel_Land_Texture = Obj("Panel_Land_Texture", info, P()).AddComponent<tk2dSprite>();
		control.DWLandInfo.Panel_Land_Icon_Mineral = Obj("Panel_Land_Icon_Mineral", info, P()).AddComponent<tk2dSprite>();
		Texts(control.DWLandInfo, info, "Money_InfoNalog", "Money_Now", "Award_mineral", "Award_technology", "Award_Money", "LevelDifficulty");
		panel.DialogCapture_Info = Window("DialogCapture_Info", gui);
		panel.DialogUpdate_Info = Window("DialogUpdate_Info", gui);
		panel.DialogNotArmy = Window("DialogNotArmy", gui);
		GameObject talk = panel.DWTalkFractions.WindowTalk = Window("WindowTalk", gui);

		// f0 is the neutral side, f1 the player's and f2 the computer's. EndMove walks Fractions
		// in this order: player first, neutral last.
		FractionSettings f0 = Fraction(0, Color.gray, map), f1 = Fraction(1, Color.green, map), f2 = Fraction(2, Color.red, map);
		f0.Strong = 0;
		f1.PlayerControl = true;
		map.PlayerFractions = f1;
		panel.Fractions = new[] { f1, f2, f0 };
		f1.StatusFractions = new[] { new FractionSettings.StatusFraction { fract = f2 } };
		f2.StatusFractions = new[] { new FractionSettings.StatusFraction { fract = f1 } };
		Texts(f1, gui, "TextActionPoint", "TextMoney", "TextMineral", "TextTechnology", "TextLevel", "TextName", "TextPoint");
		// One Armys serves as both fields; its counts load under the object name, as
		// "Fraction_1_Unit0" and "Fraction_1_Unit1".
		var army = f1.ArmyFraction = f1.ArmyFraction_temp = f1.gameObject.AddComponent<Armys>();
		army.Unit = new[] {
			new Armys.Units { maintenances = new Armys.Maintenances { Money = 100, Minerals = 200, Army = 1 } },
			new Armys.Units { maintenances = new Armys.Maintenances { Technology = 100000, Army = 2 } } };
		f2.FractPictures = B("SetFractDialog", gui, f2.gameObject);
		Text("Fraction_2_Name", f2.FractPictures, P(), f2.Fraction_Name);

		foreach (string m in new[] { "UnionsMove5", "UnionsMove10", "TradeMove5", "TradeMove10" })
			typeof(GUIControlPanel.TalkFractions).GetField(m).SetValue(panel.DWTalkFractions, B(m, talk, f1.gameObject));
		// EndMove, ShowHero and CloseToBank go to gui, where GUIControlPanel has methods of those
		// names.
		B("EndMove", gui, gui);
		B("ShowHero", gui, gui);
		B("CloseToBank", gui, gui);
		B("ExitGame", gui, cam);
		B("Close_Panel_Info", info, gui);
		B("capture_this_territory", info, f1.gameObject);
		(map.ButtonAtack = B("LoadScene", info, cam)).name = "ButtonAtack";
		// A UI button whose event sends ShowAds with 0, the clean-up (the host's `send MainCamera ShowAds 0`).
		map.ButtonClean = Obj("ButtonClean", info, P());
		// Both land-info buttons start hidden.
		map.ButtonAtack.SetActive(false);
		map.ButtonClean.SetActive(false);
		foreach (string m in new[] { "BuyFreeMoney", "BuyFreeMinerals", "SetAwardVoid" }) B(m, control.WindowBank, f1.gameObject);

		GameObject tutorial = Obj("TutorialManager", null, Vector3.zero);
		// The map and the player's faction share one TutorialManager, whose steps are three hidden
		// windows, Tutorial_1 to Tutorial_3.
		map.TU = f1.TU = tutorial.AddComponent<TutorialManager>();
		map.TU.Steps = new[] { 1, 2, 3 }.Select(i => Window("Tutorial_" + i, tutorial)).ToArray();

		GameObject hero = control.WindowHero;
		// HeroSettings sits on the hero window itself, and its buttons send to that window.
		var settings = hero.AddComponent<HeroSettings>();
		Texts(settings, hero, "THP", "TAtackRange", "TDamage", "TTimeRech", "TSpeed", "TPHP", "TPAtackRange", "TPDamage",
			"TPTimeRech", "TPSpeed", "TCHP", "TCAtackRange", "TCDamage", "TCTimeRech", "TCSpeed");
		settings.BHP_FREE = B("BuyHPFree", hero, hero);
		settings.BRange_FREE = B("BuyRangeFree", hero, hero);
		settings.BDamage_FREE = B("BuyDamageFree", hero, hero);
		settings.BTime_FREE = B("BuyTimeFree", hero, hero);
		settings.BSpeed_FREE = B("BuySpeedFree", hero, hero);
		foreach (string m in new[] { "BuyHP", "BuyAtackRange", "BuyDamage", "BuyTimeRech", "BuySpeed" }) B(m, hero, hero);

		Obj("Advertising", null, Vector3.zero).AddComponent<Advertising>();
		(map.Block = Obj("Block", null, Vector3.zero)).SetActive(false);

		// Lands 1 2 3 below 4 5 6: the player holds 1 (capital) and 4, the neutral 2 (beside the player) and 3 (not),
		// the computer 5 (beside the player) and 6 (capital).
		GameObject money = Prefab("Icon_Money"), resource = Prefab("Icon_Resource");
		money.AddComponent<tk2dSprite>().spriteId = 7;
		resource.AddComponent<tk2dSprite>().spriteId = 8;
		FractionSettings[] owners = { f1, f0, f0, f1, f2, f2 };
		var lands = new LandPartSettings[6];
		for (int i = 0; i < 6; i++)
		{
			// Three lands a row, 100 apart, each 90 wide on layer 8: i 4 gives Land_5 at (150,
			// 150), leaving a gap of 10 to each neighbour.
			GameObject o = Box("Land_" + (i + 1), null, new Vector3(50 + 100 * (i % 3), 50 + 100 * (i / 3), 0), new Vector3(90, 90, 1), 8);
			o.AddComponent<tk2dSprite>().spriteId = i + 1;
			LandPartSettings l = lands[i] = o.AddComponent<LandPartSettings>();
			l.Fract = owners[i];
			l.ID_Land = i + 1;
			l.SceneName = "SCN_Land_" + (i + 1);
			l.money_em = money;
			l.IconThisResource = resource;
			// Army and difficulty follow the column: 1, 2, 3 from left to right in both rows.
			l.army = i % 3 + 1;
			l.LevelDifficulty = i % 3 + 1;
			l.Award_mineral = 100 * (i + 1);
			l.Award_technology = 50 * (i + 1);
			l.Award_Money = 10 * (i + 1);
			l.NumberMovesDelivery = 2;
		}
		for (int i = 0; i < 6; i++)
			lands[i].border_area_LPS = lands.Where((l, j) => (i / 3 == j / 3 && System.Math.Abs(i - j) == 1) || System.Math.Abs(i - j) == 3).ToArray();
		lands[0].capital = lands[5].capital = true;
		// Land_1 is a capital with a food base, so Nalog_Change takes both food and money from it:
		// one move leaves food 90 and money 900.
		lands[0].MoneyNalog = 100; lands[0].Now_Money = 1000;
		lands[0].Base_food_b = true; lands[0].food = 10; lands[0].Now_food = 100;
		lands[3].Base_mineral_b = true; lands[3].mineral = 50; lands[3].Now_mineral = 500;
		lands[1].Base_energy_b = true; lands[1].energy = 20; lands[1].Now_energy = 200;
		// Land_3 has no base flag, so its money is taxed: 300 falls by 30 a move.
		lands[2].MoneyNalog = 30; lands[2].Now_Money = 300;
		lands[4].Base_technology_b = true; lands[4].technology = 40; lands[4].Now_technology = lands[4].Base_technology = 400;
		lands[5].MoneyNalog = 80; lands[5].Now_Money = 800;
		map.LandParts = lands;
	}
}
