/*
 * Exercises the game's database layer against real SQLite files. Each test starts a Session, whose
 * folder holds the working copy (Saved) beside the shipped seed under StreamingAssets (Seed). The
 * test calls DatabaseGetter for reads and writes, then checks each effect twice: through the
 * getters, and through separate read-only queries on the files. Rows is the one query path, and
 * Number, Tables and Dump build on it to fetch one value, the sorted table list, or a whole table
 * as comparable text. Most tests expect a new Session to start from the seeded values; one test
 * shares a folder between two sessions to show the saved file is kept.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Microsoft.Data.Sqlite;
using UnityEngine;
using Xunit;

// The database: copied once and kept, and every DatabaseGetter call against the shipped
// schema, checked against the rows of the files themselves.
public class DatabaseTests {

    /// <summary>
    /// The working database the game writes to, directly in the session folder.
    /// </summary>
    static string Saved(Session s) {
        return Path.Combine(s.folder, "PNamNam.db");
    }

    /// <summary>
    /// The shipped copy under StreamingAssets; tests compare against it and expect it never to
    /// change.
    /// </summary>
    static string Seed(Session s) {
        return Path.Combine(s.folder, "StreamingAssets", "PNamNam.db");
    }

    /// <summary>
    /// Reads every row of a query as raw values. Later casts depend on SQLite's storage types as
    /// the provider returns them: INTEGER as long, REAL as double, TEXT as string.
    /// </summary>
    static List<object[]> Rows(string file, string sql) {
        List<object[]> rows = new List<object[]>();
        // ReadOnly keeps these checks from ever altering the file under test. Pooling=False makes
        // disposing the connection actually close it, so no handle stays open on a file the game
        // is also using.
        using (SqliteConnection c = new SqliteConnection("Data Source=" + file + ";Mode=ReadOnly;Pooling=False")) {
            c.Open();
            SqliteCommand cmd = c.CreateCommand();
            cmd.CommandText = sql;
            using (SqliteDataReader r = cmd.ExecuteReader()) {
                while (r.Read()) {
                    object[] row = new object[r.FieldCount];
                    // GetValues fills the whole array because it was sized to FieldCount, so each
                    // row keeps every selected column in select order.
                    r.GetValues(row);
                    rows.Add(row);
                }
            }
        }
        return rows;
    }

    static long Number(string file, string sql) {
        // First column of the first row. A query that returns no rows throws here instead of
        // yielding a default, so a missing row fails the test loudly.
        return Convert.ToInt64(Rows(file, sql)[0][0], CultureInfo.InvariantCulture);
    }

    static List<string> Tables(string file) {
        // Sorted by name, so two files with the same tables give equal lists whatever order the
        // tables were created in.
        return Rows(file, "SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name").Select(r => (string)r[0]).ToList();
    }

    // A whole table as text, row by row in storage order.
    static string Dump(string file, string table) {
        // The table name is pasted into the SQL as given, so callers pass only names from Tables
        // or fixed literals. Ordering by rowid lets two dumps of the same data compare equal line
        // for line, with cells joined by "|".
        return table + ":\n" + string.Join("\n", Rows(file, "SELECT * FROM " + table + " ORDER BY rowid")
            .Select(r => string.Join("|", r.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture)))));
    }

    static GameObject CopyDB() {
        // Looked up by object name each time, so after a scene load this finds whichever CopyDB
        // object exists then.
        return GameObject.Find("CopyDB");
    }

    // The first start copies the seed to the data folder; a second start on that folder keeps
    // the saved file, so the progress made through the game's calls survives.
    [Fact]
    public void ASecondStartKeepsTheProgressOfTheFirst() {
        // A fresh folder per run, named with a GUID as 32 hex digits, so no file left over from an
        // earlier run can satisfy the copy check.
        string folder = Path.Combine(Path.GetTempPath(), "pnamnam-" + Guid.NewGuid().ToString("N"));
        string saved = Path.Combine(folder, "PNamNam.db");
        // Proves that the file found after the first Session was created by that Session.
        Assert.False(File.Exists(saved));

        Session first = new Session(folder);
        Assert.True(File.Exists(saved));
        // The copy must match the seed table for table and row for row before anything is written.
        Assert.Equal(Tables(Seed(first)), Tables(saved));
        foreach (string t in Tables(saved)) Assert.Equal(Dump(Seed(first), t), Dump(saved, t));

        // Writes to two tables: T_PLAYER through coins, and T_LEVELS through the unlock and the
        // stars.
        Assert.True(DatabaseGetter.AddCoinsGems(1000, 5));
        Assert.True(DatabaseGetter.UnlockLevel(2, 1));
        Assert.True(DatabaseGetter.SetLevelStars(3, 1, 1));
        // The seed's 25000 coins plus the 1000 just added; read straight from the file to show the
        // write reached disk.
        Assert.Equal(26000, Number(saved, "SELECT COINS FROM T_PLAYER"));

        // Same folder again: the existing saved file must be used, not overwritten by the seed.
        Session second = new Session(folder);
        Assert.Equal(saved, Saved(second));
        DatabaseInformation.PlayerInfo player = DatabaseGetter.GetPlayerInformation();
        // 26000 coins and 25 gems (the seeded 20 plus 5) come back only if the first run's file
        // was kept.
        Assert.Equal(26000, player.coins);
        Assert.Equal(25, player.gems);
        // levels_lock is indexed from 0, so [1] is level 2 of world 1, the level UnlockLevel(2, 1)
        // opened.
        Assert.True(DatabaseGetter.GetWorldAndLevelLockInformation()[0].levels_lock[1].is_active);
        // SetLevelStars(3, 1, 1) stored 3 stars on level 1 of world 1, read back with
        // GetLevelStars(level, world).
        Assert.Equal(3, DatabaseGetter.GetLevelStars(1, 1));
        Assert.Equal(1, Number(saved, "SELECT IS_ACTIVE FROM T_LEVELS WHERE WORLD_ID = 1 AND ID = 2"));
        // The seed itself is untouched: progress lives only in the saved copy.
        Assert.Equal(25000, Number(Seed(second), "SELECT COINS FROM T_PLAYER"));
    }

    // SQLiteManager.Instance is one manager, kept with CopyDB and its open database across a
    // scene load.
    [Fact]
    public void TheManagerAndTheDatabaseSurviveASceneLoad() {
        Session s = new Session();
        SQLiteManager manager = SQLiteManager.Instance;
        // Two reads of Instance give the same object, so the manager is not rebuilt on each
        // access.
        Assert.Same(manager, SQLiteManager.Instance);
        SQLiteDB db = CopyDB().GetComponent<CopyDBFile>().db;

        // Loading MainMenu twice also covers the case where the scene being loaded creates its own
        // SQLiteManager and CopyDB again.
        s.Run("load MainMenu", "wait 0.1", "load MainMenu", "wait 0.1");
        // Unity overloads == for destroyed objects, so this fails if the scene load destroyed the
        // manager, even though the reference is still held.
        Assert.True(manager != null, "the manager was destroyed by the scene load");
        Assert.Same(manager, SQLiteManager.Instance);
        // Exactly one of each after the loads: duplicates brought in by the scene must not stay
        // alongside the kept originals.
        Assert.Single(Engine.Objects(), g => g.name == "SQLiteManager");
        Assert.Single(Engine.Objects(), g => g.name == "CopyDB");
        // The same SQLiteDB instance, so the open database was carried across rather than
        // reopened.
        Assert.Same(db, CopyDB().GetComponent<CopyDBFile>().db);
        Assert.Equal(25000, DatabaseGetter.GetPlayerInformation().coins);
    }

    // Every read returns the seeded new game, as the rows of the file hold it.
    [Fact]
    public void ReadsReturnTheSeededRows() {
        Session s = new Session();
        string db = Saved(s);

        DatabaseInformation.PlayerInfo p = DatabaseGetter.GetPlayerInformation();
        // Order of the values: coins, gems, health, rank, xp, nextxp, then the three percentages.
        Assert.Equal(new[] { 25000, 20, 10, 0, 0, 5000, 100, 100, 100 },
            new[] { p.coins, p.gems, p.health, p.rank, p.xp, p.nextxp, p.coins_perc, p.reload_perc, p.cooldown_perc });

        // Armory catalogue: items in order, four upgrade levels each, values from the upgrade rows.
        List<DatabaseInformation.ArmoryWeapons> weapons = DatabaseGetter.GetArmoryWeaponsInformation();
        Assert.Equal(new[] { "HandGun", "ShotGun", "Rifle", "Bazooka", "DualGun", "GrenadeLauncher", "ShotGunRifle", "MiniGun" },
            weapons.Select(w => w.name));
        Assert.Equal(Enumerable.Range(1, 8), weapons.Select(w => w.id));
        // Sorted first, so the getter may return upgrade levels in any order.
        foreach (DatabaseInformation.ArmoryWeapons w in weapons) Assert.Equal(new[] { 1, 2, 3, 4 }, w.upgrades.Select(u => u.level).OrderBy(l => l));
        // Of the first three weapons only HandGun starts unlocked, while HandGun, ShotGun and
        // Rifle all start purchased and Bazooka does not.
        Assert.Equal(new[] { true, false, false }, weapons.Take(3).Select(w => w.unlocked));
        Assert.Equal(new[] { true, true, true, false }, weapons.Take(4).Select(w => w.purchased));
        DatabaseInformation.ArmoryWeaponsUpgrades bazooka3 = weapons[3].upgrades.Single(u => u.level == 3);
        // Index 3 is Bazooka, whose id is 4, as the id check above guarantees.
        object[] row = Rows(db, "SELECT AMMO, CLIP, DAMAGE, COINS, GEMS FROM T_WEAPONS_UPGRADE WHERE ID = 4 AND LEVEL = 3")[0];
        // The integer columns come back as long, so the getter's ints are compared as longs.
        Assert.Equal(new[] { (long)row[0], (long)row[1], (long)row[3], (long)row[4] }, new long[] { bazooka3.ammo, bazooka3.clip, bazooka3.Coins, bazooka3.Gems });
        // DAMAGE is REAL, so it is compared as a double to 4 decimal places rather than exactly.
        Assert.Equal((double)row[2], bazooka3.damage, 4);
        List<DatabaseInformation.Weapons> current = DatabaseGetter.GetWeaponsInformation();
        Assert.Equal(weapons.Select(w => w.name), current.OrderBy(w => w.id).Select(w => w.name));
        // weapons[w.id - 1] is valid only because ids were shown to run 1 to 8 in list order. Each
        // weapon's current ammo is its level-1 value on a new game.
        Assert.All(current, w => Assert.Equal(weapons[w.id - 1].upgrades.Single(u => u.level == 1).ammo, w.ammo));

        List<DatabaseInformation.ArmoryPowerUps> powerUps = DatabaseGetter.GetArmoryPowerUpsInformation();
        Assert.Equal(new[] { "Freeze", "Homing", "Shield", "ABomb" }, powerUps.Select(x => x.name));
        Assert.All(powerUps, x => Assert.Equal(4, x.upgrades.Count));
        Assert.Equal(new[] { true, true, false, false }, powerUps.Select(x => x.purchased));
        Assert.Equal(4, DatabaseGetter.GetPowerupsInformation().Count);
        // Cooldown is compared after a cast to long, so a fractional value in the file would make
        // this fail.
        Assert.Equal(Number(db, "SELECT COOLDOWN FROM T_POWERUPS_UPGRADE WHERE ID = 4 AND LEVEL = 2"),
            (long)powerUps[3].upgrades.Single(u => u.level == 2).cooldown);

        List<DatabaseInformation.ArmoryEquipments> equipments = DatabaseGetter.GetArmoryEquipmentsInformation();
        Assert.Contains("Mask", equipments.Select(e => e.name));
        Assert.True(equipments.Count >= 2);
        // Counted against the table rather than against a fixed number, so adding equipment rows
        // keeps this test valid.
        Assert.Equal(Number(db, "SELECT COUNT(*) FROM T_EQUIPMENTS"), equipments.Count);
        Assert.All(equipments, e => Assert.Equal(4, e.upgrades.Count));
        Assert.All(equipments, e => Assert.False(e.purchased));

        // Worlds and levels: 17/22/22 levels, frenzy last, only each world's Level 1 active.
        List<DatabaseInformation.WorldsLockInfo> worlds = DatabaseGetter.GetWorldAndLevelLockInformation();
        Assert.Equal(new[] { true, false, false }, worlds.Select(w => w.is_active));
        // World sizes 17, 22 and 22; the frenzy level is each world's last id, which equals its
        // count.
        Assert.Equal(new[] { 17, 22, 22 }, worlds.Select(w => w.levels_lock.Count));
        Assert.All(worlds, w => Assert.Equal(new[] { w.levels_lock.Count }, w.levels_lock.Where(l => l.is_frenzy).Select(l => l.id)));
        // Exactly one active level per world, and it is id 1, even in worlds that are themselves
        // locked.
        Assert.All(worlds, w => Assert.Equal(new[] { 1 }, w.levels_lock.Where(l => l.is_active).Select(l => l.id)));
        Assert.Equal(Rows(db, "SELECT FIRST_MON_NAME, SECOND_MON_NAME FROM T_WORLDS ORDER BY ID").Select(r => r[0] + "/" + r[1]),
            worlds.Select(w => w.first_monument_name + "/" + w.second_monument_name));
        // Per world, the ids of the mini-boss level and of the boss level; for example world 1 has
        // the mini boss at 8 and the boss at 16.
        int[][] bosses = { new[] { 8, 16 }, new[] { 10, 21 }, new[] { 10, 21 } };
        for (int world = 1; world <= 3; world++) {
            List<DatabaseInformation.LevelInfo> levels = DatabaseGetter.GetLevelsInformation(world);
            Assert.Equal(worlds[world - 1].levels_lock.Count, levels.Count);
            Assert.Equal(new[] { bosses[world - 1][0] }, levels.Where(l => l.mini_boss_level).Select(l => l.id));
            Assert.Equal(new[] { bosses[world - 1][1] }, levels.Where(l => l.boss_level).Select(l => l.id));
            Assert.Equal(new[] { levels.Count }, levels.Where(l => l.frenzy_level).Select(l => l.id));
            // Each level needs at least one wave and a range of two positive bounds with the upper
            // bound not below the lower.
            Assert.All(levels, l => Assert.True(l.wave_number > 0 && l.range[0] > 0 && l.range[1] >= l.range[0]));
        }

        // A level's waves, their order, planes, birds and explosives.
        DatabaseInformation.LevelInfo w1l3 = DatabaseGetter.GetLevelsInformation(1).Single(l => l.id == 3);
        // Level comes first and world second here, both as strings.
        List<DatabaseInformation.WavesInfo> waves = DatabaseGetter.GetWavesByLevel("3", "1");
        Assert.Equal(w1l3.wave_number, waves.Count);
        Assert.Equal(Number(db, "SELECT COUNT(DISTINCT ID) FROM T_WAVES WHERE WORLD_ID = 1 AND LEVEL_ID = 3"), waves.Count);
        // T_WAVES holds a row per bird entry of a wave, so distinct IDs count the waves, and all
        // rows together count the birds in every wave's pool.
        Assert.Equal(Number(db, "SELECT COUNT(*) FROM T_WAVES WHERE WORLD_ID = 1 AND LEVEL_ID = 3"), waves.Sum(w => w.birds_pool.Count));
        Assert.Equal("Harley", waves[0].birds_pool.Single().name);
        Assert.All(waves, w => Assert.All(w.birds_pool, b => Assert.True(b.number > 0 && b.speed > 0)));
        // The order strings are sorted numerically with int.Parse, since text order would put "10"
        // before "2".
        Assert.Equal(waves.Select(w => w.id.ToString()), DatabaseGetter.GetWavesOrderByLevel("3", "1").OrderBy(o => int.Parse(o)));
        // Planes are looked up by level id alone, without a world.
        List<DatabaseInformation.PlaneInfo> planes = DatabaseGetter.GetPlanesByLevel("3");
        Assert.NotEmpty(planes);
        Assert.Equal(Number(db, "SELECT COUNT(*) FROM T_PLANES WHERE LEVEL_ID = 3"), planes.Count);
        // Unlike the waves call, the explosives call takes world first, then level, as the
        // WORLD_ID = 1 and LEVEL_ID = 2 query shows.
        Assert.Equal(Number(db, "SELECT COUNT(*) FROM T_EXPLOSIVES WHERE WORLD_ID = 1 AND LEVEL_ID = 2"), DatabaseGetter.GetExplosiveElements("1", "2").Count);
        Assert.NotEmpty(DatabaseGetter.GetExplosiveElements("3", "22"));
        DatabaseInformation.BirdsInfo boss = DatabaseGetter.GetBirdInformation("Boss");
        // Health is compared as a long, matching the INTEGER column.
        Assert.Equal(Number(db, "SELECT HEALTH FROM T_BIRDS WHERE NAME = 'Boss'"), (long)boss.health);
        Assert.Equal("MiniBoss", DatabaseGetter.GetBirdInformation("MiniBoss").name);

        // Ranks, hints, holders, frenzy and stars.
        List<DatabaseInformation.RankInfo> ranks = DatabaseGetter.GetRankGifts();
        Assert.True(ranks.Count >= 40);
        // Rank gifts follow storage order: the first row is the gift for rank 1.
        Assert.Equal(Rows(db, "SELECT COINS, GEMS FROM T_RANK ORDER BY rowid").Select(r => r[0] + "/" + r[1]), ranks.Select(r => r.coins + "/" + r.gems));
        // No ORDER BY on either side, so hints are expected in the order the table stores them.
        Assert.Equal(Rows(db, "SELECT HINT FROM T_HINTS").Select(r => (string)r[0]), DatabaseGetter.GetHints());
        Assert.NotEmpty(DatabaseGetter.GetHints());
        List<DatabaseInformation.Holders> slots = DatabaseGetter.GetWeaponsHolders();
        Assert.Equal(new[] { "SWeapon1", "SWeapon2", "SWeapon3", "SWeapon4" }, slots.Select(h => h.name));
        Assert.Equal(new[] { true, false, false, false }, slots.Select(h => h.unlocked));
        List<DatabaseInformation.Holders> pupSlots = DatabaseGetter.GetPowerUpsHolders();
        Assert.Equal(new[] { "SPowerUp1", "SPowerUp2" }, pupSlots.Select(h => h.name));
        Assert.All(pupSlots, h => Assert.False(h.unlocked));
        DatabaseInformation.FrenzyBirds frenzy = DatabaseGetter.GetFrenzyBirds(1);
        // No frenzy run has been saved yet, while the world's maximum comes from its row.
        Assert.Equal(0, frenzy.frenzyBirds);
        Assert.Equal(Number(db, "SELECT FRENZY_MAX_BIRDS FROM T_WORLDS WHERE ID = 1"), frenzy.frenzyMaxBirds);
        Assert.Equal(0, DatabaseGetter.GetTotalStars());
    }

    // Every write changes what it says, as the getters and the rows of the saved file show.
    [Fact]
    public void WritesAreReadBack() {
        Session s = new Session();
        string db = Saved(s);

        // Lists from GetArmoryWeaponsInformation are in id order, so [3] below is Bazooka and [4]
        // is DualGun.
        Assert.True(DatabaseGetter.PurchaseWeapon("Bazooka"));
        Assert.True(DatabaseGetter.UpgradeWeapon("Bazooka", 3));
        Assert.True(DatabaseGetter.UnlockWeapon("DualGun"));
        DatabaseInformation.ArmoryWeapons bazooka = DatabaseGetter.GetArmoryWeaponsInformation()[3];
        Assert.True(bazooka.purchased && bazooka.unlocked);
        Assert.Equal(3, bazooka.currentlevel);
        Assert.Equal(bazooka.upgrades.Single(u => u.level == 3).damage, DatabaseGetter.GetWeaponsInformation().Single(w => w.name == "Bazooka").damage);
        DatabaseInformation.ArmoryWeapons dualGun = DatabaseGetter.GetArmoryWeaponsInformation()[4];
        Assert.True(dualGun.unlocked && !dualGun.purchased);

        Assert.True(DatabaseGetter.PurchasePowerUp("Shield"));
        Assert.True(DatabaseGetter.UpgradePowerUP("Shield", 2));
        Assert.True(DatabaseGetter.UnlockPowerUp("Freeze"));
        List<DatabaseInformation.ArmoryPowerUps> powerUps = DatabaseGetter.GetArmoryPowerUpsInformation();
        // Freeze is unlocked by the call and Shield by being purchased; Homing and ABomb stay
        // locked.
        Assert.Equal(new[] { true, false, true, false }, powerUps.Select(x => x.unlocked));
        Assert.True(powerUps[2].purchased);
        Assert.Equal(2, powerUps[2].currentlevel);
        Assert.Equal(2, DatabaseGetter.GetPowerupsInformation().Single(x => x.name == "Shield").level);

        // Equipments: Mask adds health and coins %, the others take from cooldown and reload %.
        Assert.True(DatabaseGetter.PurchaseEquipment("Mask", 1, 2, 5));
        Assert.True(DatabaseGetter.UpgradeEquipment("Mask", 2, 2, 5));
        string other = DatabaseGetter.GetArmoryEquipmentsInformation().First(e => e.name != "Mask").name;
        Assert.True(DatabaseGetter.PurchaseEquipment(other, 1, 5, 10));
        DatabaseInformation.ArmoryEquipments mask = DatabaseGetter.GetArmoryEquipmentsInformation().Single(e => e.name == "Mask");
        Assert.True(mask.purchased);
        Assert.Equal(2, mask.currentlevel);
        DatabaseInformation.PlayerInfo p = DatabaseGetter.GetPlayerInformation();
        // Mask purchase and upgrade add 2 and 2 to health (10 to 14) and 5 and 5 to coins_perc
        // (100 to 110). The other item takes 5 from cooldown_perc (100 to 95) and 10 from
        // reload_perc (100 to 90).
        Assert.Equal(new[] { 14, 110, 95, 90 }, new[] { p.health, p.coins_perc, p.cooldown_perc, p.reload_perc });

        // Slots and holders.
        Assert.True(DatabaseGetter.UnlockWeaponSlot(2));
        Assert.True(DatabaseGetter.UnlockPowerUpSlot(1));
        // One weapon id per weapon slot in slot order; 0 leaves a slot empty.
        Assert.True(DatabaseGetter.SetWeaponsHolders(new List<int> { 4, 1, 0, 0 }));
        Assert.True(DatabaseGetter.SetPowerUpsHolders(new List<int> { 3, 0 }));
        List<DatabaseInformation.Holders> slots = DatabaseGetter.GetWeaponsHolders();
        Assert.Equal(new[] { true, true, false, false }, slots.Select(h => h.unlocked));
        Assert.Equal(new[] { 4, 1, 0, 0 }, slots.Select(h => h.weaponid));
        List<DatabaseInformation.Holders> pupSlots = DatabaseGetter.GetPowerUpsHolders();
        Assert.Equal(new[] { true, false }, pupSlots.Select(h => h.unlocked));
        Assert.Equal(new[] { 3, 0 }, pupSlots.Select(h => h.weaponid));
        // Slot ID 1 in the table is the first holder, the one set to weapon 4.
        Assert.Equal(4, Number(db, "SELECT WEAPON_ID FROM T_WEAPON_SLOTS WHERE ID = 1"));

        // Levels, monuments, stars and frenzy: a level is named by its ID and world together.
        Assert.True(DatabaseGetter.UnlockLevel(2, 1));
        Assert.True(DatabaseGetter.UnlockMonument(1, 1));
        Assert.True(DatabaseGetter.UnlockMonument(2, 2));
        // Arguments are stars, level, world. Level 2 of world 1 gets 3 stars here and is then set
        // to 1 two lines down: the last write wins.
        Assert.True(DatabaseGetter.SetLevelStars(3, 2, 1));
        Assert.True(DatabaseGetter.SetLevelStars(2, 2, 2));
        Assert.True(DatabaseGetter.SetLevelStars(1, 2, 1));
        // 42 frenzy birds recorded for world 2 only; world 1 keeps 0.
        Assert.True(DatabaseGetter.SetFrenzyBirds(42, 2));
        List<DatabaseInformation.WorldsLockInfo> worlds = DatabaseGetter.GetWorldAndLevelLockInformation();
        Assert.True(worlds[0].levels_lock[1].is_active);
        Assert.False(worlds[1].levels_lock[1].is_active);
        Assert.Equal(new[] { true, false, false, true }, new[] { worlds[0].first_monument_active, worlds[0].second_monument_active, worlds[1].first_monument_active, worlds[1].second_monument_active });
        // Read as (level, world): 1 star on world 1 level 2 and 2 stars on world 2 level 2.
        Assert.Equal(1, DatabaseGetter.GetLevelStars(2, 1));
        Assert.Equal(2, DatabaseGetter.GetLevelStars(2, 2));
        // World sums are 1 and 2, giving a total of 3, which matches SUM(STARS) over every level
        // in the file.
        Assert.Equal(1, DatabaseGetter.GetWorldStars(1));
        Assert.Equal(2, DatabaseGetter.GetWorldStars(2));
        Assert.Equal(3, DatabaseGetter.GetTotalStars());
        Assert.Equal(3, Number(db, "SELECT SUM(STARS) FROM T_LEVELS"));
        Assert.Equal(42, DatabaseGetter.GetFrenzyBirds(2).frenzyBirds);
        Assert.Equal(0, DatabaseGetter.GetFrenzyBirds(1).frenzyBirds);

        // Balances, XP and rank.
        Assert.True(DatabaseGetter.SetCoinsGems(1000, 5));
        // Set makes 1000 coins and 5 gems; Add makes 1500 and 3, so negative amounts subtract.
        Assert.True(DatabaseGetter.AddCoinsGems(500, -2));
        Assert.True(DatabaseGetter.TransferGems(7));
        p = DatabaseGetter.GetPlayerInformation();
        // TransferGems(7) takes gems from 3 to 10 and leaves coins at 1500.
        Assert.Equal(new[] { 1500, 10 }, new[] { p.coins, p.gems });
        // Arguments are rank, xp and nextxp; coins are left alone.
        Assert.True(DatabaseGetter.SetXpRank(3, 1200, 9000));
        p = DatabaseGetter.GetPlayerInformation();
        Assert.Equal(new[] { 3, 1200, 9000, 1500 }, new[] { p.rank, p.xp, p.nextxp, p.coins });
        Assert.True(DatabaseGetter.SetCoindGemsXpDefault(700, 8, 50, 6000, 1));
        // Arguments land in the columns COINS, GEMS, XP, NEXT_XP, RANK in that order.
        Assert.Equal("700|8|50|6000|1", string.Join("|", Rows(db, "SELECT COINS, GEMS, XP, NEXT_XP, RANK FROM T_PLAYER")[0]));

        // The worlds pack opens worlds 2 and 3, the last slots, and grants 50000 coins and 50 gems.
        Assert.True(DatabaseGetter.UnlockWorldsPack());
        Assert.Equal(new[] { true, true, true }, DatabaseGetter.GetWorldAndLevelLockInformation().Select(w => w.is_active));
        Assert.True(DatabaseGetter.GetWeaponsHolders()[3].unlocked);
        Assert.True(DatabaseGetter.GetPowerUpsHolders()[1].unlocked);
        p = DatabaseGetter.GetPlayerInformation();
        // 700 + 50000 coins and 8 + 50 gems on top of the defaults just set.
        Assert.Equal(new[] { 50700, 58 }, new[] { p.coins, p.gems });
    }

    // After progress in every table it touches, ResetGameVariable leaves the saved file equal
    // to the seed, table by table.
    [Fact]
    public void ResetGameVariableRestoresTheSeed() {
        Session s = new Session();
        // Every table the writes below reach; the reset must bring each of them back to the seed.
        string[] touched = { "T_EQUIPMENTS", "T_LEVELS", "T_PLAYER", "T_POWERUPS", "T_POWERUPS_SLOTS", "T_WEAPONS", "T_WEAPON_SLOTS", "T_WORLDS" };
        DatabaseGetter.PurchaseEquipment("Mask", 1, 2, 5);
        DatabaseGetter.UpgradeEquipment("Mask", 3, 2, 5);
        DatabaseGetter.UnlockWorldsPack();
        DatabaseGetter.SetXpRank(4, 300, 8000);
        DatabaseGetter.UnlockLevel(5, 1);
        DatabaseGetter.UnlockLevel(1, 3);
        DatabaseGetter.SetLevelStars(3, 1, 1);
        DatabaseGetter.PurchasePowerUp("ABomb");
        DatabaseGetter.UpgradePowerUP("Freeze", 4);
        DatabaseGetter.UnlockPowerUpSlot(1);
        DatabaseGetter.SetPowerUpsHolders(new List<int> { 1, 4 });
        DatabaseGetter.PurchaseWeapon("MiniGun");
        DatabaseGetter.UpgradeWeapon("HandGun", 2);
        DatabaseGetter.UnlockWeapon("Rifle");
        DatabaseGetter.UnlockWeaponSlot(3);
        DatabaseGetter.SetWeaponsHolders(new List<int> { 1, 8, 3, 2 });
        DatabaseGetter.UnlockMonument(1, 1);
        DatabaseGetter.UnlockMonument(1, 2);
        DatabaseGetter.SetFrenzyBirds(12, 1);
        // Each touched table must differ from the seed first, so the equality after the reset
        // proves a change was undone rather than that nothing changed.
        foreach (string t in touched) Assert.NotEqual(Dump(Seed(s), t), Dump(Saved(s), t));

        Assert.True(DatabaseGetter.ResetGameVariable());
        Assert.Equal(Tables(Seed(s)), Tables(Saved(s)));
        // Every table, not only the touched ones, must equal the seed row for row after the reset.
        foreach (string t in Tables(Saved(s))) Assert.Equal(Dump(Seed(s), t), Dump(Saved(s), t));
        Assert.Equal(25000, DatabaseGetter.GetPlayerInformation().coins);
    }
}
