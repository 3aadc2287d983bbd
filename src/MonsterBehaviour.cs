/*
 * Drives one pop-up monster through a cycle: stand up as a normal target, a power-up or a decoy,
 * wait, lower, report a miss or a hit, then become available again. GameManager calls
 * StandUpMonster, the hit handlers and the game-over and boss entry points. The steps after that
 * are chained through Invoke by method name, so each hit or reset handler first cancels the
 * pending names. The state field guards which animations may still play, and _active and _wasHit
 * decide whether later hits and the miss check count. ClaimAvailable ends every cycle by resetting
 * fields and telling GameManager the monster is free.
 */
using UnityEngine;

public class MonsterBehaviour : MonoBehaviour {

	public Transform model;
	public Transform head;
	public Transform decoy;
	public PowerUpSprite powerUpSprite;
	/// <summary>
	/// Set on each transition; Lower, GameOver and LookAtTarget read it to decide what may play and
	/// where the model faces.
	/// </summary>
	public MonsterState state;

	
	private Transform			_transform;
	private MonsterAnimation	_animation;
	/// <summary>
	/// LateUpdate turns the model toward this; it is the main camera unless changed.
	/// </summary>
	private Transform			_lookAtTarget;
	private Vector3				_lookHeadDirection;
	private Vector3				_lookModelDirection;
	private Vector3				_headForward;
	/// <summary>
	/// Holds the previous lerp result so the turn continues from its own last output each frame.
	/// </summary>
	private Quaternion			_lastModelRotation;
	/// <summary>
	/// Seconds from stand-up until Lower runs; decoys override it with 3.
	/// </summary>
	private float				_sitDownIn;
	private bool				_isDecoy;
	/// <summary>
	/// Set by any counted hit; MissCheck and BossHit skip their work when it is true, and Lower
	/// skips the sit-down clip.
	/// </summary>
	private bool				_wasHit;
	/// <summary>
	/// Hits only count while true; it turns on in StandUpMonster and off on hit, miss, game over or
	/// reset.
	/// </summary>
	private bool				_active;
	private PowerUpType			_powerUp;
	// number of dodge animations to choose from when taunting
	private int 				_dodgeCount;
	
	/// <summary>
	/// Caches references in Awake so Start and later calls can use them; head.forward is captured
	/// once as the seated look direction.
	/// </summary>
	void Awake()
	{
		_transform = transform;
		_animation = GetComponentInChildren<MonsterAnimation>();
		_lookAtTarget = Camera.main.transform;
		_headForward = head.forward;
		_lastModelRotation = model.rotation;
	}
	
	void Start()
	{
		ResetMonster();
	}
	
	/// <summary>
	/// Runs after the frame's animation update, so the model rotation set here is the one shown.
	/// </summary>
	void LateUpdate()
	{
		LookAtTarget( _lookAtTarget );
	}
	
	#region Public Methods
	/// <summary>
	/// Clears pending calls and fields, then snaps the animation to the seated end pose.
	/// </summary>
	public void Reset( bool restartAnimations ) // called from the universal reset function
	{
		ResetMonster();
		_animation.Reset();
		// The idle start is delayed 0.2 s, with a random start time so monsters bob out of step.
		if ( restartAnimations )
			Invoke( "PlayIdleAtRandom", 0.2f ); // if you don't wait ~0.2 seconds, the bottom bobs weirdly because the animation's blend started from weird spot
	}
	
	/// <summary>
	/// Ignored for decoys, inactive monsters and seated ones, so a late hit after a miss or during
	/// a sit does nothing.
	/// </summary>
	public void HeadShot( Collision col, Projectile projectile ) // monster was hit
	{
		if ( !isDecoy && _active && state != MonsterState.Seated )
			MonsterHit( col, projectile );
	}
	
	/// <summary>
	/// Stores the cycle's parameters before PopUp, which reads them to pick the decoy or monster
	/// path and schedule timers.
	/// </summary>
	public void StandUpMonster( float sitDownIn, bool useDecoy, PowerUpType usePowerUp, int dodgeCount )
	{
		_sitDownIn = sitDownIn;
		_active = true;
		_isDecoy = useDecoy;
		_powerUp = usePowerUp;
		_dodgeCount = dodgeCount;
		PopUp();
	}
	
	/// <summary>
	/// Cancels the usual pending steps and lowers at once; availability and idle follow after the
	/// decoy-down clip's length.
	/// </summary>
	public void SitDecoys()
	{
		// Invoke targets are method names in strings, so renaming any scheduled method breaks
		// these cancels and the matching Invoke calls.
		CancelInvoke( "Lower" );
		CancelInvoke( "MissCheck" );
		CancelInvoke( "Standing" );
		CancelInvoke( "ClaimAvailable" );
		CancelInvoke( "PlayIdle" );
		CancelInvoke( "PlayEvilLaugh" );
		
		Lower();
		Invoke( "ClaimAvailable", _animation.decoyDown.length );
		Invoke( "PlayIdle", _animation.decoyDown.length );
	}
	
	public void HandleDecoyHit( Collision col )
	{
		if ( isDecoy && _active )
			DecoyHit( col );
	}
	
	public void HandleGameOver( float delay ) //called from GAMEMANAGER
	{
		Invoke( "GameOver", delay );
	}
	
	public void HandlePossibleHit()
	{
	}
	
	/// <summary>
	/// Plays the shocked reaction on a standing real monster; the target argument is not read.
	/// </summary>
	public void HandlePossibleBossHit( Transform target )
	{
		if ( !isDecoy && _active )
		{
			_animation.PlayShocked();
		}
	}
	
	public void StopLookingAtProjectile()
	{
		if ( !isDecoy && _active )
		{
			_lookAtTarget = Camera.main.transform;
		}
	}
	
	/// <summary>
	/// The boss response waits delay seconds and then acts only if this monster was not already
	/// hit.
	/// </summary>
	public void HandleBossHit( float delay ) // Boss Powerup Called from GAMEMANAGER
	{
		Invoke( "BossHit", delay );
	}
	
	public Animation animation
	{
		get
		{
			return _animation.animation;
		}
	}
	
	public PowerUpType powerUp
	{
		get
		{
			return _powerUp;
		}
	}
	
	public float sitDownIn
	{
		get
		{
			return _sitDownIn;
		}
	}
	
	public bool isActive
	{
		get
		{
			return _active;
		}
	}
	
	public bool isDecoy
	{
		get
		{
			return _isDecoy;
		}
	}
	
	public bool isPowerUp
	{
		get
		{
			return _powerUp != PowerUpType.None;
		}
	}
	#endregion
	
	#region Private Behaviour Methods
	/// <summary>
	/// Cancels pending calls here and on the animation component, including a delayed
	/// point-and-laugh, then returns every flag to its idle value.
	/// </summary>
	private void ResetMonster()
	{
		CancelInvoke();
		_animation.CancelInvoke();
		state = MonsterState.Seated;
		_active = false;
		_isDecoy = false;
		_wasHit = false;
		// The sprite is hidden before _powerUp is cleared, because isPowerUp reads _powerUp.
		if ( isPowerUp )
			powerUpSprite.Hide( false );
		_powerUp = PowerUpType.None;
		decoy.gameObject.active = false;
	}
	
	/// <summary>
	/// Schedules the whole cycle at once. With a 2 s sitDownIn, a 1 s raise and a 0.5 s lower, the
	/// schedule is Standing at 0.75, Lower at 2 and MissCheck at 2.5.
	/// </summary>
	private void PopUp()
	{
		decoy.gameObject.active = _isDecoy;
		if ( _isDecoy )
		{
			_animation.PlayDecoyUp();
			state = MonsterState.RaisingDecoy;
			// Decoys ignore the passed time; with a 1 s decoy-down clip, Lower runs at 3,
			// ClaimAvailable at 3.75 and PlayIdle at 4.
			_sitDownIn = 3.0f;
			
			decoy.gameObject.collider.enabled = true; // enable the decoy collider
			
			Invoke( "Lower", _sitDownIn );
			Invoke( "ClaimAvailable", _sitDownIn+(_animation.decoyDown.length*0.75f) );
			Invoke( "PlayIdle", _sitDownIn+_animation.decoyDown.length );
		}
		else
		{
			if ( isPowerUp )
			{
				powerUpSprite.AddTo( head, _powerUp );
				powerUpSprite.Show();
			}
			else
			{
				GameManager.Instance.MonsterBeganOffending( _transform );
			}
			_animation.PlayPopUp();
			state = MonsterState.GettingUp;
			
			// Standing runs at three quarters of the raise clip, which is when the taunt or
			// power-up animation starts.
			Invoke( "Standing", _animation.raise.length*0.75f );
			Invoke( "Lower", _sitDownIn );
			Invoke( "MissCheck", _sitDownIn+_animation.lower.length );
		}
	}
	
	/// <summary>
	/// The state check runs before Lower changes state, so this plays on the first lower of a
	/// cycle.
	/// </summary>
	private void SitDown()
	{
		CancelInvoke( "SitDown" );
		if ( state != MonsterState.SittingDown && state != MonsterState.Seated )
			_animation.PlaySitDown();
	}
	
	/// <summary>
	/// Guarded by state so repeat calls from timers and hit handlers do not replay the lowering
	/// clips.
	/// </summary>
	private void Lower()
	{
		CancelInvoke( "Lower" );
		if ( isDecoy )
		{
			if ( state != MonsterState.LoweringDecoy && state != MonsterState.Seated )
			{
				_animation.PlayDecoyDown();
				decoy.gameObject.collider.enabled = false; // disable the decoy collider
				
				state = MonsterState.LoweringDecoy;
			}
		}
		else
		{
			if ( state != MonsterState.SittingDown && state != MonsterState.Seated )
			{
				// A hit monster skips the sit-down clip and only plays the lower clip.
				if ( !_wasHit )
					SitDown();
				_animation.PlayLower();
				
				state = MonsterState.SittingDown;
			}
		}
	}
	
	/// <summary>
	/// Cancels the pending cycle, reports the hit to GameManager, then reschedules from the hit
	/// clip's length. With a 2 s hit clip, Lower runs at 1, ClaimAvailable at 1.5 and PlayIdle at
	/// 2.
	/// </summary>
	private void MonsterHit( Collision col, Projectile projectile )
	{
		CancelInvoke( "Lower" );
		CancelInvoke( "MissCheck" );
		CancelInvoke( "Standing" );
		CancelInvoke( "ClaimAvailable" );
		CancelInvoke( "PlayIdle" );
		CancelInvoke( "PlayEvilLaugh" );
		
		if ( isPowerUp )
		{
			GameManager.Instance.HandlePowerUpHit( _powerUp );
			powerUpSprite.Hide( true );
		}
		else
		{
			GameManager.Instance.HandleMonsterHit( _transform, projectile, col );
		}
		_wasHit = true;
		_active = false;
		// Returns 0 for an unmatched projectile type, which makes all three steps below run on the
		// next frame.
		float hitAnimLength = PlayHitAnimationBasedOnCollision( col, projectile );
		// State is tested before it becomes Hit, so a monster already lowering or seated is not
		// lowered again.
		if ( state != MonsterState.LoweringDecoy && state != MonsterState.SittingDown && state != MonsterState.Seated )
			Invoke( "Lower", hitAnimLength*0.5f );
		Invoke( "ClaimAvailable", hitAnimLength*0.75f );
		Invoke( "PlayIdle", hitAnimLength );
		state = MonsterState.Hit;
	}
	
	/// <summary>
	/// Lowers the decoy at once, then plays the evil laugh once the decoy-down clip has run.
	/// </summary>
	private void DecoyHit( Collision col )
	{
		CancelInvoke( "Lower" );
		CancelInvoke( "MissCheck" );
		CancelInvoke( "Standing" );
		CancelInvoke( "ClaimAvailable" );
		CancelInvoke( "PlayIdle" );
		CancelInvoke( "PlayEvilLaugh" );

		_wasHit = true;
		_active = false;
		Lower();
		Invoke( "PlayEvilLaugh", _animation.decoyDown.length );
		// Release comes at 80% of decoy-down plus laugh: 1 + 2 seconds gives 2.4.
		Invoke( "ClaimAvailable", (_animation.decoyDown.length+_animation.evilLaugh.length)*0.8f );
		
		state = MonsterState.HitDecoy;
		
		GameManager.Instance.HandleDecoyHit( _transform, col );
	}
	
	/// <summary>
	/// A monster already hit keeps its own schedule; any other runs the oooh reaction and rebuilds
	/// Lower, ClaimAvailable and PlayIdle from the oooh length.
	/// </summary>
	private void BossHit()
	{
		if ( !_wasHit ) // we were NOT hit
		{
			_active = false;
			// clear any events coming to pass
			CancelInvoke( "Lower" );
			CancelInvoke( "MissCheck" );
			CancelInvoke( "Standing" );
			CancelInvoke( "ClaimAvailable" );
			CancelInvoke( "PlayIdle" );
			CancelInvoke( "PlayEvilLaugh" );
			
			//hard stop the sound
			_animation.audio.Stop();
			
			// play monster SFX no need to listen for onAnimationCompleted()
			if ( !isDecoy )
			{
				_animation.PlayOooh();
			}
			if ( isPowerUp )
			{
				powerUpSprite.Hide( true );
				GameManager.Instance.HandlePowerUpHit( powerUp );
			}
			
			// For a 2 s oooh clip, Lower runs at 1, ClaimAvailable at 1.5 and PlayIdle at 2.
			if ( state != MonsterState.LoweringDecoy && state != MonsterState.SittingDown && state != MonsterState.Seated )
				Invoke( "Lower", _animation.oooh.length*0.5f );
			Invoke( "ClaimAvailable", _animation.oooh.length*0.75f );
			Invoke( "PlayIdle", _animation.oooh.length );
		}
	}
	
	/// <summary>
	/// Runs after the lower clip when the monster was not hit; that counts as a miss for a monster
	/// but only expires a power-up.
	/// </summary>
	private void MissCheck()
	{
		CancelInvoke( "MissCheck" );
		if ( !_wasHit )
		{
			_active = false;
			
			// are we checking for a powerup or a monster miss?
			// miss penalties only count for monsters, not for the triggering of powerups
			if ( _powerUp == PowerUpType.None ) 
			{
				GameManager.Instance.HandleMonsterMiss( _transform );
				PlayEvilLaugh();
				// Queues idle to follow the laugh on the same Animation component, so no separate
				// PlayIdle timer is set here.
				_animation.animation.CrossFadeQueued( _animation.idle.name );
				// Release waits for the laugh; for a 2 s laugh the monster is free 2 s after the
				// miss.
				Invoke( "ClaimAvailable", _animation.evilLaugh.length );
			}
			else
			{
				// An expired power-up gives no penalty and frees the monster at once.
				_powerUp = PowerUpType.None;
				powerUpSprite.Hide(false);
				ClaimAvailable();
			}
		}
	}
	
	/// <summary>
	/// Stops the current cycle and brings every monster up to point and laugh. Decoys that are up
	/// drop first, seated monsters pop up, and Lower then closes the sequence.
	/// </summary>
	private void GameOver()
	{
		CancelInvoke( "Lower" );
		CancelInvoke( "MissCheck" );
		CancelInvoke( "Standing" );
		CancelInvoke( "ClaimAvailable" );
		CancelInvoke( "PlayIdle" );
		CancelInvoke( "PlayEvilLaugh" );
		
		_active = false;
		_animation.Stop();
		
		if ( isPowerUp )
		{
			powerUpSprite.Hide(false);
		}
		
		_lookAtTarget = Camera.main.transform;
		
		// Sums time for the lead-in clip and the laugh so Lower runs after both.
		float animationLength = 0;
		if ( isDecoy ) // decoy SFX. none here thus far
		{
			if ( state == MonsterState.DecoyRaised || state == MonsterState.RaisingDecoy )
			{
				animationLength += _animation.PlayDecoyDown();
				Invoke( "HideDecoy", animationLength );
			}
		}
		else
		{
			// A seated monster needs its pop-up first; one already standing starts the laugh with
			// no lead-in.
			if ( state == MonsterState.SittingDown || state == MonsterState.Seated )
				animationLength += _animation.PlayPopUp();
		}
		// Setting Standing here lets Lower's state guard pass when the timer fires.
		state = MonsterState.Standing;
		
		// The laugh starts at 75% of the lead-in. With a 1 s pop-up and a 2 s laugh,
		// PlayPointAndLaugh(0.75) returns 2.75, times 0.75 gives 2.0625, so Lower runs at 3.0625.
		animationLength += _animation.PlayPointAndLaugh(animationLength*0.75f)*0.75f; // delayed point and laugh
		Invoke( "Lower", animationLength );
		_isDecoy = false;
		_powerUp = PowerUpType.None;
	}
	
	/// <summary>
	/// Ends a cycle: cancels its own repeats, resets fields, starts idle and hands the monster back
	/// to GameManager.
	/// </summary>
	private void ClaimAvailable()
	{
		CancelInvoke( "ClaimAvailable" );
		// The reset also cancels the other pending calls, so nothing from the old cycle runs after
		// release.
		ResetMonster();
		PlayIdle();
		GameManager.Instance.MonsterAvailable( _transform );
	}
	#endregion
	
	#region animation
	// indirect access for pickier animation settings on the MonsterBehaviour object
	private void PlayIdle()
	{
		// Each idle entry point cancels both idle timers, so only one idle start is pending at a
		// time.
		CancelInvoke( "PlayIdle" );
		CancelInvoke( "PlayIdleAtRandom" );
		_animation.PlayIdle( false );
	}
	
	/// <summary>
	/// Target of the delayed call in Reset; starts idle at a random time in the clip.
	/// </summary>
	private void PlayIdleAtRandom()
	{
		CancelInvoke( "PlayIdle" );
		CancelInvoke( "PlayIdleAtRandom" );
		_animation.PlayIdle( true );
	}
	
	private void PlayEvilLaugh()
	{
		CancelInvoke( "PlayEvilLaugh" );
		_animation.PlayEvilLaugh();
	}
	
	private void HideDecoy()
	{
		CancelInvoke( "HideDecoy" );
		decoy.gameObject.active = false;
	}
	
	/// <summary>
	/// Timer target from PopUp. A decoy only marks itself raised; a real monster plays its power-up
	/// or a taunt.
	/// </summary>
	private void Standing()
	{
		CancelInvoke( "Standing" );
		if ( _isDecoy ) // decoy SFX, none here thus far
		{
			state = MonsterState.DecoyRaised;
		}
		else
		{
			state = MonsterState.Standing;
			if ( isPowerUp )
				_animation.PlayPowerUp();
			else
				_animation.PlayTaunt( _dodgeCount );
		}
	}
	
	/// <summary>
	/// Maps each projectile type to its hit method and returns that clip's length; the collision is
	/// not read.
	/// </summary>
	private float PlayHitAnimationBasedOnCollision( Collision col, Projectile projectile )
	{
		switch ( projectile.type )
		{
		case ProjectileName.Apple:
			return _animation.PlayHitApple();
		
		case ProjectileName.Cinderblock:
			return _animation.PlayHitCinderblock();
		
		case ProjectileName.Donut:
			return _animation.PlayHitDonut();
		
		case ProjectileName.Enterprise:
			return _animation.PlayHitEnterprise();
		
		case ProjectileName.Fish:
			return _animation.PlayHitFish();
		
		case ProjectileName.GolfTrophy:
			return _animation.PlayHitGolfTrophy();
		
		case ProjectileName.Grenade:
			return _animation.PlayHitGrenade();
		
		case ProjectileName.HotChickPhoto:
			return _animation.PlayHitHotChickPhoto();
		
		case ProjectileName.Icecube:
			return _animation.PlayHitIcecube();
		
		case ProjectileName.Iron:
			return _animation.PlayHitIron();
		
		case ProjectileName.Lobster:
			return _animation.PlayHitLobster();
		
		case ProjectileName.Cupcake:
			return _animation.PlayHitCupcake();
		
		case ProjectileName.Mug:
			return _animation.PlayHitMug();
		
		case ProjectileName.NinjaStar:
			return _animation.PlayHitNinjaStar();
		
		case ProjectileName.Pie:
			return _animation.PlayHitPie();
		
		case ProjectileName.Pineapple:
			return _animation.PlayHitPineapple();
		
		case ProjectileName.Porcupine:
			return _animation.PlayHitPorcupine();
		
		case ProjectileName.RubiksCube:
			return _animation.PlayHitRubiksCube();
		
		case ProjectileName.Stapler:
			return _animation.PlayHitStapler();
		
		case ProjectileName.knifeblock:
			return _animation.PlayHitKnifeBlock();
		
		case ProjectileName.Cactus:
			return _animation.PlayHitCactus();
		
		// This projectile type reuses the apple's hit clip and sound.
		case ProjectileName.blueApple:
			return _animation.PlayHitApple();

		default:
			print( "[Monster Behaviour]: Attempting to play animation based on unknown projectile type!" );
			break;
		}
		// An unmatched type reaches here with no clip played.
		return 0;
	}
	#endregion
	
	#region move head
	/// <summary>
	/// Turns the model around the vertical axis only, easing from the last rotation toward the
	/// target or, when seated, toward the head direction captured in Awake.
	/// </summary>
	void LookAtTarget( Transform target )
	{
		// if we have a null target, then we look at the main camera, NOT what we are currently tracking
		if ( target == null )
		{
			// A null target falls back to the main camera for this frame only; the field is left
			// unchanged.
			target = Camera.mainCamera.transform;
		}
		
		// look at our target
		// we don't look at our target when in a seated position
		if ( state == MonsterState.Seated ) // for now we should just look straight ahead
		{
			_lookModelDirection = _headForward;
		}
		else
		{
			_lookModelDirection = target.position - head.position;
		}
		// Zeroing y keeps the turn flat, so the model never tilts up or down.
		_lookModelDirection.y = 0;
		
		// The lerp factor is frame time times 3; at 60 frames per second each frame covers about
		// 5% of the remaining angle.
		model.rotation = Quaternion.Lerp( _lastModelRotation, Quaternion.LookRotation( _lookModelDirection ), Time.deltaTime*3.0f );
		
		// Storing the result lets the next frame lerp on from this rotation.
		_lastModelRotation = model.rotation;
	}
	#endregion
}
