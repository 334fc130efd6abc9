/*
 * Lets the player click a territory on the global map, highlights it, fills the land info window
 * and decides whether the attack or clean-up button is offered. The attack button invokes
 * LoadScene by name; LoadScene saves state, writes the target to PlayerPrefs and loads the land's
 * scene. ShowAds plays a Unity Ads video before a clean-up or space battle. If no zone is ready,
 * it hands the same choice to the Advertising component as a method name. OnAdsComplete goes on to
 * the chosen scene once a Unity video finishes.
 */
using UnityEngine;

using UnityEngine.Advertisements;
public class SelectMapPart : MonoBehaviour {
    /// <summary>
    /// Name of the ad zone actually shown, or the text null when no Unity Ads zone was ready.
    /// </summary>
    public string AdsShowVideo;
	public string ADSVideo="defaultVideoAndPictureZone", ADSVideoRewarwed = "rewardedVideo";
	 
    public LandPartSettings[] LandParts;
    int[] ch0;
    int randoms;
	
	public Camera mCamera;//-----Камера
    public Color Select_Land_Color;//-----Цвет модели при выделении, при ховере

    /// <summary>
    /// Currently highlighted land sprite; when another land is picked, its colour is set back to
    /// its faction colour.
    /// </summary>
    public tk2dSprite SelectedLand;//-----Выбранная модель ландшафта
    public LandPartSettings SelectedLandSettings;//-----Настройки выбранной модели
    public TutorialManager TU;//-----Контроль
    public GameObject ButtonAtack;//-----Кнопка нападения
    public GameObject ButtonClean;//-----Кнопка возвращения в штаб
    public tk2dTextMesh TextAtack;//-----Для переключения текста в интерфейсе вояка или дипломат
    public bool BuyFree = true;
    /// <summary>
    /// Clicks are ignored until Time.time passes TimeSelect.
    /// </summary>
    public float TimeSelect;
    public float TimeNow;

    public GUIControl GUIControl;//---Контроль интерфейса

    public Advertising AD;
    public GameObject Block;

    public FractionSettings PlayerFractions;
    /// <summary>
    /// Mission to start after an ad: 0 for clean-up, 1 for space battle, and -1 until ShowAds sets
    /// it.
    /// </summary>
    public int TypeBattles = -1;

    /// <summary>
    /// When true, ShowAds uses the rewarded zone instead of the default video zone.
    /// </summary>
    public bool BuyRewarwed = true;

    void Start() {
        AD = FindObjectOfType<Advertising>();
        Time.timeScale = 1.0f;
        mCamera = Camera.main;
		this.GUIControl = GameObject.Find("GUIControlPanel").GetComponent<GUIControl>();
        SetFractLandHod();
	}
	/// <summary>
	/// Calls NumberMovesDeliveryMinus once on every land part, so each entry of LandParts must be
	/// assigned.
	/// </summary>
	public void SetFractLandHod() {
        for (int i = 0; i <= LandParts.Length - 1; i++) {
            LandParts[i].NumberMovesDeliveryMinus();
        }
	}
    void ExitGame() {
        Application.Quit();
    }
    /// <summary>
    /// Only a finished view starts a mission; a skipped or failed one unblocks the map. TypeBattles
    /// 0 loads a clean-up scene and 1 loads the space battle; any other value does nothing.
    /// </summary>
    void OnAdsComplete(ShowResult result) {
        Debug.Log("OnAdsComplete:" + result.ToString());
        if (result == ShowResult.Finished)//если показ завершен
        {
            ZRAnalytics.SendData("Реклама", "UnityAds", "Complete" + AdsShowVideo + " " + TypeBattles.ToString(), 0);
            if (TypeBattles == 0) {
                LoadSceneClean();
            }
            if (TypeBattles == 1) {
                SpaceBattle();
            }
        }
        else
            Block.SetActive(false);
    }
    public void ShowAds(int TypeBattle) {
        ZRAnalytics.SendData("Реклама", "UnityAds", "Request", 0);
        TypeBattles = TypeBattle;
        // Block covers the map while an ad is pending; OnAdsComplete hides it again if the video
        // was not finished.
        Block.SetActive(true);
        AdsShowVideo = "null";
        if (BuyRewarwed) {
            if (Advertisement.isReady(ADSVideoRewarwed)) {
                AdsShowVideo = ADSVideoRewarwed;
                Advertisement.Show(ADSVideoRewarwed, new ShowOptions {
                    pause = true,
                    resultCallback = OnAdsComplete
                });
            }
        }else if (Advertisement.isReady(ADSVideo)) {
            AdsShowVideo = ADSVideo;
            Advertisement.Show(ADSVideo, new ShowOptions {
                pause = true,
                resultCallback = OnAdsComplete
            });
        }

        

        // The null sentinel means no Unity zone was shown. The Advertising component then gets
        // this object and a method to call back: TypeBattles 0 ends in LoadSceneClean and 1 in
        // SpaceBattle. Any other value leaves MessageAds as it was.
        if (AdsShowVideo == "null") {
            ZRAnalytics.SendData("Реклама", "UnityAds", "Null", 0);
            ZRAnalytics.SendData("Реклама", "Chartboost", "Request", 0);
            AD.TargetAds = this.gameObject;
            if (TypeBattles == 0) {
                AD.MessageAds = "LoadSceneClean";
            }
            if (TypeBattles == 1) {
                AD.MessageAds = "SpaceBattle";
            }
                AD.VideoShowHZ();//--Показ рекламы вместо юнити и сообщения переданны боевке и уборке
        } else {
            ZRAnalytics.SendData("Реклама", "UnityADS", "Show" + AdsShowVideo, 0);
        }
    }
    void SpaceBattle() {
        // The target faction is the land's owner, unless AtackEnemy is set, in which case it is
        // FractAtack.
        if (!SelectedLandSettings.AtackEnemy) {
            PlayerPrefs.SetInt("PlayerAtackFaction", SelectedLandSettings.Fract.ID);
        } else {
            PlayerPrefs.SetInt("PlayerAtackFaction", SelectedLandSettings.FractAtack.ID);
        }
        PlayerPrefs.SetInt("PlayerAtackLand", SelectedLandSettings.ID_Land);
        PlayerPrefs.SetString("PlayerAtackStatus", "GoAtack");
        Application.LoadLevel("SCN_LevelSpace_M1");
    }
    void LoadSceneClean() {
        // Integer Random.Range excludes the upper bound, so ChoiceScene is 0, 1 or 2, and each of
        // the three clean-up scenes has an equal chance.
        int ChoiceScene= Random.Range(0,3);
        if(ChoiceScene == 0)
        Application.LoadLevel("SCN_LevelClear_M1");
        if (ChoiceScene == 1)
        Application.LoadLevel("SCN_LevelClear_M2");
        if (ChoiceScene == 2)
        Application.LoadLevel("SCN_LevelClear_M3");

    }
    void LoadScene() {
        Block.SetActive(true);
        // Faction and land are saved before the attack keys are written and the land's own
        // SceneName is loaded.
        PlayerFractions.SaveGame();
        SelectedLandSettings.SaveGame();
        if (!SelectedLandSettings.AtackEnemy) {
            PlayerPrefs.SetInt("PlayerAtackFaction", SelectedLandSettings.Fract.ID);
        } else {
            PlayerPrefs.SetInt("PlayerAtackFaction", SelectedLandSettings.FractAtack.ID);
        }
        PlayerPrefs.SetInt("PlayerAtackLand", SelectedLandSettings.ID_Land);
        PlayerPrefs.SetString("PlayerAtackStatus", "GoAtack");
        Application.LoadLevel(SelectedLandSettings.SceneName);
    }
    void Update() {
        TimeNow = Time.time;
        // While the win window is shown, TimeSelect keeps moving 0.5 s ahead, so clicks are
        // ignored then and for half a second after it closes.
        if (this.GUIControl.WINShow)
            TimeSelect = Time.time + 0.5f;
        if (TimeSelect > Time.time) return;
        
        if (Input.GetMouseButtonUp(0)) {
            Ray ray = mCamera.ScreenPointToRay(Input.mousePosition);
            RaycastHit hit;
            if (Physics.Raycast(ray, out hit, 10000)) {
                // A hit on the T2DGUI layer ends handling, so clicking a GUI element never selects
                // the land behind it.
                if(hit.transform.gameObject.layer==LayerMask.NameToLayer("T2DGUI"))
                return;//--------------------Если попадает в слой GUI
                if (hit.transform.gameObject.layer == LayerMask.NameToLayer("MapPart")) {
                    // The previous land is recoloured before the new one is highlighted, so only
                    // one land shows Select_Land_Color.
                    if (SelectedLand) {
                        SelectedLand.color =SelectedLand.gameObject.GetComponent<LandPartSettings>().Fract.fraction_color;
                    }
                    SelectedLand = hit.transform.gameObject.GetComponent<tk2dSprite>();

                    SelectedLand.color = Select_Land_Color;

                    SelectedLandSettings = SelectedLand.gameObject.GetComponent<LandPartSettings>();
                    TU.SetTutorial();
                    SettingsSelectedLand();
					this.GUIControl.DWLandInfo.WindowsLandInfo.SetActive(true);
					this.GUIControl.DWLandInfo.Panel_Land_Texture.spriteId = SelectedLand.spriteId;
					// A capital shows the money icon; other lands show their own resource icon.
					if(SelectedLandSettings.capital){
						this.GUIControl.DWLandInfo.Panel_Land_Icon_Mineral.spriteId=SelectedLandSettings.money_em.GetComponent<tk2dSprite>().spriteId;
					}else{
						this.GUIControl.DWLandInfo.Panel_Land_Icon_Mineral.spriteId=SelectedLandSettings.IconThisResource.GetComponent<tk2dSprite>().spriteId;
					}
                    // Technology texts change only when the land has a base technology; otherwise
                    // they keep the previous land's values.
                    if (SelectedLandSettings.Base_technology_b) {
                        this.GUIControl.DWLandInfo.Money_InfoNalog.text = SelectedLandSettings.Now_technology + "/" + SelectedLandSettings.Base_technology;
                        this.GUIControl.DWLandInfo.Money_Now.text = SelectedLandSettings.technology.ToString();
                    }
					this.GUIControl.DWLandInfo.Award_mineral.text = SelectedLandSettings.Award_mineral.ToString();
					this.GUIControl.DWLandInfo.Award_technology.text = SelectedLandSettings.Award_technology.ToString();
					this.GUIControl.DWLandInfo.Award_Money.text = SelectedLandSettings.Award_Money.ToString();
                    this.GUIControl.DWLandInfo.LevelDifficulty.text = SelectedLandSettings.LevelDifficulty.ToString();
					this.GUIControl.DWLandInfo.Award_mineral.Commit();
					this.GUIControl.DWLandInfo.Award_technology.Commit();
					this.GUIControl.DWLandInfo.Award_Money.Commit();
                    this.GUIControl.DWLandInfo.LevelDifficulty.Commit();

                    // BordersPlayer becomes true when any neighbouring land is controlled by the
                    // player.
                    bool BordersPlayer=false;
                    foreach (LandPartSettings lpset in SelectedLandSettings.border_area_LPS) {
                        if (lpset.Fract.PlayerControl) {
                            BordersPlayer=true;
                        }
                    }
                    // Attack is offered for a non-player land next to the player's territory, or
                    // for the player's own land marked AtackEnemy. For example, a land of faction
                    // ID 0 that the player does not control shows Attack if it borders a player
                    // land, and the clean-up button otherwise.
                    if ((BordersPlayer && !SelectedLandSettings.Fract.PlayerControl)||(SelectedLandSettings.Fract.PlayerControl&&SelectedLandSettings.AtackEnemy)) {
                        ButtonAtack.SetActive(true);
                        ButtonClean.SetActive(false);
                        // When pressed, the attack button sends the LoadScene message to this
                        // object.
                        ButtonAtack.GetComponent<tk2dButton>().targetObject = gameObject;
                        ButtonAtack.GetComponent<tk2dButton>().messageName = "LoadScene";
                    } else {
                        ButtonAtack.SetActive(false);
                        if (!SelectedLandSettings.Fract.PlayerControl && SelectedLandSettings.Fract.ID==0) {
                            ButtonClean.SetActive(true);
                        }else {
                            ButtonClean.SetActive(false);
                        }
                    }
                }
            }
        }
    }

    void SettingsSelectedLand()
    {

    }

}
