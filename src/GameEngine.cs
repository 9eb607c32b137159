using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Runs one level: sets it up from its database row, waits for the loadout and the bird tutorial,
/// plays the waves in T_WAVE_ORDER order, then the boss, and ends won or lost.
/// </summary>
public class GameEngine : MonoBehaviour
{
    public static GameEngine gameEngineInst;

    // Prefabs, found by name: a bird's prefab is named as the bird, a boss's as its T_BIRDS row.
    public List<GameObject> birdPrefabs;
    public GameObject bossPrefab;
    public GameObject miniBossPrefab;
    public GameObject explosivePrefab;
    public GameObject cratePrefab;

    public GameObject cinematicUp, cinematicDown;
    public GameObject birdsTutorial;
    public GameObject ammoStatus;
    public GameObject winRoot, loseRoot, frenzyRoot;
    public GameObject newItem;

    public int level_index, world_index, wave_index;

    public List<DatabaseInformation.Weapons> weaponsInformation;
    public List<DatabaseInformation.PowerUps> powerUpsInformation;
    public List<DatabaseInformation.Holders> weaponsHoldersInformation;
    public List<DatabaseInformation.Holders> powerUpsHoldersInformation;

    public bool waitWeaponSelection = true, waitForTutorial = true;
    public bool birdWaveFlow = true;
    public float minimunSpawnRange, maximumSpawnRange;

    public bool gameRunning, bossDead, revived, ammoRecharges;
    public int multiKill, frenzyBirds;
    public int currentStars, previouseStars;

    private DatabaseInformation.LevelInfo levelInformation;
    private List<DatabaseInformation.PlaneInfo> planes;
    private bool playerDead;

    private void Awake()
    {
        // Set before any OnEnable of the scene reads them (loadout screen, LevelLabel, ...).
        gameEngineInst = this;
        level_index = GameInfomration.gameInfomrationInst.Level - 1;
        world_index = GameInfomration.gameInfomrationInst.world;

        weaponsInformation = DatabaseGetter.GetWeaponsInformation();
        powerUpsInformation = DatabaseGetter.GetPowerupsInformation();
        weaponsHoldersInformation = DatabaseGetter.GetWeaponsHolders();
        powerUpsHoldersInformation = DatabaseGetter.GetPowerUpsHolders();
    }

    IEnumerator Start()
    {
        foreach (DatabaseInformation.LevelInfo level in DatabaseGetter.GetLevelsInformation(world_index))
        {
            if (level.id == level_index + 1)
            {
                levelInformation = level;
                break;
            }
        }

        // CameraBehavior keeps the rest pose that the egg shakes return to, so it gets the new one.
        Camera.main.transform.position = new Vector3(levelInformation.cam_pos_x, levelInformation.cam_pos_y, levelInformation.cam_pos_z);
        Camera.main.transform.rotation = Quaternion.Euler(levelInformation.cam_rot_x, levelInformation.cam_rot_y, levelInformation.cam_rot_z);
        if (Camera.main.GetComponent<CameraBehavior>() != null)
        {
            Camera.main.GetComponent<CameraBehavior>().camPosition = Camera.main.transform.position;
            Camera.main.GetComponent<CameraBehavior>().camRotation = Camera.main.transform.rotation;
        }

        minimunSpawnRange = levelInformation.range[0];
        maximumSpawnRange = levelInformation.range[1];
        previouseStars = DatabaseGetter.GetLevelStars(level_index + 1, world_index);
        planes = DatabaseGetter.GetPlanesByLevel((level_index + 1).ToString());

        foreach (DatabaseInformation.ExposiveElements explosive in DatabaseGetter.GetExplosiveElements(world_index.ToString(), (level_index + 1).ToString()))
        {
            Instantiate(explosivePrefab, explosive.position, explosivePrefab.transform.rotation);
        }

        // DayTime sets its instance in its own Start.
        yield return null;
        DayTime.dayTimeInst.SetDayTime(levelInformation.timeOfDay);

        while (waitWeaponSelection)
            yield return null;

        birdsTutorial.SetActive(true);
        birdsTutorial.GetComponent<BirdsTutorial>().DisplayTutorial();

        while (waitForTutorial)
            yield return null;

        // The loadout screen has saved the holders again, so they are read back before handing on.
        weaponsHoldersInformation = DatabaseGetter.GetWeaponsHolders();
        powerUpsHoldersInformation = DatabaseGetter.GetPowerUpsHolders();

        Player.PlayerInst.SetHoldersWeapons(HoldersIDs(weaponsHoldersInformation));
        PowerUp.PowerUPInst.SetHoldersPoweUps(HoldersIDs(powerUpsHoldersInformation));
        PowerUp.PowerUPInst.LockUnlockPowerUp();
        PowerUp.PowerUPInst.UpdatePowerUps();

        gameRunning = true;

        List<DatabaseInformation.WavesInfo> waves = DatabaseGetter.GetWavesByLevel((level_index + 1).ToString(), world_index.ToString());
        List<string> wavesOrder = DatabaseGetter.GetWavesOrderByLevel((level_index + 1).ToString(), world_index.ToString());

        for (int i = 0; i < wavesOrder.Count; i++)
        {
            foreach (DatabaseInformation.WavesInfo wave in waves)
            {
                if (wave.birds_pool != null && wave.id == System.Convert.ToInt32(wavesOrder[i]))
                {
                    wave_index = i + 1;
                    ammoStatus.SetActive(false);
                    ammoStatus.SetActive(true);

                    yield return StartCoroutine(CoSpawnWave(wave));

                    while (GameObject.FindGameObjectsWithTag("Birds").Length > 0)
                        yield return null;
                    break;
                }
            }
        }

        if (levelInformation.boss_level || levelInformation.mini_boss_level)
        {
            GameObject bossObject = levelInformation.mini_boss_level ? miniBossPrefab : bossPrefab;
            DatabaseInformation.BirdsInfo bossInfo = DatabaseGetter.GetBirdInformation(bossObject.name);

            bossDead = false;
            bossObject = Instantiate(bossObject, bossObject.transform.position, bossObject.transform.rotation) as GameObject;
            bossObject.GetComponent<Boss>().CreateBoss(levelInformation.mini_boss_level, FarPlane(), bossInfo.id, bossInfo.health, bossInfo.damage, bossInfo.speed, bossInfo.name, bossInfo.reload, bossInfo.coins, bossInfo.gems, bossInfo.xp, cinematicUp, cinematicDown);
            bossObject.GetComponent<Boss>().StartBoss();

            // The boss turns birdWaveFlow on when it calls birds; they come from the level's waves.
            List<DatabaseInformation.BirdsInfo> birdsPool = new List<DatabaseInformation.BirdsInfo>();
            foreach (DatabaseInformation.WavesInfo wave in waves)
            {
                if (wave.birds_pool != null)
                    birdsPool.AddRange(wave.birds_pool);
            }
            StartCoroutine(CoBossBirds(birdsPool));

            while (!bossDead)
                yield return null;

            // The boss explodes and escapes before the level is complete.
            yield return new WaitForSeconds(4f);
        }

        // A death at the very end waits for the revive or stays game over.
        while (playerDead)
            yield return null;

        gameRunning = false;
        LevelComplete();
    }

    private List<int> HoldersIDs(List<DatabaseInformation.Holders> Holders)
    {
        List<int> ids = new List<int>();
        foreach (DatabaseInformation.Holders holder in Holders)
        {
            ids.Add(holder.unlocked ? holder.weaponid : 0);
        }
        return ids;
    }

    /// <summary>
    /// Spawns the birds of a wave, each of them number times, one every Random.Range(minimum,
    /// maximum) seconds while birdWaveFlow is on. The wave's crate falls halfway through.
    /// </summary>
    IEnumerator CoSpawnWave(DatabaseInformation.WavesInfo Wave)
    {
        List<DatabaseInformation.BirdsInfo> birds = new List<DatabaseInformation.BirdsInfo>();
        foreach (DatabaseInformation.BirdsInfo bird in Wave.birds_pool)
        {
            for (int i = 0; i < bird.number; i++)
                birds.Add(bird);
        }

        for (int i = 0; i < birds.Count; i++)
        {
            yield return new WaitForSeconds(Random.Range(minimunSpawnRange, maximumSpawnRange));

            while (!birdWaveFlow)
                yield return null;

            SpawnBird(birds[i]);

            if (i == birds.Count / 2)
            {
                GameObject crate = Instantiate(cratePrefab) as GameObject;
                crate.GetComponent<Crate>().Create(FarPlane());
            }
        }
    }

    IEnumerator CoBossBirds(List<DatabaseInformation.BirdsInfo> BirdsPool)
    {
        while (!bossDead)
        {
            if (birdWaveFlow && BirdsPool.Count > 0)
            {
                SpawnBird(BirdsPool[Random.Range(0, BirdsPool.Count)]);
                yield return new WaitForSeconds(Random.Range(minimunSpawnRange, maximumSpawnRange));
            }
            else
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Places the bird's prefab just outside the left or right edge of the view, at the depth of
    /// one of the level's planes, and gives it the bird's stats.
    /// </summary>
    private void SpawnBird(DatabaseInformation.BirdsInfo Bird)
    {
        foreach (GameObject birdPrefab in birdPrefabs)
        {
            if (birdPrefab.name == Bird.name)
            {
                float depth = Mathf.Abs(Vector3.Distance(Camera.main.transform.position, RandomPlane()));
                float side = Random.Range(0, 2) == 0 ? -0.1f : 1.1f;
                Vector3 position = Camera.main.ViewportToWorldPoint(new Vector3(side, Random.Range(0.5f, 0.9f), depth));

                GameObject newBird = Instantiate(birdPrefab, position, birdPrefab.transform.rotation) as GameObject;

                Birds bird = newBird.GetComponent<Birds>();
                bird.speed = Bird.speed;
                bird.health = Bird.health;
                bird.can_shoot = Bird.can_shoot;
                bird.damage = Bird.damage;
                bird.reload = Bird.reload;
                bird.coins = Bird.coins;
                bird.gems = Bird.gems;
                bird.xp = Bird.xp;
                bird.frenzy_level = levelInformation.frenzy_level;

                if (newBird.GetComponentInChildren<WaveMvt>() != null)
                    newBird.GetComponentInChildren<WaveMvt>().StartParent(Bird.wavy_mvt, Bird.wave_difficulty, Bird.wave_location);
                break;
            }
        }
    }

    /// <summary>
    /// A random plane of the level; 30 units ahead of the camera when the level has none.
    /// </summary>
    private Vector3 RandomPlane()
    {
        if (planes == null || planes.Count == 0)
            return Camera.main.transform.position + Camera.main.transform.forward * 30f;

        DatabaseInformation.PlaneInfo plane = planes[Random.Range(0, planes.Count)];
        return new Vector3(plane.pos_x, plane.pos_y, plane.pos_z);
    }

    /// <summary>
    /// The plane farthest from the camera, where crates and bosses appear.
    /// </summary>
    private Vector3 FarPlane()
    {
        if (planes == null || planes.Count == 0)
            return Camera.main.transform.position + Camera.main.transform.forward * 30f;

        Vector3 farPlane = Camera.main.transform.position;
        foreach (DatabaseInformation.PlaneInfo plane in planes)
        {
            Vector3 position = new Vector3(plane.pos_x, plane.pos_y, plane.pos_z);
            if (Vector3.Distance(Camera.main.transform.position, position) > Vector3.Distance(Camera.main.transform.position, farPlane))
                farPlane = position;
        }
        return farPlane;
    }

    private void Update()
    {
        if (gameRunning && !playerDead && PlayerInfomration.playerInformationInst.health <= 0)
        {
            // The game stops under the lose screen; ReviveStatus counts down in real time.
            playerDead = true;
            gameRunning = false;
            Time.timeScale = 0;
            loseRoot.SetActive(true);
        }
    }

    /// <summary>
    /// Called by the revive button: once per level, the player comes back at full health under a
    /// freeze and play goes on.
    /// </summary>
    public void Revive()
    {
        if (!playerDead || revived)
            return;

        revived = true;
        playerDead = false;
        loseRoot.SetActive(false);
        Time.timeScale = 1;

        PlayerInfomration.playerInformationInst.SetHealthToMax();

        foreach (DatabaseInformation.PowerUps powerUp in powerUpsInformation)
        {
            if (powerUp.id == 1)
                PowerUp.PowerUPInst.ReviveFreeze(powerUp.time);
        }

        gameRunning = true;
    }

    private void OnDestroy()
    {
        // Leaving the scene from the lose screen must not carry its pause into the next one.
        Time.timeScale = 1;
    }

    /// <summary>
    /// Saves the result and shows the win screen, or the frenzy screen on a frenzy level.
    /// </summary>
    private void LevelComplete()
    {
        PlayerInfomration player = PlayerInfomration.playerInformationInst;

        if (levelInformation.frenzy_level)
        {
            SaveCoinsGemsXp();
            frenzyRoot.SetActive(true);
            frenzyRoot.GetComponentInChildren<FenzyLevel>().CountNumberofBirds();
            return;
        }

        // UIStarSystem's rule: star 2 at half health, star 3 at full health.
        currentStars = 1;
        if (player.health >= player.maxHealth / 2)
            currentStars = 2;
        if (player.health == player.maxHealth)
            currentStars = 3;

        // The rewards that UIStarSystem's labels show: a star earned before pays less and no gems.
        player.coinsLevel += previouseStars > 0 ? 250 : 500;
        if (currentStars > 1)
        {
            player.coinsLevel += previouseStars > 1 ? 500 : 1500;
            if (previouseStars < 2)
                player.gemsLevel += 1;
        }
        if (currentStars > 2)
        {
            player.coinsLevel += previouseStars > 2 ? 1000 : 3000;
            if (previouseStars < 3)
                player.gemsLevel += 2;
        }

        if (currentStars > previouseStars)
            DatabaseGetter.SetLevelStars(currentStars, level_index + 1, world_index);

        DatabaseGetter.UnlockLevel(level_index + 2, world_index);

        if (levelInformation.mini_boss_level)
            DatabaseGetter.UnlockMonument(world_index, 1);
        if (levelInformation.boss_level)
            DatabaseGetter.UnlockMonument(world_index, 2);

        UnlockItems();
        SaveCoinsGemsXp();

        winRoot.SetActive(true);
    }

    /// <summary>
    /// The first completion of some world 1 levels unlocks an item, shown on the new-item card.
    /// </summary>
    private void UnlockItems()
    {
        UnlockedItems unlockedItem = newItem.GetComponent<UnlockedItems>();
        unlockedItem.SetAvailableItem(false);

        if (world_index == 1 && previouseStars == 0)
        {
            if (level_index + 1 == 1)
            {
                DatabaseGetter.UnlockWeapon("ShotGun");
                DatabaseGetter.UnlockWeaponSlot(2);
                unlockedItem.SetAvailableItem(true, "ShotGun", true);
            }
            else if (level_index + 1 == 2)
            {
                DatabaseGetter.UnlockPowerUp("Freeze");
                DatabaseGetter.UnlockPowerUpSlot(1);
                unlockedItem.SetAvailableItem(true, "Freeze", false);
            }
            else if (level_index + 1 == 4)
            {
                DatabaseGetter.UnlockWeapon("Rifle");
                DatabaseGetter.UnlockWeaponSlot(3);
                unlockedItem.SetAvailableItem(true, "Rifle", true);
            }
            else if (level_index + 1 == 6)
            {
                DatabaseGetter.UnlockPowerUp("Homing");
                unlockedItem.SetAvailableItem(true, "Homing", false);
            }
            else if (level_index + 1 == 9)
            {
                DatabaseGetter.UnlockPowerUp("Shield");
                unlockedItem.SetAvailableItem(true, "Shield", false);
            }
            else if (level_index + 1 == 12)
            {
                DatabaseGetter.UnlockPowerUp("ABomb");
                unlockedItem.SetAvailableItem(true, "ABomb", false);
            }
        }

        // The card reads the item's price and purchase state from these lists.
        weaponsInformation = DatabaseGetter.GetWeaponsInformation();
        powerUpsInformation = DatabaseGetter.GetPowerupsInformation();
    }

    private void SaveCoinsGemsXp()
    {
        PlayerInfomration player = PlayerInfomration.playerInformationInst;
        DatabaseGetter.SetCoinsGems(player.CoinsWithPerc(), player.TotalGems());
        DatabaseGetter.SetXpRank(player.rank, player.xp, player.nextXp);
    }
}
