/*
 * Holds five power-ups, each with a five-step value table indexed by an owned level. Awake creates
 * the items and fills their tables through SetDefaults. Start then copies each level from the
 * matching StoreManager purchase quantity, so levels mean something only after Start. Other code
 * asks the manager for a random owned timed power-up, a critical-hit roll or the slow-motion
 * amount, each worked out from the current level's table entry.
 */
using UnityEngine;
using System.Collections;

public class PowerUpItem
{
    private PowerUpType _type;
    private int _level;
    /// <summary>
    /// One value per level from 1 to 5; level 0 means not owned.
    /// </summary>
    private int[] _value;
    
    // -------------------------------------------------------
    public PowerUpItem( PowerUpType type)
    {
        _type  = type;
        _level = 0;
        _value = new int[5];
    }
    
    // -------------------------------------------------------
    public void SetLevel(int lvl)
    {
        // Levels are not clamped here; Value() needs 0 to 5, because level 6 would index past the
        // five-entry table.
        _level = lvl;
    }
    
    // -------------------------------------------------------
    public void SetValues(int v0, int v1, int v2, int v3, int v4)
    {
        _value[0] = v0;
        _value[1] = v1;
        _value[2] = v2;
        _value[3] = v3;
        _value[4] = v4;
    }

    // -------------------------------------------------------
    public PowerUpType Type()
    {
        return _type;
    }
    
    // -------------------------------------------------------
    public int Level()
    {
        return _level;
    }
    
    // -------------------------------------------------------
    public int Value()
    {
        if(_level == 0)
        {
            return 0;
        }
        // Level 1 maps to slot 0, so criticalHit at level 3 returns 10.
        return _value[ _level -1 ];
    }
    
    // -------------------------------------------------------
    public int Value(int i)
    {
        // Reads a table slot by zero-based index, whatever the current level is.
        return _value[ i ];
    }
    
    // -------------------------------------------------------
    public float Duration()
    {
        // The current level's value as a float; for example slowMotion at level 2 gives 45.
        return Value();
    }
}

public class PowerUpManager : MonoBehaviour
{
	
    private static PowerUpManager _instance;
					
    // -------------------------------------------------------
    public PowerUpItem criticalHit;
    public PowerUpItem triplePoints;
    public PowerUpItem tripleBucks;
    public PowerUpItem slowMotion;
    public PowerUpItem officeVault;


    // -------------------------------------------------------		
    public static PowerUpManager Instance
    {
        get
        {
			if (_instance == null) 
			{
				Debug.Log ("[WARNING]: Had to AddComponent<PowerUpManager>() because it did not already exist!");
				_instance = GameObject.Find("GameManager").AddComponent<PowerUpManager>() ;					
			}
			return _instance;
		}
	}
	
	// -------------------------------------------------------
	void Awake () 
    {		
		_instance = this;	
        Instance.Init();
	}		
	
    // -------------------------------------------------------
    void Init()
    {
        SetDefaults();
    }
    
    // -------------------------------------------------------
    void Start()
    {
        // Start runs after every Awake in the loaded scene, so the items already exist when their
        // levels are set.
        UpdatePowerUpLevels();
    }
    
    // -------------------------------------------------------
    public void UpdatePowerUpLevels()
    {
        // The critical-hit level comes from the store item megaHits; each level equals the owned
        // quantity.
        criticalHit.SetLevel( StoreManager.Instance.megaHits.Quantity() );
        triplePoints.SetLevel( StoreManager.Instance.triplePoints.Quantity() );
        tripleBucks.SetLevel( StoreManager.Instance.tripleBucks.Quantity() );
        slowMotion.SetLevel( StoreManager.Instance.slowMotion.Quantity() );
        officeVault.SetLevel( StoreManager.Instance.officeVault.Quantity() );
    }

    // -------------------------------------------------------
    public PowerUpType GetRandomPowerUp()
    {
        ArrayList available = new ArrayList();
        
        // Only the three timed power-ups can be drawn; criticalHit and officeVault never are.
        if( triplePoints.Level() > 0){ available.Add(triplePoints); }
        if( tripleBucks.Level()  > 0){ available.Add(tripleBucks ); }
        if( slowMotion.Level()   > 0){ available.Add(slowMotion  ); }
        
        if(available.Count == 0) { return PowerUpType.None; }
        
        // Integer Random.Range excludes its max, so with two items available it returns index 0 or
        // 1 with equal odds.
        return ((PowerUpItem)available[ Random.Range(0, available.Count)]).Type();
    }
    
    // -------------------------------------------------------
    public bool CriticalHit(Transform target)
    {
        if(criticalHit.Level() > 0)
        {
            Reward reward = target.GetComponent<Reward>();
            
            // Targets with no Reward, or whose Reward refuses criticals, never get a critical even
            // when the power-up is owned.
            if(!reward) { return false; }
            if(!reward.takesCritical) { return false; }
            
            // The chance passed on is the level's table value, for example 6 at level 1 and 15 at
            // level 5.
            return GameManager.Chance( criticalHit.Value() );
        }
        
        return false;
    }
    
    // -------------------------------------------------------
    public int SlowMotionAmount()
    {
        return slowMotion.Value();
    }
        
    
    // -------------------------------------------------------
    void SetDefaults()
    {
        criticalHit   = new PowerUpItem(PowerUpType.CriticalHit);
        triplePoints  = new PowerUpItem(PowerUpType.TriplePoints);
        tripleBucks   = new PowerUpItem(PowerUpType.TripleBucks);
        slowMotion    = new PowerUpItem(PowerUpType.SlowMotion);
        officeVault   = new PowerUpItem(PowerUpType.OfficeVault);
        
        criticalHit  .SetValues(6, 8, 10, 12, 15); 
    	triplePoints .SetValues(12, 15, 18, 21, 25);
    	tripleBucks  .SetValues(12, 15, 18, 21, 25);
    	slowMotion   .SetValues(30, 45, 60, 75, 90);
    	officeVault  .SetValues(50, 100, 150, 200, 300);
    }
}
