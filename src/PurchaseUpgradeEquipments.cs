/*
 * Fills the equipment upgrade panel when an equipment icon is clicked, then publishes the chosen
 * item to ArmoryGlobals so its Purchase or Upgrade button acts on it. The item is found by
 * comparing the icon's GameObject name, case-insensitively, with the shared equipment list. Which
 * layout is shown depends on whether the item is owned and on its level. The prices written to the
 * panel come from the same upgrades indexes that ArmoryGlobals charges, so the displayed cost
 * matches the deducted cost.
 */
using UnityEngine;

public class PurchaseUpgradeEquipments : MonoBehaviour
{
  public GameObject upgradeParent;
  public GameObject selectParent;

  /// <summary>
  /// The loop has no break, so if more than one list entry matched, the last match would decide the
  /// panel and selection.
  /// </summary>
  void OnClick()
  {
    foreach (DatabaseInformation.ArmoryEquipments equipment in GameInfomration.gameInfomrationInst.armoryEquipmentsInformation)
    {
      if (string.Compare(equipment.name, gameObject.name, true) == 0)
      {
        // The description is switched before the state check, so it changes even when the item can
        // no longer be upgraded.
        SetupEquipmentDescription(upgradeParent.transform.FindChild("EquipmentsNames").gameObject, equipment.name);
        // Upgrade view, for items that are owned and below level 4. Level 4 is the highest level
        // this screen offers, which means indexes up to 4 can be read from upgrades.
        if (equipment.currentlevel < 4 && equipment.purchased)
        {
          upgradeParent.SetActive(true);
          ArmoryGlobals.armoryGlobalsInst.currentEquipment = equipment;
          upgradeParent.transform.FindChild("Armory_Buttons").FindChild("Upgrade_Button").gameObject.SetActive(true);
          upgradeParent.transform.FindChild("Armory_Buttons").FindChild("Purchase_Button").gameObject.SetActive(false);
          // The panel's icon copies the sprite of the clicked button.
          upgradeParent.transform.FindChild("EquipmentIcon").gameObject.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName;
          // Items whose name contains "Mask" show health and coin-percentage bonuses with a "+"
          // sign. Every other item shows cooldown and reload reductions with a "-" sign.
          if (equipment.name.Contains("Mask"))
          {
            upgradeParent.transform.FindChild("Upgrade1").gameObject.GetComponent<UISprite>().spriteName = "revice-icon-";
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Name").gameObject.GetComponent<UILabel>().text = "HEALTH";
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Before").gameObject.SetActive(true);
            // Before shows the owned tier, index currentlevel - 1, and After shows the next tier,
            // index currentlevel. For example, at level 2, Before shows upgrades[1] and After
            // shows upgrades[2].
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Before").gameObject.GetComponent<UILabel>().text = "+" + equipment.upgrades[equipment.currentlevel - 1].upgrade1.ToString();
            upgradeParent.transform.FindChild("Upgrade1").FindChild("After").gameObject.GetComponent<UILabel>().text = "+" + equipment.upgrades[equipment.currentlevel].upgrade1.ToString();
            upgradeParent.transform.FindChild("Upgrade2").gameObject.GetComponent<UISprite>().spriteName = "coins-percentage";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Name").gameObject.GetComponent<UILabel>().text = "COINS %";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Before").gameObject.SetActive(true);
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Before").gameObject.GetComponent<UILabel>().text = "+" + equipment.upgrades[equipment.currentlevel - 1].upgrade2.ToString() + "%";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("After").gameObject.GetComponent<UILabel>().text = "+" + equipment.upgrades[equipment.currentlevel].upgrade2.ToString() + "%";
          }
          else
          {
            upgradeParent.transform.FindChild("Upgrade1").gameObject.GetComponent<UISprite>().spriteName = "cooldown";
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Name").gameObject.GetComponent<UILabel>().text = "CD %";
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Before").gameObject.SetActive(true);
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Before").gameObject.GetComponent<UILabel>().text = "-" + equipment.upgrades[equipment.currentlevel - 1].upgrade1.ToString() + "%";
            upgradeParent.transform.FindChild("Upgrade1").FindChild("After").gameObject.GetComponent<UILabel>().text = "-" + equipment.upgrades[equipment.currentlevel].upgrade1.ToString() + "%";
            upgradeParent.transform.FindChild("Upgrade2").gameObject.GetComponent<UISprite>().spriteName = "reload";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Name").gameObject.GetComponent<UILabel>().text = "RELOAD %";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Before").gameObject.SetActive(true);
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Before").gameObject.GetComponent<UILabel>().text = "-" + equipment.upgrades[equipment.currentlevel - 1].upgrade2.ToString() + "%";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("After").gameObject.GetComponent<UILabel>().text = "-" + equipment.upgrades[equipment.currentlevel].upgrade2.ToString() + "%";
          }
          // Shows the price at index currentlevel, which is the same entry UpgradeEquipment checks
          // and deducts.
          upgradeParent.transform.FindChild("Coins").FindChild("Label").gameObject.GetComponent<UILabel>().text = equipment.upgrades[equipment.currentlevel].coins.ToString();
          upgradeParent.transform.FindChild("Gems").FindChild("Label").gameObject.GetComponent<UILabel>().text = equipment.upgrades[equipment.currentlevel].gems.ToString();
          // Hides the selection grid so only the detail panel is visible.
          selectParent.SetActive(false);

        }
        else if (!equipment.purchased)
        {
          upgradeParent.SetActive(true);
          ArmoryGlobals.armoryGlobalsInst.currentEquipment = equipment;
          upgradeParent.transform.FindChild("Armory_Buttons").FindChild("Upgrade_Button").gameObject.SetActive(false);
          upgradeParent.transform.FindChild("Armory_Buttons").FindChild("Purchase_Button").gameObject.SetActive(true);
          upgradeParent.transform.FindChild("EquipmentIcon").gameObject.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName;
          if (equipment.name.Contains("Mask"))
          {
            upgradeParent.transform.FindChild("Upgrade1").gameObject.GetComponent<UISprite>().spriteName = "revice-icon-";
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Name").gameObject.GetComponent<UILabel>().text = "HEALTH";
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Before").gameObject.SetActive(false);
            upgradeParent.transform.FindChild("Upgrade1").FindChild("After").gameObject.GetComponent<UILabel>().text = "+" + equipment.upgrades[equipment.currentlevel - 1].upgrade1.ToString();
            upgradeParent.transform.FindChild("Upgrade2").gameObject.GetComponent<UISprite>().spriteName = "coins-percentage";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Name").gameObject.GetComponent<UILabel>().text = "COINS %";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Before").gameObject.SetActive(false);
            upgradeParent.transform.FindChild("Upgrade2").FindChild("After").gameObject.GetComponent<UILabel>().text = "+" + equipment.upgrades[equipment.currentlevel - 1].upgrade2.ToString() + "%";
          }
          else
          {
            upgradeParent.transform.FindChild("Upgrade1").gameObject.GetComponent<UISprite>().spriteName = "cooldown";
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Name").gameObject.GetComponent<UILabel>().text = "CD %";
            upgradeParent.transform.FindChild("Upgrade1").FindChild("Before").gameObject.SetActive(false);
            upgradeParent.transform.FindChild("Upgrade1").FindChild("After").gameObject.GetComponent<UILabel>().text = "-" + equipment.upgrades[equipment.currentlevel - 1].upgrade1.ToString() + "%";
            upgradeParent.transform.FindChild("Upgrade2").gameObject.GetComponent<UISprite>().spriteName = "reload";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Name").gameObject.GetComponent<UILabel>().text = "RELOAD %";
            upgradeParent.transform.FindChild("Upgrade2").FindChild("Before").gameObject.SetActive(false);
            upgradeParent.transform.FindChild("Upgrade2").FindChild("After").gameObject.GetComponent<UILabel>().text = "-" + equipment.upgrades[equipment.currentlevel - 1].upgrade2.ToString() + "%";
          }
          // Shows the price at index currentlevel - 1, which is the same entry PurchaseEquipment
          // charges.
          upgradeParent.transform.FindChild("Coins").FindChild("Label").gameObject.GetComponent<UILabel>().text = equipment.upgrades[equipment.currentlevel - 1].coins.ToString();
          upgradeParent.transform.FindChild("Gems").FindChild("Label").gameObject.GetComponent<UILabel>().text = equipment.upgrades[equipment.currentlevel - 1].gems.ToString();
          selectParent.SetActive(false);
        }
        else
        {
          ArmoryGlobals.armoryGlobalsInst.currentEquipment = null;
        }
      }
    }
  }

  /// <summary>
  /// Activates only the child whose name exactly equals the item name (case-sensitive, unlike the
  /// lookup in OnClick) and deactivates every other child. If no child matches, all of them end up
  /// hidden.
  /// </summary>
  void SetupEquipmentDescription(GameObject EquipmentsNames, string CurrentEquipmentName)
  {
    foreach (Transform child in EquipmentsNames.transform)
    {
      if (child.name == (CurrentEquipmentName))
      {
        child.gameObject.SetActive(true);
      }
      else
      {
        child.gameObject.SetActive(false);
      }
    }
  }
}
