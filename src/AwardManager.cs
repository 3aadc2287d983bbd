/*
 * Builds the game's awards from a single prefab, checks them against counters that other game code
 * passes in, and sends each completion to the achievement service, an on-screen banner, the score
 * keeper and user tracking. One instance is kept in a static field. Awake runs Init, which creates
 * the award objects, gives each its title, key, requirement and description while collecting them
 * in _awards, parents them under the panel grid and then loads saved state; each step uses what
 * the step before it built. Every public CheckFor method funnels into CheckForAwardComplete, and
 * any completion there triggers a recount toward the all-awards award. Reporting, saving and Reset
 * walk the same _awards list.
 */
using UnityEngine;

public class AwardManager : MonoBehaviour
{
	/// <summary>
	/// Holds the active manager; it is set in Awake or by the Instance getter, and every other
	/// caller reaches the manager through Instance.
	/// </summary>
	private static AwardManager _instance;

	/// <summary>
	/// Grid under which every award object is parented in PopulateAwardPanelGrid and which
	/// Reposition lays out; it is public and never set in this class, so it has to be assigned
	/// before Init runs.
	/// </summary>
	public UIGrid awardPanelGrid;
	/// <summary>
	/// Prefab copied once per award in CreateAwards; each copy must carry an Award component,
	/// because the result of GetComponent&lt;Award&gt;() is used without a check.
	/// </summary>
	public Transform awardPrefab;

	/// <summary>
	/// One field per award, each holding its own prefab copy; the CheckFor methods pass these to
	/// CheckForAwardComplete, and SetDefaults adds each one to _awards.
	/// </summary>
	Award socialMonster;

	Award honeyWAMG;
	Award officeRomeo;

	Award oneGamePlayed;
	Award tenGamesPlayed;
	Award twentyFiveGamesPlayed;
	Award fiftyGamesPlayed;
	Award hundredGamesPlayed;

	Award relaxed;
	Award atPeace;
	Award tantric;
	Award zen;
	Award nirvana;

	Award sharpShooter;

	Award littleMonster;
	Award trueMonster;
	Award hugeMonster;
	Award corpMonster;
	Award retiredMonster;

	Award workingLate;
	Award earlyBird;

	Award partTime;
	Award fullTime;
	Award overtime;
	Award corpSlave;

	Award comfortablyNumb;
	Award improvementRequired;
	Award dripDripDrip;
	Award stickinItToTheMan;
	Award luckyMonster;
	Award TwoIsBetterThanOne;
	Award tapTapTap;
	Award shtmlf;
	Award birthOfAMonster;

	Award mondayGames;
	Award tuesdayGames;
	Award wednesdayGames;
	Award thursdayGames;
	Award fridayGames;
	Award saturdayGames;
	Award sundayGames;

	Award belowTheBelt;
	Award whackABoss;

	Award spendMoney2MakeMoney;
	Award cashCow;
	Award chaChing;
	Award beast;
	Award cardio;
	Award tickTock;
	Award onTheEdge;
	Award feelingBlue;
	Award knowYourEnemy;

	Award noMoH2O;
	Award triggerHappy;

	/// <summary>
	/// Completes once enough other awards are completed; SetDefaults sets its requirement to the
	/// number of awards listed before it.
	/// </summary>
	Award obsessiveCompulsive;

	/// <summary>
	/// Every award in the order SetDefaults adds them, which is also the order they are parented to
	/// the grid; it stays null until SetDefaults runs, so every loop over it needs Init to have run
	/// first.
	/// </summary>
	public System.Collections.ArrayList _awards;

	public static AwardManager Instance
	{
		get
		{
			// Lazily adds the manager only when Awake has not yet set the field; this needs a
			// GameObject named Awards in the scene, and the added component starts with its grid
			// and prefab fields unassigned.
			if (_instance == null)
			{
				Debug.Log("[WARNING]: Had to AddComponent<AwardManager>() because it did not already exist!");
				_instance = GameObject.Find("Awards").AddComponent<AwardManager>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		// Assigning the field before calling Init through Instance makes the getter return this
		// object instead of adding a second component.
		_instance = this;
		AwardManager.Instance.Init();
	}

	void Init()
	{
		// The order matters: SetDefaults calls Init on the objects CreateAwards instantiates, and
		// PopulateAwardPanelGrid and RestoreFromSaved loop over the _awards list that SetDefaults
		// builds.
		CreateAwards();
		SetDefaults();
		PopulateAwardPanelGrid();
		RestoreFromSaved();
	}

	void Start()
	{
		// Signs in to the ranking and achievements service once the scene has started;
		// OnApplicationResume repeats the same call.
		RankingAndAchievementsManager.Instance.Authenticate();
	}

	void OnApplicationResume()
	{
		RankingAndAchievementsManager.Instance.Authenticate();
	}

	//
	// Check
	//
	public void CheckForSocialMonsterAward()
	{
		// Event-style awards like this one pass a fixed value of 1 with showProgress false, so the
		// icon changes only when the requirement is met.
		CheckForAwardComplete(socialMonster, 1, false);
	}

	public void CheckForMissedShotsAward(int misses)
	{
		CheckForAwardComplete(honeyWAMG, misses, false);
	}

	public void CheckForOfficeRomeoAward(int gameTime, int hottieHits)
	{
		// Only a game with no hits on the hottie counts; its game time is then compared with a
		// requirement of 120, which the description gives as two minutes.
		if (hottieHits == 0)
		{
			CheckForAwardComplete(officeRomeo, gameTime, false);
		}
	}

	public void CheckForTotalGamesPlayedAward(int totalGamesPlayed)
	{
		// The five checks run independently against requirements of 1, 10, 25, 50 and 100 games,
		// and each one that returns true unlocks its projectile and passes it to
		// UnlockedMessageManager, so one call can unlock more than one.
		if (CheckForAwardComplete(oneGamePlayed, totalGamesPlayed, true))
		{
			ProjectileManager.Instance.UnlockProjectile(ProjectileName.HotChickPhoto, true);
			UnlockedMessageManager.Instance.SelectAmmo(ProjectileName.HotChickPhoto);
		}

		if (CheckForAwardComplete(tenGamesPlayed, totalGamesPlayed, true))
		{
			ProjectileManager.Instance.UnlockProjectile(ProjectileName.Stapler, true);
			UnlockedMessageManager.Instance.SelectAmmo(ProjectileName.Stapler);
		}

		if (CheckForAwardComplete(twentyFiveGamesPlayed, totalGamesPlayed, true))
		{
			ProjectileManager.Instance.UnlockProjectile(ProjectileName.Mug, true);
			UnlockedMessageManager.Instance.SelectAmmo(ProjectileName.Mug);
		}

		if (CheckForAwardComplete(fiftyGamesPlayed, totalGamesPlayed, true))
		{
			ProjectileManager.Instance.UnlockProjectile(ProjectileName.knifeblock, true);
			UnlockedMessageManager.Instance.SelectAmmo(ProjectileName.knifeblock);
		}

		if (CheckForAwardComplete(hundredGamesPlayed, totalGamesPlayed, true))
		{
			ProjectileManager.Instance.UnlockProjectile(ProjectileName.GolfTrophy, true);
			UnlockedMessageManager.Instance.SelectAmmo(ProjectileName.GolfTrophy);
		}
	}

	public void CheckForAngerManagementPointsAward(int angerManagementPoints)
	{
		// All five tiers see the same point total, with requirements from 25,000 to 1,000,000, and
		// showProgress true, so every tier's icon is refreshed on each call whether or not it
		// completes.
		CheckForAwardComplete(relaxed, angerManagementPoints, true);
		CheckForAwardComplete(atPeace, angerManagementPoints, true);
		CheckForAwardComplete(tantric, angerManagementPoints, true);
		CheckForAwardComplete(zen, angerManagementPoints, true);
		CheckForAwardComplete(nirvana, angerManagementPoints, true);
	}

	public void CheckForSharpShooterAward(int gameTime, int misses)
	{
		// The award is checked only when there are no misses and the game time equals the
		// requirement of 120 exactly, so a call with 119 or 121 seconds is skipped entirely.
		if (misses == 0 && gameTime == sharpShooter.requirement)
			CheckForAwardComplete(sharpShooter, gameTime, false);
	}

	public void CheckForMonsterHitAwards(int monsterHits)
	{
		// retiredMonster is not among these tiers; CheckForRetiredMonster checks it against Corp.
		// Bucks instead.
		CheckForAwardComplete(littleMonster, monsterHits, true);
		CheckForAwardComplete(trueMonster, monsterHits, true);
		CheckForAwardComplete(hugeMonster, monsterHits, true);
		CheckForAwardComplete(corpMonster, monsterHits, true);
	}

	public void CheckForWorkingLateAward(int gamesPlayed)
	{
		CheckForAwardComplete(workingLate, gamesPlayed, true);
	}

	public void CheckForEarlyBirdAward(int gamesPlayed)
	{
		CheckForAwardComplete(earlyBird, gamesPlayed, true);
	}

	public void CheckForTotalTimePlayedAward(int totalTimePlayed)
	{
		// Requirements are in seconds: 14400, 28800, 43200 and 57600 are 4, 8, 12 and 16 hours at
		// 3600 seconds per hour, matching the descriptions.
		CheckForAwardComplete(partTime, totalTimePlayed, true);
		CheckForAwardComplete(fullTime, totalTimePlayed, true);
		CheckForAwardComplete(overtime, totalTimePlayed, true);
		CheckForAwardComplete(corpSlave, totalTimePlayed, true);
	}

	public void CheckForComfortablyNumbAward(int pills, int shots, int tablets)
	{
		// Counts how many of the three kinds were consumed at least once, not how many items:
		// pills 2, shots 0 and tablets 1 give 2 points, short of the requirement of 3, which needs
		// every kind.
		int points = 0;
		if (pills > 0) points += 1;
		if (shots > 0) points += 1;
		if (tablets > 0) points += 1;
		CheckForAwardComplete(comfortablyNumb, points, false);
	}

	public void CheckForImprovementRequired(int bucks)
	{
		// Its requirement is 0, matching the description of a game finished with no Corp. Bucks.
		CheckForAwardComplete(improvementRequired, bucks, false);
	}

	public void CheckForNoMoH2OAward(int cups)
	{
		CheckForAwardComplete(noMoH2O, cups, true);
	}

	public void CheckForStickinItToTheMan()
	{
		CheckForAwardComplete(stickinItToTheMan, 1, false);
	}

	public void CheckForLuckyMonsterAward(int consecutiveCrits)
	{
		CheckForAwardComplete(luckyMonster, consecutiveCrits, false);
	}

	public void CheckForTapTapTap(int taps)
	{
		CheckForAwardComplete(tapTapTap, taps, false);
	}

	public void CheckForSHTMLF()
	{
		CheckForAwardComplete(shtmlf, 1, false);
	}

	public void CheckForBirthOfAMonster()
	{
		CheckForAwardComplete(birthOfAMonster, 1, false);
	}

	public void CheckForMondayAward(int gamesPlayed)
	{
		CheckForAwardComplete(mondayGames, gamesPlayed, true);
	}

	public void CheckForTuesdayAward(int gamesPlayed)
	{
		CheckForAwardComplete(tuesdayGames, gamesPlayed, true);
	}

	public void CheckForWednesdayAward(int gamesPlayed)
	{
		CheckForAwardComplete(wednesdayGames, gamesPlayed, true);
	}

	public void CheckForThursdayAward(int gamesPlayed)
	{
		CheckForAwardComplete(thursdayGames, gamesPlayed, true);
	}

	public void CheckForFridayAward(int gamesPlayed)
	{
		CheckForAwardComplete(fridayGames, gamesPlayed, true);
	}

	public void CheckForSaturdayAward(int gamesPlayed)
	{
		CheckForAwardComplete(saturdayGames, gamesPlayed, true);
	}

	public void CheckForSundayAward(int gamesPlayed)
	{
		CheckForAwardComplete(sundayGames, gamesPlayed, true);
	}

	public void CheckForBelowTheBelt()
	{
		CheckForAwardComplete(belowTheBelt, 1, false);
	}

	public void CheckForWhackABoss(int bossHits)
	{
		CheckForAwardComplete(whackABoss, bossHits, true);
	}

	public void CheckForSpendMoneyToMakeMoney()
	{
		// Sums the current levels of the five power-ups against a requirement of 25; for example
		// five power-ups at level 5 each total 25.
		int upgradeGrandTotal = 0;
		upgradeGrandTotal += PowerUpManager.Instance.tripleBucks.Level();
		upgradeGrandTotal += PowerUpManager.Instance.triplePoints.Level();
		upgradeGrandTotal += PowerUpManager.Instance.slowMotion.Level();
		upgradeGrandTotal += PowerUpManager.Instance.criticalHit.Level();
		upgradeGrandTotal += PowerUpManager.Instance.officeVault.Level();
		CheckForAwardComplete(spendMoney2MakeMoney, upgradeGrandTotal, true);
	}

	public void CheckForCashCow(int megaBucks)
	{
		CheckForAwardComplete(cashCow, megaBucks, false);
	}

	public void CheckForChaChing(int corpBucks)
	{
		CheckForAwardComplete(chaChing, corpBucks, false);
	}

	public void CheckForRetiredMonster(int corpBucks)
	{
		CheckForAwardComplete(retiredMonster, corpBucks, false);
	}

	public void CheckForOnTheEdge(int seconds)
	{
		CheckForAwardComplete(onTheEdge, seconds, false);
	}

	public void CheckForBeastAward(int seconds)
	{
		CheckForAwardComplete(beast, seconds, false);
	}

	public void CheckForCardioAward(int seconds)
	{
		CheckForAwardComplete(cardio, seconds, false);
	}

	public void CheckForTickTockAward(int hits)
	{
		CheckForAwardComplete(tickTock, hits, true);
	}

	public void CheckForFeelingBlueAward()
	{
		CheckForAwardComplete(feelingBlue, 1, false);
	}

	public void CheckForTriggerHappyAward(int hits)
	{
		CheckForAwardComplete(triggerHappy, hits, true);
	}

	public void CheckForKnowYourEnemyAward()
	{
		CheckForAwardComplete(knowYourEnemy, 1, false);
	}

	public void CheckFor2IsBetterThan1Award(int doubleHits)
	{
		CheckForAwardComplete(TwoIsBetterThanOne, doubleHits, true);
	}

	public void CheckForDripDripDripAward(Transform target, int points)
	{
		// Points count toward this award only when GameManager reports the target as the Tankie;
		// hits on other targets are ignored.
		if (GameManager.Instance.IsTankie(target))
		{
			CheckForAwardComplete(dripDripDrip, points, true);
		}
	}

	void CheckForObsessiveCompulsive()
	{
		// Counts completed awards across the whole list, including this award's own entry; its
		// requirement was fixed in SetDefaults at 54, the size of _awards before it was added.
		int count = 0;
		for(int i = 0; i < _awards.Count; i++)
		{
			if (((Award)(_awards[i])).completed)
			{
				count++;
			}
		}
		// showProgress true refreshes its icon with the new count each time any other award
		// completes.
		CheckForAwardComplete(obsessiveCompulsive, count, true);
	}

	bool CheckForAwardComplete(Award award, int currentValue, bool showProgress)
	{
		// Returns true only when MetRequirement accepts the value in this call;
		// CheckForTotalGamesPlayedAward relies on that result to unlock ammo.
		bool completed = false;

		if (award.MetRequirement(currentValue))
		{
			// On success the icon is refreshed, progress goes to the achievements service, the
			// title text is shown in a banner, the award is handed to ScoreManager and the
			// completion is logged, in that order.
			award.UpdateIcon();
			RankingAndAchievementsManager.Instance.ReportProgress(award);
			AwardBannerManager.Instance.ShowBanner(award.titleLabel.text);
			ScoreManager.Instance.AddEarnedAward(award);
			UserTracking.Instance.LogAwardCompleted(award.titleLabel.text);
			completed = true;
		}

		// Cumulative counters pass true so the icon shows progress even when the requirement is
		// not met; when it is met the icon is updated a second time.
		if (showProgress)
		{
			award.UpdateIcon();
		}

		// Excluding the all-awards award stops the recount from calling itself again when that
		// award completes; any other completion re-evaluates the total.
		if (completed && award != obsessiveCompulsive)
		{
			CheckForObsessiveCompulsive();
		}

		return completed;
	}

	public void ReportEverythingToRankingAndAchievements()
	{
		// Pushes the three leaderboard values, then every award's progress, then saves each award.
		ReportToLeaderboards();
		ReportAwardsToRankingAndAchievements();
		Save();
	}

	void ReportToLeaderboards()
	{
		// Submits the current score, Corp. Bucks and game time, each under its own leaderboard
		// key.
		RankingAndAchievementsManager.Instance.SubmitToLeaderboard(ScoreManager.Instance.Score, Key.Make("Leaderboard.AMPs"));
		RankingAndAchievementsManager.Instance.SubmitToLeaderboard(BuckManager.Instance.Bucks, Key.Make("Leaderboard.Bucks"));
		RankingAndAchievementsManager.Instance.SubmitToLeaderboard(StatsManager.Instance.GameTime(), Key.Make("Leaderboard.Time"));
	}

	void ReportAwardsToRankingAndAchievements()
	{
		for(int i = 0; i < _awards.Count; i++)
		{
			// Every award is reported, completed or not, so the service receives current progress
			// for all of them.
			RankingAndAchievementsManager.Instance.ReportProgress((Award)(_awards[i]));
		}
	}

	//
	// Reset
	//
	public void Reset()
	{
		// Reloads each award from saved state, writes it back and refreshes every icon; nothing in
		// this method clears progress itself.
		RestoreFromSaved();
		Save();
		UpdateAwards();
	}

	//
	// UI
	//
	public void RepositionAndShowAwardsPanelAwards()
	{
		// Lays out the grid first and then refreshes each icon, running the same loop as
		// UpdateAwards.
		Reposition();
		
		for(int i = 0; i < _awards.Count; i++)
		{
			Award award = (Award)(_awards[i]);
			award.UpdateIcon();
		}
	}

	void Reposition()
	{
		awardPanelGrid.Reposition();
	}

	void UpdateAwards()
	{
		for(int i = 0; i < _awards.Count; i++)
		{
			((Award)(_awards[i])).UpdateIcon();
		}
	}

	//
	// Private
	//
	void CreateAwards()
	{
		// Each award gets its own copy of the prefab; the Transform cast works because awardPrefab
		// is a Transform, and GetComponent fetches the Award script on that copy.
		socialMonster = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		honeyWAMG = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		officeRomeo = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();

		oneGamePlayed = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		tenGamesPlayed = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		twentyFiveGamesPlayed = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		fiftyGamesPlayed = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		hundredGamesPlayed = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();

		relaxed = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		atPeace = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		tantric = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		zen = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		nirvana = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();

		sharpShooter = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();

		littleMonster = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		trueMonster = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		hugeMonster = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		corpMonster = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		retiredMonster = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();

		workingLate = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		earlyBird = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();

		partTime = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		fullTime = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		overtime = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		corpSlave = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();

		comfortablyNumb = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();	
		improvementRequired = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		dripDripDrip = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		stickinItToTheMan = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		luckyMonster = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		TwoIsBetterThanOne = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		tapTapTap = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		shtmlf = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		birthOfAMonster = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		mondayGames = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		tuesdayGames = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		wednesdayGames = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		thursdayGames = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		fridayGames = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		saturdayGames = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		sundayGames = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		belowTheBelt = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		whackABoss = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		spendMoney2MakeMoney = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		cashCow = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		chaChing = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		onTheEdge = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		beast = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		cardio = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		tickTock = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		feelingBlue = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		triggerHappy = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		knowYourEnemy = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		noMoH2O = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
		
		obsessiveCompulsive = (Instantiate(awardPrefab) as Transform).gameObject.GetComponent<Award>();
	}

	void SetDefaults()
	{
		// A new list is made on each call and the result of each Init is what gets stored, so Init
		// has to return the award itself for the casts to Award elsewhere to succeed.
		_awards = new System.Collections.ArrayList();
		_awards.Add(socialMonster.Init("Social Monster", Key.Make("Award.SocialMonster"), 1, "Post your score to\nFacebook or Twitter"));
		_awards.Add(oneGamePlayed.Init("Corp. Intern", Key.Make("Award.1GamePlayed"), 1, "Play 1 game.\nUnlocks new ammo!"));
		_awards.Add(tenGamesPlayed.Init("Corp. Newcomer", Key.Make("Award.10GamePlayed"), 10, "Play 10 games.\nUnlocks new ammo!"));
		_awards.Add(twentyFiveGamesPlayed.Init("Corp. Manager", Key.Make("Award.25GamePlayed"), 25, "Play 25 games.\nUnlocks new ammo!"));
		_awards.Add(fiftyGamesPlayed.Init("Corp. Boss", Key.Make("Award.50GamePlayed"), 50, "Play 50 games.\nUnlocks new ammo!"));
		_awards.Add(hundredGamesPlayed.Init("Corp. Rockstar", Key.Make("Award.100GamePlayed"), 100, "Play 100 games.\nUnlocks new ammo!"));
		_awards.Add(relaxed.Init("Relaxed", Key.Make("Award.Relaxed"), 25000, "Earn 25,000\nAnger Management Points."));
		_awards.Add(atPeace.Init("At Peace", Key.Make("Award.AtPeace"), 100000, "Earn 100,000\nAnger Management Points."));
		_awards.Add(tantric.Init("Tantric", Key.Make("Award.Tantric"), 250000, "Earn 250,000\nAnger Management Points."));
		_awards.Add(zen.Init("Zen", Key.Make("Award.Zen"), 500000, "Earn 500,000\nAnger Management Points."));
		_awards.Add(nirvana.Init("Can't Touch This", Key.Make("Award.Nirvana"), 1000000, "Earn 1,000,000\nAnger Management Points."));
		_awards.Add(sharpShooter.Init("Sharp Shooter", Key.Make("Award.SharpShooter"), 120, "Play for 2 minutes\nwithout missing a shot."));
		_awards.Add(littleMonster.Init("Little Monster", Key.Make("Award.LittleMonster"), 1000, "Hit 1,000 monsters."));
		_awards.Add(trueMonster.Init("True Monster", Key.Make("Award.TrueMonster"), 5000, "Hit 5,000 monsters."));
		_awards.Add(hugeMonster.Init("Huge Monster", Key.Make("Award.HugeMonster"), 25000, "Hit 25,000 monsters."));
		_awards.Add(corpMonster.Init("Corp. Monster", Key.Make("Award.CorporateMonster"), 50000, "Hit 50,000 monsters."));
		_awards.Add(workingLate.Init("Working Late", Key.Make("Award.WorkingLate"), 3, "Play 3 games between\n11pm and 2am."));
		_awards.Add(earlyBird.Init("Early Bird", Key.Make("Award.EarlyBird"), 3, "Play 3 games between\n5am and 8am."));
		_awards.Add(partTime.Init("Part Time", Key.Make("Award.PartTime"), 14400, "Play for 4 hours."));
		_awards.Add(fullTime.Init("Full Time", Key.Make("Award.FullTime"), 28800, "Play for 8 hours."));
		_awards.Add(overtime.Init("Overtime", Key.Make("Award.Overtime"), 43200, "Play for 12 hours."));
		_awards.Add(corpSlave.Init("Corp. Slave", Key.Make("Award.CorpSlave"), 57600, "Play for 16 hours."));
		_awards.Add(comfortablyNumb.Init("Comfortably Numb", Key.Make("Award.ComfortablyNumb"), 3, "Consume 1 Chill Pill,\nTablet and Shot."));
		_awards.Add(improvementRequired.Init("Improvement Required", Key.Make("Award.ImprovementRequired"), 0, "Finish a game with\n0 Corp. Bucks."));
		_awards.Add(dripDripDrip.Init("Drip Drip Drip", Key.Make("Award.DripDripDrip"), 3500, "Accumulate +3500 AMPs\nOn Tankie"));
		_awards.Add(stickinItToTheMan.Init("Stickin' It To The Man", Key.Make("Award.StickinItToTheMan"), 1, "Hit the boss with sticky ammo."));
		_awards.Add(luckyMonster.Init("Lucky Monster", Key.Make("Award.LuckyMonster"), 3, "Get 3 consecutive Mega Hits."));
		_awards.Add(TwoIsBetterThanOne.Init("2 Is Better Than 1", Key.Make("Award.TwoIsBetterThanOne"), 222, "Get 222 Double Hits."));
		_awards.Add(tapTapTap.Init("Tap Tap Tap!", Key.Make("Award.TapTapTap"), 200, "Tap the Corp. Sign\n200 times in a game."));
		_awards.Add(birthOfAMonster.Init("Birth Of A Monster", Key.Make("Award.BirthOfAMonster"), 1, "Unlock your first ammo\nfrom the store."));
		_awards.Add(shtmlf.Init("Say Hello To This!", Key.Make("Award.SHTMLF"), 1, "Unlock My Lil Friend."));
		_awards.Add(mondayGames.Init("Case Of The Mondays", Key.Make("Award.MondayGames"), 3, "Play 3 games on a Monday."));
		_awards.Add(tuesdayGames.Init("It's Only Tuesday!?", Key.Make("Award.TuesdayGames"), 3, "Play 3 games on a Tuesday."));
		_awards.Add(wednesdayGames.Init("Hump Day! Woot!", Key.Make("Award.WednesdayGames"), 3, "Play 3 games on a\nWednesday."));
		_awards.Add(thursdayGames.Init("I Can Almost Taste It!", Key.Make("Award.ThursdayGames"), 3, "Play 3 games on a Thursday."));
		_awards.Add(fridayGames.Init("Party Hardy!", Key.Make("Award.FridayGames"), 3, "Play 3 games on a Friday."));
		_awards.Add(saturdayGames.Init("Working Weekends", Key.Make("Award.SaturdayGames"), 3, "Play 3 games on a Saturday."));
		// Sunday asks for 5 games where the other days ask for 3.
		_awards.Add(sundayGames.Init("Lazy Sunday...", Key.Make("Award.SundayGames"), 5, "Play 5 games on a Sunday."));
		_awards.Add(belowTheBelt.Init("Below The Belt", Key.Make("Award.BelowTheBelt"), 1, "Make Tankie cry... bully."));
		_awards.Add(honeyWAMG.Init("Anyone Seen My Glasses?", Key.Make("Award.HoneyWAMG"), 5, "Miss 5 shots in a row."));
		_awards.Add(officeRomeo.Init("Office Romeo", Key.Make("Award.OfficeRomeo"), 120, "Play for 2 minutes without\nhitting the Hottie."));
		_awards.Add(whackABoss.Init("Whack-A-Boss", Key.Make("Award.WhackABoss"), 10, "Hit the Boss 10 times."));
		_awards.Add(spendMoney2MakeMoney.Init("Spend $ To Make $$$", Key.Make("Award.SpendMoney2MakeMoney"), 25, "Fully upgrade\nall power ups."));
		_awards.Add(cashCow.Init("Cash Cow", Key.Make("Award.CashCow"), 5, "Get 5 Mega Bucks in a game."));
		_awards.Add(onTheEdge.Init(">.< On The Edge >.<", Key.Make("Award.OnTheEdge"), 30, "Stay above 90% rage\nfor 30 seconds."));
		_awards.Add(chaChing.Init("Cha-Chiiiiing!", Key.Make("Award.ChaChing"), 1000, "Get 1000 Corp. Bucks\nin a game."));
		_awards.Add(beast.Init("Beast", Key.Make("Award.Beast"), 120, "Play for 2 minutes upside-down."));
		_awards.Add(cardio.Init("Cardio", Key.Make("Award.Cardio"), 300, "Play a 5 minute game."));
		_awards.Add(tickTock.Init("Tick-Tock", Key.Make("Award.TickTock"), 20, "Knock the clock off 20 times."));
		_awards.Add(feelingBlue.Init("Feeling Blue", Key.Make("Award.FeelingBlue"), 1, "Shoot the mystery ammo."));
		_awards.Add(triggerHappy.Init("Trigger Happy", Key.Make("Award.TriggerHappy"), 10, "Hit 10 decoys in a game."));
		_awards.Add(knowYourEnemy.Init("Know Your Enemy", Key.Make("Award.KnowYourEnemy"), 1, "Read the Corp. Hit List"));
		_awards.Add(noMoH2O.Init("No Mo H2O", Key.Make("Award.NoMoH2O"), 4000, "Waste 1000 liters of water."));

		// Adding it before the next line makes it part of _awards.Count, so it is included in the
		// all-awards requirement.
		_awards.Add(retiredMonster.Init("Retired Monster", Key.Make("Award.Retirement"), 401000, "Get 401,000 Corp. Bucks."));
		// _awards.Count is read before this award is added, so the requirement is 54, the number
		// of other awards, and the award never has to count itself.
		_awards.Add(obsessiveCompulsive.Init("* Obsessive Compulsive *", Key.Make("Award.ObsessiveCompulsive"), _awards.Count, "Get all Awards!"));
	}

	void PopulateAwardPanelGrid()
	{
		// count is pre-incremented, so indices start at 1: the first award, Social Monster, gets 1
		// and the last, the all-awards award, gets 55.
		int count = 0;
		for(int i = 0; i < _awards.Count; i++)
		{
			((Award)(_awards[i])).ParentAndRename(awardPanelGrid.transform, ++count);
		}

		// Lays out the grid once every award has been parented to it.
		Reposition();
	}
	
	void Save()
	{
		// Each award writes its own state; ReportEverythingToRankingAndAchievements and Reset both
		// end up here.
		for(int i = 0; i < _awards.Count; i++)
		{
			((Award)(_awards[i])).Save();
		}
	}

	void RestoreFromSaved()
	{
		// Each award loads its own state; Init and Reset both call this.
		for(int i = 0; i < _awards.Count; i++)
		{
			((Award)(_awards[i])).RestoreFromSaved();
		}
	}
}
