/*
 * Keeps the round's score and the panel that shows it at the end of a round. The score grows in
 * three ways: a repeating AddPoint timer while counting, per-hit points from a target's Reward in
 * AddScore, and flat bonuses. RemoveScore takes points away but never below zero. Each change is
 * sent to HUDManager; hit points are sent after an optional delay. UpdateScorePanel shows the
 * total, then either steps through the awards added with AddEarnedAward or shows a factoid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    private static ScoreManager _instance;
    
    #region Public Instance Variables

    public float pointsPerSecond = 10.0f;
    public UILabel scoreLabelInScorePanel;
    public UILabel awardName;
    public UILabel awardDescription;
    public UISprite nextAwardButton;
    public UISprite previousAwardButton;
    public UISprite awardTrophy;
    public UILabel factoidLabel;
    #endregion
    
    #region Private Instance Variables
    private int _score;
    private float _currentPointsPerSecond;
    /// <summary>
    /// Holds Award objects in the order they were earned; only Reset clears it.
    /// </summary>
    private ArrayList _earnedAwards;
    private int _currentAwardShowing;
    #endregion
    
    #region Public Properties
    
    public static ScoreManager Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.Log("[WARNING]: Had to AddComponent<ScoreManager>() because it did not already exist!");
                _instance = GameObject.Find("GameManager").AddComponent<ScoreManager>();
            }
            return _instance;
        }
    }
    
    #endregion
    
    #region Initialization
    
    void Awake()
    {
        _instance = this;
        _earnedAwards = new ArrayList();
        // Reset clears _earnedAwards, so the list must be created first.
        Instance.Reset();
    }
    
    public int Score
    {
        get
        {
            return _score;
        }
    }
    #endregion

    #region Public Methods
    
    public void StartCounting(float delay)
    {
        // Cancels the old timer so two rates never run at once. Stop also cancels every other
        // pending Invoke and coroutine, including delayed HUD score updates.
        Stop();
        // The interval is one over the rate. Ten points per second gives a point every 0.1 s;
        // triple points gives 30 per second, one every 1/30 s.
        InvokeRepeating("AddPoint", delay, 1.0f/_currentPointsPerSecond);
    }
    
    public void BeginTriplePointsPowerUp()
    {
        _currentPointsPerSecond = pointsPerSecond * 3;
        StartCounting(0.0f);
        // Scheduled after StartCounting because the Stop inside StartCounting would otherwise
        // cancel it.
        Invoke("StartAnimatingScore", 0.5f);
    }
    
    public void EndTriplePointsPowerUp()
    {
        _currentPointsPerSecond = pointsPerSecond;
        StartCounting(0.0f);
        StopAnimatingScore();
    }
    
    public void Stop()
    {
        CancelInvoke();
        StopAllCoroutines();
    }
    
    public void ZeroScore()
    {
        _score = 0;
    }
    
    public int AddScore(Transform target, bool crit, ArrayList powerUps, float delay)
    {
        int score = 0;
        Reward reward = target.GetComponent<Reward>();
        
        Parent parent = target.GetComponent<Parent>();
        // If the hit part has no Reward of its own, uses the one on the transform its Parent
        // component points to.
        if(!reward && parent)
        {
            reward = parent.parent.GetComponent<Reward>();
        }
        
        if(reward)
        {
            score = reward.GetPoints();
            if(crit && reward.takesCritical)
            {
                // Example: reward 50, critical multiplier 2, and triple points below gives 50 × 2
                // × 3 = 300.
                score *= GameManager.Instance.Game.criticalHitMultiplier;
            }
            if(powerUps != null && powerUps.Contains(PowerUpType.TriplePoints))
            {
                score *= 3;
            }
        }
        else
        {
            // With no Reward the hit scores zero, but the HUD update below still runs.
            print("[Score Manager]: Could not find Reward Component on " + target.name + ". Add the Reward component to it in the Inspector");
        }
        
        _score += score; // update the cumulative score regardless of delay.

        // The HUD shows the total as it stands after the delay, so it never goes back to an older
        // score.
        StartCoroutine(AddScoreWithDelay(delay)); // update the HUD with delay
        
        return score;
    }
    
    public void AddBonusScore(int amount)
    {
        _score += amount;
        HUDManager.Instance.UpdateScore(_score, true, true);
    }
    
    public void RemoveScore(int amount)
    {
        // The old score is the upper bound, so a negative amount cannot raise the score. Example:
        // 40 minus 100 gives 0.
        _score = Mathf.Clamp(_score - amount, 0, _score);
        HUDManager.Instance.UpdateScore(_score, true, false);
    }
    
    public void Reset()
    {
        Stop();
        _score = 0;
        _currentPointsPerSecond = pointsPerSecond;
        _earnedAwards.Clear();
        _currentAwardShowing = 0;
    }
    
    public void UpdateScorePanel(bool newFactoid)
    {
        scoreLabelInScorePanel.text = _score.ToString();
        
        if(_earnedAwards.Count > 0)
        {
            ShowEarnedAwards();
        }
        else
        {
            ShowFactoid(newFactoid);
        }
    }
    
    public void AddEarnedAward(Award award)
    {
        _earnedAwards.Add(award);
    }
    
    #endregion
    
    #region Last Round Awards
    
    public void NextAward()
    {
        // Keeps the index inside the list. With 3 awards, pressing next at index 2 stays at 2.
        _currentAwardShowing = Mathf.Clamp(_currentAwardShowing + 1, 0, _earnedAwards.Count-1);
        PopulateAward();
    }
    
    public void PreviousAward()
    {
        _currentAwardShowing = Mathf.Clamp(_currentAwardShowing - 1, 0, _earnedAwards.Count-1);
        PopulateAward();
    }
    
    #endregion
    
    #region Private Methods
    
    IEnumerator AddScoreWithDelay(float delay)
    {
        yield return new WaitForSeconds(delay);
        HUDManager.Instance.UpdateScore(_score, true, true);
    }

    private void StartAnimatingScore()
    {
        CancelInvoke("StartAnimatingScore");
        HUDManager.Instance.StartTriplePoints();
    }
    
    private void StopAnimatingScore()
    {
        HUDManager.Instance.StopTriplePoints();
    }
    
    private void AddPoint()
    {
        _score++;
        HUDManager.Instance.UpdateScore(_score, false, true);
    }
    
    private void ShowEarnedAwards()
    {
        if(_earnedAwards.Count > 0)
        {
            NGUITools.SetActive(factoidLabel.gameObject, false);
            NGUITools.SetActive(awardName.gameObject, true);
            NGUITools.SetActive(awardDescription.gameObject, true);
            NGUITools.SetActive(awardTrophy.gameObject, true);
            PopulateAward();
        }
        else
        {
            NGUITools.SetActive(previousAwardButton.gameObject, false);
            NGUITools.SetActive(nextAwardButton.gameObject, false);
            NGUITools.SetActive(awardName.gameObject, false);
            NGUITools.SetActive(awardDescription.gameObject, false);
            NGUITools.SetActive(awardTrophy.gameObject, false);
        }
    }
    
    private void ShowFactoid(bool newFactoid)
    {
        NGUITools.SetActive(previousAwardButton.gameObject, false);
        NGUITools.SetActive(nextAwardButton.gameObject, false);
        NGUITools.SetActive(awardName.gameObject, false);
        NGUITools.SetActive(awardDescription.gameObject, false);
        NGUITools.SetActive(awardTrophy.gameObject, false);
        
        // With false, the label keeps its previous factoid text.
        if (newFactoid)
        {
            factoidLabel.text = FactoidManager.Instance.GetNewFactoid();
        }
        NGUITools.SetActive(factoidLabel.gameObject, true);
    }
    
    private void PopulateAward()
    {
        if(_earnedAwards.Count <= 0 || _currentAwardShowing >= _earnedAwards.Count)
        {
            return;
        }
        
        // Buttons depend on position. The first award hides previous and shows next only if there
        // is more than one award. The last award hides next. Awards in the middle show both
        // buttons.
        if(_currentAwardShowing == 0)
        {
            NGUITools.SetActive(previousAwardButton.gameObject, false);
            NGUITools.SetActive(nextAwardButton.gameObject, (_earnedAwards.Count > 1));
        }
        else if(_currentAwardShowing == _earnedAwards.Count - 1)
        {
            NGUITools.SetActive(previousAwardButton.gameObject, true);
            NGUITools.SetActive(nextAwardButton.gameObject, false);
        }
        else
        {
            NGUITools.SetActive(previousAwardButton.gameObject, true);
            NGUITools.SetActive(nextAwardButton.gameObject, true);
        }
        
        // The text is copied from the Award's own labels, so it matches what the award shows.
        awardName.text = ((Award)_earnedAwards[_currentAwardShowing]).titleLabel.text;
        awardDescription.text = ((Award)_earnedAwards[_currentAwardShowing]).descriptionLabel.text;
    }
    
    #endregion
}
