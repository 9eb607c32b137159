/*
 * Runs a shop of weapon packs that are unlocked by the total star count. On enable it destroys
 * pack objects that are already purchased, then dims the buy button of any pack whose price label
 * exceeds the player's stars. Each Buy method checks its own star threshold, fills the weapon
 * fields and calls Yes. Yes asks InGamePurchases.ElitePack to grant the pack, adds the rewards to
 * the coin and gem labels and marks the matching armory weapon purchased. OK and
 * PurchaseSuccessful call OnEnable again, so the list is rebuilt from the updated state.
 */
using System;
using System.Collections.Generic;
using static DatabaseInformation;
using UnityEngine;

public class CyclePacks : MonoBehaviour
{
    public List<GameObject> packs;
    public GameObject mainRoot;
    public GameObject grid;
    public GameObject disabledPanel;
    public GameObject enabledPanel;
    public GameObject loadingBackground;
    public GameObject buyPackMessage;
    public UILabel messageItem;
    public UILabel messageMoney;
    public UILabel coins;
    public UILabel gems;
    public UILabel eggs;
    public string weaponName;
    public int weaponCoins;
    public int weaponGems;
    public AudioClip Sound_Cash;

    /// <summary>
    /// Star total cached in OnEnable; every Buy method compares against this value, so it is only
    /// as fresh as the last OnEnable.
    /// </summary>
    private int worldsStars;
   
    void OnEnable()
    {
        mainRoot.SetActive(false);
        weaponName = string.Empty;
        weaponCoins = 0;
        weaponGems = 0;
        worldsStars = DatabaseGetter.GetTotalStars();
        eggs.text = worldsStars.ToString();

        // A pack object's name, minus its first two characters, is compared with each armory
        // weapon name.
        for (int i = 0; i < GameInfomration.gameInfomrationInst.armoryWeaponsInformation.Count; i++)
        {
            // Walks packs backwards so that RemoveAt does not shift an unvisited element into the
            // current index. The Complete check sits inside the weapon loop, so it only runs when
            // at least one armory weapon exists.
            for (int k = packs.Count - 1; k >= 0; k--)
            {
                if (packs[k].name.Remove(0, 2) == GameInfomration.gameInfomrationInst.armoryWeaponsInformation[i].name)
                {
                    if (GameInfomration.gameInfomrationInst.armoryWeaponsInformation[i].purchased)
                    {
                        Destroy(packs[k]);
                        packs.RemoveAt(k);
                    }
                }
                else if (packs[k].name.Remove(0, 2) == "Complete")
                {
                    if (PlayerPrefs.GetInt("CompletePack") == 1)
                    {
                        Destroy(packs[k]);
                        packs.RemoveAt(k);
                    }
                }
            }
        }

        // With nothing left to sell, the shared showPacks flag is cleared and the enabled panel
        // replaces the disabled one.
        if ((packs.Count == 0))
        {
            GameInfomration.gameInfomrationInst.showPacks = false;
            disabledPanel.SetActive(false);
            enabledPanel.SetActive(true);
            if (loadingBackground != null)
            {
                loadingBackground.SetActive(false);
            }
        }
        else
        {
            foreach (GameObject t in packs)
            {
                // The price label must parse as an integer or Convert.ToInt32 throws. An
                // unaffordable pack stops its button tween and drops to alpha 50/255, about 0.2.
                if (Convert.ToInt32(t.transform.FindChild("GetIt Button").FindChild("Price").GetComponent<UILabel>().text) > worldsStars)
                {
                    t.transform.FindChild("GetIt Button").GetComponent<TweenScale>().enabled = false;
                    t.transform.FindChild("GetIt Button").GetComponent<UISprite>().alpha = 50f / 255;
                }
                else
                {
                    t.transform.FindChild("GetIt Button").GetComponent<TweenScale>().enabled = true;
                    t.transform.FindChild("GetIt Button").GetComponent<UISprite>().alpha = 1;
                }
            }
        }
    }

    void Update()
    {
        // Re-enables the grid and lays it out every frame, so destroyed packs leave no gaps once
        // Destroy takes effect at frame end.
        grid.GetComponent<UIGrid>().enabled = true;
        grid.GetComponent<UIGrid>().Reposition();
    }

    public void BuyBazooka()
    {
        // Each Buy method gates on its own star count; Bazooka needs 15 and grants 50 * 1000 =
        // 50000 coins plus 25 gems. Below the threshold the call does nothing.
        if (worldsStars >= 15)
        {
            weaponName = "Bazooka";
            weaponCoins = 50 * 1000;
            weaponGems = 25;
            messageItem.text = weaponName.ToUpper() + " PACK";
            Yes();
        }
    }
        
    public void BuyDualGun()
    {
        if (worldsStars >= 40)
        {
            weaponName = "DualGun";
            weaponCoins = 100 * 1000;
            weaponGems = 50;
            messageItem.text = weaponName.ToUpper() + " PACK";
            Yes();
        }
    }
        
    public void BuyGrenadeLauncher()
    {
        if (worldsStars >= 65)
        {
            weaponName = "GrenadeLauncher";
            weaponCoins = 150 * 1000;
            weaponGems = 75;
            messageItem.text = weaponName.ToUpper() + " PACK";
            Yes();
        }
    }
        
    public void BuyMiniGun()
    {
        if (worldsStars >= 130)
        {
            weaponName = "MiniGun";
            weaponCoins = 300 * 1000;
            weaponGems = 150;
            messageItem.text = weaponName.ToUpper() + " PACK";
            Yes();
        }
    }
        
    public void BuyShotGunRifle()
    {
        if (worldsStars >= 90)
        {
            weaponName = "ShotGunRifle";
            weaponCoins = 200 * 1000;
            weaponGems = 100;
            messageItem.text = weaponName.ToUpper() + " PACK";
            Yes();
        }
    }

    public void BuyComplete()
    {
        if (worldsStars >= 165)
        {
            weaponName = string.Empty;
            weaponCoins = 600 * 1000;
            weaponGems = 300;
            messageItem.text = "COMPLETE PACK";
            // OnEnable reads this CompletePack preference to hide the Complete pack; it is written
            // here before Yes runs the grant.
            PlayerPrefs.SetInt("CompletePack", 1);
            Yes();
        }
    }
    
    void Yes()
    {
        // On a granted pack, the coin and gem labels are parsed, increased and written back, so
        // they must hold plain integers. The first armory entry whose name matches weaponName,
        // ignoring case, is marked unlocked and purchased. The message panel is shown whatever
        // ElitePack returns.
        if (InGamePurchases.ElitePack(weaponName, weaponCoins, weaponGems))
        {
            int coin = Convert.ToInt32(coins.text);
            int gem = Convert.ToInt32(gems.text);
            coin = coin + weaponCoins;
            gem = gem + weaponGems;
            coins.text = coin.ToString();
            gems.text = gem.ToString();

            foreach (ArmoryWeapons t in GameInfomration.gameInfomrationInst.armoryWeaponsInformation)
            {
                if (String.Compare(t.name, weaponName, true) == 0)
                {
                    t.unlocked = true;
                    t.purchased = true;
                    break;
                }
            }
        }

        buyPackMessage.SetActive(true);
    }

    public void OK()
    {
        // Re-running OnEnable refreshes the star total, drops packs now purchased and recomputes
        // which buttons are affordable.
        OnEnable();
        buyPackMessage.SetActive(false);
    }
    
    public void PurchaseSuccessful()
    {
        // Repeats the grant and label update from Yes, plays the cash sound, and rebuilds the pack
        // list instead of showing the message panel.
        if (InGamePurchases.ElitePack(weaponName, weaponCoins, weaponGems))
        {
            NGUITools.PlaySound(Sound_Cash);
            int coin = Convert.ToInt32(coins.text);
            int gem = Convert.ToInt32(gems.text);
            coin = coin + weaponCoins;
            gem = gem + weaponGems;
            coins.text = coin.ToString();
            gems.text = gem.ToString();

            foreach (ArmoryWeapons t in GameInfomration.gameInfomrationInst.armoryWeaponsInformation)
            {
                if (String.Compare(t.name, weaponName, true) == 0)
                {
                    t.unlocked = true;
                    t.purchased = true;
                    break;
                }
            }

            OnEnable();
        }
    }

    public void No()
    {
        buyPackMessage.SetActive(false);
    }
}
