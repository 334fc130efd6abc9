using UnityEngine;

/// <summary>
/// The selected building's marker.
/// </summary>
public class BoostBuild : MonoBehaviour {
	public GameObject select;
}
