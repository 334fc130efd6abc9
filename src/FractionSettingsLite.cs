using UnityEngine;

/// <summary>
/// The land being fought for, as the map saved it.
/// </summary>
public class FractionSettingsLite : MonoBehaviour {
	public int ID_Land;

	void Awake () {
		ID_Land = PlayerPrefs.GetInt("PlayerAtackLand");
	}
}
