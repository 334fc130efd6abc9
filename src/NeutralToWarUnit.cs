/*
 * A neutral object that a layer-9 unit captures by staying inside its trigger. The first unit
 * becomes Invader, and a countdown from Acq_Time drops by one every boost seconds; it resets when
 * that unit leaves. When the count reaches 0 with the same invader as the previous call, the
 * object spawns an effect and a NeutralToWar unit whose UnitSettings take the capturer's side. It
 * then leaves UnitManager's neutral list and destroys itself. Registration happens in Start.
 */
using UnityEngine;

public class NeutralToWarUnit : MonoBehaviour {
	
	public UnitManager UnitsAll;
	public int priority;
	
	public float Acq_Time = 5;
	public GameObject NeutralToWar;
	public GameObject EffectBuild;
	public GameObject Invader;
	public GameObject Invader_Left;
	public float Acq_Time_left;
	public float Acq_Time_Show;
	public tk2dTextMesh Acq_Time_Text;
	public float boost = 1;
	private float TimeSecond;
	
	public UnitSettings obj;
	public RotatePlane Rot;
	public bool DestroyBuild;
	
	
	public enum TypeUnits_n
	{
		Tank,
		Air,
		Unit,
		Car,
		Robot,
		Tower
	}
	
	
	void Start () 
	{
		
		UnitsAll  = GameObject.Find("UnitManager").GetComponent<UnitManager>();
		UnitsAll.AddBuildNeutral(gameObject);
	
		
		Acq_Time_Show = Acq_Time;
		Acq_Time_Text.text = Acq_Time_Show.ToString();
		Acq_Time_Text.Commit();
	}
	
	void OnTriggerEnter(Collider other) 
	{
		
		if(other.gameObject.layer == 9)
		{
			if(Invader != null)
			{
				// Layer-9 colliders without UnitSettings are tolerated here.
				if(other.GetComponent<UnitSettings>() != null)
				other.GetComponent<UnitSettings>().ZahvatBuild = false;
			}
			if(Invader == null)
			{
				Invader = other.gameObject;
				obj = other.GetComponent<UnitSettings>();
				Acq_Time_left = Time.time + Acq_Time;
				Acq_Time_Show = Acq_Time;
				Rot.enabled = true;
			}
		}
	}
	
	void OnTriggerExit(Collider other) 
	{
		if(Invader == other.gameObject )
		{
			Acq_Time_Text.color = Color.white;
			Invader = null;
			obj = null;
			Acq_Time_Show = Acq_Time;
			Acq_Time_Text.text = Acq_Time_Show.ToString();
			Acq_Time_Text.Commit();
			
			if(other.GetComponent<UnitSettings>() != null)
			other.GetComponent<UnitSettings>().ZahvatBuild = false;
				
			Rot.enabled = false;
		}
	}
	
	void OnTriggerStay(Collider other) 
	{
	if(Invader == null )
	if(other.gameObject.layer == 9)
	{
		Invader = other.gameObject;
		obj = other.GetComponent<UnitSettings>();
		Acq_Time_left = Time.time + Acq_Time;
		Acq_Time_Show = Acq_Time;
		Rot.enabled = true;
	}
	if(obj != null)
	if(Time.time  > TimeSecond)
	{
		
		Acq_Time_Text.text = Acq_Time_Show.ToString();
		Acq_Time_Text.Commit();
		
		TimeSecond = Time.time + boost;
		Acq_Time_Show--;
			
		if(obj.FriendlyUnit)
			Acq_Time_Text.color = Color.green;
		else
			Acq_Time_Text.color = Color.red;
			
	}
	
	// Ending at 0 means that with Acq_Time 5, the text shows 5 down to 1 before capture.
	if(Acq_Time_Show <= 0)
	if(Invader==Invader_Left && DestroyBuild == false)
		{
			DestroyBuild = true;
			Invader = null;
			
			
			Instantiate(EffectBuild,new Vector3(transform.position.x,-10,transform.position.z), Quaternion.identity);
			GameObject go = Instantiate(NeutralToWar,new Vector3(transform.position.x,-15,
			transform.position.z), Quaternion.identity) as GameObject;
			
			
			// The new unit fights for the capturer's side and has DestroyInfoToArmy cleared.
			go.GetComponent<UnitSettings>().FriendlyUnit = obj.FriendlyUnit;
			go.GetComponent<UnitSettings>().DestroyInfoToArmy = false;
			
			UnitsAll.DelBuildNeutral(gameObject);
			Destroy(gameObject);
		}
	Invader_Left = Invader;
		
		
	}
}
