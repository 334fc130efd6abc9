using UnityEngine;

/// <summary>
/// The build panel's buttons: each sends its command to the pressed factory or captain.
/// </summary>
public class UnitsUIBuild : MonoBehaviour {
	public Transform target;

	void Unit () {
		target.SendMessage("OnSelect", "Unit");
	}
	void Tower () {
		target.SendMessage("OnSelect", "Tower");
	}
	void TochkaSbora () {
		target.SendMessage("OnSelect", "TochkaSbora");
	}
}
