/*
 * Registers on the "Social" object and puts leaderboard and achievement calls behind an
 * authentication check. Start calls Authenticate once, and each public display or reporting method
 * checks IsUserAuthenticated first. Authenticate has an empty body and IsUserAuthenticated returns
 * false, so each guarded method returns without doing anything.
 */
using UnityEngine;

public class RankingAndAchievementsManager : MonoBehaviour
{
    private static RankingAndAchievementsManager _instance;
    
    #region Public Properties
    
    public static RankingAndAchievementsManager Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.Log("[WARNING]: Had to AddComponent<RankingAndAchievementsManager>() because it did not already exist!");
                _instance = GameObject.Find("Social").AddComponent<RankingAndAchievementsManager>();
            }
            return _instance;
        }
    } 
    
    #endregion
    
    #region Initialization
    
    void Awake()
    {
        _instance = this;
    }
    
    void Start()
    {
        Authenticate();
    }
    
    #endregion
    
    #region Authentication
    
    public void Authenticate()
    {   
    }
    
    /// <summary>
    /// Each display and reporting method below runs its body only when this returns true.
    /// </summary>
    public bool IsUserAuthenticated()
    {
        return false;
    }
    
    #endregion
    
    #region Game Center Game Center Stuff
    
    public void ShowAchievementUI()
    {
        if(IsUserAuthenticated())
        {
        }
    }
    
    public void ShowLeaderboardUI()
    {
        if(IsUserAuthenticated())
        {
        }
    }
    
    public void ReportProgress(Award award)
    {
        if(IsUserAuthenticated())
        {
        }
    }
    
    public void SubmitToLeaderboard(int score, string leaderboard)
    {
        if(IsUserAuthenticated())
        {
        }
    }
    
    public void ResetAchievements()
    {
        if(IsUserAuthenticated())
        {
        }
    }
    
    #endregion
}
