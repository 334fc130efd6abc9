/*
 * Tracks five hero stats (health, attack range, damage, recharge time, speed) with an upgrade
 * level each, stored in PlayerPrefs. Start loads them: in a battle scene (Game true) it copies
 * them into US, SIT and AI, and in the menu it works out each upgrade's increment and price and
 * writes them to the text meshes. Paid upgrades take the price from fract.money. Free upgrades set
 * Award and show an ad, and the reward comes later through OnAdsComplete or through Advertising
 * calling RewardAward. Every upgrade saves both the hero and the fraction.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class HeroSettings : MonoBehaviour {

	/// <summary>
	/// True in a battle scene, where loaded stats are pushed into the unit components. False in the
	/// menu, where fract is looked up and the GUI is refreshed.
	/// </summary>
	public bool Game;
	public UnitSettings US;
	public AIFollow AI;
	public ShotingInTarget SIT;
	public float HP=100.00f;
	public float AtackRange=100.00f;
	public float Damage=100.00f;
	public float TimeRech=100.00f;
	public float Speed=100.00f;
	/// <summary>
	/// Names the pending free upgrade ("HP", "Range", "Damage", "Time" or "Speed"). Set by the
	/// Buy*Free methods and read by RewardAward, with "null" meaning none.
	/// </summary>
	public string Award = "null";
	
	/// <summary>
	/// Upgrade counts, saved alongside the stats. They set the price of recharge upgrades and
	/// decide when free ad buttons appear.
	/// </summary>
	public int LHP = 1;
	public int LAtackRange = 1;
	public int LDamage = 1;
	public int LTimeRech = 1;
	public int LSpeed = 1;
	
	/// <summary>
	/// Amount one upgrade adds (or, for recharge, removes). SetGUIElement recalculates these from
	/// the current stats, so outside the menu they keep these initial values.
	/// </summary>
	public float PHP = 10f;
	public float PAtackRange=1f;
	public float PDamage = 1f;
	public float PTimeRech = 0.1f;
	public float PSpeed = 0.1f;
	
	/// <summary>
	/// Upgrade prices, rounded up to whole numbers but held as floats.
	/// </summary>
	public float CHP;
	public float CAtackRange;
	public float CDamage;
	public float CTimeRech;
	public float CSpeed;
	
	public FractionSettings fract;
	//ADS
	
	public GameObject BHP_FREE;
	public GameObject BRange_FREE;
	public GameObject BDamage_FREE;
	public GameObject BTime_FREE;
	public GameObject BSpeed_FREE;
	
	public tk2dTextMesh THP;
	public tk2dTextMesh TAtackRange;
	public tk2dTextMesh TDamage;
	public tk2dTextMesh TTimeRech;
	public tk2dTextMesh TSpeed;
	
	public tk2dTextMesh TPHP;
	public tk2dTextMesh TPAtackRange;
	public tk2dTextMesh TPDamage;
	public tk2dTextMesh TPTimeRech;
	public tk2dTextMesh TPSpeed;
	
	public tk2dTextMesh TCHP;
	public tk2dTextMesh TCAtackRange;
	public tk2dTextMesh TCDamage;
	public tk2dTextMesh TCTimeRech;
	public tk2dTextMesh TCSpeed;
	
	//ADS
	public string AdsShowVideo;
	public Advertising AD;
public string ADSVideo="defaultVideoAndPictureZone";
public string ADSVideoRewarwed="rewardedVideo";
  	// Use this for initialization
	void Start () {
	
		AD=FindObjectOfType<Advertising>();
		
		// Only the menu has the fraction object, which the buy and reward methods use.
		if(!Game){
			fract = GameObject.Find ("Fraction_1").GetComponent<FractionSettings>();
		} 
			LoadGame ();
		
	}
	
	public void ShowAds(){
		ZRAnalytics.SendData("Реклама","UnityAds","Request",0L);
	AD=FindObjectOfType<Advertising>();
		
	// The string "null" marks that no ad placement was ready.
	AdsShowVideo="null";
	// The rewarded placement is tried first, then the default zone.
	if (Advertisement.isReady(ADSVideoRewarwed)){
		Debug.LogError ("******************************************* ADSVideoRewarwed");
		AdsShowVideo=ADSVideoRewarwed;
		Advertisement.Show(ADSVideoRewarwed,new ShowOptions{
			pause=true,
			resultCallback=OnAdsComplete
		});
	}else if (Advertisement.isReady(ADSVideo)){
			Debug.LogError ("******************************************* ADSVideo");
			AdsShowVideo=ADSVideo;
			Advertisement.Show(ADSVideo,new ShowOptions{
				pause=true,
				resultCallback=OnAdsComplete
			});
		}

		Debug.LogError ("*******************************************FINAL "+AdsShowVideo);
		// When no placement is ready, Advertising is given this object and the method name
		// "RewardAward" so it can grant the reward itself.
		if(AdsShowVideo=="null"){
			ZRAnalytics.SendData("Реклама","UnityAds","Null",0L);
			ZRAnalytics.SendData("Реклама","Chartboost","Request",0L);
			AD.TargetAds=this.gameObject;
			AD.MessageAds = "RewardAward";
			AD.VideoShowHZ();
			} else {
			ZRAnalytics.SendData("Реклама","UnityADS","Show"+AdsShowVideo,0L);
	}
	}
	public void SaveGame(){
		PlayerPrefs.SetFloat ("HP_Hero",HP);
		PlayerPrefs.SetFloat ("AtackRange_Hero",AtackRange);
		PlayerPrefs.SetFloat ("Damage_Hero",Damage);
		PlayerPrefs.SetFloat ("TimeRech_Hero",TimeRech);
		PlayerPrefs.SetFloat ("Speed_Hero",Speed);
		
		PlayerPrefs.SetInt ("HP_Hero_level",LHP);
		PlayerPrefs.SetInt ("AtackRange_Hero_level",LAtackRange);
		PlayerPrefs.SetInt ("Damage_Hero_level",LDamage);
		PlayerPrefs.SetInt ("TimeRech_Hero_level",LTimeRech);
		PlayerPrefs.SetInt ("Speed_Hero_level",LSpeed);
		if(!Game){
			SetGUIElement();
		}
	}
	
	/// <summary>
	/// Saved stats fall back to fixed starting values. Saved levels fall back to the current field
	/// values.
	/// </summary>
	void LoadGame(){
		HP=PlayerPrefs.GetFloat ("HP_Hero",1500.00f);
		AtackRange=PlayerPrefs.GetFloat ("AtackRange_Hero",30.00f);
		Damage=PlayerPrefs.GetFloat ("Damage_Hero",10.10f);
		TimeRech=PlayerPrefs.GetFloat ("TimeRech_Hero",4.60f);
		Speed=PlayerPrefs.GetFloat ("Speed_Hero",3.00f);
		
		LHP=PlayerPrefs.GetInt ("HP_Hero_level",LHP);
		LAtackRange=PlayerPrefs.GetInt ("AtackRange_Hero_level",LAtackRange);
		LDamage=PlayerPrefs.GetInt ("Damage_Hero_level",LDamage);
		LTimeRech=PlayerPrefs.GetInt ("TimeRech_Hero_level",LTimeRech);
		LSpeed=PlayerPrefs.GetInt ("Speed_Hero_level",LSpeed);
		if(!Game){
			SetGUIElement();
		SetFreeButton();
		}
		if(Game){
			US.HP=HP;
			SIT.DistanceToTarget=AtackRange;
			SIT.Damage=Damage;
			SIT.RechargeTime=TimeRech;
			AI.moveSpeed=Speed;
		}
	}
	
	void SetFreeButton(){
		
		// A free ad button appears only at levels 2, 4, 6, 8 and 10, so level 11 and above never
		// get one.
		if(LHP==2 || LHP==4 || LHP==6 || LHP==8 || LHP==10){
			BHP_FREE.SetActive(true);
		} else {
			BHP_FREE.SetActive(false);
		}
		
		if(LAtackRange==2 || LAtackRange==4 || LAtackRange==6 || LAtackRange==8 || LAtackRange==10){
			BRange_FREE.SetActive(true);
		} else {
			BRange_FREE.SetActive(false);
		}
			
		if(LDamage==2 || LDamage==4 || LDamage==6 || LDamage==8 || LDamage==10){
			BDamage_FREE.SetActive(true);
		} else {
			BDamage_FREE.SetActive(false);
		}
			
		if(LTimeRech==2 || LTimeRech==4 || LTimeRech==6 || LTimeRech==8 || LTimeRech==10){
			BTime_FREE.SetActive(true);
		} else {
			BTime_FREE.SetActive(false);
		}

		if(LSpeed==2 || LSpeed==4 || LSpeed==6 || LSpeed==8 || LSpeed==10){
			BSpeed_FREE.SetActive(true);
		} else {
			BSpeed_FREE.SetActive(false);
		}
		
	}
	
	void SetGUIElement () {
	
		SetFreeButton();
		
		// Increments are fixed fractions of the current stat, so each upgrade grows the next one.
		// For example, HP 1500 gives PHP 15 and a price of ceil(15*12) = 180.
		PHP=HP*0.01f;
		PAtackRange=AtackRange*0.076f;
		PDamage=Damage*0.086f;
		PTimeRech=TimeRech*0.056f;
		PSpeed=Speed*0.096f;
		
		CHP=Mathf.CeilToInt(PHP*12f);
		CAtackRange=Mathf.CeilToInt(PAtackRange*1200f);
		CDamage=Mathf.CeilToInt(PDamage*1680f);
		// Only the recharge price also scales with level. For example, TimeRech 4.6 gives
		// PTimeRech 0.2576, so level 1 costs ceil(0.2576*1900) = 490.
		CTimeRech=Mathf.CeilToInt(LTimeRech*PTimeRech*1900f);
		CSpeed=Mathf.CeilToInt(PSpeed*1600f);
		
		THP.text=Mathf.CeilToInt(HP).ToString();
		TAtackRange.text=Mathf.CeilToInt(AtackRange).ToString();
		// Damage is displayed times 30, matching TPDamage, while the stored value stays unscaled.
		TDamage.text=Mathf.CeilToInt(Damage*30f).ToString();
		TTimeRech.text=TimeRech.ToString();
		TSpeed.text=Mathf.CeilToInt(Speed).ToString();
		
		TPHP.text="+"+PHP.ToString();
		TPAtackRange.text="+"+PAtackRange.ToString();
		TPDamage.text="+"+(PDamage*30).ToString();
		TPTimeRech.text="-"+PTimeRech.ToString();
		TPSpeed.text="+"+PSpeed.ToString();
		
		TCHP.text=CHP.ToString();
		TCAtackRange.text=CAtackRange.ToString();
		TCDamage.text=CDamage.ToString();
		TCTimeRech.text=CTimeRech.ToString();
		TCSpeed.text=CSpeed.ToString();
		
		THP.Commit ();
		TAtackRange.Commit ();
		TDamage.Commit ();
		TTimeRech.Commit ();
		TSpeed.Commit ();
		
		TPHP.Commit ();
		TPAtackRange.Commit ();
		TPDamage.Commit ();
		TPTimeRech.Commit ();
		TPSpeed.Commit ();
		
		TCHP.Commit ();
		TCAtackRange.Commit ();
		TCDamage.Commit ();
		TCTimeRech.Commit ();
		TCSpeed.Commit ();
		
	}
void RewardAward(){
	
	// An Award that matches none of these names changes no stat, but the game is still saved.
	if(Award=="HP"){
		HP+=PHP;
		LHP++;
		}
	if(Award=="Range"){
		AtackRange+=PAtackRange;
		LAtackRange++;
		}
	if(Award=="Damage"){
		Damage+=PDamage;
		LDamage++;
		}
	if(Award=="Time"){
		TimeRech-=PTimeRech;
		LTimeRech++;
		}
	if(Award=="Speed"){
		Speed+=PSpeed;
		LSpeed++;
		}
	SaveGame();
		fract.SaveGame();
	Award="null";
	}	
	void OnAdsComplete(ShowResult result) {
        Debug.Log("OnAdsComplete:" + result.ToString());
        // Only a finished ad grants the upgrade. A skipped or failed ad just clears the pending
        // award.
        if(result==ShowResult.Finished) {
			ZRAnalytics.SendData("Реклама","UnityAds","Complete"+AdsShowVideo,0L);
			ZRAnalytics.SendData("Реклама","UnityAds","Complete"+Award,0L);
		RewardAward();
		}
		Award="null";
	}
	void BuyHP(){
		// The upgrade goes through only if money covers the price. Otherwise a buy window opens,
		// chosen by the number passed.
		if(fract.money-CHP>=0){
			fract.money-=CHP;
			HP+=PHP;
			LHP++;
			SaveGame();
			fract.SaveGame();
		} else {
			fract.GUIControl.ShowWindowsBuyQuest(95);
		}
		
		
	}
	void BuyHPFree(){
				Award="HP";
			ShowAds();
	}
	void BuyAtackRange(){
		if(fract.money-CAtackRange>=0){
			fract.money-=CAtackRange;
			AtackRange+=PAtackRange;
			LAtackRange++;
			SaveGame();
			fract.SaveGame();
		} else {
			fract.GUIControl.ShowWindowsBuyQuest(100);
		}
	}
		void BuyRangeFree(){
				Award="Range";
			ShowAds();
	}
	void BuyDamage(){
		if(fract.money-CDamage>=0){
			fract.money-=CDamage;
			Damage+=PDamage;
			LDamage++;
			SaveGame();
			fract.SaveGame();
		} else {
			fract.GUIControl.ShowWindowsBuyQuest(94);
		}
	}
		void BuyDamageFree(){
				Award="Damage";
			ShowAds();
	}
	void BuyTimeRech(){
		
		// Recharge upgrades stop once TimeRech falls to 0.1 or below, and nothing is shown in that
		// case.
		if(TimeRech>0.1){
			if(fract.money-CTimeRech>=0){
				fract.money-=CTimeRech;
				TimeRech-=PTimeRech;
				LTimeRech++;
				SaveGame();
				fract.SaveGame();
			} else {
			fract.GUIControl.ShowWindowsBuyQuest(94);
			}
		
		}
		
	}
		void BuyTimeFree(){
				Award="Time";
			ShowAds();
	}
	void BuySpeed(){
		if(fract.money-CSpeed>=0){
			fract.money-=CSpeed;
			Speed+=PSpeed;
			LSpeed++;
			SaveGame();
			fract.SaveGame();
		} else {
			fract.GUIControl.ShowWindowsBuyQuest(94);
		}
	}
		void BuySpeedFree(){
				Award="Speed";
			ShowAds();
	}
	
}
