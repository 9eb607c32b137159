/*
 * Builds the GamePlay scene in code: Build creates the engine, camera, player, ground, lights, sky
 * dome, shield and A-bomb, gives GameEngine its prefabs, then makes nine NGUI roots and passes
 * them to one builder method per screen. The builders create objects, attach components and fill
 * their fields, so each component ends up holding the objects it drives, such as GameEngine
 * holding the win, lose and frenzy roots and the new-item card. Every root must exist before the
 * screen builders run, because screens point at each other's roots: win, lose and pause open the
 * buy-coins root, which is given those three back. Hud must also run before PauseScreen, which
 * looks up InGameArmory by name under the HUD. Root records each root in a static list, and Build
 * empties that list after moving all the roots far below the world.
 */
using System.Collections.Generic;
using UnityEngine;
using static Host.Build;

namespace Host {

    // The GamePlay scene: the engine and the 3D world (camera, player, ground, sky, the A-bomb, the
    // shield), then the UI roots: the HUD, the loadout screen, the bird tutorial, and the win, lose,
    // frenzy, pause, buy-coins and pack screens. Names are those that the scripts look up.
    public static partial class GamePlayScene {

        /// <summary>
        /// Runs the whole construction in one pass. The order matters in three places: every root
        /// is created before any screen builder is called, Hud builds InGameArmory before
        /// PauseScreen looks for it, and the roots are moved only at the end, once the builders
        /// have hung their children on them.
        /// </summary>
        public static void Build() {
            // The engine's GameObject also carries ScreenSizeSupportGame and receives the lose
            // screen's Revive message, so the object is kept as well as the component.
            GameObject engineObject = Obj("GameEngine", null);
            GameEngine engine = engineObject.AddComponent<GameEngine>();

            // The world.
            GameObject cam = Tagged("Main Camera", null, "MainCamera");
            cam.AddComponent<Camera>();
            cam.AddComponent<AudioSource>().volume = 0.25f;
            ChangeWorldMusic music = cam.AddComponent<ChangeWorldMusic>();
            music.Sound_World1 = Clip("Music_World1");
            music.Sound_World2 = Clip("Music_World2");
            music.Sound_World3 = Clip("Music_World3");
            cam.AddComponent<CameraBehavior>();

            // The player is a sphere around the camera that eggs run into; taps start inside it.
            GameObject playerObject = Tagged("Player", cam, "Player");
            Sphere(playerObject, 1f, true);
            Player player = playerObject.AddComponent<Player>();

            GameObject ground = Tagged("Ground", null, "Ground");
            BoxCollider groundBox = ground.AddComponent<BoxCollider>();
            // A 2000 by 2 by 2000 box centred one unit down spans y from -2 to 0, so its top face
            // lies flat at y = 0 and reaches 1000 units each way from the origin.
            groundBox.size = new Vector3(2000f, 2f, 2000f);
            groundBox.center = new Vector3(0f, -1f, 0f);

            // Both lights and the sky dome are handed to DayTime and also to Armageddon, so the
            // two components act on the same three objects.
            GameObject light1 = Obj("Directional Light 1", null);
            light1.AddComponent<Light>();
            GameObject light2 = Obj("Directional Light 2", null);
            light2.AddComponent<Light>();
            GameObject sky = Obj("SkyDome", null);
            sky.AddComponent<Renderer>();
            DayTime day = sky.AddComponent<DayTime>();
            day.daySkyDome = new Texture { name = "SkyDome_Day" };
            day.duskSkyDome = new Texture { name = "SkyDome_Dusk" };
            day.nightSkyDome = new Texture { name = "SkyDome_Night" };
            day.light1 = light1.light;
            day.light2 = light2.light;

            // Two units in front of the camera, at zero scale and inactive, so it is neither drawn
            // nor active until something brings it back; PowerUp receives it as its shield field.
            GameObject shield = Obj("Shield", cam);
            shield.transform.localPosition = new Vector3(0f, 0f, 2f);
            shield.transform.localScale = Vector3.zero;
            shield.SetActive(false);

            // The A-bomb waits high above the view and falls to the ground when cast.
            GameObject bomb = Obj("ABomb", cam);
            bomb.transform.localPosition = new Vector3(0f, 15f, 10f);
            Body(bomb, false);
            Sphere(bomb, 0.5f, false);
            Armageddon armageddon = bomb.AddComponent<Armageddon>();
            // Bolts are given as a prefab to copy, while rain and cloud are objects built at the
            // scene's top level.
            armageddon.particleBolts = ParticlePrefab("Particle_Bolts");
            armageddon.particleRain = Particle("Particle_Rain", null, false);
            armageddon.particleCloud = Particle("Particle_Cloud", null, false);
            armageddon.directionalLight1 = light1;
            armageddon.directionalLight2 = light2;
            armageddon.skyDome = sky;
            armageddon.Sound_Activate = Clip("ABomb_Activate");
            armageddon.Sound_Thunder = Clip("ABomb_Thunder");

            // The prefabs that the engine and the birds copy.
            GameObject[] eggs = EggPrefabs();
            // The egg prefabs are built once, before the birds, and passed to BirdPrefabs.
            engine.birdPrefabs = BirdPrefabs(eggs);
            // The boss and the mini-boss are built from the same array of parts.
            GameObject[] bossParts = BossParts();
            engine.bossPrefab = BossPrefab("Boss", bossParts);
            engine.miniBossPrefab = BossPrefab("MiniBoss", bossParts);
            engine.explosivePrefab = ExplosivePrefab();
            engine.cratePrefab = CratePrefab();

            // The UI roots.
            GameObject hud = Root("HUD", true);
            // The HUD root is active from the start, but InGame, which will hold the ammo panel,
            // the weapon and power-up buttons and Pause, starts hidden; the loadout's Start button
            // later receives InGame as its inGameRootUI.
            GameObject inGame = Obj("InGame", hud, false);
            Hud(hud, inGame, engine, player, armageddon.gameObject, shield);

            // Of the nine roots only HUD, SelectWeaponsRoot and TutorialRoot start active, so the
            // scene opens on the loadout with the HUD frame behind it.
            GameObject buyRoot = Root("BuyCoinsRoot", false);
            GameObject pauseRoot = Root("PauseRoot", false);
            GameObject packRoot = Root("PackRoot", false);
            GameObject winRoot = Root("WinRoot", false);
            GameObject frenzyRoot = Root("FrenzyRoot", false);
            GameObject loseRoot = Root("LoseRoot", false);
            GameObject selectRoot = Root("SelectWeaponsRoot", true);
            GameObject tutorialRoot = Root("TutorialRoot", true);
            // GameEngine holds the three end-of-level roots, while the pause, buy-coins and pack
            // roots are reached only through buttons and other screens.
            engine.winRoot = winRoot;
            engine.loseRoot = loseRoot;
            engine.frenzyRoot = frenzyRoot;

            // Each screen builder below stores the root, holder and background objects of its own
            // screen in this one component; the HUD's UIRoot is the only entry set here.
            ScreenSizeSupportGame sizes = engineObject.AddComponent<ScreenSizeSupportGame>();
            // Root always adds a UIRoot, so this lookup finds one.
            sizes.mainRoot = hud.GetComponent<UIRoot>();
            Loadout(selectRoot, inGame, packRoot, sizes);
            BirdsTutorialScreen(tutorialRoot, engine, cam, sizes);
            WinScreen(winRoot, buyRoot, engine, cam, sizes);
            LoseScreen(loseRoot, buyRoot, engineObject, sizes);
            FrenzyScreen(frenzyRoot, sizes);
            // Transform.Find with a plain name searches the HUD's direct children and also finds
            // inactive ones, which matters because InGameArmory is created inactive in Hud.
            PauseScreen(pauseRoot, buyRoot, hud.transform.Find("InGameArmory").gameObject, sizes);
            // The buy-coins screen gets the three roots that can open it, so HideBuyCoins knows
            // which screens it covers.
            BuyCoinsScreen(buyRoot, loseRoot, pauseRoot, winRoot, sizes);
            PackScreen(packRoot, sizes);
            // Made here rather than in Hud, because Hud runs before pauseRoot exists.
            ButtonActivate pause = Button("Pause", inGame).AddComponent<ButtonActivate>();
            pause.target = pauseRoot;

            // Every root made by Root, active or not, is moved to y = -10000 and scaled by 0.002,
            // so a widget 500 units wide in UI space spans 1 world unit.
            foreach (GameObject root in roots) {
                root.transform.position = new Vector3(0f, -10000f, 0f);
                root.transform.localScale = new Vector3(0.002f, 0.002f, 0.002f);
            }
            // Emptied so that a second Build call moves only its own roots, and so the static list
            // keeps no references to this scene's objects.
            roots.Clear();
        }

        /// <summary>
        /// Shared by Root and Build; it holds entries only between the first Root call and the end
        /// of Build.
        /// </summary>
        static readonly List<GameObject> roots = new List<GameObject>();

        // An NGUI root; built at the origin, then moved far below the world (Build's end) so that
        // no tap on the game reaches its colliders.
        static GameObject Root(string name, bool active) {
            GameObject go = Obj(name, null);
            go.AddComponent<UIRoot>();
            // The active flag is applied before the root is listed, so inactive roots are moved at
            // the end of Build like active ones.
            go.SetActive(active);
            roots.Add(go);
            return go;
        }

        static UIAnchor Anchor(string name, GameObject parent) {
            // Returns the UIAnchor component; callers take its gameObject when they need the
            // object itself.
            return Add<UIAnchor>(name, parent);
        }

        static GameObject Pips(string name, GameObject parent, bool active) {
            GameObject go = Obj(name, parent, active);
            // Three inactive children for i = 2, 3 and 4: Upgrade2, Upgrade3 and Upgrade4, with no
            // Upgrade1. SetPips relies on exactly these names.
            for (int i = 2; i <= 4; i++) Obj("Upgrade" + i, go, false);
            return go;
        }

        // A rotating icon, a label or a sprite with a child "Label", as PlayerInfomration uses them.
        static GameObject LabelHolder(string name, GameObject parent) {
            GameObject go = Obj(name, parent);
            // The holder itself gets a half-second TweenScale; the text goes in the empty child
            // named Label.
            Tween<TweenScale>(go, 0.5f);
            Label("Label", go, "");
            return go;
        }

        /// <summary>
        /// Builds the HUD's content. Player info, combos, the boss bar, the cinematic bars and the
        /// armory help hang directly on the HUD root, while ammo, weapons and power-ups hang on
        /// InGame, so hiding InGame hides only the controls. It also fills Player.weaponsUI and
        /// passes the shield and bomb to PowerUp.
        /// </summary>
        static void Hud(GameObject hud, GameObject inGame, GameEngine engine, Player player, GameObject bomb, GameObject shield) {
            Camera uiCam = Add<Camera>("Camera", hud);
            // 1000 units back from the root's origin on z; ComboSystem receives this camera as
            // nguiCam.
            uiCam.gameObject.transform.localPosition = new Vector3(0f, 0f, -1000f);

            // The player's bars and balances.
            GameObject info = Obj("PlayerInfo", hud);
            PlayerInfomration pi = info.AddComponent<PlayerInfomration>();
            pi.playerHealthBar = Obj("HealthBar", info);
            Sprite("HealthBar_Bar", pi.playerHealthBar, "HealthBar_Bar");
            // The head starts on its Off sprite.
            pi.healthBarHeadUI = Sprite("HealthBar_Head", info, "HealthBar_Head_Off").gameObject;
            // phealth and playerHealthBar hold the same object.
            pi.phealth = pi.playerHealthBar;
            // One holder in the scene and one prefab for each side of the screen: left, right, top
            // and bottom.
            pi.damageLeft = Obj("DamageLeft", info);
            pi.damageRight = Obj("DamageRight", info);
            pi.damageTop = Obj("DamageTop", info);
            pi.damageBottom = Obj("DamageBottom", info);
            pi.LDamageLeft = DamagePrefab("Damage_Left");
            pi.LDamageRight = DamagePrefab("Damage_Right");
            pi.LDamageTop = DamagePrefab("Damage_Top");
            pi.LDamageBottom = DamagePrefab("Damage_Bottom");
            pi.xpBarUI = Obj("XpBar", info);
            Sprite("XP_Bar", pi.xpBarUI, "XP_Bar");
            pi.XpLabel = Label("Xp", info, "");
            pi.rankLabel = Label("Rank", info, "");
            pi.rankCoins = LabelHolder("RankCoins", info);
            pi.rankGems = LabelHolder("RankGems", info);
            pi.playerHead = Sprite("PlayerHead", info, "P1W_Head").gameObject;
            // The player's head turns on a 0.3-second rotation tween, the coin and gem icons on
            // 0.5-second ones.
            Tween<TweenRotation>(pi.playerHead, 0.3f);
            pi.coinsIcon = Sprite("CoinsIcon", info, "Coin").gameObject;
            Tween<TweenRotation>(pi.coinsIcon, 0.5f);
            pi.gemsIcon = Sprite("GemsIcon", info, "Gem").gameObject;
            Tween<TweenRotation>(pi.gemsIcon, 0.5f);
            pi.coinsLabel = Label("Coins", info, "0");
            pi.gemsLabel = Label("Gems", info, "0");
            // The rank-up and hit particles are scene objects under PlayerInfo, not prefabs.
            pi.particle_Rankup = Particle("Particle_Rankup", info, false);
            pi.particle_RankupStars = Particle("Particle_RankupStars", info, false);
            pi.particle_Hit = Particle("Particle_Hit", info, false);
            pi.Sound_RankUp = Clip("RankUp");

            // Combos and multi-kills.
            GameObject comboObject = Obj("Combo", hud);
            ComboSystem combo = comboObject.AddComponent<ComboSystem>();
            combo.AllowMultiplier = true;
            combo.nguiCam = uiCam;
            combo.multiplierUI = Sprite("Multiplier", comboObject, "Multiplier").gameObject;
            combo.multiplierLabel = Label("MultiplierLabel", comboObject, "");
            combo.multiplierGems = LabelHolder("MultiplierGems", comboObject);
            combo.mParticle = Obj("MultiplierParticle", comboObject);
            combo.particle_coinsStar = Particle("Particle_CoinsStar", comboObject, false);
            combo.particle_gemsStar = Particle("Particle_GemsStar", comboObject, false);
            // The multi-kill effects and the multipliers X2 to X8, seven of them, are prefabs;
            // their sounds are below, with X2 and X3 sharing one clip and X4 and X5 another.
            combo.doubleKill = ParticlePrefab("DoubleKill");
            combo.tripleKill = ParticlePrefab("TripleKill");
            combo.spicyWings = ParticlePrefab("SpicyWings");
            combo.BBQFiesta = ParticlePrefab("BBQFiesta");
            combo.openBuffet = ParticlePrefab("OpenBuffet");
            combo.mX2 = ParticlePrefab("X2");
            combo.mX3 = ParticlePrefab("X3");
            combo.mX4 = ParticlePrefab("X4");
            combo.mX5 = ParticlePrefab("X5");
            combo.mX6 = ParticlePrefab("X6");
            combo.mX7 = ParticlePrefab("X7");
            combo.mX8 = ParticlePrefab("X8");
            combo.sound_X2_X3 = Clip("Combo_X2_X3");
            combo.sound_X4_X5 = Clip("Combo_X4_X5");
            combo.sound_doubleKill = Clip("DoubleKill");
            combo.sound_tripleKill = Clip("TripleKill");
            combo.sound_spicyWings = Clip("SpicyWings");
            combo.sound_BBQFiesta = Clip("BBQFiesta");
            combo.sound_openBuffet = Clip("OpenBuffet");

            // The boss bar and the cinematic bars, found by name or handed to the boss.
            GameObject bossHealth = Obj("BossHealth", hud);
            Sprite("Background", bossHealth, "BossBar_Background").gameObject.SetActive(false);
            Sprite("BossBar_Bar", bossHealth, "BossBar_Bar").gameObject.SetActive(false);
            Sprite("BossBar_Head", bossHealth, "BossBar_Head").gameObject.SetActive(false);
            Sprite("BossBar_Shield", bossHealth, "BossBar_Shield").gameObject.SetActive(false);
            // Both bars are built by Cinematic below and held by GameEngine.
            engine.cinematicUp = Cinematic("CinematicUp", hud);
            engine.cinematicDown = Cinematic("CinematicDown", hud);

            // The in-game armory help (W1 L3): its OK leads to the armory tutorial in the menu.
            GameObject help = Obj("InGameArmory", hud, false);
            // Created inactive under the HUD root itself, not under InGame; PauseScreen's Armory
            // button sends its message here.
            help.AddComponent<InGameArmory>();
            // OK sends OkClicked to the help object that holds InGameArmory.
            Message(Button("OK", help), help, "OkClicked");

            // The wave banner and the ammo panel, shown again at each wave.
            GameObject ammo = Obj("AmmoStatus", inGame);
            AmmoStatus ammoStatus = ammo.AddComponent<AmmoStatus>();
            ammoStatus.ammoHolder = Obj("AmmoHolder", ammo);
            // The purchased holder starts hidden; the ammo holder and wave label are shown.
            ammoStatus.purchasedHolder = Obj("PurchasedHolder", ammo, false);
            ammoStatus.WaveNumber = Label("WaveNumber", ammo, "");
            // Recharge sits inside the ammo holder but sends its message to the AmmoStatus object,
            // which is also what GameEngine holds as ammoStatus.
            GameObject recharge = Message(Button("Recharge", ammoStatus.ammoHolder), ammo, "Recharge");
            recharge.AddComponent<UISprite>().spriteName = "Recharge";
            recharge.AddComponent<RechargeAmmoFaded>();
            engine.ammoStatus = ammo;

            // The four weapon buttons; the first is selected.
            GameObject weapons = Obj("Weapons", inGame);
            GameObject[] slots = new GameObject[4];
            // First pass: only Weapon1 starts on the selected slot sprite with its On upgrades
            // shown; the other three show the Off upgrades.
            for (int i = 0; i < 4; i++) {
                slots[i] = Button("Weapon" + (i + 1), weapons);
                slots[i].AddComponent<UISprite>().spriteName = i == 0 ? "Weapon_Slot_On" : "Weapon_Slot_Off";
                Sprite("Icon", slots[i], "Weapon_Off");
                Obj("Upgrades_On_Selected", slots[i], i == 0);
                Obj("Upgrades_Off_Selected", slots[i], i != 0);
                Label("Ammo", slots[i], "");
            }
            // Second pass, because each slot refers to the other three and slots[(i + 1) % 4] does
            // not exist yet during the first pass. For Weapon3 (i = 2): weapon1 is slots[3],
            // weapon2 is slots[0] and weapon3 is slots[1].
            for (int i = 0; i < 4; i++) {
                UIWeaponSelection select = slots[i].AddComponent<UIWeaponSelection>();
                select.weapon1 = slots[(i + 1) % 4];
                select.weapon2 = slots[(i + 2) % 4];
                select.weapon3 = slots[(i + 3) % 4];
            }
            // Player gets the four slots in order Weapon1 to Weapon4.
            player.weaponsUI = slots;

            // The two power-up slots, cast through PowerUps' PowerUp1 and PowerUp2.
            GameObject powerUps = Obj("PowerUps", inGame);
            PowerUp pu = powerUps.AddComponent<PowerUp>();
            GameObject[] pups = new GameObject[2];
            // Each button sends PowerUp1 or PowerUp2 to the PowerUps object that holds the PowerUp
            // component; unlike the weapon slots, both start with their On pips shown and Off pips
            // hidden, on the PUP_Locked sprite.
            for (int i = 0; i < 2; i++) {
                pups[i] = Message(Button("PowerUp" + (i + 1), powerUps), powerUps, "PowerUp" + (i + 1));
                pups[i].AddComponent<UISprite>().spriteName = "PUP_Locked";
                Sprite("Cooldown", pups[i], "PUP_1_Cooldown");
                Pips("Upgrades_On_Selected", pups[i], true);
                Pips("Upgrades_Off_Selected", pups[i], false);
            }
            pu.powerUpsUI = pups;
            // The same two objects that fill powerUpsUI, also held under their own names.
            pu.freezeUI = pups[0];
            pu.homingMissileUI = pups[1];
            // The shock wave and the after shock wave use the same ShockWave sprite and both start
            // hidden.
            pu.shockWave = Sprite("ShockWave", powerUps, "ShockWave");
            pu.shockWave.gameObject.SetActive(false);
            pu.afterShockWave = Sprite("AfterShockWave", powerUps, "ShockWave");
            pu.afterShockWave.gameObject.SetActive(false);
            // The homing missile is a prefab; the shield and the A-bomb are the scene objects from
            // Build.
            pu.homingMissle = MissilePrefab();
            pu.shield = shield;
            pu.aBomb = bomb;
            pu.sound_Freeze = Clip("Freeze");
            pu.sound_PUPReady = Clip("PowerUp_Ready");
            pu.sound_Shield = Clip("Shield");
        }

        static GameObject Cinematic(string name, GameObject parent) {
            // A Cinematic_Bar sprite that fades over one second from full alpha to none, created
            // inactive.
            GameObject go = Sprite(name, parent, "Cinematic_Bar").gameObject;
            TweenAlpha fade = Tween<TweenAlpha>(go, 1f);
            fade.from = 1f;
            fade.to = 0f;
            go.SetActive(false);
            return go;
        }

        // The loadout screen: weapon and power-up slots, the items that fill them, and Start.
        static void Loadout(GameObject root, GameObject inGame, GameObject packRoot, ScreenSizeSupportGame sizes) {
            // Everything on the loadout hangs on this anchor, which ScreenSizeSupportGame holds as
            // selectWeaponsHolder.
            GameObject holder = Anchor("SelectWeapons", root).gameObject;
            sizes.selectWeaponsRoot = root.GetComponent<UIRoot>();
            sizes.selectWeaponsHolder = holder;
            sizes.selectWeaponsHolderBackground = Sprite("Background", holder, "SelectWeapons_Background").gameObject;
            // The level label and its three stars all start on Star_On.
            Label("Level", holder, "").gameObject.AddComponent<LevelLabel>();
            LevelStars levelStars = Obj("LevelStars", holder).AddComponent<LevelStars>();
            levelStars.star1 = Sprite("Star1", levelStars.gameObject, "Star_On").gameObject;
            levelStars.star2 = Sprite("Star2", levelStars.gameObject, "Star_On").gameObject;
            levelStars.star3 = Sprite("Star3", levelStars.gameObject, "Star_On").gameObject;

            // The slots come before the items, so that they are emptied before the items refill them.
            GameObject weaponScroller = Obj("WeaponScroller", null);
            GameObject powerUpScroller = Obj("PowerUpScroller", null);
            List<GameObject> weaponHolders = new List<GameObject>();
            for (int i = 1; i <= 4; i++) {
                GameObject slot = Button("SWeapon" + i, holder);
                // Each slot sends DeselectWeapon to itself.
                Message(slot, slot, "DeselectWeapon");
                slot.AddComponent<UISprite>().spriteName = "Holder_Weapon_Off";
                WeaponHolderStatus status = slot.AddComponent<WeaponHolderStatus>();
                status.weaponScroller = weaponScroller;
                // A locked slot is given the pack root as its unlock panel.
                status.unlockWorldsPanel = packRoot;
                status.Sound_Deselected = Clip("Deselected");
                Sprite("Icon", slot, "");
                Pips("Upgrades", slot, true);
                weaponHolders.Add(slot);
            }
            List<GameObject> powerUpHolders = new List<GameObject>();
            List<GameObject> powerUpItems = new List<GameObject>();
            for (int i = 1; i <= 2; i++) {
                GameObject slot = Button("SPowerUp" + i, holder);
                Message(slot, slot, "DeselectPowerUp");
                slot.AddComponent<UISprite>().spriteName = "Holder_PowerUp_Off";
                PowerUpHolderStatus status = slot.AddComponent<PowerUpHolderStatus>();
                // Power-up slots get the items list itself, still empty here; the loop below fills
                // the same list, so the slots see all four items later.
                status.powerUpScroller = powerUpItems;
                status.unlockWorldsPanel = packRoot;
                status.Sound_Deselected = Clip("Deselected");
                Sprite("Icon", slot, "");
                Pips("Upgrades", slot, true);
                powerUpHolders.Add(slot);
            }

            weaponScroller.transform.parent = holder.transform;
            // Eight weapons, each named with a W_ prefix, and its sprite shares that name, for
            // example W_HandGun.
            foreach (string name in new string[] { "HandGun", "ShotGun", "Rifle", "Bazooka", "DualGun", "GrenadeLauncher", "ShotGunRifle", "MiniGun" }) {
                GameObject item = LoadoutItem("W_" + name, weaponScroller);
                Message(item, item, "SetWeaponAsSelected");
                WeaponStatus status = item.AddComponent<WeaponStatus>();
                // The same list of four weapon slots is shared by every weapon item and by
                // HolderLockStatus.
                status.weaponHolders = weaponHolders;
                // Fills the item's three upgrade fields from the Upgrades pips that LoadoutItem
                // built.
                SetPips(item, out status.upgrade2, out status.upgrade3, out status.upgrade4);
                status.Sound_Selected = Clip("Selected");
            }
            powerUpScroller.transform.parent = holder.transform;
            // Four power-ups without a prefix, in the order Freeze, Homing, Shield, ABomb.
            foreach (string name in new string[] { "Freeze", "Homing", "Shield", "ABomb" }) {
                GameObject item = LoadoutItem(name, powerUpScroller);
                Message(item, item, "SetPowerUpAsSelected");
                PowerUpStatus status = item.AddComponent<PowerUpStatus>();
                status.powerUpHolders = powerUpHolders;
                SetPips(item, out status.upgrade2, out status.upgrade3, out status.upgrade4);
                status.Sound_Selected = Clip("Selected");
                powerUpItems.Add(item);
            }

            // The lock status gets the same two slot lists as the items.
            HolderLockStatus locks = Obj("HolderLockStatus", holder).AddComponent<HolderLockStatus>();
            locks.weaponsHolders = weaponHolders;
            locks.powerUpsHolders = powerUpHolders;

            WeaponSelectionTutorial tutorial = Obj("WeaponSelectionTutorial", holder).AddComponent<WeaponSelectionTutorial>();
            // The tutorial panel is just a label on the holder.
            tutorial.tutorialPanel = Label("TutorialPanel", holder, "CHOOSE YOUR WEAPONS, THEN START").gameObject;

            // Start: a tap saves the loadout (OnClick), then starts the level.
            GameObject start = Button("Start", holder);
            WeaponSelectionStart save = start.AddComponent<WeaponSelectionStart>();
            // Slot order matters: sWeapon1 to sWeapon4 and sPowerUp1 to sPowerUp2 take the slots
            // in the order the loops made them, SWeapon1 first.
            save.sWeapon1 = weaponHolders[0];
            save.sWeapon2 = weaponHolders[1];
            save.sWeapon3 = weaponHolders[2];
            save.sWeapon4 = weaponHolders[3];
            save.sPowerUp1 = powerUpHolders[0];
            save.sPowerUp2 = powerUpHolders[1];
            ActivateDeactivate go = start.AddComponent<ActivateDeactivate>();
            // ActivateDeactivate receives the loadout root and the InGame controls.
            go.nextTutorial = root;
            go.inGameRootUI = inGame;
            Message(start, start, "StartGame");
        }

        // A weapon or power-up of the loadout: its look, lock, equipped mark and upgrade pips.
        static GameObject LoadoutItem(string name, GameObject parent) {
            // The item's sprite name is its object name; the equipped mark starts hidden and the
            // lock is shown.
            GameObject item = Button(name, parent);
            item.AddComponent<UISprite>().spriteName = name;
            Sprite("Background", item, "Item_Background");
            Pips("Upgrades", item, true);
            Sprite("Lock", item, "Lock");
            Sprite("Equipped", item, "Equipped").gameObject.SetActive(false);
            return item;
        }

        /// <summary>
        /// Relies on the names that Pips gives: Transform.Find returns null for a missing child, so
        /// taking gameObject from it would throw.
        /// </summary>
        static void SetPips(GameObject item, out GameObject upgrade2, out GameObject upgrade3, out GameObject upgrade4) {
            Transform pips = item.transform.Find("Upgrades");
            upgrade2 = pips.Find("Upgrade2").gameObject;
            upgrade3 = pips.Find("Upgrade3").gameObject;
            upgrade4 = pips.Find("Upgrade4").gameObject;
        }

        /// <summary>
        /// Nine birds; each name serves as a sprite name, as the source of a label text and as the
        /// suffix of a clip name.
        /// </summary>
        static readonly string[] tutorialBirds = {
            "Bird_Ground", "Bird_Fast", "Harley", "Bird_Kamikaze", "Bird_Mecha", "Truck", "Bird_AirKamikaze", "Plane_Small", "Plane_Large",
        };

        // The bird tutorial: one picture and one text for each bird it introduces; Close ends it.
        static void BirdsTutorialScreen(GameObject root, GameEngine engine, GameObject cam, ScreenSizeSupportGame sizes) {
            // The panel starts inactive under the active TutorialRoot, and GameEngine holds it as
            // birdsTutorial.
            GameObject panel = Obj("BirdsTutorial", root, false);
            BirdsTutorial tutorial = panel.AddComponent<BirdsTutorial>();
            tutorial.backgroundListener = cam;
            tutorial.theBirds = new List<GameObject>();
            tutorial.theInfo = new List<GameObject>();
            tutorial.theSounds = new List<AudioClip>();
            sizes.tutorialRoot = root.GetComponent<UIRoot>();
            sizes.tutorialBackground = Sprite("Background", panel, "Tutorial_Background").gameObject;
            sizes.tutorialHolder = Anchor("Pictures", panel).gameObject;
            sizes.tutorialHolder1 = Anchor("Texts", panel).gameObject;
            // The three lists stay parallel, one entry per bird at the same index. Bird_Ground
            // gives the sprite Bird_Ground, the text BIRD GROUND and the clip
            // Tutorial_Bird_Ground; Harley gives HARLEY. Picture and label share a name but sit
            // under different anchors.
            foreach (string bird in tutorialBirds) {
                tutorial.theBirds.Add(Sprite(bird, sizes.tutorialHolder, bird).gameObject);
                tutorial.theInfo.Add(Label(bird, sizes.tutorialHolder1, bird.Replace('_', ' ').ToUpperInvariant()).gameObject);
                tutorial.theSounds.Add(Clip("Tutorial_" + bird));
            }
            // Close sends CloseTutorial to the panel that holds BirdsTutorial.
            Message(Button("Close", panel), panel, "CloseTutorial");
            engine.birdsTutorial = panel;
        }

        // The win screen: stars, their rewards, the coins and gems counted, the level's details,
        // the monument of a boss level and the new-item card. Tween ends chain the steps.
        static void WinScreen(GameObject root, GameObject buyRoot, GameEngine engine, GameObject cam, ScreenSizeSupportGame sizes) {
            sizes.winRoot = root.GetComponent<UIRoot>();
            GameObject p1w = Anchor("WinP1W", root).gameObject;
            sizes.winP1w = p1w;
            // After the characters, so that the one it shows is enabled once.
            WinSceneSelection selection = Obj("P1WSelection", root).AddComponent<WinSceneSelection>();
            // Both characters start inactive; the regular one plays the Win scene type.
            selection.regular_P1W = Obj("P1W_Win", p1w, false);
            selection.regular_P1W.AddComponent<Animation>();
            selection.regular_P1W.AddComponent<P1wAnimation>().sceneType = "Win";
            selection.monument_P1W = Obj("P1W_Monument", p1w, false);
            selection.monument_P1W.AddComponent<Animation>();
            selection.monument_P1W.AddComponent<P1wMonumentAnimation>();

            GameObject holder = Anchor("WinHolder", root).gameObject;
            sizes.winHolder = holder;

            GameObject monumentsObject = Obj("Monuments", holder);
            // The monument sprite has 0.5-second scale and alpha tweens, and the ray particle
            // cycles through CycleMonumentRay.
            Monuments monuments = monumentsObject.AddComponent<Monuments>();
            monuments.background = Sprite("MonumentBackground", monumentsObject, "Monument_Background").gameObject;
            monuments.monumentHolder = Obj("MonumentHolder", monumentsObject);
            monuments.monument = Sprite("Monument", monuments.monumentHolder, "").gameObject;
            Tween<TweenScale>(monuments.monument, 0.5f);
            Tween<TweenAlpha>(monuments.monument, 0.5f);
            Particle("MonumentRay", monuments.monumentHolder, true).AddComponent<CycleMonumentRay>();
            // Two firework particles, both created inactive, share one sound.
            monuments.fireworks = new List<GameObject> { Particle("Fireworks1", monumentsObject, false), Particle("Fireworks2", monumentsObject, false) };
            monuments.Sound_FireWorks = Clip("Fireworks");

            GameObject starsObject = Obj("Stars", holder);
            UIStarSystem stars = starsObject.AddComponent<UIStarSystem>();
            // Waits two seconds; its target is set further down to the coins and gems counter.
            StartWithDelay delay = starsObject.AddComponent<StartWithDelay>();
            delay.timeDelay = 2f;
            GameObject[] on = new GameObject[3], off = new GameObject[3], labels = new GameObject[3];
            // For i = 1 this makes Star2_Off, Star2_On and Star2_Label, and the label's gems read
            // "+1"; Star3 gets "+2" and Star1 gets coins only.
            for (int i = 0; i < 3; i++) {
                string n = "Star" + (i + 1);
                off[i] = Sprite(n + "_Off", starsObject, "Star_Off").gameObject;
                on[i] = Sprite(n + "_On", starsObject, "Star_On").gameObject;
                labels[i] = Obj(n + "_Label", starsObject);
                Tween<TweenScale>(labels[i], 0.3f);
                Label("Coins", labels[i], "");
                if (i > 0) {
                    Label("Gems", labels[i], "+" + i);
                    Sprite("Gems_Background", labels[i], "Gem");
                }
                // A star that has faded in shows its reward.
                Tween<TweenScale>(on[i], 0.3f);
                // The alpha tween tells the star itself DelayedShow, and the star's StartWithDelay
                // has that star's label as its target.
                Tween<TweenAlpha>(on[i], 0.3f, on[i], "DelayedShow");
                on[i].AddComponent<StartWithDelay>().target = labels[i];
            }
            // After the first star the coins and gems are counted, and a boss level's monument rises.
            on[0].GetComponent<TweenScale>().eventReceiver = starsObject;
            on[0].GetComponent<TweenScale>().callWhenFinished = "DelayedShow";
            // Only the first label's scale tween leads to SetupMonuments.
            labels[0].GetComponent<TweenScale>().eventReceiver = monumentsObject;
            labels[0].GetComponent<TweenScale>().callWhenFinished = "SetupMonuments";
            stars.star1_On = on[0];
            stars.star2_On = on[1];
            stars.star3_On = on[2];
            stars.star1_Off = off[0];
            stars.star2_Off = off[1];
            stars.star3_Off = off[2];
            stars.star1_Label = labels[0];
            stars.star2_Label = labels[1];
            stars.star3_Label = labels[2];
            stars.star_Particle = ParticlePrefab("Particle_Star");
            stars.backgroundListener = cam;
            stars.Sound_Star = Clip("Star1");
            stars.Sound_Star2 = Clip("Star2");
            stars.Sound_Star3 = Clip("Star3");
            stars.Sound_OneStar1 = Clip("Voice_OneStar1");
            stars.Sound_OneStar2 = Clip("Voice_OneStar2");
            stars.Sound_TwoStar1 = Clip("Voice_TwoStars1");
            stars.Sound_TwoStar2 = Clip("Voice_TwoStars2");
            stars.Sound_ThreeStar1 = Clip("Voice_ThreeStars1");
            stars.Sound_ThreeStar2 = Clip("Voice_ThreeStars2");
            stars.Sound_WinBackground = Clip("Win_Background");
            // Six anthem clips in one list.
            stars.Sound_NationalAnthem = new List<AudioClip> {
                Clip("Anthem_France"), Clip("Anthem_USA"), Clip("Anthem_Egypt"), Clip("Anthem_Dubai"), Clip("Anthem_Lebanon"), Clip("Anthem_Russia"),
            };

            // The level's details: number, stars and the run's coins and gems.
            GameObject detail = Obj("LevelDetail", holder);
            // The same object is the counter's leveDetail and the target of the slide below.
            stars.levelDetail = detail;
            Label("Level", detail, "").gameObject.AddComponent<LevelLabel>();
            GameObject levelStars = Obj("StarsInLevel", detail);
            stars.level_Star1 = Sprite("Star1", levelStars, "Star_On").gameObject;
            stars.level_Star2 = Sprite("Star2", levelStars, "Star_On").gameObject;
            stars.level_Star3 = Sprite("Star3", levelStars, "Star_On").gameObject;
            // Each of the three level stars gets its own 0.3-second scale tween.
            foreach (GameObject s in new GameObject[] { stars.level_Star1, stars.level_Star2, stars.level_Star3 }) Tween<TweenScale>(s, 0.3f);
            CoinsGemsLevel run = detail.AddComponent<CoinsGemsLevel>();
            run.coins = Label("Coins", detail, "0");
            run.gems = Label("Gems", detail, "0");

            // The counter: coins then gems count up, their icons fly off, the details slide in,
            // then the new-item card shows if an item was unlocked.
            GameObject counterObject = Obj("CoinsGems", holder, false);
            CoinsGemsLevelCounter counter = counterObject.AddComponent<CoinsGemsLevelCounter>();
            counter.coinIcon = Sprite("CoinIcon", counterObject, "Coin").gameObject;
            counter.gemIcon = Sprite("GemIcon", counterObject, "Gem").gameObject;
            Tween<TweenScale>(counter.coinIcon, 0.3f);
            Tween<TweenScale>(counter.gemIcon, 0.3f);
            // The icons' transform tweens end by calling ScaleDownCoin and scaleDownGems, spelt as
            // they stand, on the counter object.
            Tween<TweenTransform>(counter.coinIcon, 0.5f, counterObject, "ScaleDownCoin");
            Tween<TweenTransform>(counter.gemIcon, 0.5f, counterObject, "scaleDownGems");
            counter.coinsLabel = Label("CoinsLabel", counterObject, "0");
            counter.gemsLabel = Label("GemsLabel", counterObject, "0");
            counter.rankCoins = Label("RankCoins", counterObject, "");
            counter.rankGems = Label("RankGems", counterObject, "");
            counter.particleCoins = ParticlePrefab("Particle_Coins");
            counter.particleGems = ParticlePrefab("Particle_Gems");
            counter.leveDetail = detail;
            counter.starHolder = starsObject;
            // Over half a second the details slide left from x = 319.2766 to 0 with y kept at
            // -235.1001, then NewItem is sent to the counter.
            TweenPosition slide = Tween<TweenPosition>(detail, 0.5f, counterObject, "NewItem");
            slide.from = new Vector3(319.2766f, -235.1001f, 0f);
            slide.to = new Vector3(0f, -235.1001f, 0f);
            stars.coinsGemsHolder = counterObject;
            delay.target = counterObject;

            stars.congratulationsLabel = Label("Congratulations", holder, "CONGRATULATIONS!").gameObject;
            // The done label starts hidden; the stars and the card both hold it.
            GameObject done = Label("Done", holder, "").gameObject;
            Tween<TweenScale>(done, 0.3f);
            done.SetActive(false);
            stars.doneHolder = done;

            // One card is held by UIStarSystem, the counter and GameEngine.
            GameObject card = NewItemCard(holder, buyRoot, done);
            stars.newItemHolder = card;
            counter.newItem = card;
            engine.newItem = card;

            WinButtons(holder);
        }

        // The card of a newly unlocked item; a tap on it buys it when it has a price.
        static GameObject NewItemCard(GameObject parent, GameObject buyRoot, GameObject done) {
            // The card starts hidden, and a tap on it goes to UnlockedItems.
            GameObject card = Button("NewItem", parent);
            card.SetActive(false);
            UnlockedItems items = card.AddComponent<UnlockedItems>();
            items.item = Sprite("Item", card, "GetIt").gameObject;
            Sprite("Icon", items.item, "");
            Label("Coins", items.item, "");
            Sprite("Coins_Background", items.item, "Coin");
            Label("Gems", items.item, "");
            Sprite("Gems_Background", items.item, "Gem");
            // Six stat rows; each has a Label for the value and a Name for the title.
            items.ammo = Stat("Ammo", card, "AMMO");
            items.clip = Stat("Clip", card, "CLIP");
            items.reload = Stat("Reload", card, "RELOAD");
            items.damage = Stat("Damage", card, "DAMAGE");
            items.cooldown = Stat("Cooldown", card, "COOLDOWN");
            items.missiles = Stat("Missiles", card, "MISSILES");
            items.descriptions = Obj("Descriptions", card);
            // Twelve descriptions, one per loadout item without the W_ prefix, all hidden;
            // HandGun's text reads HANDGUN.
            foreach (string name in new string[] { "HandGun", "ShotGun", "Rifle", "Bazooka", "DualGun", "GrenadeLauncher", "ShotGunRifle", "MiniGun", "Freeze", "Homing", "Shield", "ABomb" }) {
                Label(name, items.descriptions, name.ToUpperInvariant()).gameObject.SetActive(false);
            }
            items.doneHolder = done;
            items.buyCoinsRoot = buyRoot;
            // On the win screen, so the new balance stays shown once the card hides itself.
            items.coins = Label("TotalCoins", parent, "");
            items.gems = Label("TotalGems", parent, "");
            return card;
        }

        static GameObject Stat(string name, GameObject parent, string title) {
            // A row with two labels: an empty value and the title.
            GameObject go = Obj(name, parent);
            Label("Label", go, "");
            Label("Name", go, title);
            return go;
        }

        static void WinButtons(GameObject holder) {
            // Menu goes to MainMenu and Replay reloads GamePlay, this scene; the win screen, game
            // over and the frenzy screen each get this pair.
            Button("Menu", holder).AddComponent<GoToScene>().sceneName = "MainMenu";
            Button("Replay", holder).AddComponent<GoToScene>().sceneName = "GamePlay";
        }

        // The lose screen: the revive offer with its countdown, then game over.
        static void LoseScreen(GameObject root, GameObject buyRoot, GameObject engine, ScreenSizeSupportGame sizes) {
            sizes.loseRoot = root.GetComponent<UIRoot>();
            GameObject p1w = Anchor("LoseP1W", root).gameObject;
            sizes.loseP1w = p1w;
            GameObject holder = Anchor("LoseHolder", root).gameObject;
            sizes.loseHolder = holder;
            // After the panels it shows, so that the one it shows is enabled once.
            ReviveStatus status = Obj("ReviveStatus", root).AddComponent<ReviveStatus>();
            status.reviveHolder = Obj("Revive", holder);
            // The countdown label starts at 5.
            status.counter = Label("Counter", status.reviveHolder, "5");
            P1W("P1W_Beg", status.reviveHolder, "Beg");
            // The revive button calls GameEngine.Revive and ReviveStatus.StopRunningCoRoutine.
            Message(Message(Button("ReviveButton", status.reviveHolder), engine, "Revive"), status.gameObject, "StopRunningCoRoutine");
            // BuyCoins opens the buy-coins root over the lose screen.
            Button("BuyCoins", status.reviveHolder).AddComponent<ButtonActivate>().target = buyRoot;
            // Game over starts hidden, beside the revive panel under the same holder.
            status.loseHolder = Obj("GameOver", holder, false);
            P1W("P1W_Lose", status.loseHolder, "Lose");
            WinButtons(status.loseHolder);
            // Clips is asked for a count of 7 with the prefix Lose.
            status.loseSounds = Clips("Lose", 7);
            status.Sound_GameOver = Clip("GameOver");
        }

        static void P1W(string name, GameObject parent, string sceneType) {
            // A character with an Animation and a P1wAnimation set to the given scene type.
            GameObject go = Obj(name, parent);
            go.AddComponent<Animation>();
            go.AddComponent<P1wAnimation>().sceneType = sceneType;
        }

        // The frenzy screen: the birds shot counted up against the world's most, best count saved.
        static void FrenzyScreen(GameObject root, ScreenSizeSupportGame sizes) {
            sizes.frenzyRoot = root.GetComponent<UIRoot>();
            GameObject p1w = Anchor("FrenzyP1W", root).gameObject;
            sizes.frenzyP1w = p1w;
            // The frenzy screen's character uses the Win scene type.
            P1W("P1W_Frenzy", p1w, "Win");
            GameObject holder = Anchor("FrenzyHolder", root).gameObject;
            sizes.frenzyHolder = holder;
            // FenzyLevel and the 0.3-second scale and alpha tweens all sit on the holder itself.
            FenzyLevel frenzy = holder.AddComponent<FenzyLevel>();
            Tween<TweenScale>(holder, 0.3f);
            Tween<TweenAlpha>(holder, 0.3f);
            frenzy.headerNumber = Label("Best", holder, "").gameObject;
            frenzy.number = Label("Number", holder, "").gameObject;
            // The run's coins, gems and the Menu and Replay buttons start hidden in this holder.
            frenzy.coinsGemsholder = Obj("CoinsGems", holder, false);
            CoinsGemsLevel run = frenzy.coinsGemsholder.AddComponent<CoinsGemsLevel>();
            run.coins = Label("Coins", frenzy.coinsGemsholder, "0");
            run.gems = Label("Gems", frenzy.coinsGemsholder, "0");
            WinButtons(frenzy.coinsGemsholder);
        }

        // The pause screen; on W1 L3 before the armory tutorial its menu buttons give way to Armory.
        static void PauseScreen(GameObject root, GameObject buyRoot, GameObject armoryHelp, ScreenSizeSupportGame sizes) {
            sizes.pauseRoot = root.GetComponent<UIRoot>();
            GameObject holder = Anchor("PauseHolder", root).gameObject;
            sizes.pauseHolder = holder;
            ButtonActivate resume = Button("Resume", holder).AddComponent<ButtonActivate>();
            resume.target = root;
            // Resume targets the pause root with state false, where Pause left state unset.
            resume.state = false;
            GameObject menu = Button("Menu", holder);
            menu.AddComponent<GoToScene>().sceneName = "MainMenu";
            // Menu and Replay each also get ShotgunTutorialButtons beside GoToScene.
            menu.AddComponent<ShotgunTutorialButtons>();
            GameObject replay = Button("Replay", holder);
            replay.AddComponent<GoToScene>().sceneName = "GamePlay";
            replay.AddComponent<ShotgunTutorialButtons>();
            // Armory sends RedirectToArmoty, spelt as it stands, to the InGameArmory help object
            // in the HUD.
            Message(Button("Armory", holder), armoryHelp, "RedirectToArmoty");
            Button("BuyCoins", holder).AddComponent<ButtonActivate>().target = buyRoot;
        }

        // The buy-coins screen: coins to gems, gem bundles; it hides the screen it was opened from.
        static void BuyCoinsScreen(GameObject root, GameObject loseRoot, GameObject pauseRoot, GameObject winRoot, ScreenSizeSupportGame sizes) {
            // HideBuyCoins sits on the root itself, so Close's Hide message to the root reaches
            // it.
            HideBuyCoins hide = root.AddComponent<HideBuyCoins>();
            hide.loseSceneRoot = loseRoot;
            hide.PauseSceneRoot = pauseRoot;
            hide.winSceneRoot = winRoot;
            sizes.buyCoinsRoot = root.GetComponent<UIRoot>();
            sizes.buyP1w = Anchor("BuyP1W", root).gameObject;
            GameObject holder = Anchor("BuyHolder", root).gameObject;
            sizes.buyHolder = holder;
            // The background hangs on the root, not on the holder.
            sizes.buyBackground = Sprite("BuyBackground", root, "Buy_Background").gameObject;
            TransferCoins transfer = holder.AddComponent<TransferCoins>();
            // These two labels are also the balances for CoinsGemsRank below, so both components
            // write to the same labels.
            transfer.rankCoins = Label("Coins", holder, "");
            transfer.rankGems = Label("Gems", holder, "");
            // The coin transfer result starts hidden with a scale tween, and the not-enough-coins
            // text starts hidden too.
            transfer.transferOK = Obj("TransferOK", holder, false);
            Tween<TweenScale>(transfer.transferOK, 0.3f);
            transfer.transforCoin = Label("Coins", transfer.transferOK, "");
            transfer.transforGems = Label("Gems", transfer.transferOK, "");
            transfer.noTransfer = Label("NoTransfer", holder, "NOT ENOUGH COINS").gameObject;
            transfer.noTransfer.SetActive(false);
            transfer.transferGemsOK = Obj("TransferGemsOK", holder, false);
            Tween<TweenScale>(transfer.transferGemsOK, 0.3f);
            transfer.transferMoney = Label("Money", transfer.transferGemsOK, "");
            transfer.transferGems = Label("Gems", transfer.transferGemsOK, "");
            transfer.Sound_Cash = Clip("Cash");
            // The balances filled as the menu's panel fills them.
            CoinsGemsRank balances = holder.AddComponent<CoinsGemsRank>();
            balances.coins = transfer.rankCoins;
            balances.gems = transfer.rankGems;
            balances.rank = Label("Rank", holder, "");
            // The transfer buttons get the three feedback objects: coins transferred, gems bought
            // and not enough coins.
            TransferButtons(holder, transfer.transferOK, transfer.transferGemsOK, transfer.noTransfer);
            Message(Button("Close", holder), root, "Hide");
        }

        // The worlds pack offer that a locked slot opens.
        static void PackScreen(GameObject root, ScreenSizeSupportGame sizes) {
            sizes.packRoot = root.GetComponent<UIRoot>();
            // Opened by any locked loadout slot through its unlockWorldsPanel.
            sizes.packHolder = Anchor("PackHolder", root).gameObject;
            sizes.packBackground = Sprite("PackBackground", root, "Pack_Background").gameObject;
            ButtonActivate close = Button("Close", sizes.packHolder).AddComponent<ButtonActivate>();
            close.target = root;
            // Close targets the pack root with state false, as Resume does for pause.
            close.state = false;
        }
    }
}
