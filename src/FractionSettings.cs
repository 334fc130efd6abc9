/*
 * Holds one faction's state on the strategy map and runs its turn logic. That state covers
 * resources, per-move income, level and points, action points, owned regions and diplomatic
 * standing with every other faction. Awake restores the saved values from PlayerPrefs, and Start
 * builds the owned-region list and computes income. After that, capture_territory starts each
 * move: it refreshes regions, grants income and resets action points, and for AI factions it also
 * rolls attacks on bordering regions. Player actions such as capturing, alliance, trade, rewarded
 * ads and unit purchases all spend or add to the same fields and end with SaveGame, which also
 * refreshes the player's HUD labels.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections.Generic;
using System.Linq;	
using UnityEngine.UI;

public class FractionSettings : MonoBehaviour {
	#region Вспомогательные параметры (Опасная зона)
	/// <summary>
	/// Unity Ads placement id for the non-rewarded video; ShowAds uses it only when BuyRewarwed is
	/// false.
	/// </summary>
	public string ADSVideo="defaultVideoAndPictureZone";
	public string ADSVideoRewarwed="rewardedVideo";
	/// <summary>
	/// Holds the placement actually shown, or the literal text "null" when neither Unity Ads
	/// placement was ready; ShowAds tests that text to choose the fallback network, and it is
	/// appended to analytics labels.
	/// </summary>
	public string AdsShowVideo;
	public Advertising AD;
	/// <summary>
	/// Names the pending reward ("money" or "minerals"); OnAdsComplete and the fallback path both
	/// read it to decide what to grant.
	/// </summary>
	public string award =  string.Empty;
	public bool BuyRewarwed = true;
	/// <summary>
	/// Standing toward one other faction. A count above zero means the union or trade is active for
	/// that many more moves. UnionsTradeCalc treats -1 as permanent and never counts it down. The
	/// bool flags are set alongside the counts, and LoadGame rebuilds them from the counts.
	/// </summary>
	[System.Serializable]
	public class StatusFraction  
	{
		public FractionSettings fract;
		public bool union = false;
		public int number_moves_union = 0;
		public bool trade = false;
		public int number_moves_trade = 0;
	}
	[System.Serializable]
	public class StatisticForMy  
	{
		public int Unit = 0;
		public int Car = 0;
		public int Tank = 0;
		public int Robot =0 ;
		public int Tower = 0;
		public int Money =0;
		public int Mineral = 0;
		public int Tech = 0;


	}
	
	[System.Serializable]
	public class StatisticForEnemy  
	{
		public int Unit = 0;
		public int Car = 0;
		public int Tank =0;
		public int Robot = 0;
		public int Tower = 0;
		public int Money = 0;
		public int Mineral = 0;
		public int Tech = 0;


	}
	/// <summary>
	/// Both statistic fields use the enemy statistics type.
	/// </summary>
	public StatisticForEnemy StatEnemy;
	public StatisticForEnemy StatMy;
	/// <summary>
	/// One entry per other faction. SaveGame and LoadGame key entries by their array index, not by
	/// the other faction's ID, so reordering this array in the inspector reattaches saved diplomacy
	/// to different factions.
	/// </summary>
	public StatusFraction[] StatusFractions;
	/// <summary>
	/// Part of every PlayerPrefs key this faction saves under, and matched against
	/// LandPartSettings.Fract.ID to decide ownership. InfoView skips all work for ID 0.
	/// </summary>
	public int ID=0;
	public int PointFraction =0;
	public int NextLevelPointFraction;
	public bool PlayerControl;
	public Color fraction_color;
	public string Fraction_Name =  string.Empty;
	public int LevelFraction = 1;
	/// <summary>
	/// Set to LevelFraction + 3 by SetMoveCount; remaining_attacks is the value actually spent by
	/// attacks and diplomacy.
	/// </summary>
	public float count_attacks = 0f;
	public float remaining_attacks = 0f;
	public float MAX_count_attacks = 1f;
	public SelectMapPart GlobalMapParts;
	#endregion
	//------------
	public float food=0;   
	public float energy = 0;
	public float mineral = 0;
	public float technology = 0;
	public float money = 0;
	//------------
	public float food_plus=0;   
	public float energy_plus = 0; 
	public float mineral_plus = 0;
	public float technology_plus = 0;
	public float money_plus = 0;
	public int army_plus = 0;
	//------------
	//---------------ARMY___------------
	public int Army = 5; //Кол-во войска
	public int Strong = 5;
	/// <summary>
	/// Reset to false for each border region the AI inspects in capture_territory, and set true
	/// only when that region belongs to another faction and is not a capital.
	/// </summary>
	public bool attac_union = false; //Атака или ракруитинг при ходе ии
	
	public GameObject FractPictures;

	private int counter=0;
	public GameObject TerrytoriOfCapyralFraction;
	/// <summary>
	/// Rebuilt from the global map by SearchLandParts; income, AI attacks and the defeated check in
	/// InfoView all read this list, so it must be refreshed after any ownership change.
	/// </summary>
	public List <LandPartSettings> _LandParts=new List<LandPartSettings>();
	public GUIControlPanel GUIControlPanel;
	public GUIControl GUIControl;
	public float precentWinMy = 0f;
	public float precentWinVrag = 0f;
	public Armys ArmyFraction;
	public Armys ArmyFraction_2;
	public Armys ArmyFraction_3;
	public Armys ArmyFraction_4;
	/// <summary>
	/// The army whose unit counts SetSolder1Info raises and saves; it is not assigned anywhere else
	/// here.
	/// </summary>
	public Armys ArmyFraction_temp;
	public TutorialManager TU;

	public tk2dTextMesh TextActionPoint;
	public tk2dTextMesh TextMoney;
	public tk2dTextMesh TextMineral;
	public tk2dTextMesh TextTechnology;
	public tk2dTextMesh TextLevel;
	public tk2dTextMesh TextName;
	public tk2dTextMesh TextPoint;

	//------------------------------

	void Awake () {
		// Both GUI components are taken from the same scene object named "GUIControlPanel"; Awake
		// throws if that object is missing.
		GUIControlPanel = GameObject.Find ("GUIControlPanel").GetComponent<GUIControlPanel> ();
		GUIControl =GameObject.Find ("GUIControlPanel").GetComponent<GUIControl> ();
		// Runs in Awake so saved values are in place before Start computes income from them. ID
		// and StatusFractions come from serialized inspector data, which is already set at this
		// point.
		LoadGame ();
	}
	//---------------------
	void Start()
	{


		// Start runs in this order: the region list is built first, then income and the faction
		// picture are computed from it.
		AD= FindObjectOfType<Advertising> ();

		SearchLandParts ();
		SetMoveCount ();
		treasury_account();
		InfoView ();
	}
	/// <summary>
	/// Both buy methods only record which reward to grant, then ShowAds decides which ad network
	/// delivers it.
	/// </summary>
	void BuyFreeMoney()
	{
		award= "money";
		ShowAds();

	}
	void BuyFreeMinerals()
	{
		award= "minerals";
		ShowAds ();
	}
	/// <summary>
	/// These two methods grant the same amounts as OnAdsComplete. Their names are the strings
	/// ShowAds passes to the fallback Advertising component.
	/// </summary>
	void FreeMoney()
	{
		AddPlayerGold (500);	
	}

	void FreeMinerals()
	{
		AddPlayerMineral (3000);

	}
	/// <summary>
	/// Tries Unity Ads first: the rewarded placement when BuyRewarwed is true, otherwise the plain
	/// one. A placement is used only if it reports ready. If nothing was shown, AdsShowVideo stays
	/// "null" and the request goes to the Advertising component, which is told to target this
	/// object.
	/// </summary>
	public void ShowAds()
	{

		ZRAnalytics.SendData ("Реклама", "UnityAds", "Request", 0);
		AdsShowVideo = "null";
		if(BuyRewarwed)
		{
			// pause = true pauses the game while the video plays, and the result goes to
			// OnAdsComplete.
			if(Advertisement.isReady(ADSVideoRewarwed)){AdsShowVideo=ADSVideoRewarwed; Advertisement.Show(ADSVideoRewarwed, new ShowOptions { pause = true,resultCallback= OnAdsComplete }); }
			
		}
		else if(Advertisement.isReady(ADSVideo)){AdsShowVideo=ADSVideo; Advertisement.Show(ADSVideo, new ShowOptions { pause = true,resultCallback= OnAdsComplete });}
		
		if(AdsShowVideo=="null")
		{
			
			ZRAnalytics.SendData ("Реклама", "UnityAds", "Null", 0);
			ZRAnalytics.SendData ("Реклама", "Chartboost", "Request", 0);
			// The message names are set only for the two known award values; any other award
			// leaves MessageAds unchanged.
			AD.TargetAds=gameObject;
			if(award == "money")
			{
				AD.MessageAds="FreeMoney";
			}
			if(award == "minerals")
			{
				AD.MessageAds="FreeMinerals";
			}
			AD.VideoShowHZ();
		}
		else
		{

			ZRAnalytics.SendData ("Реклама", "UnityADS", "Show"+AdsShowVideo, 0);
		}
	}
	/// <summary>
	/// Grants the reward only when the viewer watched to the end. A Skipped or Failed result grants
	/// nothing. The award field picks the amount: 500 money or 3000 minerals.
	/// </summary>
	private void OnAdsComplete(ShowResult result) {
		
		Debug.Log("OnAdsComplete:"+result);
		if(result==ShowResult.Finished)
		{
			
			if(award == "money")
			{
				AddPlayerGold (500);
			}			
			if(award == "minerals")
			{
				AddPlayerMineral (3000);
				
			}
			ZRAnalytics.SendData ("Реклама", "UnityAds", "Complete"+AdsShowVideo+"_BANK_"+award, 0);
		}
	} 
	/// <summary>
	/// One-time bonus of 1000 money and 5000 minerals. The default "nos" is replaced by "YES" after
	/// the grant, so later calls find the key set and do nothing.
	/// </summary>
	public void SetAwardVoid()
	{
		if(PlayerPrefs.GetString("Voited","nos")=="nos")
		{
			ZRAnalytics.SendData ("Voited", "Window", "Show", 1);
			PlayerPrefs.SetString("Voited","YES");
			AddPlayerGold (1000);
			AddPlayerMineral(5000);
		}
	}
	/// <summary>
	/// Each Add method saves right away, so the reward survives even if the scene is torn down
	/// before the next save.
	/// </summary>
	public void AddPlayerGold(int m)
	{
		money+=m;
		SaveGame ();
	}	
	public void AddPlayerMineral(int m)
	{
		mineral+=m;
		SaveGame ();
	}
	public void AddPlayerTechnology(int m)
	{
		technology+=m;
		SaveGame ();
	}
	
	void OnDestroy()
	{
		print("Script was destroyed");
		SaveGame ();
	}
	/// <summary>
	/// Keys are "ST_ID" + ID + field name; for faction 2, level is stored under
	/// "ST_ID2LevelFraction". Diplomacy keys add the array index, so entry 1 of faction 2 uses
	/// "ST_ID2_F_ID1_NumberMoveUnion". Only the counts are saved; the union and trade bools are
	/// rebuilt on load.
	/// </summary>
	public void SaveGame()
	{
		for(int i =0; i<= StatusFractions.Length-1;i++)
		{
			
			PlayerPrefs.SetInt ("ST_ID"+ID.ToString()+"_F_ID"+i.ToString()+"_NumberMoveUnion", StatusFractions[i].number_moves_union);
			PlayerPrefs.SetInt ("ST_ID"+ID.ToString()+"_F_ID"+i.ToString()+"_NumberMoveTrade", StatusFractions[i].number_moves_trade);
		}		

		PlayerPrefs.SetInt ("ST_ID"+ID.ToString()+"LevelFraction", LevelFraction);
		
		PlayerPrefs.SetInt ("ST_ID"+ID.ToString()+"PointFraction", PointFraction);
		
		PlayerPrefs.SetInt ("ST_ID"+ID.ToString()+"NextLevelPointFraction", NextLevelPointFraction);
		
		
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"count_attacks", count_attacks);
		
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"MAX_count_attacks", MAX_count_attacks);
		
		PlayerPrefs.SetInt ("ST_ID"+ID.ToString()+"Army", Army);
		
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"remaining_attacks", remaining_attacks);
		
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"food", food);
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"energy", energy);
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"mineral", mineral);
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"technology", technology);
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"money", money);
		
		
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"food_plus", food_plus);
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"energy_plus", energy_plus);
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"mineral_plus", mineral_plus);
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"technology_plus", technology_plus);
		PlayerPrefs.SetFloat ("ST_ID"+ID.ToString()+"money_plus", money_plus);
		PlayerPrefs.SetInt ("ST_ID"+ID.ToString()+"army_plus", army_plus);



		// The player's faction also refreshes its HUD here, so every caller of SaveGame doubles as
		// a display update. The tk2d text meshes need Commit() before a changed text shows.
		if (PlayerControl)	
		{
			TextActionPoint.text = remaining_attacks.ToString();
			TextMoney.text = money.ToString();
			TextMineral.text = mineral.ToString();
			TextTechnology.text = 	technology.ToString();
			TextLevel.text = LevelFraction.ToString();
			// Past level 15 the points-to-next-level label is hidden. LoadGame sets this label's
			// text but never reactivates it.
			if(LevelFraction<=15)
				TextPoint.text = PointFraction.ToString()+"/"+NextLevelPointFraction.ToString();
			else
				TextPoint.gameObject.SetActive(false);
			TextActionPoint.Commit();
			TextMoney.Commit();
			TextMineral.Commit();
			TextTechnology.Commit();
			TextLevel.Commit();
			TextPoint.Commit();



		}
	}
	/// <summary>
	/// Restores everything SaveGame writes, under the same keys. Most reads fall back to the value
	/// already in the field, so a fresh install keeps the inspector defaults.
	/// </summary>
	void LoadGame()
	{
		Debug.Log ("-----------LOADING");
		for(int i =0; i<= StatusFractions.Length-1;i++)
		{
			
			StatusFractions[i].number_moves_union = PlayerPrefs.GetInt ("ST_ID"+ID.ToString()+"_F_ID"+i.ToString()+"_NumberMoveUnion");
			StatusFractions[i].number_moves_trade = PlayerPrefs.GetInt ("ST_ID"+ID.ToString()+"_F_ID"+i.ToString()+"_NumberMoveTrade");
			
			// Only the counts are stored, so the union and trade flags are derived from them: a
			// count above zero means active.
			if(StatusFractions[i].number_moves_union > 0) 
				StatusFractions[i].union=true; else StatusFractions[i].union=false;
			
			if(StatusFractions[i].number_moves_trade > 0) 
				StatusFractions[i].trade=true; else StatusFractions[i].trade=false;
		}		
		
		
		// These reads fall back to the current inspector values; count_attacks, MAX_count_attacks
		// and remaining_attacks below have no fallback and read as 0 when the key is missing.
		LevelFraction = PlayerPrefs.GetInt ("ST_ID"+ID.ToString()+"LevelFraction",LevelFraction);
		
		PointFraction = PlayerPrefs.GetInt ("ST_ID"+ID.ToString()+"PointFraction",PointFraction);
		
		NextLevelPointFraction = PlayerPrefs.GetInt ("ST_ID"+ID.ToString()+"NextLevelPointFraction",NextLevelPointFraction);
		
		
		count_attacks = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"count_attacks");
		
		MAX_count_attacks = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"MAX_count_attacks");
		
		Army = PlayerPrefs.GetInt ("ST_ID"+ID.ToString()+"Army",Army);
		
		remaining_attacks = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"remaining_attacks");
		
		food = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"food",food);
		energy = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"energy",energy);
		mineral = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"mineral",mineral);
		technology = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"technology",technology);
		money = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"money",money);
		if(money<0)
			money = -1f * money * 2;
		
		food_plus = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"food_plus",food_plus);
		energy_plus = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"energy_plus",energy_plus);
		mineral_plus = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"mineral_plus",mineral_plus);
		technology_plus = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"technology_plus",technology_plus);
		money_plus = PlayerPrefs.GetFloat ("ST_ID"+ID.ToString()+"money_plus",money_plus);
		army_plus = PlayerPrefs.GetInt ("ST_ID"+ID.ToString()+"army_plus",army_plus);
		if (PlayerControl)	
		{

			TextActionPoint.text = remaining_attacks.ToString();
			TextMoney.text = money.ToString();
			TextMineral.text = mineral.ToString();
			TextTechnology.text = technology.ToString();
			TextLevel.text = LevelFraction.ToString();
			TextPoint.text = PointFraction.ToString()+"/"+NextLevelPointFraction.ToString();

			TextActionPoint.Commit();
			TextMoney.Commit();
			TextMineral.Commit();
			TextTechnology.Commit();
			TextLevel.Commit();
			TextPoint.Commit();

		}



	}
	
	/// <summary>
	/// Rebuilds the owned list and army_plus from scratch, so it can be called repeatedly.
	/// </summary>
	public void SearchLandParts()// all parts of land of fraction
	{
	

		
		// Both outputs are reset first, so the list and army total reflect only the current map.
		// Each owned region's army value is rounded and summed: regions with army 2.4 and 3.6 give
		// 2 + 4 = 6.
		army_plus = 0;
		_LandParts.Clear();
		
		foreach(LandPartSettings item in GlobalMapParts.LandParts)
		{
			// Ownership is decided by comparing the region's faction ID with this ID, not by
			// object identity.
			if(item.Fract.ID== ID)
			{
				_LandParts.Add(item);
				army_plus += Mathf.RoundToInt (item.army);
			}
		}
	}
	
	/// <summary>
	/// With LevelFraction 2 this gives 5.
	/// </summary>
	public void SetMoveCount()
	{
		count_attacks = LevelFraction + 3;
	}
	
	/// <summary>
	/// Handles the player's click-to-capture on the region currently selected by the SelectMapPart
	/// on the main camera. One action point is spent per attempt. A roll of 0..99 wins when it is
	/// at or below precentWinMy, so a 50% chance succeeds on 51 of 100 values.
	/// </summary>
	public void capture_this_territory()
	{

		if(PlayerControl)
		{
			if(remaining_attacks <=0)
			{
				GUIControlPanel.ShowMove ();
				return;
			}
			else
			{
				
				LandPartSettings _landPartSettingsTemp = Camera.main.gameObject.GetComponent<SelectMapPart>().SelectedLandSettings;
				
				remaining_attacks-=1;
				precent_atack (_landPartSettingsTemp);
				
				int atack_roll = Random.Range(0,100);
				if(atack_roll <=precentWinMy)
				{
					
					// On success the region switches owner to this faction and is recoloured,
					// earning 2 points; a failed attempt still earns 1.
					_landPartSettingsTemp.Fract = GetComponent<FractionSettings>();
					_landPartSettingsTemp.SetColors();
					SetPoints(1);
				}
				else
				{
					SetPoints(2);
				}
				// These follow the owner change in this order: the region list is rebuilt before
				// income and army are recomputed from it.
				SearchLandParts ();
				treasury_account ();
				SetArmySum();
				InfoView ();
				GUIControlPanel.Close_DialogCapture_Info();
				
			}
		}
		SaveGame ();
	}
	
	/// <summary>
	/// Runs at the start of this faction's move. The early return leaves a faction with no regions
	/// out of the move entirely. For the player it grants region minerals and resets action points
	/// to LevelFraction * 3. For the AI it spends exactly 2 attacks on bordering foreign regions,
	/// then applies income to the stockpiles.
	/// </summary>
	public void capture_territory()// atack all you can
	{
		
		if(_LandParts.Count <=0)
			return;
		
		// Refreshing first makes the mineral grant and the AI loop see current ownership after
		// other factions' moves.
		SearchLandParts ();
		// The player gains 50 minerals per owned region once a move: 4 regions give 200.
		if(PlayerControl)
		{
			AddPlayerMineral(_LandParts.Count*50);
			Debug.Log("--------ADDDDDDDDD MONEY");
		}
		
		remaining_attacks =LevelFraction*3;

		
		if(!PlayerControl)
		{
			// The AI ignores the level-based budget just set and always gets 2 attacks per move.
			remaining_attacks=2;
			foreach(LandPartSettings _landPartSettingsTemp in _LandParts)
			{
				// continue rather than break: the loops keep iterating but do nothing once attacks
				// run out.
				if(remaining_attacks<=0){continue;}
				foreach (LandPartSettings _border_LPS in _landPartSettingsTemp.border_area_LPS) 
				{
					if(remaining_attacks<=0){continue;}
					attac_union = false;
					if(_border_LPS.Fract.ID !=ID && _border_LPS.capital == false)
					{
						attac_union = true; //атака
					}
					
					if(attac_union == true)
					{	
						remaining_attacks-=1;
						precent_atack(_border_LPS);
						
						// AI success chance depends on Strong, not on the percentage just
						// computed: a roll of 0..299 wins when at most 30 * Strong. With Strong 5,
						// 0..150 wins, which is 151 of 300 values. precent_atack still updates the
						// shared percentage fields.
						int atack_roll = Random.Range(0,300);
						if(atack_roll <= 30 * Strong)
						{
							// A successful AI attack does not change the owner here. It only flags
							// the region with AtackEnemy and the attacking faction, and the
							// region's own code acts on those flags.
							_border_LPS.AtackEnemy = true;
							_border_LPS.FractAtack = GetComponent<FractionSettings>();
							
							SetPoints(1);
						}
						else
						{
							SetPoints(2);
						}
						
					}
				}//ненасытная пожиратель земель
			}
			// Refreshing after the loops keeps _LandParts unchanged while the foreach is running
			// over it.
			SearchLandParts (); 	
			SetMoveCount();
		}
		treasury_account ();
		// Income is recomputed before it is added, so stockpiles grow by the current per-move
		// amounts.
		SetResourcesSum();
		InfoView ();
		SaveGame ();
	}
	
	/// <summary>
	/// Splits 100% between the two sides by level ratio, halved, so equal levels give 50/50. Self
	/// level 2 against level 4: enemy gets 100 - (2/4/2*100) = 75 and self gets 25. Self level 4
	/// against level 2: self gets 100 - (2/4/2*100) = 75. The float cast keeps the division from
	/// truncating to zero.
	/// </summary>
	public void precent_atack (LandPartSettings go_LPS)
	{
		precentWinMy = 0f;//--------MY
		precentWinVrag = 0f;
		
		if(go_LPS.Fract.LevelFraction > LevelFraction)
		{
			precentWinVrag = 100f - ((float)LevelFraction/go_LPS.Fract.LevelFraction/2*100);
			precentWinMy =100f - precentWinVrag;
		}
		else
		{
			precentWinMy =100f - ((float)go_LPS.Fract.LevelFraction/LevelFraction/2*100);
			precentWinVrag = 100f - precentWinMy;
		}
		
	}
	/// <summary>
	/// Same level-ratio formula as precent_atack, taking the other faction directly; the diplomacy
	/// rolls compare against precentWinMy.
	/// </summary>
	public void precent_union (FractionSettings go_fract)
	{
		precentWinMy = 0f;
		
		precentWinVrag = 0f;
		
		if(go_fract.LevelFraction > LevelFraction)
		{
			precentWinVrag = 100f - ((float)LevelFraction/go_fract.LevelFraction/2*100);
			precentWinMy =100f - precentWinVrag;
		}
		else
		{
			precentWinMy =100f - ((float)go_fract.LevelFraction/LevelFraction/2*100);
			precentWinVrag = 100f - precentWinMy;
		}
		
	}	
	public void update_terrytory()
	{
		
	}
	
	public void AtackLandMinusHod()
	{
		foreach (LandPartSettings _landPartSettingsTemp in _LandParts) 
		{			
			_landPartSettingsTemp.NumberMovesDeliveryMinus();
		}
	}
	
	/// <summary>
	/// Rebuilds per-move income from zero over the owned regions. Nalog_Change is called on every
	/// listed region before the ownership check. A resource counts only if the region has that base
	/// and its current stock is above zero. Money tax comes only from capitals or from regions with
	/// no resource base at all.
	/// </summary>
	public void treasury_account()//налоги и доходы
	{
		food_plus = 0;
		energy_plus = 0;
		mineral_plus = 0;
		technology_plus = 0;
		money_plus = 0;
		
		foreach (LandPartSettings _landPartSettingsTemp in _LandParts) 
		{
			_landPartSettingsTemp.Nalog_Change ();
			if(_landPartSettingsTemp.Fract.ID == ID)
			{
				if(_landPartSettingsTemp.Base_food_b && _landPartSettingsTemp.Now_food >0)
					food_plus += _landPartSettingsTemp.food;
				if(_landPartSettingsTemp.Base_energy_b && _landPartSettingsTemp.Now_energy >0)
					energy_plus += _landPartSettingsTemp.energy;
				if(_landPartSettingsTemp.Base_mineral_b  && _landPartSettingsTemp.Now_mineral >0)
					mineral_plus += _landPartSettingsTemp.mineral;
				if(_landPartSettingsTemp.Base_technology_b && _landPartSettingsTemp.Now_technology >0)
					technology_plus += _landPartSettingsTemp.technology;
				if(_landPartSettingsTemp.capital || (!_landPartSettingsTemp.capital && !_landPartSettingsTemp.Base_technology_b && !_landPartSettingsTemp.Base_mineral_b && !_landPartSettingsTemp.Base_energy_b && !_landPartSettingsTemp.Base_food_b ) )
				{
					if(_landPartSettingsTemp.Now_Money>0)
						money_plus += _landPartSettingsTemp.MoneyNalog;
				}
				
			}
		}
		
		SaveGame();
	}
	/// <summary>
	/// Applies the per-move income to the stockpiles. Army is handled separately by SetArmySum.
	/// </summary>
	void SetResourcesSum()
	{
		food += food_plus;
		energy += energy_plus;
		mineral += mineral_plus;
		technology += technology_plus;
		money += money_plus;
	}
	/// <summary>
	/// Only the player's army grows here; AI factions keep army_plus in the field without adding
	/// it.
	/// </summary>
	public void SetArmySum()// создание юнитов
	{
		
		if(PlayerControl)
		{
			Army += army_plus;
		}

	}
	/// <summary>
	/// Runs once per move over every relation. Trade ends when its count reaches 0: 1 becomes 0 and
	/// is cleared. A union ends only once its count goes below zero: 1 becomes 0 and stays active,
	/// and 0 becomes -1 and is cleared. Ending a union also ends trade with that faction.
	/// </summary>
	void UnionsTradeCalc()//подсчет союзничества диплома а при минус1- пермаментно пока кто-то его не запорет
	{
		
		for(int i = 0; i <= StatusFractions.Length-1; i++)
		{
			if(StatusFractions[i].number_moves_trade != -1)
			{
				StatusFractions[i].number_moves_trade-=1;
				if(StatusFractions[i].number_moves_trade <= 0)
				{
					StatusFractions[i].number_moves_trade=0;
					StatusFractions[i].trade = false;
				}
			}
			if(StatusFractions[i].number_moves_union != -1)
			{
				StatusFractions[i].number_moves_union -=1;
				if(StatusFractions[i].number_moves_union <0)
				{
					StatusFractions[i].number_moves_union = 0;
					StatusFractions[i].union= false;
					
					StatusFractions[i].number_moves_trade=0;
					StatusFractions[i].trade = false;
				}
				
			}
		}
	}
	
	/// <summary>
	/// AI trade attempt. Random.Range(1,3) on ints returns 1 or 2, so it runs on half of calls.
	/// Only allies with land are considered, each success costs one action point, and a faction can
	/// only trade with one owning no more regions than itself.
	/// </summary>
	void TradeBot()
	{
		if(Random.Range (1,3) == 2)
		{
			if(remaining_attacks>=1)
				for(int i = 0; i<= StatusFractions.Length-1; i++)
				{		            	
					if(remaining_attacks <= 0){continue;}
					if(StatusFractions[i].union && StatusFractions[i].fract._LandParts.Count >0)
					{				
						
						precent_union(StatusFractions[i].fract);
						
						int roll_my = UnityEngine.Random.Range(0,100);
						if(roll_my <= precentWinMy)
						{
							
							if(_LandParts.Count >= StatusFractions[i].fract._LandParts.Count)
							{
								remaining_attacks-=1;
								
								// An int Range excludes its upper bound, so trade lasts 2 to 9
								// moves.
								int StatusFractions_number_moves_trade = UnityEngine.Random.Range(2,10);
								
								
								StatusFractions[i].trade = true;
								StatusFractions[i].number_moves_trade = StatusFractions_number_moves_trade;
								
								// The agreement is mirrored into the partner's entry for this
								// faction, so both sides hold the same flag and count.
								for(int i2 = 0; i2<= StatusFractions[i].fract.StatusFractions.Length-1; i2++)
								{
									if(StatusFractions[i].fract.StatusFractions[i2].fract.ID == ID)
									{
										StatusFractions[i].fract.StatusFractions[i2].trade = true;
										StatusFractions[i].fract.StatusFractions[i2].number_moves_trade = StatusFractions_number_moves_trade;
									}
									
								}
							}
							
						}
					}
					
				}
		}
		
		SaveGame ();
	}
	
	/// <summary>
	/// Same flow as TradeBot but for factions not yet allied, setting union instead of trade, also
	/// for 2 to 9 moves.
	/// </summary>
	void UnionsBot()
	{
		if(Random.Range (1,3) == 2)
		{
			if(remaining_attacks>=1)
				for(int i = 0; i<= StatusFractions.Length-1; i++)
				{
					
					if(remaining_attacks <= 0){continue;}
					if(!StatusFractions[i].union && StatusFractions[i].fract._LandParts.Count >0)
					{				
						
						precent_union(StatusFractions[i].fract);
						
						int roll_my = UnityEngine.Random.Range(0,100);
						
						if(roll_my <= precentWinMy)
						{
							
							if(_LandParts.Count >= StatusFractions[i].fract._LandParts.Count)
							{	
								remaining_attacks-=1;
								
								int StatusFractions_number_moves_union = UnityEngine.Random.Range(2,10);
								
								StatusFractions[i].union = true;
								StatusFractions[i].number_moves_union = StatusFractions_number_moves_union;
								
								
								
								for(int i2 = 0; i2<= StatusFractions[i].fract.StatusFractions.Length-1; i2++)
								{
									if(StatusFractions[i].fract.StatusFractions[i2].fract.ID == ID)
									{
										StatusFractions[i].fract.StatusFractions[i2].union = true;
										StatusFractions[i].fract.StatusFractions[i2].number_moves_union = StatusFractions_number_moves_union;
									}
									
								}
							}
							
						}
					}

				}
		}
		
		SaveGame ();
	}
	/// <summary>
	/// The 5 and 10 variants give agreement length in moves. The 5 variant doubles the success
	/// chance, and the 10 variant needs at least 500 money.
	/// </summary>
	void UnionsMove5()
	{
		UnionsPlayer (5);
	}
	void UnionsMove10()
	{
		UnionsPlayer (10);
	}
	
	void TradeMove5()
	{
		TradePlayer (5);
	}
	void TradeMove10()
	{
		TradePlayer (10);
	}
	
	/// <summary>
	/// The player's trade offer to the faction open in the talk dialog, which must already be an
	/// ally. Success needs the roll and at least as many regions as the partner, then mirrors the
	/// deal on the partner's side and reopens the dialog. No action point is deducted here; with
	/// none left, the move dialog is shown instead.
	/// </summary>
	void TradePlayer(int UnionMove)
	{

		
		if(remaining_attacks>=1)
		{
			for(int i = 0; i<= StatusFractions.Length-1; i++)
			{
				
				if(remaining_attacks <= 0){continue;}
				
				if(UnionMove ==10 && money -500 <0)
					continue;
				
				
				if(StatusFractions[i].union && StatusFractions[i].fract == GUIControlPanel.DWTalkFractions.FractTalk)
				{				
					
					
					precent_union(StatusFractions[i].fract);
					
					
					// Doubling can push the chance to 100 or more, which then always wins the
					// roll.
					if(UnionMove ==5)
						precentWinMy = precentWinMy * 2;
					
					
					int roll_my = UnityEngine.Random.Range(0,100);
					
					if(roll_my <= precentWinMy)
					{
						
						if( _LandParts.Count >= StatusFractions[i].fract._LandParts.Count)
						{					
							
							StatusFractions[i].trade = true;
							
							StatusFractions[i].number_moves_trade = UnionMove;
							
							
							
							for(int i2 = 0; i2<= StatusFractions[i].fract.StatusFractions.Length-1; i2++)
							{
								if(StatusFractions[i].fract.StatusFractions[i2].fract.ID == ID)
								{
									
									StatusFractions[i].fract.StatusFractions[i2].trade = true;
									StatusFractions[i].fract.StatusFractions[i2].number_moves_trade = UnionMove;
									GUIControlPanel.Open_TalkFract(StatusFractions[i].fract, true, true);	
								}
								
							}
						}
						
					}
					else
					{
						
					}
				}
				else{
					// This test can only pass when the first condition was false for another
					// reason, so in practice it only logs.
					if(StatusFractions[i].union && StatusFractions[i].fract == GUIControlPanel.DWTalkFractions.FractTalk)
					{
						
						Debug.Log("Union will be Open");
					}
				}
			}
		}
		else
		{
			GUIControlPanel.ShowMove ();
			
		}
		
		SaveGame ();
		InfoView ();
		
	}
	/// <summary>
	/// Same flow as TradePlayer but for a faction not yet allied, setting the union flag and count
	/// on both sides.
	/// </summary>
	void UnionsPlayer(int UnionMove)
	{

		if(remaining_attacks>=1)
		{
			for(int i = 0; i<= StatusFractions.Length-1; i++)
			{
				
				if(remaining_attacks <= 0){continue;}
				
				if(UnionMove == 10 && money - 500 < 0)
					continue;
				
				
				if(!StatusFractions[i].union && StatusFractions[i].fract == GUIControlPanel.DWTalkFractions.FractTalk)
				{				
					
					
					precent_union(StatusFractions[i].fract);
					
					
					if(UnionMove ==5)
						precentWinMy = precentWinMy * 2;
					
					
					int roll_my = UnityEngine.Random.Range(0,100);
					
					if(roll_my <= precentWinMy)
					{
						
						if( _LandParts.Count >= StatusFractions[i].fract._LandParts.Count)
						{					
							
							StatusFractions[i].union = true;
							
							StatusFractions[i].number_moves_union = UnionMove;
							
							
							
							for(int i2 = 0; i2<= StatusFractions[i].fract.StatusFractions.Length-1; i2++)
							{
								if(StatusFractions[i].fract.StatusFractions[i2].fract.ID == ID)
								{
									
									StatusFractions[i].fract.StatusFractions[i2].union = true;
									StatusFractions[i].fract.StatusFractions[i2].number_moves_union = UnionMove;

									GUIControlPanel.Open_TalkFract(StatusFractions[i].fract, true, true);							
								}
								
							}
						}
						
					}
					else
					{
						
					}
				}
				else{
					if(StatusFractions[i].union && StatusFractions[i].fract == GUIControlPanel.DWTalkFractions.FractTalk)
					{
						
						Debug.Log("Union will be Open");
					}
				}
			}
		}
		else
		{
			GUIControlPanel.ShowMove ();
			
		}
		
		SaveGame ();
		InfoView ();
		
	}
	
	/// <summary>
	/// Opens the talk dialog for this faction, closing the other info panels first. The last
	/// argument becomes false when any player-controlled faction listed here lacks a union with
	/// this one.
	/// </summary>
	void SetFractDialog()
	{
		bool PlayerControl_fraction = true;
		for(int i = 0; i<= StatusFractions.Length-1; i++)
		{
			if(StatusFractions[i].fract.PlayerControl)
			{
				if(!StatusFractions[i].union)
				{
					PlayerControl_fraction =false;
				}
			}
		}
		GUIControlPanel.Close_DialogCapture_Info ();
		GUIControlPanel.Close_DialogUpdate_Info ();
		GUIControlPanel.Close_Panel_Info();
		GUIControlPanel.Open_TalkFract (this, true, PlayerControl_fraction);
		
	}
	
	/// <summary>
	/// Type 1 (won fight) gives 2 points and type 2 (lost) gives 1; any other value adds nothing
	/// but still checks the level.
	/// </summary>
	public void SetPoints(int type)
	{
		if(type == 1)
			PointFraction += 2;
		if(type == 2)
			PointFraction += 1;
		LevelChecking ();
	}

	/// <summary>
	/// Raises at most one level per call and doubles the threshold. With NextLevelPointFraction 10
	/// and 10 points, the level goes up by 1 and the next target becomes 20. Points are not reset,
	/// so the counter keeps growing.
	/// </summary>
	void LevelChecking()
	{
		if(PointFraction >= NextLevelPointFraction)
		{
			LevelFraction += 1;
			NextLevelPointFraction *= 2;
		}
	}
	public void InfoView()
	{
		// Faction 0 is skipped entirely, so its picture is never greyed.
		if(ID == 0)
		{
			return;
		}
		
		if(PlayerControl)
		{
			
		}
		
		// A non-player faction with no regions left is shown as defeated: its picture and label
		// turn black and its button is disabled.
		if(_LandParts.Count <=0 && ID != 0 && !PlayerControl)
		{
			FractPictures.GetComponent<tk2dSprite>().color = Color.black;
			
			FractPictures.GetComponent<tk2dButton>().enabled = false;
			
			FractPictures.GetComponentInChildren<tk2dTextMesh>().color = Color.black;
			
			FractPictures.GetComponentInChildren<tk2dTextMesh>().Commit();
		}
		
	}
	/// <summary>
	/// Adds one unit of the given type to ArmyFraction_temp if every stockpile, including Army,
	/// covers that unit's maintenance cost. With Army at zero the player sees the no-army dialog.
	/// When resources fall short the player is sent to the bank dialog. Both armies are saved
	/// whatever the outcome.
	/// </summary>
	private void SetSolder1Info (int ID_Unit)
	{
		if(Army>0)
		{
			if(food-ArmyFraction_temp.Unit[ID_Unit].maintenances.Food >=0 && energy-ArmyFraction_temp.Unit[ID_Unit].maintenances.Energy >=0 && mineral-ArmyFraction_temp.Unit[ID_Unit].maintenances.Minerals >=0 && technology-ArmyFraction_temp.Unit[ID_Unit].maintenances.Technology >=0 && money-ArmyFraction_temp.Unit[ID_Unit].maintenances.Money >=0 && Army-ArmyFraction_temp.Unit[ID_Unit].maintenances.Army >=0) 
			{
				
				ArmyFraction_temp.Unit[ID_Unit].CountUnits +=1;
				
				InfoView ();
				
				
			}
			else if(PlayerControl)
			{
				GUIControlPanel.CloseToBank ();
			}
			
		}
		else if(PlayerControl)
		{					
			GUIControlPanel.NotArmyDialog ();
		}
		
		SaveGame ();
		ArmyFraction_temp.SaveGame ();
		
		
	}
}
