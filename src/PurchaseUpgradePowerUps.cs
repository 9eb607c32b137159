/*
 * Fills the power-up upgrade panel when a power-up icon is clicked and stores the chosen power-up
 * in ArmoryGlobals for its Purchase and Upgrade methods. The entry is found in the shared power-up
 * list by a case-insensitive match on the icon's name. Only unlocked power-ups get a panel. Owned
 * ones below level 4 get before/after upgrade figures, and unowned ones get their starting figures
 * with a purchase button.
 */
using UnityEngine;

public class PurchaseUpgradePowerUps : MonoBehaviour
{
  public GameObject upgradeParent;
  public GameObject selectParent;

  void OnClick()
  {
    foreach (DatabaseInformation.ArmoryPowerUps powerup in GameInfomration.gameInfomrationInst.armoryPowerUpsInformation)
    {
      if (string.Compare(powerup.name, gameObject.name, true) == 0)
      {
        SetupPowerUpDescription(upgradeParent.transform.FindChild("PowerUpsNames").gameObject, powerup.name);
        // Upgrade view, which needs the power-up to be unlocked, owned and below level 4. Before
        // reads index currentlevel - 1 and After reads index currentlevel, the tier UpgradePowerUp
        // charges for.
        if (powerup.currentlevel < 4 && powerup.unlocked && powerup.purchased)
        {
          upgradeParent.SetActive(true);
          ArmoryGlobals.armoryGlobalsInst.currentPowerUp = powerup;
          upgradeParent.transform.FindChild("Armory_Buttons").FindChild("Upgrade_Button").gameObject.SetActive(true);
          upgradeParent.transform.FindChild("Armory_Buttons").FindChild("Purchase_Button").gameObject.SetActive(false);
          upgradeParent.transform.FindChild("PowerUpIcon").gameObject.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName;
          // Only these two exact, case-sensitive names show the duration row, which is filled from
          // the time field. The row is hidden for every other power-up.
          if(powerup.name == "Freeze" || powerup.name == "Shield")
          {
            upgradeParent.transform.FindChild("Damage").gameObject.SetActive(true);
            upgradeParent.transform.FindChild("Damage").FindChild("Before").gameObject.SetActive(true);
            upgradeParent.transform.FindChild("Damage").FindChild("Before").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel - 1].time.ToString();
            upgradeParent.transform.FindChild("Damage").FindChild("After").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel].time.ToString() + "SEC";
          }
          else
          {
            upgradeParent.transform.FindChild("Damage").gameObject.SetActive(false);
          }
          upgradeParent.transform.FindChild("Cooldown").FindChild("Before").gameObject.SetActive(true);
          upgradeParent.transform.FindChild("Cooldown").FindChild("Before").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel - 1].cooldown.ToString();
          upgradeParent.transform.FindChild("Cooldown").FindChild("After").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel].cooldown.ToString();
          // Only "Homing" shows the missile-count row, which is filled from elements.
          if(powerup.name == "Homing")
          {
            upgradeParent.transform.FindChild("Missiles").gameObject.SetActive(true);
            upgradeParent.transform.FindChild("Missiles").FindChild("Before").gameObject.SetActive(true);
            upgradeParent.transform.FindChild("Missiles").FindChild("Before").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel - 1].elements.ToString();
            upgradeParent.transform.FindChild("Missiles").FindChild("After").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel].elements.ToString();
          }
          else
          {
            upgradeParent.transform.FindChild("Missiles").gameObject.SetActive(false);
          }
          upgradeParent.transform.FindChild("Coins").FindChild("Label").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel].coins.ToString();
          upgradeParent.transform.FindChild("Gems").FindChild("Label").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel].gems.ToString();
          selectParent.SetActive(false);

        }
        else if (powerup.unlocked && !powerup.purchased)
        {
          upgradeParent.SetActive(true);
          ArmoryGlobals.armoryGlobalsInst.currentPowerUp = powerup;
          upgradeParent.transform.FindChild("Armory_Buttons").FindChild("Upgrade_Button").gameObject.SetActive(false);
          upgradeParent.transform.FindChild("Armory_Buttons").FindChild("Purchase_Button").gameObject.SetActive(true);
          upgradeParent.transform.FindChild("PowerUpIcon").gameObject.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName;
          if (powerup.name == "Freeze" || powerup.name == "Shield")
          {
            upgradeParent.transform.FindChild("Damage").gameObject.SetActive(true);
            upgradeParent.transform.FindChild("Damage").FindChild("Before").gameObject.SetActive(false);
            upgradeParent.transform.FindChild("Damage").FindChild("After").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel - 1].time.ToString() + "SEC";
          }
          else
          {
            upgradeParent.transform.FindChild("Damage").gameObject.SetActive(false);
          }
          upgradeParent.transform.FindChild("Cooldown").FindChild("Before").gameObject.SetActive(false);
          upgradeParent.transform.FindChild("Cooldown").FindChild("After").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel - 1].cooldown.ToString() + "SEC";
          if(powerup.name == "Homing")
          {
            upgradeParent.transform.FindChild("Missiles").gameObject.SetActive(true);
            upgradeParent.transform.FindChild("Missiles").FindChild("Before").gameObject.SetActive(false);
            upgradeParent.transform.FindChild("Missiles").FindChild("After").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel - 1].elements.ToString();
          }
          else
          {
            upgradeParent.transform.FindChild("Missiles").gameObject.SetActive(false);
          }
          upgradeParent.transform.FindChild("Coins").FindChild("Label").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel - 1].coins.ToString();
          upgradeParent.transform.FindChild("Gems").FindChild("Label").gameObject.GetComponent<UILabel>().text = powerup.upgrades[powerup.currentlevel - 1].gems.ToString();
          selectParent.SetActive(false);

        }
        else
        {
          ArmoryGlobals.armoryGlobalsInst.currentPowerUp = null;
        }
      }
    }
  }

  /// <summary>
  /// Shows only the description child whose name exactly equals the power-up name and hides all the
  /// others.
  /// </summary>
  void SetupPowerUpDescription(GameObject PowerUpNames, string CurrentPowerUpame)
  {
    foreach (Transform child in PowerUpNames.transform)
    {
      if (child.name == (CurrentPowerUpame))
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
