/*
 * On a left-button release outside the radar and menu camera rectangles, hides the previous
 * selection marker. If a raycast against mask hits nothing within 1000 units, it also hides the
 * neutral building boost button.
 */
using UnityEngine;

public class ManagerBuildGUI : MonoBehaviour {

	public Camera radar;	
	public Camera Menu;
	RaycastHit hit; 
	public LayerMask mask;
	Camera MCamera;
	public tk2dButton NeutralBuildBoostButton;
	public tk2dTextMesh NeutralBuildBoostCostText;
	public tk2dSprite NeutralBuildBoostCostIcon;
	public BoostBuild firstSelect;
	void Start () 
	{
		MCamera = Camera.mainCamera;
		// Any radar camera assigned in the inspector is replaced by the camera on the object
		// tagged Radar.
		radar = GameObject.FindGameObjectWithTag("Radar").camera;
	}
	

	void Update () 
	{ 
		if(Input.GetKeyUp("mouse 0"))
		{
			if(!radar.pixelRect.Contains(Input.mousePosition)){
				if(!Menu.pixelRect.Contains(Input.mousePosition))
				{
					Ray ray = MCamera.ScreenPointToRay(Input.mousePosition);
						if(firstSelect != null)
						firstSelect.select.SetActive(false);		
						if(Physics.Raycast(ray, out hit, 1000,mask))
						{
						}
						else
							NeutralBuildBoostButton.gameObject.SetActive(false);

				}
			}			
		}	
	}
}
