/*
 * Runs the in-game store. Each StoreItem holds one entry's owned count and its price and
 * description per level, and pushes them to its NGUI widgets. StoreManager registers every item
 * with a PlayerPrefs key and a type in Awake, fills upgrade prices there and descriptions in
 * Start, and routes each button handler through BuyItem. BuyItem checks availability and budget,
 * deducts in-game bucks, raises the item count and persists everything with SaveAll. Real-money
 * buck packs go through the Android billing plugin, whose events credit bucks on success. The
 * bucks balance and all item counts are shared state restored from PlayerPrefs at startup.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class StoreItem {
	public UISprite icon;
	public UILabel description;
	public UILabel price;
	public UILabel upgrade;
	public UILabel quantity;
	public UISlider slider;
	public UISprite checkMark;
    public UISprite coin;
	/// <summary>
	/// When true, UpdateUI replaces the description with a free-reward text until the item is
	/// owned, then blanks it.
	/// </summary>
	public bool isFreebie;
	
	private StoreItemType _type;
	private string _key;
	/// <summary>
	/// Owned count: units held for single-use items, the upgrade level from 0 to 5 for upgradable
	/// ones, and 0 until bought for one-time purchases.
	/// </summary>
	private int _quantity;
	/// <summary>
	/// Both arrays have five slots. For upgradable items slot n holds the cost and text that apply
	/// at level n; the other types read slot 0 only.
	/// </summary>
	private int[] _price;
	private string[] _descriptions;
	
	/// <summary>
	/// Resets the count to 0 and allocates fresh five-slot arrays, so calling it again discards any
	/// prices and descriptions set earlier. It returns the item itself so Init can add it to the
	/// list in the same expression.
	/// </summary>
	public StoreItem SetInfo ( string key_, StoreItemType type_, int price_ ) {
		_type = type_;
		_key = key_;
		_quantity = 0;
		
		_price = new int[5];
		_descriptions = new string[5];
		_price[0] = price_; // One Time Purchases
		
		UpdateUI();
		
		return this;
	}
	
	// Upgradeable
	public void SetPrices ( int p0, int p1, int p2, int p3, int p4  ) {
		_price[0] = p0;
		_price[1] = p1;
		_price[2] = p2;
		_price[3] = p3;
		_price[4] = p4;
	}
	
	/// <summary>
	/// Stores one text per level without refreshing the widgets, so StoreManager calls
	/// UpdateItemStoreUI after setting them in Start.
	/// </summary>
	public void SetDescriptions ( string d0, string d1, string d2, string d3, string d4  ) {
		_descriptions[0] = d0;
		_descriptions[1] = d1;
		_descriptions[2] = d2;
		_descriptions[3] = d3;
		_descriptions[4] = d4;
	}
	
	/// <summary>
	/// Used by Restore to load a saved count. UpdateUI runs afterwards and rewrites the quantity
	/// label as "x" plus the count, so that is the final label text.
	/// </summary>
	public void SetQuantity ( int newQuantity ) {
		_quantity = newQuantity;
		
		if (quantity) {
			quantity.text = _quantity.ToString();
		}
		
		UpdateUI();
	}
	
	/// <summary>
	/// Only refreshes the widgets from the current state; the argument is not read.
	/// </summary>
	public void SetEnable ( bool state ) {
		UpdateUI();
	}
	
	/// <summary>
	/// For upgradable items the count is also the index into the level prices. At level 0 it
	/// returns _price[0], e.g. 250; at level 4 it returns _price[4], e.g. 7500; from 5 on it
	/// returns 0 because nothing is left to buy. Other types always use slot 0.
	/// </summary>
	public int Price() {
		if (_type == StoreItemType.Upgradable) {
			if (_quantity >= 5) {
				return 0;
			}
			
			return _price[_quantity];
		} else {
			return _price[0];
		}
	}
	
	/// <summary>
	/// Same indexing as Price, but a fully upgraded item keeps showing the last level's text from
	/// slot 4 instead of a blank.
	/// </summary>
	public string Description() {
		if (_type == StoreItemType.Upgradable) {
			if (_quantity >= 5) {
				return _descriptions[4];
			}
			return _descriptions[_quantity];
		} else {
			return _descriptions[0];
		}
	}
	
	public int Quantity() {
		return _quantity;
	}
	
	/// <summary>
	/// True once at least one unit is owned; UpdateUI uses it for the check mark on one-time
	/// purchases.
	/// </summary>
	public bool Unlocked() {
		return _quantity > 0;
	}
	
	public string Key() {
		return _key;
	}
	
	/// <summary>
	/// Decides whether Buy may raise the count: one-time items only while unowned, single-use items
	/// without limit, upgradable items below level 5. Any other type is never purchasable.
	/// </summary>
	public bool AvailableForPurchase() {
		if (_type == StoreItemType.OneTimePurchase) {
			if (_quantity == 0) {
				return true;
			} else {
				return false;
			}
		} else if (_type == StoreItemType.SingleUse) {
			return true;
		} else if (_type == StoreItemType.Upgradable) {
			if (_quantity < 5) {
				return true;
			} else {
				return false;
			}
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Compares the cost of the next purchase with the balance. With 1000 bucks, an upgradable at
	/// level 1 (price 1000) passes and at level 2 (price 2500) fails; a maxed upgradable returns
	/// false. It does not check AvailableForPurchase, so callers test that first.
	/// </summary>
	public bool InBudget ( int availableBucks ) {
		if (_type == StoreItemType.Upgradable) {
			if (_quantity >= 5) {
				return false;
			}
			return _price[_quantity] <= availableBucks;
		} else {
			return _price[0] <= availableBucks;	
		}
	}
	
	/// <summary>
	/// Only raises the count and refreshes the UI. Spending bucks and saving are done by
	/// StoreManager.BuyItem, which must read Price before calling this, since the new count moves
	/// an upgradable to the next level's price.
	/// </summary>
	public bool Buy() {
		if (AvailableForPurchase()) {
			_quantity += 1;
		    UpdateUI();
			return true;
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Consumes one unit of a single-use item and writes its count. For other types, or when the
	/// stock is empty, it does nothing. Save only sets the PlayerPrefs key; flushing to disk
	/// happens when StoreManager calls PlayerPrefs.Save.
	/// </summary>
	public void UseItem() {
		if (_type == StoreItemType.SingleUse) {
			if (_quantity > 0 ) {
				_quantity -= 1;
				UpdateUI();
				
				Save();
			}
		}
	}
	
	/// <summary>
	/// Pushes the current state into each assigned widget and skips any that are unassigned, since
	/// Unity's object truth test treats a missing or destroyed widget as false. Later steps can
	/// overwrite earlier ones: a maxed upgrade blanks the price and a freebie replaces the
	/// description.
	/// </summary>
	public void UpdateUI() {
		// Set Quantity
		if (quantity) {
			quantity.text = "x" + Quantity().ToString();
		}
		
		// Set Price
		if (price) {
			price.text = Price().ToString();
		}
		
		// Set Description
		if (description) {
			description.text = Description();
		}
		
		// Set Slider
		if (slider) {
			// Five levels fill the slider in steps of 0.2, e.g. level 3 gives 0.6 and level 5
			// gives 1.0.
			slider.sliderValue = Quantity()*.2f;
		}
		
		// Set Upgrade
		if (_type == StoreItemType.Upgradable) {
			// At level 5 the upgrade label reads as fully loaded, the price text is cleared and
			// the coin icon is hidden.
			if (Quantity() >= 5) {
				if (upgrade) {
					upgrade.text = "Fully Loaded";
				}	
				if (price) {
					price.text = "";
				}
				if (coin) {
					NGUITools.SetActive(coin.gameObject, false);
				}
			} else {
				if (upgrade) {
					upgrade.text = "Upgrade";
				}
			}
		}
		
		// Set Check Mark
		if (checkMark) {
			// The check mark shows only for owned one-time purchases; single-use and upgradable
			// items never show it.
			if (( _type == StoreItemType.OneTimePurchase ) && Unlocked()) {
				NGUITools.SetActive(checkMark.gameObject, true);
			} else {
				NGUITools.SetActive(checkMark.gameObject, false);
			}
		}
		
		// Check for Freebies
		if (isFreebie) {
			if (Quantity() > 0) {
				if (description) {
					description.text = "";
				}
			} else {
				if (description) {
					description.text = "250 Free!";
				}
			}
		}
	}
	
	// Store & Restore
	public void Save() {
		// Writes the count under the key given in SetInfo, so SetInfo must have run first.
		PlayerPrefs.SetInt(_key, _quantity);
	}
	
	public void Restore() {
		// Reads the saved count, defaulting to 0 when the key is absent, and applies it through
		// SetQuantity so the widgets refresh.
		SetQuantity( PlayerPrefs.GetInt(_key, 0) );
	}
	
};


/// <summary>
/// Scene singleton that owns the bucks balance and every StoreItem. Button handlers call the public
/// Buy and Upgrade methods, gameplay code calls the chill item helpers, and billing callbacks
/// credit bought packs.
/// </summary>
public class StoreManager : MonoBehaviour {
	/// <summary>
	/// Set in Awake. Instance falls back to adding the component to the object named Store when no
	/// instance has woken yet.
	/// </summary>
	private static StoreManager _instance = null;
	
	// Google Play Monetization
	public string AppStoreReceiptValidationURL; 
	public string GooglePlayPublicKey;
	
	// Store Rewards
	public Animation buckStoreReward;
	public UILabel buckStoreRewardLabel;
	
	// Core Store Labels
	public UILabel bucksLabel;
	public UILabel bucksLabel2;
	
	// Swipe Hint
	public Animation swipeHint;
	
	// Store Upgrades
	public StoreItem triplePoints;
	public StoreItem tripleBucks;
	public StoreItem megaHits;
	public StoreItem slowMotion;
	public StoreItem officeVault;
	public StoreItem chillTablet;
	public StoreItem chillPill;
	public StoreItem chillShot;

	// Store Monsters
	public StoreItem cinderblock;
	public StoreItem donut;
	public StoreItem fish;
	public StoreItem grenade;
	public StoreItem icecube;
	public StoreItem iron;
	public StoreItem lobster;
    public StoreItem cupcake;
    public StoreItem ninjastar;
    public StoreItem pie;
	public StoreItem pineapple;
    public StoreItem porcupine;
	public StoreItem rubikscube;
	public StoreItem enterprise;
	public StoreItem cactus;
	
	/// <summary>
	/// Zero-price one-time items that record whether the rate and like rewards were already
	/// granted, so each reward pays out once.
	/// </summary>
	public StoreItem rateIt;
	public StoreItem likeIt;
	
	/// <summary>
	/// Stopped and deactivated in Start on devices QualityManager reports as lower end.
	/// </summary>
	public ParticleSystem storePileParticles; // Lower End
	
	// Private Variables
	private int _availableBucks = 0;
	/// <summary>
	/// Filled in Init in a fixed order; every per-item loop (save, restore, UI refresh, budget
	/// count) walks it.
	/// </summary>
	private System.Collections.ArrayList _storeItems;
	
	/// <summary>
	/// Mirrors the persisted number of ShowSwipeHint calls.
	/// </summary>
	private int _shownSwipeHints = 0;

	
	// Google Play Monetization
	private string[] _products = new string[] {
		"com.corpmonsters.buckspack1",
		"com.corpmonsters.buckspack2",
		"com.corpmonsters.buckspack3",
		"com.corpmonsters.buckspack4",
		"com.corpmonsters.buckspack5",
	};
	/// <summary>
	/// Stays 0 until the billing plugin reports support, then equals the number of product ids.
	/// CanMakeIAPPurchases and UpdateBuckStoreUI use it as the billing-ready flag.
	/// </summary>
	private int _productCount = 0;
	
	// Properties
	public static StoreManager Instance {
		get {
			if (_instance == null) {
				UnityEngine.Debug.Log("[WARNING]: Had to AddComponent<StoreManager>() because it did not already exist!");
				_instance = GameObject.Find("Store").AddComponent<StoreManager>();
			}
			return _instance;
		}
	}
	
	// Memory
	void Awake() {
		// Sets the singleton before Init so code reached from Init can resolve Instance. Running
		// Init in Awake means the balance and counts are loaded before any Start in the scene
		// queries the store.
		_instance = this;	
		Init();
	}
	
	// Initializations
	void Init() {
		_storeItems = new System.Collections.ArrayList();
		
		// Power Ups
		_storeItems.Add( triplePoints.SetInfo(Key.Make("Inv.TriplePoints"), StoreItemType.Upgradable, 0) );
		_storeItems.Add( tripleBucks.SetInfo(Key.Make("Inv.TripleBucks"), StoreItemType.Upgradable, 0) );
		_storeItems.Add( megaHits.SetInfo(Key.Make("Inv.MegaHits"), StoreItemType.Upgradable, 0) );
		_storeItems.Add( slowMotion.SetInfo(Key.Make("Inv.SlowMotion"), StoreItemType.Upgradable, 0) );
		_storeItems.Add( officeVault.SetInfo(Key.Make("Inv.OfficeVault"), StoreItemType.Upgradable, 0) );
	
		_storeItems.Add( chillTablet.SetInfo(Key.Make("Inv.ChillTablet"), StoreItemType.SingleUse, 2500));
		_storeItems.Add( chillPill.SetInfo(Key.Make("Inv.ChillPill"), StoreItemType.SingleUse, 5000));
		_storeItems.Add( chillShot.SetInfo(Key.Make("Inv.ChillShot"), StoreItemType.SingleUse, 10000));
		
		// Store Monsters	
		_storeItems.Add( cupcake.SetInfo(Key.Make("Inv.Cupcake"), StoreItemType.OneTimePurchase, 500));
		_storeItems.Add( donut.SetInfo(Key.Make("Inv.Donut"), StoreItemType.OneTimePurchase, 750));
		_storeItems.Add( pie.SetInfo(Key.Make("Inv.Pie"), StoreItemType.OneTimePurchase, 1000));
		_storeItems.Add( pineapple.SetInfo(Key.Make("Inv.Pineapple"), StoreItemType.OneTimePurchase, 2000));
		_storeItems.Add( cactus.SetInfo(Key.Make("Inv.Cactus"), StoreItemType.OneTimePurchase, 3000));
		_storeItems.Add( iron.SetInfo(Key.Make("Inv.Iron"), StoreItemType.OneTimePurchase, 4000));
		_storeItems.Add( icecube.SetInfo(Key.Make("Inv.Icecube"), StoreItemType.OneTimePurchase, 5000));
		_storeItems.Add( rubikscube.SetInfo(Key.Make("Inv.Rubikscube"), StoreItemType.OneTimePurchase, 6000));
		_storeItems.Add( enterprise.SetInfo(Key.Make("Inv.Enterprise"), StoreItemType.OneTimePurchase, 7000));
		_storeItems.Add( porcupine.SetInfo(Key.Make("Inv.Porcupine"), StoreItemType.OneTimePurchase, 9000));
		_storeItems.Add( fish.SetInfo(Key.Make("Inv.Fish"), StoreItemType.OneTimePurchase, 10000));
		_storeItems.Add( lobster.SetInfo(Key.Make("Inv.Lobster"), StoreItemType.OneTimePurchase, 11000));
		_storeItems.Add( ninjastar.SetInfo(Key.Make("Inv.Ninjastar"), StoreItemType.OneTimePurchase, 15000));
		_storeItems.Add( cinderblock.SetInfo(Key.Make("Inv.Cinderblock"), StoreItemType.OneTimePurchase, 17000));
		_storeItems.Add( grenade.SetInfo(Key.Make("Inv.Grenade"), StoreItemType.OneTimePurchase, 20000));
		
		// Free Items
		_storeItems.Add( rateIt.SetInfo(Key.Make("Inv.RateIt"), StoreItemType.OneTimePurchase, 0) );
		_storeItems.Add( likeIt.SetInfo(Key.Make("Inv.LikeIt"), StoreItemType.OneTimePurchase, 0) );
		
		// Assign Prices
		triplePoints.SetPrices(250, 1000, 2500, 5000, 7500);
		tripleBucks.SetPrices(250, 1000, 2500, 5000, 7500);
		megaHits.SetPrices(250, 1000, 2500, 5000, 7500);
		slowMotion.SetPrices(250, 1000, 2500, 5000, 7500);
		officeVault.SetPrices(250, 1000, 2500, 5000, 7500);
		
		RestoreFromSaved();
	}
	
	/// <summary>
	/// Runs after every Awake in the scene, so PowerUpManager can be asked for per-level values to
	/// build the description texts. Reusing one descriptions array for each power-up is fine,
	/// because SetDescriptions stores each string into the item's own array.
	/// </summary>
	void Start () {
		AssignListeners();
		
		// Power Ups			
		string[] descriptions = new string[5];
		
		// Triple Points
		for (int i = 0; i < 5; i++) {
			// Slot i is built from Value(i), and Description shows slot n while the item is at
			// level n, up to slot 4 when maxed.
			descriptions[i] = "Get 3x AMPs for " + PowerUpManager.Instance.triplePoints.Value(i) + " sec";
		}
		triplePoints.SetDescriptions(descriptions[0], descriptions[1], descriptions[2], descriptions[3], descriptions[4]);
	
		// Triple Bucks
		for (int i = 0; i < 5; i++) {
			descriptions[i] = "Get 3x Bucks for " + PowerUpManager.Instance.tripleBucks.Value(i) + " sec";
		}
		tripleBucks.SetDescriptions(descriptions[0], descriptions[1], descriptions[2], descriptions[3], descriptions[4]);

		// Mega Hits
		for (int i = 0; i < 5; i++) {
			descriptions[i] = PowerUpManager.Instance.criticalHit.Value(i) + "% chance of 5x AMPs & Bucks";
		}
		megaHits.SetDescriptions(descriptions[0], descriptions[1], descriptions[2], descriptions[3], descriptions[4]);

		// Slow Motion
		for (int i = 0; i < 5; i++) {
			descriptions[i] = "Slows time by " + PowerUpManager.Instance.slowMotion.Value(i) + "% for 10 sec";
		}
		slowMotion.SetDescriptions(descriptions[0], descriptions[1], descriptions[2], descriptions[3], descriptions[4]);
		
		// Office Vault
		for (int i = 0; i < 5; i++) {
			descriptions[i] = "Fill & Get +" + PowerUpManager.Instance.officeVault.Value(i) + " Corp. Bucks";
		}
		officeVault.SetDescriptions(descriptions[0], descriptions[1], descriptions[2], descriptions[3], descriptions[4]);
		
		// Refreshes once the descriptions exist; the earlier refreshes in Init ran while they were
		// still unset.
		UpdateItemStoreUI();
		
		// Android In-App Purchasing
		IABAndroid.init(GooglePlayPublicKey);
		
		// Lower End Device
		if (QualityManager.IsLowerEndDevice()) {
			storePileParticles.Stop();
			storePileParticles.gameObject.active = false;
		}
	}
	
	/// <summary>
	/// Connects the plugin's static events to the four Android handlers below; these handlers are
	/// the only path by which packs credit bucks.
	/// </summary>
	void AssignListeners () {
		// Android IAB
		IABAndroidManager.billingSupportedEvent += AndroidBillingSupported;
		IABAndroidManager.purchaseSucceededEvent += AndroidPurchaseSucceeded;
		IABAndroidManager.purchaseFailedEvent += AndroidPurchaseFailed;
		IABAndroidManager.purchaseCancelledEvent += AndroidPurchaseCancelled;
	}
	
	public void ShowMoreBucksSign () {
		UIManager.Instance.ShowMoreBucksSign();
	}
	
	// Items
	// Power Ups
	public void UpgradeTriplePoints () {
		// Each upgrade handler follows the same path: BuyItem spends and saves, power-up levels
		// are recomputed from the new counts, an award check runs, and the new level is logged.
		if (BuyItem(triplePoints)) {
			PowerUpManager.Instance.UpdatePowerUpLevels();
			AwardManager.Instance.CheckForSpendMoneyToMakeMoney();
			
			// User Tracking!
			UserTracking.Instance.LogStorePowerUpUpgrade("3x Points", triplePoints.Quantity());

		}
	}
	
	public void UpgradeTripleBucks () {
		if (BuyItem(tripleBucks)) {
			PowerUpManager.Instance.UpdatePowerUpLevels();	
			AwardManager.Instance.CheckForSpendMoneyToMakeMoney();
			
			// User Tracking!
			UserTracking.Instance.LogStorePowerUpUpgrade("3x Bucks", tripleBucks.Quantity());
		}
	}
	
	public void UpgradeMegaHits () {
		if (BuyItem(megaHits)) {
			PowerUpManager.Instance.UpdatePowerUpLevels();
			AwardManager.Instance.CheckForSpendMoneyToMakeMoney();	
			
			// User Tracking!
			UserTracking.Instance.LogStorePowerUpUpgrade("Mega Hits", megaHits.Quantity());
		}
	}
	
	public void UpgradeSlowMotion () {
		if (BuyItem(slowMotion)) {
			PowerUpManager.Instance.UpdatePowerUpLevels();
			AwardManager.Instance.CheckForSpendMoneyToMakeMoney();	
			
			// User Tracking!
			UserTracking.Instance.LogStorePowerUpUpgrade("Freeze Time", slowMotion.Quantity());

		}
	}
	
	public void UpgradeOfficeVault () {
		if (BuyItem(officeVault)) {
			PowerUpManager.Instance.UpdatePowerUpLevels();
			AwardManager.Instance.CheckForSpendMoneyToMakeMoney();
			
			// User Tracking!
			UserTracking.Instance.LogStorePowerUpUpgrade("Office Vault", officeVault.Quantity());

		}
	}
	
	public void BuyChillTablet () {
		// Single-use purchases only add stock; the UseChill methods consume it.
		if (BuyItem(chillTablet)) {
			// User Tracking!
			UserTracking.Instance.LogStoreGetUtility("Chill Tablet");
		}
	}
	
	public void BuyChillPill () {
		if (BuyItem(chillPill)) {
			// User Tracking!
			UserTracking.Instance.LogStoreGetUtility("Chill Pill");
		}
	}
	
	public void BuyChillShot () {
		if (BuyItem(chillShot)) {
			// User Tracking!
			UserTracking.Instance.LogStoreGetUtility("Chill Shot");
		}
	}
	
	// Monsters
    public void BuyCupcake() {
		// Each monster purchase unlocks the matching projectile, then checks an award and logs the
		// unlock; RestoreFromSaved repeats the unlocks for saved counts.
		if (BuyItem(cupcake)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Cupcake);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Cupcake");
		}
	}
	
	public void BuyDonut() {
		if (BuyItem(donut)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Donut);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Donut");
		}
	}
	
	public void BuyPie() {
		if (BuyItem(pie)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Pie);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Pie");
		}
	}
	
	public void BuyPineapple() {
		if (BuyItem(pineapple)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Pineapple);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Pineapple");
		}
	}
	
	public void BuyIcecube() {
		if (BuyItem(icecube)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Icecube);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Icecube");
		}
	}
	
	public void BuyRubiksCube() {
		if (BuyItem(rubikscube)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.RubiksCube);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Rubiks");
		}
	}
	
	public void BuyIron() {
		if (BuyItem(iron)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Iron);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Iron");
		}
	}

	public void BuyFish() {
		if (BuyItem(fish)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Fish);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Fish");
		}
	}
	
	public void BuyLobster() {
		if (BuyItem(lobster)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Lobster);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Lobster");
		}
	}
	
	public void BuyPorcupine() {
		if (BuyItem(porcupine)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Porcupine);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Porcupine");
		}
	}
	
	public void BuyNinjaStar() {
		if (BuyItem(ninjastar)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.NinjaStar);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("NinjaStar");
		}
	}
	
	public void BuyCinderBlock() {
		if (BuyItem(cinderblock)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Cinderblock);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("CinderBlock");
		}
	}
	
	public void BuyGrenade() {
		if (BuyItem(grenade)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Grenade);
			AwardManager.Instance.CheckForBirthOfAMonster();
			// Grenade also runs an extra award check beyond the one every monster triggers.
			AwardManager.Instance.CheckForSHTMLF();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Grenade");
		}
	}
	
	public void BuyEnterprise() {
		if (BuyItem(enterprise)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Enterprise);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Enterprise");
		}
	}
	
	public void BuyCactus() {
		if (BuyItem(cactus)) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Cactus);
			AwardManager.Instance.CheckForBirthOfAMonster();
			
			// User Tracking!
			UserTracking.Instance.LogStoreAmmoUnlock("Cactus");
		}
	}
	
	// Buying Corp Bucks
	public void BuyBucksPack1 () {
		// Pack buttons only start a purchase. Bucks are credited later in
		// AndroidPurchaseSucceeded, which maps the product id back to an amount, and the activity
		// indicator shown here is hidden by the success, failure or cancel handler.
		UnityEngine.Debug.Log("[Store IAP]: Attempting to Purchase Pack 1");
		
		if (CanMakeIAPPurchases()) {
			// Index 0 corresponds to pack number 1 in the success handler.
			BuyIAP(_products[0], 1);
			AlertManager.Instance.ShowActivity("Buying\nCorp. Bucks");
			
			// User Tracking!
			UserTracking.Instance.LogPurchaseAttempt();

		}
	}
	
	public void BuyBucksPack2 () {
		UnityEngine.Debug.Log("[Store IAP]: Attempting to Purchase Pack 2");
		
		if (CanMakeIAPPurchases()) {
			BuyIAP(_products[1], 1);
			AlertManager.Instance.ShowActivity("Buying\nCorp. Bucks");
			
			// User Tracking!
			UserTracking.Instance.LogPurchaseAttempt();
		}
	}
	
	public void BuyBucksPack3 () {
		UnityEngine.Debug.Log("[Store IAP]: Attempting to Purchase Pack 3");
		
		if (CanMakeIAPPurchases()) {
			BuyIAP(_products[2], 1);
			AlertManager.Instance.ShowActivity("Buying\nCorp. Bucks");

			// User Tracking!
			UserTracking.Instance.LogPurchaseAttempt();
		}
	}
	
	public void BuyBucksPack4 () {
		UnityEngine.Debug.Log("[Store IAP]: Attempting to Purchase Pack 4");
		
		if (CanMakeIAPPurchases()) {
			BuyIAP(_products[3], 1);
			AlertManager.Instance.ShowActivity("Buying\nCorp. Bucks");
			
			// User Tracking!
			UserTracking.Instance.LogPurchaseAttempt();
		}
	}
	
	public void BuyBucksPack5 () {
		UnityEngine.Debug.Log("[Store IAP]: Attempting to Purchase Pack 5");
		
		if (CanMakeIAPPurchases()) {
			BuyIAP(_products[4], 1);
			AlertManager.Instance.ShowActivity("Buying\nCorp. Bucks");
			
			// User Tracking!
			UserTracking.Instance.LogPurchaseAttempt();
		}
	}
	
	// Rate & Like Rewards
	public IEnumerator RateCorpMonsters() {
		// Iterator method, so it does nothing unless run with StartCoroutine. It waits half a
		// second, opens the store page, then spends the zero-price rateIt item silently. Because
		// rateIt is a one-time purchase, the 250 reward is granted only the first time, after a
		// further 1.5 seconds.
		yield return new WaitForSeconds(.5f);
		Application.OpenURL(SocialManager.Instance.GooglePlayURL);
		
		if(BuyItem(rateIt, false)) {
			// User Tracking!
			UserTracking.Instance.LogUserRateApp();
			
			// Wait a bit (after the app is returned)
			yield return new WaitForSeconds(1.5f);
			
			// Give Users 250 Bucks for Rating Corp. Monsters
			ShowIAPReward(250);
			// AddBucks also records the amount through StatsManager.BoughtBucks, so free rewards
			// count there too.
			AddBucks(250);
		}
	}
	
	public IEnumerator LikeCorpMonsters () {
		// Same flow as the rating reward, using the Facebook page and the likeIt item.
		yield return new WaitForSeconds(.5f);
		Application.OpenURL(SocialManager.Instance.FacebookAppPageURL);
		
		if(BuyItem(likeIt, false)) {
			// User Tracking!
			UserTracking.Instance.LogUserFacebookLike();
			
			// Wait a bit (after the app is returned)
			yield return new WaitForSeconds(1.5f);
			
			ShowIAPReward(250);
			AddBucks(250);
		}
	}
	
	/// <summary>
	/// Gatekeeper for every in-game purchase. The price is read and deducted before item.Buy,
	/// because Buy raises the count and an upgradable's Price would then report the next level:
	/// buying level 1 of a power-up with 1000 bucks costs 250 and leaves 750. An available item
	/// that costs too much shows the more-bucks prompt, while unavailable items fail silently. Each
	/// success is saved at once through SaveAll.
	/// </summary>
	bool BuyItem ( StoreItem item, bool makePurchaseSound = true ) {
		if (item.AvailableForPurchase()) {
			if (item.InBudget( _availableBucks )) {
				RemoveBucks(item.Price());
				item.Buy();
				
				if (makePurchaseSound) {
					SoundManager.Instance.PlayStorePurchase();
				}
				
				SaveAll();
				
				return true;
			} else {
				ShowMoreBucksSign();
			
				return false;
			}
		} else {
			return false;
		}
	}
	
	/// <summary>
	/// Credits bucks, updates both balance labels and persists immediately. It is used both for
	/// billing packs and for free rewards.
	/// </summary>
	public void AddBucks ( int amount ) {
		_availableBucks += amount;
		bucksLabel.text = _availableBucks.ToString();
		bucksLabel2.text = _availableBucks.ToString();
		
		SaveAll();
		
		StatsManager.Instance.BoughtBucks(amount);
	}
	
	// Utility
	public bool HasChillPill () {
		// The Has and Use pairs let gameplay code check stock before consuming it. UseItem saves
		// the count but does not flush PlayerPrefs to disk.
		return chillPill.Quantity() > 0;
	}
	
	public void UseChillPill () {
		chillPill.UseItem();
	}
	
	public bool HasChillTablet () {
		return chillTablet.Quantity() > 0;
	}
	
	public void UseChillTablet () {
		chillTablet.UseItem();
	}
	
	public bool HasChillShot () {
		return chillShot.Quantity() > 0;
	}
	
	public void UseChillShot () {
		chillShot.UseItem();
	}
	
	// Store Items
	public int ItemsInBudget () {
		// Counts items the player could buy right now. With 600 bucks and nothing owned, the five
		// level-0 power-ups at 250 and the 500 cupcake qualify, giving 6.
		int itemsReady = 0;
		foreach (StoreItem item in _storeItems) {
			if ((item != likeIt) && (item != rateIt) && item.AvailableForPurchase() && item.InBudget( _availableBucks )) {
				++itemsReady;
			}
		}
		return itemsReady;
	}
	
	// Utility
	public void Reset () {
		// Reloads the balance and counts from PlayerPrefs, writes them straight back and refreshes
		// both store screens, so the store then shows whatever was stored.
		RestoreFromSaved();
		SaveAll();
		
		UpdateItemStoreUI();
		UpdateBuckStoreUI();
	}
	
	public void UpdateItemStoreUI () {
		// Refreshes the item store's balance label and every item's widgets.
		bucksLabel.text = _availableBucks.ToString();
		
		foreach (StoreItem item in _storeItems) {
			item.UpdateUI();
		}
	}
	
	public void ShowSwipeHint () {
		// Counts calls in PlayerPrefs. The first three calls leave the hint alone, and from the
		// fourth on it is deactivated, e.g. a stored 3 becomes 4 and hides it. The count keeps
		// growing on each call.
		_shownSwipeHints = PlayerPrefs.GetInt(Key.Make("Settings.StoreSwipeHints"), 0);	
		_shownSwipeHints += 1;
		if (_shownSwipeHints > 3) {
			NGUITools.SetActive(swipeHint.gameObject, false);	
		}
		PlayerPrefs.SetInt(Key.Make("Settings.StoreSwipeHints"), _shownSwipeHints);
	}
		
	public void UpdateBuckStoreUI () {
		// Hides the reward animation. When billing has not yet reported support, it initializes
		// billing again so a later support event can enable purchases.
		bucksLabel2.text = _availableBucks.ToString();
		NGUITools.SetActive(buckStoreReward.gameObject, false);
		
		// Restore
		if (_productCount == 0)
			IABAndroid.init(GooglePlayPublicKey);
	}
	
	public void SaveAll () {
		// Writes the balance and every item's count, then flushes PlayerPrefs to disk through
		// Save; the per-item Save calls only set keys.
		PlayerPrefs.SetInt(Key.Make("Inv.AvailableBucks"), _availableBucks);
		
		// Store Items
		foreach (StoreItem item in _storeItems) {
			item.Save ();
		}
		
		Save();
	}
	
	void RemoveBucks ( int amount ) {
		// Clamps the result to between 0 and the current balance: 1000 minus 250 gives 750, 200
		// minus 250 gives 0 rather than a negative balance, and a negative amount cannot raise the
		// balance. It does not save; BuyItem calls SaveAll afterwards.
		_availableBucks = Mathf.Clamp(_availableBucks - amount, 0, _availableBucks);
		bucksLabel.text = _availableBucks.ToString();
		bucksLabel2.text = _availableBucks.ToString();
	}
	
	int AvailableBucks {
		get { return _availableBucks; }
	}
	
	// Save & Restore
	void Save () {
		PlayerPrefs.Save();
	}
	
	void RestoreFromSaved () {
		// Loads the balance and each item's count, then unlocks projectiles for owned monsters,
		// passing false as the second argument where the purchase path passes none. Finally it
		// resets ProjectileManager and recomputes power-up levels from the restored counts. It
		// relies on Init having called SetInfo on every item, since Restore reads each item's key.
		_availableBucks = PlayerPrefs.GetInt(Key.Make("Inv.AvailableBucks"), 0);
		
		// Store Items
		foreach (StoreItem item in _storeItems) {
			item.Restore ();
		}
		
		// Unlock Any Monsters
		if (cupcake.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Cupcake, false);
		}
		if (donut.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Donut, false);
		}
		if (pie.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Pie, false);
		}
		if (pineapple.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Pineapple, false);
		}
		if (icecube.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Icecube, false);
		}
		if (rubikscube.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.RubiksCube, false);
		}
		if (iron.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Iron, false);
		}
		if (fish.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Fish, false);
		}
		if (lobster.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Lobster, false);
		}
		if (porcupine.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Porcupine, false);
		}
		if (ninjastar.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.NinjaStar, false);
		}
		if (cinderblock.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Cinderblock, false);
		}
		if (grenade.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Grenade, false);
		}
		if (enterprise.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Enterprise, false);
		}
		if (cactus.Quantity() > 0) {
	        ProjectileManager.Instance.UnlockProjectile(ProjectileName.Cactus, false);
		}
		
		ProjectileManager.Instance.Reset();
		PowerUpManager.Instance.UpdatePowerUpLevels();
	}
	
	// Monetization
	
	// Android
	void AndroidBillingSupported ( bool supported ) {
		// Sets the billing-ready flag: all five products when supported, none otherwise.
		if (supported) {
            UnityEngine.Debug.Log("[Store IAP]: Billing Supported");
            _productCount = _products.Length;
		} else {
            UnityEngine.Debug.Log("[Store IAP]: Billing NOT Supported");
            _productCount = 0;
		}
	}
	
	/// <summary>
	/// Maps the product id to a pack number and a bucks amount, e.g. the third id gives pack 3 and
	/// 25000 bucks. An id not in the list credits nothing, but the activity indicator is still
	/// hidden.
	/// </summary>
	void AndroidPurchaseSucceeded (string product, string devPayload) {
		UnityEngine.Debug.Log("[Store IAP]: Product Purchases Successfully");
		
		bool success = false;
		int bucks = 0;
		int packNumber = 0;
		if (product == _products[0]) {
			packNumber = 1;
			bucks = 2500;
			success = true;
		} else if (product == _products[1]) {
			packNumber = 2;
			bucks = 10000;
			success = true;
		} else if (product == _products[2]) {
			packNumber = 3;
			bucks = 25000;
			success = true;
		} else if (product == _products[3]) {
			packNumber = 4;
			bucks = 75000;
			success = true;
		} else if (product == _products[4]) {
			packNumber = 5;
			bucks = 200000;
			success = true;
		}
		
		if (success) {
			ShowIAPReward(bucks);
			AddBucks(bucks);
			
			// Tracking
			StatsManager.Instance.AddLifetimePurchase();
			UserTracking.Instance.LogPurchase(packNumber, StatsManager.Instance.LifeTimePurchases());
		}
		
		AlertManager.Instance.HideActivity();
	}
	
	/// <summary>
	/// Shows an alert and hides the activity indicator; the balance is unchanged.
	/// </summary>
	void AndroidPurchaseFailed (string product, string devPayload) {
		UnityEngine.Debug.Log("[Store IAP]: Purchase Failed: " + product);
		AlertManager.Instance.ShowAlert("There Was A Boo Boo\nPurchasing Your Bucks.\nTry Again In A Bit!");
		AlertManager.Instance.HideActivity();
		
		// User Tracking!
		UserTracking.Instance.LogPurchaseFailed();
	}
	
	/// <summary>
	/// Cancellation only hides the activity indicator, with no alert or tracking.
	/// </summary>
	void AndroidPurchaseCancelled (string product, string devPayload) {
		UnityEngine.Debug.Log("[Store IAP]: Purchase Cancelled: " + product);
		AlertManager.Instance.HideActivity();
	}
	
	void BuyIAP ( string product , int quantity ) {
		// Starts the plugin purchase for the product id; the result arrives through the events
		// attached in AssignListeners.
		IABAndroid.purchaseProduct(product);
	}
	
	/// <summary>
	/// Requires both network reachability and the billing-ready flag. When either is missing it
	/// alerts the player itself, so callers only need to skip the purchase.
	/// </summary>
	bool CanMakeIAPPurchases () {
		bool connectedToInternet = Application.internetReachability != NetworkReachability.NotReachable;
	    bool canPurchase = false;
		if (connectedToInternet) {
			canPurchase = (_productCount > 0);	
		}
		
        if (canPurchase)
            UnityEngine.Debug.Log("[Store IAP]: Connected & Purchases can be made.");
        else
            AlertManager.Instance.ShowAlert("You can't make purchases.\nDo you have\nInternet Access?");
		
		return canPurchase;
	}
	
	/// <summary>
	/// Shows the amount, e.g. "+2500", then activates and plays the reward animation and the
	/// purchase sound; UpdateBuckStoreUI deactivates it again.
	/// </summary>
	void ShowIAPReward ( int amount ) {
		buckStoreRewardLabel.text = "+" + amount;
		NGUITools.SetActive(buckStoreReward.gameObject, true);
		buckStoreReward.Play();
		SoundManager.Instance.PlayStorePurchase();
	}

}
