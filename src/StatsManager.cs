/*
 * Keeps two sets of gameplay counters, one for the current round and one for lifetime totals saved
 * in PlayerPrefs, and passes each updated count to AwardManager so it can check awards. Gameplay
 * events such as hits, misses and consumables raise the counters. Lifetime totals are loaded once
 * through Awake and Init, and are written back only when Save runs. A round calls Reset, then
 * Begin, which starts a once-per-second timer for game seconds and time-based awards; Stop ends
 * that timer. GameCompleted folds the round into the lifetime totals, checks date and hour awards
 * and records new bests.
 */
using UnityEngine;
using System;

/// <summary>
/// Stats is a struct, so copying gameStats or lifeStats into a variable gives a separate copy, and
/// changes to that copy never reach the manager; update the fields in place.
/// </summary>
public struct Stats{
	
	public int lifeTimePurchases;
	public int totalGamesPlayed;
	public int totalTimePlayed;
	public int gamesPlayedBetween11pmand5am;
	public int gamesPlayedBetween5and8am;
	public int waterWasted;
	public int mondayGames;
	public int tuesdayGames;
	public int wednesdayGames;
	public int thursdayGames;
	public int fridayGames;
	public int saturdayGames;
	public int sundayGames;

	public int bestScore;
	public int bestBucks;
	public int bestTime;
	public int clockHits;
	public int doubleHits;
	public int missedShots;
	public int missedShotsInARow;
	public int gameTime;
	public int signTaps;
	public int megaBucksUsed;
	/// <summary>
	/// These flags are set only by CheckBestScores, and only on the per-round record, so they say
	/// whether the round just completed beat a lifetime best.
	/// </summary>
	public bool hadBestScore;
	public bool hadBestBucks;
	public bool hadBestTime;
	
	public int consecutiveCrits;
	public int timeUpsideDown;
	public int decoyHits;
	public int angerManagementPoints;
	public int corpBucks;
	public int hottieHits;
	public int backstabberHits;
	public int nerdHits;
	public int assistantHits;
	public int liferHits;
	public int lackeyHits;
	public int bossHits;
	public int tankieHits;
	public int powerupHits;
	public int usedChillTablets;
	public int usedChillPills;
	public int usedChillShots;
	/// <summary>
	/// Counts only the six regular monster kinds; boss and tankie hits are excluded, so callers
	/// that want every monster add bossHits themselves.
	/// </summary>
	public int MonsterHits(){
		return nerdHits + assistantHits + hottieHits + backstabberHits + lackeyHits + liferHits;
	}

	/// <summary>
	/// Zeroes every field except bestScore, bestBucks and bestTime, which keep whatever values they
	/// had.
	/// </summary>
	public void Reset(){
		lifeTimePurchases = 0;
		angerManagementPoints = 0;
		corpBucks = 0;
		missedShotsInARow = 0;
		missedShots = 0;
		hottieHits = 0;
		backstabberHits = 0;
		nerdHits = 0;
		assistantHits = 0;
		liferHits = 0;
		lackeyHits = 0;
		bossHits = 0;
		tankieHits = 0;
		powerupHits = 0;
		totalGamesPlayed = 0;
		totalTimePlayed = 0;
		gameTime = 0;
		usedChillPills = 0;
		usedChillShots = 0;
		usedChillTablets = 0;
		waterWasted = 0;
		signTaps = 0;
		mondayGames = 0;
		tuesdayGames = 0;
		wednesdayGames = 0;
		thursdayGames = 0;
		fridayGames = 0;
		saturdayGames = 0;
		sundayGames = 0;
		megaBucksUsed = 0;
		consecutiveCrits = 0;
		timeUpsideDown = 0;
		clockHits = 0;
		decoyHits = 0;
		doubleHits = 0;
		gamesPlayedBetween11pmand5am = 0;
		gamesPlayedBetween5and8am = 0;
		hadBestScore = false;
		hadBestBucks = false;
		hadBestTime = false;
	}
}

public class StatsManager : MonoBehaviour{
	/// <summary>
	/// Set by Awake, or created on demand by the Instance getter.
	/// </summary>
	private static StatsManager _instance;
	/// <summary>
	/// HitMonster compares its argument by reference against these six, so the same Transform
	/// objects must be assigned here and passed by gameplay code.
	/// </summary>
	public Transform hottie, nerd, backstabber, assistant, lifer, lackey;

	public UILabel scoreLabel;
	public UILabel bestScoreLabel;
	public UILabel bucksLabel;
	public UILabel bestBucksLabel;
	public UILabel timePlayedLabel;
	public UILabel bestTimeLabel;
	public UILabel gamesPlayedLabel;
	public UILabel monsterHitsLabel;
	public UILabel gameTimeLabelInScorePanel;
	
	/// <summary>
	/// Per-round counters, cleared by Reset and never saved.
	/// </summary>
	public Stats gameStats;
	/// <summary>
	/// Lifetime totals loaded from PlayerPrefs in Init and persisted by Save.
	/// </summary>
	Stats lifeStats;
	
	/// <summary>
	/// If no instance exists yet, one is added to the object named "GameManager", so that object
	/// must exist in the scene.
	/// </summary>
	public static StatsManager Instance{
		get
		{
			if(_instance == null){
				Debug.Log("[WARNING]: Had to AddComponent<StatsManager>() because it did not already exist!");
				_instance = GameObject.Find("GameManager").AddComponent<StatsManager>();
			}
			return _instance;
		}
	}
	
	/// <summary>
	/// Instance returns this component here, so Init runs on it and lifetime totals are loaded
	/// before any other script uses them.
	/// </summary>
	void Awake(){
		_instance = this;
		Instance.Init();
	}

	/// <summary>
	/// RestoreLifeStats must run after the resets, because it overwrites the zeroed lifetime values
	/// with saved ones; a key that was never saved reads back as 0.
	/// </summary>
	void Init(){
		gameStats = new Stats();
		lifeStats = new Stats();
		gameStats.Reset();
		lifeStats.Reset ();
		RestoreLifeStats ();
	}

	/// <summary>
	/// CancelInvoke stops the per-second timer before the round counters are cleared, so a leftover
	/// tick cannot add time to the new round.
	/// </summary>
	public void Reset(){
		CancelInvoke ();
		gameStats.Reset();
	}

	/// <summary>
	/// The first tick runs at once, so gameTime is 1 right after Begin. Call Stop or Reset before
	/// calling Begin again; otherwise a second repeating call is scheduled and gameTime rises twice
	/// per second.
	/// </summary>
	public void Begin(){
		InvokeRepeating("IncrementGameTimeAndCheckForAward", 0.0f, 1.0f);
	}

	public void Stop(){
		CancelInvoke ();
	}

	/// <summary>
	/// The streak is pre-incremented, so the award sees the new length, for example 3 on the third
	/// miss in a row. Hits on monsters, bosses, tankies, props and power-ups reset the streak to 0.
	/// </summary>
	public void MissedShot(){
		gameStats.missedShots++;
		AwardManager.Instance.CheckForMissedShotsAward(++gameStats.missedShotsInARow);
	}
	
	/// <summary>
	/// A transform that matches none of the six still resets the miss streak and the crit streak
	/// and triggers the award check, but it raises no counter.
	/// </summary>
	public void HitMonster(Transform monster, bool crit){
		gameStats.missedShotsInARow = 0;
		if(monster == hottie){
			gameStats.hottieHits++;
			lifeStats.hottieHits++;
		}else if(monster == nerd){
			gameStats.nerdHits++;
			lifeStats.nerdHits++;
		}else if(monster == backstabber){
			gameStats.backstabberHits++;
			lifeStats.backstabberHits++;
		}else if(monster == assistant){
			gameStats.assistantHits++;
			lifeStats.assistantHits++;
		}else if(monster == lifer){
			gameStats.liferHits++;
			lifeStats.liferHits++;
		}else if(monster == lackey){
			gameStats.lackeyHits++;
			lifeStats.lackeyHits++;
		}
		// The award gets the lifetime total of all monsters plus bosses; for example, 10 nerd, 5
		// hottie and 2 boss hits pass 17.
		AwardManager.Instance.CheckForMonsterHitAwards(lifeStats.MonsterHits() + lifeStats.bossHits);
		// Consecutive crits count per round and only across monster and boss hits; one non-crit
		// hit resets the streak, while misses leave it unchanged.
		if(crit){
			AwardManager.Instance.CheckForLuckyMonsterAward(++gameStats.consecutiveCrits);
		}else{
			gameStats.consecutiveCrits = 0;
		}
	}
	
	/// <summary>
	/// Checks the boss-only lifetime count first, then the combined monster and boss total used by
	/// HitMonster.
	/// </summary>
	public void HitBoss(bool crit){
		gameStats.missedShotsInARow = 0;
		gameStats.bossHits++;
		lifeStats.bossHits++;
		AwardManager.Instance.CheckForWhackABoss(lifeStats.bossHits);
		AwardManager.Instance.CheckForMonsterHitAwards(lifeStats.MonsterHits() + lifeStats.bossHits);
		if(crit){
			AwardManager.Instance.CheckForLuckyMonsterAward(++gameStats.consecutiveCrits);
		}else{
			gameStats.consecutiveCrits = 0;
		}
	}

	/// <summary>
	/// Unlike the other hit methods, this does not reset the miss streak.
	/// </summary>
	public void HitDecoy(){
		AwardManager.Instance.CheckForTriggerHappyAward(++gameStats.decoyHits);
	}

	public void HitProp(){
		gameStats.missedShotsInARow = 0;
	}

	/// <summary>
	/// Counted only in the lifetime record, so the award threshold builds up across rounds.
	/// </summary>
	public void DoubleHit(){
		lifeStats.doubleHits++;
		AwardManager.Instance.CheckFor2IsBetterThan1Award(lifeStats.doubleHits);
	}
	
	public void HitClock(){
		AwardManager.Instance.CheckForTickTockAward(++lifeStats.clockHits);
	}

	/// <summary>
	/// waterWasted adds cupsWasted from each hit, so its total grows by whatever amount the caller
	/// passes, not by one per hit.
	/// </summary>
	public void HitTankie(int cupsWasted){
		gameStats.missedShotsInARow = 0;
		gameStats.tankieHits++;
		lifeStats.tankieHits++;
		lifeStats.waterWasted+=cupsWasted;
		AwardManager.Instance.CheckForNoMoH2OAward(lifeStats.waterWasted);
	}
	
	public void HitPowerUp(){
		gameStats.missedShotsInARow = 0;
		gameStats.powerupHits++;
		lifeStats.powerupHits++;
	}
	
	/// <summary>
	/// Counted per round, so this award only looks at vaults within a single game.
	/// </summary>
	public void GotOfficeVault(){
		AwardManager.Instance.CheckForCashCow(++gameStats.megaBucksUsed);
	}

	/// <summary>
	/// Adds the round to the lifetime totals and runs the award checks, but does not save; the new
	/// totals reach PlayerPrefs when Save next runs.
	/// </summary>
	public void GameCompleted(int angerPoints, int corpBucks){
		gameTimeLabelInScorePanel.text = FormatTime(gameStats.gameTime, false, true, true);
		lifeStats.angerManagementPoints += angerPoints;
		AwardManager.Instance.CheckForAngerManagementPointsAward(lifeStats.angerManagementPoints);
		lifeStats.totalTimePlayed += gameStats.gameTime;
		AwardManager.Instance.CheckForTotalTimePlayedAward(lifeStats.totalTimePlayed);
		AwardManager.Instance.CheckForTotalGamesPlayedAward(++lifeStats.totalGamesPlayed);
		AwardManager.Instance.CheckForImprovementRequired(corpBucks);
		// The window wraps past midnight: hours 23 and 0 through 4 count as late, and hours 5
		// through 7 count as early, so one game raises at most one of the two counters.
		if (TimeIsBetween (23, 5)) {
			AwardManager.Instance.CheckForWorkingLateAward (++lifeStats.gamesPlayedBetween11pmand5am);
		} else if (TimeIsBetween (5, 8)) {
			AwardManager.Instance.CheckForEarlyBirdAward (++lifeStats.gamesPlayedBetween5and8am);
		}
		CheckWeekdayAwards ();
		// This runs last, so the lifetime bests are compared against the round's final gameTime
		// and the scores passed in.
		CheckBestScores (angerPoints, corpBucks);
	}

	/// <summary>
	/// Every buck banked (a round's, a reward, a purchase) is counted here once, and saved at once.
	/// </summary>
	public void BoughtBucks(int bucks){
		lifeStats.corpBucks += bucks;
		AwardManager.Instance.CheckForRetiredMonster(lifeStats.corpBucks);
		// Save writes every lifetime field, so other counters changed since the last save are
		// stored as well.
		Save();
	}
	
	/// <summary>
	/// Each of the three consume methods passes all three lifetime counters, so the award sees the
	/// combined use of pills, shots and tablets.
	/// </summary>
	public void ConsumedChillPill(){
		lifeStats.usedChillPills++;
		AwardManager.Instance.CheckForComfortablyNumbAward(lifeStats.usedChillPills, lifeStats.usedChillShots, lifeStats.usedChillTablets);
	}
	
	public void ConsumedChillTablet(){
		lifeStats.usedChillTablets++;
		AwardManager.Instance.CheckForComfortablyNumbAward(lifeStats.usedChillPills, lifeStats.usedChillShots, lifeStats.usedChillTablets);
	}
	
	public void ConsumedChillShot(){
		lifeStats.usedChillShots++;
		AwardManager.Instance.CheckForComfortablyNumbAward(lifeStats.usedChillPills, lifeStats.usedChillShots, lifeStats.usedChillTablets);
	}

	public void TappedSign(){
		AwardManager.Instance.CheckForTapTapTap (++gameStats.signTaps);
	}

	/// <summary>
	/// Each key string here must match the one read in RestoreLifeStats; a key that differs reads
	/// back as 0 on the next launch.
	/// </summary>
	public void Save(){
		PlayerPrefs.SetInt(Key.Make("Stats.LifetimePurchases"), lifeStats.lifeTimePurchases);
		PlayerPrefs.SetInt(Key.Make("Stats.AngerManagementPoints"), lifeStats.angerManagementPoints);
		PlayerPrefs.SetInt(Key.Make("Stats.CorpBucks"), lifeStats.corpBucks);
		PlayerPrefs.SetInt(Key.Make("Stats.totalGamesPlayed"), lifeStats.totalGamesPlayed);
		PlayerPrefs.SetInt(Key.Make("Stats.totalTimePlayed"), lifeStats.totalTimePlayed);
		PlayerPrefs.SetInt(Key.Make("Stats.bestScore"), lifeStats.bestScore);
		PlayerPrefs.SetInt(Key.Make("Stats.bestBucks"), lifeStats.bestBucks);
		PlayerPrefs.SetInt(Key.Make("Stats.bestTime"), lifeStats.bestTime);
		// The 11pm to 5am counter is stored under this key, and RestoreLifeStats reads the same
		// key.
		PlayerPrefs.SetInt(Key.Make("Stats.gamesPlayedBetween2and5am"), lifeStats.gamesPlayedBetween11pmand5am);
		PlayerPrefs.SetInt(Key.Make("Stats.gamesPlayedBetween5and8am"), lifeStats.gamesPlayedBetween5and8am);
		PlayerPrefs.SetInt(Key.Make("Stats.hottieHits"), lifeStats.hottieHits);
		PlayerPrefs.SetInt(Key.Make("Stats.backstabberHits"), lifeStats.backstabberHits);
		PlayerPrefs.SetInt(Key.Make("Stats.nerdHits"), lifeStats.nerdHits);
		PlayerPrefs.SetInt(Key.Make("Stats.assistantHits"), lifeStats.assistantHits);
		PlayerPrefs.SetInt(Key.Make("Stats.liferHits"), lifeStats.liferHits);
		PlayerPrefs.SetInt(Key.Make("Stats.lackeyHits"), lifeStats.lackeyHits);
		PlayerPrefs.SetInt(Key.Make("Stats.bossHits"), lifeStats.bossHits);
		PlayerPrefs.SetInt(Key.Make("Stats.tankieHits"), lifeStats.tankieHits);
		PlayerPrefs.SetInt(Key.Make("Stats.powerupHits"), lifeStats.powerupHits);
		PlayerPrefs.SetInt(Key.Make("Stats.usedChillPills"), lifeStats.usedChillPills);
		PlayerPrefs.SetInt(Key.Make("Stats.usedChillShots"), lifeStats.usedChillShots);
		PlayerPrefs.SetInt(Key.Make("Stats.usedChillTablets"), lifeStats.usedChillTablets);
		PlayerPrefs.SetInt(Key.Make("Stats.waterWasted"), lifeStats.waterWasted);
		PlayerPrefs.SetInt(Key.Make("Stats.mondayGames"), lifeStats.mondayGames);
		PlayerPrefs.SetInt(Key.Make("Stats.tuesdayGames"), lifeStats.tuesdayGames);
		PlayerPrefs.SetInt(Key.Make("Stats.wednesdayGames"), lifeStats.wednesdayGames);
		PlayerPrefs.SetInt(Key.Make("Stats.thursdayGames"), lifeStats.thursdayGames);
		PlayerPrefs.SetInt(Key.Make("Stats.fridayGames"), lifeStats.fridayGames);
		PlayerPrefs.SetInt(Key.Make("Stats.saturdayGames"), lifeStats.saturdayGames);
		PlayerPrefs.SetInt(Key.Make("Stats.sundayGames"), lifeStats.sundayGames);
		PlayerPrefs.SetInt(Key.Make("Stats.clockHits"), lifeStats.clockHits);
		PlayerPrefs.SetInt(Key.Make("Stats.doubleHits"), lifeStats.doubleHits);
		// Commits the values set above to storage, not only to memory.
		PlayerPrefs.Save();
	}
	
	public void UpdateUI(){
		// The "#,0" format inserts the current culture's group separator, for example 12345 gives
		// "12,345", and 0 gives "0".
		scoreLabel.text = lifeStats.angerManagementPoints.ToString("#,0");
		bestScoreLabel.text = "Best: " + lifeStats.bestScore.ToString("#,0");
		bucksLabel.text = lifeStats.corpBucks.ToString("#,0");
		bestBucksLabel.text = "Best: " + lifeStats.bestBucks.ToString("#,0");
		// Total time includes hours, but best time leaves the hour part out; 3725 seconds shows as
		// "1h 2m 5s" for the total and "2m 5s" for the best.
		timePlayedLabel.text = FormatTime(lifeStats.totalTimePlayed, true, true, true);
		bestTimeLabel.text = "Best: " + FormatTime(lifeStats.bestTime, false, true, true);
		gamesPlayedLabel.text = lifeStats.totalGamesPlayed.ToString("#,0");
		monsterHitsLabel.text = (lifeStats.MonsterHits() + lifeStats.bossHits).ToString("#,0");
	}

	public void AddLifetimePurchase(){
		lifeStats.lifeTimePurchases++;
		Save();
	}

	/// <summary>
	/// The purchase count is read before the wipe, then written back and committed, so it is the
	/// only stat that survives.
	/// </summary>
	public void DeleteAllData(){
		int purchaseHistory = lifeStats.lifeTimePurchases;
		// Removes every PlayerPrefs key, not only the stats keys.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt(Key.Make("Stats.LifetimePurchases"), purchaseHistory);
		PlayerPrefs.Save();
		ResetStats();
	}

	/// <summary>
	/// Reloads lifetime totals from PlayerPrefs rather than zeroing them. After DeleteAllData,
	/// every value except purchases comes back as 0; called on its own, it drops lifetime changes
	/// made since the last Save.
	/// </summary>
	public void ResetStats(){
		RestoreLifeStats();
		Save();
		UpdateUI();
	}

	public int GameAMPs(){
		return gameStats.angerManagementPoints;
	}

	public int GameBucks(){
		return gameStats.corpBucks;
	}
	
	public int GameTime(){
		return gameStats.gameTime;
	}
	
	public int GamesPlayed(){
		return lifeStats.totalGamesPlayed;
	}

	/// <summary>
	/// These flags are meaningful after GameCompleted and stay set until the next Reset clears
	/// them.
	/// </summary>
	public bool HadBestScore(){
		return gameStats.hadBestScore;
	}
	
	public bool HadBestBucks(){
		return gameStats.hadBestBucks;
	}
	
	public bool HadBestTime(){
		return gameStats.hadBestTime;
	}

	public int LifeTimePurchases(){
		return lifeStats.lifeTimePurchases;
	}

	/// <summary>
	/// Leaves fields that are not saved, such as round-only counters, unchanged.
	/// </summary>
	void RestoreLifeStats(){
		lifeStats.lifeTimePurchases = PlayerPrefs.GetInt(Key.Make("Stats.LifetimePurchases"), 0);
		lifeStats.angerManagementPoints = PlayerPrefs.GetInt(Key.Make("Stats.AngerManagementPoints"), 0);
		lifeStats.corpBucks = PlayerPrefs.GetInt(Key.Make("Stats.CorpBucks"), 0);
		lifeStats.totalTimePlayed = PlayerPrefs.GetInt(Key.Make("Stats.totalTimePlayed"), 0);
		lifeStats.bestScore = PlayerPrefs.GetInt(Key.Make("Stats.bestScore"), 0);
		lifeStats.bestBucks = PlayerPrefs.GetInt(Key.Make("Stats.bestBucks"), 0);
		lifeStats.bestTime = PlayerPrefs.GetInt(Key.Make("Stats.bestTime"), 0);
		lifeStats.totalGamesPlayed = PlayerPrefs.GetInt(Key.Make("Stats.totalGamesPlayed"), 0);
		lifeStats.hottieHits = PlayerPrefs.GetInt(Key.Make("Stats.hottieHits"), 0);
		lifeStats.backstabberHits = PlayerPrefs.GetInt(Key.Make("Stats.backstabberHits"), 0);
		lifeStats.nerdHits = PlayerPrefs.GetInt(Key.Make("Stats.nerdHits"), 0);
		lifeStats.assistantHits = PlayerPrefs.GetInt(Key.Make("Stats.assistantHits"), 0);
		lifeStats.liferHits = PlayerPrefs.GetInt(Key.Make("Stats.liferHits"), 0);
		lifeStats.lackeyHits = PlayerPrefs.GetInt(Key.Make("Stats.lackeyHits"), 0);
		lifeStats.bossHits = PlayerPrefs.GetInt(Key.Make("Stats.bossHits"), 0);
		lifeStats.tankieHits = PlayerPrefs.GetInt(Key.Make("Stats.tankieHits"), 0);
		lifeStats.powerupHits = PlayerPrefs.GetInt(Key.Make("Stats.powerupHits"), 0);
		lifeStats.usedChillPills = PlayerPrefs.GetInt(Key.Make("Stats.usedChillPills"), 0);
		lifeStats.usedChillShots = PlayerPrefs.GetInt(Key.Make("Stats.usedChillShots"), 0);
		lifeStats.usedChillTablets = PlayerPrefs.GetInt(Key.Make("Stats.usedChillTablets"), 0);
		lifeStats.waterWasted = PlayerPrefs.GetInt(Key.Make("Stats.waterWasted"), 0);
		lifeStats.mondayGames = PlayerPrefs.GetInt(Key.Make("Stats.mondayGames"), 0);
		lifeStats.tuesdayGames = PlayerPrefs.GetInt(Key.Make("Stats.tuesdayGames"), 0);
		lifeStats.wednesdayGames = PlayerPrefs.GetInt(Key.Make("Stats.wednesdayGames"), 0);
		lifeStats.thursdayGames = PlayerPrefs.GetInt(Key.Make("Stats.thursdayGames"), 0);
		lifeStats.fridayGames = PlayerPrefs.GetInt(Key.Make("Stats.fridayGames"), 0);
		lifeStats.saturdayGames = PlayerPrefs.GetInt(Key.Make("Stats.saturdayGames"), 0);
		lifeStats.sundayGames = PlayerPrefs.GetInt(Key.Make("Stats.sundayGames"), 0);
		lifeStats.clockHits = PlayerPrefs.GetInt(Key.Make("Stats.clockHits"), 0);
		lifeStats.doubleHits = PlayerPrefs.GetInt(Key.Make("Stats.doubleHits"), 0);
		lifeStats.gamesPlayedBetween11pmand5am = PlayerPrefs.GetInt(Key.Make("Stats.gamesPlayedBetween2and5am"), 0);
		lifeStats.gamesPlayedBetween5and8am = PlayerPrefs.GetInt(Key.Make("Stats.gamesPlayedBetween5and8am"), 0);
	}

	/// <summary>
	/// Runs once per second through InvokeRepeating, so gameTime counts elapsed seconds of the
	/// round.
	/// </summary>
	void IncrementGameTimeAndCheckForAward(){
		gameStats.gameTime++;
		AwardManager.Instance.CheckForOfficeRomeoAward(gameStats.gameTime, gameStats.hottieHits);
		AwardManager.Instance.CheckForSharpShooterAward(gameStats.gameTime, gameStats.missedShots);
		// The orientation streak is updated before the Beast award check, so the award sees the
		// current second.
		CheckForUpsideDown();
		AwardManager.Instance.CheckForBeastAward(gameStats.timeUpsideDown);
		AwardManager.Instance.CheckForCardioAward(gameStats.gameTime);
	}

	/// <summary>
	/// The time is given in seconds. For 3725: hours are 3725 / 3600 = 1, minutes are 3725 % 3600 /
	/// 60 = 2, and seconds are 125 % 60 = 5, giving "1h 2m 5s". The hour part is dropped, not added
	/// to minutes, when hour is false.
	/// </summary>
	string FormatTime(int time, bool hour, bool minute, bool second){
		string result = string.Empty;
		if(hour){
			result += (time / 3600) + "h ";
		}
		if(minute){
			result += (time % 3600 / 60) + "m ";
		}
		if(second){
			result += (time % 3600 % 60) + "s";
		}
		return result;
	}

	/// <summary>
	/// The lower hour is included and the higher hour is excluded, using local time. When lower is
	/// greater than higher, the window wraps midnight; for (23, 5), hour 2 passes through the
	/// second clause and hour 5 fails.
	/// </summary>
	bool TimeIsBetween(int lower, int higher){
		int currentHour = DateTime.Now.Hour;
		if (lower > higher) {
			return (currentHour >= lower || (currentHour < lower && currentHour < higher));
		} else {
			return (currentHour >= lower && currentHour < higher);
		}
	}

	/// <summary>
	/// Raises exactly one lifetime day counter per completed game, chosen from the local date when
	/// the game ends.
	/// </summary>
	void CheckWeekdayAwards(){
		DateTime date = DateTime.Now;
		switch(date.DayOfWeek){
		case DayOfWeek.Monday:
			AwardManager.Instance.CheckForMondayAward(++lifeStats.mondayGames);
			break;
		case DayOfWeek.Tuesday:
			AwardManager.Instance.CheckForTuesdayAward(++lifeStats.tuesdayGames);
			break;
		case DayOfWeek.Wednesday:
			AwardManager.Instance.CheckForWednesdayAward(++lifeStats.wednesdayGames);
			break;
		case DayOfWeek.Thursday:
			AwardManager.Instance.CheckForThursdayAward(++lifeStats.thursdayGames);
			break;
		case DayOfWeek.Friday:
			AwardManager.Instance.CheckForFridayAward(++lifeStats.fridayGames);
			break;
		case DayOfWeek.Saturday:
			AwardManager.Instance.CheckForSaturdayAward(++lifeStats.saturdayGames);
			break;
		case DayOfWeek.Sunday:
			AwardManager.Instance.CheckForSundayAward(++lifeStats.sundayGames);
			break;
		default: Debug.Log ("[Stats Manager]: WTF kind of week day is: " + DateTime.Now.DayOfWeek.ToString()); break;
		}
	}

	/// <summary>
	/// The comparisons are strict, so tying a best neither updates it nor sets the flag; a first
	/// game scoring 0 against a stored 0 counts as no new best.
	/// </summary>
	void CheckBestScores(int gameScore, int gameBucks){
		if (gameScore > lifeStats.bestScore) {
			lifeStats.bestScore = gameScore;
			gameStats.hadBestScore = true;
		}
		if (gameBucks > lifeStats.bestBucks) {
			lifeStats.bestBucks = gameBucks;
			gameStats.hadBestBucks = true;
		}
		if (gameStats.gameTime > lifeStats.bestTime) {
			lifeStats.bestTime = gameStats.gameTime;
			gameStats.hadBestTime = true;
		}
	}

	/// <summary>
	/// Counts consecutive ticks held upside down; any other orientation, including face up or face
	/// down, restarts the count at 0.
	/// </summary>
	void CheckForUpsideDown(){
		if (Input.deviceOrientation == DeviceOrientation.PortraitUpsideDown) {
			gameStats.timeUpsideDown++;
		} else {
			gameStats.timeUpsideDown = 0;
		}
	}
}
