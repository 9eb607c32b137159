using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The weapons of the saved holders. A tap fires the selected one from the main camera and acts
/// on what it hits by tag.
/// </summary>
public class Player : MonoBehaviour
{
    /// <summary>
    /// The in-game weapon buttons in holder order (UIWeaponSelection). The selected one is the
    /// button whose "Upgrades_On_Selected" child is active.
    /// </summary>
    public GameObject[] weaponsUI;

    public int explosiveDamage = 100;

    public static Player PlayerInst;

    /// <summary>
    /// One held weapon: clip is the ammo ready to fire, ammo the reserve that refills it.
    /// </summary>
    class WeaponStat
    {
        public string name;
        public float damage;
        public float radius;
        public int clipSize;
        public int clip;
        public int maxAmmo;
        public int ammo;
        public float reload;
        public bool reloading;
    }

    private WeaponStat[] weapons = new WeaponStat[0];

    private void Awake()
    {
        PlayerInst = this;
    }

    /// <summary>
    /// Takes the weapon ids of the holders in slot order, where 0 is an empty slot. Reload times
    /// are scaled by the player's reload_perc.
    /// </summary>
    public void SetHoldersWeapons(List<int> AssignedWeapons)
    {
        weapons = new WeaponStat[weaponsUI.Length];

        for (int i = 0; i < weaponsUI.Length; i++)
        {
            if (i < AssignedWeapons.Count && AssignedWeapons[i] != 0)
            {
                foreach (DatabaseInformation.Weapons wp in GameEngine.gameEngineInst.weaponsInformation)
                {
                    if (wp.id == AssignedWeapons[i])
                    {
                        WeaponStat weapon = new WeaponStat();
                        weapon.name = wp.name;
                        weapon.damage = wp.damage;
                        weapon.radius = wp.radius;
                        // The database's AMMO is the shots in a clip and its CLIP the spare shots, as the
                        // armory's labels show them.
                        weapon.clipSize = weapon.clip = wp.ammo;
                        weapon.maxAmmo = weapon.ammo = wp.clip;
                        weapon.reload = wp.reload * PlayerInfomration.playerInformationInst.reload_perc;
                        weapons[i] = weapon;
                        break;
                    }
                }
            }

            weaponsUI[i].SetActive(weapons[i] != null);
        }

        // The weapon that fires shows as selected, also when it is not in the first slot.
        int selected = SelectedWeapon();
        if (selected >= 0)
            weaponsUI[selected].SendMessage("OnClick");
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i] != null)
            {
                weaponsUI[i].transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = "Weapon_" + weapons[i].name + (i == selected ? "_On" : "_Off");
                SetAmmoLabel(i);
            }
        }
    }

    /// <summary>
    /// The slot whose button shows as selected, else the first slot holding a weapon; -1 if none.
    /// </summary>
    private int SelectedWeapon()
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i] != null && weaponsUI[i].transform.FindChild("Upgrades_On_Selected").gameObject.activeSelf)
                return i;
        }

        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i] != null)
                return i;
        }

        return -1;
    }

    private void Update()
    {
        // No shot while paused (time scale 0) or outside play: loadout, tutorial, won or lost.
        if (Input.GetMouseButtonDown(0) && Time.timeScale > 0 && GameEngine.gameEngineInst.gameRunning)
            Shoot();
    }

    private void Shoot()
    {
        int slot = SelectedWeapon();
        if (slot < 0)
            return;

        WeaponStat weapon = weapons[slot];
        if (weapon.reloading)
            return;

        if (weapon.clip == 0)
        {
            if (weapon.ammo > 0)
                StartCoroutine(CoReload(slot));
            return;
        }

        weapon.clip--;

        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit;

        if (Physics.Raycast(ray, out hit))
        {
            GameObject target = hit.collider.gameObject;

            if (target.tag == "Birds")
            {
                // multiKill counts the birds this one shot kills.
                GameEngine.gameEngineInst.multiKill = 0;

                target.GetComponent<Birds>().BirdHit(weapon.damage);

                if (weapon.radius > 0)
                {
                    foreach (Collider vHit in Physics.OverlapSphere(hit.point, weapon.radius))
                    {
                        if (vHit.gameObject != target && vHit.gameObject.tag == "Birds")
                            vHit.gameObject.GetComponent<Birds>().BirdHit(weapon.damage);
                    }
                }

                if (GameEngine.gameEngineInst.multiKill > 1)
                {
                    PlayerInfomration.playerInformationInst.IncreaseCoinsGemsAndXp(ComboSystem.comboSystemInst.ApplyCoinsMultiKill(GameEngine.gameEngineInst.multiKill, hit.point),
                                                                                   ComboSystem.comboSystemInst.ApplyGemsMultiKill(GameEngine.gameEngineInst.multiKill), 0);
                }
            }
            else if (target.tag == "Egg")
            {
                target.GetComponent<Egg>().DestroyJoint();
            }
            else if (target.tag == "BossEggs")
            {
                target.GetComponent<BossEgg>().Destroyed();
            }
            else if (target.tag == "Boss")
            {
                target.GetComponent<Boss>().BossHit(weapon.damage);
            }
            else if (target.tag == "Explosive")
            {
                target.GetComponent<Explosives>().Explode(explosiveDamage);
            }
            else if (target.tag == "Crate")
            {
                // Destroying a crate that hasn't reached the ground grants its gift (Crate.OnDestroy).
                Destroy(target);
            }
        }

        if (weapon.clip == 0 && weapon.ammo > 0)
            StartCoroutine(CoReload(slot));

        SetAmmoLabel(slot);
    }

    IEnumerator CoReload(int Slot)
    {
        weapons[Slot].reloading = true;

        yield return new WaitForSeconds(weapons[Slot].reload);

        FillClip(weapons[Slot]);
        weapons[Slot].reloading = false;
        SetAmmoLabel(Slot);
    }

    private void FillClip(WeaponStat Weapon)
    {
        int taken = Weapon.clipSize - Weapon.clip;
        if (taken > Weapon.ammo)
            taken = Weapon.ammo;
        Weapon.clip += taken;
        Weapon.ammo -= taken;
    }

    /// <summary>
    /// Shows "clip/ammo" on the button's "Ammo" label, when it has one.
    /// </summary>
    private void SetAmmoLabel(int Slot)
    {
        Transform label = weaponsUI[Slot].transform.FindChild("Ammo");
        if (label != null)
            label.gameObject.GetComponent<UILabel>().text = weapons[Slot].clip + "/" + weapons[Slot].ammo;
    }

    /// <summary>
    /// Adds Percentage percent of each weapon's full reserve, up to that full reserve.
    /// </summary>
    public void AddClip(int Percentage)
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i] != null)
            {
                weapons[i].ammo += Mathf.CeilToInt(weapons[i].maxAmmo * Percentage / 100f);
                if (weapons[i].ammo > weapons[i].maxAmmo)
                    weapons[i].ammo = weapons[i].maxAmmo;

                if (weapons[i].clip == 0 && !weapons[i].reloading && weapons[i].ammo > 0)
                    StartCoroutine(CoReload(i));

                SetAmmoLabel(i);
            }
        }
    }

    /// <summary>
    /// Refills every clip from its reserve at once, cutting short any reload.
    /// </summary>
    public void InstantReloadAllWeapons()
    {
        StopAllCoroutines();

        for (int i = 0; i < weapons.Length; i++)
        {
            if (weapons[i] != null)
            {
                weapons[i].reloading = false;
                FillClip(weapons[i]);
                SetAmmoLabel(i);
            }
        }
    }

    /// <summary>
    /// True when every held weapon has a full clip and a full reserve.
    /// </summary>
    public bool AllClipFilled()
    {
        foreach (WeaponStat weapon in weapons)
        {
            if (weapon != null && (weapon.clip < weapon.clipSize || weapon.ammo < weapon.maxAmmo))
                return false;
        }

        return true;
    }
}
