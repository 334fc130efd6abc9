/*
 * Handles string commands for a factory. Each unit command sets the cdTime of the Zavod timer and
 * the prefab for CreateUnit, and the timer is then reset. TochkaSbora instead gives the main
 * camera's Clicker a rally object.
 */
using UnityEngine;

public class MenuItemActions_3 : MonoBehaviour
{
	public GameObject UnitRed;
	public GameObject HummerRed;
	public GameObject TowerRed;
	public GameObject TankRed;
	public GameObject Zavod;
	public GameObject TochkaSbora;
	void OnSelect(string command)
	{
		if (command == "1")
		{
			return;
		}
		if (command == "2" || command == "Unit")
		{
			// Only the unit command also spawns one unit immediately at this object's position.
			Instantiate(UnitRed,transform.position,Quaternion.identity);
			
			Zavod.GetComponent<timer>().cdTime = 80;
			Zavod.GetComponent<CreateUnit>().UnitRed = UnitRed;
			
		}
		if (command == "3" )
		{
		
			Zavod.GetComponent<timer>().cdTime = 100;
			Zavod.GetComponent<CreateUnit>().UnitRed = HummerRed;
		}
		if (command == "4"  || command == "Tower")
		{
				
			Zavod.GetComponent<timer>().cdTime = 200;
			Zavod.GetComponent<CreateUnit>().UnitRed = TowerRed;
		}
		if (command == "5")
		{
				
			Zavod.GetComponent<timer>().cdTime = 120;
			Zavod.GetComponent<CreateUnit>().UnitRed = TankRed;
		}
		if (command == "TochkaSbora")
		{
			Camera.mainCamera.GetComponent<Clicker>().Tochka = TochkaSbora;
		}
		
		// Command "1" returns before reaching this, and unknown commands still reset the timer.
		if(command != "TochkaSbora")
		Zavod.GetComponent<timer>().ResetTimer();
	}
}
