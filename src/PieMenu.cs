/*
 * While the left button is held, a mouse raycast that hits this object makes it UIB's target and
 * shows Panels. A hit on anything else hides Panels, and a miss changes nothing.
 */
using UnityEngine;
using System.Collections.Generic;

public class PieMenu : MonoBehaviour
{

	public List<string> commands;
	public List<Texture> icons;
	public GUISkin skin;
	[HideInInspector]
	public float scale;
	[HideInInspector]
	public float angle;
	RaycastHit hit;
	public float iconSize = 64;
	public float spacing = 12;
	public float speed = 8;
	public GameObject Panels;
	public Camera cameraGui;
	public UnitsUIBuild UIB;
	
	PieMenuManager manager;
	void Awake()
	{
		manager = PieMenuManager.Instance;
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
					Panels.SetActive(true);
				} 
				else
				{
					Panels.SetActive(false);
				}
			}
		}
	}
}
