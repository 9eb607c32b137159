/*
 * Reads and writes the game's SQLite save data through static methods: player stats, worlds and
 * levels, waves and birds, weapons, power-ups, equipment, slots, stars, rank gifts and explosives.
 * Every public method first gets the shared database handle from getDBFile, which takes it from a
 * CopyDBFile component on the scene object named CopyDB. That object must therefore exist, with
 * its db set, before any call is made. Each method then builds SQL text, advances through rows
 * with Step, copies columns into DatabaseInformation types and calls Release. Exceptions are
 * caught and turned into false, null or 0, mostly with a log line; GetExplosiveElements alone lets
 * them reach the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Database getter class
/// </summary>

public class DatabaseGetter
{
    /// <summary>
    /// Get the player information from database
    /// </summary>
    /// <returns>database player information</returns>
    public static DatabaseInformation.PlayerInfo GetPlayerInformation()
    {
        // Copies the player row into a PlayerInfo. Any exception is logged and gives null,
        // including one raised by a null handle from getDBFile.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Selects every column and row of T_PLAYER. The loop below treats the table as holding
            // a single player.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "Select * from T_PLAYER");

            DatabaseInformation.PlayerInfo pl = new DatabaseInformation.PlayerInfo();

            // Each row overwrites every field, so with several rows the last one wins. With no
            // rows, the returned PlayerInfo keeps its default field values instead of becoming
            // null.
            while (query.Step())
            {
                pl.health = query.GetInteger("HEALTH");
                pl.coins = query.GetInteger("COINS");
                pl.gems = query.GetInteger("GEMS");
                pl.xp = query.GetInteger("XP");
                pl.nextxp = query.GetInteger("NEXT_XP");
                pl.rank = query.GetInteger("RANK");
                pl.coins_perc = query.GetInteger("COINS_PERC");
                pl.reload_perc = query.GetInteger("RELOAD_PERC");
                pl.cooldown_perc = query.GetInteger("COOLDOWN_PERC");
            }

            // Release runs only when the loop ends without an exception. An exception inside the
            // loop jumps straight to the catch.
            query.Release();

            return pl;
        }
        catch
        {
            Debug.Log("Error getting Player Information");
        }
        return null;
    }

    /// <summary>
    /// Get file from database path
    /// </summary>
    /// <returns></returns>
    static SQLiteDB getDBFile()
    {
        // Collects the diagnostic text that is logged if the lookup fails.
        string message = string.Empty;
        // GameObject.Find searches the scene by name on every call, so each database method pays
        // for that search. If no object named CopyDB exists, Find returns null and the chained
        // GetComponent call throws, which lands in the catch below.
        try
        {
            //Grab the variable in the gameobject that has a component of CopyDBFile called db
            SQLiteDB sqlDB = GameObject.Find("CopyDB").GetComponent<CopyDBFile>().db;
            return sqlDB;
        }
        catch (Exception excep)
        {
            // Puts the exception's full text in the log together with a reminder about where the
            // database file is expected.
            message += "\nTest Fail with Exception " + excep.ToString();
            message += "\n\n Did you copy db into StreamingAssets ?\n";
            Debug.Log(message);
            // Callers receive null and pass it straight into SQLiteQuery without checking it;
            // their own try blocks decide what happens next.
            return null;
        }
    }

    /// <summary>
    /// Escape single quotes of a text value placed in a query
    /// </summary>
    static string EscapeText(string value)
    {
        // Doubling each apostrophe keeps a name inside the single-quoted SQL literal it is spliced
        // into. For example, Bird's Nest becomes Bird''s Nest, which SQLite reads back as the
        // original text. A null value is passed through as null.
        return value == null ? null : value.Replace("'", "''");
    }



    /// <summary>
    /// Writes the frenzy bird count for one world row of T_WORLDS and returns true once the
    /// statement has run. Any exception gives false, with nothing logged. Both arguments are ints,
    /// so the SQL built here contains only numbers.
    /// </summary>
    public static bool SetFrenzyBirds(int BirdNumber, int WorldIndex)
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();
            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_WORLDS SET FRENZY_BIRDS = " + BirdNumber + " WHERE ID = " + WorldIndex);
            // Step executes the UPDATE and its result is ignored. A WorldIndex that matches no row
            // still returns true.
            query.Step();
            query.Release();
            return true;
        }
        catch
        {
        }
        return false;
    }
    
    /// <summary>
    /// Reads the current and maximum frenzy bird counts of one world. An unknown WorldIndex returns
    /// the object with its default counts, while an exception returns null.
    /// </summary>
    public static DatabaseInformation.FrenzyBirds GetFrenzyBirds(int WorldIndex)
    {
        // Created before the try, yet the catch returns null rather than this object.
        DatabaseInformation.FrenzyBirds fb = new DatabaseInformation.FrenzyBirds();
        try
        {
            SQLiteDB sqlDB = getDBFile();
            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT FRENZY_BIRDS, FRENZY_MAX_BIRDS FROM T_WORLDS  WHERE ID = " + WorldIndex);

            // ID is expected to pick out one world. If several rows matched, the last one would
            // set both counts.
            while (query.Step())
            {
                fb.frenzyBirds = query.GetInteger("FRENZY_BIRDS");
                fb.frenzyMaxBirds = query.GetInteger("FRENZY_MAX_BIRDS");
            }

            query.Release();

            return fb;
        }
        catch
        {
            Debug.Log("Error getting Frenxy Birds infomration");
            return null;
        }
    }

    /// <summary>
    /// Add Gems to existing value
    /// </summary>
    /// <param name="GemsAmount"></param>
    /// <returns></returns>
    public static bool TransferGems(int GemsAmount)
    {
        // Adds GemsAmount to the stored total in two steps, a read and then a write, rather than
        // in one SQL expression. A negative amount subtracts gems.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // The SELECT is released before the UPDATE is created on the same handle, and the
            // query variable is reused for the new statement.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT GEMS FROM T_PLAYER");
            int Current_Gems = 0;
            while (query.Step())
            {
                Current_Gems = query.GetInteger("GEMS");
            }
            query.Release();
            // For example, 120 stored gems and a GemsAmount of 30 give 150. If T_PLAYER has no
            // row, Current_Gems stays 0 and the UPDATE changes nothing.
            Current_Gems += GemsAmount;
            // The UPDATE has no WHERE clause, so every T_PLAYER row receives the total computed
            // from the last row read.
            query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET GEMS = " + Current_Gems);

           
            query.Step();
            
            query.Release();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Add Coins and Gems to existing value
    /// </summary>
    /// <param name="Coins"></param>
    /// <param name="Gems"></param>
    /// <returns></returns>
    public static bool AddCoinsGems(int Coins,int Gems)
    {
        // Uses the same read, add and write steps as TransferGems, but for coins and gems together
        // in one UPDATE.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT COINS, GEMS FROM T_PLAYER");
            int Current_Coins = 0;
            int Current_Gems = 0;
            while (query.Step())
            {
                Current_Coins = query.GetInteger("COINS");
                Current_Gems = query.GetInteger("GEMS");

            }
            query.Release();
            // For example, 1000 coins and 5 gems with arguments (250, 2) are stored as 1250 coins
            // and 7 gems.
            Current_Coins += Coins;
            Current_Gems += Gems;
            // The UPDATE has no WHERE clause, so every player row is set to the totals derived
            // from the last row read.
            query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET COINS = " + Current_Coins + " , GEMS = " + Current_Gems);

            query.Step();
           
            query.Release();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Unlock Worlds Pack
    /// </summary>
    /// <returns></returns>
    public static bool UnlockWorldsPack()
    {
        // Applies a bundle of changes as separate statements. It activates worlds 2 and 3, unlocks
        // weapon slot 4 and power-up slot 2, then adds 50000 coins and 50 gems to the player's
        // totals. No transaction is opened here, so an exception partway through leaves the
        // earlier statements applied and returns false.
        try
        {
            SQLiteDB sqlDB = getDBFile();


            // A single statement covers both world IDs through the OR condition.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_WORLDS SET IS_ACTIVE = 1 WHERE ID = 2 OR ID = 3");
            query.Step();
            query.Release();

            query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPON_SLOTS SET UNLOCKED = 1 WHERE ID = 4");
            query.Step();
            query.Release();

            query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS_SLOTS SET UNLOCKED = 1 WHERE ID = 2");
            query.Step();
            query.Release();

            // Grants the currency with the same read, add and write steps used by AddCoinsGems,
            // written inline. A second call adds the grant again, while the unlock updates just
            // repeat with no further change.
            query = new SQLiteQuery(sqlDB, "SELECT COINS, GEMS FROM T_PLAYER");
            int Current_Coins = 0;
            int Current_Gems = 0;
            while (query.Step())
            {
                Current_Coins = query.GetInteger("COINS");
                Current_Gems = query.GetInteger("GEMS");

            }
            query.Release();
            Current_Coins += 50000;
            Current_Gems += 50;
            query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET COINS = " + Current_Coins + " , GEMS = " + Current_Gems);

            query.Step();
            
            query.Release();
            return true;
        }
        catch
        {
            return false;
        }
    }
    #region Resetting

    /// <summary>
    /// Reset All Worlds and levels lock to 0 , only world 1 and level 1 are at 1 , all level's star to 0
    /// </summary>
    /// <returns></returns>
    public static bool ResetGameVariable()
    {
        // Restores a new-game state through fourteen UPDATE statements run in order on one handle.
        // Where a table is first reset as a whole and then given exceptions, the broad statement
        // must come first, or it would wipe out the exceptions.
        try
        {
            SQLiteDB sqlDB = getDBFile();
            // Returns every equipment row to level 1 and not purchased.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_EQUIPMENTS SET LEVEL = 1 , PURCHASED = 0");
            
            query.Step();
            query.Release();

            // Sets the player's starting stats as fixed values. There is no WHERE clause, so every
            // T_PLAYER row is reset.
            query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET XP = 0 , NEXT_XP = 5000 ,RANK =0 ,HEALTH = 10, COINS = 25000, GEMS =20, COINS_PERC = 100 , RELOAD_PERC = 100, COOLDOWN_PERC = 100");
            
            query.Step();
            query.Release();

            // Locks every level and clears its stars, except rows named Level 1. Matching is by
            // NAME across all worlds.
            query = new SQLiteQuery(sqlDB, "UPDATE T_LEVELS SET IS_ACTIVE = 0 ,  STARS = 0 WHERE NAME != 'Level 1' ");
            
            query.Step();
            query.Release();

            // Reopens each row named Level 1, whichever world it belongs to, after the previous
            // statement has locked everything else.
            query = new SQLiteQuery(sqlDB, "UPDATE T_LEVELS SET IS_ACTIVE = 1, STARS = 0 WHERE NAME = 'Level 1' ");
           
            query.Step();
            query.Release();

            // Locks, unpurchases and returns every power-up to level 1 before the next statement
            // marks the exceptions.
            query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS SET UNLOCKED = 0 , PURCHASED = 0 , LEVEL =1  ");
            
            query.Step();
            query.Release();

            // Power-ups with ID 1 and 2 come back as purchased but stay locked, since UNLOCKED was
            // set to 0 just before.
            query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS SET PURCHASED = 1 WHERE ID =2 OR ID =1");
            
            query.Step();
            query.Release();

            // Locks every power-up slot, with no exception, and sets every PUP_ID to 0.
            query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS_SLOTS SET UNLOCKED = 0 , PUP_ID = 0 ");
            
            query.Step();
            query.Release();

            // Resets all weapons before weapon 1 is restored and weapons 2 and 3 are marked
            // purchased.
            query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPONS SET UNLOCKED = 0 ,PURCHASED = 0, LEVEL = 1");
            
            query.Step();
            query.Release();
            
            // Weapon 1 ends up both unlocked and purchased.
            query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPONS SET UNLOCKED = 1 ,PURCHASED = 1 WHERE ID = 1");
            
            query.Step();
            query.Release();

            // Weapons 2 and 3 are marked purchased but stay locked.
            query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPONS SET PURCHASED = 1 WHERE ID = 2 OR ID =3");
            
            query.Step();
            query.Release();
            
            // Every weapon slot except ID 1 is locked. Slot 1 keeps whatever UNLOCKED value it
            // already had.
            query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPON_SLOTS SET UNLOCKED = 0 WHERE ID != 1");
           
            query.Step();
            query.Release();

            // Sets WEAPON_ID to 0 in every weapon slot, including slot 1.
            query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPON_SLOTS SET WEAPON_ID = 0");

            query.Step();
            query.Release();

            // Clears the monument flags, stars and frenzy counts of every world.
            query = new SQLiteQuery(sqlDB, "UPDATE T_WORLDS SET FIRST_MONUMENT = 0, SECOND_MONUMENT = 0, STARS = 0, FRENZY_BIRDS = 0");

            query.Step();
            query.Release();

            // Every world except ID 1 is deactivated. World 1's IS_ACTIVE is left as it was.
            query = new SQLiteQuery(sqlDB, "UPDATE T_WORLDS SET IS_ACTIVE = 0 WHERE ID != 1");

            query.Step();

            query.Release();
            return true;       
        }
        catch
        {
        }
        // Reached only after an exception, which is swallowed here without logging. Statements
        // that ran before the failure stay applied.
        return false;
    }
    #endregion

    #region Weapon and Powerup Screen
    /// <summary>
    /// Get hints
    /// </summary>
    /// <returns></returns>
    public static List<string> GetHints()
    {
        // The list is created before the try but returned only on success. An exception gives
        // null, not a partly filled list.
        List<string> lst_hints = new List<string>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT * FROM T_HINTS");

            // Hints come in whatever row order the database returns, because the query has no
            // ORDER BY.
            while (query.Step())
            {
                string h = string.Empty;
                h = query.GetString("HINT");
                lst_hints.Add(h);
            }

            query.Release();

            return lst_hints;
        }
        catch
        {
            Debug.Log("Error getting Hints infomration");
        }
        return null;
    }

    /// <summary>
    /// Save the holders to database
    /// </summary>
    /// <returns></returns>
    public static bool SetWeaponsHolders(List<int> WeaponsID)
    {
        // Writes slot assignments by position: WeaponsID[0] goes to slot ID 1, and so on up to
        // WeaponsID[3] in slot ID 4. The list needs at least four entries. With fewer, the indexer
        // throws after the earlier slots were already written, and the method logs and returns
        // false. Entries past the fourth are ignored, and a null list also ends in the catch.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // The IDs are ints, so only numbers are spliced into the SQL.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPON_SLOTS SET WEAPON_ID = " + WeaponsID[0] + " WHERE ID = 1");
            query.Step();
            query.Release();

            query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPON_SLOTS SET WEAPON_ID = " + WeaponsID[1] + " WHERE ID = 2");
            query.Step();
            query.Release();

            query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPON_SLOTS SET WEAPON_ID = " + WeaponsID[2] + " WHERE ID = 3");
            query.Step();
            query.Release();

            query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPON_SLOTS SET WEAPON_ID = " + WeaponsID[3] + " WHERE ID = 4");
            query.Step();

            query.Release();

            return true;
        }
        catch
        {
            Debug.Log("Error setting weapon Holder infomration");

        }
        return false;
    }
    /// <summary>
    /// Save the holders to database
    /// </summary>
    /// <returns></returns>
    public static bool SetPowerUpsHolders(List<int> PowerUpsID)
    {
        // Writes PowerUpsID[0] to power-up slot 1 and PowerUpsID[1] to slot 2. A list shorter than
        // two throws after the first slot may already have been written, and the method returns
        // false. Longer lists have their extra entries ignored.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS_SLOTS SET PUP_ID = " + PowerUpsID[0] + " WHERE ID = 1");
            query.Step();
            query.Release();

            query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS_SLOTS SET PUP_ID = " + PowerUpsID[1] + " WHERE ID = 2");
            query.Step();

            query.Release();

            return true;
        }
        catch
        {
            Debug.Log("Error setting powerups Holder infomration");
        }
        return false;
    }

    /// <summary>
    /// Get the Weapons Holders
    /// </summary>
    /// <returns></returns>
    public static List<DatabaseInformation.Holders> GetWeaponsHolders()
    {
        // Returns one Holders entry per weapon slot. An exception is logged and gives null.
        List<DatabaseInformation.Holders> lst_holds = new List<DatabaseInformation.Holders>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // ORDER BY ID makes list index 0 slot 1, index 1 slot 2 and so on, which mirrors the
            // positions SetWeaponsHolders writes.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT * FROM T_WEAPON_SLOTS ORDER BY ID");

            while (query.Step())
            {
                DatabaseInformation.Holders h = new DatabaseInformation.Holders();
                h.id = query.GetInteger("ID");
                h.name = query.GetString("NAME");
                // Convert.ToBoolean on an int gives true for any nonzero value, so only a stored 0
                // reads as locked.
                h.unlocked = Convert.ToBoolean(query.GetInteger("UNLOCKED"));
                h.weaponid = query.GetInteger("WEAPON_ID");
                h.gems = query.GetInteger("GEMS");

                lst_holds.Add(h);

            }

            query.Release();

            return lst_holds;
        }
        catch
        {
            Debug.Log("Error getting Weapon Holders infomration");
        }
        return null;
    }

    /// <summary>
    /// Get the PowerUps Holders
    /// </summary>
    /// <returns></returns>
    public static List<DatabaseInformation.Holders> GetPowerUpsHolders()
    {
        // Follows GetWeaponsHolders row for row, but reads T_POWERUPS_SLOTS, also ordered by ID so
        // list positions match SetPowerUpsHolders.
        List<DatabaseInformation.Holders> lst_holds = new List<DatabaseInformation.Holders>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT * FROM T_POWERUPS_SLOTS ORDER BY ID");

            while (query.Step())
            {
                DatabaseInformation.Holders h = new DatabaseInformation.Holders();
                h.id = query.GetInteger("ID");
                h.name = query.GetString("NAME");
                h.unlocked = Convert.ToBoolean(query.GetInteger("UNLOCKED"));
                // Both slot kinds share the Holders type, so a power-up slot's PUP_ID ends up in
                // the weaponid field.
                h.weaponid = query.GetInteger("PUP_ID");
                h.gems = query.GetInteger("GEMS");

                lst_holds.Add(h);

            }

            query.Release();

            return lst_holds;
        }
        catch
        {
            Debug.Log("Error getting Weapon Holders infomration");
        }
        return null;
    }

    #endregion

    #region LevelScreen
    /// <summary>
    /// Gets the lock/activated information about worlds and levels
    /// </summary>
    /// <returns>List of information</returns>
    public static List<DatabaseInformation.WorldsLockInfo> GetWorldAndLevelLockInformation()
    {
        // Builds the lock state of each world with its levels nested inside. An exception anywhere
        // is logged and gives null rather than a partial list.
        List<DatabaseInformation.WorldsLockInfo> lst_inf = new List<DatabaseInformation.WorldsLockInfo>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Worlds are ordered by ID, so list position follows world ID order.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT * FROM T_WORLDS order by (ID)");

            while (query.Step())
            {
                DatabaseInformation.WorldsLockInfo wli = new DatabaseInformation.WorldsLockInfo();
                wli.id = query.GetInteger("ID");
                wli.name = query.GetString("NAME");
                wli.is_active = Convert.ToBoolean(query.GetInteger("IS_ACTIVE"));
                wli.first_monument_name = query.GetString("FIRST_MON_NAME");
                wli.first_monument_active = Convert.ToBoolean(query.GetInteger("FIRST_MONUMENT"));
                wli.second_monument_name = query.GetString("SECOND_MON_NAME");
                wli.second_monument_active = Convert.ToBoolean(query.GetInteger("SECOND_MONUMENT"));
                wli.levels_lock = new List<DatabaseInformation.LevelsLockInfo>();
                // The world's STARS column is read as stored on the world row. GetWorldStars
                // instead sums the level rows.
                wli.stars = query.GetInteger("STARS");
                // Opens a second query for each world while the outer world query is still open on
                // the same handle. With N worlds, N+1 queries run, and levels are ordered by ID
                // within each world.
                SQLiteQuery queryLevelLock = new SQLiteQuery(sqlDB, "SELECT ID , NAME , IS_ACTIVE, FRENZY, STARS FROM T_LEVELS WHERE T_LEVELS.WORLD_ID =" + wli.id + " order by (ID)");
                while (queryLevelLock.Step())
                {
                    DatabaseInformation.LevelsLockInfo lli = new DatabaseInformation.LevelsLockInfo();
                    lli.id = queryLevelLock.GetInteger("ID");
                    lli.name = queryLevelLock.GetString("NAME");
                    lli.is_active = Convert.ToBoolean(queryLevelLock.GetInteger("IS_ACTIVE"));
                    lli.stars = queryLevelLock.GetInteger("STARS");
                    // FRENZY is nonzero for frenzy levels, and Convert.ToBoolean maps any nonzero
                    // value to true.
                    lli.is_frenzy = Convert.ToBoolean(queryLevelLock.GetInteger("FRENZY"));
                    wli.levels_lock.Add(lli);
                }
                // The inner query is released before the outer loop steps to the next world, so
                // only one level query is open at a time.
                queryLevelLock.Release();

                lst_inf.Add(wli);
            }

            query.Release();

            return lst_inf;
        }
        catch
        {
            Debug.Log("Error getting Worlds and Levels Lock information");
        }
        return null;
    }


    #endregion

    #region WaveInformation

    /// <summary>
    /// Gets the information about the levels for a world
    /// </summary>
    /// <param name="WorldID">World that we want information about</param>
    /// <returns>List of information</returns>
    public static List<DatabaseInformation.LevelInfo> GetLevelsInformation(int WorldID)
    {
        // Returns the full configuration of every level row in one world. An exception is logged
        // and gives null.
        List<DatabaseInformation.LevelInfo> lst_info = new List<DatabaseInformation.LevelInfo>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // There is no ORDER BY, so the order of the levels is whatever the database returns.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT * FROM T_LEVELS WHERE WORLD_ID =" + WorldID);
            
            while (query.Step())
            {
                DatabaseInformation.LevelInfo wi = new DatabaseInformation.LevelInfo();
                // A two-element array: index 0 takes RANGE_MIN and index 1 takes RANGE_MAX.
                wi.range = new float[2];
                wi.id = query.GetInteger("ID");
                wi.name = query.GetString("NAME");
                wi.world_id = query.GetInteger("WORLD_ID");
                wi.wave_number = query.GetInteger("WAVE_NUMB");
                // REAL columns are read as double and narrowed to float for the fields, which can
                // drop precision beyond float's roughly seven significant digits.
                wi.cam_pos_x = (float)query.GetDouble("CAM_POS_X");
                wi.cam_pos_y = (float)query.GetDouble("CAM_POS_Y");
                wi.cam_pos_z = (float)query.GetDouble("CAM_POS_Z");
                wi.cam_rot_x = (float)query.GetDouble("CAM_ROT_X");
                wi.cam_rot_y = (float)query.GetDouble("CAM_ROT_Y");
                wi.cam_rot_z = (float)query.GetDouble("CAM_ROT_Z");
                wi.is_active = Convert.ToBoolean(query.GetInteger("IS_ACTIVE"));
                wi.range[0] = (float)query.GetDouble("RANGE_MIN");
                wi.range[1] = (float)query.GetDouble("RANGE_MAX");
                wi.boss_level = Convert.ToBoolean(query.GetInteger("BOSS"));
                wi.mini_boss_level = Convert.ToBoolean(query.GetInteger("MINI_BOSS"));
                wi.frenzy_level = Convert.ToBoolean(query.GetInteger("FRENZY"));
                // TIME is stored as an integer and copied unchanged into timeOfDay.
                wi.timeOfDay = query.GetInteger("TIME");
                lst_info.Add(wi);
            }

            query.Release();

            return lst_info;
        }
        catch
        {
            Debug.Log("Error getting levels information");
        }
        return null;
    }


    /// <summary>
    /// Gets the plane Objects with positions
    /// </summary>
    /// <param name="Level_ID">Level that we want</param>
    /// <returns>List of information</returns>
    public static List<DatabaseInformation.PlaneInfo> GetPlanesByLevel(string Level_ID)
    {
        // Returns the plane positions for one level. An exception is logged and gives null.
        List<DatabaseInformation.PlaneInfo> LstPlanesInfo = new List<DatabaseInformation.PlaneInfo>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Convert.ToInt32 turns the string ID into an int before it reaches the SQL, so only a
            // number is spliced in. Non-numeric text throws FormatException, which the catch logs
            // and turns into null, and a null string converts to 0.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT * FROM T_PLANES where LEVEL_ID = " + Convert.ToInt32(Level_ID));
            
            while (query.Step())
            {
                DatabaseInformation.PlaneInfo pi = new DatabaseInformation.PlaneInfo();
                pi.id = query.GetInteger("ID");
                pi.level_id = query.GetInteger("LEVEL_ID");
                pi.pos_x = (float)query.GetDouble("POS_X");
                pi.pos_y = (float)query.GetDouble("POS_Y");
                pi.pos_z = (float)query.GetDouble("POS_Z");

                LstPlanesInfo.Add(pi);
            }

            query.Release();

            return LstPlanesInfo;
        }
        catch
        {
            Debug.Log("Error getting Planes information");
        }
        return null;
    }
    /// <summary>
    /// Gets the Waves with birds information
    /// </summary>
    /// <param name="Level_ID">Level that we want</param>
    /// <param name="World_ID">World of the level</param>
    /// <returns>List of information</returns>
    public static List<DatabaseInformation.WavesInfo> GetWavesByLevel(string Level_ID, string World_ID)
    {
        // Groups joined wave and bird rows into one WavesInfo per wave, each with its pool of
        // birds. An exception is logged and gives null.
        List<DatabaseInformation.WavesInfo> LstWavesInfo = new List<DatabaseInformation.WavesInfo>();
        try
        {
            SQLiteDB sqlDB = getDBFile();
           
            // The join gives one row per bird entry of each wave in the level and world. Ordering
            // by wave ID keeps rows of the same wave next to each other, which the grouping below
            // depends on. The bird's ID is aliased BIRD_ID so it does not clash with the wave's ID
            // column.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "Select wv.ID,wv.BIRD_NUMBER, br.ID as 'BIRD_ID', br.NAME,br.SPEED,br.WAVY_MVT,br.WAVE_DIFFICULTY,br.WAVE_LOCATION,br.HEALTH,br.CAN_SHOOT,br.DAMAGE,br.RELOAD,br.COINS,  br.GEMS, br.XP from T_BIRDS br, T_Waves wv WHERE wv.LEVEL_ID = " + Convert.ToInt32(Level_ID) + " AND wv.WORLD_ID =  " + Convert.ToInt32(World_ID) + " AND br.ID =  wv.BIRD_ID order by (wv.ID)");
            
            // The value 0 means that no wave has been seen yet, so real wave IDs must be nonzero
            // for the grouping to split waves correctly.
            int wave_id = 0;
            DatabaseInformation.WavesInfo wi = new DatabaseInformation.WavesInfo();

            while (query.Step())
            {
                int current_wave_id = query.GetInteger("ID");
                // A new wave ID closes the current group. For example, rows with wave IDs 5, 5 and
                // 7 work like this: the first two fill wave 5, and the third adds wave 5 with its
                // two birds to the list and starts a fresh object for wave 7.
                if (current_wave_id != wave_id && wave_id != 0)
                {
                    LstWavesInfo.Add(wi);
                    wi = new DatabaseInformation.WavesInfo();
                }

                wave_id = current_wave_id;
                wi.id = current_wave_id;
                // The level ID comes from the argument rather than from the row, and the world ID
                // is not stored on WavesInfo.
                wi.level_id = Convert.ToInt32(Level_ID);

                // The pool is created on the first row of each wave, because every new WavesInfo
                // starts without one.
                if (wi.birds_pool == null)
                {
                    wi.birds_pool = new List<DatabaseInformation.BirdsInfo>();
                }

                DatabaseInformation.BirdsInfo bi = new DatabaseInformation.BirdsInfo();
                bi.id = query.GetInteger("BIRD_ID");
                bi.name = query.GetString("NAME");
                bi.speed = (float)query.GetDouble("SPEED");
                bi.wavy_mvt = Convert.ToBoolean(query.GetInteger("WAVY_MVT"));
                bi.wave_difficulty = query.GetInteger("WAVE_DIFFICULTY");
                bi.wave_location = query.GetString("WAVE_LOCATION");
                bi.health = (float)query.GetDouble("HEALTH");
                bi.can_shoot = Convert.ToBoolean(query.GetInteger("CAN_SHOOT"));
                bi.damage = query.GetInteger("DAMAGE");
                bi.reload = (float)query.GetDouble("RELOAD");
                bi.coins = query.GetInteger("COINS");
                bi.gems = query.GetInteger("GEMS");
                bi.xp = query.GetInteger("XP");
                // BIRD_NUMBER comes from the wave row, not from T_BIRDS, so it gives the count of
                // this bird in this wave.
                bi.number = query.GetInteger("BIRD_NUMBER");

                wi.birds_pool.Add(bi);

            }
            // The last open group is added only here. With no rows at all, this still adds one
            // WavesInfo whose id is 0 and whose birds_pool is null, so on success the list is
            // never empty.
            LstWavesInfo.Add(wi);

            query.Release();

            return LstWavesInfo;
        }
        catch
        {
            Debug.Log("Error getting waves information");
        }
        return null;
    }



    /// <summary>
    /// Gets Bird Information
    /// </summary>
    /// <param name="BirdName">Bird that we want</param>
    /// <returns>Bird information</returns>
    public static DatabaseInformation.BirdsInfo GetBirdInformation(string BirdName)
    {
        try
        {
            // Built inside the try. A name with no matching row returns this object with default
            // fields, while only an exception gives null.
            DatabaseInformation.BirdsInfo bi = new DatabaseInformation.BirdsInfo();
            SQLiteDB sqlDB = getDBFile();

            // The name sits inside a quoted literal, so EscapeText doubles its apostrophes first.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "Select * from T_BIRDS Where NAME = '" + EscapeText(BirdName) + "'");

            // A duplicate NAME would let the last matching row fill the result. The number field
            // is left unset here; GetWavesByLevel fills it from the wave table.
            while (query.Step())
            {
                bi.id = query.GetInteger("ID");
                bi.name = query.GetString("NAME");
                bi.speed = (float)query.GetDouble("SPEED");
                bi.wavy_mvt = Convert.ToBoolean(query.GetInteger("WAVY_MVT"));
                bi.wave_difficulty = query.GetInteger("WAVE_DIFFICULTY");
                bi.wave_location = query.GetString("WAVE_LOCATION");
                bi.health = (float)query.GetDouble("HEALTH");
                bi.can_shoot = Convert.ToBoolean(query.GetInteger("CAN_SHOOT"));
                bi.damage = query.GetInteger("DAMAGE");
                bi.reload = (float)query.GetDouble("RELOAD");
                bi.coins = query.GetInteger("COINS");
                bi.gems = query.GetInteger("GEMS");
                bi.xp = query.GetInteger("XP");
            }
            query.Release();
            return bi;
        }
        catch
        {
            Debug.Log("Error getting bird information");
        }
        return null;
    }

    /// <summary>
    /// Gets the order of the waves for a level
    /// </summary>
    /// <param name="Level_ID">Level that we want</param>
    /// <param name="World_ID">World of the level</param>
    /// <returns>List of Strings for Order of wave</returns>
    public static List<string> GetWavesOrderByLevel(string Level_ID, string World_ID)
    {
        // Returns the ORDER text of each T_WAVE_ORDER row for the level and world. An exception is
        // logged and gives null.
        List<string> orders = new List<string>();
        try
        {
            SQLiteDB sqlDB = getDBFile();
            // Both string IDs go through Convert.ToInt32, as in GetWavesByLevel, and the trailing
            // empty string adds nothing. With no ORDER BY, the order of the list is whatever the
            // database returns.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT * FROM T_WAVE_ORDER where LEVEL_ID = " + Convert.ToInt32(Level_ID) + " AND WORLD_ID = " + Convert.ToInt32(World_ID) + "");
            
            while (query.Step())
            {
                orders.Add(query.GetString("ORDER"));
            }
            query.Release();
            return orders;
        }
        catch
        {
            Debug.Log("Error getting Order in wave information");
        }
        return null;
    }
    #endregion

    #region Purchases and Upgrades
    /// <summary>
    /// Purchase 1 equipment and apply its upgrade values to the player
    /// </summary>
    /// <param name="EquipmentName">Equipment name</param>
    /// <param name="Level">Equipment level</param>
    /// <param name="Upgrade1">first upgrade value</param>
    /// <param name="Upgrade2">second upgrade value</param>
    /// <returns>true or false</returns>
    public static bool PurchaseEquipment(string EquipmentName,int Level, int Upgrade1,int Upgrade2)
    {
        // Marks the named equipment purchased, then applies its two upgrade values to the player
        // row. Mask raises HEALTH by Upgrade1 and COINS_PERC by Upgrade2; any other name lowers
        // COOLDOWN_PERC by Upgrade1 and RELOAD_PERC by Upgrade2. An exception at any step returns
        // false, with earlier writes kept.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_EQUIPMENTS SET PURCHASED = 1 WHERE NAME = '" + EscapeText(EquipmentName) + "'");
            
            query.Step();

            query.Release();

            // C# string equality is ordinal and case-sensitive, so only the exact text Mask takes
            // this branch.
            if (EquipmentName == "Mask")
            {
                query = new SQLiteQuery(sqlDB, "Select HEALTH, COINS_PERC from T_PLAYER");
                
                 int health = 0;
                 int coinsperc = 0;

                while (query.Step())
                {
                    health = query.GetInteger("HEALTH");
                    coinsperc = query.GetInteger("COINS_PERC");
                    // The additions sit inside the loop after the reads, so each row read replaces
                    // the previous sum. With one player row, HEALTH 10 and an Upgrade1 of 2 give
                    // 12.
                    health += Upgrade1;
                    coinsperc += Upgrade2;
                }

                query.Release();

                // There is no WHERE clause, so every player row is set to the values derived from
                // the last row read.
                query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET HEALTH = " + health + ", COINS_PERC = " + coinsperc);
                
                query.Step();
                
                query.Release();
            }
            else
            {
                query = new SQLiteQuery(sqlDB, "Select COOLDOWN_PERC, RELOAD_PERC from T_PLAYER");
                
                 int cooldownperc = 0;
                 int reloadperc = 0;

                while (query.Step())
                {
                    cooldownperc = query.GetInteger("COOLDOWN_PERC");
                    reloadperc = query.GetInteger("RELOAD_PERC");
                    // Subtraction lowers the percentages. For example, a COOLDOWN_PERC of 100 with
                    // an Upgrade1 of 5 becomes 95, and a RELOAD_PERC of 100 with an Upgrade2 of 10
                    // becomes 90.
                    cooldownperc -= Upgrade1;
                    reloadperc -= Upgrade2;
                }

                query.Release();

                query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET COOLDOWN_PERC = " + cooldownperc + ", RELOAD_PERC = " + reloadperc);
                
                query.Step();

                query.Release();
            }
            // Returns true even when no equipment row has that name. The player stats are still
            // changed in that case.
            return true;
        }
        catch
        {
            return false;
        }

    }

    /// <summary>
    /// Upgrade 1 equipment level and apply its upgrade values to the player
    /// </summary>
    /// <param name="EquipmentName">Equipment name</param>
    /// <param name="Level">Level to Upgrade</param>
    /// <param name="Upgrade1">first upgrade value</param>
    /// <param name="Upgrade2">second upgrade value</param>
    /// <returns>true or false</returns>
    public static bool UpgradeEquipment(string EquipmentName, int Level, int Upgrade1, int Upgrade2)
    {
        // Sets the equipment's LEVEL to the given value, then changes the player stats in exactly
        // the same way as PurchaseEquipment. Upgrade1 and Upgrade2 are added to or subtracted from
        // the current values, not stored as absolute values, so a repeated call applies them
        // again.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Level is an int and the name is escaped before it is placed in quotes.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_EQUIPMENTS SET LEVEL = " + Level + " WHERE NAME = '" + EscapeText(EquipmentName) + "'");
            
            query.Step();

            query.Release();

            // Uses the same exact, case-sensitive Mask test as PurchaseEquipment, so every other
            // name changes cooldown and reload.
            if (EquipmentName == "Mask")
            {
                query = new SQLiteQuery(sqlDB, "Select HEALTH, COINS_PERC from T_PLAYER");
               
                int health = 0;
                int coinsperc = 0;

                while (query.Step())
                {
                    health = query.GetInteger("HEALTH");
                    coinsperc = query.GetInteger("COINS_PERC");
                    health += Upgrade1;
                    coinsperc += Upgrade2;
                }

                query.Release();

                // The HEALTH and COINS_PERC written here are the values read plus the upgrades,
                // for example COINS_PERC 100 plus an Upgrade2 of 10 gives 110.
                query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET HEALTH = " + health + ", COINS_PERC = " + coinsperc);
                
                query.Step();

                query.Release();
            }
            else
            {
                query = new SQLiteQuery(sqlDB, "Select COOLDOWN_PERC, RELOAD_PERC from T_PLAYER");
                
                int cooldownperc = 0;
                int reloadperc = 0;

                while (query.Step())
                {
                    cooldownperc = query.GetInteger("COOLDOWN_PERC");
                    reloadperc = query.GetInteger("RELOAD_PERC");
                    cooldownperc -= Upgrade1;
                    reloadperc -= Upgrade2;
                }

                query.Release();

                // Lowers both percentages by the upgrade values. There is no lower bound check, so
                // large upgrades can push them below zero.
                query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET COOLDOWN_PERC = " + cooldownperc + ", RELOAD_PERC = " + reloadperc);

                query.Step();

                query.Release();
            }
            return true;
        }
        catch
        {
            return false;
        }

    }

    /// <summary>
    /// Modify lock status for 1 powerup
    /// </summary>
    /// <param name="PowerUpName">PowerUp name</param> 
    /// <returns>true or false</returns>
    public static bool PurchasePowerUp(string PowerUpName)
    {
        // Sets both PURCHASED and UNLOCKED for every power-up row with this name. It returns true
        // even if no row matches.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS SET PURCHASED = 1 , UNLOCKED = 1 WHERE NAME = '" + EscapeText(PowerUpName) + "'");
            
            query.Step();

            query.Release();

            return true;
        }
        catch
        {
            return false;
        }

    }

    /// <summary>
    /// Modify the level status for 1 powerup
    /// </summary>
    /// <param name="PowerUpName">PowerUp name</param>
    /// <param name="Level">Level of Upgrade</param>
    /// <returns>true or false</returns>
    public static bool UpgradePowerUP(string PowerUpName, int Level)
    {
        // Stores Level as given. No check is made against T_POWERUPS_UPGRADE, so a level with no
        // upgrade row makes GetPowerupsInformation skip that power-up.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS SET LEVEL = " + Level + " WHERE NAME = '" + EscapeText(PowerUpName) + "'");
            query.Step();

            query.Release();

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Unlock 1 Powerup
    /// </summary>
    /// <param name="PowerUpName">PowerUp Name</param>
    /// <returns>true or false</returns>
    public static bool UnlockPowerUp(string PowerUpName)
    {
        // Sets only UNLOCKED for the named power-up and leaves PURCHASED unchanged, unlike
        // PurchasePowerUp.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS SET UNLOCKED = 1 WHERE NAME = '" + EscapeText(PowerUpName) + "'");

            query.Step();
            
            query.Release();

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Unlock powerup Slot
    /// </summary>
    /// <param name="SlotID">Pow Slot ID</param>
    /// <returns></returns>
    public static bool UnlockPowerUpSlot(int SlotID)
    {
        // Unlocks one power-up slot by ID and leaves its PUP_ID unchanged.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_POWERUPS_SLOTS SET UNLOCKED = 1 WHERE ID = " + SlotID.ToString());

            query.Step();
            
            query.Release();

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Unlock 1 weapon
    /// </summary>
    /// <param name="WeaponName">Weapon name</param>
    /// <returns>true or false</returns>
    public static bool UnlockWeapon(string WeaponName)
    {
        // Sets only UNLOCKED for the named weapon and leaves PURCHASED unchanged.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPONS SET UNLOCKED = 1 WHERE NAME = '" + EscapeText(WeaponName) + "'");
            query.Step();

            query.Release();

            return true;
        }
        catch
        {
            return false;
        }

    }

    /// <summary>
    /// Purchase and unlock 1 weapon
    /// </summary>
    /// <param name="WeaponName">Weapon name</param>
    /// <returns>true or false</returns>
    public static bool PurchaseWeapon(string WeaponName)
    {
        // Sets PURCHASED and UNLOCKED together, matching the way the reset restores weapon 1.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPONS SET PURCHASED = 1, UNLOCKED = 1 WHERE NAME = '" + EscapeText(WeaponName) + "'");
            query.Step();

            query.Release();
            return true;
        }
        catch
        {
            return false;
        }

    }

    /// <summary>
    /// Upgrade a weapon level
    /// </summary>
    /// <param name="WeaponName">Weapon name</param>
    /// <param name="Level">Level to Upgrade</param>
    /// <returns>true or false</returns>
    public static bool UpgradeWeapon(string WeaponName, int Level)
    {
        // Stores the weapon level as given. GetWeaponsInformation joins on this level, so a level
        // with no upgrade row leaves the weapon out of that result.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPONS SET LEVEL = " + Level + " WHERE NAME = '" + EscapeText(WeaponName) + "'");
           
            query.Step();
            
            query.Release();
            return true;
        }
        catch
        {
            return false;
        }

    }

    /// <summary>
    /// Unlock Holder Slot
    /// </summary>
    /// <param name="SlotID">Slot ID</param>
    /// <returns></returns>
    public static bool UnlockWeaponSlot(int SlotID)
    {
        // Unlocks one weapon slot by ID and leaves its WEAPON_ID unchanged.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_WEAPON_SLOTS SET UNLOCKED = 1 WHERE ID = " + SlotID.ToString());

            query.Step();

            query.Release();

            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Unlock new Level
    /// </summary>
    /// <param name="LevelID">Level ID</param>
    /// <param name="WorldID">World ID</param>
    /// <returns></returns>
    public static bool UnlockLevel(int LevelID, int WorldID)
    {
        // Matches on both level ID and world ID, the same pair SetLevelStars and GetLevelStars use
        // to find a level.
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_LEVELS SET IS_ACTIVE = 1 WHERE ID = " + LevelID.ToString() + " AND WORLD_ID = " + WorldID.ToString());

            query.Step();
            
            query.Release();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Unlock Monument based on number
    /// </summary>
    /// <param name="WorldID">World ID</param>
    /// <param name="Monument">Monument 1 or 2</param>
    /// <returns></returns>
    public static bool UnlockMonument(int WorldID, int Monument)
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();
            SQLiteQuery query;
            // Only 1 selects the first monument. Any other value, including 0 or 3, sets the
            // second.
            if (Monument == 1)
            {
                query = new SQLiteQuery(sqlDB, "UPDATE T_WORLDS SET FIRST_MONUMENT = 1 WHERE ID = " + WorldID.ToString());
            }
            else
            {
                query = new SQLiteQuery(sqlDB, "UPDATE T_WORLDS SET SECOND_MONUMENT = 1 WHERE ID = " + WorldID.ToString());
            }
            query.Step();
            
            query.Release();
            return true;
        }
        catch
        {
            return false;
        }
    }
    #endregion

    #region Armory Screen
    /// <summary>
    /// Gets the information about the Equipments and possible upgrades
    /// </summary>
    /// <returns>List of information</returns>
    public static List<DatabaseInformation.ArmoryEquipments> GetArmoryEquipmentsInformation()
    {
        // Returns every equipment row together with all of its upgrade levels. An exception is
        // logged and gives null.
        List<DatabaseInformation.ArmoryEquipments> lst_info = new List<DatabaseInformation.ArmoryEquipments>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Equipment is ordered by ID, so list position follows ID order.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "Select ID, NAME, LEVEL , PURCHASED from T_EQUIPMENTS  ORDER BY ID");

            while (query.Step())
            {
                DatabaseInformation.ArmoryEquipments ai = new DatabaseInformation.ArmoryEquipments();
                ai.id = query.GetInteger("ID");
                ai.name = query.GetString("NAME");
                ai.currentlevel = query.GetInteger("LEVEL");
                ai.purchased = Convert.ToBoolean(query.GetInteger("PURCHASED"));

                // One extra query runs per equipment, matching T_EQUIPMENTS_UPGRADE rows by the
                // equipment's ID. Each equipment can have several rows, one per level, returned in
                // database order because there is no ORDER BY.
                SQLiteQuery service_query = new SQLiteQuery(sqlDB, "SELECT LEVEL , UPGRADE1 , UPGRADE2 , COINS , GEMS FROM T_EQUIPMENTS_UPGRADE where ID = " + ai.id);

                ai.upgrades = new List<DatabaseInformation.ArmoryEquipmentsUpgrades>();

                while (service_query.Step())
                {
                    DatabaseInformation.ArmoryEquipmentsUpgrades aiu = new DatabaseInformation.ArmoryEquipmentsUpgrades();

                    aiu.level = service_query.GetInteger("LEVEL");
                    aiu.upgrade1 = service_query.GetInteger("UPGRADE1");
                    aiu.upgrade2 = service_query.GetInteger("UPGRADE2");
                    aiu.coins = service_query.GetInteger("COINS");
                    aiu.gems = service_query.GetInteger("GEMS");
                    ai.upgrades.Add(aiu);

                }

                // Released before the outer query steps to the next equipment, as in
                // GetWorldAndLevelLockInformation.
                service_query.Release();


                lst_info.Add(ai);
            }

            query.Release();

            return lst_info;
        }
        catch
        {
            Debug.Log("Error getting Armory weapons information");
        }
        return null;

    }


    /// <summary>
    /// Gets the information about the Weapons and possible upgrades
    /// </summary>
    /// <returns>List of information</returns>
    public static List<DatabaseInformation.ArmoryWeapons> GetArmoryWeaponsInformation()
    {
        // Returns every weapon with its full list of upgrade levels, for the armory view.
        // GetWeaponsInformation instead returns only the stats of the current level.
        List<DatabaseInformation.ArmoryWeapons> lst_info = new List<DatabaseInformation.ArmoryWeapons>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "Select wp.ID, wp.NAME, wp.UNLOCKED,wp.PURCHASED, wp.EQUIPPED, wp.LEVEL from T_WEAPONS wp ORDER BY wp.ID");

            while (query.Step())
            {
                DatabaseInformation.ArmoryWeapons wpi = new DatabaseInformation.ArmoryWeapons();
                wpi.id = query.GetInteger("ID");
                wpi.name = query.GetString("NAME");                
                wpi.currentlevel = query.GetInteger("LEVEL");
                wpi.unlocked = Convert.ToBoolean(query.GetInteger("UNLOCKED"));
                wpi.purchased = Convert.ToBoolean(query.GetInteger("PURCHASED"));
                wpi.equipped = Convert.ToBoolean(query.GetInteger("EQUIPPED"));

                // T_WEAPONS_UPGRADE is keyed by weapon ID plus level, so this query returns every
                // level row of the weapon, in database order.
                SQLiteQuery service_query = new SQLiteQuery(sqlDB, "SELECT wu.LEVEL , wu.AMMO , wu.CLIP, wu.RELOAD , wu.RADIUS , wu.DAMAGE, wu.COINS,wu.GEMS FROM T_WEAPONS_UPGRADE wu where wu.ID = " + wpi.id);

                wpi.upgrades = new List<DatabaseInformation.ArmoryWeaponsUpgrades>();

                while (service_query.Step())
                {                    
                    DatabaseInformation.ArmoryWeaponsUpgrades wpiu = new DatabaseInformation.ArmoryWeaponsUpgrades();

                    wpiu.level = service_query.GetInteger("LEVEL");
                    wpiu.ammo = service_query.GetInteger("AMMO");
                    wpiu.clip = service_query.GetInteger("CLIP");
                    // RELOAD, RADIUS and DAMAGE are read as double and narrowed to float, while
                    // AMMO and CLIP stay integers.
                    wpiu.reload = (float)service_query.GetDouble("RELOAD");
                    wpiu.radius = (float)service_query.GetDouble("RADIUS");
                    wpiu.damage = (float)service_query.GetDouble("DAMAGE");
                    wpiu.Coins = service_query.GetInteger("COINS");
                    wpiu.Gems = service_query.GetInteger("GEMS");
                    wpi.upgrades.Add(wpiu);

                }

                service_query.Release();
                

                lst_info.Add(wpi);
            }

            query.Release();

            return lst_info;
        }
        catch
        {
            Debug.Log("Error getting Armory weapons information");
        }
        return null;

    }
    /// <summary>
    /// Gets the information about the weapons at their current level
    /// </summary>
    /// <returns>List of information</returns>
    public static List<DatabaseInformation.Weapons> GetWeaponsInformation()
    {
        // Returns each weapon with the stats of its current level. An exception is logged and
        // gives null.
        List<DatabaseInformation.Weapons> lst_info = new List<DatabaseInformation.Weapons>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // The join matches the upgrade row on both ID and the weapon's current LEVEL, so each
            // weapon appears once with that level's stats. A weapon with no upgrade row for its
            // level is left out, and there is no ORDER BY.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "Select wp.ID, wp.NAME, wp.UNLOCKED,wp.PURCHASED, wp.EQUIPPED, wp.LEVEL, wu.AMMO , wu.CLIP, wu.RELOAD , wu.RADIUS , wu.DAMAGE, wu.COINS,wu.GEMS from T_WEAPONS wp, T_WEAPONS_UPGRADE wu where wu.ID = wp.ID AND wu.LEVEL = wp.LEVEL");

            while (query.Step())
            {
                DatabaseInformation.Weapons wp = new DatabaseInformation.Weapons();
                wp.id = query.GetInteger("ID");
                wp.name = query.GetString("NAME");
                wp.unlocked = Convert.ToBoolean(query.GetInteger("UNLOCKED"));
                wp.purchased = Convert.ToBoolean(query.GetInteger("PURCHASED"));
                wp.equipped = Convert.ToBoolean(query.GetInteger("EQUIPPED"));
                wp.level = query.GetInteger("LEVEL");
                wp.ammo = query.GetInteger("AMMO");
                wp.clip = query.GetInteger("CLIP");
                wp.reload = (float)query.GetDouble("RELOAD");
                wp.radius = (float)query.GetDouble("RADIUS");
                wp.damage = (float)query.GetDouble("DAMAGE");
                wp.Coins = query.GetInteger("COINS");
                wp.Gems = query.GetInteger("GEMS");

                lst_info.Add(wp);
            }

            query.Release();

            return lst_info;
        }
        catch
        {
            Debug.Log("Error getting weapons information");
        }
        return null;
    }

    /// <summary>
    /// Gets the information about the Power Ups and possible upgrades
    /// </summary>
    /// <returns>List of information</returns>
    public static List<DatabaseInformation.ArmoryPowerUps> GetArmoryPowerUpsInformation()
    {
        // Mirrors GetArmoryWeaponsInformation for power-ups: each power-up is returned with all of
        // its upgrade levels.
        List<DatabaseInformation.ArmoryPowerUps> lst_info = new List<DatabaseInformation.ArmoryPowerUps>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "Select p.ID, p.NAME, p.UNLOCKED,p.PURCHASED, p.EQUIPPED, p.LEVEL from T_POWERUPS p ORDER BY p.ID");

            while (query.Step())
            {
                DatabaseInformation.ArmoryPowerUps pi = new DatabaseInformation.ArmoryPowerUps();
                pi.id = query.GetInteger("ID");
                pi.name = query.GetString("NAME");
                pi.currentlevel = query.GetInteger("LEVEL");
                pi.unlocked = Convert.ToBoolean(query.GetInteger("UNLOCKED"));
                pi.purchased = Convert.ToBoolean(query.GetInteger("PURCHASED"));
                pi.equipped = Convert.ToBoolean(query.GetInteger("EQUIPPED"));

                // One query per power-up reads every level row of that power-up from
                // T_POWERUPS_UPGRADE.
                SQLiteQuery service_query = new SQLiteQuery(sqlDB, "SELECT pu.LEVEL , pu.COOLDOWN , pu.TIME, pu.ELEMENTS , pu.RADIUS, pu.COINS, pu.GEMS FROM T_POWERUPS_UPGRADE pu where pu.ID = " + pi.id);

                pi.upgrades = new List<DatabaseInformation.ArmoryPowerUpsUpgrades>();

                while (service_query.Step())
                {
                    DatabaseInformation.ArmoryPowerUpsUpgrades puu = new DatabaseInformation.ArmoryPowerUpsUpgrades();

                    puu.level = service_query.GetInteger("LEVEL");
                    puu.cooldown = (float)service_query.GetDouble("COOLDOWN");
                    puu.time = (float)service_query.GetDouble("TIME");
                    puu.elements = service_query.GetInteger("ELEMENTS");
                    puu.radius = (float)service_query.GetDouble("RADIUS");
                    puu.coins = service_query.GetInteger("COINS");
                    puu.gems = service_query.GetInteger("GEMS");

                    pi.upgrades.Add(puu);

                }

                service_query.Release();


                lst_info.Add(pi);
            }

            query.Release();

            return lst_info;
        }
        catch
        {
            Debug.Log("Error getting Armory Power Ups information");
        }
        return null;

    }

    /// <summary>
    /// Gets the information about the power ups at their current level
    /// </summary>
    /// <returns>List of information</returns>
    public static List<DatabaseInformation.PowerUps> GetPowerupsInformation()
    {
        List<DatabaseInformation.PowerUps> lst_info = new List<DatabaseInformation.PowerUps>();
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Like GetWeaponsInformation, the join on ID and LEVEL yields one row per power-up,
            // with current-level stats. A power-up whose level has no upgrade row is left out.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "Select p.ID, p.NAME, p.UNLOCKED,p.PURCHASED, p.EQUIPPED, p.LEVEL, pu.COOLDOWN , pu.TIME, pu.ELEMENTS , pu.RADIUS, pu.COINS, pu.GEMS from T_POWERUPS p, T_POWERUPS_UPGRADE pu where pu.ID = p.ID AND pu.LEVEL = p.LEVEL");
            
            while (query.Step())
            {
                DatabaseInformation.PowerUps pup = new DatabaseInformation.PowerUps();
                pup.id = query.GetInteger("ID");
                pup.name = query.GetString("NAME");
                pup.unlocked = Convert.ToBoolean(query.GetInteger("UNLOCKED"));
                pup.purchased = Convert.ToBoolean(query.GetInteger("PURCHASED"));
                pup.equipped = Convert.ToBoolean(query.GetInteger("EQUIPPED"));
                pup.level = query.GetInteger("LEVEL");
                pup.cooldown = (float)query.GetDouble("COOLDOWN");
                pup.time = (float)query.GetDouble("TIME");
                pup.elements = query.GetInteger("ELEMENTS");
                pup.radius = (float)query.GetDouble("RADIUS");
                pup.coins = query.GetInteger("COINS");
                pup.gems = query.GetInteger("GEMS");

                lst_info.Add(pup);
            }

            query.Release();

            return lst_info;
        }
        catch
        {
            Debug.Log("Error getting weapons information");
        }
        return null;
    }

    
    



#endregion

    #region Budget
    /// <summary>
    /// Set Coins and Gems for player
    /// </summary>
    /// <returns></returns>
    public static bool SetCoinsGems(int Coins, int Gems)
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Writes absolute values, unlike AddCoinsGems, which adds to the stored totals. There
            // is no WHERE clause, so every player row is set.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET COINS=" + Coins + ", GEMS=" + Gems);
            query.Step();
            query.Release();
            return true;
        }
        catch
        {
            return false;
        }
    }

    #endregion

    #region Level Stars

    /// <summary>
    /// Get Total Level Stars
    /// </summary>
    /// <returns></returns>
    public static int GetTotalStars()
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // SUM collapses all level rows into one result row aliased STARS, so a single Step is
            // enough.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT SUM(STARS) as 'STARS' from T_LEVELS");
            query.Step();
            int totalstar = query.GetInteger("STARS");
            query.Release();

            return totalstar;
        }
        catch
        {
            Debug.Log("Error getting Level Stars");
            // An exception gives 0, which callers cannot tell apart from a true total of zero
            // stars.
            return 0;
        }
    }

    /// <summary>
    /// Get World Level Stars
    /// </summary>
    /// <returns></returns>
    public static int GetWorldStars(int WorldID)
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Same as GetTotalStars, but restricted to one world's levels.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT SUM(STARS) as 'STARS' from T_LEVELS WHERE WORLD_ID = "+WorldID);
            query.Step();
            int totalstar = query.GetInteger("STARS");
            query.Release();

            return totalstar;
        }
        catch
        {
            Debug.Log("Error getting Level Stars");
            return 0;
        }
    }

    /// <summary>
    ///Set Level star amount
    /// </summary>
    /// <returns></returns>
    public static bool SetLevelStars(int Stars,int LevelID, int WorldID)
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();
            
            // Overwrites the stored stars with the given value. No comparison with the previous
            // value is made, so a lower score replaces a higher one.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_LEVELS SET STARS=" + Stars + " WHERE WORLD_ID =" + WorldID + " AND ID ="+LevelID);
            query.Step();
            
            query.Release();

            return true;
        }
        catch
        {
            return false;
        }
    }


    /// <summary>
    /// Reads the stars of one level, found by level ID and world ID. The result of Step is not
    /// checked before GetInteger, and an exception is logged and gives 0.
    /// </summary>
    public static int GetLevelStars(int LevelID,int WorldID)
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();

            SQLiteQuery query = new SQLiteQuery(sqlDB, "SELECT STARS FROM T_LEVELS WHERE WORLD_ID =" + WorldID + " AND ID =" + LevelID);
            query.Step();
            int star = query.GetInteger("STARS");
            query.Release();

            return star;
        }
        catch
        {
            Debug.Log("Error getting Level Stars");
            return 0;
        }
    }


    #endregion

    #region Rank/XP

    /// <summary>
    /// Set Coins, Gems, XP, Next XP and Rank of the player
    /// </summary>
    /// <returns></returns>
    public static bool SetCoindGemsXpDefault(int Coins, int Gems, int Xp,int NextXp,int Rank)
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Writes all five player fields as absolute values in one statement, with no WHERE
            // clause, so every player row is updated.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET COINS=" + Coins + ", GEMS=" + Gems + ", XP="+Xp + ", NEXT_XP="+NextXp + ", RANK="+Rank);
            query.Step();
            query.Release();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Set XP and Rank in the Player
    /// </summary>
    /// <returns></returns>
    public static bool SetXpRank(int Rank, int Xp,int NextXp)
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();

            // Sets rank, XP and the next XP threshold together, leaving coins and gems untouched.
            SQLiteQuery query = new SQLiteQuery(sqlDB, "UPDATE T_PLAYER SET RANK="+Rank+", XP=" + Xp +", NEXT_XP=" + NextXp);
            query.Step();
            query.Release();
            return true;
        }
        catch
        {
            return false;
        }
    }

    /// <summary>
    /// Gets Gift for Rank Up
    /// </summary>
    /// <returns></returns>
    public static List<DatabaseInformation.RankInfo> GetRankGifts()
    {
        try
        {
            SQLiteDB sqlDB = getDBFile();

            
            SQLiteQuery query = new SQLiteQuery(sqlDB, "Select * from T_RANK");

            // The list is built inside the try, and an exception is logged and gives null.
            List<DatabaseInformation.RankInfo> lst_rank = new List<DatabaseInformation.RankInfo>();

            // Only COINS and GEMS are read, so a reward's position in the list is its only link to
            // a rank. That position follows the database's row order, since the query has no ORDER
            // BY.
            while (query.Step())
            {
                DatabaseInformation.RankInfo ri = new DatabaseInformation.RankInfo();
                ri.coins = query.GetInteger("COINS");
                ri.gems = query.GetInteger("GEMS");

                lst_rank.Add(ri);
            }
            query.Release();

            return lst_rank;
        }
        catch
        {
            Debug.Log("Error getting Rank Information");
            return null;
        }
    }


    #endregion

    /// <summary>
    /// Reads the explosive placements for one world and level as positions. There is no try block
    /// here, so a missing database object, a non-numeric ID string or a query error reaches the
    /// caller instead of becoming null. The parameters come in world-then-level order, the reverse
    /// of GetWavesByLevel.
    /// </summary>
    public static List<DatabaseInformation.ExposiveElements> GetExplosiveElements(string World_ID , string Level_ID)
    {
        SQLiteDB sqlDB = getDBFile();


        // Both string IDs are converted to ints before they enter the SQL, and a null string
        // becomes 0.
        SQLiteQuery query = new SQLiteQuery(sqlDB, "Select * from T_EXPLOSIVES Where WORLD_ID ="+Convert.ToInt32(World_ID) + " AND LEVEL_ID ="+Convert.ToInt32(Level_ID));


        List<DatabaseInformation.ExposiveElements> lst_exp = new List<DatabaseInformation.ExposiveElements>();

        while (query.Step())
        {
            DatabaseInformation.ExposiveElements ee = new DatabaseInformation.ExposiveElements();
            ee.world_id = query.GetInteger("WORLD_ID");
            ee.level_id = query.GetInteger("LEVEL_ID");
            float x = (float)query.GetDouble("POS_X");
            float y = (float)query.GetDouble("POS_Y");
            float z = (float)query.GetDouble("POS_Z");
            // The three stored coordinates are combined into one Vector3, narrowed from double to
            // float.
            ee.position = new Vector3(x, y, z);
            lst_exp.Add(ee);
        }
        // Reached only when no row throws. An exception during the loop leaves this query
        // unreleased as it propagates.
        query.Release();

        return lst_exp;
    }
}
