/*
 * Answers the map's button messages by opening and closing dialogs, reaching the windows through
 * the GUIControl on its own object, and runs the end of a move. EndMove walks Fractions in array
 * order: each faction captures territory, then the bots take their union and trade steps, then
 * UnionsTradeCalc and AtackLandMinusHod run.
 */
using UnityEngine;

/// <summary>
/// The map's dialogs and button messages: talk window, bank, action points, end of move.
/// </summary>
public class GUIControlPanel : MonoBehaviour {
	[System.Serializable]
	public class TalkFractions
	{
		public GameObject WindowTalk;
		public FractionSettings FractTalk;
		public GameObject UnionsMove5;
		public GameObject UnionsMove10;
		public GameObject TradeMove5;
		public GameObject TradeMove10;
	}
	public TalkFractions DWTalkFractions;
	public GameObject DialogCapture_Info;
	public GameObject DialogUpdate_Info;
	public GameObject DialogNotArmy;
	public FractionSettings[] Fractions;
	public GUIControl GUIControl;

	void Awake () {
		// Needs a GUIControl on the same object, as the map scene builds it.
		GUIControl = GetComponent<GUIControl>();
	}
	public void ShowMove () {
		GUIControl.WindowActionPoint.SetActive(true);
	}
	public void CloseToBank () {
		GUIControl.WindowBank.SetActive(true);
	}
	public void ShowHero () {
		GUIControl.WindowHero.SetActive(true);
	}
	public void NotArmyDialog () {
		DialogNotArmy.SetActive(true);
	}
	public void Close_DialogCapture_Info () {
		DialogCapture_Info.SetActive(false);
	}
	public void Close_DialogUpdate_Info () {
		DialogUpdate_Info.SetActive(false);
	}
	public void Close_Panel_Info () {
		GUIControl.DWLandInfo.WindowsLandInfo.SetActive(false);
	}
	public void Open_TalkFract (FractionSettings fract, bool unions, bool trade) {
		DWTalkFractions.FractTalk = fract;
		DWTalkFractions.WindowTalk.SetActive(true);
		// The union buttons show only when unions is true and the trade buttons only when trade
		// is; FractTalk keeps which faction the window talks to.
		DWTalkFractions.UnionsMove5.SetActive(unions);
		DWTalkFractions.UnionsMove10.SetActive(unions);
		DWTalkFractions.TradeMove5.SetActive(trade);
		DWTalkFractions.TradeMove10.SetActive(trade);
	}
	/// <summary>
	/// End of the move: every faction takes its turn.
	/// </summary>
	void EndMove () {
		foreach (FractionSettings f in Fractions) {
			f.capture_territory();
			// Only factions not under the player's control get the bot messages.
			if (!f.PlayerControl) {
				f.SendMessage("UnionsBot");
				f.SendMessage("TradeBot");
			}
			f.SendMessage("UnionsTradeCalc");
			f.AtackLandMinusHod();
		}
	}
}
