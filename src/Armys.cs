using UnityEngine;

/// <summary>
/// A faction's units and what each costs to keep. Counts are saved under the object's name.
/// </summary>
public class Armys : MonoBehaviour {
	[System.Serializable]
	public class Maintenances
	{
		public int Food;
		public int Energy;
		public int Minerals;
		public int Technology;
		public int Money;
		public int Army;
	}
	[System.Serializable]
	public class Units
	{
		public Maintenances maintenances;
		public int CountUnits;
	}
	public Units[] Unit;

	void Awake () {
		for (int i = 0; i < Unit.Length; i++)
			Unit[i].CountUnits = PlayerPrefs.GetInt(name + "_Unit" + i, Unit[i].CountUnits);
	}
	public void SaveGame () {
		for (int i = 0; i < Unit.Length; i++)
			PlayerPrefs.SetInt(name + "_Unit" + i, Unit[i].CountUnits);
	}
}
