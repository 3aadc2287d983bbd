/*
 * Tracks a rage value from 0 to 1. Rage rises while offender transforms are on the list and falls
 * when they or the boss are hit. Begin resets all state and starts MonitorRage at
 * updatesPerSecond. Each tick adds an increment for every offender, up to a per-monster cap, and
 * passes the level to RagemeterManager. When rage reaches 1 a countdown starts and ends the game
 * through GameManager, unless an offender hit, a boss hit or TookChill cancels it. Staying at 0.9
 * or above counts seconds toward AwardManager's on-the-edge check.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Pairs an offender transform with the rage it has added so far. That amount is taken back if the
/// offender is removed after a hit.
/// </summary>
public class Offender
{
    public Transform offender;
    public float rageCaused;
    
    public Offender(Transform badguy)
    {
        offender = badguy;
        rageCaused = 0.0f;
    }
}

public class RageManager : MonoBehaviour 
{
    private static RageManager _instance;
    
    public float updatesPerSecond; // How many times per second to attempt rage increases
    public float initialRageRate; // How fast should rage increase, per second
    public float rageIncreaseIncrement; // How much the rage rate should increase by with each increase
    public float decoyHitPenalty;   // flat percentile received by hitting a decoy
    public float bossHitReleaf;   // flat percentile received by hitting the boss
    public float maxRagePerMonster; // max amount a single monster can cause, 0.0f-1.0f
    public float maxRageCountdown; // initial seconds on the rage countdown
    
    private bool _active;
    /// <summary>
    /// Held between 0 and 1 by the Mathf.Clamp01 calls in IncrementRage and DecrementRage.
    /// </summary>
    private float _rage;  // 0 - 1.0f
    private float _rageRate; // What is the current rage rate
    private ArrayList _activeOffenders;
    private float _rageIncrement;
    private float _combinedRageIncrements;
    private bool _countingDown;
    private float _countdown;
    private float _currentMaxRagePerMonster;
    private int _onTheEdgeCounter;
    private bool _countingForOnTheEdge;
    private bool _immune;
    
    #region Public Properties
    
    public static RageManager Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.Log("[WARNING]: Had to AddComponent<RageManager>() because it did not already exist!");
                _instance = GameObject.Find("GameManager").AddComponent<RageManager>();
            }
            return _instance;
        }
    }
    
    public float Rage
    {
        get
        {
            return _rage;
        }
    }
    
    public bool Immune
    {
        get
        {
            return _immune;
        }
    }
    
    #endregion

    #region Initialization
    
    void Awake()
    {
        _instance = this;
        Instance.Init();
    }
    
    private void Init()
    {
        _activeOffenders = new ArrayList();
    }
    
    #endregion
    
    #region Public methods
    
    public void Reset() // Also used when a game has ended
    {
        Stop();
        _rage = 0.0f;
        DecrementRage(0.0f, false);
        _rageRate = initialRageRate;
        _activeOffenders.Clear();
        _active = false;
        _countingDown = false;
        _countdown = maxRageCountdown;
        _currentMaxRagePerMonster = maxRagePerMonster;
        _onTheEdgeCounter = 0;
        _countingForOnTheEdge = false;
        _immune = false;
    }
    
    public void Begin()
    {
        Reset();
        _active = true;
        // The interval is 1/updatesPerSecond, so updatesPerSecond must be above zero. For example,
        // 10 gives a tick every 0.1 s.
        InvokeRepeating("MonitorRage", 0.0f, 1.0f/updatesPerSecond);
    }
    
    public void Stop()
    {
        _active = false;
        if(_countingDown) CancelCountdown();
        CancelInvoke("MonitorRage");
        _countingForOnTheEdge = false;
        CancelInvoke("CountForOnTheEdge");
    }
    
    public void AddOffender(Transform offender)
    {
        if(offender == null) 
        {
            print("[RageManager]: Trying to add NULL offender");
            return;
        }
        // Offenders are matched by transform, so each transform has at most one entry.
        for(int i=0; i<_activeOffenders.Count; i++)
        {
            if(((Offender)_activeOffenders[i]).offender == offender)
            {
                print("[RageManager]: Trying to add offender that is ALREADY in active offenders list");
                return;
            }
        }
        _activeOffenders.Add(new Offender(offender));
    }
    
    public void RemoveOffender(Transform offender, bool wasHit)
    {
        if (offender == null) 
        {
            print("[RageManager]: Trying to remove NULL offender");
            return;
        }
        for(int i=0; i<_activeOffenders.Count; i++)
        {
            if(((Offender)_activeOffenders[i]).offender == offender)
            {
                // Only a hit takes back the rage this offender caused and cancels a running
                // countdown. A removal without a hit leaves rage as it is.
                if(wasHit)
                {
                    DecrementRage(((Offender)_activeOffenders[i]).rageCaused, true);
                    if(_countingDown)
                    {
                        CancelCountdown();
                    }
                }
                // Returns straight after removing, so the index loop never runs over the shortened
                // list.
                _activeOffenders.Remove(_activeOffenders[i]);
                return;
            }
        }
    }
    
    public void IncreaseRageRate()
    {
        _rageRate += rageIncreaseIncrement;
        // Each call raises the per-monster cap by a tenth of the inspector value. For example, a
        // cap of 0.2 becomes 0.22, then 0.24.
        _currentMaxRagePerMonster += maxRagePerMonster * 0.1f;
    }
    
    public void HitDecoy()
    {
        if(_active)
        {
            // While the countdown runs, a decoy hit ends the game at once instead of adding rage.
            if(_countingDown) EndGame();
            else 
            {
                IncrementRage(decoyHitPenalty, true);
                if(!_countingDown && _rage >= 1.0f)
                {
                    BeginCountdown();
                }
            }
        }
    }
    
    public void HitBoss()
    {
        if(_active)
        {
            DecrementRage(bossHitReleaf, true);
            if(_countingDown) CancelCountdown();
        }
    }
    
    public void SetRageImmune(bool state)
    {
        _immune = state;
    }
    
    #endregion
    
    #region Private Rage Methods
    
    private void MonitorRage()
    {
        if(_active)
        {
            // Rage only grows while there are offenders, no countdown is running and immunity is
            // off.
            if(_activeOffenders.Count > 0 && !_countingDown && !_immune)
            {
                // Converts the per-second rate to a per-tick amount and scales it by offender
                // count. With rate 0.1, 10 updates per second and 2 offenders: 0.01 × (1.5 − 0.3)
                // = 0.012 per offender per tick. Ten offenders make the factor 0, and more than
                // ten make it negative.
                _rageIncrement = (_rageRate/updatesPerSecond) * (1.5f - (_activeOffenders.Count*0.15f));
                
                for(int i=0; i<_activeOffenders.Count; i++)
                {
                    Offender tempOffender = (Offender)_activeOffenders[i];
                    if(tempOffender.rageCaused < _currentMaxRagePerMonster)
                    {
                        // Adds only up to the cap instead of going past it. With cap 0.2, caused
                        // 0.195 and increment 0.012, only 0.005 is added.
                        if((tempOffender.rageCaused + _rageIncrement) > _currentMaxRagePerMonster)
                        {
                            IncrementRage(_currentMaxRagePerMonster - tempOffender.rageCaused, false);
                            tempOffender.rageCaused = _currentMaxRagePerMonster;
                        }
                        else
                        {
                            tempOffender.rageCaused += _rageIncrement;
                            IncrementRage(_rageIncrement, false);
                        }
                    }
                }

                
                // The meter is updated once per tick, after all offenders, because the
                // IncrementRage calls above pass false.
                UpdateRagemeter();
                
                if(_rage >= 1.0f && !_countingDown)
                {
                    BeginCountdown();
                }
            }
        }
    }
    
    private void IncrementRage(float amount, bool updateRageMeter)
    {
        // While immune, every increase is dropped, including decoy penalties.
        if(!_immune)
        {
            _rage = Mathf.Clamp01(_rage + amount);
            if(updateRageMeter) UpdateRagemeter();
        }
    }
    
    public void DecrementRage(float amount, bool updateRageMeter)
    {
        // Decreases only apply while active, so a hit after Stop leaves rage unchanged.
        if(_active)
        {
            _rage = Mathf.Clamp01(_rage - amount);
            if(updateRageMeter) UpdateRagemeter();
        }
    }
    
    public void TookChill(float relief)
    {
        DecrementRage(relief, true);
        // CancelCountdown checks _countingDown itself, so this call does nothing when no countdown
        // is running.
        CancelCountdown();
    }
    
    private void UpdateRagemeter()
    {
        RagemeterManager.Instance.UpdateRageLevel(_rage);
        
        // Starts the on-the-edge timer when rage first reaches 0.9 and stops it when rage drops
        // below. The counter is not reset here, so seconds add up across separate stretches until
        // Reset.
        if(_countingForOnTheEdge && _rage < 0.9f)
        {
            _countingForOnTheEdge = false;
            CancelInvoke("CountForOnTheEdge");
        }
        else if(!_countingForOnTheEdge && _rage >= 0.9f)
        {
            _countingForOnTheEdge = true;
            // The first count comes one second after rage reaches 0.9, then one count per second.
            InvokeRepeating("CountForOnTheEdge", 1.0f, 1.0f);
        }
    }

    #endregion
    
    #region Countdown Methods
    
    private void BeginCountdown()
    {
        if(!_countingDown)
        {
            _countingDown = true;
            _countdown = maxRageCountdown;
            RagemeterManager.Instance.countdown.text = _countdown.ToString("F1");
            RagemeterManager.Instance.ActivateCountdown(_countingDown);
            // Ticks every 0.1 s, so a maxRageCountdown of 5 runs about 50 ticks before EndGame.
            InvokeRepeating("UpdateCountdown", 0.1f, 0.1f);
        }
        else
        {
            print("[RageManager]: Trying to begin countdown when it has already started. This should never happen!");
        }
    }
    
    private void CancelCountdown()
    {
        if(_countingDown)
        {
            CancelInvoke("UpdateCountdown");
            
            _countingDown = false;
            RagemeterManager.Instance.countdown.text = maxRageCountdown.ToString("F1");
            RagemeterManager.Instance.ActivateCountdown(_countingDown);
        }
    }
    
    private void UpdateCountdown()
    {
        if(_countdown > 0.0f)
        {
            _countdown -= 0.1f;
            
            RagemeterManager.Instance.countdown.text = _countdown.ToString("F1");
            if(_countdown <= 0.0f)
            {
                CancelInvoke("UpdateCountdown");
                EndGame();
            }
        }
        else
        {
            print("[RageManager]: Reached UpdateCountdown when countdown was 0.0f. This should never happen!");
        }
    }
    
    private void CountForOnTheEdge()
    {
        _onTheEdgeCounter++;
        // The award check fires once, when the counter reaches exactly 30. The counter is not
        // cleared here, so the check cannot fire again until Reset zeroes it.
        if(_onTheEdgeCounter == 30)
        {
            AwardManager.Instance.CheckForOnTheEdge(_onTheEdgeCounter);
            _countingForOnTheEdge = false;
            CancelInvoke("CountForOnTheEdge");
        }
    }
    
    private void EndGame()
    {
        // Stop runs first, so no monitor, countdown or on-the-edge callbacks fire during or after
        // GameManager.EndGame.
        Stop();
        GameManager.Instance.EndGame();
    }
    
    #endregion
}
