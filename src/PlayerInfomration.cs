/*
 * Keeps the player's health, coins, gems, XP and rank for a run and shows them on NGUI widgets.
 * Start copies the stored player record into the public fields and finds the health and XP bar
 * sprites. After that, other scripts call the public methods, reaching this component through the
 * static instance. Damage and healing move the health bar by the changed fraction rather than
 * recomputing it from health. Gains go to the run counters and XP; crossing nextXp raises the
 * rank, pays that rank's reward into the totals and saves rank and XP through DatabaseGetter.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class PlayerInfomration : MonoBehaviour
{
    public GameObject phealth;
    //HealthBar
    public GameObject playerHealthBar;
    public GameObject healthBarHeadUI;
    private GameObject healthBar;
    //DamageOutLine
    public GameObject damageLeft, damageRight, damageTop, damageBottom;
    public GameObject LDamageLeft, LDamageRight, LDamageTop, LDamageBottom;
    public List<GameObject> damageShapes;

    //Xp
    public GameObject xpBarUI;
    private GameObject xpBar;

    //RanKCoins/Gems
    public GameObject rankCoins;
    public GameObject rankGems;

    public GameObject playerHead;

    public GameObject particle_Rankup;
    public GameObject particle_RankupStars;
    public GameObject particle_Hit;

    public AudioClip Sound_RankUp;

    //Player Information Stats
    public UILabel coinsLabel;

    public GameObject coinsIcon;
    public GameObject gemsIcon;

    public UILabel gemsLabel;
    public UILabel XpLabel;
    public UILabel rankLabel;



    /// <summary>
    /// Set in Start and read by other scripts, such as the shield power-up switching TakeDamage; it
    /// stays null until this component's Start has run.
    /// </summary>
    public static PlayerInfomration playerInformationInst;

    /// <summary>
    /// Rank rewards indexed by rank minus one, filled in Start and read by CalculateRank.
    /// </summary>
    private List<DatabaseInformation.RankInfo> ranksInfo = new List<DatabaseInformation.RankInfo>();

    public DatabaseInformation.PlayerInfo playerInfo;

    /// <summary>
    /// coinsLevel and gemsLevel count what the current run collected and are what Update displays;
    /// coins and gems are the stored totals, which rank rewards, CoinsWithPerc and TotalGems add
    /// to.
    /// </summary>
    public int coinsLevel = 0, coins = 0;
    public int gems = 0, gemsLevel = 0;
    public int xp = 0, nextXp = 0;
    public int maxHealth = 0, health = 0;
    /// <summary>
    /// oldXp is the XP at which the current rank began and is the empty end of the XP bar; nextXp
    /// is the full end.
    /// </summary>
    public int rank = 1, oldXp = 0;
    /// <summary>
    /// Loaded as percentages and divided by 100 in Start, so afterwards a stored 100 acts as a
    /// factor of 1.
    /// </summary>
    public float coins_perc, reload_perc, cooldown_perc;

    /// <summary>
    /// While false, DecreaseHealth ignores hits entirely, with no effects, no combo reset and no
    /// health loss.
    /// </summary>
    public bool TakeDamage = true;

    private float currentXp;

    private void Start()
    {
        playerInformationInst = this;
        playerInfo = DatabaseGetter.GetPlayerInformation();
        health = playerInfo.health;
        coins = playerInfo.coins;
        gems = playerInfo.gems;
        xp = playerInfo.xp;
        nextXp = playerInfo.nextxp;
        maxHealth = playerInfo.health;

        coins_perc = playerInfo.coins_perc;
        reload_perc = playerInfo.reload_perc;
        cooldown_perc = playerInfo.cooldown_perc;

        rank = playerInfo.rank;
        // oldXp is derived from both rank and nextXp, so it has to come after both are read.
        oldXp = CalculateOldXp();

        CalculatePercValue();


        // The bar sprites are found by child name; if such a child is renamed, FindChild returns
        // null and reading .gameObject throws.
        healthBar = playerHealthBar.transform.FindChild("HealthBar_Bar").gameObject;
        xpBar = xpBarUI.transform.FindChild("XP_Bar").gameObject;


        TakeDamage = true;

        ranksInfo = DatabaseGetter.GetRankGifts();
        // Draws the starting fill from where xp sits between oldXp and nextXp.
        SetXpBar();
    }

    /// <summary>
    /// Turns each percentage into a factor once, e.g. 125 becomes 1.25; a second call would divide
    /// again and give 0.0125.
    /// </summary>
    private void CalculatePercValue()
    {
        coins_perc /= 100;
        reload_perc /= 100;
        cooldown_perc /= 100;
    }

    #region Coins,Gems,Health,XP
    /// <summary>
    /// Adds Health, caps health at maxHealth, then raises the bar by Health's share of maxHealth.
    /// </summary>
    public void IncreaseHealth(int Health)
    {
        health += Health;

        if (health > maxHealth)
            health = maxHealth;

        AddHealthBar(Health);
    }

    /// <summary>
    /// Each accepted hit plays the hit particles if they are idle, restarts the head's rotation
    /// tween, subtracts the damage with a floor of 0, resets the combo and updates the bar and
    /// outlines.
    /// </summary>
    public void DecreaseHealth(int Health)
    {
        if (TakeDamage)
        {
            if (!particle_Hit.activeSelf)
                particle_Hit.SetActive(true);

            if (!particle_Hit.particleSystem.isPlaying)
            {
                particle_Hit.particleSystem.Stop();
                particle_Hit.particleSystem.Play();
            }

            playerHead.GetComponent<TweenRotation>().ResetToBeginning();
            playerHead.GetComponent<TweenRotation>().enabled = true;

            health -= Health;

            // Any hit that gets past TakeDamage breaks the current combo, even one that deals 0
            // damage.
            ComboSystem.comboSystemInst.ComboReset();

            if (health < 0)
                health = 0;

            RemoveHealthBar(Health);
        }
    }

    /// <summary>
    /// Increases the max health of the PLayer
    /// </summary>
    /// <param name="Amount"></param>
    public void IncreaseMaxHealth(int Amount)
    {
        // A player who is at full health stays at full health when the maximum grows; otherwise
        // only the maximum rises, and the bar shows health against it.
        if (health == maxHealth)
        {
            maxHealth += Amount;
            health = maxHealth;
        }
        else
        {
            maxHealth += Amount;
            healthBar.GetComponent<UISprite>().fillAmount = (float)health / maxHealth;
            SetHealthBarColor();
        }
    }

    /// <summary>
    /// Fills the bar completely instead of adding a fraction, so bar and health agree again.
    /// </summary>
    public void SetHealthToMax()
    {
        health = maxHealth;
        healthBar.GetComponent<UISprite>().fillAmount = 1;
        SetHealthBarColor();
    }

    /// <summary>
    /// Shows a hit: spawns the damage outlines, lights the head icon and lowers the health bar by
    /// HealthAmount's share of maxHealth.
    /// </summary>
    private void RemoveHealthBar(int HealthAmount)
    {
        #region DamageOutline

        // A copy of each damage outline is spawned under its holder once per hit, whatever the
        // damage dealt.
        GameObject tempLeft = Instantiate(LDamageLeft, LDamageLeft.transform.position, LDamageLeft.transform.rotation) as GameObject;

        tempLeft.transform.parent = damageLeft.transform;
        tempLeft.transform.localScale = LDamageLeft.transform.localScale;
        // The copy's local offset under its holder is taken from the template's world position.
        tempLeft.transform.localPosition = LDamageLeft.transform.position;

        GameObject tempRight = Instantiate(LDamageRight, LDamageRight.transform.position, LDamageRight.transform.rotation) as GameObject;

        tempRight.transform.parent = damageRight.transform;
        tempRight.transform.localScale = LDamageRight.transform.localScale;
        tempRight.transform.localPosition = LDamageRight.transform.position;

        GameObject tempTop = Instantiate(LDamageTop, LDamageTop.transform.position, LDamageTop.transform.rotation) as GameObject;

        tempTop.transform.parent = damageTop.transform;
        tempTop.transform.localScale = LDamageTop.transform.localScale;
        tempTop.transform.localPosition = LDamageTop.transform.position;

        GameObject tempBottom = Instantiate(LDamageBottom, LDamageBottom.transform.position, LDamageBottom.transform.rotation) as GameObject;

        tempBottom.transform.parent = damageBottom.transform;
        tempBottom.transform.localScale = LDamageBottom.transform.localScale;
        tempBottom.transform.localPosition = LDamageBottom.transform.position;

        #endregion

        // Swapping Off for On in the sprite name selects the lit head sprite; HeadGlowOff swaps it
        // back 0.3 seconds later.
        healthBarHeadUI.GetComponent<UISprite>().spriteName = healthBarHeadUI.GetComponent<UISprite>().spriteName.Replace("Off", "On");
        Invoke("HeadGlowOff", 0.3f);

        // Share of the bar one hit removes: with maxHealth 200 and HealthAmount 50, 1/200 × 50 =
        // 0.25. The fill is floored at 0.
        float oneOn100 = 1.0f / maxHealth;
        oneOn100 = oneOn100 * HealthAmount;

        if (healthBar.GetComponent<UISprite>().fillAmount - oneOn100 < 0)
        {
            healthBar.GetComponent<UISprite>().fillAmount = 0;
        }
        else
        {
            healthBar.GetComponent<UISprite>().fillAmount = healthBar.GetComponent<UISprite>().fillAmount - oneOn100;
        }

        SetHealthBarColor();
    }

    private void HeadGlowOff()
    {
        healthBarHeadUI.GetComponent<UISprite>().spriteName = healthBarHeadUI.GetComponent<UISprite>().spriteName.Replace("On", "Off");
    }

    /// <summary>
    /// Raises the fill by HealthAmount's share of maxHealth, e.g. 30 of 150 adds 0.2, and logs each
    /// heal.
    /// </summary>
    private void AddHealthBar(int HealthAmount)
    {
        Debug.Log("HEAL");

        float oneOn100 = 1.0f / maxHealth;
        oneOn100 = oneOn100 * HealthAmount;

        if (healthBar.GetComponent<UISprite>().fillAmount + oneOn100 > maxHealth)
        {
            healthBar.GetComponent<UISprite>().fillAmount = 1;
        }
        else
        {
            healthBar.GetComponent<UISprite>().fillAmount = healthBar.GetComponent<UISprite>().fillAmount + oneOn100;
        }

        SetHealthBarColor();
    }

    /// <summary>
    /// Picks one of four tints from the fill: 0.8 and above, from 0.5, from 0.2, and below 0.2.
    /// Each colour component is written as a byte value over 255.
    /// </summary>
    private void SetHealthBarColor()
    {
        if (healthBar.GetComponent<UISprite>().fillAmount >= 0.8f)
            healthBar.GetComponent<UISprite>().color = new Color((float)126 / 255, (float)227 / 255, (float)1 / 255);
        else if (healthBar.GetComponent<UISprite>().fillAmount >= 0.5f)
            healthBar.GetComponent<UISprite>().color = new Color((float)208 / 255, (float)227 / 255, (float)1 / 255);
        else if (healthBar.GetComponent<UISprite>().fillAmount >= 0.2f)
            healthBar.GetComponent<UISprite>().color = new Color((float)227 / 255, (float)145 / 255, (float)1 / 255);
        else
            healthBar.GetComponent<UISprite>().color = new Color((float)227 / 255, (float)54 / 255, (float)1 / 255);
    }

    /// <summary>
    /// Public entry that forwards at once to CoIncreaseCoinsGemsAndXp, which is a plain method and
    /// not a coroutine.
    /// </summary>
    public void IncreaseCoinsGemsAndXp(int Coins, int Gems, int XP)
    {
        CoIncreaseCoinsGemsAndXp(Coins, Gems, XP);
    }

    /// <summary>
    /// Spins the coin or gem icon only when that amount is positive, adds to the run counters and
    /// XP, then redraws the XP bar before CalculateRank, so the bar still uses the old rank's
    /// bounds.
    /// </summary>
    private void CoIncreaseCoinsGemsAndXp(int Coins, int Gems, int XP)
    {
        if (Coins > 0)
        {
            coinsIcon.GetComponent<TweenRotation>().ResetToBeginning();
            coinsIcon.GetComponent<TweenRotation>().enabled = true;
        }

        if (Gems > 0)
        {
            gemsIcon.GetComponent<TweenRotation>().ResetToBeginning();
            gemsIcon.GetComponent<TweenRotation>().enabled = true;
        }

        coinsLevel += Coins;
        gemsLevel += Gems;
        xp += XP;
        IncreaseXPBar(xp);
        CalculateRank();
    }

    /// <summary>
    /// Raises the rank by at most one per call once xp has reached nextXp. The reward comes from
    /// ranksInfo[rank - 1], so reaching rank 5 pays entry 4; ranks above 40 keep paying entry 39.
    /// The reward is shown on the labels, added to the totals and saved, then the effects play and
    /// the next threshold moves up.
    /// </summary>
    private void CalculateRank()
    {
        if (xp >= nextXp)
        {
            rank += 1;
            if (rank > 40)
            {
                rankCoins.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "+" + ranksInfo[39].coins.ToString();
                rankGems.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "+" + ranksInfo[39].gems.ToString();
                coins += ranksInfo[39].coins;
                gems += ranksInfo[39].gems;
                DatabaseGetter.AddCoinsGems(ranksInfo[39].coins, ranksInfo[39].gems);
            }
            else
            {
                rankCoins.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "+" + ranksInfo[rank - 1].coins.ToString();
                rankGems.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "+" + ranksInfo[rank - 1].gems.ToString();
                coins += ranksInfo[rank - 1].coins;
                gems += ranksInfo[rank - 1].gems;
                DatabaseGetter.AddCoinsGems(ranksInfo[rank - 1].coins, ranksInfo[rank - 1].gems);
            }

            NGUITools.PlaySound(Sound_RankUp);

            if (!particle_Rankup.activeSelf)
                particle_Rankup.SetActive(true);

            if (!particle_Rankup.particleSystem.isPlaying)
                particle_Rankup.particleSystem.Play();

            if (!particle_RankupStars.activeSelf)
                particle_RankupStars.SetActive(true);

            if (!particle_RankupStars.particleSystem.isPlaying)
                particle_RankupStars.particleSystem.Play();

            rankCoins.GetComponent<TweenScale>().ResetToBeginning();
            rankCoins.GetComponent<TweenScale>().enabled = true;

            rankGems.GetComponent<TweenScale>().ResetToBeginning();
            rankGems.GetComponent<TweenScale>().enabled = true;

            // Example: reaching rank 2 at nextXp 10000 gives 10000 + 5000 × 3 = 25000.
            nextXp = nextXp + (5000 * (rank + 1));

            // With rank 2 and nextXp 25000 this yields 25000 − 15000 = 10000, the threshold just
            // crossed, so the bar spans the new band.
            oldXp = CalculateOldXp();
            DatabaseGetter.SetXpRank(rank, xp, nextXp);
            Debug.Log("Next Xp:" + nextXp);
        }
    }

    /// <summary>
    /// Returns nextXp minus 5000 × (rank + 1), the start of the current band; at rank 1 with nextXp
    /// 10000 that is 0.
    /// </summary>
    private int CalculateOldXp()
    {
        return -1 * ((5000 * (rank + 1)) - nextXp);
    }

    public int CoinsWithPerc()
    {
        // Adds the run coins scaled by coins_perc (1 at the stored 100, more with the Mask),
        // rounded up to the next whole coin, and stores the result. Example: 100 run coins at 1.25
        // add 125. Every call adds again.
        return coins += Mathf.CeilToInt(coinsLevel * coins_perc);
    }

    /// <summary>
    /// Folds the run's gems into the total with no bonus and returns it; each call adds gemsLevel
    /// again.
    /// </summary>
    public int TotalGems()
    {
        return gems += gemsLevel;
    }
    #endregion

    /// <summary>
    /// Refreshes the labels every frame from the run counters and rank, not from the totals.
    /// </summary>
    private void Update()
    {
        coinsLabel.text = coinsLevel.ToString();
        gemsLabel.text = gemsLevel.ToString();
        rankLabel.text = rank.ToString();
    }

    /// <summary>
    /// Fill is the share of the current band reached: xp 5000 with oldXp 0 and nextXp 10000 gives
    /// 0.5, shown as "50%"; the "0.##" format keeps at most two decimals.
    /// </summary>
    private void SetXpBar()
    {


        float oneOn100 = 1.0f / (nextXp - oldXp);
        oneOn100 = oneOn100 * (xp - oldXp);

        XpLabel.text = (oneOn100 * 100).ToString("0.##") + "%";

        xpBar.GetComponent<UISprite>().fillAmount = oneOn100;
    }

    /// <summary>
    /// Same band share as SetXpBar, but for the XP passed in. It runs before CalculateRank, so once
    /// WholeXp reaches nextXp the label shows the fill read back from the sprite, and the bar is
    /// then emptied for the new band.
    /// </summary>
    private void IncreaseXPBar(int WholeXp)
    {
        float oneOn100 = 1.0f / (nextXp - oldXp);
        oneOn100 = oneOn100 * (WholeXp - oldXp);

        xpBar.GetComponent<UISprite>().fillAmount = oneOn100;

        XpLabel.text = (xpBar.GetComponent<UISprite>().fillAmount * 100f).ToString("0.##") + "%";

        if (xp >= nextXp)
            xpBar.GetComponent<UISprite>().fillAmount = 0;
    }

    /// <summary>
    /// Clears only the run counters; totals, XP and rank stay as they are.
    /// </summary>
    public void ResetCoinGems()
    {
        coinsLevel = 0;
        gemsLevel = 0;
    }

    /// <summary>
    /// Reset all Coins,Gems,Xp,Rank
    /// </summary>
    private void ResetAllCoinsGemsXP()
    {
        coinsLevel = 0;
        gemsLevel = 0;
        coins = 0;
        gems = 0;
        xp = 0;
        xpBar.GetComponent<UISprite>().fillAmount = 0;
        nextXp = 5000;
        rank = 0;

        // Saves the zeroed values through DatabaseGetter so the stored record matches.
        DatabaseGetter.SetCoindGemsXpDefault(coins, gems, xp, nextXp, rank);
    }
}
