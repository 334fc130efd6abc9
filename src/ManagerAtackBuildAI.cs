/*
 * Steers enemy units on a timer. Every LevelStrong seconds, AI reschedules itself and checks the
 * unit counts. With more than 1000 enemy units, all of them head to BaseTrasnsform. Otherwise, if
 * neutral buildings exist and obrabotka shows no pass running, OtpravkaUnitNetral visits the enemy
 * units one per LevelStrong seconds and sends each to the nearest neutral building other than the
 * previous pick.
 */
using UnityEngine;
using System.Collections;

public class ManagerAtackBuildAI : MonoBehaviour {
	public float LevelStrong = 1;
	public UnitManager UnitsAll;
	public IList BuildBlue;
	public IList BuildRed;
	public IList BuildNetral;	

	public Transform BaseTrasnsform;
	public Transform BaseTrasnsform2;
	public bool obrabotka;
	int count = 0;
	float dist = 10000;
	GameObject BuildNetralMinDist;
	GameObject lastObject;
	float newDist; 
	void Start () {
	UnitsAll = GameObject.Find("UnitManager").GetComponent<UnitManager>();
	StartCoroutine("AI");
	}
	IEnumerator AI () {
	yield return new WaitForSeconds(LevelStrong);
	// The next run is started before the check, so the loop continues even if ProverkaZdaniy
	// throws.
	StartCoroutine("AI");
		ProverkaZdaniy();
	}

	void ProverkaZdaniy(){
	if(UnitsAll.allUnitsListEnemy.Count > 1000)
	{	
		foreach(GameObject go  in UnitsAll.allUnitsListEnemy){
		
		go.SendMessage("StartPathAI",BaseTrasnsform.position);
		

		}
	}
	else
	{
	if(UnitsAll.BuildNeutral.Count > 0 && !obrabotka)
		StartCoroutine("OtpravkaUnitNetral");
	}	
	}
	
	IEnumerator OtpravkaUnitNetral()
		{
		Debug.Log ("NEUTRAL COUNT = " + UnitsAll.BuildNeutral.Count);
		count = 0;
		obrabotka = true;
		if(UnitsAll.BuildNeutral.Count > 0 && UnitsAll.allUnitsListEnemy.Count > 0)
		{
		dist = 10000;
		// A copy, as units die during the waits.
		foreach(GameObject go  in UnitsAll.allUnitsListEnemy.ToArray()){
				yield return new WaitForSeconds(LevelStrong);
				if(go == null) continue;
				dist = 10000;
				foreach(GameObject goB in UnitsAll.BuildNeutral)	
					{
					newDist=Vector3.Distance(go.transform.position,goB.transform.position);
					// Skipping lastObject spreads consecutive units over different buildings.
					// Because BuildNetralMinDist is a field, the previous pick is reused when
					// every candidate is skipped, e.g. with a single building all units still go
					// to it.
					if(newDist < dist && lastObject  != goB )
					{
						dist = newDist;	
						
						BuildNetralMinDist = goB;
						
					}
					}
					lastObject = BuildNetralMinDist;
					if(lastObject != null)
					go.SendMessage("StartPathAI",lastObject.transform.position);
			
			}

		}
		obrabotka = false;
	}

void OtpravkaUnitRed()
		{

		}

}
