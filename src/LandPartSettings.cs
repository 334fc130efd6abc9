/*
 * Keeps one land's owner, attack state and stocks, restoring them from PlayerPrefs in Awake and
 * writing them back in OnDestroy, under keys that start with "LP_ID" plus ID_Land. Each move,
 * Nalog_Change draws the yields from the stocks. NumberMovesDeliveryMinus counts down an attack
 * and, when it runs out, hands the land to the attacker and repaints it in the new owner's colour.
 */
using UnityEngine;

/// <summary>
/// A land of the map: owner, attacker, yields and stocks, saved by ID_Land.
/// </summary>
public class LandPartSettings : MonoBehaviour {
	public FractionSettings Fract;
	public FractionSettings FractAtack;
	public bool AtackEnemy;
	public int ID_Land;
	public string SceneName;
	public bool capital;
	public GameObject money_em;
	public GameObject IconThisResource;
	public LandPartSettings[] border_area_LPS;
	public float army;
	public int LevelDifficulty;
	public int Award_mineral;
	public int Award_technology;
	public int Award_Money;
	//------------
	public bool Base_food_b;
	public bool Base_energy_b;
	public bool Base_mineral_b;
	public bool Base_technology_b;
	public float Base_technology;
	//------------
	public float Now_food;
	public float Now_energy;
	public float Now_mineral;
	public float Now_technology;
	public float Now_Money;
	//------------
	public float food;
	public float energy;
	public float mineral;
	public float technology;
	public float MoneyNalog;
	//------------
	public int NumberMovesDelivery = 3; //Ходов до сдачи атакующему
	public int NumberMovesDeliveryNow;

	void Awake () {
		string k = "LP_ID" + ID_Land;
		// The owner is found by the object name "Fraction_" + ID, so the faction must be active
		// and named so; with nothing saved, the inspector's Fract supplies the ID, so it must be
		// set. Land 3 reads "LP_ID3Fract".
		Fract = GameObject.Find("Fraction_" + PlayerPrefs.GetInt(k + "Fract", Fract.ID)).GetComponent<FractionSettings>();
		AtackEnemy = PlayerPrefs.GetInt(k + "AtackEnemy", AtackEnemy ? 1 : 0) == 1;
		// -1 means no attacker was saved and keeps the inspector's FractAtack.
		int a = PlayerPrefs.GetInt(k + "FractAtack", -1);
		if (a >= 0)
			FractAtack = GameObject.Find("Fraction_" + a).GetComponent<FractionSettings>();
		Now_food = PlayerPrefs.GetFloat(k + "Now_food", Now_food);
		Now_energy = PlayerPrefs.GetFloat(k + "Now_energy", Now_energy);
		Now_mineral = PlayerPrefs.GetFloat(k + "Now_mineral", Now_mineral);
		Now_technology = PlayerPrefs.GetFloat(k + "Now_technology", Now_technology);
		Now_Money = PlayerPrefs.GetFloat(k + "Now_Money", Now_Money);
		NumberMovesDeliveryNow = PlayerPrefs.GetInt(k + "NumberMoves", NumberMovesDelivery);
		SetColors();
	}
	void OnDestroy () {
		SaveGame();
	}
	public void SaveGame () {
		string k = "LP_ID" + ID_Land;
		PlayerPrefs.SetInt(k + "Fract", Fract.ID);
		PlayerPrefs.SetInt(k + "AtackEnemy", AtackEnemy ? 1 : 0);
		// The attacker is written only during an attack, when it is set.
		if (AtackEnemy)
			PlayerPrefs.SetInt(k + "FractAtack", FractAtack.ID);
		PlayerPrefs.SetFloat(k + "Now_food", Now_food);
		PlayerPrefs.SetFloat(k + "Now_energy", Now_energy);
		PlayerPrefs.SetFloat(k + "Now_mineral", Now_mineral);
		PlayerPrefs.SetFloat(k + "Now_technology", Now_technology);
		PlayerPrefs.SetFloat(k + "Now_Money", Now_Money);
		PlayerPrefs.SetInt(k + "NumberMoves", NumberMovesDeliveryNow);
	}
	public void SetColors () {
		GetComponent<tk2dSprite>().color = Fract.fraction_color;
	}
	/// <summary>
	/// A move's yield leaves the stock it comes from, never below 0.
	/// </summary>
	public void Nalog_Change () {
		if (Base_food_b)
			Now_food = Mathf.Max(0f, Now_food - food);
		if (Base_energy_b)
			Now_energy = Mathf.Max(0f, Now_energy - energy);
		if (Base_mineral_b)
			Now_mineral = Mathf.Max(0f, Now_mineral - mineral);
		if (Base_technology_b)
			Now_technology = Mathf.Max(0f, Now_technology - technology);
		// Money is taken from a capital, or from a land with no base resource; a land with a base
		// that is not a capital keeps its money.
		if (capital || !(Base_food_b || Base_energy_b || Base_mineral_b || Base_technology_b))
			Now_Money = Mathf.Max(0f, Now_Money - MoneyNalog);
	}
	/// <summary>
	/// While attacked, one of the land's moves passes; when none is left it goes to the attacker.
	/// </summary>
	public void NumberMovesDeliveryMinus () {
		if (!AtackEnemy)
			return;
		// Decrement first: with NumberMovesDelivery 2, the first call leaves 1 and returns, the
		// second reaches 0 and hands over the land, and the count then resets to 2.
		if (--NumberMovesDeliveryNow > 0)
			return;
		Fract = FractAtack;
		AtackEnemy = false;
		NumberMovesDeliveryNow = NumberMovesDelivery;
		SetColors();
	}
}
