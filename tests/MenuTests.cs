// One test per menu job (PLAN.md jobs 17-31): each runs the job from the main menu with the host's commands
// and checks what the player sees or keeps.
using System.Linq;
using P31;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test drives one menu job with clicks and waits, as a player would. It then reads the screen
/// text from Show, the saved ints and the recorders for analytics, posts, purchases and sounds.
/// </summary>
public class MenuTests : GameTest
{
	/// <summary>
	/// A round with no shots ends after 28 s of play (see SavedDataLastsAcrossRestarts), so a 60 s
	/// wait leaves the game on the score panel.
	/// </summary>
	const string PlayRound = "click MainMenu PressPlayButton; wait 60";

	[Fact]
	public void BucksStoreAnswersUnpaid()
	{
		Build();
		// With no payment from the store stub, the purchase ends in the alert, while the bucks
		// store stays open behind it showing 0.
		Run("click MainMenu PressStoreButton; wait 1; click UI PressMoreBucksButton; wait 1; click Store BuyBucksPack1; wait 1");
		string screen = Show();
		Assert.Contains("panel AlertPanel", screen);
		Assert.Contains("AlertMessage: There Was A Boo Boo / Purchasing Your Bucks. / Try Again In A Bit!", screen);
		Assert.Contains("panel BucksStorePanel\n  Title: Bucks Store\n  BucksHeading: Corp. Bucks\n  Bucks: 0", screen);
		// Exactly one purchase was requested, and its id ends with the first pack's suffix.
		Assert.EndsWith(".buckspack1", Assert.Single(IABAndroid.Purchases));
		Assert.Contains("IAP_Failed", FlurryAndroid.Events);
		// Back on the alert closes only the alert. Back on the bucks store then returns to the
		// item store.
		Run("click UI PressBackButtonOnAlertPanel; click UI PressBucksStoreBackButton; wait 1");
		screen = Show();
		Assert.Contains("panel ItemStorePanel", screen);
		Assert.DoesNotContain("panel BucksStorePanel", screen);
		Assert.DoesNotContain("panel AlertPanel", screen);
		Assert.Equal(0, Saved("Inv.AvailableBucks"));
	}

	[Fact]
	public void RoundEndShowsBannersUnlockedAmmoAndAwardsPanel()
	{
		// By 31 s the round has ended and the first award banner is up. The next banner follows
		// 2.5 s later.
		Play(31);
		Assert.Contains("BannerTitle: Corp. Intern", Show());
		Run("wait 2.5");
		Assert.Contains("BannerTitle: Improvement Required", Show());
		// After 27 more seconds the banners are done and the unlocked-ammo panel for the first
		// award is showing.
		Run("wait 27");
		string screen = Show();
		Assert.DoesNotContain("BannerTitle", screen);
		Assert.Contains("panel UnlockedPanel\n  Title: New Ammo Unlocked!\n  PhotoName: Hot Chick Photo", screen);
		Run("click UI PressBackButtonOnUnlockedPanel; click UI PressCloseScorePanel; wait 1; click MainMenu PressAwardsButton; wait 1");
		screen = Show();
		Assert.Contains("panel AwardsPanel", screen);
		// After one game, the award for one game is complete and the award for ten games shows
		// 10%.
		Assert.Contains("AwardTitle: Corp. Intern\n  AwardDescription: Play 1 game. / Unlocks new ammo!\n  AwardProgress: 100%\n  Done: (done)", screen);
		Assert.Contains("AwardTitle: Corp. Newcomer\n  AwardDescription: Play 10 games. / Unlocks new ammo!\n  AwardProgress: 10%\n", screen);
		Assert.DoesNotContain("panel UnlockedPanel", screen);
	}

	[Fact]
	public void ProfileListGoesFromHottieToTankie()
	{
		Build();
		Run("click MainMenu PressLoreButton; wait 1");
		string screen = Show();
		// The list opens on Hottie with only Next offered.
		Assert.Contains("panel LorePanel\n  MonsterName: Hottie", screen);
		Assert.Contains("[Next]", screen);
		Assert.DoesNotContain("[Previous]", screen);
		// Seven steps reach Tankie, the last profile. There Next is hidden and the banner for
		// seeing every profile appears.
		Run(string.Concat(Enumerable.Repeat("click ListOfDoom ShowNextMonster;", 7)) + "wait 1");
		screen = Show();
		Assert.Contains("MonsterName: Tankie\n  MonsterDescription: I know you're an innocent bystander", screen);
		Assert.DoesNotContain("[Next]", screen);
		Assert.Contains("[Previous]", screen);
		Assert.Contains("BannerTitle: Know Your Enemy", screen);
		Run("click UI PressCloseLorePanel; wait 1");
		screen = Show();
		Assert.DoesNotContain("panel LorePanel", screen);
		Assert.Contains("[Play] -> click MainMenu PressPlayButton", screen);
	}

	[Fact]
	public void StatsPanelShowsSavedTotals()
	{
		// The totals are saved before Build so that the stats panel reads them the first time it
		// is shown.
		PlayerPrefs.SetInt(Key.Make("Stats.AngerManagementPoints"), 345);
		PlayerPrefs.SetInt(Key.Make("Stats.bestScore"), 200);
		PlayerPrefs.SetInt(Key.Make("Stats.totalTimePlayed"), 3725);
		PlayerPrefs.SetInt(Key.Make("Stats.bestTime"), 3725);
		PlayerPrefs.SetInt(Key.Make("Stats.totalGamesPlayed"), 7);
		PlayerPrefs.SetInt(Key.Make("Stats.nerdHits"), 40);
		BuildWith(("Stats.bossHits", 2));
		Run("click MainMenu PressTPSButton; wait 1");
		// 3725 s shows as 1h 2m 5s for time played but as 2m 5s for the best time. Monster hits of
		// 42 are the saved 40 and 2 added together, and unsaved bucks read 0.
		Assert.Contains("panel StatsPanel\n  Title: Total Stats\n  LifetimeAMPs: 345\n  BestAMPs: Best: 200\n  LifetimeBucks: 0\n  BestBucks: Best: 0\n"
			+ "  TimePlayed: 1h 2m 5s\n  BestTime: Best: 2m 5s\n  GamesPlayed: 7\n  MonsterHits: 42", Show());
		Run("click UI PressCloseStatsPanel; wait 1");
		Assert.DoesNotContain("panel StatsPanel", Show());
	}

	[Fact]
	public void InfoPanelOpensAndCloses()
	{
		Build();
		Run("click MainMenu PressInfoButton; wait 1");
		string screen = Show();
		// While the info panel is open, the main menu's Play button is hidden. Back closes the
		// panel and brings Play back.
		Assert.Contains("panel InfoPanel\n  Title: Info & Credits\n", screen);
		Assert.Contains("[Back] -> click UI PressCloseCreditsPanel", screen);
		Assert.DoesNotContain("[Play]", screen);
		Run("click UI PressCloseCreditsPanel; wait 1");
		screen = Show();
		Assert.DoesNotContain("panel InfoPanel", screen);
		Assert.Contains("[Play] -> click MainMenu PressPlayButton", screen);
	}

	[Fact]
	public void SettingsToggleTutorialAndResetAllData()
	{
		PlayerPrefs.SetInt(Key.Make("Inv.AvailableBucks"), 3000);
		BuildWith(("Stats.totalGamesPlayed", 4));
		Run("click UI ShowSettingsPanel; wait 1");
		// The tutorial starts checked. One toggle hides the check and saves 0.
		Assert.Contains("TutorialOn: (checked)", Show());
		Run("click Settings ToggleTutorial");
		Assert.DoesNotContain("TutorialOn", Show());
		Assert.Equal(0, Saved("Pref.TutorialPlayOnNextGame"));
		Run("click UI PressResetButton; wait 1");
		Assert.Contains("panel WarningPanel", Show());
		// The reset goes through the warning panel's confirm. After it, the 3000 bucks and the 4
		// games are both 0 and the tutorial is on again.
		Run("click UI PressWarningNukeButton; wait 1");
		string screen = Show();
		Assert.DoesNotContain("panel WarningPanel", screen);
		Assert.Contains("TutorialOn: (checked)", screen);
		Assert.Equal(0, Saved("Inv.AvailableBucks"));
		Assert.Equal(0, StatsManager.Instance.GamesPlayed());
		Assert.True(TutorialManager.Instance.playOnNextGame);
		Run("click UI HideSettingsPanel; wait 1");
		screen = Show();
		Assert.DoesNotContain("panel SettingsPanel", screen);
		Assert.Contains("[Play] -> click MainMenu PressPlayButton", screen);
	}

	[Fact]
	public void PostingToEachNetworkPaysOnce()
	{
		Build();
		TutorialOff();
		// Posting to Twitter after a round with no hits pays 150, and the tweet carries the
		// round's 276 points.
		Run(PlayRound + "; click UI PressBackButtonOnUnlockedPanel; click Social PostToTwitter; wait 1");
		string screen = Show();
		Assert.Contains("SocialReward: +150 / Bucks", screen);
		Assert.Contains("TwitterRewardLabel: +150", screen);
		string tweet = Assert.Single(TwitterAndroid.Posts);
		Assert.StartsWith("I just got 276 Anger Management Points on ", tweet);
		Assert.EndsWith(" market://details?id=com.example.game", tweet);
		// Facebook pays the other 150 with a different reward text. That makes 300 saved in all,
		// and posting completes the social award.
		Run("click Social PostToFacebook; wait 1");
		screen = Show();
		Assert.Contains("SocialReward: Cha / Ching!", screen);
		Assert.Single(Facebook.Requests);
		Assert.Equal(300, Saved("Inv.AvailableBucks"));
		Assert.Contains("Award_Completed: Social Monster", FlurryAndroid.Events);
	}

	[Fact]
	public void RateAndLikeEachGive250Bucks()
	{
		Build();
		// Each store action gets a 3 s wait. Rate and like pay 250 each, 500 in all, and open
		// their links in that order.
		Run("click MainMenu PressStoreButton; wait 1; click UI PressMoreBucksButton; wait 1; click Store RateCorpMonsters; wait 3; click Store LikeCorpMonsters; wait 3");
		Assert.Contains("panel BucksStorePanel\n  Title: Bucks Store\n  BucksHeading: Corp. Bucks\n  Bucks: 500", Show());
		Assert.Equal(new[] { "market://details?id=com.example.game", "https://example.com/game/page" }, Application.OpenedURLs);
		Assert.Equal(500, Saved("Inv.AvailableBucks"));
		Assert.Contains("Rate_App", FlurryAndroid.Events);
		Assert.Contains("Facebook_Like", FlurryAndroid.Events);
	}

	[Fact]
	public void AnalyticsSessionsAndStoreBrowsing()
	{
		Build();
		// The log is cleared after the build, so only lines from the commands below are compared.
		Assert.Contains("[Flurry]: session started", EngineHost.Log);
		EngineHost.Log.Clear();
		Run("focus off; focus on; click MainMenu PressStoreButton; wait 1; click UI PressStoreBackButton; wait 1; quit");
		// Losing focus ends the session and regaining it starts a new one. Browsing the store is a
		// timed event that ends on leaving the store, and quitting ends the session again. Only
		// the store event reaches the event list.
		Assert.Equal(new[] { "[Flurry]: session ended", "[Flurry]: session started", "[Flurry]: Browsing_Store (timed)", "[Flurry]: Browsing_Store ended", "[Flurry]: session ended" },
			EngineHost.Log.Where(l => l.StartsWith("[Flurry]")));
		Assert.Equal(new[] { "Browsing_Store" }, FlurryAndroid.Events);
	}

	[Fact]
	public void MoreGamesShowsTheCrossPromotion()
	{
		Build();
		// Building alone records one launch request, and the more-games button shows the widget
		// once.
		Assert.Equal(new[] { "game_launch" }, PlayHavenContentRequester.Requests);
		Run("click MainMenu PressInfoButton; wait 1; click PlayHavenManager ShowMoreGames");
		Assert.Equal(1, PlayHavenManager.WidgetShows);
	}

	[Fact]
	public void QualityAndDeviceSetup()
	{
		Build();
		// The plant uses the outline shader, quality sits at level 3 and no panel draws a depth
		// pass.
		Assert.Same(Shader.Find("Toon/Basic Outline"), Get<Renderer>("Plant").sharedMaterial.shader);
		Assert.Equal(3, QualitySettings.GetQualityLevel());
		Assert.All(Object.FindObjectsOfType(typeof(UIPanel)).Cast<UIPanel>(), p => Assert.False(p.depthPass));
		TutorialOff();
		// After 20 s of play held upside down, the upside-down count must equal the round's own
		// clock and lie between 15 and 20.
		Run("tilt PortraitUpsideDown; click MainMenu PressPlayButton; wait 20");
		int upsideDown = StatsManager.Instance.gameStats.timeUpsideDown;
		Assert.InRange(upsideDown, 15, 20);
		Assert.Equal(StatsManager.Instance.GameTime(), upsideDown);
		// Two seconds back upright reset the counter to 0.
		Run("tilt Portrait; wait 2");
		Assert.Equal(0, StatsManager.Instance.gameStats.timeUpsideDown);
	}

	[Fact]
	public void SavedDataLastsAcrossRestarts()
	{
		Build();
		TutorialOff();
		Run(PlayRound + "; quit");
		Build();
		// A round played with the tutorial off, then a quit and a rebuild, leaves the tutorial
		// off.
		Assert.False(TutorialManager.Instance.playOnNextGame);
		Run("click MainMenu PressTPSButton; wait 1");
		// One round with no hits gives 276 points, 28 s (time played keeps the 0h, the best time
		// drops it), 1 game and no bucks.
		Assert.Contains("LifetimeAMPs: 276\n  BestAMPs: Best: 276\n  LifetimeBucks: 0\n  BestBucks: Best: 0\n  TimePlayed: 0h 0m 28s\n  BestTime: Best: 0m 28s\n  GamesPlayed: 1", Show());
		Run("click UI PressCloseStatsPanel; wait 1; click MainMenu PressAwardsButton; wait 1");
		Assert.Contains("AwardTitle: Corp. Intern\n  AwardDescription: Play 1 game. / Unlocks new ammo!\n  AwardProgress: 100%\n  Done: (done)", Show());
	}

	[Fact]
	public void MonsterViewerPlaysItsClipsInOrder()
	{
		Build("monster-viewer");
		// At 5 s the viewer is on its first clip. By 205 s it has reached the PowerUp clip.
		Run("wait 5");
		Assert.Contains("office: HottieModel Taunt-Scratch", Show());
		Run("wait 200");
		Assert.Contains("office: HottieModel PowerUp", Show());
	}

	[Fact]
	public void TankieViewerPlaysEachClipTwice()
	{
		Build("tankie-viewer");
		Run("wait 5");
		// The first clip's name and length show as text. By 205 s the laugh clip is up, its sound
		// has played twice and 16 sounds have played in all.
		Assert.Contains("text ClipName: Name: bored\ntext ClipLength: Length: 1", Show());
		Run("wait 200");
		Assert.Contains("text ClipName: Name: laugh", Show());
		Assert.Equal(2, AudioSource.Played.Count(n => n == "sfxLaugh"));
		Assert.Equal(16, AudioSource.Played.Count);
	}

	[Fact]
	public void ExplosionsDemoSpawnsTheChosenExplosion()
	{
		Build("explosions");
		// The demo lists five buttons. Fireball spawns a clone at (0, 2, 0), and the clone is gone
		// 2 s later.
		Assert.Contains("gui buttons: Fireball, Smoke, Sparks, Shockwave, Nuke", Show());
		Run("gui Fireball");
		Assert.Contains("office: explosion Fireball(Clone)", Show());
		Assert.Equal(new Vector3(0, 2, 0), Commands.Find("Fireball").transform.position);
		Run("wait 2");
		Assert.DoesNotContain("explosion", Show());
	}
}
