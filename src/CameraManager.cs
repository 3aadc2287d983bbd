/*
 * Drives the game camera through modes that are checked in a fixed order on each LateUpdate: an
 * eased move to a target pose, following a fired projectile, turning to track the aimed
 * projectile, and easing back to the firing pose. Game code switches these modes by setting flags
 * through the public calls. StopFollowing starts the revert, and only when the revert completes is
 * boss slow motion stopped and the slingshot enabled again. The class also plays legacy camera
 * animation clips from animation events, fades NGUI backdrop textures in and out, and picks a
 * field of view from the screen aspect.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CameraManager : MonoBehaviour {
	
	private static CameraManager _instance;
	private Transform _camera;
	GameObject _go;					// The GameObject in Unity attached to this script.. not to be confused with its parent GameObject "CameraManager"
	bool _cameraAnimate;
	Vector3 _cameraTargetPos;
	Quaternion _cameraTargetRot;
	Transform _projToFollow;
	Quaternion _projLookAt;			// for the camera to lookAt instead of the proj (mostly the sky) if the projectile gets stuck in the ground or something
	bool _projFollowing;
	Vector3 _projCameraOffset;
	/// <summary>
	/// Lerp factor for projectile following. Each FollowProjectile resets it to 0, and it eases
	/// toward 1 so the camera catches up gradually.
	/// </summary>
	float _projFollowDamp;
	bool _aimFollowing;
	Transform _aimProjectile;
	Quaternion _aimTargetRotation;
	bool _revertingBack;
	/// <summary>
	/// Pose the revert mode returns to. The position comes from firingTransform in Reset, while the
	/// rotation is replaced by the camera's rotation at the moment a projectile follow begins.
	/// </summary>
	Vector3 _revertOriginalPos;
	Quaternion _revertOriginalRot;
	
	// motion
	public Animation independentAnim;// an animation for when the camera has time sensitive stuff in its animation like slowmotion
	public AnimationClip headBob;
	public AnimationClip rageShake;
	public AnimationClip explostion;
	
	// backdrops
	public UITexture darkBackdropL1;
	public UITexture darkBackdropL2;	// sub-wave (disabled)
	public UITexture slowmoBackdrop;
	
	// transforms
	public Transform menuTransform;
	public Transform firingTransform;
	
	// fov
	public float baseFOV = 85;
	public float iPhone5FOV = 87;
	
	public static CameraManager Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<CameraManager>() because it did not already exist!");
				// If no instance has registered yet, the component is added to the object named
				// Camera.
				_instance = GameObject.Find("Camera").AddComponent<CameraManager>();
			}
			return _instance;
		}
	}
	
	void Awake () {
		
		_instance = this;
		Instance.Init();
	}
	
	void Init () {
		
		_go = gameObject;
		_camera = transform;
		Reset();
		
	}
	
	/// <summary>
	/// Turns every mode off and places the camera at the menu pose. menuTransform and
	/// firingTransform must already be assigned, because Init calls this from Awake.
	/// </summary>
	void Reset () {
		
		_cameraAnimate = false;
		
		_projCameraOffset = new Vector3(0, 1, -1);
		_projFollowing = false;
		_projToFollow = null;
		
		_aimFollowing = false;
		_aimProjectile = null;
		
		_revertingBack = false;
		_revertOriginalPos = firingTransform.localPosition;
		_revertOriginalRot = firingTransform.localRotation;
		
		_camera.position = menuTransform.localPosition;
		_camera.rotation = menuTransform.localRotation;
	}
	
	void Start() {
		
		ChooseFOV();
		
	}
	
	/// <summary>
	/// Runs after Update, so the camera moves after the objects it tracks. The eased move beats
	/// projectile following, which beats aim tracking, which beats reverting; a lower mode waits
	/// while a higher one is active.
	/// </summary>
	void LateUpdate() {
		
		if(_cameraAnimate) {
			
			_camera.position = Vector3.Slerp(_camera.position, _cameraTargetPos, Time.deltaTime * 3);
			_camera.rotation = Quaternion.Slerp(_camera.rotation, _cameraTargetRot, Time.deltaTime * 3);
			
			// The move ends once the camera is within 0.001 units. Rotation is not checked, so it
			// stays at whatever rotation it has reached by then.
			if(Vector3.Distance(_camera.position, _cameraTargetPos) <= 0.001) _cameraAnimate = false;
			
		} else {
			
			if(_projFollowing && _projToFollow) {
				
				// The damp moves toward 1 by half the frame time each frame. At 60 fps it is about
				// 0.008 after one frame, so early frames cover only a small fraction of the
				// distance to the projectile.
				_projFollowDamp = Mathf.Lerp(_projFollowDamp, 1, Time.deltaTime * 0.5f);
				_camera.position = Vector3.Lerp(_camera.position, _projToFollow.position + _projCameraOffset, _projFollowDamp);
				_camera.rotation = Quaternion.Lerp(_camera.rotation, _projLookAt, Time.deltaTime * 3);
				
			} else if(_aimFollowing && _aimProjectile) {
				
				// Example: a yaw of 350 degrees becomes -10, and the 0.1 factor turns it into -1.
				// The camera therefore only leans slightly toward the aim direction.
				float yEuler = _aimProjectile.eulerAngles.y;
				if(_aimProjectile.eulerAngles.y > 180) yEuler -= 360; // Normalize to -180 to 180
				yEuler *= 0.1f; // Apply damping factor
				
				_aimTargetRotation = Quaternion.Euler(_camera.eulerAngles.x, yEuler, _camera.eulerAngles.z);
				_camera.rotation = Quaternion.Slerp(_camera.rotation, _aimTargetRotation, Time.deltaTime * 3);
				
			} else if(_revertingBack) {
				
				// These factors are much larger than in the other modes. At 60 fps the rotation
				// factor 60 times dt is about 1, so the rotation almost snaps in a single frame.
				_camera.position = Vector3.Lerp(_camera.position, _revertOriginalPos, Time.deltaTime * 30);
				_camera.rotation = Quaternion.Slerp(_camera.rotation, _revertOriginalRot, Time.deltaTime * 60);
				
				// Within 0.05 units the pose is set exactly and DoneReverting hands control back
				// to play.
				if(Vector3.Distance(_camera.position, _revertOriginalPos) <= 0.05f) {
					_camera.position =_revertOriginalPos;
					_camera.rotation = _revertOriginalRot;
					DoneReverting();
				}
				
			}
			
		}
		
	}
	
	public void StartGame(float delay) {
		
		StartCoroutine(MoveCameraToShootingPosition(delay));
		
	}
	
	/// <summary>
	/// Clears the other modes so that, once the eased move finishes, the camera stays at the menu
	/// pose instead of resuming a follow or a revert.
	/// </summary>
	public void MoveToMainMenuPosition() {
		
		_cameraTargetPos = menuTransform.localPosition;
		_cameraTargetRot = menuTransform.localRotation;
		_cameraAnimate = true;
		
		_projFollowing = false;
		_aimFollowing = false;
		_revertingBack = false;
		
	}
	
	public void GameOver() {
		
		if(_projToFollow) StopFollowing();
		
	}
	
	public void FollowProjectile(Transform projectile, Quaternion lookAt) {
		
		// The call is ignored while already following, while reverting, or while slow motion is
		// still lerping time, so a second projectile cannot take over the camera mid-follow.
		if(!_projFollowing && !_revertingBack && !SlowMotionManager.Instance.LerpingTime) { // Slowmo check prevents cameraMan rubber banding effect after RSP
			
			_projToFollow = projectile;
			_projLookAt = lookAt;
			// The camera sits one unit above and two units behind the projectile, which differs
			// from the one-behind offset that Reset sets.
			_projCameraOffset = Vector3.up * 1 + Vector3.back * 2;
			_projFollowDamp = 0;
			_projFollowing = true;
			_revertOriginalRot = _camera.rotation;
			// The slingshot stays disabled until DoneReverting enables it after the revert.
			GameManager.Instance.EnableSlingShot(false);
			
			GameManager.Instance.StartPossibleBossHitSlowMo();
			
		}
	}
	
	public void StopFollowing() {
		
		// This is the route into the revert, and through it to DoneReverting and the slingshot
		// being enabled again.
		_projToFollow = null;
		_projFollowing = false;
		RevertBack();
		
	}
	
	public bool Following(Transform proj) {
		
		// True only while the camera is following this exact transform, so a caller can tell
		// whether the camera is on a given projectile.
		return _projFollowing && _projToFollow == proj;
	}
	
	public void LookAtBasedOnProjectile(Transform proj) {
		
		// Aim tracking only runs when no eased move or projectile follow is active. It keeps the
		// camera's current pitch and roll and changes only the yaw.
		_aimProjectile = proj;
		_aimFollowing = true;
		
	}
	
	public void StopLookingAt() {
		
		_aimFollowing = false;
		_aimProjectile = null;
		
	}
	
	public bool following {
		get { return _projFollowing; }
	}
	
	IEnumerator MoveCameraToShootingPosition(float delay) {
		
		yield return new WaitForSeconds(delay);
		
		_cameraTargetPos = firingTransform.localPosition;
		_cameraTargetRot = firingTransform.localRotation;
		_cameraAnimate = true;
	}
	
	// Called from animation event
	public void StartCameraHeadBob() {
		
		// Uses the legacy Animation component on the camera object, so the clip must be present in
		// that component.
		_camera.animation.CrossFade(headBob.name);
	}
	
	// Called from animation event
	public void StopCameraHeadBob() {
		
		_camera.animation.Stop(headBob.name);
	}
	
	// Called from animation event
	public void PlayRageShake() {
		_camera.animation.Play(rageShake.name);
	}
	
	// Called from animation event
	public void StopRageShake() {
		_camera.animation.Stop(rageShake.name);
	}
	
	// Called from animation event
	public void PlayExplosion() {
		independentAnim.Play(explostion.name);
		
	}
	
	public void ShowDarkBackdropLevel1() {
		
		ShowDarkBackdrop(1);
	}
	
	public void HideDarkBackdropL1() {
		
		HideDarkBackdrop(1);
	}
	
	public void ShowDarkBackdropLevel2() {
		
		ShowDarkBackdrop(2);
	}
	
	public void HideDarkBackdropL2() {
		
		HideDarkBackdrop(2);
	} 
	
	public void ShowSlowmoBackdrop() {
		
		// Skipped entirely on lower-end devices. The fade ignores time scale, so it runs at normal
		// speed during slow motion.
		if(!QualityManager.IsLowerEndDevice()) {
			slowmoBackdrop.alpha = 0;
			NGUITools.SetActive(slowmoBackdrop.gameObject, true);
			TweenColor tc = TweenColor.Begin(slowmoBackdrop.gameObject, 0.5f, Color.white);
			tc.ignoreTimeScale = true;
		}
	}
	
	public void HideSlowmoBackdrop() {
		
		if(!QualityManager.IsLowerEndDevice()) {
			TweenColor tc = TweenColor.Begin(slowmoBackdrop.gameObject, 0.5f, Color.clear);
			tc.ignoreTimeScale = true;
			tc.eventReceiver = _go;
			// When the fade to clear finishes, NGUI calls DeactivateSlowmoBackdrop by name on this
			// object.
			tc.callWhenFinished = "DeactivateSlowmoBackdrop";
		}
	}
	
	void RevertBack() {
		
		_revertingBack = true;
		GameManager.Instance.MakeMonstersStopLookingAtTarget();
	}
	
	void DoneReverting() {
		
		_revertingBack = false;
		SlowMotionManager.Instance.StopSlowMotion(SlowMotionType.Boss);
		GameManager.Instance.EnableSlingShot(true);
	}
	
	void ShowDarkBackdrop(int level) {
		
		// Level 1 picks the first backdrop; any other level picks the second.
		UITexture darkBackdrop = level == 1 ? darkBackdropL1 : darkBackdropL2;
		darkBackdrop.alpha = 0;
		NGUITools.SetActive(darkBackdrop.gameObject, true);
		TweenColor.Begin(darkBackdrop.gameObject, 0.5f, new Color(1, 1, 1, 0.5f));
		
	}
		
	void HideDarkBackdrop(int level) {
		
		UITexture darkBackdrop = level == 1 ? darkBackdropL1 : darkBackdropL2;
		// Builds the callback name, for example DeactivateDarkBackdropL2 for level 2. The tween
		// calls it by name on this object when the fade ends.
		string deactivateDarkBackdropMethodName = "DeactivateDarkBackdropL"+level;
		TweenColor tc = TweenColor.Begin(darkBackdrop.gameObject, 0.5f, Color.clear);
		tc.ignoreTimeScale = true;
		tc.eventReceiver = _go;
		tc.callWhenFinished = deactivateDarkBackdropMethodName;
		
	}
	
	void DeactivateDarkBackdropL1() {
		
		NGUITools.SetActive(darkBackdropL1.gameObject, false);
	}
	
	void DeactivateDarkBackdropL2() {
		
		NGUITools.SetActive(darkBackdropL2.gameObject, false);
	}
	
	void DeactivateSlowmoBackdrop() {
		
		NGUITools.SetActive(slowmoBackdrop.gameObject, false);
	}
	
	void ChooseFOV() {
		// An aspect of exactly 0.5625 (9 by 16) gets iPhone5FOV, 87 by default. Any other aspect
		// gets baseFOV, 85 by default.
		if(_camera.camera.aspect == 0.5625f) {
			_camera.camera.fieldOfView = iPhone5FOV;
		} else {
			_camera.camera.fieldOfView = baseFOV;
		}
	}
}
