/*
 * Deals the slingshot's projectiles from a pool of unlocked prefabs and keeps five of the unlocks
 * in PlayerPrefs. Awake builds the five saved unlock records and a pool that holds only the apple.
 * Start then restores saved unlocks into the pool. NextProjectile takes prefabs in pool order
 * through ChooseProjectile and instantiates one copy for each shot. At the pool's end, Reset
 * rewinds and reshuffles it, so every unlocked prefab appears once per pass. A rare separate draw
 * can hand out the blue apple instead, without moving the deal forward.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A struct, so the unlocked flag must be written through the field itself, as the code below does;
/// changing a copied local leaves the stored record as it was.
/// </summary>
public struct UnlockableProjectile
{
    /// <summary>
    /// PlayerPrefs key under which this unlock is saved as 1 or 0.
    /// </summary>
    public string key;
    public bool   unlocked;
    
    public UnlockableProjectile(string keyString_, bool unlocked_)
    {
        key = keyString_;
        unlocked = unlocked_;
    }
};


public class ProjectileManager : MonoBehaviour
{
	
    private static ProjectileManager _instance;
	
    public Transform apple;
    public Transform cinderblock;	
    public Transform donut;
    public Transform enterprise;
    public Transform fish;
    public Transform trophy;
    public Transform grenade;
    public Transform photo;
    public Transform icecube;
    public Transform iron;
    public Transform lobster;
    public Transform cupcake;
    public Transform mug;
    public Transform ninjastar;
    public Transform pie;
    public Transform pineapple;
    public Transform porcupine;
    public Transform rubikscube;
    public Transform stapler;
    public Transform knifeblock;
    public Transform cactus;
    
    /// <summary>
    /// Handed out only by the rare draw in ChooseProjectile; it is never added to the pool.
    /// </summary>
    public Transform blueApple;
    
    // -------------------------------------------------------
    UnlockableProjectile unlockableStapler;
    /// <summary>
    /// Only these five unlocks are saved; any other projectile added to the pool stays only until
    /// ResetToDefaults or the next Init.
    /// </summary>
    UnlockableProjectile unlockableMug;
    UnlockableProjectile unlockableKnifeblock;
    UnlockableProjectile unlockablePhoto;
    UnlockableProjectile unlockableTrophy;
    
    // -------------------------------------------------------
    ArrayList _availableProjectiles;
	/// <summary>
	/// Slot in _availableProjectiles of the next prefab to deal; that pool holds unlocked prefab
	/// Transforms, each at most once.
	/// </summary>
	int _index;
    		
    // -------------------------------------------------------
    public static ProjectileManager Instance
    {
        get
        {
			if (_instance == null) 
			{
				Debug.Log ("[WARNING]: Had to AddComponent<ProjectileManager>() because it did not already exist!");
				_instance = GameObject.Find("Slingshot").AddComponent<ProjectileManager>() ;					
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
        _index = 0;
        
        _availableProjectiles = new ArrayList();
        
        unlockableKnifeblock = new UnlockableProjectile( Key.Make("Inv.Knifeblock"), false);
        unlockableMug        = new UnlockableProjectile( Key.Make("Inv.Mug"), false);
        unlockablePhoto      = new UnlockableProjectile( Key.Make("Inv.Photo"), false);
        unlockableStapler    = new UnlockableProjectile( Key.Make("Inv.Stapler"), false);
        unlockableTrophy     = new UnlockableProjectile( Key.Make("Inv.Trophy"), false);
        
        
        // Passing false skips Save; nothing has been restored yet, so saving here would write
        // every unlock back as locked.
        UnlockProjectile( ProjectileName.Apple, false );
    }
    
    // -------------------------------------------------------
    void Start()
    {    
        // Restoring in Start comes after Init has built the records and their keys.
        RestoreFromSaved();
    }
    
    // -------------------------------------------------------
    public void Reset()
    {
        // Unity also calls a method named Reset when the component is reset in the editor.
        _index = 0;
        Shuffle();
        Shuffle();
    }
    
    // -------------------------------------------------------
    public Projectile NextProjectile(Vector3 position, Transform targetMark)
    {        
        // Catches an empty pool or an index past its end; callers must handle the null return.
        if(_index >= _availableProjectiles.Count)
        {
            print("[Projectile Manager]: Trying to get next projectile where its index is higher than the number of projectiles available! This should NEVER happen!");
            return null;
        }
        
        // After game over no projectile is dealt and null is returned, leaving _index where it
        // was.
        if(GameManager.Instance.Game.gameOver) { return null; }
        
        //------------------------------------
        Transform nextProjectile = ChooseProjectile();
        
        // Each shot is a new Instantiate of the chosen prefab, not a pooled spawn, and keeps the
        // prefab's own rotation.
        Transform projectileTransform = Instantiate( nextProjectile, position, nextProjectile.rotation) as Transform;
        Projectile projectile = projectileTransform.GetComponent<Projectile>();
        
        if( QualityManager.IsLowerEndDevice() )
        {
            QualityManager.Instance.ChangeToBaseShader( projectileTransform );
        }

        projectile.AnimateSpawn();
        
        return projectile;
    }
    
    // -------------------------------------------------------
    public void UnlockProjectile(ProjectileName type, bool saveAfterUnlocking = true)
    {
        switch(type)
        {
            case ProjectileName.Apple:
                // Removing first keeps each prefab in the pool once, since Remove does nothing
                // when it is absent; Add then puts it at the end, so [apple, mug] with the apple
                // unlocked again becomes [mug, apple].
                _availableProjectiles.Remove(apple);
                _availableProjectiles.Add(apple);
                break;
            
            case ProjectileName.Cinderblock:
                _availableProjectiles.Remove(cinderblock);
                _availableProjectiles.Add(cinderblock);
                break;
           
            case ProjectileName.Donut:
                _availableProjectiles.Remove(donut);
                _availableProjectiles.Add(donut);
                break;
                
            case ProjectileName.Enterprise:
                _availableProjectiles.Remove(enterprise);
                _availableProjectiles.Add(enterprise);
                break;
                
            case ProjectileName.Fish:
                _availableProjectiles.Remove(fish);
                _availableProjectiles.Add(fish);
                break;
                
            case ProjectileName.Grenade:
                _availableProjectiles.Remove(grenade);
                _availableProjectiles.Add(grenade);
                break;
                
            case ProjectileName.Icecube:
                _availableProjectiles.Remove(icecube);
                _availableProjectiles.Add(icecube);
                break;
                
            case ProjectileName.Iron:
                _availableProjectiles.Remove(iron);
                _availableProjectiles.Add(iron);
                break;
                
            case ProjectileName.Lobster:
                _availableProjectiles.Remove(lobster);
                _availableProjectiles.Add(lobster);
                break;
                
            case ProjectileName.Cupcake:
                _availableProjectiles.Remove(cupcake);
                _availableProjectiles.Add(cupcake);
                break;
                
            case ProjectileName.NinjaStar:
                _availableProjectiles.Remove(ninjastar);
                _availableProjectiles.Add(ninjastar);
                break;
                
            case ProjectileName.Pie:
                _availableProjectiles.Remove(pie);
                _availableProjectiles.Add(pie);
                break;
                
            case ProjectileName.Pineapple:
                _availableProjectiles.Remove(pineapple);
                _availableProjectiles.Add(pineapple);
                break;
                
            case ProjectileName.Porcupine:
                _availableProjectiles.Remove(porcupine);
                _availableProjectiles.Add(porcupine);
                break;
                
            case ProjectileName.RubiksCube:
                _availableProjectiles.Remove(rubikscube);
                _availableProjectiles.Add(rubikscube);
                break;
                
            case ProjectileName.Cactus:
                _availableProjectiles.Remove(cactus);
                _availableProjectiles.Add(cactus);
                break;
                
            case ProjectileName.Stapler:
                _availableProjectiles.Remove(stapler);
                _availableProjectiles.Add(stapler);
                // Only the five saved unlockables also set their flag, which Save then writes out.
                unlockableStapler.unlocked = true;
                break;
                
            case ProjectileName.knifeblock:
                _availableProjectiles.Remove(knifeblock);
                _availableProjectiles.Add(knifeblock);
                unlockableKnifeblock.unlocked = true;
                break;
                
            case ProjectileName.Mug:
                _availableProjectiles.Remove(mug);
                _availableProjectiles.Add(mug);
                unlockableMug.unlocked = true;
                break;
                
            case ProjectileName.GolfTrophy:
                _availableProjectiles.Remove(trophy);
                _availableProjectiles.Add(trophy);
                unlockableTrophy.unlocked = true;
                break;
                
            case ProjectileName.HotChickPhoto:
                _availableProjectiles.Remove(photo);
                _availableProjectiles.Add(photo);
                unlockablePhoto.unlocked = true;
                break;
                
            // An unmatched name leaves the pool as it was, but the save below still runs when
            // asked for.
            default:
                print("[Projectile Manager]: Unlocking invalid projectile!");
                break;
        }
        
        // RestoreFromSaved and the default apple pass false, so loading does not rewrite what was
        // just read.
        if(saveAfterUnlocking)
        {
            Save();
        }

    }
    
    public void ResetToDefaults()
    {
        // Clearing empties the pool, so the apple is added back straight after so the pool is
        // never left empty, and the deal starts again from its front.
        _availableProjectiles.Clear();
        _index = 0;

        // With every flag false, the Save below writes 0 for all five keys.
        unlockableKnifeblock.unlocked = false;
        unlockableMug.unlocked        = false;
        unlockablePhoto.unlocked      = false;
        unlockableStapler.unlocked    = false;
        unlockableTrophy.unlocked     = false;
        
        UnlockProjectile( ProjectileName.Apple, false );
        
        Save();
    }
    
    public void Save()
    {
        // Flags are stored as 1 or 0, matching the == 1 test in RestoreFromSaved.
        PlayerPrefs.SetInt(unlockableKnifeblock.key, unlockableKnifeblock.unlocked ? 1 : 0);
        PlayerPrefs.SetInt(unlockableMug.key, unlockableMug.unlocked ? 1 : 0);
        PlayerPrefs.SetInt(unlockablePhoto.key, unlockablePhoto.unlocked ? 1 : 0);
        PlayerPrefs.SetInt(unlockableStapler.key, unlockableStapler.unlocked ? 1 : 0);
        PlayerPrefs.SetInt(unlockableTrophy.key, unlockableTrophy.unlocked ? 1 : 0);
        
        // PlayerPrefs.Save writes the values to disk now rather than when the application quits.
        PlayerPrefs.Save();

    }
    
    void RestoreFromSaved()
    {
        // A missing key reads as the default 0, so an unlock that was never saved stays locked;
        // only exactly 1 counts as unlocked.
        unlockableKnifeblock.unlocked = PlayerPrefs.GetInt(unlockableKnifeblock.key, 0) == 1;
        unlockableMug.unlocked        = PlayerPrefs.GetInt(unlockableMug.key, 0) == 1;
        unlockablePhoto.unlocked      = PlayerPrefs.GetInt(unlockablePhoto.key, 0) == 1;
        unlockableStapler.unlocked    = PlayerPrefs.GetInt(unlockableStapler.key, 0) == 1;
        unlockableTrophy.unlocked     = PlayerPrefs.GetInt(unlockableTrophy.key, 0) == 1;
        
        // The flag is already true here, so UnlockProjectile just adds the prefab to the pool and
        // sets the flag again.
        if(unlockableKnifeblock.unlocked){ UnlockProjectile( ProjectileName.knifeblock, false); }
        if(unlockableMug.unlocked){ UnlockProjectile( ProjectileName.Mug, false); }
        if(unlockablePhoto.unlocked){ UnlockProjectile( ProjectileName.HotChickPhoto, false); }
        if(unlockableStapler.unlocked){ UnlockProjectile( ProjectileName.Stapler, false); }
        if(unlockableTrophy.unlocked){ UnlockProjectile( ProjectileName.GolfTrophy, false); }
    }
    
    // ------------------------------------------------------- 
    Transform ChooseProjectile()
    {
        Transform nextProjectile;
        
        // Super Secret! Probabilty of getting blue apple is 1/5000!
        if(Random.Range(0, 5000) == 69)
        {
            // Taking this branch leaves _index untouched, so the blue apple is an extra shot and
            // the regular deal goes on where it was.
            nextProjectile = blueApple;
        }
        else
        {
            // Until Reset is first called, the deal follows the order in which prefabs were added
            // to the pool.
            nextProjectile = (Transform)_availableProjectiles[_index];
            _index++;

            // Rewinding right after the last slot is dealt keeps _index in range for the next
            // call; with 3 prefabs, the call that deals slot 2 also reshuffles.
            if (_index >= _availableProjectiles.Count)
            {
                Reset();
            }
        }
        
        return nextProjectile;	
    }
    
    // ------------------------------------------------------- 
    void Shuffle()
    {
        int j;
        Transform temp;
        // With 3 prefabs, _i = 2 swaps with a slot from 0 to 2, then _i = 1 swaps with slot 0 or
        // 1; a pool of 0 or 1 items is left as it is.
        for(int _i = _availableProjectiles.Count-1; _i > 0; _i--)
        {
            // Integer Random.Range excludes its max, so +1 lets an element stay in its own slot
            // (a uniform Fisher-Yates shuffle); Reset calls this twice.
            j = Random.Range(0, _i + 1);
            temp = (Transform)_availableProjectiles[_i];
            _availableProjectiles[_i] = _availableProjectiles[j];
            _availableProjectiles[j] = temp;
        }
    }
}
