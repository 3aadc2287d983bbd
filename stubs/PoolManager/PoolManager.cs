// Stand-in for the PoolManager object-pooling library: PoolManager.Pools holds the scene's SpawnPools by name.
// A SpawnPool is a component on a scene object; it registers itself under poolName (its object's name when
// empty) when it wakes. Spawn reuses a despawned instance of the same prefab (reactivated at the new pose)
// before instantiating a new one; Despawn deactivates an instance and keeps it, under the pool, for reuse.
// A spawned particle system despawns itself when its duration has passed.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
}

public class SpawnPool : MonoBehaviour
{
	public string poolName = "";
	readonly Dictionary<Transform, Transform> _prefabOf = new Dictionary<Transform, Transform>();
	readonly Dictionary<Transform, List<Transform>> _despawned = new Dictionary<Transform, List<Transform>>();
	readonly Dictionary<Transform, int> _spawnId = new Dictionary<Transform, int>();

	void Awake()
	{
		if (string.IsNullOrEmpty(poolName)) poolName = name;
		PoolManager.Pools[poolName] = this;
	}

	void OnDestroy()
	{
		SpawnPool p;
		if (PoolManager.Pools.TryGetValue(poolName, out p) && p == this) PoolManager.Pools.Remove(poolName);
	}

	public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot)
	{
		Transform inst = null;
		List<Transform> free;
		if (_despawned.TryGetValue(prefab, out free))
		{
			free.RemoveAll(t => !t);
			if (free.Count > 0) { inst = free[free.Count - 1]; free.RemoveAt(free.Count - 1); }
		}
		if (inst)
		{
			inst.position = pos;
			inst.rotation = rot;
			inst.gameObject.SetActiveRecursively(true);
		}
		else
		{
			inst = (Transform)Instantiate(prefab, pos, rot);
			inst.parent = transform;
		}
		_prefabOf[inst] = prefab;
		_spawnId[inst] = SpawnId(inst) + 1;
		return inst;
	}

	public ParticleSystem Spawn(ParticleSystem prefab, Vector3 pos, Quaternion rot)
	{
		Transform inst = Spawn(prefab.transform, pos, rot);
		ParticleSystem ps = inst.GetComponent<ParticleSystem>();
		Despawn(inst, ps.duration);
		return ps;
	}

	public ParticleEmitter Spawn(ParticleEmitter prefab, Vector3 pos, Quaternion rot)
	{
		Transform inst = Spawn(prefab.transform, pos, rot);
		ParticleEmitter pe = inst.GetComponent<ParticleEmitter>();
		Despawn(inst, pe.maxEnergy);
		return pe;
	}

	public void Despawn(Transform inst)
	{
		Transform prefab;
		if (!inst || !_prefabOf.TryGetValue(inst, out prefab)) return;
		_prefabOf.Remove(inst);
		inst.parent = transform;
		inst.gameObject.SetActiveRecursively(false);
		List<Transform> free;
		if (!_despawned.TryGetValue(prefab, out free)) _despawned[prefab] = free = new List<Transform>();
		free.Add(inst);
	}

	// Despawns after the delay (game time) unless the instance was despawned (or respawned) meanwhile.
	public void Despawn(Transform inst, float seconds)
	{
		if (inst) StartCoroutine(DespawnLater(inst, SpawnId(inst), seconds));
	}

	IEnumerator DespawnLater(Transform inst, int id, float seconds)
	{
		yield return new WaitForSeconds(seconds);
		if (inst && SpawnId(inst) == id) Despawn(inst);
	}

	int SpawnId(Transform inst)
	{
		int id;
		_spawnId.TryGetValue(inst, out id);
		return id;
	}
}
