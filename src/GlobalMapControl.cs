/*
 * Handles the Escape key on the global map. A press while any of the six GUI windows is open
 * closes them; a press with none open loads the Main scene and saves the player's faction.
 * Quitting the application marks the tutorial as skipped.
 */
using UnityEngine;

public class GlobalMapControl : MonoBehaviour {

    public FractionSettings PlayerFractions;

    public GUIControl GUIControl;

	void Start () {
        // Both references are found by object name at start, so Update needs objects named
        // Fraction_1 and GUIControlPanel in the scene.
        PlayerFractions = GameObject.Find("Fraction_1").GetComponent<FractionSettings>();
        this.GUIControl = GameObject.Find("GUIControlPanel").GetComponent<GUIControl>();
    }
    void OnApplicationQuit() {
        PlayerPrefs.SetString("SkipTutorial", "Skip");
        PlayerPrefs.Save();
    }
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)) {
            //----------------------------Если какоенибудь окно открыто---------------
            if (this.GUIControl.WindowHero.activeSelf ||
                this.GUIControl.WindowStudy.activeSelf ||
                this.GUIControl.WindowBank.activeSelf ||
                this.GUIControl.WindowActionPoint.activeSelf ||
                this.GUIControl.DWLandInfo.WindowsLandInfo.activeSelf ||
                this.GUIControl.WindowsBuy.WindowBuyQuest.activeSelf) {
                // All six windows are closed together, not only the visible one, so one press
                // returns to the bare map.
                this.GUIControl.WindowHero.SetActive(false);
                this.GUIControl.WindowStudy.SetActive(false);
                this.GUIControl.WindowBank.SetActive(false);
                this.GUIControl.WindowActionPoint.SetActive(false);
                this.GUIControl.DWLandInfo.WindowsLandInfo.SetActive(false);
                this.GUIControl.WindowsBuy.WindowBuyQuest.SetActive(false);
            } else {//------Выходим из глобальной карты
                Application.LoadLevel("Main");
                PlayerFractions.SaveGame();
                
            }
            // This check runs after either branch. While SkipTutorial is not yet Skip, even a
            // press that only closed windows sets the flag and loads Main.
            if (PlayerPrefs.GetString("SkipTutorial") != "Skip") {
                PlayerPrefs.SetString("SkipTutorial", "Skip");
                Application.LoadLevel("Main");
                
                
            }
        }
    }
}
