/*
 * Plays the monster's animation clips and matching sound effects on request. Awake finds the
 * Animation component in the children, assigns layers to the raise, lower, sit and pop clips, and
 * sets the taunt, dodge and power-up clips to ping-pong. Each public Play method follows the same
 * pattern: pick a sound, cross-fade the clip at the shared speed, and return a length in seconds.
 * Callers use that length to schedule their next step. PlaySound uses PlayOneShot, so sounds stack
 * unless a method stops the source first, as the hit, laugh and power-up methods do.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class MonsterAnimation : MonoBehaviour {
	// animation speed multiplier
	public float speed;
	
	// animation layer info:
	// layer 0: full body animations
	// layer 1: jaw animations
	// layer 2: mode layer animations, that occur under the OSL of torso animations (up, down)
	// layer 3: execution layer animations, that occur over the OSL and are additive (hit, taunt)

	// Animation objects
	private Animation _animation;
	private AudioSource _audio;
	// single frame animations
	public AnimationClip hitApple;
	public AnimationClip hitCinderblock;
	public AnimationClip hitDonut;
	public AnimationClip hitEnterprise;
	public AnimationClip hitFish;
	public AnimationClip hitGolfTrophy;
	public AnimationClip hitGrenade;
	public AnimationClip hitHotChickPhoto;
	public AnimationClip hitIcecube;
	public AnimationClip hitIron;
	public AnimationClip hitLobster;
	public AnimationClip hitCupcake;
	public AnimationClip hitMug;
	public AnimationClip hitNinjaStar;
	public AnimationClip hitPie;
	public AnimationClip hitPineapple;
	public AnimationClip hitPorcupine;
	public AnimationClip hitRubiksCube;
	public AnimationClip hitStapler;
	// two layer hits: hit + knock back
	public AnimationClip hitKnifeBlock;
	public AnimationClip hitCactus;
	
	public AnimationClip decoyUp;
	public AnimationClip decoyDown;
	
	public AnimationClip raise;
	public AnimationClip lower;
	
	// simple open/shut jaw
	public AnimationClip popUp;
	public AnimationClip sitDown;

	// idle bobbing
	public AnimationClip idle;
	
	// looping animations
	public AnimationClip oooh;
	public AnimationClip shocked;
	
	// these animations will have the mouth loop a reaction, which makes the mouth a default full body animation
	public AnimationClip pointAndLaugh;

	// two layer powerupanimation
	public AnimationClip powerUp;
	
	// taunt - torso animations
	public AnimationClip evilLaugh;
	/// <summary>
	/// PlayTaunt indexes this array and the dodge array in parallel with PlayTauntSound's name
	/// table, so clip names must match those strings exactly.
	/// </summary>
	public AnimationClip[] tauntAnimations;
	/// <summary>
	/// PlayTaunt(int) takes dodgeCount as the number of leading entries it may pick from, so this
	/// array needs at least three clips.
	/// </summary>
	public AnimationClip[] dodgeAnimations;
	
	// standing/sitting sounds
	public AudioClip[] sfxGetUpSounds;
	public AudioClip[] sfxSitDownSounds;
	public AudioClip   sfxDecoyUp;
	public AudioClip   sfxDecoyDown;
	
	// hit - palette swipe clip, loop, crossfade to idle
	public AudioClip sfxHitApple;
	public AudioClip sfxHitCactus;
	public AudioClip sfxHitCinderblock;
	public AudioClip sfxHitCupcake;
	public AudioClip sfxHitDonut;
	public AudioClip sfxHitEnterprise;
	public AudioClip sfxHitFish;
	public AudioClip sfxHitGrenade;
	public AudioClip sfxHitGolfball;
	public AudioClip sfxHitIceCube;
	public AudioClip sfxHitIron;
	public AudioClip sfxHitKnifeblock;
	public AudioClip sfxHitLobster;
	public AudioClip sfxHitMug;
	public AudioClip sfxHitNinjaStar;
	public AudioClip sfxHitPicture;
	public AudioClip sfxHitPie;
	public AudioClip sfxHitPineapple;
	public AudioClip sfxHitPorcupine;
	public AudioClip sfxHitRubiks;
	public AudioClip sfxHitStapler;
	
	// taunts, play sound, crossfade to idle
	public AudioClip sfxTauntConfused;
	public AudioClip sfxTauntDodge1;
	public AudioClip sfxTauntDodge2;
	public AudioClip sfxTauntDodge3;
	public AudioClip sfxTauntEar;
	public AudioClip sfxTauntGiggle;
	public AudioClip sfxTauntLookAround;
	public AudioClip sfxTauntScratch;
	public AudioClip sfxTauntStop;
	public AudioClip sfxTauntWave;
	public AudioClip sfxTauntYawn;
	public AudioClip sfxTauntYell;
	
	// hit a certain number of times, play sound, then crossfade to entire idle
	public AudioClip sfxEvilLaugh;
	// boss hit
	public AudioClip sfxOooh;
	public AudioClip sfxShocked;
	// hit all three decoys. loops til up stops. when decoy is up and loop ends, transition to entire idle
	public AudioClip sfxPointAndLaugh;
	// hit powerup - play sound,
	public AudioClip sfxPowerUp;
	
	/// <summary>
	/// Clip state settings such as layer and wrap mode live on the Animation component's states, so
	/// they are set once here, before any Play call.
	/// </summary>
	void Awake() {
		_animation = GetComponentInChildren<Animation>();
		_audio = GetComponent<AudioSource>();
		speed = 1.0f;
		// Each lookup is by clip name, so each referenced clip must be added to the Animation
		// component, or the lookup fails here.
		_animation[raise.name].layer = 3;
		_animation[lower.name].layer = 3;
		_animation[sitDown.name].layer = 2;
		_animation[popUp.name].layer = 2;
		// PingPong keeps these clips running back and forth until another cross-fade replaces
		// them.
		foreach ( AnimationClip clip in tauntAnimations )
		{
			_animation[clip.name].wrapMode = WrapMode.PingPong;
		}
		foreach ( AnimationClip clip in dodgeAnimations )
		{
			_animation[clip.name].wrapMode = WrapMode.PingPong;
		}
		_animation[powerUp.name].wrapMode = WrapMode.PingPong;
		// Clears anything the component started playing on load, so the monster shows nothing
		// until a Play call.
		_animation.Stop();
	}
	
	/// <summary>
	/// Snaps the model to the end pose of the lower clip and silences the audio, leaving the
	/// monster in its seated pose.
	/// </summary>
	public void Reset()
	{
		_animation.Stop();
		AnimationState sit = _animation[lower.name];
        // Starting 0.001 s before the end shows the last frame without wrapping back to frame 0.
        sit.time = sit.length - 0.001f;
		_animation.Play( sit.name );
		
		_audio.Stop();
	}
	
	/// <summary>
	/// With atRandom set, idle starts at a random point in the clip, so monsters reset together bob
	/// out of step.
	/// </summary>
	public void PlayIdle( bool atRandom )
	{
		AnimationState idleState = _animation[idle.name];
		idleState.wrapMode = WrapMode.PingPong;
		if ( atRandom )
			idleState.time = UnityEngine.Random.Range( 0.0f, idleState.length );
		CrossFade( idleState.clip );
	}
	
	/// <summary>
	/// dodgeCount selects the pool: 0 gives only standard taunts, and 1 to 3 add that many dodge
	/// clips to the draw. With 8 taunts and dodgeCount 2, Range(0,10) yields 0..9; 8 or 9 picks a
	/// dodge, so dodges come up 2 times in 10. Any other count falls back to a standard taunt. The
	/// return value is the clip length, not scaled by speed.
	/// </summary>
	public float PlayTaunt( int dodgeCount )
	{
		AnimationState tauntState;
		int random;
		if ( dodgeCount == 0 ) // should play a random standard taunt
		{
			random = UnityEngine.Random.Range( 0, tauntAnimations.Length );
			tauntState = _animation[tauntAnimations[random].name];
		}
		else if ( dodgeCount > 0 && dodgeCount <= 3 ) // should play a random standard OR dodge based on number of dodges
		{
			// make index random from standard index to dodge taunt
			random = UnityEngine.Random.Range( 0, tauntAnimations.Length  + dodgeCount );
			// Unity's integer Random.Range excludes its upper bound, so values at or above the
			// taunt count mean a dodge was drawn.
			if ( random < tauntAnimations.Length ) // play a standard taunt
			{
				tauntState = _animation[tauntAnimations[random].name];
			}
			else // play a dodge taunt
			{
				// The second draw picks one of the first dodgeCount dodge clips with equal chance.
				random = UnityEngine.Random.Range( 0, dodgeCount );
				tauntState = _animation[dodgeAnimations[random].name];
			}
		}
		else // play a standard taunt and throw a warning
		{
			print( "[MonsterAnimation]: Playing invalid dodge taunt, this should NEVER happen!" );
			random = UnityEngine.Random.Range( 0, tauntAnimations.Length );
			tauntState = _animation[tauntAnimations[random].name];
		}
		PlayTauntSound( tauntState.clip.name );
		CrossFade( tauntState.clip );
		return tauntState.clip.length;
	}
	
	/// <summary>
	/// Plays a caller-chosen clip; its sound comes from the same name table as the random taunts.
	/// </summary>
	public float PlayTaunt( AnimationClip clip )
	{
		PlayTauntSound( clip.name );
		CrossFade( clip );
		return clip.length;
	}
	
	/// <summary>
	/// Maps the three dodge clip names to their sounds by exact string; any other name plays
	/// silently after a log line, but the clip still cross-fades.
	/// </summary>
	public float PlayDodge( AnimationClip clip )
	{
		if ( clip.name == "Taunt-Dodge1" )
		{
			PlaySound( sfxTauntDodge1 );
		}
		else if ( clip.name == "Taunt-Dodge2" )
		{
			PlaySound( sfxTauntDodge2 );
		}
		else if ( clip.name == "Taunt-Dodge3" )
		{
			PlaySound( sfxTauntDodge3 );
		}
		else
		{
			print( "[Monster Animation]: Attempting to play invalid dodge sound." );
		}
		CrossFade( clip );
		return clip.length;
	}
	
	/// <summary>
	/// Raise and popUp are cross-faded in turn, so both run together on their own layers. The
	/// return uses popUp's length only.
	/// </summary>
	public float PlayPopUp()
	{
		if ( sfxGetUpSounds.Length > 0 )
			PlaySound( sfxGetUpSounds[UnityEngine.Random.Range(0, sfxGetUpSounds.Length)] );
		CrossFade( raise );
		CrossFade( popUp );
		return popUp.length;
	}
	
	/// <summary>
	/// Sits back down with a random sit-down sound if any are set; the returned length is the
	/// sitDown clip's.
	/// </summary>
	public float PlaySitDown()
	{
		if ( sfxSitDownSounds.Length > 0 )
			PlaySound( sfxSitDownSounds[UnityEngine.Random.Range(0, sfxSitDownSounds.Length)] );
		CrossFade( sitDown );
		return sitDown.length;
	}
	
	public float PlayDecoyUp()
	{
		PlaySound( sfxDecoyUp );
		CrossFade( decoyUp );
		return decoyUp.length;
	}
	
	public float PlayDecoyDown()
	{
		PlaySound( sfxDecoyDown );
		CrossFade( decoyDown );
		return decoyDown.length;
	}
	
	/// <summary>
	/// Shares the sit-down sound pool with PlaySitDown but cross-fades the lower clip.
	/// </summary>
	public float PlayLower()
	{
		if ( sfxSitDownSounds.Length > 0 )
			PlaySound( sfxSitDownSounds[UnityEngine.Random.Range(0, sfxSitDownSounds.Length)] );
		CrossFade( lower );
		return lower.length;
	}
	
	public float PlayOooh()
	{
		PlaySound( sfxOooh );
		CrossFade( oooh );
		return oooh.length;
	}
	
	public float PlayShocked()
	{
		PlaySound( sfxShocked );
		CrossFade( shocked );
		return shocked.length;
	}
	
	/// <summary>
	/// Stops the source first so the laugh does not overlap a sound still playing from an earlier
	/// one-shot.
	/// </summary>
	public float PlayEvilLaugh()
	{
		_audio.Stop();
		PlaySound( sfxEvilLaugh );
		CrossFade( evilLaugh );
		return evilLaugh.length;
	}
	
	/// <summary>
	/// Each PlayHit method stops current audio, plays its own sound, and cross-fades over 0.25 s.
	/// MonsterBehaviour times Lower, ClaimAvailable and PlayIdle from the returned length.
	/// </summary>
	public float PlayHitApple()
	{
		_audio.Stop();
		PlaySound( sfxHitApple );
		CrossFade( hitApple, 0.25f );
		return hitApple.length;
	}
	
	public float PlayHitCinderblock()
	{
		_audio.Stop();
		PlaySound( sfxHitCinderblock );
		CrossFade( hitCinderblock, 0.25f );
		return hitCinderblock.length;
	}
	
	public float PlayHitDonut()
	{
		_audio.Stop();
		PlaySound( sfxHitDonut );
		CrossFade( hitDonut, 0.25f );
		return hitDonut.length;
	}
	
	public float PlayHitEnterprise()
	{
		_audio.Stop();
		PlaySound( sfxHitEnterprise );
		CrossFade( hitEnterprise, 0.25f );
		return hitEnterprise.length;
	}
	
	public float PlayHitFish()
	{
		_audio.Stop();
		PlaySound( sfxHitFish );
		CrossFade( hitFish, 0.25f );
		return hitFish.length;
	}
	
	public float PlayHitGolfTrophy()
	{
		_audio.Stop();
		PlaySound( sfxHitGolfball );
		CrossFade( hitGolfTrophy, 0.25f );
		return hitGolfTrophy.length;
	}
	
	public float PlayHitGrenade()
	{
		_audio.Stop();
		PlaySound( sfxHitGrenade );
		CrossFade( hitGrenade, 0.25f );
		return hitGrenade.length;
	}
	
	public float PlayHitHotChickPhoto()
	{
		_audio.Stop();
		PlaySound( sfxHitPicture );
		CrossFade( hitHotChickPhoto, 0.25f );
		return hitHotChickPhoto.length;
	}
	
	public float PlayHitIcecube()
	{
		_audio.Stop();
		PlaySound( sfxHitIceCube );
		CrossFade( hitIcecube, 0.25f );
		return hitIcecube.length;
	}
	
	public float PlayHitIron()
	{
		_audio.Stop();
		PlaySound( sfxHitIron );
		CrossFade( hitIron, 0.25f );
		return hitIron.length;
	}
	
	public float PlayHitLobster()
	{
		_audio.Stop();
		PlaySound( sfxHitLobster );
		CrossFade( hitLobster, 0.25f );
		return hitLobster.length;
	}
	
	public float PlayHitCupcake()
	{
		_audio.Stop();
		PlaySound( sfxHitCupcake );
		CrossFade( hitCupcake, 0.25f );
		return hitCupcake.length;
	}
	
	public float PlayHitMug()
	{
		_audio.Stop();
		PlaySound( sfxHitMug );
		CrossFade( hitMug, 0.25f );
		return hitMug.length;
	}
	
	public float PlayHitNinjaStar()
	{
		_audio.Stop();
		PlaySound( sfxHitNinjaStar );
		CrossFade( hitNinjaStar, 0.25f );
		return hitNinjaStar.length;
	}
	
	public float PlayHitPie()
	{
		_audio.Stop();
		PlaySound( sfxHitPie );
		CrossFade( hitPie, 0.25f );
		return hitPie.length;
	}

	public float PlayHitPineapple()
	{
		_audio.Stop();
		PlaySound( sfxHitPineapple );
		CrossFade( hitPineapple, 0.25f );
		return hitPineapple.length;
	}

	public float PlayHitPorcupine()
	{
		_audio.Stop();
		PlaySound( sfxHitPorcupine );
		CrossFade( hitPorcupine, 0.25f );
		return hitPorcupine.length;
	}
	
	public float PlayHitRubiksCube()
	{
		_audio.Stop();
		PlaySound( sfxHitRubiks );
		CrossFade( hitRubiksCube, 0.25f );
		return hitRubiksCube.length;
	}
	
	public float PlayHitStapler()
	{
		_audio.Stop();
		PlaySound( sfxHitStapler );
		CrossFade( hitStapler, 0.25f );
		return hitStapler.length;
	}
	
	public float PlayHitKnifeBlock()
	{
		_audio.Stop();
		PlaySound( sfxHitKnifeblock );
		CrossFade( hitKnifeBlock, 0.25f );
		return hitKnifeBlock.length;
	}
	
	public float PlayHitCactus()
	{
		_audio.Stop();
		PlaySound( sfxHitCactus );
		CrossFade( hitCactus, 0.25f );
		return hitCactus.length;
	}
	
	/// <summary>
	/// Schedules the parameterless overload by name after delay seconds. The return counts the wait
	/// plus the clip, e.g. delay 0.75 with a 2 s clip gives 2.75.
	/// </summary>
	public float PlayPointAndLaugh( float delay )
	{
		// This call is queued on this component, so CancelInvoke on it drops a pending
		// point-and-laugh.
		Invoke( "PlayPointAndLaugh", delay );
		return pointAndLaugh.length + delay;
	}
	public float PlayPointAndLaugh()
	{
		_audio.Stop();
		PlaySound( sfxPointAndLaugh );
		CrossFade( pointAndLaugh );
		return pointAndLaugh.length;
	}
	
	/// <summary>
	/// Bypasses the speed field: the state runs at a fixed 1.5, and the cross-fade goes straight to
	/// the component.
	/// </summary>
	public float PlayPowerUp()
	{
		_audio.Stop();
		PlaySound( sfxPowerUp );
		_animation[powerUp.name].speed = 1.5f;
		_animation.CrossFade( powerUp.name );
		// The length is divided by the same 1.5 so callers get real time, e.g. a 3 s clip returns
		// 2 s.
		return powerUp.length/1.5f;
	}
	
	/// <summary>
	/// Stops every animation state at once; audio is left alone.
	/// </summary>
	public void Stop()
	{
		_animation.Stop();
	}
	
	/// <summary>
	/// Looks up the taunt sound by exact clip name after stopping current audio. Unmatched names
	/// log a message and play no sound.
	/// </summary>
	private void PlayTauntSound( string clipName )
	{
		_audio.Stop();
		if ( clipName == "Taunt-Giggle" )
		{
			PlaySound( sfxTauntGiggle );
		}
		else if ( clipName == "Taunt-Scratch" )
		{
			PlaySound( sfxTauntScratch );
		}
		else if ( clipName == "Taunt-Yawn" )
		{
			PlaySound( sfxTauntYawn );
		}
		else if ( clipName == "Taunt-Confused" )
		{
			PlaySound( sfxTauntConfused );
		}
		else if ( clipName == "Taunt-Lookaround" )
		{
			PlaySound( sfxTauntLookAround );
		}
		else if ( clipName == "Taunt-Stop" )
		{
			PlaySound( sfxTauntStop );
		}
		else if ( clipName == "Taunt-Wave" )
		{
			PlaySound( sfxTauntWave );
		}
		else if ( clipName == "Taunt-Ear" )
		{
			PlaySound( sfxTauntEar );
		}
		else if ( clipName == "Taunt-Dodge1" )
		{
			PlaySound( sfxTauntDodge1 );
		}
		else if ( clipName == "Taunt-Dodge2" )
		{
			PlaySound( sfxTauntDodge2 );
		}
		else if ( clipName == "Taunt-Dodge3" )
		{
			PlaySound( sfxTauntDodge3 );
		}
		else if ( clipName == "Taunt-Yell" )
		{
			PlaySound( sfxTauntYell );
		}
		else
		{
			print( "[MonsterAnimation]: Invalid animation named " + clipName );
		}
	}
	
	/// <summary>
	/// Exposes the child Animation component found in Awake so other scripts can queue or inspect
	/// states directly.
	/// </summary>
	public Animation animation
	{
		get
		{
			return _animation;
		}
	}
	
	#region Animation Helpers
	/// <summary>
	/// A null or missing clip is skipped silently. Otherwise the state's speed is refreshed from
	/// the speed field on every play, so a change to speed applies from the next cross-fade.
	/// </summary>
	private void CrossFade( AnimationClip anim )
	{
		if ( anim )
		{
			_animation[anim.name].speed = speed;
			_animation.CrossFade( anim.name );
		}
	}
	
	/// <summary>
	/// Same as the one-argument cross-fade but with an explicit fade time in seconds.
	/// </summary>
	private void CrossFade( AnimationClip anim, float fadeLength )
	{
		if ( anim )
		{
			_animation[anim.name].speed = speed;
			_animation.CrossFade( anim.name, fadeLength );
		}
	}
	
	private void Blend( AnimationClip anim )
	{
		if ( anim )
		{
			_animation[anim.name].speed = speed;
			_animation.Blend( anim.name );
		}
	}
	#endregion
	
	#region Audio Helpers
	/// <summary>
	/// A null clip logs a message instead of throwing, so an unset field in the inspector costs
	/// only the sound.
	/// </summary>
	private void PlaySound( AudioClip sound )
	{
		if ( sound != null )
			_audio.PlayOneShot( sound );
		else
			print( "[MonsterAnimation]: Attempting to play NULL sound" );
	}
	#endregion
}
