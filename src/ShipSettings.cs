/*
 * Keeps a hero ship's five upgradable stats (hit points, attack range, damage, reload time, speed)
 * along with their levels, and stores them in PlayerPrefs. Start loads the saved values. When Game
 * is true, the values are copied into the unit's combat and movement components. Otherwise the
 * upgrade screen is drawn: SetGUIElement derives each upgrade step and price from the current stat
 * and writes them to the text meshes. Paid upgrades take the price from fract.money. Free upgrades
 * record the stat in Award, show a video ad and apply the reward when the ad finishes. Every
 * change goes through SaveGame, which also redraws the screen.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class ShipSettings : MonoBehaviour
{
    /// <summary>
    /// When true, LoadGame copies the stats into US, SIT and AI. When false, this object drives the
    /// upgrade screen and fract comes from the Fraction_1 object.
    /// </summary>
    public bool Game;
    public UnitSettings US;
    public AIFollow AI;
    public ShotingInTarget SIT;

    /// <summary>
    /// Upgrade prices. SetGUIElement rounds them up to whole numbers, and the Buy methods compare
    /// them with fract.money.
    /// </summary>
    public float CHP;
    public float CAtackRange;
    public float CDamage;
    public float CTimeRech;
    public float CSpeed;

    /// <summary>
    /// These initializers are always replaced in LoadGame, either by saved values or by the
    /// defaults LoadGame supplies.
    /// </summary>
    public float HP = 100;
    public float AtackRange = 100;
    public float Damage = 100;
    public float TimeRech = 100;
    public float Speed = 100;

    /// <summary>
    /// Levels go up by one per upgrade. LoadGame keeps these initializers when nothing is saved,
    /// and both SetFreeButton and the reload price read them.
    /// </summary>
    public int LHP = 1;
    public int LAtackRange = 1;
    public int LDamage = 1;
    public int LTimeRech = 1;
    public int LSpeed = 1;

    /// <summary>
    /// The amount one upgrade adds to a stat, or subtracts in the case of TimeRech. SetGUIElement
    /// recomputes each one as a fixed fraction of the current stat, so the steps grow as the stats
    /// grow.
    /// </summary>
    public float PHP = 10;
    public float PAtackRange = 1;
    public float PDamage = 1;
    public float PTimeRech = 0.1f;
    public float PSpeed = 0.1f;

    public FractionSettings fract;

    public GameObject BHP_FREE;
    public GameObject BRange_FREE;
    public GameObject BDamage_FREE;
    public GameObject BTime_FREE;
    public GameObject BSpeed_FREE;

    /// <summary>
    /// Three rows of labels: the current values here, the per-upgrade steps (TP) and the prices
    /// (TC).
    /// </summary>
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
    public string ADSVideo = "defaultVideoAndPictureZone";
    public string ADSVideoRewarwed = "rewardedVideo";
    /// <summary>
    /// The placement ShowAds actually started, or "null" if neither placement was ready. It is
    /// added to analytics events.
    /// </summary>
    public string AdsShowVideo;
    /// <summary>
    /// The stat to reward: "HP", "Range", "Damage", "Time" or "Speed", set by the Free methods.
    /// "null" means nothing is pending.
    /// </summary>
    public string Award = "null";

    public Advertising AD;

    void Start() {
        AD = FindObjectOfType<Advertising>(); 
        if (!Game)
        {
            fract = GameObject.Find("Fraction_1").GetComponent<FractionSettings>();
        }
       
        LoadGame();
    }

    public void ShowAds()
    {
        ZRAnalytics.SendData("Реклама", "UnityAds", "Request", 0);

        AD = FindObjectOfType<Advertising>();
        AdsShowVideo = "null";

        // The rewarded placement is tried first and the default one second. Show returns before
        // the ad ends, and OnAdsComplete gets the result later.
        if (Advertisement.isReady(ADSVideoRewarwed))
        {
            Debug.LogError("******************************************* ADSVideoRewarwed");
            AdsShowVideo = ADSVideoRewarwed;
            Advertisement.Show(ADSVideoRewarwed, new ShowOptions
            {
                pause = true,
                resultCallback = OnAdsComplete
            });
        }
        else if (Advertisement.isReady(ADSVideo))
        {
            Debug.LogError("******************************************* ADSVideo");
            AdsShowVideo = ADSVideo;
            Advertisement.Show(ADSVideo, new ShowOptions
            {
                pause = true,
                resultCallback = OnAdsComplete
            });
        }

        Debug.LogError("*******************************************FINAL " + AdsShowVideo);

        // No Unity Ads placement was ready, so the request goes to the Advertising component,
        // naming this object and the method RewardAward as the ones to reward.
        if (AdsShowVideo == "null")
        {
            ZRAnalytics.SendData("Реклама", "UnityAds", "Null", 0);
            ZRAnalytics.SendData("Реклама", "Chartboost", "Request", 0);
            AD.TargetAds = gameObject;
            AD.MessageAds = "RewardAward";
            AD.VideoShowHZ();
        }
        else
        {
            ZRAnalytics.SendData("Реклама", "UnityADS", "Show" + AdsShowVideo, 0);
        }
    }


    /// <summary>
    /// Called after every purchase and reward. Outside game mode the screen refresh recomputes the
    /// steps and prices from the new stats, so the next upgrade costs more.
    /// </summary>
    public void SaveGame()
    {
        PlayerPrefs.SetFloat("HP_Hero", HP);
        PlayerPrefs.SetFloat("AtackRange_Hero", AtackRange);
        PlayerPrefs.SetFloat("Damage_Hero", Damage);
        PlayerPrefs.SetFloat("TimeRech_Hero", TimeRech);
        PlayerPrefs.SetFloat("Speed_Hero", Speed);

        PlayerPrefs.SetInt("HP_Hero_level", LHP);
        PlayerPrefs.SetInt("AtackRange_Hero_level", LAtackRange);
        PlayerPrefs.SetInt("Damage_Hero_level", LDamage);
        PlayerPrefs.SetInt("TimeRech_Hero_level", LTimeRech);
        PlayerPrefs.SetInt("Speed_Hero_level", LSpeed);
        if (!Game)
        {
            SetGUIElement();
        }
        
    }

    void LoadGame()
    {
        // If no key is saved, the stats start at 3800, 70, 15, 6 and 10.
        HP = PlayerPrefs.GetFloat("HP_Hero", 3800);
        AtackRange = PlayerPrefs.GetFloat("AtackRange_Hero", 70);
        Damage = PlayerPrefs.GetFloat("Damage_Hero", 15);
        TimeRech = PlayerPrefs.GetFloat("TimeRech_Hero", 6);
        Speed = PlayerPrefs.GetFloat("Speed_Hero", 10);

        // The levels fall back to their current field values, which start at 1 unless set in the
        // inspector.
        LHP = PlayerPrefs.GetInt("HP_Hero_level", LHP);
        LAtackRange = PlayerPrefs.GetInt("AtackRange_Hero_level", LAtackRange);
        LDamage = PlayerPrefs.GetInt("Damage_Hero_level", LDamage);
        LTimeRech = PlayerPrefs.GetInt("TimeRech_Hero_level", LTimeRech);
        LSpeed = PlayerPrefs.GetInt("Speed_Hero_level", LSpeed);
        if (!Game)
        {
            SetGUIElement();
            SetFreeButton();
        }
        
        // In game mode no steps or prices are computed; only the stats are copied into the live
        // components.
        if (Game)
        {
            US.HP = HP;
            SIT.DistanceToTarget = AtackRange;
            SIT.Damage = Damage;
            SIT.RechargeTime = TimeRech;
            AI.moveSpeed = Speed;
        }

    }
    void SetFreeButton()
    {
        // A free ad button appears only at levels 2, 4, 6, 8 and 10. For example, level 3 hides
        // it, and so does level 12 or higher.
        if (LHP == 2 || LHP == 4 || LHP == 6 || LHP == 8 || LHP == 10) { BHP_FREE.SetActive(true); } else { BHP_FREE.SetActive(false); }
        if (LAtackRange == 2 || LAtackRange == 4 || LAtackRange == 6 || LAtackRange == 8 || LAtackRange == 10) { BRange_FREE.SetActive(true); } else { BRange_FREE.SetActive(false); }
        if (LDamage == 2 || LDamage == 4 || LDamage == 6 || LDamage == 8 || LDamage == 10) { BDamage_FREE.SetActive(true); } else { BDamage_FREE.SetActive(false); }
        if (LTimeRech == 2 || LTimeRech == 4 || LTimeRech == 6 || LTimeRech == 8 || LTimeRech == 10) { BTime_FREE.SetActive(true); } else { BTime_FREE.SetActive(false); }
        if (LSpeed == 2 || LSpeed == 4 || LSpeed == 6 || LSpeed == 8 || LSpeed == 10) { BSpeed_FREE.SetActive(true); } else { BSpeed_FREE.SetActive(false); }
    }
    /// <summary>
    /// Steps and prices worked from the defaults: HP 3800 gives a step of 38 and a price of
    /// ceil(456) = 456. Damage 15 gives a step of 1.29 and a price of ceil(2167.2) = 2168.
    /// </summary>
    void SetGUIElement()
    {
        SetFreeButton();
        PHP = HP * 0.01f;
        PAtackRange = AtackRange * 0.076f;
        PDamage = Damage * 0.086f;
        PTimeRech = TimeRech * 0.056f;
        PSpeed = Speed * 0.096f;

        CHP = Mathf.CeilToInt(PHP * 12);
        CAtackRange = Mathf.CeilToInt(PAtackRange * 1200);
        CDamage = Mathf.CeilToInt(PDamage * 1680);
        // Only the reload price is also multiplied by the level. At level 1 with TimeRech 6, the
        // step is 0.336 and the price is ceil(638.4) = 639. At level 2 with TimeRech 5.664, the
        // step is about 0.317 and the price is about 1206.
        CTimeRech = Mathf.CeilToInt(LTimeRech * PTimeRech * 1900);
        CSpeed = Mathf.CeilToInt(PSpeed * 1600);

        THP.text = Mathf.CeilToInt(HP).ToString();
        TAtackRange.text = Mathf.CeilToInt(AtackRange).ToString();
        // Damage and its step are shown multiplied by 30, so the default 15 appears as "450" and
        // its step as "+38.7".
        TDamage.text = Mathf.CeilToInt(Damage*30).ToString();
        TTimeRech.text = TimeRech.ToString();
        TSpeed.text = Mathf.CeilToInt(Speed).ToString();

        TPHP.text = "+" + PHP.ToString();
        TPAtackRange.text = "+" + PAtackRange.ToString();
        TPDamage.text = "+" + (PDamage * 30).ToString();
        TPTimeRech.text = "-" + PTimeRech.ToString();
        TPSpeed.text = "+" + PSpeed.ToString();

        TCHP.text = CHP.ToString();
        TCAtackRange.text = CAtackRange.ToString();
        TCDamage.text = CDamage.ToString();
        TCTimeRech.text = CTimeRech.ToString();
        TCSpeed.text = CSpeed.ToString();

        THP.Commit();
        TAtackRange.Commit();
        TDamage.Commit();
        TTimeRech.Commit();
        TSpeed.Commit();

        TPHP.Commit();
        TPAtackRange.Commit();
        TPDamage.Commit();
        TPTimeRech.Commit();
        TPSpeed.Commit();

        TCHP.Commit();
        TCAtackRange.Commit();
        TCDamage.Commit();
        TCTimeRech.Commit();
        TCSpeed.Commit();
    }

    /// <summary>
    /// Gives the same stat step and level as a paid upgrade, but charges no money. It saves both
    /// this object and the fraction, then clears Award.
    /// </summary>
    void RewardAward()
    {
        if (Award == "HP") { HP += PHP; LHP++; }
        if (Award == "Range") { AtackRange += PAtackRange; LAtackRange++; }
        if (Award == "Damage") { Damage += PDamage; LDamage++; }
        if (Award == "Time") { TimeRech -= PTimeRech; LTimeRech++; }
        if (Award == "Speed") { Speed += PSpeed; LSpeed++; }
        SaveGame();
        fract.SaveGame();
        Award = "null";
    }

    void OnAdsComplete(ShowResult result)
    {
        Debug.Log("OnAdsComplete:" + result.ToString());
        // Only a fully watched ad grants the reward. Skipped or failed results just clear Award.
        if (result == ShowResult.Finished)
        {
            ZRAnalytics.SendData("Реклама", "UnityAds", "Complete" + AdsShowVideo, 0);
            ZRAnalytics.SendData("Реклама", "UnityAds", "Complete" + Award, 0);
            RewardAward();
        }
        Award = "null";
    }



    void BuyHP()
    {
        // A purchase is allowed when money minus price is not negative. For example, 456 money
        // buys the 456 HP upgrade and leaves 0. Otherwise the fraction's GUI opens a window with a
        // fixed numeric argument.
        if (fract.money-CHP >= 0)
        {
            fract.money-=CHP;
            HP+= PHP;
            LHP++;
            SaveGame();
            fract.SaveGame();
        }
        else {fract.GUIControl.ShowWindowsBuyQuest(95); }
    }
    void BuyHPFree()
    {
        // Each Free method records which stat to reward before showing the ad, because both reward
        // paths read Award.
        Award = "HP";
        ShowAds();        
    }
    void BuyAtackRange()
    {
        if (fract.money - CAtackRange >= 0)
        {
            fract.money -= CAtackRange;
            AtackRange += PAtackRange;
            LAtackRange++;
            SaveGame();
            fract.SaveGame();
        }
        else { fract.GUIControl.ShowWindowsBuyQuest(100); }
        
    }
    void BuyRangeFree()
    {        
        Award = "Range";
        ShowAds();
    }
    void BuyDamage()
    {
        if (fract.money - CDamage >= 0)
        {
            fract.money -= CDamage;
            Damage += PDamage;
            LDamage++;
            SaveGame();
            fract.SaveGame();
        }
        else { fract.GUIControl.ShowWindowsBuyQuest(94); }
        
    }
    void BuyDamageFree()
    {
        Award = "Damage";                
        ShowAds();
    }
    void BuyTimeRech()
    {
        // Reload upgrades are offered only while TimeRech is above 0.1. At or below that, the call
        // does nothing and opens no window.
        if (TimeRech > 0.1)
        {
            if (fract.money - CTimeRech >= 0)
            {
                fract.money -= CTimeRech;
                TimeRech -= PTimeRech;
                LTimeRech++;
                SaveGame();
                fract.SaveGame();
            }
            else { fract.GUIControl.ShowWindowsBuyQuest(94); }
        }
        
        
    }
    void BuyTimeFree()
    {
        Award = "Time";        
        ShowAds();
    }
    void BuySpeed()
    {
        if (fract.money - CSpeed >= 0)
        {
            fract.money -= CSpeed;
            Speed += PSpeed;
            LSpeed++;
            SaveGame();
            fract.SaveGame();
        }
        else { fract.GUIControl.ShowWindowsBuyQuest(94); }
    }
    void BuySpeedFree()
    {
        Award = "Speed";        
        ShowAds();
    }


}
