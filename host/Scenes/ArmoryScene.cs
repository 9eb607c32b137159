/*
 * Builds the MainMenu's armory and shops out of plain objects and scripts. Build creates the
 * armory panel with its balances, buy-coins panel, message popup, three tabs, and item slots with
 * their upgrade panels. It then creates the packs shop, the worlds-pack popup and the shotgun
 * tutorial. The item slots come from the item names in the packed database, read in ID order.
 * Buttons either switch panels on and off through Switch, or call a named method on a panel's
 * scripts through Message. Helpers make the repeated pieces: balance labels, hidden popups, slots
 * and upgrade panels. Each piece gets exactly the child names the scripts look up.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;
using UnityEngine;
using static Host.Build;

namespace Host {

    // The armory and the shops of the MainMenu scene: the armory with its tabs, item slots, upgrade
    // panels, message and buy-coins panel, the shotgun tutorial, the packs shop and the worlds pack.
    public static class ArmoryScene {
        /// <summary>
        /// These fields are static, so each call of Build overwrites them with the newest scene's
        /// objects.
        /// </summary>
        public static GameObject Packs;       // CyclePacks root, inactive
        public static GameObject WorldsPack;  // worlds-pack popup with InGamePurchases, inactive

        /// <summary>
        /// The armory starts hidden. ArmoryButton shows it and hides the main menu, and the
        /// armory's Back button does the reverse.
        /// </summary>
        public static void Build(GameObject uiRoot, GameObject mainMenuUI) {
            GameObject armory = Obj("Armory", uiRoot, false);
            ArmoryGlobals globals = armory.AddComponent<ArmoryGlobals>();
            Switch(Button("ArmoryButton", mainMenuUI), armory, mainMenuUI);
            Switch(Button("Back", armory), mainMenuUI, armory);

            // Balances: the armory's own, and the buy-coins panel's that replaces them.
            GameObject balances = Obj("CoinsGems", armory);
            // The armory's globals share the Coins and Gems labels of this CoinsGemsRank.
            CoinsGemsRank shown = Balances(balances);
            globals.coins = shown.coins;
            globals.gems = shown.gems;
            globals.coinsGemsOld = balances;
            // The Add button swaps the balances for the buy-coins panel, and Close swaps them
            // back.
            GameObject buyCoins = globals.buyCoinsRoot = Obj("BuyCoins", armory, false);
            Switch(Button("Add", balances), buyCoins, balances);
            Switch(Button("Close", buyCoins), balances, buyCoins);
            // The buy-coins panel has its own Coins, Gems and Rank labels, and these are handed to
            // its transfer script.
            CoinsGemsRank rank = Balances(buyCoins);
            TransferCoinsArmory transfer = buyCoins.AddComponent<TransferCoinsArmory>();
            transfer.rankCoins = rank.coins;
            transfer.rankGems = rank.gems;
            transfer.transferOK = Popup("TransferOK", buyCoins);
            transfer.transforCoin = Label("Coins", transfer.transferOK, "");
            transfer.transforGems = Label("Gems", transfer.transferOK, "");
            // Unlike the two confirm popups, the refusal panel gets no TweenScale.
            transfer.noTransfer = Obj("NoTransfer", buyCoins, false);
            transfer.transferGemsOK = Popup("TransferGemsOK", buyCoins);
            transfer.transferMoney = Label("Money", transfer.transferGemsOK, "");
            transfer.transferGems = Label("Gems", transfer.transferGemsOK, "");
            transfer.Sound_Cash = Clip("Cash");
            // The buttons are wired after the popups exist, because the Yes, No and OK buttons are
            // placed inside them.
            TransferButtons(buyCoins, transfer.transferOK, transfer.transferGemsOK, transfer.noTransfer);

            // The message popup and the dark background both start hidden.
            globals.messageUI = Popup("Message", armory);
            globals.messageText = Label("Text", globals.messageUI, "");
            globals.darkBackground = Obj("DarkBackground", armory, false);
            globals.Sound_WeaponUpgraded = Clip("WeaponUpgraded");
            globals.Sound_WeaponPurchased = Clip("WeaponPurchased");
            globals.Sound_PUPUpgraded = Clip("PowerUpUpgraded");
            globals.Sound_PUPPurchased = Clip("PowerUpPurchased");
            globals.Sound_EquipmentUpgraded = Clip("EquipmentUpgraded");
            globals.Sound_EquipmentPurchased = Clip("EquipmentPurchased");

            // Tabs: ButtonSelection picks the panel by the button's name.
            string[] tabNames = { "Weapons", "PowerUps", "Equipments" };
            // Of the three tab panels, only Weapons starts active, and each panel gets a
            // TweenPosition.
            GameObject[] tabs = new GameObject[3];
            for (int i = 0; i < 3; i++) {
                tabs[i] = Obj(tabNames[i], armory, i == 0);
                tabs[i].AddComponent<TweenPosition>();
            }
            foreach (string name in tabNames) {
                ButtonSelection tab = Button("Tab" + name, armory).AddComponent<ButtonSelection>();
                tab.weapons = tabs[0];
                tab.powerUps = tabs[1];
                tab.equipments = tabs[2];
            }

            // One slot per item of the database, in its order; weapon slots carry a two-character prefix.
            List<string> names = Names("T_WEAPONS");
            // Names returns the weapon names in ID order. The panel is placed under the armory and
            // starts hidden.
            GameObject panel = UpgradePanel("WeaponUpgrade", tabs[0], "WeaponsNames", names, "Damage", "Ammo", "Clip", "Reload");
            GameObject models = Obj("MenuWeapons_After", panel);
            SetupWeapons weapons = tabs[0].AddComponent<SetupWeapons>();
            weapons.weapons = new List<GameObject>();
            for (int i = 0; i < names.Count; i++) {
                // The prefix is the slot's one-based position in two digits: for i = 2 it is "03".
                // The sprite keeps the plain name.
                GameObject slot = Slot((i + 1).ToString("00") + names[i], tabs[0], names[i]);
                PurchaseUpgradeWeapons item = slot.AddComponent<PurchaseUpgradeWeapons>();
                item.upgradeParent = panel;
                item.selectParent = tabs[0];
                // Every weapon slot shares this one upgrade panel, the Weapons tab and the models
                // object.
                item.menuWeapons_After = models;
                weapons.weapons.Add(slot);
                GameObject model = Obj("Weapon_" + names[i], models);
                // Each weapon's model holds three children, one for each upgrade level from 2 to
                // 4.
                for (int level = 2; level <= 4; level++) Obj(names[i] + "_Upgrade" + level, model);
                // If no weapon is named ShotGun, the tutorial slot is left unset.
                if (names[i] == "ShotGun") globals.shotgunWeaponTutorial = slot;
            }

            names = Names("T_POWERUPS");
            // The power-up panel has Damage, Cooldown and Missiles rows and an icon sprite.
            panel = UpgradePanel("PowerUpUpgrade", tabs[1], "PowerUpsNames", names, "Damage", "Cooldown", "Missiles");
            Sprite("PowerUpIcon", panel, "");
            SetupPowerUps powerUps = tabs[1].AddComponent<SetupPowerUps>();
            powerUps.powerups = new List<GameObject>();
            foreach (string name in names) {
                // Power-up and equipment slots use the bare item name, with no prefix.
                GameObject slot = Slot(name, tabs[1], name);
                PurchaseUpgradePowerUps item = slot.AddComponent<PurchaseUpgradePowerUps>();
                item.upgradeParent = panel;
                item.selectParent = tabs[1];
                powerUps.powerups.Add(slot);
            }

            names = Names("T_EQUIPMENTS");
            panel = UpgradePanel("EquipmentUpgrade", tabs[2], "EquipmentsNames", names, "Upgrade1", "Upgrade2");
            Sprite("EquipmentIcon", panel, "");
            for (int i = 1; i <= 2; i++) {
                // Find relies on UpgradePanel having already made the Upgrade1 and Upgrade2 rows
                // from its row names. Each row also gets a sprite and a Name label, alongside its
                // Before and After labels.
                GameObject row = panel.transform.Find("Upgrade" + i).gameObject;
                row.AddComponent<UISprite>();
                Label("Name", row, "");
            }
            SetupEquipments equipments = tabs[2].AddComponent<SetupEquipments>();
            equipments.equipments = new List<GameObject>();
            foreach (string name in names) {
                GameObject slot = Slot(name, tabs[2], name);
                PurchaseUpgradeEquipments item = slot.AddComponent<PurchaseUpgradeEquipments>();
                item.upgradeParent = panel;
                item.selectParent = tabs[2];
                equipments.equipments.Add(slot);
            }

            // The packs shop: a pack per weapon pack and the complete pack, priced in stars as the
            // Buy methods check them.
            Packs = Obj("Packs", uiRoot, false);
            CoinsGemsRank packBalances = Balances(Packs);
            CyclePacks shop = Packs.AddComponent<CyclePacks>();
            shop.coins = packBalances.coins;
            shop.gems = packBalances.gems;
            shop.eggs = Label("Stars", Packs, "");
            shop.mainRoot = mainMenuUI;
            shop.disabledPanel = Obj("Shop", Packs);
            shop.grid = Obj("Grid", shop.disabledPanel);
            shop.grid.AddComponent<UIGrid>();
            shop.packs = new List<GameObject>();
            string[] packs = { "Bazooka", "DualGun", "GrenadeLauncher", "ShotGunRifle", "MiniGun", "Complete" };
            // These two arrays pair up by index: six packs and six star prices. For example, index
            // 5 is "06Complete", priced at 165.
            int[] stars = { 15, 40, 65, 90, 130, 165 };
            for (int i = 0; i < packs.Length; i++) {
                GameObject pack = Obj((i + 1).ToString("00") + packs[i], shop.grid);
                GameObject getIt = Sprite("GetIt Button", pack, "GetIt").gameObject;
                getIt.AddComponent<BoxCollider>();
                getIt.AddComponent<TweenScale>();
                // The pack's GetIt button calls Buy plus the pack name on the shop's scripts, for
                // example BuyComplete.
                Message(getIt, Packs, "Buy" + packs[i]);
                Label("Price", getIt, stars[i].ToString());
                shop.packs.Add(pack);
            }
            // The all-owned panel and the purchase message start hidden. The message's OK button
            // calls OK on the shop's scripts.
            shop.enabledPanel = Obj("AllOwned", Packs, false);
            shop.buyPackMessage = Obj("Message", Packs, false);
            shop.messageItem = Label("Item", shop.buyPackMessage, "");
            Message(Button("OK", shop.buyPackMessage), Packs, "OK");
            shop.Sound_Cash = Clip("Cash");
            // Close shows the main menu and hides the shop. PacksButton only shows the shop, so
            // the main menu stays active under it.
            Switch(Button("Close", Packs), mainMenuUI, Packs);
            Switch(Button("PacksButton", mainMenuUI), Packs, null);

            WorldsPack = Obj("WorldsPack", uiRoot, false);
            WorldsPack.AddComponent<InGamePurchases>();
            // The worlds pack's Close button only hides the popup and shows nothing.
            Switch(Button("Close", WorldsPack), null, WorldsPack);

            // The armory tutorial, last so that it opens the armory after the rest is awake.
            GameObject tutorial = Obj("ShotgunTutorial", armory, false);
            Switch(Button("OK", tutorial), null, tutorial);
            // MainMenuArmory sits on an active object of its own under uiRoot, holding the main,
            // armory and pack panels and the tutorial.
            MainMenuArmory menuArmory = Obj("MainMenuArmory", uiRoot).AddComponent<MainMenuArmory>();
            menuArmory.mainPanel = mainMenuUI;
            menuArmory.armoryPanel = armory;
            menuArmory.packPanel = Packs;
            menuArmory.shotGunTutorial = tutorial;
        }

        // The item names of a table of the packed database, by ID, as the scene's slots follow them.
        static List<string> Names(string table) {
            // Each call opens its own read-only connection to the database that Game.Start packed.
            // A table with no rows gives an empty list.
            List<string> names = new List<string>();
            using (SqliteConnection c = new SqliteConnection("Data Source=" + Path.Combine(Application.streamingAssetsPath, "PNamNam.db") + ";Mode=ReadOnly;Pooling=False")) {
                c.Open();
                SqliteCommand cmd = c.CreateCommand();
                // The table name is joined into the SQL text, and rows come back sorted by ID.
                cmd.CommandText = "SELECT NAME FROM " + table + " ORDER BY ID";
                using (SqliteDataReader r = cmd.ExecuteReader()) {
                    while (r.Read()) names.Add(r.GetString(0));
                }
            }
            return names;
        }

        /// <summary>
        /// The Coins, Gems and Rank labels are created as children of the given object.
        /// </summary>
        static CoinsGemsRank Balances(GameObject go) {
            CoinsGemsRank balances = go.AddComponent<CoinsGemsRank>();
            balances.coins = Label("Coins", go, "");
            balances.gems = Label("Gems", go, "");
            balances.rank = Label("Rank", go, "");
            return balances;
        }

        /// <summary>
        /// Popups start hidden and carry a TweenScale.
        /// </summary>
        static GameObject Popup(string name, GameObject parent) {
            GameObject go = Obj(name, parent, false);
            go.AddComponent<TweenScale>();
            return go;
        }

        // An item slot with the children that the Setup scripts look up.
        static GameObject Slot(string name, GameObject parent, string sprite) {
            // The slot is a clickable sprite. Its WorldUnlock, Lock and FullUpgrade children start
            // hidden, and its Upgrades child holds marks for levels 2 to 4.
            GameObject slot = Sprite(name, parent, sprite).gameObject;
            slot.AddComponent<BoxCollider>();
            Obj("WorldUnlock", slot, false);
            Obj("Lock", slot, false);
            Sprite("Background", slot, "");
            Label("Label", slot, "");
            Label("Coins Label", Obj("Coins", slot), "");
            Label("Gems Label", Obj("Gems", slot), "");
            Obj("FullUpgrade", slot, false);
            GameObject marks = Obj("Upgrades", slot);
            for (int level = 2; level <= 4; level++) Sprite("Upgrade" + level, marks, "Upgrade");
            return slot;
        }

        // An item's upgrade panel beside its tab: the item names, the buttons calling ArmoryGlobals'
        // upgrade and purchase of the panel's kind of item, before/after rows and the price; Back
        // returns to the tab.
        static GameObject UpgradePanel(string name, GameObject tab, string namesName, List<string> items, params string[] rows) {
            // The panel is created under the tab's parent, the armory, and starts hidden. Its Back
            // button shows the tab again and hides the panel.
            GameObject panel = Obj(name, tab.transform.parent.gameObject, false);
            Switch(Button("Back", panel), tab, panel);
            GameObject names = Obj(namesName, panel);
            foreach (string item in items) Obj(item, names);
            GameObject buttons = Obj("Armory_Buttons", panel);
            // The method kind comes from the panel name. "WeaponUpgrade" gives "Weapon", so the
            // buttons call UpgradeWeapon and PurchaseWeapon on the armory's scripts.
            string kind = name.Replace("Upgrade", "");
            Message(Button("Upgrade_Button", buttons), panel.transform.parent.gameObject, "Upgrade" + kind);
            Message(Button("Purchase_Button", buttons), panel.transform.parent.gameObject, "Purchase" + kind);
            foreach (string row in rows) {
                GameObject go = Obj(row, panel);
                Label("Before", go, "");
                Label("After", go, "");
            }
            // Both price labels are named "Label", under Coins and under Gems.
            Label("Label", Obj("Coins", panel), "");
            Label("Label", Obj("Gems", panel), "");
            return panel;
        }
    }
}
