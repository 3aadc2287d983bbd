// Stand-in for the sprite-sheet explosion effect library: HTExplosion marks an explosion prefab (the
// particle manager instantiates such prefabs instead of pooling them). An explosion plays once and
// removes its object after its duration.
using UnityEngine;

public class HTExplosion : MonoBehaviour
{
	public float duration = 1f;

	void Start()
	{
		Destroy(gameObject, duration);
	}
}
