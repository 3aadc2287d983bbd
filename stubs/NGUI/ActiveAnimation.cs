// Stand-in for the NGUI user-interface library: ActiveAnimation and the AnimationOrTween enums. Plays a clip
// of an Animation forward or in reverse, enabling its object first and, when asked, disabling it once the
// clip has ended (how the game's panels show and hide). While the game is paused (timeScale 0) the clip
// advances in real time.
using UnityEngine;
using AnimationOrTween;

namespace AnimationOrTween
{
	public enum Direction { Reverse = -1, Forward = 1 }
	public enum EnableCondition { DoNothing, EnableThenPlay }
	public enum DisableCondition { DisableAfterReverse = -1, DoNotDisable = 0, DisableAfterForward = 1 }
}

public class ActiveAnimation : MonoBehaviour
{
	public Animation target;
	public string clipName;
	public Direction direction = Direction.Forward;
	public DisableCondition disableCondition = DisableCondition.DoNotDisable;
	public bool playing;
	public float lastRealTime;

	public static ActiveAnimation Play(Animation anim, string clipName, Direction playDirection,
		EnableCondition enableBeforePlay, DisableCondition disableCondition)
	{
		GameObject go = anim.gameObject;
		if (!go.active)
		{
			if (enableBeforePlay != EnableCondition.EnableThenPlay) return null;
			NGUITools.SetActive(go, true);
		}
		ActiveAnimation aa = go.GetComponent<ActiveAnimation>();
		if (!aa) aa = go.AddComponent<ActiveAnimation>();
		aa.Begin(anim, clipName, playDirection, disableCondition);
		return aa;
	}

	void Begin(Animation anim, string clip, Direction dir, DisableCondition disable)
	{
		target = anim;
		clipName = clip;
		direction = dir;
		disableCondition = disable;
		playing = true;
		lastRealTime = Time.realtimeSinceStartup;
		AnimationState state = anim[clip];
		if (state == null) return;
		// A clip already playing turns around where it is; a stopped one starts from its start (or end).
		bool wasPlaying = anim.IsPlaying(clip);
		float time = state.time;
		anim.Play(clip);
		float speed = Mathf.Abs(state.speed);
		if (speed == 0f) speed = 1f;
		state.speed = dir == Direction.Reverse ? -speed : speed;
		state.time = wasPlaying ? time : (dir == Direction.Reverse ? state.length : 0f);
	}

	// Deactivated by anyone: the play is over, without the disable at its end.
	void OnDisable()
	{
		playing = false;
	}

	void Update()
	{
		float now = Time.realtimeSinceStartup, dt = now - lastRealTime;
		lastRealTime = now;
		if (!playing || !target) return;
		AnimationState state = target[clipName];
		if (state != null)
		{
			if (Time.timeScale == 0f) state.time += state.speed * dt;
			bool reverse = state.speed < 0f;
			if (target.IsPlaying(clipName) && (reverse ? state.time > 0f : state.time < state.length)) return;
			if (reverse && target.IsPlaying(clipName)) { state.time = 0f; target.Stop(clipName); }
		}
		playing = false;
		if ((direction == Direction.Forward && disableCondition == DisableCondition.DisableAfterForward) ||
			(direction == Direction.Reverse && disableCondition == DisableCondition.DisableAfterReverse))
			NGUITools.SetActive(gameObject, false);
	}
}
