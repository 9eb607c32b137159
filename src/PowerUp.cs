/*
 * Runs the two equipped power-up slots for freeze, homing missiles, shield and bomb, identified by
 * ids 1 to 4. Start and UpdatePowerUps copy each power-up's stored level, cooldown, duration and
 * element count into one struct per id and light the upgrade pips on the matching icons.
 * SetHoldersPoweUps puts ids into the two slots and draws their icons; PlayPowerUP then casts a
 * slot's power-up when that slot is ready and starts a cooldown coroutine that blocks the slot and
 * animates its fill. Effects run as string-named coroutines so they can be stopped by name, and
 * the freeze changes the global Time.timeScale while it lasts.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PowerUp : MonoBehaviour
{

    /// <summary>
    /// Expanding rings animated by CoFreeze and CoShockWave.
    /// </summary>
    public UISprite shockWave, afterShockWave;

    /// <summary>
    /// freezeUI and homingMissileUI are the widgets driven by the first and second slot's cooldown
    /// coroutines, whichever power-up each slot holds.
    /// </summary>
    public GameObject homingMissle, freezeUI,
                      homingMissileUI;

    public GameObject shield;
    public GameObject aBomb;

    /// <summary>
    /// Index 0 is the first slot's icon and index 1 the second's; SetHoldersPowerUpsIcons and
    /// LockUnlockPowerUp rely on that order.
    /// </summary>
    public GameObject[] powerUpsUI;

    public static PowerUp PowerUPInst;

    public AudioClip sound_Freeze;
    public AudioClip sound_PUPReady;
    public AudioClip sound_Shield;

    /// <summary>
    /// Per-power-up settings from the database. The four instances are fields, so SetParameters
    /// called on them changes the stored value in place rather than a copy.
    /// </summary>
    struct PowerupStat
    {
        public string name;
        public bool unlocked;
        public bool equipped;
        public int level;
        public float cooldown;
        public float time;
        public int elements;
        public float radius;


        /// <summary>
        /// Elements and Radius default to 0, which is what the freeze gets, since its calls leave
        /// them out.
        /// </summary>
        public void SetParameters(string Name, bool Unlocked, bool Equipped, int Level, float Cooldown, float TimeD, int Elements = 0, float Radius = 0)
        {
            name = Name;
            unlocked = Unlocked;
            equipped = Equipped;
            level = Level;
            cooldown = Cooldown;
            time = TimeD;
            elements = Elements;
            radius = Radius;
        }
    }

    private float time, cooldown;

    /// <summary>
    /// Power-up id held by each slot; 0 means the slot is empty.
    /// </summary>
    private int powerUpHolder1;
    private int powerUpHolder2;


    /// <summary>
    /// Readiness of the first and second slot respectively, cleared and restored by the matching
    /// cooldown coroutine.
    /// </summary>
    private bool freeze_ready = true, homingMissile_ready = true;

    private PowerupStat freeze_stats;
    private PowerupStat homingMissle_stats;
    private PowerupStat shield_stats;
    private PowerupStat aBomb_stats;

    /// <summary>
    /// Ids other than 1 to 4 are ignored; if an id appears twice, the later entry's values remain.
    /// </summary>
    private void Start()
    {
        PowerUPInst = this;

        List<DatabaseInformation.PowerUps> powerUpInfo = DatabaseGetter.GetPowerupsInformation();

        foreach (DatabaseInformation.PowerUps powerUp in powerUpInfo)
        {
            switch (powerUp.id)
            {
                case 1:
                    freeze_stats.SetParameters(powerUp.name, powerUp.unlocked, powerUp.equipped, powerUp.level, powerUp.cooldown, powerUp.time);
                    SetupPUPUpgrade(freeze_stats.name, freeze_stats.level);
                    break;
                case 2:
                    homingMissle_stats.SetParameters(powerUp.name, powerUp.unlocked, powerUp.equipped, powerUp.level, powerUp.cooldown, powerUp.time, powerUp.elements, powerUp.radius);
                    SetupPUPUpgrade(homingMissle_stats.name, homingMissle_stats.level);
                    break;
                case 3:
                    shield_stats.SetParameters(powerUp.name, powerUp.unlocked, powerUp.equipped, powerUp.level, powerUp.cooldown, powerUp.time, powerUp.elements, powerUp.radius);
                    SetupPUPUpgrade(shield_stats.name, shield_stats.level);
                    break;
                case 4:
                    aBomb_stats.SetParameters(powerUp.name, powerUp.unlocked, powerUp.equipped, powerUp.level, powerUp.cooldown, powerUp.time, powerUp.elements, powerUp.radius);
                    SetupPUPUpgrade(aBomb_stats.name, aBomb_stats.level);
                    break;
            }
        }


    }

    #region Setup PowerUps / Animations
    /// <summary>
    /// For LevelID 2 to 4, turns on the pips Upgrade2 up to that level on every icon whose current
    /// sprite name contains PowerUpName, under both the selected-on and selected-off children.
    /// Level 1 and levels above 4 change nothing, and pips are only switched on, never off.
    /// Matching uses the sprite names the icons carry at the time of the call.
    /// </summary>
    private void SetupPUPUpgrade(string PowerUpName, int LevelID)
    {
        if (LevelID != 1)
        {
            foreach (GameObject PowerUpUI in powerUpsUI)
            {
                if (PowerUpUI.gameObject.GetComponent<UISprite>().spriteName.Contains(PowerUpName))
                {
                    for (int i = 0; i < PowerUpUI.transform.childCount; i++)
                    {
                        if ((PowerUpUI.transform.GetChild(i).name.Contains("Upgrades_Off_Selected")) || PowerUpUI.transform.GetChild(i).name.Contains("Upgrades_On_Selected"))
                        {
                            if (LevelID == 2)
                            {
                                PowerUpUI.transform.GetChild(i).FindChild("Upgrade2").gameObject.SetActive(true);
                            }
                            else if (LevelID == 3)
                            {
                                PowerUpUI.transform.GetChild(i).FindChild("Upgrade2").gameObject.SetActive(true);
                                PowerUpUI.transform.GetChild(i).FindChild("Upgrade3").gameObject.SetActive(true);
                            }
                            else if (LevelID == 4)
                            {
                                PowerUpUI.transform.GetChild(i).FindChild("Upgrade2").gameObject.SetActive(true);
                                PowerUpUI.transform.GetChild(i).FindChild("Upgrade3").gameObject.SetActive(true);
                                PowerUpUI.transform.GetChild(i).FindChild("Upgrade4").gameObject.SetActive(true);
                            }
                        }
                    }
                }
            }
        }
    }
    #endregion

    #region PowerUps Setup
    /// <summary>
    /// Cast helpers for the first and second slot; each passes its slot's id and tells PlayPowerUP
    /// which readiness flag applies.
    /// </summary>
    private void PowerUp1()
    {
        PlayPowerUP(powerUpHolder1, true);
    }

    private void PowerUp2()
    {
        PlayPowerUP(powerUpHolder2, false);
    }

    /// <summary>
    /// Starts the freeze effect for the given time without checking readiness or starting a
    /// cooldown.
    /// </summary>
    public void ReviveFreeze(float time)
    {
        StartCoroutine("CoFreeze", time);
    }

    /// <summary>
    /// Takes the slot's readiness flag, casts the power-up for ID when ready, and takes its
    /// cooldown. readyForCast is a local copy, so the slot is only blocked once the cooldown
    /// coroutine clears the field. Freeze also reloads all weapons at once; the missiles use the
    /// element count as the number of missiles, and the bomb passes it to Armageddon. A cast with a
    /// stored cooldown of 0 starts no cooldown either.
    /// </summary>
    public void PlayPowerUP(int ID, bool FirstPowerUp)
    {
        float cd = 0;

        bool readyForCast = false;

        if (FirstPowerUp)
            readyForCast = freeze_ready;
        else
            readyForCast = homingMissile_ready;

        switch (ID)
        {
            case 1:
                if (readyForCast)
                {
                    NGUITools.PlaySound(sound_Freeze);

                    Player.PlayerInst.InstantReloadAllWeapons();
                    readyForCast = false;
                    StartCoroutine("CoFreeze", freeze_stats.time);
                    cd = freeze_stats.cooldown;
                }
                break;
            case 2:
                if (readyForCast)
                {
                    readyForCast = false;
                    StartCoroutine("HomingMissle", homingMissle_stats.elements);
                    cd = homingMissle_stats.cooldown;
                }
                break;
            case 3:
                if (readyForCast)
                {
                    NGUITools.PlaySound(sound_Shield);

                    readyForCast = false;
                    StartCoroutine("CoShield", shield_stats.time);
                    cd = shield_stats.cooldown;
                }
                break;
            case 4:
                if (readyForCast)
                {
                    readyForCast = false;
                    aBomb.GetComponent<Armageddon>().ActivateABomb(aBomb_stats.elements);
                    cd = aBomb_stats.cooldown;
                }
                break;
        }

        // Nothing was cast when the slot was not ready or the id was unknown: no cooldown.
        if (cd == 0)
            return;

        if (FirstPowerUp)
            StartCoroutine("AnimateFreezeCooldown", cd);
        else
            StartCoroutine("AnimateHomingMissileCooldown", cd);
    }


    /// <summary>
    /// Makes the player immune for the whole effect. The shield grows by 0.4 per frame until its x
    /// scale reaches 4.8, eases back by 0.05 per frame to 4.3 or less, and holds for ShieldDelay
    /// seconds of scaled time. It is then hidden at zero scale, so the next cast grows from
    /// nothing.
    /// </summary>
    IEnumerator CoShield(float ShieldDelay)
    {
        PlayerInfomration.playerInformationInst.TakeDamage = false;

        Vector3 expand = new Vector3(0.4f, 0.4f, 0.4f);
        shield.SetActive(true);

        while (shield.transform.localScale.x < 4.8)
        {
            shield.transform.localScale += expand;
            yield return null;
        }

        expand = new Vector3(0.05f, 0.05f, 0.05f);

        while (shield.transform.localScale.x > 4.3f)
        {
            shield.transform.localScale -= expand;
            yield return null;
        }

        yield return new WaitForSeconds(ShieldDelay);
        shield.transform.localScale = Vector3.zero;
        shield.SetActive(false);
        PlayerInfomration.playerInformationInst.TakeDamage = true;
    }

    /// <summary>
    /// Grows both rings by 2 every 0.05 s. From 0.2, the shock wave passes 10 at 10.2 on the fifth
    /// step, which brings in the after wave, and stops at 16.2. Time then slows and the rings creep
    /// through CoShockWave; afterwards they resume the big steps until the shock wave passes 25 and
    /// the after wave 30, each hidden when done.
    /// </summary>
    IEnumerator CoFreeze(float FreezeDelay)
    {
        shockWave.gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
        afterShockWave.gameObject.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

        Vector3 expand = new Vector3(2f, 2f, 2f);


        shockWave.gameObject.SetActive(true);

        while (shockWave.gameObject.transform.localScale.x <= 15)
        {
            yield return new WaitForSeconds(0.05f);
            shockWave.gameObject.transform.localScale += expand;

            if (shockWave.gameObject.transform.localScale.x > 10)
            {
                if (!afterShockWave.gameObject.activeSelf)
                    afterShockWave.gameObject.SetActive(true);

                afterShockWave.gameObject.transform.localScale += expand;
            }


        }

        // Slows the whole game, including cooldown fills and other scripts, to 0.3 until the wait
        // below ends.
        Time.timeScale = 0.3f;

        StartCoroutine("CoShockWave");
        // WaitForSeconds counts scaled time, so waiting FreezeDelay × 0.3 at a scale of 0.3 lasts
        // about FreezeDelay real seconds; e.g. 5 gives 1.5 game seconds, about 5 real ones.
        yield return new WaitForSeconds(FreezeDelay * Time.timeScale);
        Time.timeScale = 1;

        // Stops the slow creep, started by name above, before the rings expand again.
        StopCoroutine("CoShockWave");

        while (shockWave.gameObject.transform.localScale.x <= 25)
        {
            yield return new WaitForSeconds(0.05f);
            shockWave.gameObject.transform.localScale += expand;

            if (shockWave.gameObject.transform.localScale.x > 10)
            {
                if (!afterShockWave.gameObject.activeSelf)
                    afterShockWave.gameObject.SetActive(true);

                afterShockWave.gameObject.transform.localScale += expand;
            }
        }
        shockWave.gameObject.SetActive(false);

        while (afterShockWave.gameObject.transform.localScale.x <= 30)
        {
            yield return new WaitForSeconds(0.05f);
            afterShockWave.gameObject.transform.localScale += expand;
        }
        afterShockWave.gameObject.SetActive(false);
    }

    /// <summary>
    /// Per-frame growth of 0.05 for both rings during the slow phase; it ends on its own if the
    /// shock wave passes 30 first.
    /// </summary>
    IEnumerator CoShockWave()
    {
        Vector3 expand = new Vector3(0.05f, 0.05f, 0.05f);

        while (shockWave.gameObject.transform.localScale.x <= 30f)
        {
            shockWave.gameObject.transform.localScale += expand;
            afterShockWave.gameObject.transform.localScale += expand;

            yield return null;
        }
    }

    /// <summary>
    /// Collects active, visible, collidable birds plus the first object tagged Boss, if there is
    /// one, keyed by distance from the main camera so the list sorts nearest first. Distances are
    /// keys, so each must be unique, since SortedList.Add throws on a repeated key. The missile
    /// count is capped at the number of targets, and one missile leaves every 0.1 s from just below
    /// the camera, aimed at the next nearest target.
    /// </summary>
    IEnumerator HomingMissle(int MissleNumber)
    {



        SortedList<float, GameObject> closesBirds = new SortedList<float, GameObject>();

        foreach (GameObject bird in GameObject.FindGameObjectsWithTag("Birds"))
        {
            if (bird.activeSelf && bird.renderer.isVisible && bird.collider.enabled)
            {
                float distance = Vector3.Distance(Camera.main.transform.position, bird.transform.position);
                closesBirds.Add(distance, bird);
            }
        }

        GameObject availableBoss = GameObject.FindGameObjectWithTag("Boss");
        if (availableBoss != null)
        {
            float distance = Vector3.Distance(Camera.main.transform.position, availableBoss.transform.position);
            closesBirds.Add(distance, availableBoss);
        }

        if (closesBirds.Count < MissleNumber)
        {
            MissleNumber = closesBirds.Count;
        }

        for (int i = 0; i < MissleNumber; i++)
        {
            yield return new WaitForSeconds(0.1f);
            GameObject Missle = Instantiate(homingMissle, Camera.main.transform.position - new Vector3(0f, 0.5f, 0f), homingMissle.transform.rotation) as GameObject;
            Missle.GetComponent<HomingMissle>().LaunchMissle(closesBirds.Values[i]);
        }

        yield return null;
    }

    //Animations
    IEnumerator AnimateFreezeCooldown(float Cooldown)
    {
        freeze_ready = false;

        freezeUI.GetComponent<UISprite>().spriteName = freezeUI.GetComponent<UISprite>().spriteName.Replace("On", "Off");

        freezeUI.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(false);
        freezeUI.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(true);

        float i = 0;
        float rate = 1 / (Cooldown * PlayerInfomration.playerInformationInst.cooldown_perc);

        while (i <= 1)
        {
            i += rate * Time.deltaTime;

            freezeUI.transform.FindChild("Cooldown").gameObject.GetComponent<UISprite>().fillAmount = Mathf.Lerp(0, 1, i);

            yield return new WaitForSeconds(rate * Time.deltaTime);
        }

        freeze_ready = true;
        freezeUI.GetComponent<UISprite>().spriteName = freezeUI.GetComponent<UISprite>().spriteName.Replace("Off", "On");

        freezeUI.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(true);
        freezeUI.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(false);

        Debug.Log("Freeze Finished");

        NGUITools.PlaySound(sound_PUPReady);
    }

    /// <summary>
    /// Second-slot counterpart of AnimateFreezeCooldown, using homingMissileUI and
    /// homingMissile_ready with the same rate formula.
    /// </summary>
    IEnumerator AnimateHomingMissileCooldown(float Cooldown)
    {
        homingMissile_ready = false;

        homingMissileUI.GetComponent<UISprite>().spriteName = homingMissileUI.GetComponent<UISprite>().spriteName.Replace("On", "Off");

        homingMissileUI.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(false);
        homingMissileUI.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(true);

        float i = 0;
        float rate = 1 / (Cooldown * PlayerInfomration.playerInformationInst.cooldown_perc);

        while (i <= 1)
        {
            i += rate * Time.deltaTime;

            homingMissileUI.transform.FindChild("Cooldown").gameObject.GetComponent<UISprite>().fillAmount = Mathf.Lerp(0, 1, i);

            yield return new WaitForSeconds(rate * Time.deltaTime);
        }

        homingMissile_ready = true;

        homingMissileUI.GetComponent<UISprite>().spriteName = homingMissileUI.GetComponent<UISprite>().spriteName.Replace("Off", "On");

        homingMissileUI.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(true);
        homingMissileUI.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(false);

        Debug.Log("Freeze Finished");
        NGUITools.PlaySound(sound_PUPReady);
    }

    #endregion

    #region Setup PowerUp UI
    /// <summary>
    /// Setup the assigned powerups for use
    /// </summary>
    /// <param name="AssignedPowerUps"></param>
    public void SetHoldersPoweUps(List<int> AssignedPowerUps)
    {
        // Reads entries 0 and 1, so the list needs at least two; a 0 leaves that slot empty.
        powerUpHolder1 = 0;
        powerUpHolder2 = 0;

        if (AssignedPowerUps[0] != 0)
            powerUpHolder1 = AssignedPowerUps[0];
        if (AssignedPowerUps[1] != 0)
            powerUpHolder2 = AssignedPowerUps[1];

        SetHoldersPowerUpsIcons();
    }

    /// <summary>
    /// Sets icon of the assigned powerups
    /// </summary>
    private void SetHoldersPowerUpsIcons()
    {
        if (powerUpHolder1 != 0)
        {
            // Builds the sprite name from the id, e.g. id 3 gives "PUP_Shield_On"; for an unknown
            // id GetPowerUpName returns null, which concatenates as an empty string.
            powerUpsUI[0].GetComponent<UISprite>().spriteName = "PUP_" + GetPowerUpName(powerUpHolder1) + "_On";
            Debug.Log(powerUpsUI[0].GetComponent<UISprite>().spriteName);

            SetupCooldownColor(powerUpsUI[0], powerUpHolder1);
        }

        if (powerUpHolder2 != 0)
        {
            powerUpsUI[1].GetComponent<UISprite>().spriteName = "PUP_" + GetPowerUpName(powerUpHolder2) + "_On";
            SetupCooldownColor(powerUpsUI[1], powerUpHolder2);
        }
    }

    /// <summary>
    /// Setup Color of the powerup based on the ID
    /// </summary>
    /// <param name="UIObject"></param>
    /// <param name="HolderID"></param>
    private void SetupCooldownColor(GameObject UIObject, int HolderID)
    {
        // Ids 1 and 3 share one cooldown sprite; every other id, unknown ones included, gets the
        // other.
        if (HolderID == 1 || HolderID == 3)
            UIObject.transform.FindChild("Cooldown").gameObject.GetComponent<UISprite>().spriteName = "PUP_1_Cooldown";
        else
            UIObject.transform.FindChild("Cooldown").gameObject.GetComponent<UISprite>().spriteName = "PUP_2_Cooldown";
    }

    /// <summary>
    /// Used to get the powerup name based on the powerup ID
    /// </summary>
    /// <param name="PowerUpID"></param>
    /// <returns></returns>
    private string GetPowerUpName(int PowerUpID)
    {
        if (PowerUpID == 1)
            return "Freeze";
        else if (PowerUpID == 2)
            return "Homing";
        else if (PowerUpID == 3)
            return "Shield";
        else if (PowerUpID == 4)
            return "ABomb";

        return null;
    }
    #endregion

    #region UtilityFunctions
    /// <summary>
    /// Updated the status of the powerups
    /// </summary>
    public void UpdatePowerUps()
    {
        // Same id mapping as Start, but read from GameEngine's current list, so level changes made
        // since Start show up; pips lit earlier stay on.
        foreach (DatabaseInformation.PowerUps powerUp in GameEngine.gameEngineInst.powerUpsInformation)
        {
            switch (powerUp.id)
            {
                case 1:
                    freeze_stats.SetParameters(powerUp.name, powerUp.unlocked, powerUp.equipped, powerUp.level, powerUp.cooldown, powerUp.time);
                    SetupPUPUpgrade(freeze_stats.name, freeze_stats.level);
                    break;
                case 2:
                    homingMissle_stats.SetParameters(powerUp.name, powerUp.unlocked, powerUp.equipped, powerUp.level, powerUp.cooldown, powerUp.time, powerUp.elements, powerUp.radius);
                    SetupPUPUpgrade(homingMissle_stats.name, homingMissle_stats.level);
                    break;
                case 3:
                    shield_stats.SetParameters(powerUp.name, powerUp.unlocked, powerUp.equipped, powerUp.level, powerUp.cooldown, powerUp.time, powerUp.elements, powerUp.radius);
                    SetupPUPUpgrade(shield_stats.name, shield_stats.level);
                    break;
                case 4:
                    aBomb_stats.SetParameters(powerUp.name, powerUp.unlocked, powerUp.equipped, powerUp.level, powerUp.cooldown, powerUp.time, powerUp.elements, powerUp.radius);
                    SetupPUPUpgrade(aBomb_stats.name, aBomb_stats.level);
                    break;
            }
        }
    }

    /// <summary>
    /// Locks and Unlocks PowerUps if not assigned
    /// </summary>
    public void LockUnlockPowerUp()
    {
        int HolderID = 0;
        // Walks both slots in order: an empty slot shows the locked sprite and has its collider
        // disabled, while an assigned slot gets its collider back but keeps its current sprite.
        for (int i = 0; i < 2; i++)
        {
            if (i == 0)
                HolderID = powerUpHolder1;
            else if (i == 1)
                HolderID = powerUpHolder2;

            if (HolderID == 0)
            {
                powerUpsUI[i].GetComponent<UISprite>().spriteName = "PUP_Locked";
                powerUpsUI[i].GetComponent<UISprite>().collider.enabled = false;
            }
            else
            {
                powerUpsUI[i].GetComponent<UISprite>().collider.enabled = true;
            }
        }
    }

    /// <summary>
    /// Reset Powerups
    /// </summary>
    public void ResetPowerUps()
    {
        // Stops both cooldown coroutines by the names they were started with, then shows both
        // slots full and ready. Effects already running, such as a freeze, go on.
        StopCoroutine("AnimateHomingMissileCooldown");
        StopCoroutine("AnimateFreezeCooldown");

        homingMissileUI.transform.FindChild("Cooldown").gameObject.GetComponent<UISprite>().fillAmount = 1;
        freezeUI.transform.FindChild("Cooldown").gameObject.GetComponent<UISprite>().fillAmount = 1;
        freeze_ready = true;
        homingMissile_ready = true;
        freezeUI.GetComponent<UISprite>().spriteName = freezeUI.GetComponent<UISprite>().spriteName.Replace("Off", "On");
        freezeUI.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(true);
        freezeUI.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(false);
        homingMissileUI.GetComponent<UISprite>().spriteName = homingMissileUI.GetComponent<UISprite>().spriteName.Replace("Off", "On");
        homingMissileUI.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(true);
        homingMissileUI.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(false);
    }

    #endregion
}
