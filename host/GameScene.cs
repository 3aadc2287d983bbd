// The game scene: the office (camera, slingshot, six monsters, the boss, Tankie, props), the managers
// and the NGUI interface with every panel UIManager animates. Inspector values are set here.
using System;
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// The order matters twice: the index sets each monster's x, and the stats fields assigned near
	/// the end read monsters by index.
	/// </summary>
	static readonly string[] monsterNames = { "Hottie", "Nerd", "Backstabber", "Assistant", "Lifer", "Lackey" };

	static void BuildGame()
	{
		// ---- camera ----
		var camMenu = Obj("CameraMenuPosition", null, null, 0, 0.5f, -6);
		var camFire = Obj("CameraFiringPosition", null, null, 0, 1, -2.5f);
		// A positive pitch of 8 degrees tilts the firing view downward. The menu position has no
		// rotation.
		camFire.transform.localRotation = Quaternion.Euler(8, 0, 0);
		// The camera starts at the same coordinates as CameraMenuPosition, 0, 0.5, -6.
		var camera = Obj("Camera", null, null, 0, 0.5f, -6);
		// The MainCamera tag is what Camera.main finds.
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<AudioSource>();
		var camAnim = Anim(camera, "HeadBob:1", "RageShake:0.5");
		var fx = Obj("CameraFX", camera);
		var cm = camera.AddComponent<CameraManager>();
		// The explosion plays on its own Animation on the CameraFX child, apart from the head bob
		// and rage shake clips on the camera.
		cm.independentAnim = Anim(fx, "Explosion:1");
		cm.headBob = camAnim["HeadBob"].clip;
		cm.rageShake = camAnim["RageShake"].clip;
		cm.explostion = cm.independentAnim["Explosion"].clip;
		cm.menuTransform = camMenu.transform;
		cm.firingTransform = camFire.transform;
		var self = camera.AddComponent<SelfManager>();
		Fill(self);
		self.rageSounds = new[] { Snd("Rage1"), Snd("Rage2"), Snd("Rage3"), Snd("Rage4"), Snd("Rage5") };
		// The chill sounds follow the order tablet, pill, shot, the same order as ChillManager's
		// relief values.
		self.chillSounds = new[] { Snd("ChillTablet"), Snd("ChillPill"), Snd("ChillShot") };

		// ---- office ----
		var floor = Obj("Floor", null, null, 0, -2.3f, 15);
		// The floor is 60 by 0.1 by 60 at y -2.3, just below the monsters' roots at -1.8.
		Box(floor, 60, 0.1f, 60);
		var bossWindow = Obj("BossWindow", null, null, 12, 0, 31);
		Mesh(bossWindow);

		// ---- slingshot and pull plane ----
		var pull = Obj("PullPlane");
		Obj("Spawn", pull);
		Obj("RotationPoint", pull, null, 0, 0, 0.6f);
		var sling = Obj("Slingshot", null, null, 0, -3, -1);
		var s = sling.AddComponent<Slingshot>();
		// Pullplane and Slingshot are linked before Fill runs on the slingshot.
		pull.AddComponent<Pullplane>().slingshot = s;
		var slingModel = Obj("SlingshotModel", sling);
		Mesh(slingModel);
		s.slingshotTransform = slingModel.transform;
		s.slingstretchTransform = Obj("SlingStretch", sling).transform;
		var mark = Obj("TargetMark");
		// The target mark's renderer starts disabled. Slingshot and Trajectory both receive this
		// same transform.
		Mesh(mark).enabled = false;
		s.targetMark = mark.transform;
		var traj = Obj("Trajectory");
		// The trajectory line's material is made from baseShader.
		traj.AddComponent<LineRenderer>().sharedMaterial = new Material(baseShader);
		s.trajectory = traj.AddComponent<Trajectory>();
		s.trajectory.targetMark = mark.transform;
		// The menu position sits at the same coordinates as the Slingshot object itself, 0, -3,
		// -1.
		s.menuPosition = Obj("SlingshotMenuPosition", null, null, 0, -3, -1).transform;
		s.firingPosition = Obj("SlingshotFiringPosition", null, null, 0, -0.6f, -0.6f).transform;
		s.trajectoryPoint = Obj("TrajectoryPoint", null, null, 0, 0, 0.5f).transform;
		Fill(s);

		// ---- effects (prefabs) ----
		var hitParticles = Prefab(Effect("HitParticles", 1f));
		var coin = Effect("Coin", 1f);
		// The coin is positioned before Prefab so that the prefab keeps the offset. The source
		// object is kept for ParticleManager.
		coin.transform.position = V(0, 0.5f, 0);
		Prefab(coin);
		var rain = Prefab(Effect("Rain", 3f));
		var pointsLost = Obj("PointsLost");
		// Points-lost text rises in red.
		pointsLost.AddComponent<RisingText>().color = new Color(1, 0, 0);
		Label("PointsLostLabel", pointsLost);
		Prefab(pointsLost);
		var crit = Obj("CriticalHit");
		Anim(crit, "MegaHit:1");
		Label("CriticalHitLabel", crit, "Mega Hit!");
		Prefab(crit);
		var nuke = Obj("Nuke", null, null, 0, 0, -1);
		Anim(nuke, "Nuke:1");
		Prefab(nuke);

		// ---- projectiles (prefabs) ----
		var pm = sling.AddComponent<ProjectileManager>();
		// Each Ammo's field names the ProjectileManager member that receives its prefab.
		foreach (var p in projectiles) Set(pm, p.field, Projectile(p, hitParticles));

		// ---- monsters ----
		var monsters = new List<MonsterBehaviour>();
		// The x positions are -7.5 + 3i: for six names that gives -7.5, -4.5, -1.5, 1.5, 4.5 and
		// 7.5, so Hottie is at -7.5 and Lackey at 7.5.
		for (int i = 0; i < monsterNames.Length; i++) monsters.Add(Monster(monsterNames[i], -7.5f + 3 * i));

		// ---- the boss ----
		var boss = Obj("Boss", null, null, 12, -2.266115f, 30);
		boss.AddComponent<AudioSource>();
		var bb = boss.AddComponent<BossBehaviour>();
		var body = Obj("BossBody", boss, null, 0, 0.5f, 0);
		Mesh(body);
		Anim(body, "boss-idle:1", "boss-hit-hard:1.5", "boss-run:1");
		var head = Obj("BossHead", boss, "Boss", 0, 2.2f, 0);
		Box(head, 0.8f, 0.8f, 0.8f);
		// Like a monster head, the boss head's Parent is given the boss root transform.
		head.AddComponent<Parent>().parent = boss.transform;
		var segway = Obj("Segway", boss);
		Mesh(segway);
		Anim(segway, "wheels-one-rev:0.5", "segway-hit-hard:1");
		var trigger = Obj("BossTrigger", boss, "BossTrigger", 0, 2, 0);
		// The trigger box returned by Box is stored as bossTriggerBox.
		var tb = Box(trigger, 8, 6, 6, true);
		bb.head = head.transform;
		bb.segway = segway.transform;
		bb.boss = body.transform;
		bb.bossTriggerBox = tb;
		var door = Obj("OfficeDoor", null, null, 11, -1.2f, 28.5f);
		Anim(door, "Door-Open:1", "Door-Close:1");
		bb.officeDoor = door.AddComponent<Door>();
		Fill(bb);
		RewardOn(boss, 500, 50, true);
		// CoffeeOut starts at the boss's spot, 12, -2.266115, 30. CoffeeIn is the same four nodes
		// reversed, ending back there.
		Path("CoffeeOut", V(12, -2.266115f, 30), V(8, -2.266115f, 26), V(0, -2.266115f, 26), V(-12, -2.266115f, 26));
		Path("CoffeeIn", V(-12, -2.266115f, 26), V(0, -2.266115f, 26), V(8, -2.266115f, 26), V(12, -2.266115f, 30));
		// RunBackToOffice runs 0.5 higher, at y -1.766115, and ends at the boss's x and z.
		Path("RunBackToOffice", V(0, -1.766115f, 26), V(8, -1.766115f, 26), V(12, -1.766115f, 30));

		// ---- Tankie, the water cooler ----
		var tankie = TankieObject(null, -10, -2.266115f, 12);

		// ---- props ----
		var plant = Obj("Plant", null, "Props", 7, -1.8f, 12);
		Mesh(plant);
		Box(plant, 1, 1.5f, 1);
		// The plant has a rigidbody with gravity off, and ResetTransform is added alongside it.
		plant.AddComponent<Rigidbody>().useGravity = false;
		plant.AddComponent<ResetTransform>();
		RewardOn(plant, 25, 2, false);
		var plaque = Prop("Plaque", 4, 25, 2);
		plaque.AddComponent<Plaque>();
		// The plaque becomes a prefab. The live copy is instantiated after activation.
		var plaquePrefab = Prefab(plaque);
		var clockPrefab = Clock();
		var sign = Obj("Sign", null, "Props", 0, 4.5f, 22);
		Mesh(sign);
		Box(sign, 4, 1, 0.2f);
		sign.AddComponent<Rigidbody>();
		// The sign hangs like a prop, from local y 0.5, but it has no Reward.
		sign.AddComponent<HingeJoint>().anchor = V(0, 0.5f, 0);
		sign.AddComponent<Sign>();
		var signManager = sign.AddComponent<SignManager>();
		signManager.signLine = Label("SignLine", sign, "Work hard. Raise the bar.\nBe a Corporate Rock Star!");
		var tossers = new[] { Tosser("PaperTosser1", -5), Tosser("PaperTosser2", 5) };

		// ---- the interface ----
		var ui = Obj("UI");
		// The UI root's name "UI" is the target string of most buttons.
		ui.AddComponent<UIRoot>();
		var uim = ui.AddComponent<UIManager>();
		var hud = BuildHud(ui);
		var backdrop1 = Hidden("DarkBackdropL1", ui).AddComponent<UITexture>();
		var backdrop2 = Hidden("DarkBackdropL2", ui).AddComponent<UITexture>();
		var slowmo = Hidden("SlowmoBackdrop", ui).AddComponent<UITexture>();
		// The three backdrops start hidden and are handed to CameraManager.
		cm.darkBackdropL1 = backdrop1;
		cm.darkBackdropL2 = backdrop2;
		cm.slowmoBackdrop = slowmo;
		// uim.nuke, pam.pointsLost and pam.criticalHit get the objects passed to Prefab. pam.rain
		// gets Prefab's returned Transform.
		uim.nuke = nuke.transform;

		// main menu: 3D buttons in the office
		var menu = Obj("MainMenu", null, null, 0, 0, -3);
		menu.AddComponent<UIPanel>();
		// While MainMenuManager.Active is false, Commands.Visible treats every object under this
		// menu as off screen.
		var mm = menu.AddComponent<MainMenuManager>();
		mm.playButton = MenuButton(menu, "PlayButton", "PressPlayButton", "Play");
		mm.storeButton = MenuButton(menu, "StoreButton", "PressStoreButton", "Store");
		mm.awardsButton = MenuButton(menu, "AwardsButton", "PressAwardsButton", "Awards");
		mm.loreButton = MenuButton(menu, "LoreButton", "PressLoreButton", "List of Doom");
		mm.infoButton = MenuButton(menu, "InfoButton", "PressInfoButton", "Info");
		mm.tpsButton = MenuButton(menu, "TPSButton", "PressTPSButton", "Stats");

		// settings button and panel
		uim.settingsButtonAnim = Panel("SettingsButton", ui, false);
		Button(uim.settingsButtonAnim.gameObject, "UI", "ShowSettingsPanel", "Settings");
		var settings = Obj("Settings", ui);
		// The object's name "Settings" is the target of the ToggleTutorial button.
		var spm = settings.AddComponent<SettingsPanelManager>();
		uim.settingsPanelAnim = Panel("SettingsPanel", ui);
		var sp = uim.settingsPanelAnim.gameObject;
		Label("Title", sp, "Settings");
		Button(sp, "Settings", "ToggleTutorial", "Play Tutorial");
		spm.tutorialCheckmark = Sprite("TutorialCheckmark", sp, "Checkmark");
		Label("TutorialOn", spm.tutorialCheckmark.gameObject, "(checked)");
		Button(sp, "UI", "PressResetButton", "Reset All Data");
		Button(sp, "UI", "HideSettingsPanel", "Done");
		uim.warningPanelAnim = Panel("WarningPanel", ui);
		var wp = uim.warningPanelAnim.gameObject;
		Label("Warning", wp, "This erases every stat, award, item\nand all your Corp. Bucks!");
		Button(wp, "UI", "PressWarningNukeButton", "Nuke It");
		Button(wp, "UI", "PressWarningBackButton", "Cancel");

		// info and credits (one panel: opened by the info button, closed by the credits' back button)
		uim.infoPanelAnim = uim.creditsPabelAnim = Panel("InfoPanel", ui);
		var ip = uim.infoPanelAnim.gameObject;
		Label("Title", ip, "Info & Credits");
		// The credits text is empty, so Commands.Show skips it.
		Label("Credits", ip, "");
		Button(ip, "PlayHavenManager", "ShowMoreGames", "More Games");
		Button(ip, "UI", "PressCloseCreditsPanel", "Back");

		// stats
		uim.statsPanelAnim = Panel("StatsPanel", ui);
		var stp = uim.statsPanelAnim.gameObject;
		Label("Title", stp, "Total Stats");
		// GameManager is created here so StatsManager can take the stats labels. Later managers
		// attach to the same object.
		var gm = Obj("GameManager");
		var stats = gm.AddComponent<StatsManager>();
		stats.scoreLabel = Label("LifetimeAMPs", stp);
		stats.bestScoreLabel = Label("BestAMPs", stp);
		stats.bucksLabel = Label("LifetimeBucks", stp);
		stats.bestBucksLabel = Label("BestBucks", stp);
		stats.timePlayedLabel = Label("TimePlayed", stp);
		stats.bestTimeLabel = Label("BestTime", stp);
		stats.gamesPlayedLabel = Label("GamesPlayed", stp);
		stats.monsterHitsLabel = Label("MonsterHits", stp);
		Button(stp, "UI", "PressCloseStatsPanel", "Back");

		// lore (the list of doom)
		uim.lorePanelAnim = Panel("LorePanel", ui);
		var lp = uim.lorePanelAnim.gameObject;
		// The object's name "ListOfDoom" is the target of the previous and next buttons.
		var lore = Obj("ListOfDoom", ui).AddComponent<LoreManager>();
		lore.monsterPhoto = Sprite("MonsterPhoto", lp);
		lore.monsterName = Label("MonsterName", lp);
		lore.monsterDescription = Label("MonsterDescription", lp);
		lore.previousButton = Sprite("PreviousButton", lp);
		Button(lore.previousButton.gameObject, "ListOfDoom", "ShowPreviousMonster", "Previous");
		lore.nextButton = Sprite("NextButton", lp);
		Button(lore.nextButton.gameObject, "ListOfDoom", "ShowNextMonster", "Next");
		Button(lp, "UI", "PressCloseLorePanel", "Back");

		// awards
		uim.awardsPanelAnim = Panel("AwardsPanel", ui);
		var ap = uim.awardsPanelAnim.gameObject;
		Label("Title", ap, "Awards");
		var grid = Obj("AwardGrid", ap).AddComponent<UIGrid>();
		// Awards stack one per line in cells 120 high.
		grid.maxPerLine = 1;
		grid.cellHeight = 120;
		uim.gameCenterButton = Sprite("GameCenterButton", ap);
		Button(uim.gameCenterButton.gameObject, "UI", "PressGameCenterButton", "Leaderboards");
		Button(ap, "UI", "PressCloseAwardPanel", "Back");
		var awards = Obj("Awards", ui).AddComponent<AwardManager>();
		awards.awardPanelGrid = grid;
		awards.awardPrefab = AwardPrefab();
		var banner = Obj("AwardBanner", ui);
		var bannerAnim = Anim(banner, "AwardBanner-Show:2.5");
		// AnimationEvents call methods by name on the animated object's components.
		// AwardBannerManager, added next on the banner, receives both calls, at 2 and 2.5.
		bannerAnim.clip.AddEvent(new AnimationEvent { time = 2f, functionName = "AnimationIsAboutToEnd" });
		bannerAnim.clip.AddEvent(new AnimationEvent { time = 2.5f, functionName = "AnimationEnded" });
		var abm = banner.AddComponent<AwardBannerManager>();
		abm.animations = bannerAnim;
		abm.bannerTitle = Label("BannerTitle", banner);
		Label("BannerHeading", banner, "Award Unlocked!");

		// stores
		var store = BuildStores(ui, uim);

		// score panel
		uim.scorePanelAnim = Panel("ScorePanel", ui);
		var scp = uim.scorePanelAnim.gameObject;
		Label("Title", scp, "Nervous Breakdown!");
		// The name "Score" is also used by the HUD label. Commands.Find returns an active match
		// first.
		var scoreObj = Obj("Score", ui);
		scoreObj.AddComponent<FactoidManager>();
		var score = gm.AddComponent<ScoreManager>();
		// ScoreManager sits on GameManager, while its labels live in the score panel.
		score.pointsPerSecond = 10;
		Label("AMPsHeading", scp, "AMPs");
		score.scoreLabelInScorePanel = Label("AMPs", scp);
		Label("BucksHeading", scp, "Corp. Bucks");
		var buck = gm.AddComponent<BuckManager>();
		buck.bucksInScorePanel = Label("Bucks", scp);
		Label("TimeHeading", scp, "Time");
		// StatsManager also writes the round time into the score panel.
		stats.gameTimeLabelInScorePanel = Label("Time", scp);
		uim.bestScoreRibbon = Sprite("BestAMPsRibbon", scp, "Ribbon");
		Label("BestAMPsRibbonText", uim.bestScoreRibbon.gameObject, "New Best!");
		uim.bestBucksRibbon = Sprite("BestBucksRibbon", scp, "Ribbon");
		Label("BestBucksRibbonText", uim.bestBucksRibbon.gameObject, "New Best!");
		uim.bestTimeRibbon = Sprite("BestTimeRibbon", scp, "Ribbon");
		Label("BestTimeRibbonText", uim.bestTimeRibbon.gameObject, "New Best!");
		score.factoidLabel = Label("Factoid", scp);
		score.awardTrophy = Sprite("AwardTrophy", scp, "Trophy");
		score.awardName = Label("AwardName", scp);
		score.awardDescription = Label("AwardDescription", scp);
		score.previousAwardButton = Sprite("PreviousAwardButton", scp);
		Button(score.previousAwardButton.gameObject, "GameManager", "PreviousAward", "<");
		score.nextAwardButton = Sprite("NextAwardButton", scp);
		Button(score.nextAwardButton.gameObject, "GameManager", "NextAward", ">");
		uim.scoreGameCenterButton = Sprite("ScoreGameCenterButton", scp);
		Button(uim.scoreGameCenterButton.gameObject, "UI", "PressGameCenterButtonOnScorePanel", "Leaderboards");
		var storeButton = Sprite("StoreButton", scp);
		Button(storeButton.gameObject, "UI", "PressStoreButtonInScorePanel", "Store");
		uim.storeBadge = Sprite("StoreBadge", storeButton.gameObject, "Badge");
		uim.storeInBudgetLabel = Label("ItemsInBudget", storeButton.gameObject);
		Button(scp, "UI", "PressPlayAgainButton", "Play Again");
		Button(scp, "UI", "PressCloseScorePanel", "Main Menu");
		var social = Obj("Social", ui);
		// The Social object is the target of the post buttons.
		var sm = social.AddComponent<SocialManager>();
		social.AddComponent<RankingAndAchievementsManager>();
		sm.AppStoreURL = "https://example.com/game/app";
		sm.GooglePlayURL = "market://details?id=com.example.game";
		sm.AppIconURL = "https://example.com/game/icon.png";
		sm.FacebookAppPageURL = "https://example.com/game/page";
		sm.TwitterConsumerKey = "game-key";
		sm.TwitterConsumerSecret = "game-secret";
		sm.FacebookAppId = "game-app";
		sm.activitySpriteName = "Activity";
		sm.checkmarkSpriteName = "Checkmark";
		sm.availableRewardLabel = Label("SocialReward", scp);
		// The out arguments write straight into SocialManager's fields.
		sm.facebookActivityIndicator = SocialButton(scp, "Facebook", "PostToFacebook", out sm.facebookReward, out sm.facebookRewardLabel);
		sm.twitterActivityIndicator = SocialButton(scp, "Twitter", "PostToTwitter", out sm.twitterReward, out sm.twitterRewardLabel);

		// pause
		uim.pausePanelAnim = Panel("PausePanel", ui);
		var pp = uim.pausePanelAnim.gameObject;
		Label("Title", pp, "Paused");
		Button(pp, "UI", "PressResumeButton", "Resume");
		Button(pp, "UI", "PressStartOver", "Start Over");
		Button(pp, "UI", "PressBackToWork", "Back to Work");

		// unlocked ammo
		uim.unlockedPanelAnim = Panel("UnlockedPanel", ui);
		var up = uim.unlockedPanelAnim.gameObject;
		Label("Title", up, "New Ammo Unlocked!");
		var unlocked = Obj("Unlocked", ui).AddComponent<UnlockedMessageManager>();
		// Each sprite's name, such as "Photo", also names the sprite it shows.
		unlocked.photo = AmmoSprite(up, "Photo", "Hot Chick Photo");
		unlocked.mug = AmmoSprite(up, "Mug", "Coffee Mug");
		unlocked.stapler = AmmoSprite(up, "Stapler", "Stapler");
		unlocked.knifeblock = AmmoSprite(up, "Knifeblock", "Knife Block");
		unlocked.trophy = AmmoSprite(up, "Trophy", "Golf Trophy");
		Button(up, "UI", "PressBackButtonOnUnlockedPanel", "Sweet!");

		// alert and activity
		uim.alertPanelAnim = Panel("AlertPanel", ui);
		uim.activityPanelAnim = Panel("ActivityPanel", ui);
		var alert = Obj("Alert", ui).AddComponent<AlertManager>();
		alert.alertMessage = Label("AlertMessage", uim.alertPanelAnim.gameObject);
		Button(uim.alertPanelAnim.gameObject, "UI", "PressBackButtonOnAlertPanel", "OK");
		// The alert and activity messages each live in their own panel.
		alert.activityMessage = Label("ActivityMessage", uim.activityPanelAnim.gameObject);

		// in-round messages: the tutorial and the screen message
		var tutorialObj = Obj("Tutorial", ui);
		var tutorial = tutorialObj.AddComponent<TutorialManager>();
		var tutorialMessage = Hidden("TutorialMessage", tutorialObj);
		tutorial.messageAnimation = Anim(tutorialMessage, "Message-Show:0.5");
		tutorial.messageLabel = Label("TutorialText", tutorialMessage);
		var arrow = Hidden("TutorialArrow", tutorialObj);
		tutorial.arrowAnimation = Anim(arrow, "Arrow-Bounce:1");
		Label("Arrow", arrow, "Your Rage Meter ->");
		tutorial.messageSequence = tutorialTexts;
		// Texts and timings come from GameParts and are paired by index.
		tutorial.messageTiming = tutorialTimings;
		var screenMsg = Obj("ScreenMessage", ui);
		Anim(screenMsg, "ScreenMessage-Show:1.5");
		screenMsg.AddComponent<ScreenMessageManager>().messageLabel = Label("ScreenMessageText", screenMsg);

		// ---- GameManager's managers ----
		gm.AddComponent<AudioSource>();
		var sound = gm.AddComponent<SoundManager>();
		Fill(sound);
		gm.AddComponent<PowerUpManager>();
		gm.AddComponent<SlowMotionManager>();
		var rage = gm.AddComponent<RageManager>();
		// The countdown of 3 matches the ragemeter's starting text "3.0".
		rage.updatesPerSecond = 10;
		rage.initialRageRate = 0.05f;
		rage.rageIncreaseIncrement = 0.01f;
		rage.decoyHitPenalty = 0.25f;
		rage.bossHitReleaf = 0.3f;
		rage.maxRagePerMonster = 0.12f;
		rage.maxRageCountdown = 3f;
		var pam = gm.AddComponent<ParticleManager>();
		// pam.coin is the ParticleSystem of the source coin object kept from the effects block.
		pam.coin = coin.GetComponent<ParticleSystem>();
		pam.pointsLost = pointsLost.transform;
		pam.criticalHit = crit.transform;
		pam.rain = rain;
		var props = gm.AddComponent<PropManager>();
		props.plant = plant.transform;
		// The plaque and clock prefabs are set here, and the live copies are assigned after
		// activation.
		props.plaquePrefab = plaquePrefab;
		props.clockPrefab = clockPrefab;
		gm.AddComponent<PaperTosserManager>().tossers = tossers;
		var quality = gm.AddComponent<QualityManager>();
		quality.baseShader = baseShader;
		quality.outlinedShader = outlinedShader;
		quality.opaqueGlass = new Material(baseShader);
		quality.playAwardSolidMaterial = new Material(baseShader);
		quality.sign = sign.transform;
		quality.bossWindow = bossWindow.transform;
		quality.playButton = mm.playButton;
		quality.awardButton = mm.awardsButton;
		var tracking = gm.AddComponent<UserTracking>();
		tracking.FlurryAppKey = tracking.FlurryAndroidAppKey = "game-analytics";
		var chill = gm.AddComponent<ChillManager>();
		// The chill panel is built after ChillManager exists and is filled into it.
		BuildChill(hud, chill);
		var gmc = gm.AddComponent<GameManager>();
		gmc.tankie = tankie;
		gmc.boss = bb;
		gmc.bossInterval = 15;
		var wave = gm.AddComponent<WaveManager>();
		// WaveManager gets the monsters in monsterNames order.
		wave.monsters = monsters.ToArray();
		// Index order ties these fields to the names: monsters[2] is Backstabber, for example.
		stats.hottie = monsters[0].transform;
		stats.nerd = monsters[1].transform;
		stats.backstabber = monsters[2].transform;
		stats.assistant = monsters[3].transform;
		stats.lifer = monsters[4].transform;
		stats.lackey = monsters[5].transform;

		// ---- ragemeter ----
		var ragemeter = BuildRagemeter(ui);

		// ---- pools ----
		Obj("ParticlePool").AddComponent<SpawnPool>().poolName = "Particle";
		// Each pool is registered under its poolName.
		Obj("SplashPool").AddComponent<SpawnPool>().poolName = "Splash";

		// ---- PlayHaven ----
		var ph = Obj("PlayHavenManager");
		var placement = ph.AddComponent<PlayHavenContentRequester>();
		placement.placement = "game_launch";
		ph.AddComponent<CMPlayHavenManager>().gameOpenPlacement = placement;

		var panels = new List<UIPanel>();
		// Only panels already in made are collected, so a panel built after this line would be
		// left out of depthPassUIPanels.
		foreach (var go in made) if (go.GetComponent<UIPanel>() != null) panels.Add(go.GetComponent<UIPanel>());
		quality.depthPassUIPanels = panels.ToArray();

		// Awake order: what an Awake looks up must already be awake.
		// The chill panel (under the HUD) is awake when ChillManager looks for its Animation, then hidden until a round.
		Activate(camera, pull, hud, gm, sling, store, ragemeter);
		// The chill panel is hidden only after Activate, so it is awake before it is hidden.
		NGUITools.SetActive(chill.panel.gameObject, false);
		// The live plaque and clock are cast to Transform because the prefab is a Transform. They
		// are created after activation.
		props.plaque = (Transform)UnityEngine.Object.Instantiate(plaquePrefab);
		props.clock = (Transform)UnityEngine.Object.Instantiate(clockPrefab);
	}
}
