// Jobs 1-8: the main menu, a round's start, the tutorial, aiming and firing, hits, misses, decoys and
// power-ups, each driven by the host's commands from the start.
using System.Linq;
using UnityEngine;
using Xunit;

public class RoundTests : GameTest
{
	[Fact]
	public void StartShowsTheMainMenu()
	{
		Build();
		string screen = Show();
		Assert.Contains("panel MainMenu", screen);
		// Each button shows as "[label] -> command", and that command is what the host accepts in
		// a click.
		Assert.Contains("[Play] -> click MainMenu PressPlayButton", screen);
		Assert.Contains("[Store] -> click MainMenu PressStoreButton", screen);
		Assert.Contains("[Settings] -> click UI ShowSettingsPanel", screen);
		// The pause button and rage panel belong to a round, so neither is on the menu.
		Assert.DoesNotContain("[Pause]", screen);
		Assert.DoesNotContain("RagePanel", screen);
	}

	[Fact]
	public void PlayStartsWavesRageAndTheBoss()
	{
		Play(3);
		string screen = Show();
		Assert.DoesNotContain("panel MainMenu", screen);
		Assert.Contains("ScreenMessageText: Wave 1", screen);
		Assert.Contains("RageFace: 0%", screen);
		Assert.Contains("[Pause] -> click UI PressPauseButton", screen);
		Assert.Contains("projectile Apple in the slingshot", screen);
		// The camera and slingshot are compared within 0.01 of their round-start positions, not
		// for exact equality.
		Assert.True(Vector3.Distance(new Vector3(0, 1, -2.5f), Commands.Find("Camera").transform.position) < 0.01f);
		Assert.True(Vector3.Distance(new Vector3(0, -0.6f, -0.6f), Commands.Find("Slingshot").transform.position) < 0.01f);

		// Fourteen more seconds bring the boss on. By then rage has risen and the score label
		// reads above 100.
		Run("wait 14");
		screen = Show();
		Assert.Contains("Boss on a coffee run", screen);
		Assert.True(RageManager.Instance.Rage > 0);
		Assert.True(int.Parse(Get<UILabel>("Score").text) > 100);
	}

	[Fact]
	public void TutorialTeachesTheShotThenStartsTheRound()
	{
		Build();
		Run("click MainMenu PressPlayButton; wait 5");
		string screen = Show();
		Assert.Contains("TutorialText: Pull back the slingshot", screen);
		Assert.Contains("office: Hottie Standing", screen);

		// These drag coordinates aim at Hottie's head, the same spot the aiming test uses.
		Shot(0.63f, 0.02f);
		Run("hit HottieHead; wait 5");
		screen = Show();
		// One plain Hottie head hit pays 100 points and 10 bucks, the base values from the scoring
		// test.
		Assert.Contains("Score: 100", screen);
		Assert.Contains("Bucks: 10", screen);
		Assert.Contains("TutorialText: This is your Rage Meter", screen);
		Assert.Contains("Arrow: Your Rage Meter ->", screen);

		// The tutorial ends and the round starts within 30 seconds. The score is then under 100,
		// so the tutorial's 100 points do not carry over as they were.
		Run("wait 30");
		Assert.Contains("Tutorial_Completed", string.Join("\n", P31.FlurryAndroid.Events));
		Assert.Contains("[GameManager]: Starting the round", EngineHost.Log);
		Assert.DoesNotContain("TutorialText", Show());
		Assert.True(ScoreManager.Instance.Score < 100);
		// A saved 0 means the next Play goes straight to a round instead of the tutorial.
		Assert.Equal(0, Saved("Pref.TutorialPlayOnNextGame"));
	}

	[Fact]
	public void DragAimsReleaseFiresAndAmmoIsDealtShuffled()
	{
		// Owning a mug and a stapler makes three ammo types unlocked, counting the apple.
		PlayerPrefs.SetInt(Key.Make("Inv.Mug"), 1);
		PlayerPrefs.SetInt(Key.Make("Inv.Stapler"), 1);
		Play(3);
		Run("press PullPlane 0 0 0; drag PullPlane 0.63 0.02 -0.7; drag PullPlane 0.63 0.02 -0.7");
		Assert.Contains("aiming at HottieHead", Show());
		Assert.True(Get<LineRenderer>("Trajectory").enabled);

		// The reply reads "fired <name>". The trajectory line hides and the slingshot is empty
		// until the reload about 0.6 seconds later.
		string first = Run("release PullPlane");
		Assert.StartsWith("fired ", first);
		Assert.False(Get<LineRenderer>("Trajectory").enabled);
		Assert.DoesNotContain("in the slingshot", Show());
		Run("wait 0.6");
		Assert.Contains("in the slingshot", Show());

		string second = Shot();
		Run("wait 0.6");
		string third = Shot();
		// Substring(6) strips "fired ". Sorted, the three shots must be exactly Apple, Mug and
		// Stapler, each dealt once in any order.
		var dealt = new[] { first, second, third }.Select(f => f.Substring(6)).OrderBy(n => n);
		Assert.Equal(new[] { "Apple", "Mug", "Stapler" }, dealt);
	}

	[Fact]
	public void TheAimMarkerShowsOnlyWhileThePathMeetsSomething()
	{
		Play(3);
		Run("press PullPlane 0 0 0; drag PullPlane 0.63 0.02 -0.7; drag PullPlane 0.63 0.02 -0.7");
		Assert.True(Get<Renderer>("TargetMark").enabled);
		// Pulling straight down sends the path into nothing, so the aim label and the target
		// marker both go away.
		Run("drag PullPlane 0 -0.5 -0.7");
		Assert.DoesNotContain("aiming at", Show());
		Assert.False(Get<Renderer>("TargetMark").enabled);
	}

	[Fact]
	public void HittingThreeMonstersPaysTheBonusOnceForEachAfterTheFirst()
	{
		Play(9);
		// These three monsters must be standing at 9 seconds for the three-hit shot to land.
		Assert.Contains("Hottie Standing, Nerd Standing, Backstabber Standing", Show());
		Shot();
		// One shot hits three heads. The first pays the plain 100, and each later hit pays 200, as
		// the labels show.
		Run("hit HottieHead; hit NerdHead; hit BackstabberHead; wait 0.3");
		Assert.True(Commands.Find("Coin").active && Get<ParticleSystem>("Coin").particleCount > 0);
		Run("wait 0.7");
		string screen = Show();
		Assert.Contains("HottieRewardLabel: +100", screen);
		Assert.Contains("NerdRewardLabel: +200", screen);
		Assert.Contains("BackstabberRewardLabel: +200", screen);
		Assert.Contains("ScreenMessageText: Double Hit!", screen);
		Assert.Contains("Bucks: 50", screen);
		Assert.DoesNotContain("Hottie Standing", screen);
		Assert.True(ScoreManager.Instance.Score >= 590);
		Assert.Equal(1, StatsManager.Instance.gameStats.hottieHits);
		Assert.Equal(1, StatsManager.Instance.gameStats.nerdHits);
		// Single throws unless exactly one object has this award. Its value counts all three
		// monsters hit.
		Assert.Equal(3, EngineHost.Objects.Select(g => g.GetComponent<Award>()).Single(a => a != null && a.id == Key.Make("Award.LittleMonster")).currentValue);
	}

	[Fact]
	public void AMonsterLeftStandingLaughsAndRaisesRage()
	{
		Play(4);
		Assert.Contains("office: Lifer Standing", Show());
		Assert.DoesNotContain("sfxEvilLaugh", AudioSource.Played);
		// Lifer was left standing for 6 seconds. It sits back down, plays the evil laugh and
		// pushes rage above 0.1.
		Run("wait 6");
		Assert.Contains("Lifer SittingDown", Show());
		Assert.Contains("sfxEvilLaugh", AudioSource.Played);
		Assert.True(RageManager.Instance.Rage > 0.1f);

		Shot();
		// Hitting only the floor counts as one missed shot.
		Run("hit Floor; wait 1");
		Assert.Equal(1, StatsManager.Instance.gameStats.missedShots);
	}

	[Fact]
	public void HittingADecoyCostsPointsAndStopsPowerUps()
	{
		PlayerPrefs.SetInt(Key.Make("Inv.TripleBucks"), 1);
		Play(24.5f);
		Shot();
		// Lifer carried triple bucks here, so this hit switches it on.
		Run("hit LiferHead; wait 0.6");
		Assert.Contains("TripleBucksText: x3", Show());
		Assert.Contains("Assistant decoy RaisingDecoy", Show());
		int score = ScoreManager.Instance.Score;
		float rage = RageManager.Instance.Rage;

		Shot();
		Run("hit AssistantDecoy");
		// The decoy costs about 100 points. The range allows a result from 98 to 100 below the
		// earlier score.
		Assert.InRange(ScoreManager.Instance.Score, score - 100, score - 98);
		// The decoy adds 0.25 rage, clamped at 1, with three decimals of tolerance.
		Assert.Equal(Mathf.Min(1, rage + 0.25f), RageManager.Instance.Rage, 3);
		Run("wait 0.5");
		string screen = Show();
		Assert.Contains("PointsLostLabel: -100", screen);
		Assert.Contains("Assistant decoy HitDecoy", screen);
		// The decoy hit also ends the active triple bucks.
		Assert.DoesNotContain("TripleBucksText", screen);
		Assert.Equal(1, StatsManager.Instance.gameStats.decoyHits);
	}

	[Fact]
	public void TheDecoyBagDealsItsMarblesInEveryOrder()
	{
		var bag = new ShuffleBag(2, 50);
		// Each pass draws twice and keeps the first draw. Over 20 passes the first draw must be
		// false sometimes and true sometimes.
		var firstOfEachPass = Enumerable.Range(0, 20).Select(_ => { bool first = bag.Next(); bag.Next(); return first; });
		Assert.Equal(new[] { false, true }, firstOfEachPass.Distinct().OrderBy(b => b));
	}

	[Fact]
	public void TheHostPressesOnlyShownButtonsAndHitsOnlyLiveColliders()
	{
		Build();
		// The host rejects a command that no on-screen button sends. A store call from the menu
		// gives no bucks, and pause is not shown, so it does not pause.
		Assert.Equal("error: no button on screen sends Store AddBucks 100000", Run("click Store AddBucks 100000"));
		Assert.StartsWith("error", Run("click UI PressPauseButton"));
		Assert.Equal(0, Saved("Inv.AvailableBucks"));
		Assert.False(GameManager.Instance.IsPaused);

		TutorialOff();
		Run("click MainMenu PressPlayButton; wait 25");
		MonsterBehaviour decoy = null;
		// Polls in 0.1-second steps, up to 10 seconds, for a monster whose decoy is being lowered.
		for (int i = 0; i < 100 && decoy == null; i++) {
			Run("wait 0.1");
			decoy = System.Array.Find(WaveManager.Instance.monsters, m => m.state == MonsterState.LoweringDecoy);
		}
		int score = ScoreManager.Instance.Score;
		Shot();
		// A lowering decoy has its collider off, so the host refuses the hit. Score and the
		// decoy-hit count stay as they were.
		Assert.Equal("error: " + decoy.name + "Decoy's collider is off", Run("hit " + decoy.name + "Decoy"));
		Assert.True(ScoreManager.Instance.Score >= score);
		Assert.Equal(0, StatsManager.Instance.gameStats.decoyHits);
	}

	[Fact]
	public void PowerUpsTriplePointsAndBucksSlowTimeAndFillTheVault()
	{
		BuildWith(("Inv.AvailableBucks", 3000));
		TutorialOff();
		// 3000 bucks buys the first level of all four upgrades, each of which makes that power-up
		// appear on monsters.
		Run("click MainMenu PressStoreButton; wait 1; click Store UpgradeTriplePoints; click Store UpgradeTripleBucks; click Store UpgradeSlowMotion; click Store UpgradeOfficeVault");
		Run("click UI PressStoreBackButton; wait 1; click MainMenu PressPlayButton; wait 25");
		Assert.Contains("Bucks: 100", Show());
		Assert.Contains("Lifer TriplePoints Standing", Show());
		Shot();
		Run("hit LiferHead; wait 1");
		Assert.Contains("ScreenMessageText: Triple AMPs!", Show());
		Shot();
		Run("hit BackstabberHead; wait 1");
		string screen = Show();
		// Triple points turn Backstabber's 100 into 300. Bucks rise by 10, so they are not
		// tripled.
		Assert.Contains("BackstabberRewardLabel: +300", screen);
		Assert.Contains("TripleAMPsText: x3", screen);
		Assert.Contains("Bucks: 110", screen);
		foreach (string monster in new[] { "Hottie", "Nerd" }) { Run("wait 1"); Shot(); Run("hit " + monster + "Head"); }
		Run("wait 10"); Shot(); Run("hit NerdHead; wait 1");
		Assert.Contains("Hottie TripleBucks Standing", Show());
		Shot();
		Run("hit HottieHead; wait 1");
		Assert.Contains("ScreenMessageText: Triple Bucks!", Show());
		Shot();
		Run("hit LackeyHead; wait 1");
		screen = Show();
		// Triple bucks is now active while the "Triple AMPs" text is gone. Bucks climb from 110 to
		// 220 over these hits.
		Assert.Contains("TripleBucksText: x3", screen);
		Assert.Contains("Bucks: 220", screen);

		// A restart owning slow motion only: the same monster carries it.
		PlayerPrefs.SetInt(Key.Make("Inv.TriplePoints"), 0);
		PlayerPrefs.SetInt(Key.Make("Inv.TripleBucks"), 0);
		// The fixed seed and only slow motion owned put that power-up on the same Lifer, and
		// hitting it slows time to 0.7x.
		UnityEngine.Random.InitState(1);
		Build();
		Run("wait 1; click MainMenu PressPlayButton; wait 25");
		Assert.Contains("Lifer SlowMotion Standing", Show());
		Shot();
		Run("hit LiferHead; wait 1");
		Assert.Contains("ScreenMessageText: Slow Motion!", Show());
		Assert.Contains("time runs at 0.7x", Show());
	}
}
