-- PNamNam database: the tables and columns that DatabaseGetter reads or writes, seeded as a new
-- game (the state that DatabaseGetter.ResetGameVariable leaves). Build: sqlite3 PNamNam.db < PNamNam.sql

-- The player: one row.
CREATE TABLE T_PLAYER (HEALTH INTEGER, COINS INTEGER, GEMS INTEGER, XP INTEGER, NEXT_XP INTEGER, RANK INTEGER,
    COINS_PERC INTEGER, RELOAD_PERC INTEGER, COOLDOWN_PERC INTEGER);
INSERT INTO T_PLAYER VALUES (10, 25000, 20, 0, 5000, 0, 100, 100, 100);

-- Rank-up gifts, row N for reaching rank N (the XP thresholds are computed by PlayerInfomration).
CREATE TABLE T_RANK (COINS INTEGER, GEMS INTEGER);
INSERT INTO T_RANK (COINS, GEMS)
WITH RECURSIVE r(N) AS (SELECT 1 UNION ALL SELECT N + 1 FROM r WHERE N < 40)
SELECT 750 + 250 * N, 2 + N / 5 FROM r ORDER BY N;

CREATE TABLE T_HINTS (HINT TEXT);
INSERT INTO T_HINTS VALUES
    ('Tap a bird to shoot it. Wide weapons can hit several birds with one shot.'),
    ('Shoot the eggs before they reach you to keep your health.'),
    ('Hit an explosive to blow up every bird around it.'),
    ('Finish a level with full health to earn three stars.'),
    ('A power-up needs time to charge again after each use.'),
    ('Upgrade your weapons in the armory for more damage and bigger clips.'),
    ('Break the crates for coins, gems, health or extra ammo.');

-- Worlds: world 1 open, worlds 2 and 3 opened by the worlds pack. FRENZY_MAX_BIRDS is the number
-- of birds in the world's frenzy level (its waves below).
CREATE TABLE T_WORLDS (ID INTEGER PRIMARY KEY, NAME TEXT, IS_ACTIVE INTEGER, FIRST_MON_NAME TEXT, FIRST_MONUMENT INTEGER,
    SECOND_MON_NAME TEXT, SECOND_MONUMENT INTEGER, STARS INTEGER, FRENZY_BIRDS INTEGER, FRENZY_MAX_BIRDS INTEGER);
INSERT INTO T_WORLDS VALUES
    (1, 'World 1', 1, 'EIFFEL TOWER', 0, 'STATUE OF LIBERTY', 0, 0, 0, 60),
    (2, 'World 2', 0, 'PYRAMID', 0, 'BURJ AL ARAB', 0, 0, 0, 80),
    (3, 'World 3', 0, 'BAALBEK', 0, 'SAINT BASIL''S CATHEDRAL', 0, 0, 0, 100);

-- Levels, named by ID and WORLD_ID together. World 1 has levels 1-16, worlds 2 and 3 levels 1-21,
-- then one frenzy level each. Mini boss at W1 L8, W2 L10, W3 L10; boss at W1 L16, W2 L21, W3 L21.
-- Every 'Level 1' is active (ResetGameVariable matches it by name). TIME: 1 day, 2 dusk, 3 night.
-- RANGE_MIN/RANGE_MAX: seconds between two birds. WAVE_NUMB: waves in the level.
CREATE TABLE T_LEVELS (ID INTEGER, WORLD_ID INTEGER, NAME TEXT, WAVE_NUMB INTEGER,
    CAM_POS_X REAL, CAM_POS_Y REAL, CAM_POS_Z REAL, CAM_ROT_X REAL, CAM_ROT_Y REAL, CAM_ROT_Z REAL,
    IS_ACTIVE INTEGER, RANGE_MIN REAL, RANGE_MAX REAL, BOSS INTEGER, MINI_BOSS INTEGER, FRENZY INTEGER,
    TIME INTEGER, STARS INTEGER, PRIMARY KEY (WORLD_ID, ID));
INSERT INTO T_LEVELS
WITH RECURSIVE
    w(WORLD_ID, LAST, MINI, BOSS) AS (VALUES (1, 17, 8, 16), (2, 22, 10, 21), (3, 22, 10, 21)),
    l(WORLD_ID, ID, LAST, MINI, BOSS) AS (
        SELECT WORLD_ID, 1, LAST, MINI, BOSS FROM w
        UNION ALL SELECT WORLD_ID, ID + 1, LAST, MINI, BOSS FROM l WHERE ID < LAST)
SELECT ID, WORLD_ID, 'Level ' || ID,
    CASE WHEN ID = LAST THEN 4 WHEN ID IN (MINI, BOSS) OR ID <= 2 THEN 2 WHEN ID <= 10 THEN 3 ELSE 4 END,
    1.5 * (ID % 3 - 1), 2.0, -2.0 - ID % 2, -4.0, -4.0 * (ID % 3 - 1), 0.0,
    CASE WHEN ID = 1 THEN 1 ELSE 0 END,
    CASE WHEN ID = LAST THEN 0.3 ELSE ROUND(2.0 - 0.05 * ID - 0.2 * (WORLD_ID - 1), 2) END,
    CASE WHEN ID = LAST THEN 0.6 ELSE ROUND(3.0 - 0.05 * ID - 0.2 * (WORLD_ID - 1), 2) END,
    CASE WHEN ID = BOSS THEN 1 ELSE 0 END, CASE WHEN ID = MINI THEN 1 ELSE 0 END, CASE WHEN ID = LAST THEN 1 ELSE 0 END,
    1 + (ID - 1) * 3 / LAST, 0
FROM l ORDER BY WORLD_ID, ID;

-- Planes the birds fly in, by level ID only (GetPlanesByLevel does not filter by world): three
-- depths in front of the camera for each level ID 1-22.
CREATE TABLE T_PLANES (ID INTEGER PRIMARY KEY, LEVEL_ID INTEGER, POS_X REAL, POS_Y REAL, POS_Z REAL);
INSERT INTO T_PLANES
WITH RECURSIVE p(N) AS (SELECT 0 UNION ALL SELECT N + 1 FROM p WHERE N < 65)
SELECT N + 1, N / 3 + 1, 0.0, 3.0 + N % 3, 20.0 + 10 * (N % 3) FROM p ORDER BY N;

-- Explosives where the birds pass, so that a blast (radius 6) catches those flying near: one in the
-- nearest plane of every level, a second in the middle plane of even levels.
CREATE TABLE T_EXPLOSIVES (WORLD_ID INTEGER, LEVEL_ID INTEGER, POS_X REAL, POS_Y REAL, POS_Z REAL);
INSERT INTO T_EXPLOSIVES
SELECT WORLD_ID, ID, -4.0 + 4 * (ID % 3), 7.0, 20.0 FROM T_LEVELS
UNION ALL SELECT WORLD_ID, ID, 5.0 - ID % 4, 9.0, 30.0 FROM T_LEVELS WHERE ID % 2 = 0
ORDER BY 1, 2;

-- Birds; the bird tutorials name Harley (W1 L3), Bird_Ground (L4), Bird_Fast (L5), Bird_Kamikaze (L7),
-- Bird_Mecha (L9), Truck (L10), Bird_AirKamikaze (L11), Plane_Small (L12) and Plane_Large (W2 L11).
-- Bird and Bird_Shooter are plain birds; MiniBoss and Boss are read by name for the boss fights.
-- WAVY_MVT, WAVE_DIFFICULTY (1-3) and WAVE_LOCATION ('x', 'y' or 'z') drive WaveMvt. DAMAGE is what
-- an egg takes from the player's health; RELOAD is the seconds between eggs.
CREATE TABLE T_BIRDS (ID INTEGER PRIMARY KEY, NAME TEXT, SPEED REAL, WAVY_MVT INTEGER, WAVE_DIFFICULTY INTEGER,
    WAVE_LOCATION TEXT, HEALTH REAL, CAN_SHOOT INTEGER, DAMAGE INTEGER, RELOAD REAL, COINS INTEGER, GEMS INTEGER, XP INTEGER);
INSERT INTO T_BIRDS VALUES
    (1, 'Bird', 3.0, 0, 1, 'y', 1.0, 0, 1, 0.0, 10, 0, 100),
    (2, 'Bird_Shooter', 2.5, 1, 1, 'y', 2.0, 1, 1, 4.0, 15, 0, 150),
    (3, 'Harley', 4.0, 0, 1, 'x', 3.0, 1, 1, 3.5, 25, 0, 250),
    (4, 'Bird_Ground', 2.0, 0, 1, 'x', 2.0, 0, 1, 0.0, 15, 0, 150),
    (5, 'Bird_Fast', 7.0, 1, 2, 'y', 1.0, 0, 1, 0.0, 20, 0, 200),
    (6, 'Bird_Kamikaze', 5.0, 0, 1, 'y', 1.0, 0, 2, 0.0, 20, 0, 200),
    (7, 'Bird_Mecha', 2.0, 1, 1, 'y', 6.0, 1, 2, 3.0, 40, 1, 400),
    (8, 'Truck', 1.5, 0, 1, 'x', 8.0, 1, 2, 2.5, 50, 1, 500),
    (9, 'Bird_AirKamikaze', 6.0, 1, 3, 'y', 2.0, 0, 2, 0.0, 30, 0, 300),
    (10, 'Plane_Small', 4.5, 1, 2, 'z', 5.0, 1, 1, 2.0, 40, 1, 400),
    (11, 'Plane_Large', 3.0, 1, 1, 'y', 10.0, 1, 2, 2.0, 80, 2, 800),
    (12, 'MiniBoss', 2.0, 0, 1, 'y', 60.0, 1, 1, 2.0, 5000, 5, 2000),
    (13, 'Boss', 2.5, 0, 1, 'y', 120.0, 1, 2, 1.5, 10000, 10, 5000);

-- Waves: one row per bird kind in a wave; rows of one wave share its ID (WORLD_ID * 1000 +
-- LEVEL_ID * 10 + wave). A bird is used from its first level on (world 1: the tutorial levels;
-- worlds 2 and 3 bring them in sooner, Plane_Large at level 11). Wave 1 holds one bird kind: on a
-- level that brings a bird in, that bird, so a tutorial level opens with the bird it introduces.
-- Frenzy levels: 4 waves of plain and fast birds.
CREATE TABLE T_WAVES (ID INTEGER, LEVEL_ID INTEGER, WORLD_ID INTEGER, BIRD_ID INTEGER, BIRD_NUMBER INTEGER);
INSERT INTO T_WAVES
WITH RECURSIVE
    intro(BIRD_ID, W1, W23) AS (VALUES (1, 1, 1), (2, 2, 1), (3, 3, 2), (4, 4, 2), (5, 5, 3), (6, 7, 4),
        (7, 9, 5), (8, 10, 5), (9, 11, 6), (10, 12, 6), (11, 99, 11)),
    first(WORLD_ID, LEVEL_ID, BIRD_ID, FIRST) AS (
        SELECT lv.WORLD_ID, lv.ID, i.BIRD_ID, CASE lv.WORLD_ID WHEN 1 THEN i.W1 ELSE i.W23 END
        FROM T_LEVELS lv, intro i WHERE lv.FRENZY = 0),
    avail(WORLD_ID, LEVEL_ID, BIRD_ID, K, CNT, NEWEST) AS (
        SELECT WORLD_ID, LEVEL_ID, BIRD_ID,
            ROW_NUMBER() OVER (PARTITION BY WORLD_ID, LEVEL_ID ORDER BY BIRD_ID) - 1,
            COUNT(*) OVER (PARTITION BY WORLD_ID, LEVEL_ID), MAX(FIRST) OVER (PARTITION BY WORLD_ID, LEVEL_ID)
        FROM first WHERE FIRST <= LEVEL_ID),
    n(N) AS (SELECT 1 UNION ALL SELECT N + 1 FROM n WHERE N < 4),
    wave(WORLD_ID, LEVEL_ID, N) AS (SELECT lv.WORLD_ID, lv.ID, n.N FROM T_LEVELS lv, n WHERE n.N <= lv.WAVE_NUMB),
    frenzy(WORLD_ID, BIRD_ID, NUMBER) AS (VALUES (1, 1, 8), (1, 5, 7), (2, 1, 12), (2, 5, 8), (3, 1, 15), (3, 5, 10)),
    r(WORLD_ID, LEVEL_ID, N, BIRD_ID, BIRD_NUMBER) AS (
        SELECT a.WORLD_ID, a.LEVEL_ID, 1, a.BIRD_ID, 2 + a.WORLD_ID + a.LEVEL_ID / 6
        FROM avail a WHERE a.K = CASE WHEN a.NEWEST = a.LEVEL_ID THEN a.CNT - 1 ELSE a.LEVEL_ID % a.CNT END
        UNION
        SELECT a.WORLD_ID, a.LEVEL_ID, w.N, a.BIRD_ID, 1 + a.WORLD_ID + (a.LEVEL_ID + w.N) % 3
        FROM wave w, avail a
        WHERE w.N > 1 AND a.WORLD_ID = w.WORLD_ID AND a.LEVEL_ID = w.LEVEL_ID
            AND a.K IN ((w.LEVEL_ID + w.N) % a.CNT, (2 * w.LEVEL_ID + 3 * w.N) % a.CNT)
        UNION
        SELECT lv.WORLD_ID, lv.ID, n.N, f.BIRD_ID, f.NUMBER
        FROM T_LEVELS lv, n, frenzy f
        WHERE lv.FRENZY = 1 AND n.N <= lv.WAVE_NUMB AND f.WORLD_ID = lv.WORLD_ID)
SELECT WORLD_ID * 1000 + LEVEL_ID * 10 + N, LEVEL_ID, WORLD_ID, BIRD_ID, BIRD_NUMBER
FROM r ORDER BY WORLD_ID, LEVEL_ID, N, BIRD_ID;

-- The order the waves of a level are played in; ORDER holds a wave ID.
CREATE TABLE T_WAVE_ORDER (LEVEL_ID INTEGER, WORLD_ID INTEGER, "ORDER" INTEGER);
INSERT INTO T_WAVE_ORDER
SELECT DISTINCT LEVEL_ID, WORLD_ID, ID FROM T_WAVES ORDER BY WORLD_ID, LEVEL_ID, ID;

-- Weapons: HandGun owned and unlocked; ShotGun and Rifle owned, unlocked by play.
CREATE TABLE T_WEAPONS (ID INTEGER PRIMARY KEY, NAME TEXT, UNLOCKED INTEGER, PURCHASED INTEGER, EQUIPPED INTEGER, LEVEL INTEGER);
INSERT INTO T_WEAPONS VALUES
    (1, 'HandGun', 1, 1, 0, 1), (2, 'ShotGun', 0, 1, 0, 1), (3, 'Rifle', 0, 1, 0, 1), (4, 'Bazooka', 0, 0, 0, 1),
    (5, 'DualGun', 0, 0, 0, 1), (6, 'GrenadeLauncher', 0, 0, 0, 1), (7, 'ShotGunRifle', 0, 0, 0, 1), (8, 'MiniGun', 0, 0, 0, 1);

-- Weapon stats by level 1-4. AMMO: shots in a clip; CLIP: spare shots. RELOAD in seconds. COINS and
-- GEMS: level 1 is the purchase price, levels 2-4 the price of that upgrade.
CREATE TABLE T_WEAPONS_UPGRADE (ID INTEGER, LEVEL INTEGER, AMMO INTEGER, CLIP INTEGER, RELOAD REAL, RADIUS REAL, DAMAGE REAL,
    COINS INTEGER, GEMS INTEGER, PRIMARY KEY (ID, LEVEL));
INSERT INTO T_WEAPONS_UPGRADE
WITH RECURSIVE
    base(ID, AMMO, CLIP, RELOAD, RADIUS, DAMAGE, PRICE, PRICE_GEMS, UP, UP_GEMS) AS (VALUES
        (1, 8, 200, 1.5, 0.5, 2.0, 0, 0, 1500, 0),
        (2, 6, 36, 2.0, 1.5, 2.0, 0, 0, 2500, 0),
        (3, 20, 120, 1.8, 0.6, 1.5, 0, 0, 3000, 0),
        (4, 3, 15, 3.0, 3.0, 6.0, 15000, 10, 6000, 2),
        (5, 24, 144, 1.6, 0.7, 1.5, 12000, 5, 5000, 1),
        (6, 4, 24, 2.8, 2.5, 4.0, 20000, 15, 7000, 2),
        (7, 10, 60, 2.2, 1.5, 3.0, 25000, 20, 8000, 3),
        (8, 60, 300, 3.5, 0.8, 1.2, 40000, 30, 10000, 4)),
    lv(L) AS (SELECT 1 UNION ALL SELECT L + 1 FROM lv WHERE L < 4)
SELECT ID, L, AMMO + (L - 1) * MAX(1, AMMO / 4), CLIP + (L - 1) * (CLIP / 4),
    ROUND(RELOAD * (1 - 0.1 * (L - 1)), 2), ROUND(RADIUS * (1 + 0.1 * (L - 1)), 2), ROUND(DAMAGE * (1 + 0.25 * (L - 1)), 2),
    CASE L WHEN 1 THEN PRICE ELSE UP * (L - 1) END, CASE L WHEN 1 THEN PRICE_GEMS ELSE UP_GEMS * (L - 1) END
FROM base, lv ORDER BY ID, L;

-- Power-ups: Freeze and Homing owned but locked until play unlocks them.
CREATE TABLE T_POWERUPS (ID INTEGER PRIMARY KEY, NAME TEXT, UNLOCKED INTEGER, PURCHASED INTEGER, EQUIPPED INTEGER, LEVEL INTEGER);
INSERT INTO T_POWERUPS VALUES
    (1, 'Freeze', 0, 1, 0, 1), (2, 'Homing', 0, 1, 0, 1), (3, 'Shield', 0, 0, 0, 1), (4, 'ABomb', 0, 0, 0, 1);

-- Power-up stats by level 1-4: COOLDOWN and TIME (how long Freeze and Shield last) in seconds,
-- ELEMENTS (Homing: missiles; ABomb: damage), RADIUS. Prices as for weapons.
CREATE TABLE T_POWERUPS_UPGRADE (ID INTEGER, LEVEL INTEGER, COOLDOWN REAL, TIME REAL, ELEMENTS INTEGER, RADIUS REAL,
    COINS INTEGER, GEMS INTEGER, PRIMARY KEY (ID, LEVEL));
INSERT INTO T_POWERUPS_UPGRADE
WITH RECURSIVE
    base(ID, COOLDOWN, CD_STEP, TIME, TIME_STEP, ELEMENTS, EL_STEP, RADIUS, PRICE, PRICE_GEMS, UP, UP_GEMS) AS (VALUES
        (1, 30.0, 3.0, 5.0, 1.0, 0, 0, 0.0, 0, 0, 3000, 1),
        (2, 25.0, 2.0, 0.0, 0.0, 3, 1, 1.0, 0, 0, 3500, 1),
        (3, 40.0, 4.0, 5.0, 1.0, 0, 0, 0.0, 8000, 5, 4000, 2),
        (4, 60.0, 5.0, 0.0, 0.0, 5, 2, 6.0, 15000, 10, 5000, 3)),
    lv(L) AS (SELECT 1 UNION ALL SELECT L + 1 FROM lv WHERE L < 4)
SELECT ID, L, COOLDOWN - CD_STEP * (L - 1), TIME + TIME_STEP * (L - 1), ELEMENTS + EL_STEP * (L - 1), RADIUS,
    CASE L WHEN 1 THEN PRICE ELSE UP * (L - 1) END, CASE L WHEN 1 THEN PRICE_GEMS ELSE UP_GEMS * (L - 1) END
FROM base, lv ORDER BY ID, L;

-- Equipments. Mask: UPGRADE1 health, UPGRADE2 coins %. Gloves: UPGRADE1 cooldown %, UPGRADE2
-- reload %. Values are the totals at that level (level times one step), as ArmoryGlobals divides them.
CREATE TABLE T_EQUIPMENTS (ID INTEGER PRIMARY KEY, NAME TEXT, LEVEL INTEGER, PURCHASED INTEGER);
INSERT INTO T_EQUIPMENTS VALUES (1, 'Mask', 1, 0), (2, 'Gloves', 1, 0);

CREATE TABLE T_EQUIPMENTS_UPGRADE (ID INTEGER, LEVEL INTEGER, UPGRADE1 INTEGER, UPGRADE2 INTEGER, COINS INTEGER, GEMS INTEGER,
    PRIMARY KEY (ID, LEVEL));
INSERT INTO T_EQUIPMENTS_UPGRADE VALUES
    (1, 1, 2, 5, 5000, 0), (1, 2, 4, 10, 8000, 2), (1, 3, 6, 15, 12000, 4), (1, 4, 8, 20, 18000, 6),
    (2, 1, 5, 5, 6000, 0), (2, 2, 10, 10, 9000, 2), (2, 3, 15, 15, 13000, 4), (2, 4, 20, 20, 20000, 6);

-- Loadout slots, named as the slot objects on the loadout screen; GEMS is the price to unlock one.
CREATE TABLE T_WEAPON_SLOTS (ID INTEGER PRIMARY KEY, NAME TEXT, UNLOCKED INTEGER, WEAPON_ID INTEGER, GEMS INTEGER);
INSERT INTO T_WEAPON_SLOTS VALUES
    (1, 'SWeapon1', 1, 0, 0), (2, 'SWeapon2', 0, 0, 10), (3, 'SWeapon3', 0, 0, 20), (4, 'SWeapon4', 0, 0, 30);

CREATE TABLE T_POWERUPS_SLOTS (ID INTEGER PRIMARY KEY, NAME TEXT, UNLOCKED INTEGER, PUP_ID INTEGER, GEMS INTEGER);
INSERT INTO T_POWERUPS_SLOTS VALUES (1, 'SPowerUp1', 0, 0, 10), (2, 'SPowerUp2', 0, 0, 25);
