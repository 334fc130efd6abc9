/*
 * Runs the main menu. Awake resets the bonus-date preference and shows the device identifier,
 * Escape quits, and quitting stores skip flags for both tutorials. ShowAds records the battle
 * type, blocks the menu and plays either the rewarded or the plain Unity Ads zone, chosen by
 * BuyRewarwed. When that zone isn't ready, it sets the Advertising component's target and message
 * name to the matching battle loader and calls VideoShowHZ. OnAdsComplete loads the battle only
 * for a finished ad. The remaining methods open store pages with analytics, wipe preferences, or
 * start a new game with seeded resources.
 */
using UnityEngine;
using UnityEngine.Cloud.Analytics;
using System.Collections.Generic;
using UnityEngine.Advertisements;




public class MainMenuControl : MonoBehaviour
{	
	/// <summary>
	/// Holds the zone name that ShowAds actually played, or "null" when no Unity Ads zone was
	/// ready. It is also part of the completion analytics label.
	/// </summary>
	public string AdsShowVideo;

	public tk2dTextMesh ID_Device;
    public string ADSVideo = "defaultVideoAndPictureZone";
	public string ADSVideoRewarwed = "rewardedVideo";
	public bool BuyFree = true;
	public bool BuyRewarwed = true;
	public Advertising AD;
	public GameObject Block;
	/// <summary>
	/// Set by the last ShowAds call: 0 loads a random clear level and 1 the space level. It is -1
	/// until set, and any other value loads nothing.
	/// </summary>
	public int TypeBattles = -1; 
	void Awake()
	{
		AD = FindObjectOfType<Advertising>();
		
		// Overwritten with "NO" each time this menu object wakes.
		PlayerPrefs.SetString("BonusDate","NO");
		
		
		ID_Device.text = SystemInfo.deviceUniqueIdentifier;
		ID_Device.Commit();
	}
	
	void Update()
	{
	
		if(Input.GetKeyUp(KeyCode.Escape))
		{

			Application.Quit();
		}
	}

    void OnApplicationQuit()
    {
		
		// Both tutorial skip flags are written on quit, and Save flushes them to disk before the
		// application ends.
		PlayerPrefs.SetString("SkipTutorialBattle","Skip");
		PlayerPrefs.SetString("SkipTutorial","Skip");
		PlayerPrefs.Save();
	}

	
	/// <summary>
	/// Only a finished ad loads a battle; skipped or failed results unblock the menu.
	/// </summary>
	void OnAdsComplete(ShowResult result)
	{
        Debug.Log("OnAdsComplete:" + result.ToString());
		if (result == ShowResult.Finished)
		{
			// The label joins the zone and the battle type, e.g. zone rewardedVideo with type 0
			// gives "CompleterewardedVideo 0".
			ZRAnalytics.SendData("Реклама", "UnityAds", "Complete"+AdsShowVideo+" "+TypeBattles, 0);
			if(TypeBattles == 0)
				LoadClearBattle();
			if(TypeBattles == 1)
				SpaceBattle();
				
		}
		else
			Block.SetActive(false);
	}
	
	void LoadGlobalMap()
	{
		Block.SetActive(true);
		Application.LoadLevel("MainMap5");
	}
	
	public void ShowAds(int TypeBattle)
	{
ZRAnalytics.SendData("Реклама", "UnityAds", "Request", 0);
		
		// Stored because OnAdsComplete runs later as a callback and needs to know which battle to
		// load.
		TypeBattles = TypeBattle;
		Block.SetActive(true);
		// Sentinel checked after both branches. BuyRewarwed picks exactly one zone to try, and if
		// it isn't ready the value stays "null" and the fallback below runs.
		AdsShowVideo = "null";
		if(BuyRewarwed == true)
		{
			if (Advertisement.isReady(ADSVideoRewarwed))
			{
				AdsShowVideo = ADSVideoRewarwed;
		        // pause = true pauses the game while the ad plays, and resultCallback receives the
		        // show result.
		        Advertisement.Show(ADSVideoRewarwed, new ShowOptions
				{
		            pause = true,
		            resultCallback = OnAdsComplete
		        });

		    }
		}
		else
		{
		if (Advertisement.isReady(ADSVideo))
	    {
				AdsShowVideo = ADSVideo;
	        	Advertisement.Show(ADSVideo, new ShowOptions
			{
	            pause = true,
	            resultCallback = OnAdsComplete
	        });

	    	}
		}
		
		  // Fallback path: for type 0 or 1, MessageAds gets the name of the matching loader method
		  // on this object. For any other type it keeps whatever value it already held.
		  if(AdsShowVideo == "null")
		  {
ZRAnalytics.SendData("Реклама", "UnityAds", "Null", 0);
			ZRAnalytics.SendData("Реклама", "Chartboost", "Request", 0);
		  	AD.TargetAds = gameObject;
		  if(TypeBattles == 0)
		  	AD.MessageAds = "LoadClearBattle";
		   if(TypeBattles == 1)
		  	AD.MessageAds = "SpaceBattle";
		  	AD.VideoShowHZ();
			
			}
			else
			{
					ZRAnalytics.SendData("Реклама", "UnityADS", "Show"+AdsShowVideo, 0);
			}
	}	
	
	void SpaceBattle()
	{
		Application.LoadLevel("SCN_LevelSpace_M1");
	}
	
	void LoadClearBattle()
	{
		// Random.Range with ints excludes the upper bound, so ChoiceScene is 0, 1 or 2.
		int ChoiceScene = Random.Range(0,3);
		if(ChoiceScene == 0)
				Application.LoadLevel("SCN_LevelClear_M1");
		if(ChoiceScene == 1)
				Application.LoadLevel("SCN_LevelClear_M2");
		if(ChoiceScene == 2)		
				Application.LoadLevel("SCN_LevelClear_M3");
	}
	
	void ClearGame()
	{
		// Removes every saved preference, including the tutorial skip flags and resources.
		PlayerPrefs.DeleteAll();
	}
	
	void MadRacerGame()
	{
		// Each store-link method sends the same pair of events, a ZRAnalytics record and a Unity
		// Analytics custom event with Type "Yes", before opening the Play Store page.
		ZRAnalytics.SendData("MadeRace","transition", "YES",1);
    	string eventName = "MadRace";
    	var eventData = new Dictionary<string,object>()
        {
        	{ "Type", "Yes"}
    	};		
		UnityAnalytics.CustomEvent(eventName, eventData);
		
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.SeltaZo.MadRacers");
	}
	
	void SRGame()
	{
		ZRAnalytics.SendData("SpaceRunner","transition", "YES",1);
    	string eventName = "SpaceRunner";
    	var eventData = new Dictionary<string,object>()
        {
        	{ "Type", "Yes"}
    	};		
		UnityAnalytics.CustomEvent(eventName, eventData);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dravolix.space.runner");
	}
	
	void SCGame()
	{
		ZRAnalytics.SendData("SyriaConfict","transition", "YES",1);
    	string eventName = "SyriaConfict";
    	var eventData = new Dictionary<string,object>()
        {
        	{ "Type", "Yes"}
    	};		
		UnityAnalytics.CustomEvent(eventName, eventData);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.zalnovel.syrianconflict");
	}
	void SCIGame()
	{
		ZRAnalytics.SendData("SpaceConflictInvasion","transition", "YES",1);
    	string eventName = "SpaceConflictInvasion";
    	var eventData = new Dictionary<string,object>()
        {
        	{ "Type", "Yes"}
    	};		
		UnityAnalytics.CustomEvent(eventName, eventData);
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.dravolix.spaceconflict.invasion");
	}
	
	void NewGame()
	{
		// The carry-over amounts are read before DeleteAll so that they survive the wipe; unset
		// keys give 0.
		int AddPlayerGold = PlayerPrefs.GetInt("AddPlayerGold",0);
		int AddPlayerMineral = PlayerPrefs.GetInt("AddPlayerMineral",0);
		int AddPlayerTechnology = PlayerPrefs.GetInt("AddPlayerTechnology",0);
		// These two device identifiers get large additions to every carried amount.
		if(SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_PLACEHOLDER_1" || SystemInfo.deviceUniqueIdentifier == "DEVICE_ID_PLACEHOLDER_2")
		{
		
			AddPlayerMineral = AddPlayerMineral + 2000000;
			AddPlayerTechnology = AddPlayerTechnology + 1000000;
			AddPlayerGold = AddPlayerGold + 600000;
			
		}
		PlayerPrefs.DeleteAll();
		
		// Starting stock is the carried amount plus a base, e.g. a saved AddPlayerGold of 50 gives
		// money 150. The values are stored as floats even though they were read as ints.
		PlayerPrefs.SetFloat("ST_ID1mineral",AddPlayerMineral + 1000);
		PlayerPrefs.SetFloat("ST_ID1technology",AddPlayerTechnology + 3000);
		PlayerPrefs.SetFloat("ST_ID1money",AddPlayerGold + 100);
		
		LoadGlobalMap();
	}
}
