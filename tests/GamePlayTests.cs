using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using Host;
using UnityEngine;
using Xunit;

// The GamePlay scene, driven from the host: a level picked in the menu (or set as the menu sets
// it), the loadout, then taps on what `show` would place on the screen, waits and clicks.
public class GamePlayTests {

    // W1 L1 from the menu: the world card, then the level button.
    static Session FirstLevel() {
        Session s = new Session();
        s.Run("click Worlds/World(Clone)", "click Levels/Holder(Clone)/Level(Clone)");
        return s;
    }

    // Any level, as the menu hands it on: GameInfomration's world and level, then the scene.
    static string Load(Session s, int world, int level) {
        GameInfomration.gameInfomrationInst.world = world;
        GameInfomration.gameInfomrationInst.Level = level;
        return s.Run("load GamePlay");
    }

    // The loadout's Start: a tap saves the holders and starts the level.
    const string start = "click Start";

    static bool Active(string path) {
        GameObject go = Game.Resolve(path);
        return go != null && go.activeInHierarchy;
    }

    static string Text(string path) {
        return Game.Resolve(path).GetComponent<UILabel>().text;
    }

    static string SpriteName(string path) {
        return Game.Resolve(path).GetComponent<UISprite>().spriteName;
    }

    // Taps the first thing of the tags (in that order) on the screen until done, as a player
    // reading `show` would; returns what was printed.
    static string Shoot(Session s, Func<bool> done, float seconds, params string[] tags) {
        StringBuilder log = new StringBuilder();
        for (float t = 0; t < seconds && !done(); ) {
            Vector3? aim = Aim(tags);
            if (aim.HasValue) {
                log.Append(Ready(s));
                log.Append(s.Run(Tap(aim.Value), "wait 0.1"));
                t += 0.13f;
            } else {
                log.Append(s.Run("wait 0.5"));
                t += 0.5f;
            }
        }
        Assert.True(done(), "not done in " + seconds + " s");
        return log.ToString();
    }

    static string Shoot(Session s, Func<bool> done) {
        return Shoot(s, done, 120f, "Birds");
    }

    // An empty clip reloads: meanwhile the player switches to a held weapon with shots left.
    static string Ready(Session s) {
        GameObject selected = null, loaded = null;
        foreach (Transform slot in Game.Resolve("Weapons").transform) {
            if (!slot.gameObject.activeSelf) continue;
            bool empty = slot.Find("Ammo").GetComponent<UILabel>().text.StartsWith("0/");
            if (slot.Find("Upgrades_On_Selected").gameObject.activeSelf) selected = empty ? slot.gameObject : null;
            else if (!empty && loaded == null) loaded = slot.gameObject;
        }
        return selected != null && loaded != null ? s.Run("click Weapons/" + loaded.name) : "";
    }

    static Vector3? Aim(params string[] tags) {
        foreach (string tag in tags) {
            foreach (GameObject go in GameObject.FindGameObjectsWithTag(tag)) {
                if (go.collider == null || !go.collider.enabled) continue;
                Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
                if (p.z > 0 && p.x > 5 && p.x < Screen.width - 5 && p.y > 5 && p.y < Screen.height - 5) return p;
            }
        }
        return null;
    }

    static string Tap(Vector3 p) {
        return string.Format(CultureInfo.InvariantCulture, "tap {0:0} {1:0}", p.x, p.y);
    }

    static bool Won() {
        return Active("WinRoot");
    }

    // W1 L1 from the menu, every bird shot without a hit taken: three stars, the
    // star rewards, the ShotGun card, level 2, slot 2 and the run saved; replayed, the replay rewards.
    [Fact]
    public void FirstLevelWonWithThreeStarsThenReplayed() {
        Session s = FirstLevel();
        string setup = s.Run("wait 0.1");
        Assert.Equal("1", Text("SelectWeapons/Level"));
        Assert.Equal("Holder_Weapon_On", SpriteName("SWeapon1"));
        Assert.Equal("Holder_Weapon_Off", SpriteName("SWeapon2"));
        Assert.True(Active("WeaponScroller/W_ShotGun/Lock"));
        Assert.True(Active("TutorialPanel"));
        Assert.False(Active("LevelStars/Star1"));
        Assert.Contains("Main Camera plays Music_World1", setup);
        Assert.Contains("SkyDome material.mainTexture = SkyDome_Day", setup);
        DatabaseInformation.LevelInfo row = DatabaseGetter.GetLevelsInformation(1).Find(l => l.id == 1);
        Assert.Equal(new Vector3(row.cam_pos_x, row.cam_pos_y, row.cam_pos_z), Camera.main.transform.position);
        Assert.Equal(Camera.main.transform.position, Camera.main.GetComponent<CameraBehavior>().camPosition);
        Assert.Equal(DatabaseGetter.GetExplosiveElements("1", "1").Count, GameObject.FindGameObjectsWithTag("Explosive").Length);

        string play = s.Run("click W_HandGun");
        Assert.Equal("Weapon_HandGun_On", SpriteName("SWeapon1/Icon"));
        play += s.Run(start);
        Assert.Equal(1, DatabaseGetter.GetWeaponsHolders()[0].weaponid);
        play += s.Run("wait 3");
        Assert.Equal("WAVE\n1", Text("AmmoStatus/WaveNumber"));
        Assert.Equal("Weapon_HandGun_On", SpriteName("Weapon1/Icon"));
        // Off a frenzy level the birds turn back at the view's edges and stay until shot.
        play += s.Run("wait 30");
        Assert.Equal(1, GameEngine.gameEngineInst.wave_index);
        Assert.NotEmpty(GameObject.FindGameObjectsWithTag("Birds"));

        play += Shoot(s, Won);
        PlayerInfomration player = PlayerInfomration.playerInformationInst;
        Assert.Equal(player.maxHealth, player.health);
        Assert.Equal(3, GameEngine.gameEngineInst.currentStars);
        int coinsLevel = player.coinsLevel;

        string win = s.Run("wait 12");
        Assert.Equal("+500", Text("Star1_Label/Coins"));
        Assert.Equal("+1500", Text("Star2_Label/Coins"));
        Assert.Equal("+3000", Text("Star3_Label/Coins"));
        Assert.True(Active("Star3_Label/Gems"));
        Assert.True(Active("StarsInLevel/Star3"));
        Assert.Contains("NGUI Sound plays Star3", play + win);
        Assert.True(Active("NewItem"));
        Assert.Equal("unlocked", SpriteName("NewItem/Item"));
        Assert.Equal("ShotGun", SpriteName("NewItem/Item/Icon"));
        Assert.True(Active("NewItem/Descriptions/ShotGun"));

        Assert.Equal(3, DatabaseGetter.GetLevelStars(1, 1));
        Assert.True(DatabaseGetter.GetWorldAndLevelLockInformation()[0].levels_lock[1].is_active);
        Assert.True(DatabaseGetter.GetWeaponsHolders()[1].unlocked);
        Assert.True(DatabaseGetter.GetWeaponsInformation().Find(w => w.name == "ShotGun").unlocked);
        Assert.Equal(25000 + coinsLevel, DatabaseGetter.GetPlayerInformation().coins);
        Assert.True(DatabaseGetter.GetPlayerInformation().xp > 0);

        // Replayed: the saved loadout comes back and the stars pay their replay rewards.
        string replay = s.Run("click WinHolder/Replay", "wait 0.1");
        Assert.Equal("Weapon_HandGun_On", SpriteName("SWeapon1/Icon"));
        Assert.Equal("Holder_Weapon_On", SpriteName("SWeapon2"));
        Assert.True(Active("LevelStars/Star3"));
        // A filled slot empties; the locked fourth opens the worlds pack.
        replay += s.Run("click SWeapon1");
        Assert.False(Active("SWeapon1/Icon"));
        Assert.False(Active("W_HandGun/Equipped"));
        replay += s.Run("click SWeapon4");
        Assert.True(Active("PackRoot"));
        replay += s.Run("click PackHolder/Close", "click W_HandGun");
        Assert.Equal("Weapon_HandGun_On", SpriteName("SWeapon1/Icon"));
        replay += s.Run(start);
        replay += s.Run("wait 3");
        replay += Shoot(s, Won);
        replay += s.Run("wait 12");
        Assert.Equal("+250", Text("Star1_Label/Coins"));
        Assert.Equal("+500", Text("Star2_Label/Coins"));
        Assert.Equal("+1000", Text("Star3_Label/Coins"));
        Assert.False(Active("NewItem"));
        Assert.False(Active("Star2_Label/Gems"));
    }

    static int Health() {
        return PlayerInfomration.playerInformationInst.health;
    }

    // W1 L2's shooters' eggs: one shot in the air, the others hurt (bar, outline, combo);
    // at 0 health the revive offer counts down; revived once under a freeze, then lost for good.
    [Fact]
    public void LevelLostRevivedOnceThenLostForGood() {
        Session s = new Session();
        string play = Load(s, 1, 2) + s.Run("click W_HandGun") + s.Run(start);
        play += Shoot(s, () => Game.Resolve("ExplodingEgg(Clone)") != null, 120f, "Egg");
        play += Shoot(s, () => Health() < 10, 120f);
        Assert.True(Game.Resolve("DamageLeft").transform.childCount > 0);
        Assert.Equal(0.9f, Game.Resolve("HealthBar_Bar").GetComponent<UISprite>().fillAmount, 3);
        play += s.Run("wait 0.6");
        Assert.Equal(0, Game.Resolve("DamageLeft").transform.childCount);

        play += Shoot(s, () => Active("LoseRoot"), 120f);
        Assert.Equal(0, Health());
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal(0f, Game.Resolve("HealthBar_Bar").GetComponent<UISprite>().fillAmount);
        Assert.Equal(54f / 255f, Game.Resolve("HealthBar_Bar").GetComponent<UISprite>().color.g, 3);
        Assert.True(Active("LoseHolder/Revive"));
        Assert.False(Active("LoseHolder/GameOver"));
        string lose = s.Run("wait 1.5");
        Assert.Equal("6", Text("Revive/Counter"));
        Assert.Matches("NGUI Sound plays Lose[1-7]", play + lose);

        string revive = s.Run("click ReviveButton");
        Assert.False(Active("LoseRoot"));
        Assert.Equal(PlayerInfomration.playerInformationInst.maxHealth, Health());
        Assert.Equal(1f, Game.Resolve("HealthBar_Bar").GetComponent<UISprite>().fillAmount);
        revive += s.Run("wait 1");
        Assert.Equal(0.3f, Time.timeScale);
        revive += s.Run("send GameEngine Revive");
        Assert.True(GameEngine.gameEngineInst.revived);

        revive += Shoot(s, () => Active("LoseRoot"), 300f);
        Assert.False(Active("LoseHolder/Revive"));
        Assert.True(Active("LoseHolder/GameOver"));
        Assert.Contains("NGUI Sound plays GameOver", revive);
        Assert.Contains("cannot click ReviveButton", s.Run("click ReviveButton", "wait 1"));
        Assert.True(Active("LoseHolder/GameOver"));
        Assert.Contains("Application.LoadLevel(MainMenu)", s.Run("click GameOver/Menu"));
        Assert.Equal(1f, Time.timeScale);
    }

    // With HandGun and ShotGun held, a tap on the sky spends a shot and hits nothing; an
    // empty clip reloads and ignores taps meanwhile; the weapon buttons switch; an explosive and a
    // crate shot; a cleared wave brings the next with the recharge button lit.
    [Fact]
    public void TapsOnNothingAndOnAnEmptyClip() {
        Session s = new Session();
        DatabaseGetter.UnlockWeapon("ShotGun");
        DatabaseGetter.UnlockWeaponSlot(2);
        string play = Load(s, 1, 1) + s.Run("click W_HandGun", "click W_ShotGun") + s.Run(start);
        Assert.Equal("Weapon_ShotGun_On", SpriteName("SWeapon2/Icon"));
        play += s.Run("wait 0.1");
        // The database's AMMO is a clip's shots, its CLIP the spare shots.
        DatabaseInformation.Weapons hand = DatabaseGetter.GetWeaponsInformation().Find(w => w.name == "HandGun");
        DatabaseInformation.Weapons shot = DatabaseGetter.GetWeaponsInformation().Find(w => w.name == "ShotGun");
        int n = hand.ammo, spare = hand.clip;
        Assert.Equal(n + "/" + spare, Text("Weapon1/Ammo"));
        Assert.False(Game.Resolve("Recharge").collider.enabled);
        Assert.Equal(33f / 255f, Game.Resolve("Recharge").GetComponent<UISprite>().alpha, 3);

        string sky = s.Run("tap 640 700");
        Assert.Equal((n - 1) + "/" + spare, Text("Weapon1/Ammo"));
        Assert.Equal("", sky);
        string empty = "";
        for (int i = 1; i < n; i++) empty += s.Run("tap 640 700");
        Assert.Equal("0/" + spare, Text("Weapon1/Ammo"));
        empty += s.Run("tap 640 700", "wait " + (hand.reload / 2).ToString(CultureInfo.InvariantCulture), "tap 640 700");
        Assert.Equal("0/" + spare, Text("Weapon1/Ammo"));
        empty += s.Run("wait " + (hand.reload / 2 + 0.2f).ToString(CultureInfo.InvariantCulture));
        Assert.Equal(n + "/" + (spare - n), Text("Weapon1/Ammo"));

        string shotgun = s.Run("click Weapon2", "tap 640 700");
        Assert.Equal("Weapon_Slot_On", SpriteName("Weapon2"));
        Assert.Equal("Weapon_Slot_Off", SpriteName("Weapon1"));
        Assert.Equal((shot.ammo - 1) + "/" + shot.clip, Text("Weapon2/Ammo"));
        Assert.Equal(n + "/" + (spare - n), Text("Weapon1/Ammo"));
        shotgun += s.Run("send Player InstantReloadAllWeapons");
        Assert.Equal(shot.ammo + "/" + (shot.clip - 1), Text("Weapon2/Ammo"));

        string boom = Shoot(s, () => GameObject.FindGameObjectsWithTag("Explosive").Length == 0, 120f, "Explosive");
        Assert.Contains("NGUI Sound plays Explosion", boom);
        string crate = Shoot(s, () => Game.Resolve("CratePanel(Clone)") != null, 120f, "Crate");
        Assert.Matches("Debug.Log: GIFT", crate);
        string kill = Shoot(s, () => Game.Resolve("ChickenCoin(Clone)") != null);
        Assert.True(PlayerInfomration.playerInformationInst.coinsLevel > 0);
        Assert.Equal(PlayerInfomration.playerInformationInst.coinsLevel.ToString(), Text("PlayerInfo/Coins"));
        string wave = Shoot(s, () => GameEngine.gameEngineInst.wave_index == 2);
        Assert.Equal("WAVE\n2", Text("AmmoStatus/WaveNumber"));
        Assert.True(Game.Resolve("Recharge").collider.enabled);
    }

    static int BirdsNear(GameObject explosive) {
        int n = 0;
        foreach (Collider c in Physics.OverlapSphere(explosive.transform.position, 6)) if (c.gameObject.tag == "Birds") n++;
        return n;
    }

    // With the first weapon slot left empty, the weapon that fires shows as selected.
    [Fact]
    public void TheFiringWeaponShowsSelectedWhenTheFirstSlotIsEmpty() {
        Session s = new Session();
        DatabaseGetter.UnlockWeapon("ShotGun");
        DatabaseGetter.UnlockWeaponSlot(2);
        Load(s, 1, 1);
        s.Run("click W_HandGun", "click W_ShotGun", "click SWeapon1", start, "wait 0.1", "tap 640 700");
        Assert.False(Active("Weapon1"));
        Assert.True(Active("Weapon2/Upgrades_On_Selected"));
        Assert.Equal("Weapon_Slot_On", SpriteName("Weapon2"));
        Assert.Equal("Weapon_ShotGun_On", SpriteName("Weapon2/Icon"));
        DatabaseInformation.Weapons shot = DatabaseGetter.GetWeaponsInformation().Find(w => w.name == "ShotGun");
        Assert.Equal((shot.ammo - 1) + "/" + shot.clip, Text("Weapon2/Ammo"));
    }

    // The frenzy level (W1 L17). In wave 1 only the explosive is shot, once birds fly
    // near it: its blast kills them as one multi-kill; the other birds cross the view and leave
    // uncounted. The later waves shot, the count is shown against the world's most and saved.
    [Fact]
    public void FrenzyLevelCountSaved() {
        Session s = new Session();
        string play = Load(s, 1, 17) + s.Run("click W_HandGun") + s.Run(start);
        GameObject explosive = GameObject.FindGameObjectWithTag("Explosive");
        for (float t = 0; t < 30 && BirdsNear(explosive) < 2; t += 0.1f) play += s.Run("wait 0.1");
        int near = BirdsNear(explosive);
        Assert.True(near >= 2);
        play += s.Run(Tap(Camera.main.WorldToScreenPoint(explosive.transform.position)));
        Assert.Equal(near, GameEngine.gameEngineInst.multiKill);
        Assert.Equal(near, GameEngine.gameEngineInst.frenzyBirds);
        Assert.Matches("NGUI Sound plays (DoubleKill|TripleKill|SpicyWings|BBQFiesta|OpenBuffet)", play);
        for (float t = 0; t < 60 && GameEngine.gameEngineInst.wave_index < 2; t += 0.5f) play += s.Run("wait 0.5");
        Assert.Equal(2, GameEngine.gameEngineInst.wave_index);
        Assert.Equal(near, GameEngine.gameEngineInst.frenzyBirds);

        play += Shoot(s, () => Active("FrenzyRoot"), 400f, "Birds");
        int birds = GameEngine.gameEngineInst.frenzyBirds;
        Assert.Contains("NGUI Sound plays Combo_X4_X5", play);
        DatabaseInformation.FrenzyBirds saved = DatabaseGetter.GetFrenzyBirds(1);
        Assert.InRange(birds, near + 1, saved.frenzyMaxBirds - 1);
        Assert.Equal("0/" + saved.frenzyMaxBirds, Text("FrenzyHolder/Best"));
        play += s.Run("wait 1");
        Assert.Equal(birds + "/" + saved.frenzyMaxBirds, Text("FrenzyHolder/Number"));
        Assert.Equal(birds, DatabaseGetter.GetFrenzyBirds(1).frenzyBirds);
        Assert.True(Active("FrenzyHolder/CoinsGems"));
        Assert.Equal(PlayerInfomration.playerInformationInst.coinsLevel.ToString(), Text("FrenzyHolder/CoinsGems/Coins"));
        Assert.False(Active("WinRoot"));
        // Ranks gained on the way: their gifts shown and saved.
        int rank = PlayerInfomration.playerInformationInst.rank;
        Assert.True(rank > 0);
        Assert.Equal(rank, DatabaseGetter.GetPlayerInformation().rank);
        Assert.Equal("+" + DatabaseGetter.GetRankGifts()[rank - 1].coins, Text("RankCoins/Label"));
    }

    static float Fill(string path) {
        return Game.Resolve(path).GetComponent<UISprite>().fillAmount;
    }

    // Two loadouts on W1 L1, Freeze and Homing, then Shield and the A-bomb, each cast from its
    // slot, cooling down (scaled by cooldown_perc) and refused while cooling.
    [Fact]
    public void EachPowerUpCastFromItsSlot() {
        Session s = new Session();
        foreach (string name in new string[] { "Freeze", "Homing", "Shield", "ABomb" }) {
            DatabaseGetter.UnlockPowerUp(name);
            DatabaseGetter.PurchasePowerUp(name);
        }
        DatabaseGetter.UnlockPowerUpSlot(1);
        DatabaseGetter.UnlockPowerUpSlot(2);
        DatabaseGetter.UpgradePowerUP("Freeze", 3);
        string play = Load(s, 1, 1) + s.Run("click W_HandGun", "click PowerUpScroller/Freeze", "click PowerUpScroller/Homing");
        Assert.Equal("PowerUp_Freeze", SpriteName("SPowerUp1/Icon"));
        Assert.True(Active("SPowerUp1/Upgrades/Upgrade3"));
        play += s.Run(start);
        Assert.Equal("PUP_Freeze_On", SpriteName("PowerUp1"));
        Assert.Equal("PUP_Homing_On", SpriteName("PowerUp2"));
        Assert.Equal("PUP_2_Cooldown", SpriteName("PowerUp2/Cooldown"));
        Assert.True(Active("PowerUp1/Upgrades_On_Selected/Upgrade3"));
        Assert.False(Active("PowerUp1/Upgrades_On_Selected/Upgrade4"));

        // Freeze: every clip refilled, the shock wave, the game slowed for its time, a cooldown.
        List<DatabaseInformation.PowerUps> stats = DatabaseGetter.GetPowerupsInformation();
        DatabaseInformation.PowerUps freeze = stats.Find(p => p.name == "Freeze");
        play += s.Run("tap 640 700", "wait 0.1");
        string cast = s.Run("click PowerUp1", "wait 0.5");
        Assert.Contains("NGUI Sound plays Freeze", cast);
        Assert.StartsWith(DatabaseGetter.GetWeaponsInformation()[0].ammo + "/", Text("Weapon1/Ammo"));
        Assert.True(Active("PowerUps/ShockWave"));
        Assert.Equal(0.3f, Time.timeScale);
        Assert.Equal("PUP_Freeze_Off", SpriteName("PowerUp1"));
        Assert.True(Active("PowerUp1/Upgrades_Off_Selected"));
        string refused = s.Run("click PowerUp1");
        Assert.DoesNotContain("Freeze", refused);
        cast += s.Run("wait " + (freeze.time + 1f).ToString(CultureInfo.InvariantCulture));
        Assert.Equal(1f, Time.timeScale);
        Assert.InRange(Fill("PowerUp1/Cooldown"), 0.01f, 0.9f);
        cast += s.Run("wait " + freeze.cooldown.ToString(CultureInfo.InvariantCulture));
        Assert.Equal("PUP_Freeze_On", SpriteName("PowerUp1"));
        Assert.Contains("NGUI Sound plays PowerUp_Ready", cast);

        // Homing: a missile for each bird on the screen, up to the power-up's number.
        DatabaseInformation.PowerUps homing = stats.Find(p => p.name == "Homing");
        play += s.Run("wait 3");
        int birds = 0;
        foreach (GameObject bird in GameObject.FindGameObjectsWithTag("Birds")) if (bird.renderer.isVisible) birds++;
        Assert.True(birds > 0);
        int kills = GameEngine.gameEngineInst.frenzyBirds;
        cast += s.Run("click PowerUp2", "wait 0.05");
        Assert.Equal("PUP_Homing_Off", SpriteName("PowerUp2"));
        cast += s.Run("wait 2");
        Assert.Equal(Math.Min(birds, homing.elements), GameEngine.gameEngineInst.frenzyBirds - kills);
        cast += s.Run("send PowerUps ResetPowerUps");
        Assert.Equal(1f, Fill("PowerUp2/Cooldown"));
        cast += s.Run("click PowerUp2", "wait 0.05");
        Assert.Equal("PUP_Homing_Off", SpriteName("PowerUp2"));

        // Replayed with Shield and the A-bomb instead.
        string second = s.Run("click Pause", "click PauseHolder/Replay", "wait 0.1", "click SPowerUp1", "click SPowerUp2");
        Assert.False(Active("SPowerUp1/Icon"));
        second += s.Run("click PowerUpScroller/Shield", "click PowerUpScroller/ABomb", "click W_HandGun");
        second += s.Run(start);
        Assert.Equal("PUP_Shield_On", SpriteName("PowerUp1"));
        second += s.Run("wait 3", "click PowerUp1", "wait 0.5");
        Assert.Contains("NGUI Sound plays Shield", second);
        Assert.True(Active("Main Camera/Shield"));
        Assert.False(PlayerInfomration.playerInformationInst.TakeDamage);
        PlayerInfomration.playerInformationInst.DecreaseHealth(3);
        Assert.Equal(PlayerInfomration.playerInformationInst.maxHealth, Health());
        kills = GameEngine.gameEngineInst.frenzyBirds;
        string bomb = s.Run("click PowerUp2", "wait 1");
        Assert.Contains("NGUI Sound plays ABomb_Activate", bomb);
        Assert.Contains("Particle_Rain particles play", bomb);
        bomb += s.Run("wait 5");
        Assert.Contains("NGUI Sound plays ABomb_Thunder", bomb);
        Assert.True(GameEngine.gameEngineInst.frenzyBirds > kills);
        Assert.True(PlayerInfomration.playerInformationInst.TakeDamage);
        Assert.False(Active("Main Camera/Shield"));

        // Its effects stopped while the bolts still fall, the bomb storms again on the next cast.
        s.Run("send PowerUps ResetPowerUps", "click PowerUp2", "wait 1", "send ABomb StopEffects", "send PowerUps ResetPowerUps");
        Assert.Contains("NGUI Sound plays ABomb_Activate", s.Run("click PowerUp2", "wait 1"));
    }

    // Shoots the waves, then the boss's eggs, the birds' eggs and the boss until it leaves and the
    // level is won; returns the killing shot's coins over the combo multiplier it was paid at.
    // A later level with the weapons and slots that the levels before it unlock.
    static string Armed(Session s, int level) {
        DatabaseGetter.UnlockWeapon("ShotGun");
        DatabaseGetter.UnlockWeapon("Rifle");
        DatabaseGetter.UnlockWeaponSlot(2);
        DatabaseGetter.UnlockWeaponSlot(3);
        return Load(s, 1, level) + s.Run("click W_HandGun", "click W_ShotGun", "click W_Rifle");
    }

    static int BossLevel(Session s, int level, out string printed) {
        printed = Armed(s, level) + s.Run(start);
        printed += Shoot(s, () => GameObject.FindGameObjectWithTag("Boss") != null, 200f, "Egg", "Birds");
        Assert.True(Active("BossHealth/BossBar_Bar"));
        Assert.True(Active("CinematicUp"));
        int paid = -1;
        for (float t = 0; t < 300 && paid < 0; ) {
            // The boss is shot once it has fired a volley.
            Vector3? aim = printed.Contains("Boss_Eggs") ? Aim("BossEggs", "Egg", "Boss") : Aim("BossEggs", "Egg");
            if (!aim.HasValue) {
                printed += s.Run("wait 0.2");
                t += 0.2f;
                continue;
            }
            printed += Ready(s);
            int coins = PlayerInfomration.playerInformationInst.coinsLevel;
            string shot = s.Run(Tap(aim.Value));
            printed += shot;
            t += 0.04f;
            if (shot.Contains("Animator trigger Leave")) {
                string x = Text("MultiplierLabel");
                int multiplier = x == "" ? 1 : int.Parse(x.Substring(1));
                Assert.Equal(0, (PlayerInfomration.playerInformationInst.coinsLevel - coins) % multiplier);
                paid = (PlayerInfomration.playerInformationInst.coinsLevel - coins) / multiplier;
            }
        }
        printed += Shoot(s, Won, 30f);
        printed += s.Run("wait 4");
        return paid;
    }

    // W1 L8's mini boss: its first kill pays 5000, the Eiffel tower is saved and shown
    // with its anthem; played again, the repeat reward.
    [Fact]
    public void MiniBossWonThenRepeated() {
        Session s = new Session();
        string printed;
        Assert.Equal(5000, BossLevel(s, 8, out printed));
        Assert.Contains("MiniBoss Animator trigger Prepare", printed);
        Assert.Contains("NGUI Sound plays Boss_Eggs", printed);
        Assert.Contains("Vortex particles play", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("World1MiniBoss"));
        Assert.True(DatabaseGetter.GetWorldAndLevelLockInformation()[0].first_monument_active);
        Assert.False(DatabaseGetter.GetWorldAndLevelLockInformation()[0].second_monument_active);
        Assert.Contains("NGUI Sound plays Anthem_France", printed);
        Assert.Contains("P1W_Monument Animation plays P1W_France", printed);
        Assert.Equal("EIFFEL TOWER", SpriteName("MonumentHolder/Monument"));
        Assert.True(Active("Fireworks1"));
        Assert.Equal("8", Text("LevelDetail/Level"));

        Assert.Equal(1000, BossLevel(s, 8, out printed));
    }

    // W1 L16's boss: shields every 15 damage, its first kill pays 10000 and saves the
    // Statue of Liberty; played again, the repeat reward.
    [Fact]
    public void BossWonThenRepeated() {
        Session s = new Session();
        string printed;
        Assert.Equal(10000, BossLevel(s, 16, out printed));
        Assert.Contains("NGUI Sound plays Boss_Shield", printed);
        Assert.Contains("NGUI Sound plays Boss_Command", printed);
        Assert.Equal(1, PlayerPrefs.GetInt("World1Boss"));
        Assert.True(DatabaseGetter.GetWorldAndLevelLockInformation()[0].second_monument_active);
        Assert.Equal("STATUE OF LIBERTY", SpriteName("MonumentHolder/Monument"));
        Assert.Contains("P1W_Monument Animation plays P1W_USA", printed);

        Assert.Equal(2000, BossLevel(s, 16, out printed));
    }

    // W1 L3 brings Harley in: its tutorial holds the waves until closed. The pause
    // screen's menu buttons give way to the armory help, whose OK opens the armory tutorial.
    [Fact]
    public void HarleyTutorialThenArmoryHelp() {
        Session s = new Session();
        string play = Load(s, 1, 3) + s.Run("click W_HandGun") + s.Run(start);
        Assert.True(Active("BirdsTutorial/Pictures/Harley"));
        Assert.True(Active("BirdsTutorial/Texts/Harley"));
        Assert.False(Active("BirdsTutorial/Pictures/Bird_Ground"));
        Assert.Contains("NGUI Sound plays Tutorial_Harley", play);
        Assert.Equal(0.05f, Game.Resolve("Main Camera").GetComponent<AudioSource>().volume);
        play += s.Run("wait 5");
        Assert.Equal(0, GameEngine.gameEngineInst.wave_index);
        play += s.Run("click BirdsTutorial/Close", "wait 3");
        Assert.False(Active("BirdsTutorial"));
        Assert.Equal(0.25f, Game.Resolve("Main Camera").GetComponent<AudioSource>().volume);
        Assert.Equal(1, GameEngine.gameEngineInst.wave_index);
        Assert.Equal(1, PlayerPrefs.GetInt("Harley"));

        string help = s.Run("click Pause");
        Assert.True(Active("PauseHolder/Armory"));
        Assert.False(Active("PauseHolder/Menu"));
        Assert.False(Active("PauseHolder/Replay"));
        help += s.Run("click PauseHolder/Armory");
        Assert.True(Active("InGameArmory"));
        help += s.Run("click InGameArmory/OK", "wait 0.1");
        Assert.Contains("Application.LoadLevel(MainMenu)", help);
        Assert.True(Active("ShotgunTutorial"));
        Assert.False(Active("MainMenuUI"));
    }

    // The pause screen's buy-coins screen hides it: a transfer refused for too few coins, one
    // confirmed and saved, a gem bundle; closing it brings the pause screen back.
    [Fact]
    public void InGameTransferAndOneRefused() {
        Session s = new Session();
        DatabaseGetter.AddCoinsGems(100000, 0);
        DatabaseGetter.UnlockPowerUpSlot(2);
        string play = Load(s, 1, 1);
        // A slot with no power-up bought to fill it shows locked.
        Assert.True(Game.Resolve("SPowerUp2").GetComponent<PowerUpHolderStatus>().unlocked);
        Assert.Equal("Holder_PowerUp_Off", SpriteName("SPowerUp2"));
        play += s.Run("click W_HandGun") + s.Run(start) + s.Run("click Pause", "click PauseHolder/BuyCoins");
        Assert.True(Active("BuyCoinsRoot"));
        Assert.False(Active("PauseRoot"));
        Assert.Equal("125000", Text("BuyHolder/Coins"));
        Assert.Equal("20", Text("BuyHolder/Gems"));
        string refused = s.Run("click BuyHolder/Transfer300");
        Assert.True(Active("BuyHolder/NoTransfer"));
        Assert.False(Active("BuyHolder/TransferOK"));
        refused += s.Run("click NoTransfer/OK");
        Assert.False(Active("BuyHolder/NoTransfer"));

        string transfer = s.Run("click BuyHolder/Transfer100");
        Assert.True(Active("BuyHolder/TransferOK"));
        Assert.Equal("100.000", Text("TransferOK/Coins"));
        Assert.Equal("50", Text("TransferOK/Gems"));
        transfer += s.Run("click TransferOK/Yes");
        Assert.False(Active("BuyHolder/TransferOK"));
        Assert.Equal("25000", Text("BuyHolder/Coins"));
        Assert.Equal("70", Text("BuyHolder/Gems"));
        Assert.Equal(25000, DatabaseGetter.GetPlayerInformation().coins);
        Assert.Equal(70, DatabaseGetter.GetPlayerInformation().gems);

        string bundle = s.Run("click BuyHolder/Buy100");
        Assert.Equal("0.99", Text("TransferGemsOK/Money"));
        bundle += s.Run("click TransferGemsOK/Yes");
        Assert.False(Active("BuyHolder/TransferGemsOK"));
        Assert.Equal(170, DatabaseGetter.GetPlayerInformation().gems);

        string back = s.Run("click BuyHolder/Close");
        Assert.False(Active("BuyCoinsRoot"));
        Assert.True(Active("PauseRoot"));
    }

    // W1 L9 first won: the Shield's card shows its price; a tap on it buys it.
    [Fact]
    public void NewItemCardBought() {
        Session s = new Session();
        string play = Armed(s, 9) + s.Run(start);
        play += s.Run("click BirdsTutorial/Close");
        play += Shoot(s, Won, 300f, "Egg", "Birds");
        play += s.Run("wait 12");
        Assert.True(Active("NewItem"));
        DatabaseInformation.PowerUps shield = DatabaseGetter.GetPowerupsInformation().Find(p => p.name == "Shield");
        Assert.True(shield.unlocked);
        Assert.Equal("GetIt", SpriteName("NewItem/Item"));
        Assert.Equal("Shield", SpriteName("NewItem/Item/Icon"));
        Assert.Equal(shield.coins.ToString(), Text("NewItem/Item/Coins"));
        Assert.Equal(shield.time + "SEC", Text("NewItem/Damage/Label"));
        DatabaseInformation.PlayerInfo before = DatabaseGetter.GetPlayerInformation();
        string buy = s.Run("click NewItem");
        Assert.False(Active("NewItem"));
        Assert.Contains("YOU GOT A NEW POWER-UP", Text("WinHolder/Done"));
        Assert.True(DatabaseGetter.GetPowerupsInformation().Find(p => p.name == "Shield").purchased);
        DatabaseInformation.PlayerInfo saved = DatabaseGetter.GetPlayerInformation();
        Assert.Equal(before.coins - shield.coins, saved.coins);
        Assert.Equal(before.gems - shield.gems, saved.gems);
        Assert.Equal(saved.coins.ToString(), Text("WinHolder/TotalCoins"));
        Assert.Equal(saved.gems.ToString(), Text("WinHolder/TotalGems"));
        Assert.True(Active("WinHolder/TotalCoins"));
    }

    // In GamePlay, ScreenSizeSupportGame fits the roots to a 4:3 and a 16:10 screen.
    [Theory]
    [InlineData(1024, 768, 1278, -0.14f)]
    [InlineData(1280, 800, 1136, -0.10f)]
    public void RootsFitTheScreen(int width, int height, int rootHeight, float offset) {
        Session s = new Session();
        try {
            Screen.width = width;
            Screen.height = height;
            Load(s, 1, 1);
            Assert.Equal(rootHeight, Game.Resolve("SelectWeaponsRoot").GetComponent<UIRoot>().maximumHeight);
            Assert.Equal(rootHeight, Game.Resolve("HUD").GetComponent<UIRoot>().minimumHeight);
            Assert.Equal(offset, Game.Resolve("SelectWeapons").GetComponent<UIAnchor>().relativeOffset.y);
            Assert.Equal(offset, Game.Resolve("WinHolder").GetComponent<UIAnchor>().relativeOffset.y);
        } finally {
            Screen.width = 1280;
            Screen.height = 720;
        }
    }
}
