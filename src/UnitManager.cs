using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The battle's lists: the units of each side and the neutral buildings not yet captured.
/// </summary>
public class UnitManager : MonoBehaviour {
	public List<GameObject> allUnitsList;
	public List<GameObject> allUnitsListEnemy;
	public List<GameObject> BuildNeutral;

	public void AddBuildNeutral (GameObject build) {
		BuildNeutral.Add(build);
	}
	public void DelBuildNeutral (GameObject build) {
		BuildNeutral.Remove(build);
	}
}
