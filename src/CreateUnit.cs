using UnityEngine;

/// <summary>
/// Builds UnitRed at the factory and sends it to the rally point when there is one.
/// </summary>
public class CreateUnit : MonoBehaviour {
	public GameObject UnitRed;
	public GameObject TochkaSbora;

	public void Create () {
		GameObject go = Instantiate(UnitRed, transform.position, Quaternion.identity) as GameObject;
		if(TochkaSbora != null)
			go.GetComponent<AIFollow>().StartPathAI(TochkaSbora.transform.position);
	}
}
