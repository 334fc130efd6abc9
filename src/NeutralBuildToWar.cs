/*
 * A neutral building that a layer-9 unit captures by staying inside its trigger. The first such
 * unit becomes Invader and starts a countdown from Acq_Time, which drops by one every boost
 * seconds during OnTriggerStay; the countdown resets when that unit leaves. Once the count reaches
 * -1 with the same invader as the previous call, the building spawns an effect and the
 * NeutralToWar prefab at height -15. It then passes the side and resource counts to the prefab's
 * PlantToUnit, leaves UnitManager's neutral list and destroys itself. LoadSettings and
 * SaveSettings keep resources, boost and side under keys built from the land and building IDs.
 */
using UnityEngine;

public class NeutralBuildToWar : MonoBehaviour {
	public int ID_Build;
	public UnitManager UnitsAll;
	public int priority;
	
	public float Acq_Time = 5;
	public GameObject NeutralToWar;
	public GameObject EffectBuild;
	public GameObject Invader;
	public GameObject Invader_Left;
	public float Acq_Time_left;
	/// <summary>
	/// The displayed count shows its value and then decrements, so with Acq_Time 5 it shows 5 down
	/// to 0 and capture fires when it reaches -1.
	/// </summary>
	public float Acq_Time_Show;
	public tk2dTextMesh Acq_Time_Text;
	public tk2dTextMesh ResourceText;
	public float boost = 1;
	private float TimeSecond;
	public bool FriendlyUnit;
	public UnitSettings obj;
	public RotatePlane Rot;
	public bool DestroyBuild;
	public FractionSettingsLite Fract;
	public bool TutorialMine;
	
	
	public int ResourceCountWas = 1500;
	public int ResourceCountNow = 1500;
	
	
	public enum TypeUnits_n
	{
		Tank,
		Air,
		Unit,
		Car,
		Robot,
		Tower
	}
	
	
	void Awake () 
	{
		
		UnitsAll  = GameObject.Find("UnitManager").GetComponent<UnitManager>();
		// Registering in Awake puts the building in the neutral list before any Start runs.
		// DelBuildNeutral removes it on capture.
		UnitsAll.AddBuildNeutral(gameObject);
	}
	
	void Start () 
	{
	
	
	Acq_Time_Show = Acq_Time;
	Acq_Time_Text.text = Acq_Time_Show.ToString();
	Acq_Time_Text.Commit();
	ResourceText.text = ResourceCountNow.ToString()+"/"+ResourceCountWas.ToString();
	ResourceText.Commit();
	}
	void LoadSettings()
	{
		
		// Keys join the land ID, building ID and setting name. Missing keys read as 0, so boost
		// becomes 0 if it was never saved.
		ResourceCountWas = PlayerPrefs.GetInt("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build+"_Setting_ResourceCountWas");
		ResourceCountNow = PlayerPrefs.GetInt("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build+"_Setting_ResourceCountNow");
		boost = PlayerPrefs.GetFloat("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build+"_Setting_boost");
		
		if(PlayerPrefs.GetString("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build+"_Setting_FriendlyUnit") == "true")
			FriendlyUnit = true;
		else
			FriendlyUnit = false;
			
	}
	
	void SaveSettings()
	{
		PlayerPrefs.SetInt("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build+"_Setting_ResourceCountWas",ResourceCountWas);
		PlayerPrefs.SetInt("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build+"_Setting_ResourceCountNow",ResourceCountNow);
		PlayerPrefs.SetFloat("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build+"_Setting_boost",boost);
		if(FriendlyUnit)
				PlayerPrefs.SetString("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build+"_Setting_FriendlyUnit","true");	
		else
				PlayerPrefs.SetString("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build+"_Setting_FriendlyUnit","false");	
			
			
		
		// Marks this building's first-start flag as "false" once its settings are saved.
		PlayerPrefs.SetString("FirstStart_Land_"+Fract.ID_Land+"_Build_"+ID_Build,"false");
	}
	
	void OnTriggerEnter(Collider other) 
	{
		if(other.gameObject.layer == 9)
		{
			if(Invader != null)
			{
				// A second unit that enters while another is capturing has its ZahvatBuild flag
				// cleared.
				other.GetComponent<UnitSettings>().ZahvatBuild = false;
			}
			if(Invader == null)
			{
				Invader = other.gameObject;
				obj = other.GetComponent<UnitSettings>();
				Acq_Time_left = Time.time + Acq_Time;
				Acq_Time_Show = Acq_Time;
				FriendlyUnit = other.GetComponent<UnitSettings>().FriendlyUnit;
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
			
			other.GetComponent<UnitSettings>().ZahvatBuild = false;
			Rot.enabled = false;
			FriendlyUnit = false;
		}
	}
	
	void OnTriggerStay(Collider other) 
	{ 
	
	// Claims the building for a unit already inside once the previous invader has left, because
	// OnTriggerEnter won't fire again for that unit.
	if(Invader == null )
	if(other.gameObject.layer == 9)
	{
		Invader = other.gameObject;
		obj = other.GetComponent<UnitSettings>();
		FriendlyUnit = other.GetComponent<UnitSettings>().FriendlyUnit;
		Acq_Time_left = Time.time + Acq_Time;
		Acq_Time_Show = Acq_Time;
		Rot.enabled = true;
	}
	if(obj != null)
	{
	if(Time.time  > TimeSecond)
	{
		// Rotation speeds up as boost shrinks, e.g. boost 1 gives (4 - 3.5) * 10 = 5, and boost
		// 0.5 gives 22.
		Rot.Speed = (int)((4.0f - (boost * 3.5f))* 10);
		
		Acq_Time_Text.text = Acq_Time_Show.ToString();
		Acq_Time_Text.Commit();
		
		
		// The next tick comes boost seconds later, so a smaller boost means a faster capture.
		TimeSecond = Time.time + boost;
		Acq_Time_Show--;
			
		if(obj.FriendlyUnit)
			Acq_Time_Text.color = Color.green;
		else
			Acq_Time_Text.color = Color.red;
			
	}
	}
	
	// The capture completes only when Invader equals the value from the previous call
	// (Invader_Left). DestroyBuild stops a second spawn before Destroy takes effect.
	if(Acq_Time_Show <= -1)
	if(Invader==Invader_Left && DestroyBuild == false)
	{
		
		DestroyBuild = true;
		Invader = null;
				if(TutorialMine == true)
				{
					GameObject.Find("Tutorial").GetComponent<TutorialManagerBattle>().SetTutorial();
					TutorialMine = false;
				}
		
		
		Instantiate(EffectBuild,new Vector3(transform.position.x,-10,transform.position.z), Quaternion.identity);
		GameObject go = Instantiate(NeutralToWar,new Vector3(transform.position.x,-15,
		transform.position.z), Quaternion.identity) as GameObject;
		
		
		go.GetComponent<PlantToUnit>().BuildFriend = obj.FriendlyUnit;
		
		go.GetComponent<PlantToUnit>().ResourceCountWas = ResourceCountWas;
		go.GetComponent<PlantToUnit>().ResourceCountNow = ResourceCountNow;
		go.GetComponent<PlantToUnit>().ID_Build = ID_Build;
		
		// The new building hides the plane for the side that didn't capture it.
		if(obj.FriendlyUnit)
			go.GetComponent<PlantToUnit>().PlaneEnemy.SetActive(false);
		else
			go.GetComponent<PlantToUnit>().PlaneMy.SetActive(false);
		
		UnitsAll.DelBuildNeutral(gameObject);
		Destroy(gameObject);
		
	}
	
	Invader_Left = Invader;

		
		
	}
}
