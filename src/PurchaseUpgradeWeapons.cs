/*
 * Opens the armory panel for the weapon tile this script sits on. A click finds the weapon record
 * whose name matches this object's name minus its first two characters. It stores that record as
 * the current weapon on the shared ArmoryGlobals instance and fills upgradeParent's stats, price
 * and buttons from the record's upgrades list. SetupWeaponDescription shows the matching name
 * entry, and SetupWeaponUpgrade dresses the matching preview model for a level. Locked weapons,
 * and owned ones at level 4 or more, open nothing and clear the current weapon.
 */
using UnityEngine;

public class PurchaseUpgradeWeapons : MonoBehaviour {

	/// <summary>
	/// Lets other scripts run the click handler for this tile.
	/// </summary>
	public void TriggerClick()
	{
		OnClick();
	}

	void OnClick()
	{
		// There is no break, so every record is checked; if several match, the last one decides.
		foreach (DatabaseInformation.ArmoryWeapons currentWeapon in GameInfomration.gameInfomrationInst.armoryWeaponsInformation) 
		{
			// Case is ignored and the first two characters of this object's name are dropped, so
			// 'xxRifle' matches 'rifle'. A name under two characters makes Remove throw.
			if (string.Compare (currentWeapon.name, gameObject.name.Remove (0, 2), true) == 0) 
			{
				// Runs for every matching record, including the branch below that opens no panel.
				SetupWeaponDescription (upgradeParent.transform.FindChild ("WeaponsNames").gameObject, currentWeapon.name);

				// Upgrade case: levels start at 1 and upgrades at index 0. Current stats therefore
				// come from upgrades[level - 1], and next-level stats and price from
				// upgrades[level]; level 3 reads indexes 2 and 3.
				if (currentWeapon.currentlevel < 4 && currentWeapon.unlocked && currentWeapon.purchased)
				{
					upgradeParent.SetActive (true);
					ArmoryGlobals.armoryGlobalsInst.currentWeapon = currentWeapon;

					upgradeParent.transform.FindChild ("Armory_Buttons").FindChild ("Upgrade_Button").gameObject.SetActive (true);
					upgradeParent.transform.FindChild ("Armory_Buttons").FindChild ("Purchase_Button").gameObject.SetActive (false);

					// Only the model named 'Weapon_' plus this tile's sprite name stays visible,
					// set up one level ahead to preview the upgrade.
					for (int i = 0; i < menuWeapons_After.transform.childCount; i++) 
					{
						if (menuWeapons_After.transform.GetChild (i).name == "Weapon_" + gameObject.GetComponent<UISprite>().spriteName)
						{
							menuWeapons_After.transform.GetChild (i).gameObject.SetActive (true);
							SetupWeaponUpgrade (menuWeapons_After.transform.GetChild (i).gameObject, (currentWeapon.currentlevel + 1), currentWeapon.name);
						}
						else
						{
							menuWeapons_After.transform.GetChild (i).gameObject.SetActive (false);
						}
					}

					// Before labels are turned back on because the purchase branch hides them.
					upgradeParent.transform.FindChild ("Damage").FindChild ("Before").gameObject.SetActive (true);
					upgradeParent.transform.FindChild ("Damage").FindChild ("Before").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].damage.ToString ();
					upgradeParent.transform.FindChild ("Damage").FindChild ("After").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel].damage.ToString ();

					upgradeParent.transform.FindChild ("Ammo").FindChild ("Before").gameObject.SetActive (true);
					upgradeParent.transform.FindChild ("Ammo").FindChild ("Before").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].clip.ToString ();
					upgradeParent.transform.FindChild ("Ammo").FindChild ("After").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel].clip.ToString ();

					upgradeParent.transform.FindChild ("Clip").FindChild ("Before").gameObject.SetActive (true);
					upgradeParent.transform.FindChild ("Clip").FindChild ("Before").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].ammo.ToString ();
					upgradeParent.transform.FindChild ("Clip").FindChild ("After").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel].ammo.ToString ();

					upgradeParent.transform.FindChild ("Reload").FindChild ("Before").gameObject.SetActive (true);
					upgradeParent.transform.FindChild ("Reload").FindChild ("Before").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].reload.ToString ();
					upgradeParent.transform.FindChild ("Reload").FindChild ("After").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel].reload.ToString () + "SEC";

					upgradeParent.transform.FindChild ("Coins").FindChild ("Label").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel].Coins.ToString ();
					upgradeParent.transform.FindChild ("Gems").FindChild ("Label").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel].Gems.ToString ();

					selectParent.SetActive (false);
				}
				else if (currentWeapon.unlocked && !currentWeapon.purchased)
				{
					// Purchase case: model, stats and price are all for the current level,
					// upgrades[level - 1], so a level 1 weapon reads upgrades[0].
					upgradeParent.SetActive (true);
					ArmoryGlobals.armoryGlobalsInst.currentWeapon = currentWeapon;

					upgradeParent.transform.FindChild ("Armory_Buttons").FindChild ("Upgrade_Button").gameObject.SetActive (false);
					upgradeParent.transform.FindChild ("Armory_Buttons").FindChild ("Purchase_Button").gameObject.SetActive (true);

					for (int i = 0; i < menuWeapons_After.transform.childCount; i++) 
					{
						if (menuWeapons_After.transform.GetChild (i).name == "Weapon_" + gameObject.GetComponent<UISprite>().spriteName)
						{
							menuWeapons_After.transform.GetChild (i).gameObject.SetActive (true);
							SetupWeaponUpgrade (menuWeapons_After.transform.GetChild (i).gameObject, currentWeapon.currentlevel, currentWeapon.name);
						}
						else
						{
							menuWeapons_After.transform.GetChild (i).gameObject.SetActive (false);
						}
					}

					// There is no earlier level to compare with, so each Before label is hidden
					// and only After is filled.
					upgradeParent.transform.FindChild ("Damage").FindChild ("Before").gameObject.SetActive (false);
					upgradeParent.transform.FindChild ("Damage").FindChild ("After").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].damage.ToString ();

					upgradeParent.transform.FindChild ("Ammo").FindChild ("Before").gameObject.SetActive (false);
					upgradeParent.transform.FindChild ("Ammo").FindChild ("After").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].clip.ToString ();

					upgradeParent.transform.FindChild ("Clip").FindChild ("Before").gameObject.SetActive (false);
					upgradeParent.transform.FindChild ("Clip").FindChild ("After").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].ammo.ToString ();

					upgradeParent.transform.FindChild ("Reload").FindChild ("Before").gameObject.SetActive (false);
					upgradeParent.transform.FindChild ("Reload").FindChild ("After").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].reload.ToString () + "SEC";

					upgradeParent.transform.FindChild ("Coins").FindChild ("Label").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].Coins.ToString ();
					upgradeParent.transform.FindChild ("Gems").FindChild ("Label").gameObject.GetComponent <UILabel> ().text = currentWeapon.upgrades [currentWeapon.currentlevel - 1].Gems.ToString ();

					selectParent.SetActive (false);
				}
				else 
				{
					// Nothing opens here; the panels keep their state and only the current weapon
					// is cleared.
					ArmoryGlobals.armoryGlobalsInst.currentWeapon = null;
				}
			}
		}
	}

	/// <summary>
	/// Activates the one child whose name equals the weapon name exactly, case included, and
	/// deactivates the rest.
	/// </summary>
	void SetupWeaponDescription(GameObject WeaponsNames, string CurrentWeaponName) 
	{
		foreach (Transform weapon in WeaponsNames.transform) 
		{
			if (weapon.name == CurrentWeaponName)
			{
				weapon.gameObject.SetActive (true);
			}
			else
			{
				weapon.gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Every child except the four named base parts is hidden first, so parts from an earlier level
	/// never linger. Then, for Level 3 and 'Rifle', the child 'Rifle_Upgrade3' is shown. Level 1
	/// adds no part, and a missing child makes the call throw.
	/// </summary>
	void SetupWeaponUpgrade(GameObject Weapon, int Level, string WeaponName)
	{
		for (int i = 0; i < Weapon.transform.childCount; i++) 
		{
			if (Weapon.transform.GetChild(i).name != "Barrel1-control1" && Weapon.transform.GetChild(i).name != "Barrel1-control2" && Weapon.transform.GetChild(i).name != "Object003" && Weapon.transform.GetChild(i).name != "Weapon_DualGun001")
			{
				Weapon.transform.GetChild(i).gameObject.SetActive(false);
			}
		}

		if (Level > 1) 
		{
			Weapon.transform.FindChild( WeaponName + "_Upgrade" + Level).gameObject.SetActive(true);
		}
	}

	/// <summary>
	/// Panel whose Damage, Ammo, Clip, Reload, Coins, Gems, WeaponsNames and Armory_Buttons
	/// children OnClick fills.
	/// </summary>
	public GameObject upgradeParent;
	/// <summary>
	/// Hidden whenever the upgrade or purchase panel opens.
	/// </summary>
	public GameObject selectParent;
	/// <summary>
	/// Parent of the preview models, each named 'Weapon_' plus a tile's sprite name.
	/// </summary>
	public GameObject menuWeapons_After;
}
