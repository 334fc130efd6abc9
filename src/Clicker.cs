using UnityEngine;

/// <summary>
/// On the main camera: the next click on the ground moves Tochka there, then clears it.
/// </summary>
public class Clicker : MonoBehaviour {
	public GameObject Tochka;
	public LayerMask mask;
	RaycastHit hit;

	void Update () {
		if(Tochka != null && Input.GetMouseButtonUp(0))
		{
			if(Physics.Raycast(Camera.mainCamera.ScreenPointToRay(Input.mousePosition), out hit, 1000, mask))
			{
				Tochka.transform.position = hit.point;
				Tochka = null;
			}
		}
	}
}
