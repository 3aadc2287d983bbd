/*
 * Keeps the scene's plant, plaque and clock props and puts them back when the scene is reset. The
 * Instance getter returns the one registered component, and if none exists yet it adds one to the
 * object named "GameManager". ResetScene shows the plant again and schedules new copies of the
 * plaque and clock, skipping any prop that reports inPlace. Each rebuild destroys the old prop,
 * makes a fresh copy from its prefab and hides the animation object held by its Reward.
 */
using UnityEngine;

public class PropManager : MonoBehaviour
{
    private static PropManager _instance;
    
    #region Public Instance Variables
    
    // Plant
    public Transform plant;      // The plant
    
    // Plaque
    public Transform plaque;
    
    // Clock
    public Transform clock;
    
    // Prefabs
    public Transform plaquePrefab;
    public Transform clockPrefab;
    
    #endregion
    
    #region Public Properties
    
    public static PropManager Instance
    {
        get
        {
            if(_instance == null)
            {
                Debug.Log("[WARNING]: Had to AddComponent<PropManager>() because it did not already exist!");
                _instance = GameObject.Find("GameManager").AddComponent<PropManager>();
            }
            return _instance;
        }
    } 
    
    #endregion
    
    #region Initialization
    
    private void Awake()
    {
        _instance = this;
        // Awake stores this component first, so Instance returns it here rather than adding a
        // second component.
        Instance.Init();
    }
    
    private void Init()
    {    
    }
    
    #endregion
    
    #region Scene Reset
    
    public void ResetScene()
    {
        RestorePlant();
        RestorePlaque(0.0f);
        RestoreClock(0.0f);
    }
    
    public void RestorePlaque(float delay)
    {
        // An unassigned or destroyed plaque tests false here, so only a present plaque whose
        // inPlace is true stops the rebuild.
        if(plaque && plaque.GetComponent<Plaque>().inPlace) return;
        Invoke("NewPlaque", delay);
    }
    
    public void RestoreClock(float delay)
    {
        if(clock && clock.GetComponent<Clock>().inPlace) return;
        Invoke("NewClock", delay);
    }
    
    private void RestorePlant()
    {
        plant.GetComponent<ResetTransform>().Show();
    }
    
    private void NewPlaque()
    {
        // Clears any other pending NewPlaque calls, so several RestorePlaque calls in a row
        // produce one replacement.
        CancelInvoke("NewPlaque");
        if(plaque)
        {
            Destroy(plaque.gameObject);
        }
        plaque = Instantiate(plaquePrefab) as Transform;
        Animation animations = plaque.GetComponent<Reward>().animations;
        NGUITools.SetActive(animations.gameObject, false);
    }
    
    private void NewClock()
    {
        CancelInvoke("NewClock");
        if(clock)
        {
            Destroy(clock.gameObject);
        }
        // The new copy is kept in clock, so the next RestoreClock checks this instance's inPlace
        // flag.
        clock = Instantiate(clockPrefab) as Transform;
        Animation animations = clock.GetComponent<Reward>().animations;
        NGUITools.SetActive(animations.gameObject, false);
    }
    
    #endregion
    
}
