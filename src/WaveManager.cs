using UnityEngine;

/// <summary>
/// Stands the office monsters up in waves. A wave stands a number of monsters one after another,
/// some of them decoys or power-ups, and ends when every monster is seated again; after a break the
/// next, harder wave starts. InProgress is true only while a wave runs.
/// </summary>
public class WaveManager : MonoBehaviour {

	static WaveManager _instance;

	public MonsterBehaviour[] monsters;

	// Tunables (the scene sets them)
	public float firstWaveDelay = 1f;		// after the round starts
	public float timeBetweenWaves = 4f;		// break between the end of a wave and the next
	public float standUpDelay = 1.5f;		// from the wave's announcement to its first stand-up
	public int monstersPerWave = 6;			// stand-ups in the first wave
	public int extraMonstersPerWave = 2;	// more stand-ups in each later wave
	public float standUpInterval = 1.2f;	// seconds between stand-ups in the first wave
	public float minStandUpInterval = 0.4f;
	public float intervalDecrease = 0.1f;	// per wave
	public float standTime = 4f;			// seconds a monster stands in the first wave
	public float minStandTime = 1.5f;
	public float standTimeDecrease = 0.3f;	// per wave
	public int maxDodges = 3;				// dodge taunts grow by one a wave up to this
	public int decoyPercent = 20;			// share of stand-ups that are decoys
	public int powerUpPercent = 10;			// share of stand-ups that carry a power-up (when one is owned)
	public float tutorialStandTime = 100000f;	// a tutorial monster stays up until it is hit

	bool _inProgress;
	int _wave;
	int _toStand;
	bool[] _standing;
	ShuffleBag _decoyBag;
	ShuffleBag _powerUpBag;

	public static WaveManager Instance {
		get {
			if(_instance == null) {
				Debug.Log("[WARNING]: Had to AddComponent<WaveManager>() because it did not already exist!");
				_instance = GameObject.Find("GameManager").AddComponent<WaveManager>();
			}
			return _instance;
		}
	}

	void Awake() {
		_instance = this;
		Instance.Init();
	}

	void Init() {
		_standing = new bool[monsters.Length];
		_inProgress = false;
	}

	public bool InProgress {
		get { return _inProgress; }
	}

	/// <summary>
	/// Starts the round's waves from the first one.
	/// </summary>
	public void Begin() {
		Stop();
		ResetMonsters();
		_wave = 0;
		_decoyBag = new ShuffleBag(10, decoyPercent);
		_powerUpBag = new ShuffleBag(10, powerUpPercent);
		Invoke("NextWave", firstWaveDelay);
	}

	public void Stop() {
		CancelInvoke();
		_inProgress = false;
	}

	/// <summary>
	/// Seats every monster at once and frees them all.
	/// </summary>
	public void ResetMonsters() {
		for(int i = 0; i < monsters.Length; i++) {
			monsters[i].Reset(true);
			_standing[i] = false;
		}
	}

	/// <summary>
	/// Stands one plain monster that stays up until it is hit.
	/// </summary>
	public void StandUpOneTutorialMonster() {
		int i = RandomSeatedMonster();
		if(i < 0) {
			Debug.Log("[WaveManager]: No seated monster for the tutorial");
			return;
		}
		_standing[i] = true;
		monsters[i].StandUpMonster(tutorialStandTime, false, PowerUpType.None, 0);
	}

	/// <summary>
	/// A monster is seated again; the wave ends once all its stand-ups are done and every monster
	/// is seated.
	/// </summary>
	public void MonsterAvailable(Transform monster) {
		for(int i = 0; i < monsters.Length; i++) {
			if(monsters[i].transform == monster) _standing[i] = false;
		}
		if(_inProgress && _toStand == 0 && System.Array.IndexOf(_standing, true) < 0) {
			EndWave();
		}
	}

	void NextWave() {
		CancelInvoke("NextWave");
		_wave++;
		int harder = _wave - 1;
		if(harder > 0) {
			RageManager.Instance.IncreaseRageRate();
		}
		// The office vault pays out before each wave when owned.
		int vault = PowerUpManager.Instance.officeVault.Value();
		if(vault > 0) {
			BuckManager.Instance.AddBonusBucks(vault);
			StatsManager.Instance.GotOfficeVault();
			ScreenMessageManager.Instance.ShowMessage("Office Vault\n+" + vault + " Bucks!");
		}
		_toStand = monstersPerWave + harder * extraMonstersPerWave;
		_inProgress = true;
		Debug.Log("[WaveManager]: Wave " + _wave + " with " + _toStand + " monsters");
		ScreenMessageManager.Instance.ShowMessage("Wave " + _wave);
		InvokeRepeating("StandUpNext", standUpDelay, Mathf.Max(minStandUpInterval, standUpInterval - harder * intervalDecrease));
	}

	void StandUpNext() {
		int i = RandomSeatedMonster();
		// With every monster up, this stand-up waits for the next tick.
		if(i < 0) return;

		int harder = _wave - 1;
		bool decoy = _decoyBag.Next();
		PowerUpType powerUp = PowerUpType.None;
		if(_powerUpBag.Next() && !decoy) {
			powerUp = PowerUpManager.Instance.GetRandomPowerUp();
		}
		_standing[i] = true;
		monsters[i].StandUpMonster(Mathf.Max(minStandTime, standTime - harder * standTimeDecrease), decoy, powerUp, Mathf.Min(maxDodges, harder));

		_toStand--;
		if(_toStand <= 0) {
			_toStand = 0;
			CancelInvoke("StandUpNext");
		}
	}

	void EndWave() {
		Debug.Log("[WaveManager]: Wave " + _wave + " done");
		_inProgress = false;
		Invoke("NextWave", timeBetweenWaves);
	}

	/// <summary>
	/// Index of a random seated monster, or -1 when all are standing.
	/// </summary>
	int RandomSeatedMonster() {
		int seated = 0;
		for(int i = 0; i < _standing.Length; i++) {
			if(!_standing[i]) seated++;
		}
		if(seated == 0) return -1;
		int pick = Random.Range(0, seated);
		for(int i = 0; i < _standing.Length; i++) {
			if(!_standing[i] && pick-- == 0) return i;
		}
		return -1;
	}
}
