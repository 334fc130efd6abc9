// A battle ("SCN_…") as the editor's scene would hold it. Seen from above (screen x, y = world x, z):
// the player's units face up at z 40, the enemy's face down at z 70, the neutral building and unit to
// the right with a player's unit in each, the factory and the captain below, the GUI at x 600 and up.
using UnityEngine;

public static class BattleScene
{
	/// <summary>
	/// Builds any "SCN_" battle; the name only decides whether the hero is a "Ship" with
	/// ShipSettings (SCN_LevelSpace_M1) or a "Hero" with HeroSettings.
	/// </summary>
	public static void Build(string name)
	{
		// The camera looks straight down from y 100, so screen x, y follow world x, z. Clicker's
		// mask 1 << 11 limits its raycast to layer 11, where the Ground box below is put, so a
		// click lands on the ground and not on a unit or a button.
		GameObject cam = Scenes.Cam("Main Camera", new Vector3(0, 100, 0), new Vector3(0, -1, 0)).gameObject;
		cam.AddComponent<Clicker>().mask = 1 << 11;
		var gui = cam.AddComponent<ManagerBuildGUI>();
		GameObject radar = Scenes.Obj("Radar", null, Vector3.zero);
		radar.tag = "Radar";
		radar.AddComponent<Camera>().pixelRect = new Rect(700, 500, 100, 100);
		gui.Menu = Scenes.Obj("MenuCamera", null, Vector3.zero).AddComponent<Camera>();
		gui.Menu.pixelRect = new Rect(600, 0, 200, 100);
		// Layers 0, 9 and 10 (1 + 512 + 1024 = 1537): plain boxes such as the factory and captain,
		// the units that Unit puts on 9, and the buttons that Scenes.Button puts on 10.
		gui.mask = 1 << 0 | 1 << 9 | 1 << 10;
		gui.NeutralBuildBoostButton = Scenes.Button("Boost", null, new Vector3(700, 50, 150), null);
		// The marker and its Select child stand on NeutralBuild's spot at (150, 40).
		gui.firstSelect = Scenes.Obj("BoostBuild", null, new Vector3(150, 0, 40)).AddComponent<BoostBuild>();
		gui.firstSelect.select = Scenes.Obj("Select", gui.firstSelect.gameObject, new Vector3(150, 0, 40));
		// At 1000 wide around (400, 400), the ground covers x and z from -100 to 900; its 1-high
		// box tops out at y -2.5, under the units standing at y 0.
		Scenes.Box("Ground", null, new Vector3(400, -3, 400), new Vector3(1000, 1, 1000), 11);
		Scenes.Obj("UnitManager", null, Vector3.zero).AddComponent<UnitManager>();
		var fract = Scenes.Obj("FractionSettingsLite", null, Vector3.zero).AddComponent<FractionSettingsLite>();
		var tutorial = Scenes.Obj("Tutorial", null, Vector3.zero).AddComponent<TutorialManagerBattle>();
		tutorial.Steps = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			tutorial.Steps[i] = Scenes.Text("TutorialStep_" + i, tutorial.gameObject, new Vector3(300, 50, 300), "Step " + i).gameObject;
			tutorial.Steps[i].SetActive(false);
		}

		GameObject bullet = Scenes.Prefab("Bullet"), effect = Scenes.Prefab("EffectBuild");
		bullet.AddComponent<Bullet>();
		// Prefab deactivates these three at the origin so they stay templates; UnitRed and
		// TowerRed differ only in TypeUnit.
		GameObject unitRed = Prefab(Unit("UnitRed", 0, 0, true, bullet)), towerRed = Prefab(Unit("TowerRed", 0, 0, true, bullet));
		towerRed.GetComponent<UnitSettings>().TypeUnit = UnitSettings.TypeUnits.Tower;
		GameObject tank = Prefab(Unit("NeutralTank", 0, 0, true, bullet));
		Unit("Unit_1", 40, 40, true, bullet);
		Unit("Unit_2", 60, 40, true, bullet);
		// Unit_3 and Unit_4 stand inside the 10-wide trigger boxes of NeutralBuild (150, 40) and
		// NeutralUnit (150, 100).
		Unit("Unit_3", 150, 40, true, bullet);
		Unit("Unit_4", 150, 100, true, bullet);
		Unit("Enemy_1", 40, 70, false, bullet);
		Unit("Enemy_2", 60, 70, false, bullet);
		Unit("Enemy_3", 200, 150, false, bullet);
		// With no bullet, the kamikaze gets the Boom prefab, damage 30, range 40 instead of 35,
		// and BattleIndex 2, which is the index that every unit's IndexEffectAttack entry names.
		ShotingInTarget kamikaze = Unit("Kamikaze", 80, 70, false, null);
		kamikaze.Kamikadze = Scenes.Prefab("Boom");
		kamikaze.Damage = 30;
		kamikaze.DistanceToTarget = 40;
		kamikaze.GetComponent<UnitSettings>().BattleIndex = 2;
		ShotingInTarget hero = Unit(name == "SCN_LevelSpace_M1" ? "Ship" : "Hero", 50, 45, true, bullet);
		UnitSettings us = hero.GetComponent<UnitSettings>();
		us.Hero = true;
		if (name == "SCN_LevelSpace_M1")
		{
			var ship = hero.gameObject.AddComponent<ShipSettings>();
			// Both kinds get the same four links: Game on, the unit settings, the shooting
			// component and the AIFollow that Unit added.
			ship.Game = true; ship.US = us; ship.SIT = hero; ship.AI = hero.GetComponent<AIFollow>();
		}
		else
		{
			var settings = hero.gameObject.AddComponent<HeroSettings>();
			settings.Game = true; settings.US = us; settings.SIT = hero; settings.AI = hero.GetComponent<AIFollow>();
		}

		// The building that NeutralBuild turns into is an inactive template with one plane for
		// each side.
		GameObject plant = Scenes.Prefab("Plant");
		var plantTo = plant.AddComponent<PlantToUnit>();
		plantTo.PlaneMy = Scenes.Obj("PlaneMy", plant, Vector3.zero);
		plantTo.PlaneEnemy = Scenes.Obj("PlaneEnemy", plant, Vector3.zero);
		var build = Neutral("NeutralBuild", 150, 40).AddComponent<NeutralBuildToWar>();
		build.ID_Build = 1; build.Fract = fract; build.TutorialMine = true; build.Acq_Time = 10;
		// Rot is a disabled RotatePlane child at the building's own position.
		build.NeutralToWar = plant; build.EffectBuild = effect; build.Rot = Plane(build.gameObject);
		build.Acq_Time_Text = Scenes.Text("BuildTime", build.gameObject, new Vector3(150, 6, 40));
		build.ResourceText = Scenes.Text("BuildResource", build.gameObject, new Vector3(150, 7, 45));
		var neutral = Neutral("NeutralUnit", 150, 100).AddComponent<NeutralToWarUnit>();
		neutral.Acq_Time = 10; neutral.NeutralToWar = tank; neutral.EffectBuild = effect; neutral.Rot = Plane(neutral.gameObject);
		neutral.Acq_Time_Text = Scenes.Text("UnitTime", neutral.gameObject, new Vector3(150, 6, 100));
		var ai = Scenes.Obj("ManagerAtackBuildAI", null, Vector3.zero).AddComponent<ManagerAtackBuildAI>();
		ai.LevelStrong = 2;
		// Both base fields share one object at (200, 200), near Enemy_3.
		ai.BaseTrasnsform = ai.BaseTrasnsform2 = Scenes.Obj("BaseEnemy", null, new Vector3(200, 0, 200)).transform;

		GameObject zavod = Scenes.Box("Zavod", null, new Vector3(100, 0, 10), new Vector3(10, 10, 10));
		var ui = Scenes.Obj("UnitsUIBuild", null, Vector3.zero).AddComponent<UnitsUIBuild>();
		var pie = zavod.AddComponent<PieMenu>();
		pie.UIB = ui; pie.cameraGui = gui.Menu;
		pie.Panels = Scenes.Obj("Panels", null, Vector3.zero);
		string[] commands = { "Unit", "Tower", "TochkaSbora" };
		// The buttons sit at x 620, 650 and 680, inside the menu camera's rect from x 600 to 800,
		// and send their commands to the UnitsUIBuild object; the panel starts hidden.
		for (int i = 0; i < 3; i++) Scenes.Button(commands[i], pie.Panels, new Vector3(620 + 30 * i, 50, 50), ui.gameObject);
		pie.Panels.SetActive(false);
		GameObject rally = Scenes.Obj("RallyPoint", null, new Vector3(100, 0, 25));
		var menu = zavod.AddComponent<MenuItemActions_3>();
		// The factory's components share one template and one rally point, 15 ahead of the
		// factory; CreateUnit copies UnitRed at the factory and starts its path to that point.
		menu.UnitRed = unitRed; menu.TowerRed = towerRed; menu.Zavod = zavod; menu.TochkaSbora = rally;
		zavod.AddComponent<timer>().cdTime = 10;
		var create = zavod.AddComponent<CreateUnit>();
		create.UnitRed = unitRed; create.TochkaSbora = rally;
		GameObject captain = Scenes.Box("Captain", null, new Vector3(20, 0, 10), new Vector3(6, 6, 6));
		captain.AddComponent<PanelShow>();
		captain.AddComponent<MenuItemActions_5>();
		Scenes.Obj("PanelForCapitan", null, new Vector3(650, 50, 150));
	}

	// A unit of its side on layer 9, facing the other side, with ranks, a muzzle and its badge.
	static ShotingInTarget Unit(string name, float x, float z, bool friendly, GameObject bullet)
	{
		// A 4-wide box on layer 9 at y 0; friendly units look along +z toward the enemy at z 70,
		// and the enemy looks along -z.
		GameObject u = Scenes.Box(name, null, new Vector3(x, 0, z), new Vector3(4, 4, 4), 9);
		u.transform.forward = new Vector3(0, 0, friendly ? 1 : -1);
		var us = u.AddComponent<UnitSettings>();
		us.FriendlyUnit = friendly; us.TypeUnit = UnitSettings.TypeUnits.Unit; us.BattleIndex = 1; us.HP = 200; us.Armor = 5;
		us.Ranks = Scenes.Obj("Rank", u, new Vector3(x, 3, z)).AddComponent<Renderer>();
		// Thresholds are 0, 1 and 3 kills: SetRanks keeps the last rank whose Kills is reached, so
		// 2 kills give rank 1 with +2, and 5 kills give rank 2 with +4.
		u.AddComponent<RanksUnits>().Rank = new[] { Rank(0, 0), Rank(1, 2), Rank(3, 4) };
		u.AddComponent<AnimationControler>();
		u.AddComponent<AIFollow>();
		var sit = u.AddComponent<ShotingInTarget>();
		sit.Bullet = bullet; sit.Cage = 3; sit.RechargeTime = 2; sit.DistanceToTarget = 35;
		sit.Muzzle01_Shoot = Scenes.Obj("Muzzle01_Shoot", u, new Vector3(x, 1, z)).transform;
		sit.Muzzle01_Shoot.gameObject.AddComponent<PackedSprite>();
		sit.IndexEffectAttack = new[] { new ShotingInTarget.IndexEffectAttacks { BattleIndex = 2, IndexEffectAttackKoefBase = 3 } };
		return sit;
	}

	static RanksUnits.Ranks Rank(int kills, float bonus)
	{
		// One bonus raises damage, armor and range alike; the badge is a blank material.
		return new RanksUnits.Ranks { znak = new Material(), Kills = kills, Damage = bonus, Armor = bonus, DistanceToTarget = bonus };
	}

	static GameObject Prefab(ShotingInTarget unit)
	{
		// Inactive, the object runs no scripts itself and serves as a template for Instantiate.
		unit.gameObject.SetActive(false);
		return unit.gameObject;
	}

	static GameObject Neutral(string name, float x, float z)
	{
		GameObject o = Scenes.Box(name, null, new Vector3(x, 0, z), new Vector3(10, 10, 10));
		// A 10-wide trigger on layer 0, so units can stand inside it.
		o.GetComponent<Collider>().isTrigger = true;
		return o;
	}

	static RotatePlane Plane(GameObject parent)
	{
		var rot = Scenes.Obj("Plane", parent, parent.transform.position).AddComponent<RotatePlane>();
		// Disabled, so it does not rotate until turned on.
		rot.enabled = false;
		return rot;
	}
}
