/*
 * Keeps play counters for Google Play Games leaderboards. On start it activates the Play Games
 * platform, signs the user in if needed, then builds four scores from saved PlayerPrefs values and
 * reports each one. The increment methods bump a counter and persist it at once through Save.
 * PostLeaderBoard later reads WinnerCount back from that same key.
 */
using UnityEngine;
using GooglePlayGames;
public class GooglePlay : MonoBehaviour {

	public int incrementalCount=5;
	public int StrategCount=0;
	public int WinnerCount=0;
	public int ArmyCount=0;
	public int PowerHero=0;
	private string leaderboard_Strateg		="YOUR_LEADERBOARD_ID_STRATEG",
					leaderboard_Winner		="YOUR_LEADERBOARD_ID_WINNER",
					leaderboard_Army		="YOUR_LEADERBOARD_ID_ARMY",
					leaderboard_PowerHero	="YOUR_LEADERBOARD_ID_POWERHERO";

	
	private string achievement		="Your unique achievement id",
					incremental		="Your unique achievement id";

	void Awake(){
		
	}
			/// <summary>
			/// Only three counters are persisted here; PowerHero is rebuilt from hero level keys
			/// whenever scores are posted.
			/// </summary>
			void Save(){
				PlayerPrefs.SetInt("StrategCount",StrategCount);
				PlayerPrefs.SetInt("WinnerCount",WinnerCount);
				PlayerPrefs.SetInt("ArmyCount",ArmyCount);
			}
			void Load(){
				// Each read falls back to the field's current value when the key is absent.
				StrategCount=PlayerPrefs.GetInt("StrategCount",StrategCount);
				WinnerCount=PlayerPrefs.GetInt("WinnerCount",WinnerCount);
				ArmyCount=PlayerPrefs.GetInt("ArmyCount",ArmyCount);
			}
	public void StrategCountInc() {
            StrategCount+=1;
			Save();
    }
	public void WinnerCountInc() {
            WinnerCount+=1;
			Save();
    }
	public void ArmyCountInc() {
            ArmyCount+=1;
			Save();
    }


	void Start () {
		PlayGamesPlatform.Activate();
	//------------------Авторизация-------	

		if (!Social.localUser.authenticated) {
			// The callback runs when sign-in finishes, and scores are posted only on success, so a
			// failed login posts nothing from Start.
			Social.localUser.Authenticate
			(delegate(bool success) {
				if (success) {
					Debug.Log ("You've successfully logged in");
					PostLeaderBoard();
				} else {
					Debug.Log ("Login failed for some reason");
				}
			});
		}
		else {
            PostLeaderBoard();
		}
	}
	
	public void ShowLeaderBoard() {
		Social.ShowLeaderboardUI();
	}
	public void PostLeaderBoard() {

        // ArmyCount is reset and rebuilt as the sum of nine research counts, with a missing key
        // counting as 0. For example, counts of 2 and 3 with the rest absent give 5, replacing
        // whatever the increment methods left in the field.
        ArmyCount = 0;
        ArmyCount += PlayerPrefs.GetInt("Structuring_0_ResearchCount", 0);
        ArmyCount += PlayerPrefs.GetInt("Structuring_1_ResearchCount", 0);
        ArmyCount += PlayerPrefs.GetInt("Structuring_2_ResearchCount", 0);
        ArmyCount += PlayerPrefs.GetInt("Structuring_4_ResearchCount", 0);
        ArmyCount += PlayerPrefs.GetInt("Structuring_5_ResearchCount", 0);
        ArmyCount += PlayerPrefs.GetInt("Structuring_10_ResearchCount", 0);
        ArmyCount += PlayerPrefs.GetInt("Structuring_12_ResearchCount", 0);
        ArmyCount += PlayerPrefs.GetInt("Structuring_13_ResearchCount", 0);
        ArmyCount += PlayerPrefs.GetInt("Structuring_14_ResearchCount", 0);

        WinnerCount = PlayerPrefs.GetInt("WinnerCount", WinnerCount);
        // StrategCount comes from the player's points key, not from its own "StrategCount" key.
        StrategCount = PlayerPrefs.GetInt("ST_ID1PointFraction", StrategCount);

        // PowerHero is the sum of the five hero upgrade levels, so levels 3, 2, 0, 1 and 4 report
        // a score of 10.
        PowerHero = 0;
        PowerHero += PlayerPrefs.GetInt("HP_Hero_level", 0);
        PowerHero += PlayerPrefs.GetInt("Damage_Hero_level", 0);
        PowerHero += PlayerPrefs.GetInt("AtackRange_Hero_level", 0);
        PowerHero += PlayerPrefs.GetInt("TimeRech_Hero_level", 0);
        PowerHero += PlayerPrefs.GetInt("Speed_Hero_level", 0);

		// Each report is guarded separately, and its result callback ignores success or failure.
		if (Social.localUser.authenticated) {
			Social.ReportScore (StrategCount, leaderboard_Strateg, (bool success) => {
			});
		}
		if (Social.localUser.authenticated) {
			Social.ReportScore (WinnerCount, leaderboard_Winner, (bool success) => {
			});
		}

		if (Social.localUser.authenticated) {
			Social.ReportScore (ArmyCount, leaderboard_Army, (bool success) => {
			});
		}
        if (Social.localUser.authenticated) {
            Social.ReportScore(PowerHero, leaderboard_PowerHero, (bool success) => {
            });
        }
	}
}
