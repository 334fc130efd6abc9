using UnityEngine;

/// <summary>
/// A captured building: its side, resources and the plane of each side.
/// </summary>
public class PlantToUnit : MonoBehaviour {
	public bool BuildFriend;
	public int ResourceCountWas;
	public int ResourceCountNow;
	public int ID_Build;
	public GameObject PlaneEnemy;
	public GameObject PlaneMy;
}
