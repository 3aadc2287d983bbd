// Jobs 9 to 16: the boss, Tankie, the props, the end of a round, chill items, the pause panel, the
// score panel and the item store, each driven from its start with the host's commands.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts a round or the store, then drives the office with shots, named hits and waits.
/// It checks the screen text, the managers' live values and the saved counts.
/// </summary>
public class OfficeAndStoreTests : GameTest
{
	[Fact]
	public void BossHitSlowsTimeFollowsTheShotAndPays()
	{
		// By 20 s of play the boss is out. The camera follows a shot aimed low at y = -0.12.
		Play(20);
		Assert.Contains("Boss on a coffee run", Show());
		Shot(0, -0.12f);
		Assert.True(CameraManager.Instance.following);
		// The hit slows time to 0.1x and shows the 500 reward. Within 3 s the boss has left and
		// time runs at 1 again.
		Run("wait 0.3; hit BossHead; wait 0.1");
		string hit = Show();
		Assert.Contains("time runs at 0.1x", hit);
		Assert.Contains("BossRewardLabel: +500", hit);
		Run("wait 3");
		Assert.DoesNotContain("coffee run", Show());
		Assert.Equal(1f, Time.timeScale);
		Assert.True(ScoreManager.Instance.Score >= 500);
		Assert.Equal(50, BuckManager.Instance.Bucks);
	}

	[Fact]
	public void AMonsterAndTheBossInOneShotMakeADoubleHit()
	{
		Build();
		TutorialOff();
		Run("click MainMenu PressPlayButton");
		MonsterBehaviour monster = null;
		// Polls every 0.5 s, at most 120 times (60 s), until the boss is out together with an
		// active monster that is neither a decoy nor a power-up. If none turns up, monster stays
		// null and building the hit command throws, failing the test.
		for (int i = 0; i < 120 && monster == null; i++) {
			Run("wait 0.5");
			if (GameManager.Instance.boss.isActive) monster = System.Array.Find(WaveManager.Instance.monsters, m => m.isActive && !m.isDecoy && !m.isPowerUp);
		}
		Shot(0, -0.12f);
		// Hitting both heads with the same shot counts as a double hit.
		Run("hit " + monster.name + "Head; hit BossHead; wait 0.1");
		Assert.Contains("Double Hit!", Show());
	}

	[Fact]
	public void ASlowMotionPowerUpKeepsItsSpeedThroughAPauseAfterTheBossSlowMotion()
	{
		// Two slow-motion items are saved before Play so that the round has them.
		PlayerPrefs.SetInt(Key.Make("Inv.SlowMotion"), 2);
		Play(2);
		var slow = SlowMotionManager.Instance;
		// The power-up slow motion starts first, and its fixed step is read before the boss slow
		// motion is laid on top.
		slow.StartSlowMotion(SlowMotionType.PowerUp);
		float powerUpStep = Time.fixedDeltaTime;
		slow.StartSlowMotion(SlowMotionType.Boss);
		Run("wait 0.5");
		// Ending the boss slow motion must return to the power-up's speed, between 0.2 and 0.9,
		// and to its fixed step, to 5 places.
		slow.StopSlowMotion(SlowMotionType.Boss);
		Run("wait 0.1");
		float powerUpSpeed = Time.timeScale;
		Assert.InRange(powerUpSpeed, 0.2f, 0.9f);
		Assert.Equal(powerUpStep, Time.fixedDeltaTime, 5);
		// Pausing and resuming must restore that same speed, not normal time.
		Run("click UI PressPauseButton; wait 1; click UI PressResumeButton; wait 1");
		Assert.Equal(powerUpSpeed, Time.timeScale, 3);
	}

	[Fact]
	public void TankieReactsLeaksAndCries()
	{
		Play(3);
		// Shots at x = 0.8 aim at Tankie. A body hit starts a hit clip and pays 10.
		Shot(0.8f, 0);
		Run("hit TankieBody; wait 0.1");
		string body = Show();
		Assert.Contains("office: Tankie Hit-", body);
		Assert.Contains("TankieRewardLabel: +10", body);
		Run("wait 1");
		Shot(0.8f, 0);
		// Hitting the tank and then a spout makes Tankie cry and completes the Below The Belt
		// award. Particles sit under the tank and both spouts.
		Run("hit TankieTank; wait 1");
		Shot(0.8f, 0);
		Run("hit TankieSpout; wait 1");
		string s = Show();
		Assert.Contains("Tankie cry", s);
		Assert.Contains("BannerTitle: Below The Belt", s);
		var tankie = GameManager.Instance.tankie;
		Assert.NotNull(tankie.tank.GetComponentInChildren<ParticleSystem>());
		Assert.NotNull(tankie.spout1.GetComponentInChildren<ParticleSystem>());
		Assert.NotNull(tankie.spout2.GetComponentInChildren<ParticleSystem>());
		Assert.Equal(2, StatsManager.Instance.gameStats.tankieHits);
	}

	[Fact]
	public void PropsPayFallAndComeBack()
	{
		Play(3);
		Shot(-0.5f, -0.2f);
		Run("hit Plant; hit Plant Floor");
		// The score after the plant lands is kept so that later rewards can be compared with it.
		int afterPlant = ScoreManager.Instance.Score;
		Run("wait 1");
		Shot(-0.3f, -0.2f);
		Run("hit Plaque; wait 1");
		var oldPlaque = PropManager.Instance.plaque;
		// The plaque hit knocks the plaque out of place.
		Assert.False(oldPlaque.GetComponent<Plaque>().inPlace);
		Shot(0.3f, -0.2f);
		Run("hit Clock; wait 0.1");
		Assert.Contains("ClockRewardLabel: +25", Show());
		Assert.True(ScoreManager.Instance.Score > afterPlant);
		// A press on the sign at those coordinates counts one tap.
		Run("press Sign 0 4.5 22");
		Assert.Equal(1, StatsManager.Instance.gameStats.signTaps);
		// Hidden 3 s after landing, the plant lets a shot through; it is back 13 s after landing.
		Run("wait 1.5");
		// The plant landed about 3.6 s before this shot (1 + 1 + 0.1 + 1.5), so its collider is
		// off and the hit command returns an error.
		Shot(-0.5f, -0.2f);
		Assert.Equal("error: Plant's collider is off", Run("hit Plant"));
		Run("wait 14.5");
		// 14.5 s later, 18.1 s after landing, the old plaque has been destroyed and a new plaque
		// and the clock are in place. The plant pays at least 25 again.
		Assert.False(oldPlaque);
		Assert.True(PropManager.Instance.plaque.GetComponent<Plaque>().inPlace);
		Assert.True(PropManager.Instance.clock.GetComponent<Clock>().inPlace);
		int score = ScoreManager.Instance.Score;
		Shot(-0.5f, -0.2f);
		Run("hit Plant; wait 0.1");
		Assert.True(ScoreManager.Instance.Score >= score + 25);
	}

	[Fact]
	public void FullRageCountsDownToTheScorePanel()
	{
		// At 27 s the full-rage countdown is running without the score panel. Ten seconds later
		// the round has ended, showing the breakdown title, the score and a time under a minute,
		// with no pause button.
		Play(27);
		string counting = Show();
		Assert.Contains("Countdown: ", counting);
		Assert.DoesNotContain("ScorePanel", counting);
		Run("wait 10");
		string s = Show();
		Assert.Contains("Title: Nervous Breakdown!", s);
		Assert.Contains("AMPs: " + ScoreManager.Instance.Score, s);
		Assert.Contains("Time: 0m ", s);
		Assert.DoesNotContain("[Pause]", s);
		Assert.Contains("[GameManager]: Game over", EngineHost.Log);
	}

	[Fact]
	public void ChillTabletLowersRageAndIsUsedUp()
	{
		BuildWith(("Inv.AvailableBucks", 3000));
		TutorialOff();
		Run("click MainMenu PressStoreButton; wait 1; click Store BuyChillTablet");
		Assert.Equal(1, Saved("Inv.ChillTablet"));
		// The bought tablet is saved. By 12 s into the round the chill bar is full.
		Run("click UI PressStoreBackButton; wait 1; click MainMenu PressPlayButton; wait 12");
		Assert.Contains("ChillBar: 100%", Show());
		float rage = RageManager.Instance.Rage;
		// Using the tablet lowers rage by more than 0.15, drops the bar below full and uses the
		// tablet up.
		Run("click GameManager ActivateNextChill; wait 1");
		Assert.True(RageManager.Instance.Rage < rage - 0.15f);
		Assert.DoesNotContain("ChillBar: 100%", Show());
		Assert.Equal(0, Saved("Inv.ChillTablet"));
	}

	[Fact]
	public void PauseResumeStartOverAndBackToWork()
	{
		Play(5);
		Run("click UI PressPauseButton; wait 1");
		// While the game is paused, Time.time does not move across a 1 s wait. It moves again
		// after resume.
		float frozen = Time.time;
		Assert.Contains("panel PausePanel", Show());
		Run("wait 1");
		Assert.Equal(frozen, Time.time);
		Run("click UI PressResumeButton; wait 2");
		Assert.DoesNotContain("PausePanel", Show());
		Assert.True(Time.time > frozen);
		// Start over restarts at wave 1. Back to work ends the wave and shows the main menu
		// without a pause button.
		Run("click UI PressPauseButton; wait 1; click UI PressStartOver; wait 3");
		Assert.Contains("ScreenMessageText: Wave 1", Show());
		Assert.True(WaveManager.Instance.InProgress);
		Run("click UI PressPauseButton; wait 1; click UI PressBackToWork; wait 3");
		string s = Show();
		Assert.Contains("[Play] -> click MainMenu PressPlayButton", s);
		Assert.DoesNotContain("[Pause]", s);
		Assert.False(WaveManager.Instance.InProgress);
	}

	[Fact]
	public void ScorePanelLeadsToAwardsStoreAndAnotherRound()
	{
		Play(60);
		Assert.Contains("AwardName: Corp. Intern", Show());
		// The score panel shows the first award earned, and NextAward moves to the second.
		Run("click GameManager NextAward");
		Assert.Contains("AwardName: Improvement Required", Show());
		// The store opened from the score panel hides that panel, and the store's back button
		// returns to it. Play again starts wave 1.
		Run("click UI PressBackButtonOnUnlockedPanel; click UI PressStoreButtonInScorePanel; wait 1");
		string store = Show();
		Assert.Contains("panel ItemStorePanel", store);
		Assert.DoesNotContain("panel ScorePanel", store);
		Run("click UI PressStoreBackButton; wait 1");
		Assert.Contains("panel ScorePanel", Show());
		Run("click UI PressPlayAgainButton; wait 3");
		string again = Show();
		Assert.DoesNotContain("ScorePanel", again);
		Assert.Contains("ScreenMessageText: Wave 1", again);
	}

	[Fact]
	public void ItemStoreSellsUpgradesAmmoAndAsksForMoreBucks()
	{
		BuildWith(("Inv.AvailableBucks", 3000));
		TutorialOff();
		Run("click MainMenu PressStoreButton; wait 1");
		Assert.Contains("Bucks: 3000", Show());
		// The four clicks spend 750 of the 3000. The tablet stays unbought, with 0 saved at the
		// end, and the more-bucks panel asks for more.
		Run("click Store UpgradeTriplePoints; click Store UpgradeSlowMotion; click Store UpgradeTripleBucks; click Store BuyChillTablet; wait 1");
		string s = Show();
		Assert.Contains("Bucks: 2250", s);
		Assert.Contains("Description: Get 3x AMPs for 15 sec", s);
		Assert.Contains("Description: Slows time by 45% for 10 sec", s);
		Assert.Contains("panel MoreBucksPanel", s);
		// Closing that panel and buying the cupcake costs 500 more (2250 to 1750) and marks the
		// cupcake owned.
		Run("click UI PressNoButtonOnMoreBucksPanel; click Store BuyCupcake; wait 1");
		s = Show();
		Assert.DoesNotContain("MoreBucksPanel", s);
		Assert.Contains("Bucks: 1750", s);
		Assert.Contains("Owned: (owned)", s);
		Assert.Equal(1, Saved("Inv.Cupcake"));
		Assert.Equal(1, Saved("Inv.TriplePoints"));
		Assert.Equal(0, Saved("Inv.ChillTablet"));
		Run("click UI PressStoreBackButton; wait 1");
		Assert.Contains("[Play] -> click MainMenu PressPlayButton", Show());
	}
}
