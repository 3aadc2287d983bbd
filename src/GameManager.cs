using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the round: starting it (with or without the tutorial), every hit, miss and power-up, pause,
/// start over, back to work, and the end of the round on the score panel. The waves themselves are
/// WaveManager's.
/// </summary>
public class GameManager : MonoBehaviour {

	static GameManager _instance;

	/// <summary>
	/// The round's shared state that other managers read through GameManager.Instance.Game.
	/// </summary>
	[System.Serializable]
	public class GameState {
		public int criticalHitMultiplier = 5;	// Mega Hits give 5x AMPs and Bucks (the store's text)
		public bool gameOver;
	}

	public GameState Game = new GameState();
	public Tankie tankie;
	public BossBehaviour boss;

	// Tunables (the scene sets them)
	public float startDelay = 1f;				// camera and slingshot move, then the round starts
	public float bossInterval = 45f;			// seconds between the boss's coffee runs
	public int doubleHitPoints = 100;			// bonus AMPs for each monster after the first of one shot
	public int doubleHitBucks = 10;				// bonus Bucks for each monster after the first of one shot
	public int decoyHitPoints = 100;			// AMPs lost on a decoy hit
	public float tankieRageRelief = 0.03f;		// rage taken off by a hit on Tankie
	public float bossHitMonsterDelay = 0.5f;	// standing monsters react this long after a boss hit
	public float gotAngrierDelay = 0.5f;		// the ragemeter reacts this long after a miss
	public float scorePanelDelay = 3f;			// the breakdown plays this long before the score panel

	bool _paused;
	ArrayList _activePowerUps;

	public static GameManager Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<GameManager>() because it did not already exist!");
				_instance = GameObject.Find("GameManager").AddComponent<GameManager>();
			}
			return _instance;
		}
	}

	void Awake() {
		_instance = this;
		Instance.Init();
	}

	void Init() {
		_activePowerUps = new ArrayList();
		_paused = false;
	}

	void Start() {
		// Tankie idles behind the main menu.
		tankie.Reset(true);
	}

	public bool IsPaused {
		get { return _paused; }
	}

	/// <summary>
	/// True percent times out of 100.
	/// </summary>
	public static bool Chance(int percent) {
		return Random.Range(0, 100) < percent;
	}

	#region Targets
	public bool IsMonster(Transform target) { return OnLayer(target, "Monsters"); }
	public bool IsDecoy(Transform target) { return OnLayer(target, "Decoys"); }
	public bool IsBoss(Transform target) { return OnLayer(target, "Boss"); }
	public bool IsProp(Transform target) { return OnLayer(target, "Props"); }
	public bool IsTankie(Transform target) { return OnLayer(target, "Tankie"); }

	public bool IsTarget(Transform target) {
		return IsMonster(target) || IsDecoy(target) || IsBoss(target) || IsProp(target) || IsTankie(target);
	}

	static bool OnLayer(Transform target, string layer) {
		return target.gameObject.layer == LayerMask.NameToLayer(layer);
	}
	#endregion

	#region Round
	/// <summary>
	/// Main menu Play and the score panel's Play Again: a fresh round, run through the tutorial
	/// first when it is due.
	/// </summary>
	public void BeginGameAfterPlayButtonPress() {
		Debug.Log("[GameManager]: Beginning a new game");
		ResetRound();
		SignManager.Instance.SetNextSign();
		CameraManager.Instance.StartGame(startDelay);
		Slingshot.Instance.PrepareToStart(startDelay);
		SelfManager.Instance.PlayGetUp();
		if(TutorialManager.Instance.playOnNextGame) {
			TutorialManager.Instance.BeginTutorial();
		} else {
			Invoke("StartGameAfterTutorial", startDelay);
		}
	}

	public void StartGameAfterTutorial() {
		CancelInvoke("StartGameAfterTutorial");
		Debug.Log("[GameManager]: Starting the round");
		EnableSlingShot(true);
		RagemeterManager.Instance.Reset();
		RagemeterManager.Instance.Show(true);
		ChillManager.Instance.Reset();
		ChillManager.Instance.Show(true);
		RageManager.Instance.Begin();
		ScoreManager.Instance.StartCounting(0f);
		StatsManager.Instance.Begin();
		boss.StartBoss(bossInterval);
		tankie.Reset(true);
		PaperTosserManager.Instance.StartTossing();
		HUDManager.Instance.EnablePauseButton(true, 0.5f);
		WaveManager.Instance.Begin();
	}

	/// <summary>
	/// The rage countdown reached zero, or a decoy was hit during it.
	/// </summary>
	public void EndGame() {
		Debug.Log("[GameManager]: Game over");
		StopRound();
		foreach(MonsterBehaviour monster in WaveManager.Instance.monsters) {
			monster.HandleGameOver(Random.Range(0f, 0.5f));
		}
		Slingshot.Instance.CancelPreparations();
		Slingshot.Instance.GameOver();
		CameraManager.Instance.GameOver();
		CameraManager.Instance.MoveToMainMenuPosition();
		RagemeterManager.Instance.GameOver();
		SelfManager.Instance.PlayMentalBreakdown();
		tankie.PlayLaugh();
		HUDManager.Instance.EnablePauseButton(false, 0f);

		int score = ScoreManager.Instance.Score;
		int bucks = BuckManager.Instance.Bucks;
		StatsManager.Instance.gameStats.angerManagementPoints = score;
		StatsManager.Instance.gameStats.corpBucks = bucks;
		StatsManager.Instance.GameCompleted(score, bucks);
		StoreManager.Instance.AddBucks(bucks);
		AwardManager.Instance.ReportEverythingToRankingAndAchievements();
		BuckManager.Instance.UpdateBucksInScorePanel();
		UserTracking.Instance.LogUserGame(score, bucks, StatsManager.Instance.GameTime());
		SignManager.Instance.changeOnNextGame = true;

		Invoke("ShowScorePanel", scorePanelDelay);
	}

	/// <summary>
	/// Stops everything that runs during a round: waves, rage, power-ups, score counting, the stats
	/// timer, slow motion and the boss.
	/// </summary>
	void StopRound() {
		Game.gameOver = true;
		CancelInvoke();
		WaveManager.Instance.Stop();
		RageManager.Instance.Stop();
		// Power-ups end before the score stops, since ending triple points restarts the counting.
		StopPowerUps();
		ScoreManager.Instance.Stop();
		StatsManager.Instance.Stop();
		SlowMotionManager.Instance.ForceStopSlowMotion();
		boss.Stop();
	}

	void ShowScorePanel() {
		RagemeterManager.Instance.Hide(false);
		ChillManager.Instance.Hide(false);
		UIManager.Instance.ShowScorePanel(true);
		if(UnlockedMessageManager.Instance.unlockedAmmo) {
			UIManager.Instance.ShowUnlockedPanel();
		}
	}

	public void PauseGame() {
		_paused = true;
		SlowMotionManager.Instance.SaveForPaused();
		Time.timeScale = 0f;
		Slingshot.Instance.Usable = false;
	}

	public void ResumeGame() {
		_paused = false;
		SlowMotionManager.Instance.ResumeFromPaused();
		EnableSlingShot(true);
	}

	public void StartOver() {
		UserTracking.Instance.LogUserGameReset();
		_paused = false;
		BeginGameAfterPlayButtonPress();
	}

	/// <summary>
	/// Back to work from the pause panel: the round is dropped without a score and everything goes
	/// back to the main menu (UIManager shows the menu itself).
	/// </summary>
	public void SitDown() {
		Debug.Log("[GameManager]: Back to work, the round is dropped");
		_paused = false;
		SlowMotionManager.Instance.ResumeFromPaused();
		StopRound();
		WaveManager.Instance.ResetMonsters();
		tankie.Reset(true);
		Slingshot.Instance.CancelPreparations();
		Slingshot.Instance.GameOver();
		CameraManager.Instance.MoveToMainMenuPosition();
		RagemeterManager.Instance.Hide(false);
		ChillManager.Instance.Hide(false);
		HUDManager.Instance.EnablePauseButton(false, 0f);
	}

	public void ResetAllGameData() {
		Debug.Log("[GameManager]: Resetting all game data");
		StatsManager.Instance.DeleteAllData();
		ProjectileManager.Instance.ResetToDefaults();
		StoreManager.Instance.Reset();
		AwardManager.Instance.Reset();
		RankingAndAchievementsManager.Instance.ResetAchievements();
		TutorialManager.Instance.TurnOnTutorial();
		SettingsPanelManager.Instance.UpdateUI();
		UIManager.Instance.UpdateStoreBadge();
	}

	void ResetRound() {
		// Power-ups end first, since ending triple points restarts the score counting.
		StopPowerUps();
		CancelInvoke();
		StopAllCoroutines();
		Game.gameOver = false;
		_paused = false;
		WaveManager.Instance.Stop();
		ScoreManager.Instance.Reset();
		BuckManager.Instance.Reset();
		HUDManager.Instance.UpdateScore(0, false, false);
		HUDManager.Instance.UpdateBucks(0, false, false);
		HUDManager.Instance.EnablePauseButton(false, 0f);
		StatsManager.Instance.Reset();
		RageManager.Instance.Reset();
		RagemeterManager.Instance.Reset();
		SlowMotionManager.Instance.Reset();
		SocialManager.Instance.Reset();
		PowerUpManager.Instance.UpdatePowerUpLevels();
		UnlockedMessageManager.Instance.Reset();
		PropManager.Instance.ResetScene();
		WaveManager.Instance.ResetMonsters();
		tankie.Reset(true);
		boss.Stop();
		ProjectileManager.Instance.Reset();
		Slingshot.Instance.Usable = false;
	}
	#endregion

	#region Hits
	public void HandleMonsterHit(Transform monster, Projectile projectile, Collision col) {
		bool crit = PowerUpManager.Instance.CriticalHit(monster);
		int points = ScoreManager.Instance.AddScore(monster, crit, _activePowerUps, 0f);
		int bucks = BuckManager.Instance.AddBucks(monster, crit, _activePowerUps, 0f);
		monster.GetComponent<Reward>().ShowRewards(points, crit);
		ParticleManager.Instance.HandleMonsterHit(monster, projectile, col, bucks, points, crit);
		if(crit) {
			ParticleManager.Instance.HandleCriticalHit(monster, 0f);
		}
		StatsManager.Instance.HitMonster(monster, crit);
		RageManager.Instance.RemoveOffender(monster, true);
		TutorialManager.Instance.MonsterHit();
	}

	/// <summary>
	/// hitCount counts the monsters one shot has hit so far; from the second on, each one adds the
	/// double-hit bonus.
	/// </summary>
	public void HandlePossibleMultipleMonsterHit(int hitCount, Transform monster) {
		if(hitCount < 2) return;

		monster.GetComponent<Reward>().ShowRewards(doubleHitPoints, false, 0.5f);
		ParticleManager.Instance.HandleMultipleMonsterHit(monster, doubleHitBucks, doubleHitPoints, hitCount, 0.5f);
		StatsManager.Instance.DoubleHit();
		ScreenMessageManager.Instance.ShowMessage(hitCount == 2 ? "Double Hit!" : hitCount == 3 ? "Triple Hit!" : hitCount + "x Hit!");
		StartCoroutine(AddDoubleHitBonus(doubleHitPoints, doubleHitBucks, 0.5f));
	}

	/// <summary>
	/// The bonus comes with its coins, after the hit's own counter updates, which would otherwise
	/// show the totals from before it.
	/// </summary>
	IEnumerator AddDoubleHitBonus(int points, int bucks, float delay) {
		yield return new WaitForSeconds(delay);
		if(Game.gameOver) yield break;
		ScoreManager.Instance.AddBonusScore(points);
		BuckManager.Instance.AddBucks(bucks, false, _activePowerUps);
	}

	public void HandleDecoyHit(Transform monster, Collision col) {
		ScoreManager.Instance.RemoveScore(decoyHitPoints);
		ParticleManager.Instance.HandleDecoyHit(monster, decoyHitPoints, 0f);
		StopPowerUps();
		// The other decoys go down with it.
		foreach(MonsterBehaviour other in WaveManager.Instance.monsters) {
			if(other.isDecoy && other.isActive) other.SitDecoys();
		}
		StatsManager.Instance.HitDecoy();
		// Last, since a decoy hit during the countdown ends the round at once.
		RageManager.Instance.HitDecoy();
	}

	public void HandlePowerUpHit(PowerUpType type) {
		StatsManager.Instance.HitPowerUp();
		switch(type) {
		case PowerUpType.TriplePoints:
			if(!_activePowerUps.Contains(type)) ScoreManager.Instance.BeginTriplePointsPowerUp();
			StartPowerUp(type, "EndTriplePoints", PowerUpManager.Instance.triplePoints.Duration());
			ScreenMessageManager.Instance.ShowMessage("Triple AMPs!");
			break;
		case PowerUpType.TripleBucks:
			if(!_activePowerUps.Contains(type)) BuckManager.Instance.BeginTripleBucksPowerUp();
			StartPowerUp(type, "EndTripleBucks", PowerUpManager.Instance.tripleBucks.Duration());
			ScreenMessageManager.Instance.ShowMessage("Triple Bucks!");
			break;
		case PowerUpType.SlowMotion:
			SlowMotionManager.Instance.StartSlowMotion(SlowMotionType.PowerUp);
			// SlowMotionManager ends it by itself after 10 seconds of real time; this only tracks it.
			StartPowerUp(type, "EndSlowMotion", 10f * (100 - PowerUpManager.Instance.SlowMotionAmount()) / 100f);
			ScreenMessageManager.Instance.ShowMessage("Slow Motion!");
			break;
		default:
			Debug.Log("[GameManager]: Hit a power-up of unknown type " + type);
			break;
		}
	}

	public void HandleBossHit(Transform bossTransform, Collision col, Projectile projectile) {
		bool crit = PowerUpManager.Instance.CriticalHit(bossTransform);
		int points = ScoreManager.Instance.AddScore(bossTransform, crit, _activePowerUps, 0f);
		int bucks = BuckManager.Instance.AddBucks(bossTransform, crit, _activePowerUps, 0f);
		bossTransform.GetComponent<Reward>().ShowRewards(points, crit);
		ParticleManager.Instance.HandleBossHit(bossTransform, projectile, col, bucks, points, crit);
		if(crit) {
			ParticleManager.Instance.HandleCriticalHit(bossTransform, 0f);
		}
		StatsManager.Instance.HitBoss(crit);
		RageManager.Instance.HitBoss();

		// Every monster standing at that moment goes "oooh" and sits down, and pays out as if hit.
		foreach(MonsterBehaviour monster in WaveManager.Instance.monsters) {
			if(!monster.isActive) continue;
			monster.HandleBossHit(bossHitMonsterDelay);
			if(monster.isDecoy || monster.isPowerUp) continue;
			Transform t = monster.transform;
			int monsterPoints = ScoreManager.Instance.AddScore(t, false, _activePowerUps, bossHitMonsterDelay);
			int monsterBucks = BuckManager.Instance.AddBucks(t, false, _activePowerUps, bossHitMonsterDelay);
			t.GetComponent<Reward>().ShowRewards(monsterPoints, false, bossHitMonsterDelay);
			ParticleManager.Instance.HandleMonsterAfterBossHit(t, monsterBucks, bossHitMonsterDelay, monsterPoints);
			RageManager.Instance.RemoveOffender(t, true);
		}
	}

	public void HandlePropHit(Transform prop, Collision col, Projectile projectile) {
		// The reward sits on the prop or on its Parent.
		Reward reward = prop.GetComponent<Reward>();
		if(!reward) reward = prop.GetComponent<Parent>().parent.GetComponent<Reward>();
		Transform target = reward.transform;
		bool crit = PowerUpManager.Instance.CriticalHit(target);
		int points = ScoreManager.Instance.AddScore(target, crit, _activePowerUps, 0f);
		BuckManager.Instance.AddBucks(target, crit, _activePowerUps, 0f);
		reward.ShowRewards(points, crit);
		StatsManager.Instance.HitProp();
	}

	public void HandleTankieHit() {
		int points = ScoreManager.Instance.AddScore(tankie.transform, false, _activePowerUps, 0f);
		tankie.GetComponent<Reward>().ShowRewards(points);
		// Hitting Tankie lowers the rage a little (the factoids).
		RageManager.Instance.DecrementRage(tankieRageRelief, true);
	}

	public void HandleMissedShot() {
		StatsManager.Instance.MissedShot();
	}
	#endregion

	#region Monsters
	public void MonsterBeganOffending(Transform monster) {
		RageManager.Instance.AddOffender(monster);
	}

	public void HandleMonsterMiss(Transform monster) {
		RageManager.Instance.RemoveOffender(monster, false);
		RagemeterManager.Instance.PlayGotAngrierAnimation(gotAngrierDelay);
	}

	public void MonsterAvailable(Transform monster) {
		WaveManager.Instance.MonsterAvailable(monster);
	}

	public void HandlePossibleBossHit(Transform projectile) {
		foreach(MonsterBehaviour monster in WaveManager.Instance.monsters) {
			monster.HandlePossibleBossHit(projectile);
		}
	}

	public void MakeMonstersStopLookingAtTarget() {
		foreach(MonsterBehaviour monster in WaveManager.Instance.monsters) {
			monster.StopLookingAtProjectile();
		}
	}
	#endregion

	#region Slingshot and slow motion
	public void EnableSlingShot(bool state) {
		// Never usable again once the round is over (the camera's revert may come after it).
		Slingshot.Instance.Usable = state && !Game.gameOver;
		if(state && !Game.gameOver) {
			Slingshot.Instance.Arm();
		}
	}

	public void StartPossibleBossHitSlowMo() {
		if(boss.isActive) {
			SlowMotionManager.Instance.StartSlowMotion(SlowMotionType.Boss);
		}
	}
	#endregion

	#region Power-ups
	void StartPowerUp(PowerUpType type, string endMethod, float duration) {
		if(!_activePowerUps.Contains(type)) _activePowerUps.Add(type);
		// A second pick-up restarts the timer.
		CancelInvoke(endMethod);
		Invoke(endMethod, duration);
	}

	void EndTriplePoints() {
		CancelInvoke("EndTriplePoints");
		_activePowerUps.Remove(PowerUpType.TriplePoints);
		ScoreManager.Instance.EndTriplePointsPowerUp();
	}

	void EndTripleBucks() {
		CancelInvoke("EndTripleBucks");
		_activePowerUps.Remove(PowerUpType.TripleBucks);
		BuckManager.Instance.EndTripleBucksPowerUp();
	}

	void EndSlowMotion() {
		CancelInvoke("EndSlowMotion");
		_activePowerUps.Remove(PowerUpType.SlowMotion);
	}

	/// <summary>
	/// Ends every running power-up at once.
	/// </summary>
	void StopPowerUps() {
		if(_activePowerUps.Contains(PowerUpType.TriplePoints)) EndTriplePoints();
		if(_activePowerUps.Contains(PowerUpType.TripleBucks)) EndTripleBucks();
		if(_activePowerUps.Contains(PowerUpType.SlowMotion)) {
			EndSlowMotion();
			SlowMotionManager.Instance.StopSlowMotion(SlowMotionType.PowerUp);
		}
	}
	#endregion
}
