// The rules the menu jobs rest on: awards, best-score flags and times, the banner and message queues,
// the profile list's ends, the social reward and billing.
using System.Linq;
using P31;
using Prime31;
using UnityEngine;
using Xunit;

/// <summary>
/// Checks the rules under the menus mostly by calling manager instances right after Build, with
/// commands only where clicks or elapsed time matter.
/// </summary>
public class MenuRulesTests : GameTest
{
	/// <summary>
	/// Finds an award by the title its label shows. First throws when no title matches, so a
	/// renamed award fails the test here.
	/// </summary>
	static Award AwardNamed(string title) => AwardManager.Instance._awards.Cast<Award>().First(a => a.titleLabel.text == title);

	/// <summary>
	/// Reads the saved count of bucks, not the live one, so it changes only once the game has
	/// stored the change.
	/// </summary>
	static int Bucks => Saved("Inv.AvailableBucks");

	[Fact]
	public void AwardCompletionIsReportedOnceAndKept()
	{
		Build();
		AwardManager.Instance.CheckForKnowYourEnemyAward();
		// The second call checks that the award is reported once. Assert.Single with a value
		// passes only when exactly one recorded event equals it.
		AwardManager.Instance.CheckForKnowYourEnemyAward();
		Assert.Single(FlurryAndroid.Events, "Award_Completed: Know Your Enemy");
		Assert.Contains("BannerTitle: Know Your Enemy", Show());
		Run("wait 3");
		Assert.DoesNotContain("BannerTitle", Show());
		// The completion flag is stored under the award's made key with ".completed" appended.
		Assert.Equal(1, PlayerPrefs.GetInt(Key.Make("Award.KnowYourEnemy") + ".completed"));
		// The rebuild keeps saved data. The event list held one entry before and is asserted empty
		// after the next check, so the kept award is neither reported again nor lost.
		Build();
		AwardManager.Instance.CheckForKnowYourEnemyAward();
		Assert.Empty(FlurryAndroid.Events);
		Assert.True(AwardNamed("Know Your Enemy").completed);
	}

	[Fact]
	public void AwardProgressFillsAt95PercentUntilComplete()
	{
		Build();
		Award little = AwardNamed("Little Monster");
		AwardManager.Instance.CheckForMonsterHitAwards(999);
		Assert.False(little.completed);
		// 999 of 1000 hits is 0.999, scaled by 0.95 to about 0.949, which the panel shows as 95%.
		// The bar is full only on completion, shown as 100% with the done mark.
		Assert.Equal(0.999f * 0.95f, little.progress.sliderValue, 3);
		Run("click MainMenu PressAwardsButton; wait 1");
		// The award's lines run straight into the next award's title, which proves there is no
		// done line.
		Assert.Contains("AwardTitle: Little Monster\n  AwardDescription: Hit 1,000 monsters.\n  AwardProgress: 95%\n  AwardTitle", Show());
		AwardManager.Instance.CheckForMonsterHitAwards(1000);
		Assert.Contains("AwardTitle: Little Monster\n  AwardDescription: Hit 1,000 monsters.\n  AwardProgress: 100%\n  Done: (done)", Show());
	}

	[Fact]
	public void RequirementZeroAwardCompletesOnlyWithNoBucks()
	{
		Build();
		Award award = AwardNamed("Improvement Required");
		Run("click MainMenu PressAwardsButton; wait 1");
		// The award whose requirement is zero starts empty with its check mark hidden, so it is
		// not counted as already met.
		Assert.Equal(0f, award.progress.sliderValue);
		Assert.False(award.check.gameObject.active);
		// A count of 5 does not complete it. Only a count of exactly 0 does, and that fills the
		// bar to 1.
		AwardManager.Instance.CheckForImprovementRequired(5);
		Assert.False(award.completed);
		AwardManager.Instance.CheckForImprovementRequired(0);
		Assert.True(award.completed);
		Assert.Equal(1f, award.progress.sliderValue);
		Assert.Single(FlurryAndroid.Events, "Award_Completed: Improvement Required");
	}

	[Fact]
	public void BestFlagsNeedABetterResultAndTimesDropTheHour()
	{
		// A best score of 300 is saved directly and a best time of 100 through BuildWith. Both are
		// stored before Build reads them.
		PlayerPrefs.SetInt(Key.Make("Stats.bestScore"), 300);
		BuildWith(("Stats.bestTime", 100));
		StatsManager stats = StatsManager.Instance;
		stats.gameStats.gameTime = 3725;
		// A score of 300 only equals the best, so no best-score flag is set. Bucks of 5 beat an
		// unsaved best and 3725 s beats 100 s, so those two flags are set.
		stats.GameCompleted(300, 5);
		Assert.False(stats.HadBestScore());
		Assert.True(stats.HadBestBucks());
		Assert.True(stats.HadBestTime());
		// 3725 s is 1 h 2 m 5 s. The score panel and the best-time label drop the hour and show 2m
		// 5s, while time played keeps it.
		Assert.Equal("2m 5s", stats.gameTimeLabelInScorePanel.text);
		stats.UpdateUI();
		Assert.Equal("1h 2m 5s", stats.timePlayedLabel.text);
		Assert.Equal("Best: 2m 5s", stats.bestTimeLabel.text);
		// After Reset, 301 beats the saved 300. Bucks of 5 only equal the best and 59 s does not
		// beat 3725 s, so only the score flag is set.
		stats.Reset();
		Assert.False(stats.HadBestBucks() || stats.HadBestTime());
		stats.gameStats.gameTime = 59;
		stats.GameCompleted(301, 5);
		Assert.True(stats.HadBestScore());
		Assert.False(stats.HadBestBucks());
		Assert.False(stats.HadBestTime());
		Assert.Equal("0m 59s", stats.gameTimeLabelInScorePanel.text);
	}

	[Fact]
	public void BannersAndScreenMessagesWaitTheirTurn()
	{
		Build();
		// Banners and screen messages wait in separate queues that advance at the same time.
		AwardBannerManager.Instance.ShowBanner("First");
		AwardBannerManager.Instance.ShowBanner("Second");
		ScreenMessageManager.Instance.ShowMessage("Hello");
		ScreenMessageManager.Instance.ShowMessage("Careful", Color.red, Color.black);
		UILabel message = ScreenMessageManager.Instance.messageLabel;
		Assert.Contains("BannerTitle: First", Show());
		Assert.Equal("Hello", message.text);
		// A message given without colours shows in white.
		Assert.Equal(Color.white, message.color);
		// At 1.6 s the first banner still shows, while the message queue has moved on to the
		// second message in its own colour.
		Run("wait 1.6");
		Assert.Contains("BannerTitle: First", Show());
		Assert.Equal("Careful", message.text);
		Assert.Equal(Color.red, message.color);
		// At 3.2 s the second banner has replaced the first and no message is left. By 5.7 s no
		// banner is left.
		Run("wait 1.6");
		Assert.Contains("BannerTitle: Second", Show());
		Assert.DoesNotContain("ScreenMessageText", Show());
		Run("wait 2.5");
		Assert.DoesNotContain("BannerTitle", Show());
	}

	[Fact]
	public void ProfileListHidesTheButtonAtEachEnd()
	{
		Build();
		// Hottie comes first. One step forward gives Back Stabber, with both buttons shown.
		Run("click MainMenu PressLoreButton; wait 1; click ListOfDoom ShowNextMonster");
		string screen = Show();
		Assert.Contains("MonsterName: Back Stabber", screen);
		Assert.Contains("[Previous]", screen);
		Assert.Contains("[Next]", screen);
		// Seven steps in all reach the eighth and last profile, where Next is hidden.
		Run(string.Concat(Enumerable.Repeat("click ListOfDoom ShowNextMonster;", 6)));
		Assert.DoesNotContain("[Next]", Show());
		// Seven steps back return to the first profile. Closing and reopening the panel must still
		// show it with Previous hidden.
		Run(string.Concat(Enumerable.Repeat("click ListOfDoom ShowPreviousMonster;", 7)) + "click UI PressCloseLorePanel; wait 1; click MainMenu PressLoreButton; wait 1");
		screen = Show();
		Assert.Contains("MonsterName: Hottie", screen);
		Assert.DoesNotContain("[Previous]", screen);
		Assert.Contains("[Next]", screen);
		Run(string.Concat(Enumerable.Repeat("click ListOfDoom ShowNextMonster;", 7)));
		Assert.Contains("MonsterName: Tankie", Show());
		// The award for reaching the last profile is reported once, although the last profile is
		// reached twice.
		Assert.Single(FlurryAndroid.Events, "Award_Completed: Know Your Enemy");
	}

	[Fact]
	public void SocialRewardIsPaidOncePerNetworkPerRound()
	{
		Build();
		TutorialOff();
		Run("click MainMenu PressPlayButton; wait 60; click UI PressBackButtonOnUnlockedPanel");
		int bucks = Bucks;
		// Each network is posted to twice, yet bucks rise by 300 (150 each) and each service
		// records one post.
		Run("click Social PostToTwitter; wait 1; click Social PostToTwitter; wait 1; click Social PostToFacebook; wait 1; click Social PostToFacebook; wait 1");
		Assert.Equal(bucks + 300, Bucks);
		Assert.Single(TwitterAndroid.Posts);
		Assert.Single(Facebook.Requests);
		// A new round allows one more paid post per network, so each total reaches two.
		Run("click UI PressPlayAgainButton; wait 60");
		bucks = Bucks;
		Run("click Social PostToTwitter; wait 1; click Social PostToFacebook; wait 1");
		Assert.Equal(bucks + 300, Bucks);
		Assert.Equal(2, TwitterAndroid.Posts.Count);
		Assert.Equal(2, Facebook.Requests.Count);
	}

	[Fact]
	public void LifetimeBucksCountEachBankedBuckOnceAndAreKept()
	{
		Play(10);
		Shot();
		Run("hit HottieHead; wait 60; click UI PressBackButtonOnUnlockedPanel; click Social PostToTwitter; wait 1");
		Run("click UI PressCloseScorePanel; wait 1; click MainMenu PressTPSButton; wait 1");
		// The 160 is the round's 10 plus the post's 150. Lifetime bucks show the same 160, so
		// nothing is counted twice, and the total survives quitting and rebuilding.
		Assert.Equal(160, Bucks);
		Assert.Contains("LifetimeBucks: 160", Show());
		Run("quit");
		Build();
		Run("click MainMenu PressTPSButton; wait 1");
		Assert.Contains("LifetimeBucks: 160", Show());
	}

	[Fact]
	public void BillingPaysOnlyWhenTheStoreSaysPaid()
	{
		Build();
		Run("click MainMenu PressStoreButton; wait 1; click UI PressMoreBucksButton; wait 1");
		// The store stub answers unpaid, so each of the five packs gets its own purchase id and a
		// failure event, and pays no bucks.
		for (int pack = 1; pack <= 5; pack++) Run("click Store BuyBucksPack" + pack + "; wait 0.5");
		Assert.Equal(5, IABAndroid.Purchases.Distinct().Count());
		Assert.Equal(5, FlurryAndroid.Events.Count(e => e == "IAP_Failed"));
		Assert.Equal(0, Bucks);
		// Reporting the second purchase as paid afterwards pays pack 2's 10000 bucks and counts
		// one lifetime purchase.
		IABAndroidManager.RaisePurchaseSucceeded(IABAndroid.Purchases[1]);
		Run("wait 0.5");
		Assert.Equal(10000, Bucks);
		Assert.Contains("BucksRewardLabel: +10000", Show());
		Assert.Equal(1, StatsManager.Instance.LifeTimePurchases());
		Assert.Contains("IAP_Purchase: Pack 2", FlurryAndroid.Events);
		// Offline, a pack click leaves the purchase list at 5 and shows the no-internet alert
		// instead.
		Application.internetReachability = NetworkReachability.NotReachable;
		Run("click Store BuyBucksPack3; wait 0.5");
		Assert.Equal(5, IABAndroid.Purchases.Count);
		Assert.Contains("AlertMessage: You can't make purchases. / Do you have / Internet Access?", Show());
		// A plain build records a launch request (see MoreGamesShowsTheCrossPromotion). This
		// rebuild, after a paid purchase and while offline, records none.
		Build();
		Assert.Empty(PlayHavenContentRequester.Requests);
	}
}
