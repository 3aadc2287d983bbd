// The rules under a round: rage (per-monster cap, countdown, decoys, relief, immunity), the score and
// bucks multipliers, and power-up levels taken from the store.
using System.Collections;
using UnityEngine;
using Xunit;

public class RageAndScoringTests : GameTest
{
	static RageManager Rage => RageManager.Instance;

	// A round just started (before any monster stands), its rage pushed to full by four decoy hits.
	void FullRage()
	{
		Play(1.2f);
		for (int i = 0; i < 4; i++) Rage.HitDecoy();
		Assert.Equal(1, Rage.Rage);
		Assert.Contains("Countdown: 3.0", Show());
	}

	/// <summary>
	/// Four decoy hits at 0.25 each bring rage from 0 to exactly 1, which starts the 3-second
	/// countdown that the assertions below check.
	/// </summary>
	[Fact]
	public void EachMonsterAddsRageOnlyUpToItsCap()
	{
		Build();
		Rage.Begin();
		// The second AddOffender for the same monster must not double its share. Rage after 4
		// seconds is 0.12, one monster's cap.
		Rage.AddOffender(Get<Transform>("Hottie"));
		Rage.AddOffender(Get<Transform>("Hottie"));
		EngineHost.Run(4);
		Assert.Equal(0.12f, Rage.Rage, 4);

		// A harder wave raises the cap by a tenth of the base cap.
		Rage.IncreaseRageRate();
		Rage.AddOffender(Get<Transform>("Nerd"));
		EngineHost.Run(4);
		Assert.Equal(0.264f, Rage.Rage, 4);

		// Hitting an offender takes back exactly the rage it caused; a miss takes back nothing.
		Rage.RemoveOffender(Get<Transform>("Hottie"), true);
		Rage.RemoveOffender(Get<Transform>("Nerd"), false);
		Assert.Equal(0.132f, Rage.Rage, 4);
	}

	[Fact]
	public void FullRageCountsDownThenEndsTheRound()
	{
		FullRage();
		// The countdown starts at 3.0. After 2.9 seconds the round is still live, and 0.3 seconds
		// more passes the end.
		Run("wait 2.9");
		Assert.False(GameManager.Instance.Game.gameOver);
		Run("wait 0.3");
		Assert.True(GameManager.Instance.Game.gameOver);
		Assert.Contains("[GameManager]: Game over", EngineHost.Log);
		// The score panel appears only some time after game over, and 3 more seconds are enough
		// for it to show.
		Run("wait 3");
		Assert.Contains("panel ScorePanel", Show());
	}

	[Fact]
	public void DecoyHitDuringTheCountdownEndsTheRoundAtOnce()
	{
		FullRage();
		// Rage is already 1 and the countdown is running, so one more decoy hit ends the round
		// without waiting.
		Rage.HitDecoy();
		Assert.True(GameManager.Instance.Game.gameOver);
	}

	[Fact]
	public void ChillAndBossHitsRelieveRageAndStopTheCountdown()
	{
		FullRage();
		// Rage drops from 1 to 0.7, below full, so the countdown label disappears.
		Rage.TookChill(0.3f);
		Assert.Equal(0.7f, Rage.Rage, 4);
		Assert.DoesNotContain("Countdown:", Show());

		// Two decoy hits take 0.7 past 1, and rage is held at 1, so the countdown starts again at
		// 3.0.
		Rage.HitDecoy();
		Rage.HitDecoy();
		Assert.Contains("Countdown: 3.0", Show());
		// A boss hit takes rage from 1 back to 0.7.
		Rage.HitBoss();
		Assert.Equal(0.7f, Rage.Rage, 4);
		// The wait is 4 seconds, longer than the 3-second countdown, so the round surviving shows
		// the countdown stopped and did not just pause.
		Run("wait 4");
		Assert.False(GameManager.Instance.Game.gameOver);
	}

	[Fact]
	public void ImmuneRageDoesNotRise()
	{
		Build();
		Rage.Begin();
		// While immune, neither a standing offender nor a decoy hit adds rage, even after 2
		// seconds of play.
		Rage.SetRageImmune(true);
		Rage.AddOffender(Get<Transform>("Hottie"));
		Rage.HitDecoy();
		EngineHost.Run(2);
		Assert.Equal(0, Rage.Rage);

		Rage.SetRageImmune(false);
		// The decoy hit comes right after immunity ends, so no time passes for the offender to add
		// rage. The whole 0.25 comes from that hit.
		Rage.HitDecoy();
		Assert.Equal(0.25f, Rage.Rage, 4);
	}

	[Fact]
	public void CritAndTripleMultipliersStackAndThePenaltyStopsAtZero()
	{
		Build();
		var score = ScoreManager.Instance;
		var bucks = BuckManager.Instance;
		var triplePoints = new ArrayList { PowerUpType.TriplePoints };
		var tripleBucks = new ArrayList { PowerUpType.TripleBucks };
		Transform hottie = Get<Transform>("Hottie"), plant = Get<Transform>("Plant");

		// A Hottie hit is 100, a crit makes it 500 (×5), and triple points make it 1500 (×15).
		Assert.Equal(100, score.AddScore(hottie, false, null, 0));
		Assert.Equal(500, score.AddScore(hottie, true, null, 0));
		Assert.Equal(1500, score.AddScore(hottie, true, triplePoints, 0));
		// A head hit with triple bucks still scores 100, because that power-up does not multiply
		// points.
		Assert.Equal(100, score.AddScore(Get<Transform>("HottieHead"), false, tripleBucks, 0));
		// The plant's 75 is consistent with a base of 5 × 5 × 3. The running total is 100 + 500 +
		// 1500 + 100 + 75 = 2275.
		Assert.Equal(75, score.AddScore(plant, true, triplePoints, 0));
		Assert.Equal(2275, score.Score);

		// A Hottie hit pays 10 bucks. Crit and triple bucks make it 150, while triple points leave
		// it at 10.
		Assert.Equal(150, bucks.AddBucks(hottie, true, tripleBucks, 0));
		Assert.Equal(10, bucks.AddBucks(hottie, false, triplePoints, 0));
		Assert.Equal(6, bucks.AddBucks(plant, true, tripleBucks, 0));
		// This overload adds a raw amount of 10 with triple bucks, adding 30. The total is 150 +
		// 10 + 6 + 30 = 196.
		bucks.AddBucks(10, false, tripleBucks);
		Assert.Equal(196, bucks.Bucks);

		score.Reset();
		// Starting from 30 points, a 100-point penalty is clamped to 0 rather than going to -70.
		score.AddBonusScore(30);
		score.RemoveScore(100);
		Assert.Equal(0, score.Score);
		Assert.Contains("Score: 0", Show());
	}

	[Fact]
	public void PowerUpLevelsComeFromStoreQuantities()
	{
		Build();
		// With no power-ups in the inventory, the draw returns None and a crit never triggers.
		Assert.Equal(PowerUpType.None, PowerUpManager.Instance.GetRandomPowerUp());
		Assert.False(PowerUpManager.Instance.CriticalHit(Get<Transform>("Hottie")));

		PlayerPrefs.SetInt(Key.Make("Inv.TriplePoints"), 2);
		PlayerPrefs.SetInt(Key.Make("Inv.SlowMotion"), 5);
		BuildWith(("Inv.OfficeVault", 1));
		var p = PowerUpManager.Instance;
		// Triple points at level 2 lasts 15, while triple bucks with no inventory has duration 0.
		Assert.Equal(15, p.triplePoints.Duration());
		Assert.Equal(0, p.tripleBucks.Duration());
		// Slow motion at level 5 gives 90, and the vault at level 1 holds 50.
		Assert.Equal(90, p.SlowMotionAmount());
		Assert.Equal(50, p.officeVault.Value());
		var picked = new System.Collections.Generic.HashSet<PowerUpType>();
		// Fifty draws must hit both owned power-ups and nothing else. Triple bucks has level 0 and
		// never comes up.
		for (int i = 0; i < 50; i++) picked.Add(p.GetRandomPowerUp());
		Assert.True(picked.SetEquals(new[] { PowerUpType.TriplePoints, PowerUpType.SlowMotion }));
	}
}
