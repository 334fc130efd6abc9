/*
 * Drives battle scenes through Host and checks what units, buildings, the enemy AI and the UI do
 * as simulated time passes. Most tests go through Battle, which seeds Random with 7 and loads
 * SCN_LevelClear_M1, then advance the clock with Host.Wait and read components found by object
 * name through O and C. Lone switches the attack AI manager off and moves one enemy to a fixed
 * spot, so damage, rank and capture timings can be checked against exact numbers.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class BattleTests
{
	static GameObject O(string name) { return GameObject.Find(name); }
	static T C<T>(string name) { return O(name).GetComponent<T>(); }
	static UnitManager Units { get { return C<UnitManager>("UnitManager"); } }
	/// <summary>
	/// Clones of one prefab share a name such as UnitRed(Clone), so this counts the listed units
	/// made from that prefab.
	/// </summary>
	static int Count(string name) { return Units.allUnitsList.Count(u => u.name == name); }

	static void Battle()
	{
		// Seeding before the level starts makes the battle's random draws repeat from run to run.
		Random.InitState(7);
		Host.Start("SCN_LevelClear_M1");
	}

	// Sets an enemy apart in front of Unit_4 (or of nothing), the enemy AI stopped.
	static UnitSettings Lone(string name, float x, float z)
	{
		Engine.FindAny("ManagerAtackBuildAI").SetActive(false);
		O(name).transform.position = new Vector3(x, 0, z);
		return C<UnitSettings>(name);
	}

	[Theory]
	[InlineData("SCN_LevelClear_M1", "Hero")]
	[InlineData("SCN_LevelSpace_M1", "Ship")]
	public void HeroAndShipTakeTheSavedStats(string level, string hero)
	{
		// Prefs are written between Host.Start and the load so the level reads them; Hero and Ship
		// both read the same _Hero keys, in order range, damage, recharge and speed.
		Host.Start();
		PlayerPrefs.SetFloat("HP_Hero", 2000);
		PlayerPrefs.SetFloat("AtackRange_Hero", 33);
		PlayerPrefs.SetFloat("Damage_Hero", 12);
		PlayerPrefs.SetFloat("TimeRech_Hero", 4);
		PlayerPrefs.SetFloat("Speed_Hero", 5);
		Host.Run("load " + level);
		var sit = C<ShotingInTarget>(hero);
		Assert.Equal(2000f, C<UnitSettings>(hero).HP);
		Assert.Equal(new[] { 33f, 12f, 4f, 5f }, new[] { sit.DistanceToTarget, sit.Damage, sit.RechargeTime, C<AIFollow>(hero).moveSpeed });
	}

	[Fact]
	public void UnitsOfBothSidesFindTargetsAndFire()
	{
		Battle();
		GameObject enemy = O("Enemy_1"), unit = O("Unit_1");
		UnitSettings second = C<UnitSettings>("Unit_2");
		// By 1.1 s Unit_1 and Enemy_1 must target each other, the Kamikaze must be gone leaving a
		// Boom(Clone), and Unit_2 must have lost at least 145 of 200 HP.
		Host.Wait(1.1f);
		Assert.Equal(enemy, C<ShotingInTarget>("Unit_1").Target);
		Assert.Equal(unit, enemy.GetComponent<ShotingInTarget>().Target);
		Assert.Null(O("Kamikaze"));
		Assert.NotNull(O("Boom(Clone)"));
		Assert.True(second.HP <= 200 - 145);
		Host.Wait(10);
		Assert.Null(O("Enemy_1"));
		Assert.DoesNotContain(enemy, Units.allUnitsListEnemy);
		var hero = C<ShotingInTarget>("Hero");
		Assert.True(hero.Kills + C<ShotingInTarget>("Unit_1").Kills > 0);
		// A hero with kills needs a rank above zero; one without passes either way.
		Assert.True(hero.Kills == 0 || hero.IDRanks > 0);
	}

	[Fact]
	public void AUnitCapturesTheNeutralBuildingForItsSide()
	{
		Battle();
		GameObject build = O("NeutralBuild");
		// At 3 s the countdown shows 8 in green; by 11 s the building has become the player's
		// Plant(Clone) with ID_Build 1 and 1500 resources.
		Host.Wait(3);
		var text = C<tk2dTextMesh>("BuildTime");
		Assert.Equal("8", text.text);
		Assert.Equal(Color.green, text.color);
		Assert.True(C<RotatePlane>("Plane").enabled);
		Host.Wait(8);
		Assert.Null(O("NeutralBuild"));
		Assert.DoesNotContain(build, Units.BuildNeutral);
		var plant = C<PlantToUnit>("Plant(Clone)");
		Assert.True(plant.BuildFriend);
		Assert.Equal(1, plant.ID_Build);
		Assert.Equal(1500, plant.ResourceCountNow);
		Assert.True(plant.PlaneMy.activeSelf);
		Assert.False(plant.PlaneEnemy.activeSelf);
	}

	[Fact]
	public void ANeutralUnitJoinsItsCaptorsSide()
	{
		Battle();
		GameObject neutral = O("NeutralUnit");
		Host.Wait(11);
		Assert.Null(O("NeutralUnit"));
		Assert.DoesNotContain(neutral, Units.BuildNeutral);
		var tank = C<UnitSettings>("NeutralTank(Clone)");
		Assert.True(tank.FriendlyUnit);
		Assert.False(tank.DestroyInfoToArmy);
		Assert.Equal(1, Count("NeutralTank(Clone)"));
	}

	[Fact]
	public void TheEnemyAISendsUnitsToNeutralBuildings()
	{
		Battle();
		Transform enemy = O("Enemy_3").transform;
		Vector3 was = enemy.position;
		// Positions are read first, since a captured building leaves the BuildNeutral list.
		Vector3[] builds = Units.BuildNeutral.Select(b => b.transform.position).ToArray();
		// One send-out at a time: the enemies, two seconds apart, from 2 s until 8 s.
		string log = MenuTests.Output(() => Host.Wait(7.9f));
		// Only one send-out may be logged in 7.9 s; by 9.5 s Enemy_3 must have moved over 3 units
		// and face one of those buildings within 1 degree.
		Assert.Single(log.Split('\n'), l => l.StartsWith("NEUTRAL COUNT"));
		Host.Wait(1.6f);
		Assert.True(Vector3.Distance(enemy.position, was) > 3);
		Assert.Contains(builds, b => Vector3.Angle(enemy.forward, b - enemy.position) < 1);
	}

	// The ground lies in both triggers. A capture stops when its invader leaves, one without
	// UnitSettings too.
	[Fact]
	public void ACaptureStopsWhenItsInvaderLeaves()
	{
		Battle();
		Engine.FindAny("ManagerAtackBuildAI").SetActive(false);
		Host.Wait(3);
		// Both units leave the triggers at 3 s; 11 s on, the building still stands and UnitTime
		// shows 10. A box without UnitSettings then enters and leaves, which must turn Rot off.
		O("Unit_3").transform.position = O("Unit_4").transform.position = new Vector3(500, 0, 500);
		Host.Wait(11);
		Assert.NotNull(O("NeutralBuild"));
		Assert.Equal("10", C<tk2dTextMesh>("UnitTime").text);
		GameObject crate = Scenes.Box("Crate", null, new Vector3(150, 0, 100), new Vector3(2, 2, 2), 9);
		Host.Wait(0.1f);
		crate.transform.position = new Vector3(500, 0, 0);
		Host.Wait(0.1f);
		Assert.False(C<NeutralToWarUnit>("NeutralUnit").Rot.enabled);
	}

	[Fact]
	public void AUnitMadeBeforeTheUnitManagerFindsTargets()
	{
		Battle();
		GameObject manager = O("UnitManager"), tank = C<NeutralToWarUnit>("NeutralUnit").NeutralToWar;
		// The manager's name is hidden only while the tank is instantiated and restored before
		// time runs; the tank must still pick Enemy_1 within 0.1 s.
		manager.name = "Later";
		var unit = (GameObject)Object.Instantiate(tank, new Vector3(40, 0, 45), Quaternion.identity);
		manager.name = "UnitManager";
		Host.Wait(0.1f);
		Assert.Equal(O("Enemy_1"), unit.GetComponent<ShotingInTarget>().Target);
	}

	[Fact]
	public void TheFactoryBuildsUnitsForTheRallyPoint()
	{
		Random.InitState(7);
		Host.Start();
		Host.Wait(12);
		Host.Run("load SCN_LevelClear_M1");
		Host.Press("Zavod");
		Assert.True(O("Panels").activeSelf);
		Assert.Equal(O("Zavod").transform, C<UnitsUIBuild>("UnitsUIBuild").target);
		// The click at (120, 30) after TochkaSbora sets the rally point, and the camera's Tochka
		// is null again afterwards.
		Host.Send("UnitsUIBuild", "TochkaSbora");
		Host.Run("click 120 30");
		Assert.Null(C<Clicker>("Main Camera").Tochka);
		Assert.Equal(0, Count("UnitRed(Clone)"));
		// Units appear by 10 s and by 22 s, and exactly one of them stands right on the rally
		// point.
		Host.Wait(10);
		Assert.Equal(1, Count("UnitRed(Clone)"));
		Host.Wait(12);
		Assert.Equal(2, Count("UnitRed(Clone)"));
		Assert.Equal(1, Units.allUnitsList.Count(u => u.transform.position.x == 120 && u.transform.position.z == 30));
		// Unit builds at once and sets the cooldown to 80; Tower sets 200 and swaps the prefab to
		// TowerRed.
		Host.Send("UnitsUIBuild", "Unit");
		Host.Wait(0.02f);
		Assert.Equal(3, Count("UnitRed(Clone)"));
		Assert.Equal(80f, C<timer>("Zavod").cdTime);
		Host.Send("UnitsUIBuild", "Tower");
		Assert.Equal(200f, C<timer>("Zavod").cdTime);
		Assert.Equal("TowerRed", C<CreateUnit>("Zavod").UnitRed.name);
	}

	[Fact]
	public void TheCaptainShowsItsPanel()
	{
		Battle();
		GameObject panel = Engine.FindAny("PanelForCapitan");
		Assert.False(panel.activeSelf);
		Host.Press("Captain");
		Assert.True(panel.activeSelf);
		Assert.Equal(O("Captain").transform, C<UnitsUIBuild>("UnitsUIBuild").target);
		Host.Run("click 300 300");
		Assert.False(panel.activeSelf);
	}

	[Fact]
	public void AClickOnEmptyGroundHidesTheBoostButtonAndMarker()
	{
		Battle();
		GameObject boost = O("Boost"), select = O("Select");
		Host.Press("Hero");
		Assert.True(boost.activeSelf);
		Assert.False(select.activeSelf);
		// With Select turned on by hand, a click at (620, 50) must leave it on, while one at (300,
		// 300) hides it and Boost.
		select.SetActive(true);
		Host.Run("click 620 50");
		Assert.True(select.activeSelf);
		Host.Run("click 300 300");
		Assert.False(boost.activeSelf);
		Assert.False(select.activeSelf);
	}

	[Fact]
	public void ATutorialMinesCaptureStepsTheTutorial()
	{
		Battle();
		Assert.NotNull(O("TutorialStep_0"));
		Host.Wait(11);
		Assert.Null(O("TutorialStep_0"));
		Assert.NotNull(O("TutorialStep_1"));
	}

	/// <summary>
	/// The rows show Enemy_3 at 200 HP with Armor 5: at 100% ricochet 50 damage does nothing, at 0%
	/// it takes 45, and 3 damage, under the armour, takes none. False means the unit lives.
	/// </summary>
	[Theory]
	[InlineData(50, 100, 200)]
	[InlineData(50, 0, 155)]
	[InlineData(3, 0, 200)]
	public void DamageRicochetsOrFallsByArmour(float damage, int ricochet, float hp)
	{
		Battle();
		var unit = C<UnitSettings>("Enemy_3");
		Assert.False(unit.DamageUnit(damage, ricochet, Vector3.zero));
		Assert.Equal(hp, unit.HP);
	}

	[Fact]
	public void ShotsRicochetAtTheirPercent()
	{
		Battle();
		var unit = C<UnitSettings>("Enemy_3");
		// With Armor 5 each landed shot of 6 takes 1 HP, so at 20% ricochet about 800 of 1000
		// land; 740 to 860 allows for the draw.
		unit.HP = 100000;
		for (int i = 0; i < 1000; i++) unit.DamageUnit(6, 20, Vector3.zero);
		Assert.InRange(unit.HP, 100000 - 860, 100000 - 740);
	}

	[Fact]
	public void DamageToZeroHpKills()
	{
		Battle();
		var unit = C<UnitSettings>("Enemy_3");
		// 195 less Armor 5 leaves 10 HP and 15 less 5 takes exactly those 10; reaching zero
		// returns true and drops the unit from the enemy list at once, the object going within
		// 0.02 s.
		Assert.False(unit.DamageUnit(195, 0, Vector3.zero));
		Assert.True(unit.DamageUnit(15, 0, Vector3.zero));
		Assert.DoesNotContain(unit.gameObject, Units.allUnitsListEnemy);
		Host.Wait(0.02f);
		Assert.Null(O("Enemy_3"));
	}

	// Unit_4 fires at an enemy set before it: a magazine of 3 shots a second, then 2 s of reload;
	// each shot deals Damage * 5 * the effect coefficient for the target's BattleIndex, less Armor.
	[Theory]
	[InlineData(1, 4.5f, 135)]
	[InlineData(1, 5.5f, 180)]
	[InlineData(2, 4.5f, 435)]
	public void ShotsComeInMagazinesWithTheEffectCoefficient(int battleIndex, float seconds, float lost)
	{
		Battle();
		// With no ricochet every shot lands: at BattleIndex 1 each takes 45 HP (50 less Armor 5),
		// so 135 is three shots and 180 four; at index 2 each takes 145, so 435 is three.
		C<ShotingInTarget>("Unit_4").PercentRicochet = 0;
		UnitSettings enemy = Lone("Enemy_3", 150, 120);
		enemy.GetComponent<ShotingInTarget>().enabled = false;
		enemy.HP = 10000;
		enemy.BattleIndex = battleIndex;
		Host.Wait(seconds);
		Assert.Equal(10000 - lost, enemy.HP);
	}

	[Theory]
	[InlineData(0, 0)]
	[InlineData(1, 1)]
	[InlineData(2, 1)]
	[InlineData(3, 2)]
	[InlineData(50, 2)]
	public void RankIsTheHighestReached(int kills, int rank)
	{
		Battle();
		// Rank 1 comes at one kill and rank 2 at three, with no higher rank even at 50.
		Assert.Equal(rank, C<RanksUnits>("Unit_1").SetRanks(kills));
	}

	[Fact]
	public void AKillRaisesTheRankAndAddsItsBonusesOnce()
	{
		Battle();
		var unit = C<ShotingInTarget>("Unit_4");
		unit.PercentRicochet = 0;
		Lone("Enemy_3", 150, 120).HP = 1;
		Host.Wait(1.5f);
		Lone("Enemy_2", 150, 120).HP = 1;
		Host.Wait(1.5f);
		// Two kills reach only rank 1, and its bonuses must leave Damage 12, range 37 and Armor 7,
		// added once, not per kill.
		Assert.Equal(2, unit.Kills);
		Assert.Equal(1, unit.IDRanks);
		Assert.Equal(new[] { 12f, 37f, 7f }, new[] { unit.Damage, unit.DistanceToTarget, C<UnitSettings>("Unit_4").Armor });
	}

	// A countdown step lasts boost seconds: ten steps to -1 from Acq_Time 10.
	[Theory]
	[InlineData(1f)]
	[InlineData(0.5f)]
	public void CaptureTakesTheCountdownAtTheBoostsPace(float boost)
	{
		Battle();
		C<NeutralBuildToWar>("NeutralBuild").boost = boost;
		// At boost 0.5 the building stands at 4.5 s and is gone by 5.5 s; at boost 1 the same
		// holds at 9.5 s and 10.5 s.
		Host.Wait(10 * boost - 0.5f);
		Assert.NotNull(O("NeutralBuild"));
		Host.Wait(1);
		Assert.Null(O("NeutralBuild"));
	}

	[Fact]
	public void ASecondInvaderWaitsUntilTheFirstLeaves()
	{
		Battle();
		C<ShotingInTarget>("Unit_3").enabled = false;
		UnitSettings enemy = Lone("Enemy_3", 152, 42);
		enemy.GetComponent<ShotingInTarget>().enabled = false;
		enemy.ZahvatBuild = true;
		Host.Wait(3);
		var build = C<NeutralBuildToWar>("NeutralBuild");
		// The enemy's capture flag is cleared while Unit_3 holds the capture; once Unit_3 leaves,
		// the enemy takes over within 0.1 s in red, and the plant that follows is not the
		// player's.
		Assert.False(enemy.ZahvatBuild);
		Assert.Equal(O("Unit_3"), build.Invader);
		O("Unit_3").transform.position = new Vector3(150, 0, 0);
		Host.Wait(0.1f);
		Assert.Equal(enemy.gameObject, build.Invader);
		Assert.Equal(Color.red, build.Acq_Time_Text.color);
		Host.Wait(11);
		var plant = C<PlantToUnit>("Plant(Clone)");
		Assert.False(plant.BuildFriend);
		Assert.False(plant.PlaneMy.activeSelf);
	}

	[Fact]
	public void TheEnemyAISendsEachUnitToTheNearestBuildingNotChosenJustBefore()
	{
		Battle();
		Units.allUnitsListEnemy.Clear();
		Units.allUnitsListEnemy.Add(O("Enemy_3"));
		Transform second = O("Enemy_2").transform;
		second.position = new Vector3(210, 0, 160);
		Units.allUnitsListEnemy.Add(second.gameObject);
		Host.Wait(7);
		// With only Enemy_3 and the moved Enemy_2 listed, Enemy_2 must face NeutralBuild within 7
		// s.
		Assert.True(Vector3.Angle(second.forward, O("NeutralBuild").transform.position - second.position) < 1);
	}

	[Fact]
	public void PastAThousandUnitsTheEnemyAISendsThemToItsBase()
	{
		Battle();
		Transform enemy = O("Enemy_3").transform;
		// One enemy listed 1001 times pushes the count past a thousand; within 2.5 s it must face
		// BaseEnemy.
		Units.allUnitsListEnemy.AddRange(Enumerable.Repeat(enemy.gameObject, 1000));
		Host.Wait(2.5f);
		Assert.True(Vector3.Angle(enemy.forward, O("BaseEnemy").transform.position - enemy.position) < 1);
	}
}
