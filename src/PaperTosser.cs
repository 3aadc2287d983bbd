using UnityEngine;

/// <summary>
/// A background co-worker who keeps tossing paper: the toss clip loops until StopTossing.
/// </summary>
[RequireComponent(typeof(Animation))]
public class PaperTosser : MonoBehaviour {
	public string tossClip = "PaperTosser-Toss";

	public void StartTossing () {
		AnimationState toss = animation[tossClip];
		toss.wrapMode = WrapMode.Loop;
		animation.Play(tossClip);
		// A random start keeps the co-workers from tossing in step.
		toss.time = Random.Range(0f, toss.length);
	}

	public void StopTossing () {
		animation.Stop();
	}
}
