/*
 * Refreshes every power-up tile in the armory each time this object is enabled. Record i of the
 * shared power-up list drives tile powerups[i], so both lists must line up by index. Each tile
 * takes one of three looks from its unlocked and purchased flags: owned, buyable or locked. It
 * then gets its level pips from SetupPowerUpUpgrade.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetupPowerUps : MonoBehaviour 
{
	void OnEnable()
	{
		for (int i = 0; i < GameInfomration.gameInfomrationInst.armoryPowerUpsInformation.Count; i++) 
		{
			DatabaseInformation.ArmoryPowerUps currentPowerUp = GameInfomration.gameInfomrationInst.armoryPowerUpsInformation [i];
			// WorldUnlock starts hidden on every tile, so only the locked branch below can show
			// it.
			powerups[i].transform.FindChild("WorldUnlock").gameObject.SetActive(false);

			// Owned power-ups: below level 4 the price is upgrades[level], the next level's entry
			// since levels start at 1. At 4 or above the cost is hidden and FullUpgrade is shown.
			if (currentPowerUp.unlocked && currentPowerUp.purchased) 
			{
				powerups[i].GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);

				// Tiles whose name contains 'HandGun' (case-sensitive) never have their Lock child
				// touched in any branch.
				if(powerups[i].name.Contains("HandGun") == false)
				{
					powerups[i].transform.FindChild("Lock").gameObject.SetActive(false);
				}

				powerups[i].transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "PowerUp_Holder";

				powerups[i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "UPGRADE";

				if (currentPowerUp.currentlevel < 4)
				{
					powerups[i].transform.FindChild ("Coins").gameObject.SetActive(true);
					powerups[i].transform.FindChild ("Gems").gameObject.SetActive(true);
					
					powerups[i].transform.FindChild ("Coins").FindChild ("Coins Label").gameObject.GetComponent<UILabel>().text = currentPowerUp.upgrades[currentPowerUp.currentlevel].coins.ToString();
					powerups[i].transform.FindChild ("Gems").FindChild ("Gems Label").gameObject.GetComponent<UILabel>().text = currentPowerUp.upgrades[currentPowerUp.currentlevel].gems.ToString();
				}
				else
				{
					powerups[i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = string.Empty;
					powerups[i].transform.FindChild ("FullUpgrade").gameObject.SetActive(true);

					powerups[i].transform.FindChild ("Coins").gameObject.SetActive (false);
					powerups[i].transform.FindChild ("Gems").gameObject.SetActive (false);
				}
			}
			else if (currentPowerUp.unlocked && !currentPowerUp.purchased) 
			{
				// Unlocked but not bought: dark grey tint, GET IT, and the first entry's price,
				// upgrades[0].
				powerups[i].GetComponent<UISprite> ().color = new Color(0.2941177f, 0.2941177f, 0.2941177f, 1f);

				if(powerups[i].name.Contains("HandGun") == false)
				{
					powerups[i].transform.FindChild("Lock").gameObject.SetActive(false);
				}

				powerups[i].transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "PowerUp_Holder";

				powerups[i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "GET IT";
				powerups[i].transform.FindChild ("Coins").gameObject.SetActive(true);
				powerups[i].transform.FindChild ("Gems").gameObject.SetActive(true);
				
				powerups[i].transform.FindChild ("Coins").FindChild ("Coins Label").gameObject.GetComponent<UILabel>().text = currentPowerUp.upgrades[0].coins.ToString();
				powerups[i].transform.FindChild ("Gems").FindChild ("Gems Label").gameObject.GetComponent<UILabel>().text = currentPowerUp.upgrades[0].gems.ToString();
			}
			else
			{
				// Any record not unlocked lands here, even one flagged purchased. Its tile gets a
				// darker tint than the buyable one, the locked background and no price.
				powerups[i].transform.FindChild ("WorldUnlock").gameObject.SetActive(true);
				
				powerups[i].GetComponent<UISprite> ().color = new Color (0.05882353f, 0.05882353f, 0.05882353f, 1);

				if(powerups[i].name.Contains("HandGun") == false)
				{
					powerups[i].transform.FindChild("Lock").gameObject.SetActive(true);
				}

				powerups[i].transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "PowerUp_Locked";
				
				powerups[i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "LOCKED";
				powerups[i].transform.FindChild ("Coins").gameObject.SetActive(false);
				powerups[i].transform.FindChild ("Gems").gameObject.SetActive(false);
			}

			// Pips follow the stored level in all three states, locked ones included.
			SetupPowerUpUpgrade(powerups[i].transform.FindChild("Upgrades").gameObject, currentPowerUp.currentlevel);
		}
	}

	/// <summary>
	/// Shows pips Upgrade2 through UpgradeN for level N: level 1 shows none, level 2 only Upgrade2.
	/// Only level 4 recolors the pips and no level sets them back, while a level outside 1 to 4
	/// changes nothing.
	/// </summary>
	void SetupPowerUpUpgrade(GameObject UpgradeButtons, int Level)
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
	/// Tiles in the same order as the shared power-up list. Each needs WorldUnlock, Background,
	/// Label, Coins, Gems, FullUpgrade and Upgrades children, plus Lock unless its name contains
	/// HandGun.
	/// </summary>
	public List<GameObject> powerups;
}
