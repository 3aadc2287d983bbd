// The rules under the item store, the ammo deal and the chill items.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class StoreRulesTests : GameTest
{
	static StoreManager Store => StoreManager.Instance;

	[Fact]
	public void UpgradePricesRiseByLevelUntilFullyLoaded()
	{
		BuildWith(("Inv.AvailableBucks", 20000));
		Run("click MainMenu PressStoreButton; wait 1");
		var prices = new List<string>();
		// Reads each price before buying the next level.
		for (int i = 0; i < 5; i++) {
			prices.Add(Store.megaHits.price.text);
			Run("click Store UpgradeMegaHits");
		}
		// The five level prices add up to 16250, which leaves 3750 of the 20000.
		Assert.Equal(new[] { "250", "1000", "2500", "5000", "7500" }, prices);
		Assert.Equal("Fully Loaded", Store.megaHits.upgrade.text);
		Assert.Equal("", Store.megaHits.price.text);
		// A sixth upgrade click at full level charges nothing and leaves level 5. It also does not
		// open the panel shown for too few bucks.
		Run("click Store UpgradeMegaHits; wait 1");
		Assert.Equal(5, Saved("Inv.MegaHits"));
		Assert.Equal("3750", Store.bucksLabel.text);
		Assert.DoesNotContain("MoreBucksPanel", Show());
	}

	[Fact]
	public void SingleUseItemsStackAndAreUsedUp()
	{
		BuildWith(("Inv.AvailableBucks", 5000));
		// Buying twice stacks the quantity to 2, both on screen and in the saved inventory.
		Run("click MainMenu PressStoreButton; wait 1; click Store BuyChillTablet; click Store BuyChillTablet");
		Assert.Equal("x2", Store.chillTablet.quantity.text);
		Assert.Equal(2, Saved("Inv.ChillTablet"));
		Store.UseChillTablet();
		Assert.Equal(1, Saved("Inv.ChillTablet"));
		Store.UseChillTablet();
		// The third use comes with none left, and the quantity stays at 0 instead of going
		// negative.
		Store.UseChillTablet();
		Assert.Equal("x0", Store.chillTablet.quantity.text);
		Assert.Equal(0, Saved("Inv.ChillTablet"));
		Assert.False(Store.HasChillTablet());
	}

	[Fact]
	public void OneTimePurchasesAreBoughtOnceAndShortBucksBuyNothing()
	{
		BuildWith(("Inv.AvailableBucks", 1000));
		// The second cupcake click is ignored, so only one 500 is charged and the checkmark marks
		// it owned.
		Run("click MainMenu PressStoreButton; wait 1; click Store BuyCupcake; click Store BuyCupcake; wait 1");
		Assert.Equal(500, Saved("Inv.AvailableBucks"));
		Assert.Equal(1, Saved("Inv.Cupcake"));
		Assert.True(Store.cupcake.checkMark.gameObject.active);
		Assert.DoesNotContain("MoreBucksPanel", Show());
		// The 500 left is too little for the donut. The more-bucks panel opens, and neither bucks
		// nor the donut change.
		Run("click Store BuyDonut; wait 1");
		Assert.Contains("panel MoreBucksPanel", Show());
		Assert.Equal(500, Saved("Inv.AvailableBucks"));
		Assert.Equal(0, Saved("Inv.Donut"));
		// The deal now holds only the apple and the bought cupcake.
		Assert.Equal(new[] { ProjectileName.Apple, ProjectileName.Cupcake }, Deal(2).OrderBy(x => x));
	}

	[Fact]
	public void BadgeCountsTheItemsInBudget()
	{
		Build();
		// The free rate and like rewards never count.
		Assert.Equal(0, Store.ItemsInBudget());
		Store.AddBucks(500);
		UIManager.Instance.UpdateStoreBadge();
		// Five upgrades at 250 and the cupcake at exactly 500.
		Assert.Equal("6", UIManager.Instance.storeInBudgetLabel.text);
		Assert.True(UIManager.Instance.storeBadge.gameObject.active);
		// The cupcake spends all 500 bucks, so nothing is in budget and both the badge and its
		// count hide.
		Run("click MainMenu PressStoreButton; wait 1; click Store BuyCupcake");
		UIManager.Instance.UpdateStoreBadge();
		Assert.False(UIManager.Instance.storeBadge.gameObject.active);
		Assert.False(UIManager.Instance.storeInBudgetLabel.gameObject.active);
	}

	// Deals n projectiles from the start of a fresh shuffle.
	static List<ProjectileName> Deal(int n)
	{
		var pm = ProjectileManager.Instance;
		// Reset starts a new shuffle, so the first n draws are the start of a round.
		pm.Reset();
		var dealt = new List<ProjectileName>();
		for (int i = 0; i < n; i++) {
			Projectile p = pm.NextProjectile(Vector3.zero, null);
			dealt.Add(p.type);
			// Each dealt projectile is destroyed at once so none stays in the scene between draws.
			Object.DestroyImmediate(p.gameObject);
		}
		return dealt;
	}

	[Fact]
	public void EachUnlockedAmmoIsDealtOncePerRound()
	{
		BuildWith(("Inv.Cupcake", 1), ("Inv.Donut", 1), ("Inv.Stapler", 1), ("Inv.Mug", 1));
		var all = new[] { ProjectileName.Apple, ProjectileName.Cupcake, ProjectileName.Donut, ProjectileName.Stapler, ProjectileName.Mug };
		// Four rounds of five draws. Each block of five must hold every unlocked ammo type exactly
		// once, in any order.
		var dealt = Deal(5 * 4);
		for (int round = 0; round < 4; round++)
			Assert.Equal(all.OrderBy(x => x), dealt.Skip(round * 5).Take(5).OrderBy(x => x));
	}

	[Fact]
	public void OnlyTheFiveUnlockablesAreSavedByTheAmmoDeal()
	{
		Build();
		var five = new[] { ProjectileName.Stapler, ProjectileName.knifeblock, ProjectileName.Mug, ProjectileName.GolfTrophy, ProjectileName.HotChickPhoto };
		foreach (var p in five) ProjectileManager.Instance.UnlockProjectile(p);
		// Unlocking the cupcake through the ammo deal does not save it to the inventory.
		ProjectileManager.Instance.UnlockProjectile(ProjectileName.Cupcake);
		Assert.Equal(0, Saved("Inv.Cupcake"));
		Build();
		// After a rebuild, the five saved unlockables plus the apple make up a round of six.
		Assert.Equal(five.Append(ProjectileName.Apple).OrderBy(x => x), Deal(6).OrderBy(x => x));
		ProjectileManager.Instance.ResetToDefaults();
		Build();
		// After ResetToDefaults only the apple is left, so it is dealt every time.
		Assert.Equal(new[] { ProjectileName.Apple, ProjectileName.Apple }, Deal(2));
	}

	[Fact]
	public void ChillIsTakenShotFirstThenPillThenTablet()
	{
		BuildWith(("Inv.ChillTablet", 1), ("Inv.ChillPill", 1), ("Inv.ChillShot", 1));
		TutorialOff();
		Run("click MainMenu PressPlayButton; wait 3");
		Assert.Equal("Chill-Shot", ChillManager.Instance.chillSprite.spriteName);
		var left = new List<string>();
		for (int i = 0; i < 3; i++) {
			Run("click GameManager ActivateNextChill");
			// Each string holds the saved counts in the order shot, pill, tablet, so "011" means
			// the shot was used first.
			left.Add($"{Saved("Inv.ChillShot")}{Saved("Inv.ChillPill")}{Saved("Inv.ChillTablet")}");
			// A new round makes the next chill ready at once.
			ChillManager.Instance.Reset();
		}
		// The shot, then the pill, then the tablet are each used once, and no chill remains
		// afterwards.
		Assert.Equal(new[] { "011", "001", "000" }, left);
		Assert.False(ChillManager.Instance.HasChill());
	}
}
