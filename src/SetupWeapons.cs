/*
 * Refreshes every weapon tile in the armory each time this object is enabled, using the same
 * shared weapon list that PurchaseUpgradeWeapons reads on click. Record i drives tile weapons[i],
 * so the lists must line up by index. Each tile is drawn as owned, buyable or locked from its
 * unlocked and purchased flags. It then gets level pips from SetupWeaponUpgrade.
 */
using System.Collections.Generic;
using UnityEngine;

public class SetupWeapons : MonoBehaviour 
{
	void OnEnable()
	{
		for (int i = 0; i < GameInfomration.gameInfomrationInst.armoryWeaponsInformation.Count; i++) 
		{
			DatabaseInformation.ArmoryWeapons currentWeapon = GameInfomration.gameInfomrationInst.armoryWeaponsInformation [i];
			// Cleared on every tile first, since only the locked branch turns WorldUnlock back on.
			weapons[i].transform.FindChild("WorldUnlock").gameObject.SetActive(false);

			// Owned weapons show the next upgrade's price from upgrades[level]; a level 1 weapon
			// shows upgrades[1]. At level 4 or above the price gives way to FullUpgrade and an
			// empty label.
			if (currentWeapon.unlocked && currentWeapon.purchased) 
			{
				weapons[i].GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);

				// A name containing 'HandGun' (case-sensitive) skips the Lock child here and in
				// both other branches.
				if(weapons[i].name.Contains("HandGun") == false)
				{
					weapons[i].transform.FindChild("Lock").gameObject.SetActive(false);
				}

				weapons[i].transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "Weapon_Holder";

				weapons[i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "UPGRADE";

				if (currentWeapon.currentlevel < 4)
				{
					weapons[i].transform.FindChild ("Coins").gameObject.SetActive(true);
					weapons[i].transform.FindChild ("Gems").gameObject.SetActive(true);

					weapons[i].transform.FindChild ("Coins").FindChild ("Coins Label").gameObject.GetComponent<UILabel>().text = currentWeapon.upgrades[currentWeapon.currentlevel].Coins.ToString();
					weapons[i].transform.FindChild ("Gems").FindChild ("Gems Label").gameObject.GetComponent<UILabel>().text = currentWeapon.upgrades[currentWeapon.currentlevel].Gems.ToString();
				}
				else
				{
					weapons[i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = string.Empty;
					weapons[i].transform.FindChild ("FullUpgrade").gameObject.SetActive(true);

					weapons[i].transform.FindChild ("Coins").gameObject.SetActive (false);
					weapons[i].transform.FindChild ("Gems").gameObject.SetActive (false);
				}
			}
			else if (currentWeapon.unlocked && !currentWeapon.purchased) 
			{
				// Unlocked but unbought: dark grey tint, GET IT and the price of upgrades[0].
				weapons[i].GetComponent<UISprite> ().color = new Color(0.2941177f, 0.2941177f, 0.2941177f, 1f);
				
				if(weapons[i].name.Contains("HandGun") == false)
				{
					weapons[i].transform.FindChild("Lock").gameObject.SetActive(false);
				}

				weapons[i].transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "Weapon_Holder";

				weapons[i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "GET IT";
				weapons[i].transform.FindChild ("Coins").gameObject.SetActive(true);
				weapons[i].transform.FindChild ("Gems").gameObject.SetActive(true);

				weapons[i].transform.FindChild ("Coins").FindChild ("Coins Label").gameObject.GetComponent<UILabel>().text = currentWeapon.upgrades[0].Coins.ToString();
				weapons[i].transform.FindChild ("Gems").FindChild ("Gems Label").gameObject.GetComponent<UILabel>().text = currentWeapon.upgrades[0].Gems.ToString();
			}
			else
			{
				// Reached by any weapon not unlocked, whatever its purchased flag: darker tint,
				// Weapon_Locked background, LOCKED label and no price.
				weapons[i].transform.FindChild ("WorldUnlock").gameObject.SetActive(true);
				
				weapons[i].GetComponent<UISprite> ().color = new Color (0.05882353f, 0.05882353f, 0.05882353f, 1);

				if(weapons[i].name.Contains("HandGun") == false)
				{
					weapons[i].transform.FindChild("Lock").gameObject.SetActive(true);
				}

				weapons[i].transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "Weapon_Locked";
				
				weapons[i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "LOCKED";
				weapons[i].transform.FindChild ("Coins").gameObject.SetActive(false);
				weapons[i].transform.FindChild ("Gems").gameObject.SetActive(false);
			}

			// Runs in every state, so a locked weapon still shows pips for its stored level.
			SetupWeaponUpgrade(weapons[i].transform.FindChild("Upgrades").gameObject, currentWeapon.currentlevel);
		}
	}

	/// <summary>
	/// Level N shows pips Upgrade2 through UpgradeN, so level 3 shows two. Level 4 also paints all
	/// three pips one color. Lower levels set no color, and levels outside 1 to 4 leave the pips as
	/// they were.
	/// </summary>
	void SetupWeaponUpgrade(GameObject UpgradeButtons, int Level)
	{
		if (Level == 1) 
		{
			UpgradeButtons.transform.FindChild ("Upgrade2").gameObject.SetActive (false);
			UpgradeButtons.transform.FindChild ("Upgrade3").gameObject.SetActive (false);
			UpgradeButtons.transform.FindChild ("Upgrade4").gameObject.SetActive (false);
		} 
		else if (Level == 2) 
		{
			UpgradeButtons.transform.FindChild ("Upgrade2").gameObject.SetActive (true);
			UpgradeButtons.transform.FindChild ("Upgrade3").gameObject.SetActive (false);
			UpgradeButtons.transform.FindChild ("Upgrade4").gameObject.SetActive (false);
		} 
		else if (Level == 3) 
		{
			UpgradeButtons.transform.FindChild ("Upgrade2").gameObject.SetActive (true);
			UpgradeButtons.transform.FindChild ("Upgrade3").gameObject.SetActive (true);
			UpgradeButtons.transform.FindChild ("Upgrade4").gameObject.SetActive (false);
		} 
		else if (Level == 4) 
		{
			UpgradeButtons.transform.FindChild ("Upgrade2").gameObject.SetActive (true);
			UpgradeButtons.transform.FindChild ("Upgrade2").gameObject.GetComponent<UISprite> ().color = new Color (1, 0.2352941f, 0.345098f, 1);
			UpgradeButtons.transform.FindChild ("Upgrade3").gameObject.SetActive (true);
			UpgradeButtons.transform.FindChild ("Upgrade3").gameObject.GetComponent<UISprite> ().color = new Color (1, 0.2352941f, 0.345098f, 1);
			UpgradeButtons.transform.FindChild ("Upgrade4").gameObject.SetActive (true);
			UpgradeButtons.transform.FindChild ("Upgrade4").gameObject.GetComponent<UISprite> ().color = new Color (1, 0.2352941f, 0.345098f, 1);
		}
	}

	/// <summary>
	/// Tiles in the same order as the shared weapon list. A missing Background, Label, Coins, Gems,
	/// WorldUnlock, FullUpgrade or Upgrades child makes FindChild return null and the refresh
	/// throw.
	/// </summary>
	public List<GameObject> weapons;
}
