/*
 * Static wrappers around Unity's Social API for leaderboards and achievements. Callers pass one of
 * the id constants to SubmitScore or UnlockAchievement. Those calls send a report only when the
 * local user is authenticated; otherwise nothing is sent and no callback runs. Completion
 * callbacks only log the success flag, and the two Show methods open the platform UI.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class PlayServicesManager
{
    /// <summary>
    /// Leaderboard ids passed as leaderboardId to SubmitScore.
    /// </summary>
    public const string LEADERBOARD_ID_MISSIONS = "YOUR_LEADERBOARD_ID_MISSIONS";
    public const string LEADERBOARD_ID_XP = "YOUR_LEADERBOARD_ID_XP";
    public const string LEADERBOARD_ID_HEADSHOTS = "YOUR_LEADERBOARD_ID_HEADSHOTS";
   
   
    
    /// <summary>
    /// Kill-count tiers of 1, 5, 10 and 50, unlocked through UnlockAchievement.
    /// </summary>
    public const string ACHIEVEMENT_FIRST_KILL = "YOUR_ACHIEVEMENT_ID_FIRST_KILL";
    public const string ACHIEVEMENT_FIVE_KILL = "YOUR_ACHIEVEMENT_ID_FIVE_KILL";
    public const string ACHIEVEMENT_TEN_KILL = "YOUR_ACHIEVEMENT_ID_TEN_KILL";
    public const string ACHIEVEMENT_FIFTY_KILL = "YOUR_ACHIEVEMENT_ID_FIFTY_KILL";


   
    public const string A_HEAD_SHOT1 = "YOUR_ACHIEVEMENT_ID_HEAD_SHOT1";
    public const string A_HEAD_SHOT5 = "YOUR_ACHIEVEMENT_ID_HEAD_SHOT5";
    public const string A_HEAD_SHOT10 = "YOUR_ACHIEVEMENT_ID_HEAD_SHOT10";
    public const string A_HEAD_SHOT50 = "YOUR_ACHIEVEMENT_ID_HEAD_SHOT50";

	public const string A_UNTOUCHABLE1 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE1";
	public const string A_UNTOUCHABLE5 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE5";
	public const string A_UNTOUCHABLE10 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE10";
	public const string A_UNTOUCHABLE50 = "YOUR_ACHIEVEMENT_ID_UNTOUCHABLE50";



    public const string ACHIEVEMENT_FIRST_UPGRADE = "YOUR_ACHIEVEMENT_ID_FIRST_UPGRADE";
    public const string ACHIEVEMENT_BOUGHT_ALL_GUNS = "YOUR_ACHIEVEMENT_ID_BOUGHT_ALL_GUNS";

    #region BOSSES ACHIEVEMENTS

    /// <summary>
    /// Boss-defeat tiers of 1, 2, 5, 10 and 20.
    /// </summary>
    public const string ACHIEVEMENT_FIRST_BOSSES = "YOUR_ACHIEVEMENT_ID_FIRST_BOSSES";
    public const string ACHIEVEMENT_TWO_BOSSES = "YOUR_ACHIEVEMENT_ID_TWO_BOSSES";
    public const string ACHIEVEMENT_FIVE_BOSSES = "YOUR_ACHIEVEMENT_ID_FIVE_BOSSES";
    public const string ACHIEVEMENT_TEN_BOSSES = "YOUR_ACHIEVEMENT_ID_TEN_BOSSES";
    public const string ACHIEVEMENT_TWENTY_BOSSES = "YOUR_ACHIEVEMENT_ID_TWENTY_BOSSES";

    #endregion

	public static void SubmitScore(int score, string leaderboardId){
		if (Social.localUser.authenticated) {

			// Reports asynchronously; OnSubmitScore receives whether the platform accepted it.
			Social.ReportScore (score, leaderboardId, OnSubmitScore);
		}
	}

	private static void OnSubmitScore(bool result){
		Debug.Log ("GPGUI: OnSubmitScore: " + result);
	}

	/// <summary>
	/// Unlike the report methods, this does not check authentication first.
	/// </summary>
	public static void ShowLeaderboard(){
		Social.ShowLeaderboardUI ();
	}




    public static void UnlockAchievement(string achievementId)
    {
        if (Social.localUser.authenticated)
        {
            // A progress of 100 marks the achievement fully unlocked, so calling again for an
            // unlocked id just repeats the report.
            Social.ReportProgress(achievementId, 100.00f, OnUnlockAC);
        }
    }
    public static void OnUnlockAC(bool result)
    {
        Debug.Log("OnUnlockAC " + result);
    }

	public static void ShowAchievement(){
		Social.ShowAchievementsUI ();
	}

}
