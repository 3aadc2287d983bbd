/*
 * Spawns hit effects, coin bursts and floating score splashes for monster, decoy and boss hits.
 * Each Handle method finds a spawn point from the target's Reward (or a boss's head). It then
 * spawns a pooled effect at once through Emit, or starts a coroutine that waits out a delay before
 * spawning from the "Particle" or "Splash" pool. Coins leave one at a time over a short spread.
 * Devices that QualityManager reports as lower end skip the monster hit particles and the rain.
 */
using UnityEngine;
using System.Collections;

public class ParticleManager : MonoBehaviour
{
	
    private static ParticleManager _instance;
					
    /// <summary>
    /// A ParticleSystem rather than a Transform, because EmitOneByOne spawns it and calls Emit(1)
    /// on it directly.
    /// </summary>
    public ParticleSystem coin;
    public Transform pointsLost;
    public Transform criticalHit;
    public Transform rain;
    
    // -------------------------------------------------------		
    public static ParticleManager Instance
    {
        get
        {
			if (_instance == null) 
			{
				Debug.Log ("[WARNING]: Had to AddComponent<ParticleManager>() because it did not already exist!");
				_instance = GameObject.Find("GameManager").AddComponent<ParticleManager>() ;					
			}
			return _instance;
		}
	}
	
	// -------------------------------------------------------
	void Awake () 
    {		
		_instance = this;	
	}		
	
    void Start()
    {
        if( QualityManager.IsLowerEndDevice() )
        {
            // Runs once in Start on the coin prefab itself, not on each spawned copy.
            QualityManager.Instance.ChangeToBaseShader(coin.transform);
        }
    }

    // -------------------------------------------------------
    public void HandleMonsterHit(Transform monster, Projectile projectile, Collision collision, int coins, int points, bool crit)
    {        
        Reward reward = monster.GetComponent<Reward>();
        
        // Only the first contact point positions the effect.
        Vector3 hitPoint = collision.contacts[0].point;
        hitPoint.z -= 2;
        
        // Hit particles are skipped on lower-end devices, but the coins below are spawned either
        // way.
        if( !QualityManager.IsLowerEndDevice() )
        {
            Emit( projectile.hitParticles, hitPoint );
        }

        StartCoroutine( EmitOneByOne( coin, reward.showTarget, coins, 0.0F, false ) );
    }
    
    // -------------------------------------------------------
    public void HandleMultipleMonsterHit(Transform monster, int coins, int points, int hitCount, float delay)
    {
        Reward reward = monster.GetComponent<Reward>();
        StartCoroutine( EmitOneByOne( coin, reward.showTarget, coins, delay, false) );
    }
    
    // -------------------------------------------------------
    public void HandleDecoyHit(Transform monster, int points, float delay)
    {
        Reward reward = monster.GetComponent<Reward>();
        StartCoroutine( ShowMinusPoints(reward.showTarget, points, delay) );
    }

    // -------------------------------------------------------
    public void HandleMonsterAfterBossHit(Transform monster, int coins, float delay, int points)
    {
        Reward reward = monster.GetComponent<Reward>();
        StartCoroutine( EmitOneByOne( coin, reward.showTarget, coins, delay, false) );
    }

    // -------------------------------------------------------
    public void HandleBossHit(Transform boss, Projectile projectile, Collision collision, int coins, int points, bool crit)
    {
        Transform target = boss.GetComponent<BossBehaviour>().head;
        
        // Unlike HandleMonsterHit, boss hit particles spawn at the unshifted contact point and on
        // every device.
        Emit( projectile.hitParticles, collision.contacts[0].point );

        // Passing true makes EmitOneByOne move the coins 4 units above the head before each emit
        // in its loop.
        StartCoroutine( EmitOneByOne( coin, target, coins, 0.0F, true ) );
    }    

    public void HandleCriticalHit(Transform monster, float delay)
    {
        Reward reward = monster.GetComponent<Reward>();
        StartCoroutine( ShowCriticalHit(reward.showTarget, delay) );    
    }

    /// <summary>
    /// Rain spawns at the world origin and, like monster hit particles, is skipped on lower-end
    /// devices.
    /// </summary>
    public void MakeItRain()
    {
        if( !QualityManager.IsLowerEndDevice() )
        {
            Emit(rain, Vector3.zero);
        }
    }

    // -------------------------------------------------------
    public void Emit(Transform prefab, Vector3 point)
    {
        // Unity's overloaded bool test is false for null and for destroyed objects; the cast to
        // object in the else branch skips that overload, so the log shows an instance ID for a
        // destroyed prefab and "null" for a missing one.
        if(prefab)
        {
            // Types are tried in order: a pooled ParticleSystem is played, a pooled legacy
            // ParticleEmitter emits once, and an HTExplosion is instantiated outside the pool.
            if(prefab.particleSystem)
            {
                ParticleSystem particleSystem = PoolManager.Pools["Particle"].Spawn(prefab.particleSystem, point, prefab.rotation);
                particleSystem.Play();
            }
            else if(prefab.particleEmitter)
            {
                ParticleEmitter emitter = PoolManager.Pools["Particle"].Spawn(prefab.particleEmitter, point, prefab.rotation);
                emitter.Emit();
            }
            else if(prefab.GetComponent<HTExplosion>()) // If ParticleExplosion
            {
                Instantiate(prefab, point, prefab.rotation);
            }
            else
            {
                print("[Particle Manager]: Invalid ParticleSystem/Emitter Object Type!");
            }
        }
        else
        {
            print("[Particle Manager]: Invalid ParticleEmitter named: " + ((object)prefab != null ? prefab.GetInstanceID().ToString() : "null"));
        }		    
    }
    
    // -------------------------------------------------------
    IEnumerator EmitOneByOne(ParticleSystem prefab, Transform parent, int quantity, float delay, bool boss=false)
    {
        yield return new WaitForSeconds(delay);
        
        // The prefab's own position acts as an offset from the parent, so moving the prefab shifts
        // where every coin appears.
        ParticleSystem particles = PoolManager.Pools["Particle"].Spawn(prefab, parent.position + prefab.transform.position, prefab.transform.rotation);
              
        // Spreads the coins over about 0.2 seconds; for example 5 coins wait 0.04 s between each.
        // A quantity of 0 divides by zero, but then no coin is sent.
        float wait =  0.2F / quantity;
        
        // quantity - 1 emits are each followed by a wait, then one last emit has no wait after it;
        // for example 3 coins leave at 0, about 0.067 and about 0.133 seconds.
        for(int i = 0; i < (quantity-1); i++)
        {
            if(boss) { particles.transform.position = parent.position +prefab.transform.position + Vector3.up*4; }
            particles.Emit(1);
            yield return new WaitForSeconds(wait);
        }
        
        if(quantity > 0) particles.Emit(1);
    }
    
    // -------------------------------------------------------
    IEnumerator ShowMinusPoints(Transform parent, int points, float delay)
    {
        yield return new WaitForSeconds(delay);
      
        Transform pointsText = PoolManager.Pools["Splash"].Spawn( pointsLost, parent.position, pointsLost.rotation );
        pointsText.GetComponent<RisingText>().Show("-" + points.ToString());
    }
    
    // -------------------------------------------------------
    IEnumerator ShowCriticalHit(Transform parent, float delay)
    {
        yield return new WaitForSeconds(delay);
      
        Transform crit = PoolManager.Pools["Splash"].Spawn( criticalHit, parent.position, criticalHit.rotation );
        
        // The splash goes back to the pool once its animation clip has played through.
        PoolManager.Pools["Splash"].Despawn(crit, crit.animation.clip.length);        
    }
}
