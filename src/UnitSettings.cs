using UnityEngine;

/// <summary>
/// A unit's side, type and health; it joins its side's list on Start and leaves it when destroyed.
/// </summary>
public class UnitSettings : MonoBehaviour {
	public enum TypeUnits
	{
		Tank,
		Air,
		Unit,
		Car,
		Robot,
		Tower
	}
	public bool FriendlyUnit;
	public bool Hero;
	public TypeUnits TypeUnit;
	public int BattleIndex;
	public float HP = 100;
	public float Armor;
	public Renderer Ranks;
	public bool ZahvatBuild;
	public bool DestroyInfoToArmy = true;
	UnitManager UnitsAll;

	void Start () {
		UnitsAll = GameObject.Find("UnitManager").GetComponent<UnitManager>();
		if(FriendlyUnit)
			UnitsAll.allUnitsList.Add(gameObject);
		else
			UnitsAll.allUnitsListEnemy.Add(gameObject);
	}
	public void DestroyUnit () {
		UnitsAll.allUnitsList.Remove(gameObject);
		UnitsAll.allUnitsListEnemy.Remove(gameObject);
		Destroy(gameObject);
	}
	/// <summary>
	/// With percentRicochet percent chance the shot ricochets; else HP falls by damage less Armor.
	/// True when the shot kills.
	/// </summary>
	public bool DamageUnit (float damage, int percentRicochet, Vector3 from) {
		if(Random.Range(0, 100) < percentRicochet)
			return false;
		HP -= Mathf.Max(damage - Armor, 0);
		if(HP > 0)
			return false;
		DestroyUnit();
		return true;
	}
}
