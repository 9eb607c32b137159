/*
 * Each test creates a new Session and sets the player's records or PlayerPrefs where it needs to.
 * It then runs click, send, load, wait and show commands through Session.Run. Finally it reads the
 * scene by slash-separated object paths and the player's records through DatabaseGetter. Run
 * returns the text printed while its commands ran, and the tests search that text for messages and
 * event names. Armory prices are never written out: expected totals come from the database's
 * upgrade lists, so the checks follow the data. State is read only between Run calls, so a check
 * on an intermediate screen needs a Run of its own.
 */
using System.Collections.Generic;
using Host;
using UnityEngine;
using Xunit;

// The armory and the shops of the main menu, driven by typed commands.
public class ArmoryTests {

    /// <summary>
    /// A path that does not resolve makes the GetComponent call on null throw, so a wrong path
    /// fails the test at once instead of comparing against null.
    /// </summary>
    static string Text(string path) {
        return Game.Resolve(path).GetComponent<UILabel>().text;
    }

    /// <summary>
    /// False both for a path that does not resolve and for an object that is switched off itself or
    /// sits under an inactive parent.
    /// </summary>
    static bool Active(string path) {
        GameObject go = Game.Resolve(path);
        return go != null && go.activeInHierarchy;
    }

    static DatabaseInformation.PlayerInfo Player() {
        return DatabaseGetter.GetPlayerInformation();
    }

    [Fact]
    public void TabsSlotsAndItemPanelsShowTheDatabase() {
        Session s = new Session();
        string shown = s.Run("click ArmoryButton", "show Armory");
        // Index 0 is the first slot, 01HandGun. The hand gun starts at level 1, as the
        // too-few-coins test confirms, so upgrades[1] holds the price and stats of its next level.
        DatabaseInformation.ArmoryWeapons handGun = DatabaseGetter.GetArmoryWeaponsInformation()[0];
        // The show output prints the coin label as Coins "25000", the balance a new Session starts
        // with, which the pack tests also add to.
        Assert.Contains("Coins \"25000\"", shown);
        Assert.Equal("UPGRADE", Text("Armory/Weapons/01HandGun/Label"));
        Assert.Equal(handGun.upgrades[1].Coins.ToString(), Text("Armory/Weapons/01HandGun/Coins/Coins Label"));
        Assert.Equal("LOCKED", Text("Armory/Weapons/04Bazooka/Label"));
        Assert.True(Active("Armory/Weapons/04Bazooka/WorldUnlock"));
        Assert.True(Active("Armory/Weapons/04Bazooka/Lock"));
        Assert.False(Active("Armory/Weapons/01HandGun/Lock"));
        // activeSelf reads the lock's own flag, whether or not the Equipments tab above it is
        // currently shown.
        Assert.False(Game.Resolve("Armory/Equipments/Mask/Lock").activeSelf);

        // Opening a slot hides the list and shows the upgrade panel. An owned weapon offers
        // Upgrade rather than Purchase, and the After column previews upgrades[1].
        s.Run("click Armory/Weapons/01HandGun");
        Assert.False(Active("Armory/Weapons"));
        Assert.True(Active("Armory/WeaponUpgrade/Armory_Buttons/Upgrade_Button"));
        Assert.False(Active("Armory/WeaponUpgrade/Armory_Buttons/Purchase_Button"));
        Assert.True(Active("Armory/WeaponUpgrade/WeaponsNames/HandGun"));
        Assert.True(Active("Armory/WeaponUpgrade/MenuWeapons_After/Weapon_HandGun/HandGun_Upgrade2"));
        Assert.Equal(handGun.upgrades[1].damage.ToString(), Text("Armory/WeaponUpgrade/Damage/After"));

        s.Run("click Armory/TabEquipments");
        Assert.True(Active("Armory/Equipments"));
        // The Mask is not owned yet, so its slot says GET IT and its panel offers Purchase.
        Assert.Equal("GET IT", Text("Armory/Equipments/Mask/Label"));
        s.Run("click Armory/Equipments/Mask");
        Assert.Equal("HEALTH", Text("Armory/EquipmentUpgrade/Upgrade1/Name"));
        Assert.True(Active("Armory/EquipmentUpgrade/Armory_Buttons/Purchase_Button"));
        // Freeze is still locked, so clicking its slot leaves PowerUpUpgrade closed.
        s.Run("click Armory/TabPowerUps", "click Armory/PowerUps/Freeze");
        Assert.False(Active("Armory/PowerUpUpgrade"));
        Assert.Equal("LOCKED", Text("Armory/PowerUps/Freeze/Label"));
    }

    [Fact]
    public void TheTutorialOpensTheShotgunPanelOnce() {
        Session s = new Session();
        // With ShotGun unlocked and ArmoryTutorial at 1, loading the menu opens the armory on the
        // shotgun's upgrade panel, and Packs stays hidden.
        DatabaseGetter.UnlockWeapon("ShotGun");
        PlayerPrefs.SetInt("ArmoryTutorial", 1);
        s.Run("load MainMenu", "wait 0.1");
        Assert.True(Active("Armory/ShotgunTutorial"));
        Assert.True(Active("Armory/WeaponUpgrade/WeaponsNames/ShotGun"));
        Assert.True(Active("Armory/WeaponUpgrade/Armory_Buttons/Upgrade_Button"));
        Assert.False(Active("Packs"));
        // The tutorial moves the pref from 1 to 2, so the next load finds 2 and leaves the armory
        // closed.
        Assert.Equal(2, PlayerPrefs.GetInt("ArmoryTutorial"));
        s.Run("load MainMenu", "wait 0.1");
        Assert.False(Active("Armory"));
    }

    [Fact]
    public void AWeaponAPowerUpAndAnEquipmentAreBoughtThenUpgraded() {
        Session s = new Session();
        DatabaseGetter.UnlockWeapon("Bazooka");
        DatabaseGetter.UnlockPowerUp("Shield");
        DatabaseGetter.SetCoinsGems(900000, 900);
        DatabaseInformation.PlayerInfo before = Player();
        // Indexes 3, 2 and 0 are the Bazooka, the Shield and the Mask, the slots clicked below.
        // Each list is indexed by level, so [0] is the purchase price and [1] the first upgrade.
        List<DatabaseInformation.ArmoryWeaponsUpgrades> w = DatabaseGetter.GetArmoryWeaponsInformation()[3].upgrades;
        List<DatabaseInformation.ArmoryPowerUpsUpgrades> p = DatabaseGetter.GetArmoryPowerUpsInformation()[2].upgrades;
        List<DatabaseInformation.ArmoryEquipmentsUpgrades> e = DatabaseGetter.GetArmoryEquipmentsInformation()[0].upgrades;
        // For each item the commands purchase it, go back, reopen the slot and upgrade, so every
        // item is bought once and upgraded once. The two show commands put the Bazooka purchase
        // message and the Mask upgrade message into the output.
        string output = s.Run("load MainMenu", "click ArmoryButton",
            "click Armory/Weapons/04Bazooka", "click WeaponUpgrade/Armory_Buttons/Purchase_Button", "show Armory/Message",
            "click Armory/WeaponUpgrade/Back", "click Armory/Weapons/04Bazooka", "click WeaponUpgrade/Armory_Buttons/Upgrade_Button",
            "click Armory/TabPowerUps", "click Armory/PowerUps/Shield", "click PowerUpUpgrade/Armory_Buttons/Purchase_Button",
            "click Armory/PowerUpUpgrade/Back", "click Armory/PowerUps/Shield", "click PowerUpUpgrade/Armory_Buttons/Upgrade_Button",
            "click Armory/TabEquipments", "click Armory/Equipments/Mask", "click EquipmentUpgrade/Armory_Buttons/Purchase_Button",
            "click Armory/EquipmentUpgrade/Back", "click Armory/Equipments/Mask", "click EquipmentUpgrade/Armory_Buttons/Upgrade_Button",
            "show Armory/Message", "click Armory/EquipmentUpgrade/Back");
        Assert.Contains("YOU HAVE SUCCESSFULLY PURCHASED THE BAZOOKA", output);
        Assert.Contains("YOU HAVE SUCCESSFULLY UPGRADED YOUR MASK", output);
        Assert.Contains("WeaponPurchased", output);
        Assert.Contains("EquipmentUpgraded", output);

        DatabaseInformation.PlayerInfo after = Player();
        // Weapons use the capitalized Coins and Gems fields, while power-ups and equipment use
        // lowercase ones.
        Assert.Equal(before.coins - w[0].Coins - w[1].Coins - p[0].coins - p[1].coins - e[0].coins - e[1].coins, after.coins);
        Assert.Equal(before.gems - w[0].Gems - w[1].Gems - p[0].gems - p[1].gems - e[0].gems - e[1].gems, after.gems);
        Assert.Equal(after.coins.ToString(), Text("Armory/CoinsGems/Coins"));
        // The test expects both the purchase and the upgrade to add e[0]'s values; with an
        // upgrade1 of 10, health would rise by 20.
        Assert.Equal(before.health + 2 * e[0].upgrade1, after.health);
        Assert.Equal(before.coins_perc + 2 * e[0].upgrade2, after.coins_perc);

        DatabaseInformation.ArmoryWeapons bazooka = DatabaseGetter.GetArmoryWeaponsInformation()[3];
        DatabaseInformation.ArmoryPowerUps shield = DatabaseGetter.GetArmoryPowerUpsInformation()[2];
        DatabaseInformation.ArmoryEquipments mask = DatabaseGetter.GetArmoryEquipmentsInformation()[0];
        Assert.True(bazooka.purchased && shield.purchased && mask.purchased);
        // Level 2 after one purchase and one upgrade, so the Mask's slot now shows e[2].coins, the
        // price of the following step.
        Assert.Equal(new[] { 2, 2, 2 }, new[] { bazooka.currentlevel, shield.currentlevel, mask.currentlevel });
        Assert.Equal("UPGRADE", Text("Armory/Equipments/Mask/Label"));
        Assert.Equal(e[2].coins.ToString(), Text("Armory/Equipments/Mask/Coins/Coins Label"));
        Assert.True(Active("Armory/Equipments/Mask/Upgrades/Upgrade2"));

        // The last message is expected to have hidden itself after a wait of 3.
        s.Run("wait 3");
        Assert.False(Active("Armory/Message"));
    }

    [Fact]
    public void TooFewCoinsOpensTheBuyCoinsPanelAndChangesNothing() {
        Session s = new Session();
        // With 10 coins the hand gun's upgrade opens BuyCoins instead, hides the coin bar, and
        // changes neither the balance nor the level.
        DatabaseGetter.SetCoinsGems(10, 0);
        s.Run("click ArmoryButton", "click Armory/Weapons/01HandGun", "click WeaponUpgrade/Armory_Buttons/Upgrade_Button");
        Assert.True(Active("Armory/BuyCoins"));
        Assert.False(Active("Armory/CoinsGems"));
        Assert.False(Active("Armory/Message"));
        Assert.Equal("10", Text("Armory/BuyCoins/Coins"));
        Assert.Equal(10, Player().coins);
        Assert.Equal(1, DatabaseGetter.GetArmoryWeaponsInformation()[0].currentlevel);
    }

    [Fact]
    public void CoinsAreTransferredToGemsOrRefused() {
        Session s = new Session();
        // Transfer100 trades 100000 coins for 50 gems: after Yes, 150000 and 20 become 50000 and
        // 70. The confirmation shows the amount as 100.000.
        DatabaseGetter.SetCoinsGems(150000, 20);
        s.Run("click ArmoryButton", "click Armory/CoinsGems/Add", "click Armory/BuyCoins/Transfer100");
        Assert.True(Active("Armory/BuyCoins/TransferOK"));
        Assert.Equal("100.000", Text("Armory/BuyCoins/TransferOK/Coins"));
        s.Run("click Armory/BuyCoins/TransferOK/Yes");
        Assert.Equal(50000, Player().coins);
        Assert.Equal(70, Player().gems);
        Assert.Equal("70", Text("Armory/BuyCoins/Gems"));

        // With 50000 coins left, the same trade is refused through NoTransfer and nothing is
        // taken.
        s.Run("click Armory/BuyCoins/Transfer100");
        Assert.True(Active("Armory/BuyCoins/NoTransfer"));
        Assert.False(Active("Armory/BuyCoins/TransferOK"));
        Assert.Equal(50000, Player().coins);

        // Buy500 shows a price of 3.99. The gem count is read only after GemsPurchaseSuccessful is
        // sent to BuyCoins, and 70 + 500 gives 570.
        string output = s.Run("click Armory/BuyCoins/NoTransfer/OK", "click Armory/BuyCoins/Buy500", "click Armory/BuyCoins/TransferGemsOK/Yes", "send Armory/BuyCoins GemsPurchaseSuccessful");
        Assert.False(Active("Armory/BuyCoins/NoTransfer"));
        Assert.Equal("3.99", Text("Armory/BuyCoins/TransferGemsOK/Money"));
        Assert.Contains("Cash", output);
        Assert.Equal(570, Player().gems);
        s.Run("click Armory/BuyCoins/Close");
        Assert.Equal("570", Text("Armory/CoinsGems/Gems"));
    }

    [Fact]
    public void APackIsBoughtByStarsAndGoneAfterOK() {
        Session s = new Session();
        // Three stars on each of levels 1 to 5 give the 15 shown. At that count the Bazooka pack's
        // button is fully opaque, the DualGun pack's is dimmed to alpha 0.2, and clicking the
        // dimmed one opens no message.
        for (int level = 1; level <= 5; level++) DatabaseGetter.SetLevelStars(3, level, 1);
        s.Run("click PacksButton");
        Assert.Equal("15", Text("Packs/Stars"));
        Assert.Equal(1f, Game.Resolve("Packs/Shop/Grid/01Bazooka/GetIt Button").GetComponent<UISprite>().alpha);
        Assert.Contains("GetIt Button [GetIt] alpha 0.2", s.Run("show Packs/Shop/Grid/02DualGun"));

        s.Run("click Packs/Shop/Grid/02DualGun/GetIt Button");
        Assert.False(Active("Packs/Message"));
        // The Bazooka pack adds 50000 coins and 25 gems to the starting 25000 and 20 and marks
        // weapon 3 as purchased. Its slot stays until OK is clicked, then is removed while the
        // other packs remain.
        s.Run("click Packs/Shop/Grid/01Bazooka/GetIt Button");
        Assert.Equal("BAZOOKA PACK", Text("Packs/Message/Item"));
        Assert.Equal(25000 + 50000, Player().coins);
        Assert.Equal(20 + 25, Player().gems);
        Assert.True(DatabaseGetter.GetArmoryWeaponsInformation()[3].purchased);
        Assert.NotNull(Game.Resolve("Packs/Shop/Grid/01Bazooka"));

        s.Run("click Packs/Message/OK");
        Assert.False(Active("Packs/Message"));
        Assert.Null(Game.Resolve("Packs/Shop/Grid/01Bazooka"));
        Assert.NotNull(Game.Resolve("Packs/Shop/Grid/02DualGun"));
        // The shop's coin label has no thousands separator, unlike the 100.000 on the transfer
        // screen.
        Assert.Equal("75000", Text("Packs/Coins"));
    }

    [Fact]
    public void TheWorldsPackUnlocksWorldsTwoAndThree() {
        Session s = new Session();
        // With WorldPacks at 1, the loaded menu shows the WorldsPack offer; before buying, the
        // second world card reports isLocked false.
        PlayerPrefs.SetInt("WorldPacks", 1);
        s.Run("load MainMenu", "wait 0.1");
        Assert.True(Active("WorldsPack"));
        Assert.False(MainMenu.mainMenuInst.worldParent.transform.GetChild(1).GetComponent<WorldScript>().isLocked);

        // The output must print an Application.OpenURL call, and the balance becomes 25000 +
        // 50000; afterwards all three world cards are checked.
        string output = s.Run("send WorldsPack WorldsPack", "send " + MainMenu.mainMenuInst.name + " WorldsBought", "wait 0.1");
        Assert.Contains("Application.OpenURL", output);
        Assert.Equal(25000 + 50000, Player().coins);
        Transform cards = MainMenu.mainMenuInst.worldParent.transform;
        Assert.Equal(3, cards.childCount);
        foreach (Transform card in cards) {
            Assert.True(card.GetComponent<WorldScript>().isLocked);
            Assert.False(card.Find("Locked").gameObject.activeSelf);
        }
    }
}
