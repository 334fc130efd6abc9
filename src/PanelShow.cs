/*
 * While the left button is held, a mouse raycast that hits this object makes it UIB's target and
 * shows PanelForCapitan. Hitting anything else hides the panel.
 */
using UnityEngine;

public class PanelShow : MonoBehaviour 
{ 
	RaycastHit hit;
	public UnitsUIBuild UIB;
	public GameObject PanelForCapitan;
	
	void Awake()
	{
		UIB = FindObjectOfType<UnitsUIBuild>();
		// GameObject.Find only returns active objects, so the panel must start active; it is
		// hidden right after.
		PanelForCapitan = GameObject.Find("PanelForCapitan");
		PanelForCapitan.SetActive(false);
	}
	
	void Update() 
	{
		if (Input.GetMouseButton (0)) 
		{
			Ray ray = Camera.mainCamera.ScreenPointToRay (Input.mousePosition);
			if (Physics.Raycast (ray, out hit, 1000)) 
			{
				if (hit.transform == transform) 
				{
					UIB.target = transform;
					PanelForCapitan.SetActive(true);
				} 
				else
				{
					PanelForCapitan.SetActive(false);
				}
			}
		}
	} 
}
