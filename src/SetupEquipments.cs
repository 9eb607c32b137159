/*
 * Refreshes every equipment tile in the armory each time this object is enabled. Record i of the
 * shared equipment list drives tile equipments[i], so the two lists must line up by index and
 * equipments must be at least as long. Each tile gets a tint, button text and cost from its
 * purchased flag and current level. It then gets its level pips through SetupEquipmentUpgrade.
 */
using UnityEngine;
using System.Collections.Generic;

public class SetupEquipments : MonoBehaviour 
{
	void OnEnable()
	{
		for (int i = 0; i < GameInfomration.gameInfomrationInst.armoryEquipmentsInformation.Count; i++) 
		{
			DatabaseInformation.ArmoryEquipments currentEquipment = GameInfomration.gameInfomrationInst.armoryEquipmentsInformation [i];

			if (currentEquipment.purchased) 
			{
				equipments [i].GetComponent<UISprite> ().color = new Color (1, 1, 1, 1);
				equipments [i].transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "Weapon_Holder";

				equipments [i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "UPGRADE";

				// Below level 4 the price shown is upgrades[level], the next level's entry since
				// levels start at 1; a level 2 item shows upgrades[2]. At 4 or above the cost is
				// hidden and FullUpgrade is shown.
				if (currentEquipment.currentlevel < 4)
				{
					equipments[i].transform.FindChild ("Coins").gameObject.SetActive(true);
					equipments[i].transform.FindChild ("Gems").gameObject.SetActive(true);

					equipments [i].transform.FindChild ("Coins").FindChild ("Coins Label").gameObject.GetComponent<UILabel>().text = currentEquipment.upgrades[currentEquipment.currentlevel].coins.ToString();
					equipments [i].transform.FindChild ("Gems").FindChild ("Gems Label").gameObject.GetComponent<UILabel>().text = currentEquipment.upgrades[currentEquipment.currentlevel].gems.ToString();
				}
				else
				{
					equipments [i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = string.Empty;
					equipments[i].transform.FindChild ("FullUpgrade").gameObject.SetActive(true);
					equipments [i].transform.FindChild ("Coins").gameObject.SetActive (false);
					equipments [i].transform.FindChild ("Gems").gameObject.SetActive (false);
				}
			}
			else if (!currentEquipment.purchased) 
			{
				// Unowned equipment shows a dark grey tint and the price of the first entry,
				// upgrades[0]. This branch takes every case the first one does not.
				equipments [i].GetComponent<UISprite> ().color = new Color(0.2941177f, 0.2941177f, 0.2941177f, 1f);
				equipments [i].transform.FindChild ("Background").gameObject.GetComponent<UISprite> ().spriteName = "Weapon_Holder";

				equipments [i].transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = "GET IT";
				equipments [i].transform.FindChild ("Coins").gameObject.SetActive(true);
				equipments [i].transform.FindChild ("Gems").gameObject.SetActive(true);

				equipments [i].transform.FindChild ("Coins").FindChild ("Coins Label").gameObject.GetComponent<UILabel>().text = currentEquipment.upgrades[0].coins.ToString();
				equipments [i].transform.FindChild ("Gems").FindChild ("Gems Label").gameObject.GetComponent<UILabel>().text = currentEquipment.upgrades[0].gems.ToString();
			}

			// Pips are set for every tile, owned or not.
			SetupEquipmentUpgrade (equipments [i].transform.FindChild ("Upgrades").gameObject, currentEquipment.currentlevel);
		}
	}

	/// <summary>
	/// Shows pips Upgrade2 through UpgradeN for level N, so level 1 shows none and level 3 shows
	/// Upgrade2 and Upgrade3. Only level 4 also recolors all three pips. Other levels set no color,
	/// and a level outside 1 to 4 leaves the pips untouched.
	/// </summary>
	void SetupEquipmentUpgrade(GameObject UpgradeButtons, int Level)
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
	/// Tiles in the same order as the shared equipment list. Each needs Background, Label, Coins,
	/// Gems, FullUpgrade and Upgrades children.
	/// </summary>
	public List<GameObject> equipments;
}
