/*
 * Holds the map's windows and the land-info panel for the other map scripts to open and close, and
 * opens the quest-buy window on request.
 */
using UnityEngine;

/// <summary>
/// The map's windows. WINShow is true while any window that Escape closes is open.
/// </summary>
public class GUIControl : MonoBehaviour {
	[System.Serializable]
	public class LandInfo
	{
		public GameObject WindowsLandInfo;
		public tk2dSprite Panel_Land_Texture;
		public tk2dSprite Panel_Land_Icon_Mineral;
		public tk2dTextMesh Money_InfoNalog;
		public tk2dTextMesh Money_Now;
		public tk2dTextMesh Award_mineral;
		public tk2dTextMesh Award_technology;
		public tk2dTextMesh Award_Money;
		public tk2dTextMesh LevelDifficulty;
	}
	[System.Serializable]
	public class Buy
	{
		public GameObject WindowBuyQuest;
	}
	public GameObject WindowHero;
	public GameObject WindowStudy;
	public GameObject WindowBank;
	public GameObject WindowActionPoint;
	public LandInfo DWLandInfo;
	public Buy WindowsBuy;

	public bool WINShow {
		get {
			// Checks activeSelf of six windows, so a window under a hidden parent still counts as
			// open; every one of them must be set.
			return WindowHero.activeSelf || WindowStudy.activeSelf || WindowBank.activeSelf || WindowActionPoint.activeSelf || DWLandInfo.WindowsLandInfo.activeSelf || WindowsBuy.WindowBuyQuest.activeSelf;
		}
	}

	public void ShowWindowsBuyQuest (int id) {
		WindowsBuy.WindowBuyQuest.SetActive(true);
	}
}
