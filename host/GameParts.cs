// The game scene's parts: monsters, Tankie, props, projectiles, effects, the HUD, the panels and the stores.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// ---- office parts ----

	static MonsterBehaviour Monster(string name, float x)
	{
		// The root holds the MonsterBehaviour and the Reward. Only x comes from the caller, so
		// every monster built here differs from the others only in its x position and its name.
		var root = Obj(name, null, null, x, -1.8f, 16);
		var ma = MonsterModel(name, root);
		// The head is a separate child with its own box. Its Parent component is given the root
		// transform, which links head hits back to this monster's root.
		var head = Obj(name + "Head", root, "Monsters", 0, 1.6f, 0);
		Box(head, 1, 1, 1);
		head.AddComponent<Parent>().parent = root.transform;
		var decoy = Hidden(name + "Decoy", root, 0, 1.2f, -0.6f);
		// NameToLayer returns -1 when the project defines no layer with this name, and Unity
		// refuses -1 as a layer. A "Decoys" layer must therefore exist in the project settings.
		decoy.layer = LayerMask.NameToLayer("Decoys");
		Mesh(decoy);
		Box(decoy, 1.2f, 1.5f, 0.2f);
		decoy.AddComponent<Parent>().parent = root.transform;
		// Each decoy gets a blank 256 by 256 texture named after its monster. For example, the
		// monster "Nerd" gets "NerdDecoyPhoto".
		decoy.AddComponent<Decoy>().texture = new Texture2D(256, 256) { name = name + "DecoyPhoto" };
		var icon = Hidden(name + "PowerUpIcon", root);
		Anim(icon, "PowerUp-Show:0.3", "PowerUp-Hide:0.3");
		// The PowerUpSprite and the UISprite it drives sit on the same hidden icon object, next to
		// that object's show and hide clips.
		var pus = icon.AddComponent<PowerUpSprite>();
		pus.sprite = icon.AddComponent<UISprite>();
		var mb = root.AddComponent<MonsterBehaviour>();
		mb.model = ma.transform;
		mb.head = head.transform;
		mb.decoy = decoy.transform;
		mb.powerUpSprite = pus;
		// Every monster gets the same reward: 100 points, 10 bucks, and takesCritical set to true.
		// Tankie and the props pass false.
		RewardOn(root, 100, 10, true);
		return mb;
	}

	/// <summary>A Reward with its floating "+points" label (show target with a "Scale" child).</summary>
	static Reward RewardOn(GameObject go, int points, int bucks, bool takesCritical)
	{
		var r = go.AddComponent<Reward>();
		r.points = points;
		r.bucks = bucks;
		r.takesCritical = takesCritical;
		// The show target is a hidden child of the rewarded object, offset 0, 3, 0, and named
		// after it plus "Reward", as in "HottieReward".
		var target = Hidden(go.name + "Reward", go, 0, 3, 0);
		r.animations = Anim(target, "Reward-Show:0.5", "Reward-Hide:0.5");
		// The clips are fetched by the part of each Anim string before the colon. If an Anim
		// string is renamed but this lookup is not, the indexer yields null and reading .clip
		// throws.
		r.showAnimation = r.animations["Reward-Show"].clip;
		r.hideAnimation = r.animations["Reward-Hide"].clip;
		// The label hangs under a child named "Scale" of the show target, not directly under the
		// target.
		r.label = Label(go.name + "RewardLabel", Obj("Scale", target));
		r.showTarget = target.transform;
		return r;
	}

	static Tankie TankieObject(GameObject parent, float x, float y, float z)
	{
		var go = Obj("Tankie", parent, "Tankie", x, y, z);
		Mesh(go);
		go.AddComponent<AudioSource>();
		var anim = go.AddComponent<Animation>();
		var t = go.AddComponent<Tankie>();
		// Five hit clips are created and added to the Animation. ToArray runs the Select once,
		// here, so each clip is added once and t.hit keeps the results instead of re-adding them
		// on every enumeration.
		t.hit = new[] { "Hit-Angry", "Hit-Angry-Jump", "Hit-Confused", "Hit-Shake", "Hit-Surprised" }.Select(n => AddTo(anim, Clip(n))).ToArray();
		// Commands.Show walks this Animation and lists every enabled state except the idle one as
		// "Tankie <clip>".
		t.coolerAnimation = anim;
		t.playBoredAfter = 10;
		Fill(t, anim);
		// The body, tank and spout each get their own box and their own hit component. Each of
		// those components has parent set to this same Tankie.
		var bodyCol = Obj("TankieBody", go, "Tankie", 0, 1, 0);
		Box(bodyCol, 1, 2, 1);
		bodyCol.AddComponent<ChildCollision>().parent = t;
		var tank = Obj("TankieTank", go, "Tankie", 0, 2.5f, 0);
		Box(tank, 1, 1, 1);
		tank.AddComponent<TankHit>().parent = t;
		var spout = Obj("TankieSpout", go, "Tankie", 0, 1.5f, -0.6f);
		Box(spout, 0.3f, 0.3f, 0.3f);
		spout.AddComponent<SpoutHit>().parent = t;
		t.tank = tank.transform;
		t.spoutCollider = spout.transform;
		// The eye objects have no box and are stored as spout1 and spout2.
		t.spout1 = Obj("TankieEyeLeft", go, null, -0.3f, 2, -0.5f).transform;
		t.spout2 = Obj("TankieEyeRight", go, null, 0.3f, 2, -0.5f).transform;
		// Effect builds a non-looping particle object. Prefab returns a Transform, and the
		// ParticleSystem is read from it, so each field holds the prefab's system.
		t.waterHole = Prefab(Effect("WaterHole", 4f)).GetComponent<ParticleSystem>();
		t.tears = Prefab(Effect("Tears", 2f)).GetComponent<ParticleSystem>();
		RewardOn(go, 10, 0, false);
		return t;
	}

	/// <summary>A hanging prop (plaque or clock): falls when hit, its PropManager brings a new one.</summary>
	static GameObject Prop(string name, float x, int points, int bucks)
	{
		// Every prop hangs at y 2.5 and z 24, with x given by the caller. In GameScene the Clock
		// is placed at -4 and the Plaque at 4.
		var go = Obj(name, null, "Props", x, 2.5f, 24);
		Mesh(go);
		Box(go, 1, 1, 0.2f);
		// The hit sound is looked up as the prop's name plus "Hit", for example "ClockHit".
		go.AddComponent<AudioSource>().clip = Snd(name + "Hit");
		go.AddComponent<Rigidbody>();
		// The hinge anchor sits at local y 0.5, which is half of the height of 1 given to Box.
		go.AddComponent<HingeJoint>().anchor = V(0, 0.5f, 0);
		RewardOn(go, points, bucks, false);
		return go;
	}

	static Transform Clock()
	{
		// The clock is a Prop worth 25 points and 2 bucks, with three hand transforms added. The
		// whole object becomes a prefab, and GameScene later gives it to PropManager and
		// instantiates a copy.
		var go = Prop("Clock", -4, 25, 2);
		var c = go.AddComponent<Clock>();
		c.hours = Obj("HourHand", go).transform;
		c.minutes = Obj("MinuteHand", go).transform;
		c.seconds = Obj("SecondHand", go).transform;
		return Prefab(go);
	}

	static PaperTosser Tosser(string name, float x)
	{
		// Tossers stand at z 35, behind the monsters at 16 and the props at 24.
		var go = Obj(name, null, null, x, -1, 35);
		Mesh(go);
		Anim(go, "PaperTosser-Toss:2");
		return go.AddComponent<PaperTosser>();
	}

	static void Path(string name, params Vector3[] nodes)
	{
		// iTween finds a path by its pathName. The object is "CoffeeOutPath", for example, but the
		// lookup key stays "CoffeeOut".
		var p = Obj(name + "Path").AddComponent<iTweenPath>();
		p.pathName = name;
		// The List constructor copies the params array, so the path keeps its own node list.
		p.nodes = new List<Vector3>(nodes);
	}

	/// <summary>A particle effect object (made into a prefab by the caller).</summary>
	static GameObject Effect(string name, float duration)
	{
		var go = Obj(name);
		// Looping is switched off on every effect made here, because the effect is used as a
		// prefab.
		Particles(go, duration).loop = false;
		return go;
	}

	// ---- projectiles ----

	struct Ammo
	{
		/// <summary>
		/// The field string is passed to Set as a ProjectileManager member name, so it must match
		/// that member exactly. The type also names the prefab object.
		/// </summary>
		public string field; public ProjectileName type; public ProjectileWeight weight; public bool sticks, destroys;
		/// <summary>
		/// Sticking and destroying default to false. Only the entries that pass them switch them
		/// on.
		/// </summary>
		public Ammo(string f, ProjectileName t, ProjectileWeight w, bool s = false, bool d = false) { field = f; type = t; weight = w; sticks = s; destroys = d; }
	}

	/// <summary>
	/// The field key and the object name can differ. For example, the "trophy" entry builds an
	/// object named "GolfTrophy", a Heavy projectile, stored under the field "trophy".
	/// </summary>
	static readonly Ammo[] projectiles = {
		new Ammo("apple", ProjectileName.Apple, ProjectileWeight.Light),
		new Ammo("cinderblock", ProjectileName.Cinderblock, ProjectileWeight.Heavy),
		new Ammo("donut", ProjectileName.Donut, ProjectileWeight.Light),
		new Ammo("enterprise", ProjectileName.Enterprise, ProjectileWeight.Medium),
		new Ammo("fish", ProjectileName.Fish, ProjectileWeight.Medium),
		new Ammo("trophy", ProjectileName.GolfTrophy, ProjectileWeight.Heavy),
		new Ammo("grenade", ProjectileName.Grenade, ProjectileWeight.Medium, false, true),
		new Ammo("photo", ProjectileName.HotChickPhoto, ProjectileWeight.Light, true),
		new Ammo("icecube", ProjectileName.Icecube, ProjectileWeight.Light),
		new Ammo("iron", ProjectileName.Iron, ProjectileWeight.Heavy),
		new Ammo("lobster", ProjectileName.Lobster, ProjectileWeight.Medium),
		new Ammo("cupcake", ProjectileName.Cupcake, ProjectileWeight.Light, false, true),
		new Ammo("mug", ProjectileName.Mug, ProjectileWeight.Medium),
		new Ammo("ninjastar", ProjectileName.NinjaStar, ProjectileWeight.Light, true),
		new Ammo("pie", ProjectileName.Pie, ProjectileWeight.Light, false, true),
		new Ammo("pineapple", ProjectileName.Pineapple, ProjectileWeight.Medium),
		new Ammo("porcupine", ProjectileName.Porcupine, ProjectileWeight.Medium, true),
		new Ammo("rubikscube", ProjectileName.RubiksCube, ProjectileWeight.Light),
		new Ammo("stapler", ProjectileName.Stapler, ProjectileWeight.Medium),
		new Ammo("knifeblock", ProjectileName.knifeblock, ProjectileWeight.Heavy, true),
		new Ammo("cactus", ProjectileName.Cactus, ProjectileWeight.Medium, true),
		new Ammo("blueApple", ProjectileName.blueApple, ProjectileWeight.Light),
	};

	static Transform Projectile(Ammo a, Transform hitParticles)
	{
		// The object is named with the enum's ToString, so Commands.Show prints the same type
		// name.
		var go = Obj(a.type.ToString(), null, "Projectile");
		Mesh(go);
		Box(go, 0.3f, 0.3f, 0.3f);
		var p = go.AddComponent<Projectile>();
		p.type = a.type;
		p.weight = a.weight;
		p.sticksOnCollision = a.sticks;
		// One flag, destroys, sets both of these fields, so they always agree. Pie sets both to
		// true, and apple leaves both false.
		p.destroysOnMonsterHit = a.destroys;
		p.emitParticlesOnDestroy = a.destroys;
		// Every projectile gets the same hitParticles prefab, which the caller builds once.
		p.hitParticles = hitParticles;
		Fill(p);
		return Prefab(go);
	}

	// ---- the interface ----

	/// <summary>A panel UIManager animates: UIPanel plus the clips it plays (hidden unless visible).</summary>
	static Animation Panel(string name, GameObject parent, bool hide = true)
	{
		// Panels start hidden unless hide is false. In GameScene only SettingsButton passes false.
		var go = hide ? Hidden(name, parent) : Obj(name, parent);
		go.AddComponent<UIPanel>();
		return Anim(go, "Panel-Show:0.5", "Panel-Lower:0.5", "Panel-PopUp:0.3");
	}

	static Transform MenuButton(GameObject menu, string name, string method, string text)
	{
		// The button's target "MainMenu" is a string, and it must match the name of the MainMenu
		// object that GameScene builds.
		var b = Obj(name, menu);
		Mesh(b);
		Anim(b, name + "-Idle:1");
		b.AddComponent<UIButtonSound>().audioClip = Snd("ButtonClick");
		Button(b, "MainMenu", method, text);
		return b.transform;
	}

	static GameObject BuildHud(GameObject ui)
	{
		var go = Obj("HUD", ui);
		var h = go.AddComponent<HUDManager>();
		// The HUD's UIPanel sits on the HUD object itself, not on a child.
		h.hudPanel = go.AddComponent<UIPanel>();
		Label("AMPsHeading", go, "AMPs");
		h.scoreLabel = Label("Score", go, "0");
		// The score and bucks labels each get their own Counter-Up and Counter-Down Animation on
		// the label's object.
		h.scoreAnimation = Anim(h.scoreLabel.gameObject, "Counter-Up:0.3", "Counter-Down:0.3");
		Label("BucksHeading", go, "Bucks");
		h.bucksLabel = Label("Bucks", go, "0");
		h.bucksAnimation = Anim(h.bucksLabel.gameObject, "Counter-Up:0.3", "Counter-Down:0.3");
		h.triplePoints = Anim(Obj("TripleAMPs", go), "Badge-Pulse:0.5");
		Label("TripleAMPsText", h.triplePoints.gameObject, "x3");
		h.tripleBucks = Anim(Obj("TripleBucks", go), "Badge-Pulse:0.5");
		Label("TripleBucksText", h.tripleBucks.gameObject, "x3");
		// The pause button starts hidden. Its target "UI" must match the name of the UI root
		// object.
		h.pauseButton = Hidden("PauseButton", go);
		Button(h.pauseButton, "UI", "PressPauseButton", "Pause");
		return go;
	}

	static GameObject BuildRagemeter(GameObject ui)
	{
		var go = Obj("Ragemeter", ui);
		var r = go.AddComponent<RagemeterManager>();
		r.animations = Anim(go, "RageGage-Shake:0.5", "RageGage-GotAngrier:0.5");
		// RageManager's panel is a hidden child, so the Ragemeter object and its animations stay
		// active while the panel is hidden.
		var panel = Hidden("RagePanel", go);
		r.panel = panel.AddComponent<UIPanel>();
		Label("RageHeading", panel, "Rage");
		r.face = Widget<UISlider>("RageFace", panel);
		r.faceEmpty = Sprite("RageFaceEmpty", r.face.gameObject);
		r.faceFull = Widget<UIFilledSprite>("RageFaceFull", r.face.gameObject);
		// The filled sprite is the slider's foreground. Commands.Show prints the slider by its
		// object name: a value of 0.37 becomes "RageFace: 37%".
		r.face.foreground = r.faceFull.transform;
		r.face5 = Widget<UISpriteAnimation>("RageFace5", panel);
		r.face6 = Widget<UISpriteAnimation>("RageFace6", panel);
		r.face7 = Widget<UISpriteAnimation>("RageFace7", panel);
		// For i = 3, face3_1 is set to "Rage3-Empty" and face3_2 to "Rage3-Full". Faces 5 to 7 are
		// sprite animations and are set above.
		for (int i = 1; i <= 4; i++) { Set(r, "face" + i + "_1", "Rage" + i + "-Empty"); Set(r, "face" + i + "_2", "Rage" + i + "-Full"); }
		// The countdown text starts at "3.0", and GameScene sets rage.maxRageCountdown to 3.
		r.countdown = Label("Countdown", panel, "3.0");
		return go;
	}

	static void BuildChill(GameObject hud, ChillManager c)
	{
		// The chill panel is built under the HUD object. GameScene hides it right after
		// activation.
		var panel = Obj("ChillPanel", hud);
		c.panel = panel.AddComponent<UIPanel>();
		Anim(panel, "chill-show:0.5");
		c.bar = Widget<UISlider>("ChillBar", panel);
		c.chillSprite = Sprite("ChillItem", panel);
		c.spotSprite = Sprite("ChillSpot", panel);
		c.chillParticles = Particles(Obj("ChillParticles", panel), 1f);
		// The target "GameManager" names the object that also carries ChillManager.
		Button(panel, "GameManager", "ActivateNextChill", "Take a Chill");
		c.tabletTexture = "Chill-Tablet";
		c.pillTexture = "Chill-Pill";
		c.shotTexture = "Chill-Shot";
		c.spotNotReadyTexture = "ChillSpot-NotReady";
		c.spotReadyTexture = "ChillSpot-Ready";
		// Relief grows from tablet to pill to shot: 0.25, then 0.5, then 1.
		c.chillTabletRelief = 0.25f;
		c.chillPillRelief = 0.5f;
		c.chillShotRelief = 1f;
	}

	static Transform AwardPrefab()
	{
		var go = Obj("Award");
		var a = go.AddComponent<Award>();
		a.titleLabel = Label("AwardTitle", go);
		a.descriptionLabel = Label("AwardDescription", go);
		a.progress = Widget<UISlider>("AwardProgress", go);
		a.check = Sprite("AwardCheck", go, "Checkmark");
		// The "(done)" label is a child of the check sprite. Commands.Visible requires every
		// parent to be active, so the label shows only while the check's object is active.
		Label("Done", a.check.gameObject, "(done)");
		return Prefab(go);
	}

	static UISprite AmmoSprite(GameObject panel, string name, string text)
	{
		// The sprite name is the same as the object name, for example "Mug".
		var s = Sprite(name, panel, name);
		Label(name + "Name", s.gameObject, text);
		return s;
	}

	static UISprite SocialButton(GameObject panel, string name, string method, out Animation reward, out UILabel rewardLabel)
	{
		// The button, the spinning indicator and the reward pop are all children of the given
		// panel. The Animation and its label come back through the out parameters.
		Button(panel, "Social", method, "Post to " + name);
		var indicator = Sprite(name + "Activity", panel, "Activity");
		Anim(indicator.gameObject, "Activity-Spin:1");
		reward = Anim(Obj(name + "Reward", panel), "Reward-Pop:1");
		rewardLabel = Label(name + "RewardLabel", reward.gameObject);
		return indicator;
	}

	// ---- the stores ----

	static readonly string[][] upgrades = {
		new[] { "triplePoints", "UpgradeTriplePoints", "3x AMPs" }, new[] { "tripleBucks", "UpgradeTripleBucks", "3x Bucks" },
		new[] { "megaHits", "UpgradeMegaHits", "Mega Hits" }, new[] { "slowMotion", "UpgradeSlowMotion", "Freeze Time" },
		new[] { "officeVault", "UpgradeOfficeVault", "Office Vault" } };
	/// <summary>
	/// Each row holds the StoreManager field, the Store method and the shown text. Chill rows are
	/// built as kind 1, so they get a quantity label.
	/// </summary>
	static readonly string[][] chills = {
		new[] { "chillTablet", "BuyChillTablet", "Chill Tablet" }, new[] { "chillPill", "BuyChillPill", "Chill Pill" },
		new[] { "chillShot", "BuyChillShot", "Chill Shot" } };
	/// <summary>
	/// Ammo rows are kind 2 and get an owned checkmark. Their field names reuse the projectile
	/// keys, such as "cupcake".
	/// </summary>
	static readonly string[][] ammo = {
		new[] { "cupcake", "BuyCupcake", "Cupcake" }, new[] { "donut", "BuyDonut", "Donut" }, new[] { "pie", "BuyPie", "Pie" },
		new[] { "pineapple", "BuyPineapple", "Pineapple" }, new[] { "cactus", "BuyCactus", "Cactus" }, new[] { "iron", "BuyIron", "Iron" },
		new[] { "icecube", "BuyIcecube", "Ice Cube" }, new[] { "rubikscube", "BuyRubiksCube", "Puzzle Cube" },
		new[] { "enterprise", "BuyEnterprise", "Starship" }, new[] { "porcupine", "BuyPorcupine", "Porcupine" },
		new[] { "fish", "BuyFish", "Fish" }, new[] { "lobster", "BuyLobster", "Lobster" }, new[] { "ninjastar", "BuyNinjaStar", "Ninja Star" },
		new[] { "cinderblock", "BuyCinderBlock", "Cinder Block" }, new[] { "grenade", "BuyGrenade", "Grenade" } };
	/// <summary>
	/// Pack i has the text packs[i] and the method "BuyBucksPack" plus (i + 1). For i = 0 that is
	/// "BuyBucksPack1", shown as "2,500 Bucks".
	/// </summary>
	static readonly string[] packs = { "2,500", "10,000", "25,000", "75,000", "200,000" };

	/// <summary>One store row: the StoreItem's widgets under an object named after the item.</summary>
	static StoreItem Item(GameObject panel, string[] d, int kind)
	{
		// The row object takes the shown text as its name, while the icon takes the field name.
		// For example, the row "Puzzle Cube" has the icon "rubikscube".
		var row = Obj(d[2], panel);
		Label("Item", row, d[2]);
		var item = new StoreItem { icon = Sprite("Icon", row, d[0]), description = Label("Description", row), price = Label("Price", row) };
		item.coin = Sprite("Coin", item.price.gameObject, "Coin");
		// Kind 0 (upgrades) adds an upgrade label and a level slider, kind 1 adds a quantity
		// label, and kind 2 adds an owned checkmark. Kind 3 adds none of these.
		if (kind == 0) { item.upgrade = Label("Upgrade", row); item.slider = Widget<UISlider>("Level", row); }
		if (kind == 1) item.quantity = Label("Quantity", row);
		if (kind == 2) Label("Owned", (item.checkMark = Sprite("Owned", row, "Checkmark")).gameObject, "(owned)");
		// Every row's button targets "Store", the name BuildStores gives the StoreManager object.
		// Kind 0 reads "Upgrade", and every other kind, freebies included, reads "Buy".
		Button(row, "Store", d[1], kind == 0 ? "Upgrade" : "Buy");
		return item;
	}

	static GameObject BuildStores(GameObject ui, UIManager uim)
	{
		var go = Obj("Store", ui);
		var st = go.AddComponent<StoreManager>();
		st.GooglePlayPublicKey = "game-billing-key";
		st.AppStoreReceiptValidationURL = "https://example.com/game/receipts";

		uim.itemsStorePanelAnim = Panel("ItemStorePanel", ui);
		var isp = uim.itemsStorePanelAnim.gameObject;
		Label("Title", isp, "Item Store");
		Label("BucksHeading", isp, "Corp. Bucks");
		st.bucksLabel = Label("Bucks", isp);
		st.swipeHint = Anim(Obj("SwipeHint", isp), "Swipe:1");
		Label("SwipeHintText", st.swipeHint.gameObject, "Swipe for more");
		// Set receives d[0] as the StoreManager member name. For example, the "megaHits" row lands
		// in st.megaHits.
		foreach (var d in upgrades) Set(st, d[0], Item(isp, d, 0));
		foreach (var d in chills) Set(st, d[0], Item(isp, d, 1));
		foreach (var d in ammo) Set(st, d[0], Item(isp, d, 2));
		st.storePileParticles = Particles(Obj("StorePile", isp), 1f);
		Button(isp, "UI", "PressMoreBucksButton", "More Bucks");
		Button(isp, "UI", "PressStoreBackButton", "Back");

		uim.buckStorePanelAnim = Panel("BucksStorePanel", ui);
		var bsp = uim.buckStorePanelAnim.gameObject;
		Label("Title", bsp, "Bucks Store");
		Label("BucksHeading", bsp, "Corp. Bucks");
		st.bucksLabel2 = Label("Bucks", bsp);
		for (int i = 0; i < packs.Length; i++) Button(bsp, "Store", "BuyBucksPack" + (i + 1), packs[i] + " Bucks");
		st.rateIt = Item(bsp, new[] { "rateIt", "RateCorpMonsters", "Rate It" }, 3);
		// The freebie rows are built as kind 3, so they have only an icon, a description, a price
		// and a button.
		st.rateIt.isFreebie = true;
		st.likeIt = Item(bsp, new[] { "likeIt", "LikeCorpMonsters", "Like It" }, 3);
		st.likeIt.isFreebie = true;
		st.buckStoreReward = Anim(Obj("BucksReward", bsp), "Reward-Pop:1");
		st.buckStoreRewardLabel = Label("BucksRewardLabel", st.buckStoreReward.gameObject);
		Button(bsp, "UI", "PressBucksStoreBackButton", "Back");

		uim.moreBucksSignPanelAnim = Panel("MoreBucksPanel", ui);
		var mbp = uim.moreBucksSignPanelAnim.gameObject;
		Label("Message", mbp, "Not enough Corp. Bucks!\nGet more?");
		Button(mbp, "UI", "PressYesButtonOnMoreBucksPanel", "Yes");
		Button(mbp, "UI", "PressNoButtonOnMoreBucksPanel", "No");
		return go;
	}

	// ---- tutorial ----

	static readonly string[] tutorialTexts = {
		"Hello friend! Your co-workers\nare driving you mad.",
		"Pull back the slingshot and let go\nto throw at the co-worker who stood up!",
		"Nice shot! Every hit earns\nAnger Management Points.",
		"This is your Rage Meter. Co-workers\nyou leave standing make you angrier.",
		"When it fills up you have seconds to\ncalm down, or you have a breakdown!",
		"You get a new piece of ammo\nwith every throw.",
		"Hits also earn Corp. Bucks.",
		"Your score is counted in AMPs.",
		"Spend your Bucks in the store.\nThere are no more monsters at work!",
		"The store has power ups,\nrage medicine and new ammo.",
		"After each breakdown, read a factoid\nand check your awards. Get to work!" };
	/// <summary>
	/// Timings pair with tutorialTexts index by index, and both arrays hold 11 entries, so adding a
	/// message needs a timing too. The second entry is 0.
	/// </summary>
	static readonly float[] tutorialTimings = { 2.5f, 0f, 2.5f, 3f, 3f, 2.5f, 2.5f, 2.5f, 3f, 2.5f, 3f };
}
