/*
 * Runs the armory shop's buy and upgrade transactions for weapons, power-ups and equipment. The
 * panel click handlers store the selected item in the shared static instance, and the Purchase and
 * Upgrade methods here read that selection. Each of these methods parses the balance from the coin
 * and gem labels and checks the price for the item's current level. If the balance covers it, the
 * method deducts the price, saves the new balance and item state through DatabaseGetter, updates
 * the matching in-memory list entry and shows a timed confirmation popup. If not, it switches to
 * the buy-coins UI.
 */
using UnityEngine;

public class ArmoryGlobals : MonoBehaviour
{
    /// <summary>
    /// On-screen balance labels, which double as the working balance: every transaction reads its
    /// coins and gems from this text with Convert.ToInt32 and writes the result back. Text that is
    /// not an integer makes Convert.ToInt32 throw a FormatException.
    /// </summary>
    public UILabel coins, gems;
    /// <summary>
    /// Shown together and hidden together when a price is not affordable: buyCoinsRoot is activated
    /// and coinsGemsOld is deactivated.
    /// </summary>
    public GameObject buyCoinsRoot, coinsGemsOld;

    /// <summary>
    /// Set in Start, and used by the PurchaseUpgrade* click handlers to publish the selected item,
    /// so Start must run before any item is clicked.
    /// </summary>
    public static ArmoryGlobals armoryGlobalsInst;
   
    /// <summary>
    /// The item chosen by the last panel click, or null. The matching Purchase or Upgrade method
    /// does nothing while its selection is null.
    /// </summary>
    public DatabaseInformation.ArmoryWeapons currentWeapon;
   
    public DatabaseInformation.ArmoryPowerUps currentPowerUp;
   
    public DatabaseInformation.ArmoryEquipments currentEquipment;

    public GameObject messageUI, darkBackground;
    public UILabel messageText;

    public AudioClip Sound_WeaponUpgraded, Sound_WeaponPurchased, Sound_PUPUpgraded, Sound_PUPPurchased, Sound_EquipmentUpgraded, Sound_EquipmentPurchased;

    /// <summary>
    /// Object whose PurchaseUpgradeWeapons component is clicked programmatically on the tutorial's
    /// first armory visit.
    /// </summary>
    public GameObject shotgunWeaponTutorial;
    // Use this for initialization
    void Start()
    {
        armoryGlobalsInst = this;
        // Clears all three selections so a stale item is never bought before the player picks one.
        currentWeapon = null;
        currentPowerUp = null;
        currentEquipment = null;

        // Tutorial flag: it must be exactly 1 for this to run, and setting it to 2 afterwards
        // stops the branch from running on later visits.
        if (PlayerPrefs.GetInt("ArmoryTutorial") == 1)
        {
            shotgunWeaponTutorial.GetComponent<PurchaseUpgradeWeapons>().TriggerClick();
            PlayerPrefs.SetInt("ArmoryTutorial", 2);
        }
    }
    #region Weapons Functions
    /// <summary>
    /// The upgrade price is the entry at index currentlevel, the next tier after the owned one. For
    /// example, a weapon at level 2 charges upgrades[2] and is saved as level 3, so upgrades needs
    /// an entry one past the highest level that can be upgraded.
    /// </summary>
    void UpgradeWeapon()
    {
        if (currentWeapon != null)
        {
            int coinVal = System.Convert.ToInt32(coins.text);
            int gemVal = System.Convert.ToInt32(gems.text);
            // Both currencies must cover the price. There is no partial charge, and on failure
            // nothing is deducted.
            if (coinVal >= currentWeapon.upgrades[currentWeapon.currentlevel].Coins && gemVal >= currentWeapon.upgrades[currentWeapon.currentlevel].Gems)
            {
                NGUITools.PlaySound(Sound_WeaponUpgraded);
                coinVal -= currentWeapon.upgrades[currentWeapon.currentlevel].Coins;
                gemVal -= currentWeapon.upgrades[currentWeapon.currentlevel].Gems;
                coins.text = coinVal.ToString();
                gems.text = gemVal.ToString();
                // Persists the new balance before the item change, so both stores agree with the
                // labels just written.
                DatabaseGetter.SetCoinsGems(coinVal, gemVal);
                DatabaseGetter.UpgradeWeapon(currentWeapon.name, currentWeapon.currentlevel + 1);
                // Finds the shared list entry by case-insensitive name and increments it, so the
                // next panel opening reads the new level and the next upgrade charges the
                // following tier.
                foreach (DatabaseInformation.ArmoryWeapons e in GameInfomration.gameInfomrationInst.armoryWeaponsInformation)
                {
                    if (string.Compare(e.name, currentWeapon.name, true) == 0)
                    {
                        e.currentlevel++;
                        break;
                    }
                }
                ActivateMessage(false, currentWeapon.name);
            }
            else
            {
                buyCoinsRoot.SetActive(true);
                coinsGemsOld.SetActive(false);
            }
        }
    }

    /// <summary>
    /// The purchase price is the entry at index currentlevel - 1, the tier the unbought item starts
    /// at. For example, currentlevel 1 charges upgrades[0]. Once bought, the next upgrade charges
    /// upgrades[1].
    /// </summary>
    void PurchaseWeapon()
    {
        if (currentWeapon != null)
        {
            int coinVal = System.Convert.ToInt32(coins.text);
            int gemVal = System.Convert.ToInt32(gems.text);
            if (coinVal >= currentWeapon.upgrades[currentWeapon.currentlevel - 1].Coins && gemVal >= currentWeapon.upgrades[currentWeapon.currentlevel - 1].Gems)
            {
                NGUITools.PlaySound(Sound_WeaponPurchased);
                coinVal -= currentWeapon.upgrades[currentWeapon.currentlevel - 1].Coins;
                gemVal -= currentWeapon.upgrades[currentWeapon.currentlevel - 1].Gems;
                coins.text = coinVal.ToString();
                gems.text = gemVal.ToString();
                DatabaseGetter.SetCoinsGems(coinVal, gemVal);
                DatabaseGetter.PurchaseWeapon(currentWeapon.name);
                foreach (DatabaseInformation.ArmoryWeapons e in GameInfomration.gameInfomrationInst.armoryWeaponsInformation)
                {
                    if (string.Compare(e.name, currentWeapon.name, true) == 0)
                    {
                        e.purchased = true;
                        break;
                    }
                }
                ActivateMessage(true, currentWeapon.name);
            }
            else
            {
                buyCoinsRoot.SetActive(true);
                coinsGemsOld.SetActive(false);
            }
        }
    }
    #endregion
    #region PowerUps Functions
    /// <summary>
    /// Works like UpgradeWeapon but on the power-up list, using the lowercase coins and gems price
    /// fields.
    /// </summary>
    void UpgradePowerUp()
    {
        if (currentPowerUp != null)
        {
            int coinVal = System.Convert.ToInt32(coins.text);
            int gemVal = System.Convert.ToInt32(gems.text);
            if (coinVal >= currentPowerUp.upgrades[currentPowerUp.currentlevel].coins && gemVal >= currentPowerUp.upgrades[currentPowerUp.currentlevel].gems)
            {
                NGUITools.PlaySound(Sound_PUPUpgraded);
                coinVal -= currentPowerUp.upgrades[currentPowerUp.currentlevel].coins;
                gemVal -= currentPowerUp.upgrades[currentPowerUp.currentlevel].gems;
                coins.text = coinVal.ToString();
                gems.text = gemVal.ToString();
                DatabaseGetter.SetCoinsGems(coinVal, gemVal);
                DatabaseGetter.UpgradePowerUP(currentPowerUp.name, currentPowerUp.currentlevel + 1);
                foreach (DatabaseInformation.ArmoryPowerUps powerup in GameInfomration.gameInfomrationInst.armoryPowerUpsInformation)
                {
                    if (string.Compare(powerup.name, currentPowerUp.name, true) == 0)
                    {
                        powerup.currentlevel++;
                        break;
                    }
                }
                ActivateMessage(false, currentPowerUp.name);
            }
            else
            {
                buyCoinsRoot.SetActive(true);
                coinsGemsOld.SetActive(false);
            }
        }
    }

    void PurchasePowerUp()
    {
        if (currentPowerUp != null)
        {
            int coinVal = System.Convert.ToInt32(coins.text);
            int gemVal = System.Convert.ToInt32(gems.text);
            if (coinVal >= currentPowerUp.upgrades[currentPowerUp.currentlevel - 1].coins && gemVal >= currentPowerUp.upgrades[currentPowerUp.currentlevel - 1].gems)
            {
                NGUITools.PlaySound(Sound_PUPPurchased);
                coinVal -= currentPowerUp.upgrades[currentPowerUp.currentlevel - 1].coins;
                gemVal -= currentPowerUp.upgrades[currentPowerUp.currentlevel - 1].gems;
                coins.text = coinVal.ToString();
                gems.text = gemVal.ToString();
                DatabaseGetter.SetCoinsGems(coinVal, gemVal);
                DatabaseGetter.PurchasePowerUp(currentPowerUp.name);
                foreach (DatabaseInformation.ArmoryPowerUps powerup in GameInfomration.gameInfomrationInst.armoryPowerUpsInformation)
                {
                    if (string.Compare(powerup.name, currentPowerUp.name, true) == 0)
                    {
                        powerup.purchased = true;
                        break;
                    }
                }
                ActivateMessage(true, currentPowerUp.name);
            }
            else
            {
                buyCoinsRoot.SetActive(true);
                coinsGemsOld.SetActive(false);
            }
        }
    }
    #endregion

    #region Equipment Functions

    /// <summary>
    /// Works like UpgradeWeapon on the equipment list, but it also sends two stat values to the
    /// database.
    /// </summary>
    void UpgradeEquipment()
    {
        if (currentEquipment != null)
        {
            int coinVal = System.Convert.ToInt32(coins.text);
            int gemVal = System.Convert.ToInt32(gems.text);
            if (coinVal >= currentEquipment.upgrades[currentEquipment.currentlevel].coins && gemVal >= currentEquipment.upgrades[currentEquipment.currentlevel].gems)
            {
                NGUITools.PlaySound(Sound_EquipmentUpgraded);
                coinVal -= currentEquipment.upgrades[currentEquipment.currentlevel].coins;
                gemVal -= currentEquipment.upgrades[currentEquipment.currentlevel].gems;
                coins.text = coinVal.ToString();
                gems.text = gemVal.ToString();
                DatabaseGetter.SetCoinsGems(coinVal, gemVal);
                // The stat arguments are the previous tier's upgrade1 and upgrade2 divided by the
                // current level. For example, at level 2 with upgrades[1].upgrade1 = 10, the value
                // sent is 5. currentlevel must be at least 1, both for the index and for the
                // divisor.
                DatabaseGetter.UpgradeEquipment(currentEquipment.name, currentEquipment.currentlevel + 1, currentEquipment.upgrades[currentEquipment.currentlevel - 1].upgrade1 / currentEquipment.currentlevel, currentEquipment.upgrades[currentEquipment.currentlevel - 1].upgrade2 / currentEquipment.currentlevel);
                foreach (DatabaseInformation.ArmoryEquipments equipment in GameInfomration.gameInfomrationInst.armoryEquipmentsInformation)
                {
                    if (string.Compare(equipment.name, currentEquipment.name, true) == 0)
                    {
                        equipment.currentlevel++;
                        break;
                    }
                }
                ActivateMessage(false, currentEquipment.name);
            }
            else
            {
                buyCoinsRoot.SetActive(true);
                coinsGemsOld.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Saves the item at its starting level along with that tier's upgrade1 and upgrade2, which are
    /// the same values the purchase panel shows in its After labels.
    /// </summary>
    void PurchaseEquipment()
    {
        if (currentEquipment != null)
        {
            int coinVal = System.Convert.ToInt32(coins.text);
            int gemVal = System.Convert.ToInt32(gems.text);
            if (coinVal >= currentEquipment.upgrades[currentEquipment.currentlevel - 1].coins && gemVal >= currentEquipment.upgrades[currentEquipment.currentlevel - 1].gems)
            {
                NGUITools.PlaySound(Sound_EquipmentPurchased);
                coinVal -= currentEquipment.upgrades[currentEquipment.currentlevel - 1].coins;
                gemVal -= currentEquipment.upgrades[currentEquipment.currentlevel - 1].gems;
                coins.text = coinVal.ToString();
                gems.text = gemVal.ToString();
                DatabaseGetter.SetCoinsGems(coinVal, gemVal);
                DatabaseGetter.PurchaseEquipment(currentEquipment.name, currentEquipment.currentlevel, currentEquipment.upgrades[currentEquipment.currentlevel - 1].upgrade1, currentEquipment.upgrades[currentEquipment.currentlevel - 1].upgrade2);
                foreach (DatabaseInformation.ArmoryEquipments equipment in GameInfomration.gameInfomrationInst.armoryEquipmentsInformation)
                {
                    if (string.Compare(equipment.name, currentEquipment.name, true) == 0)
                    {
                        equipment.purchased = true;
                        break;
                    }
                }
                ActivateMessage(true, currentEquipment.name);
            }
            else
            {
                buyCoinsRoot.SetActive(true);
                coinsGemsOld.SetActive(false);
            }
        }
    }
    #endregion

    /// <summary>
    /// Shows the confirmation popup. Purchase selects the "PURCHASED THE" wording, otherwise the
    /// "UPGRADED YOUR" wording is used. The scale tween is reset and then enabled so it replays on
    /// every call, even if the popup is already open.
    /// </summary>
    void ActivateMessage(bool Purchase, string Name)
    {
        messageUI.SetActive(true);
        darkBackground.SetActive(true);
        messageUI.GetComponent<TweenScale>().ResetToBeginning();
        messageUI.GetComponent<TweenScale>().enabled = true;
        // Swaps three internal item names, matched case-insensitively, for the names shown to the
        // player. Any other name is shown as it is, in upper case.
        if (string.Compare(Name, "GrenadeLauncher", true) == 0)
        {
            Name = "Tesla-Launcher";
        }
        else if (string.Compare(Name, "ABomb", true) == 0)
        {
            Name = "ThunderStorm";
        }
        else if (string.Compare(Name, "Homing", true) == 0)
        {
            Name = "Homing Missiles";
        }
        if (!Purchase)
        {
            messageText.text = "YOU HAVE SUCCESSFULLY UPGRADED YOUR " + Name.ToUpper();
        }
        else
        {
            messageText.text = "YOU HAVE SUCCESSFULLY PURCHASED THE " + Name.ToUpper();
        }
        // A second purchase within 3 seconds replaces the earlier close, so the popup stays 3
        // seconds after the latest message.
        CancelInvoke("DeactivateMessage");
        Invoke("DeactivateMessage", 3f);
    }

    /// <summary>
    /// Invoked by name from ActivateMessage after 3 seconds. It hides the dim background and the
    /// popup together.
    /// </summary>
    void DeactivateMessage()
    {
        darkBackground.SetActive(false);
        messageUI.SetActive(false);
    }
}
