/*
 * Handles coin-to-gem transfers and gem purchase prompts. Each Transfer method checks the coin
 * label against its cost, fills the confirmation and records a choice code. Yes applies that
 * code's exchange to the labels and saves coins and gems through DatabaseGetter. The Buy methods
 * only fill the purchase prompt and gemChoice, and GemsPurchaseSuccessful adds gemChoice to the
 * gem label and saves.
 */
using UnityEngine;
using System;

public class TransferCoinsArmory : MonoBehaviour {
    
    public UILabel rankCoins;
    public UILabel rankGems;
    public GameObject transferOK;
    public GameObject noTransfer;
    public UILabel transforCoin;
    public UILabel transforGems;
    public GameObject transferGemsOK;
    public UILabel transferMoney;
    public UILabel transferGems;
    public AudioClip Sound_Cash;
    
    /// <summary>
    /// Choice codes are tiers, not amounts: 100 trades 100000 coins for 50 gems, 200 trades 300000
    /// coins for 200 gems, and 300 trades 500000 coins for 400 gems.
    /// </summary>
    private int choice;
    public int gemChoice;
    
    public void Buy100()
    {
       transferGemsOK.GetComponent<TweenScale>().ResetToBeginning();
       transferGemsOK.GetComponent<TweenScale>().enabled = true;
       transferGemsOK.SetActive(true);
       // The price and gem texts are display strings only; gemChoice is the value that
       // GemsPurchaseSuccessful adds.
       transferMoney.text = "0.99";
       transferGems.text = "100";
       gemChoice = 100;
    }

    public void Buy500()
    {
       transferGemsOK.GetComponent<TweenScale>().ResetToBeginning();
       transferGemsOK.GetComponent<TweenScale>().enabled = true;
       transferGemsOK.SetActive(true);
       transferMoney.text = "3.99";
       transferGems.text = "500";
       gemChoice = 500;
    }
    
    public void Buy1000()
    {
       transferGemsOK.GetComponent<TweenScale>().ResetToBeginning();
       transferGemsOK.GetComponent<TweenScale>().enabled = true;
       transferGemsOK.SetActive(true);
       transferMoney.text = "5.99";
       transferGems.text = "1000";
       gemChoice = 1000;
    }
    
    public void Buy2500()
    {
       transferGemsOK.GetComponent<TweenScale>().ResetToBeginning();
       transferGemsOK.GetComponent<TweenScale>().enabled = true;
       transferGemsOK.SetActive(true);
       transferMoney.text = "9.99";
       transferGems.text = "2500"; 
       gemChoice = 2500;
    }
    
    public void Transfer100()
    {
       // The coin label must parse as an integer or Convert.ToInt32 throws. The dotted
       // confirmation text is only displayed and is never parsed.
       if(System.Convert.ToInt32(rankCoins.text) >= 100000)
       {
          transferOK.GetComponent<TweenScale>().ResetToBeginning();
          transferOK.GetComponent<TweenScale>().enabled = true;
          transferOK.SetActive(true);
          transforCoin.text = "100.000";
          transforGems.text = "50";
          choice = 100;
       }
       else
       {
           noTransfer.SetActive(true);
       }
    }
    
    public void Transfer200()
    {
        if(System.Convert.ToInt32(rankCoins.text) >= 300000)
        {
            transferOK.GetComponent<TweenScale>().ResetToBeginning();
            transferOK.GetComponent<TweenScale>().enabled = true;
            transferOK.SetActive(true);
            transforCoin.text = "300.000";
            transforGems.text = "200";
            choice = 200;
        }
        else
        {
            noTransfer.SetActive(true);
        }
    }
    
    public void Transfer300()
    {
        if(System.Convert.ToInt32(rankCoins.text) >= 500000)
        {
            transferOK.GetComponent<TweenScale>().ResetToBeginning();
            transferOK.GetComponent<TweenScale>().enabled = true;
            transferOK.SetActive(true);
            transforCoin.text = "500.000";
            transforGems.text = "400";
            choice = 300;
        }
        else
        {
            noTransfer.SetActive(true);
        } 
    }
    
    public void Yes()
    {
       // The labels are parsed again here, so they supply the current totals. For example, with
       // 120000 coins and 10 gems, choice 100 leaves 20000 coins and 60 gems. An unmatched choice,
       // such as the initial 0, changes nothing but still saves the current values.
       int coins = System.Convert.ToInt32(rankCoins.text);
       int gems = System.Convert.ToInt32(rankGems.text);
       transferOK.SetActive(false);
       
       if (choice == 100)
       {
          gems += 50; 
          coins -= 100000;
          rankCoins.text = coins.ToString(); 
          rankGems.text = gems.ToString(); 
       }
       else if (choice == 200)
       {
          gems += 200; 
          coins -= 300000;
          rankCoins.text = coins.ToString(); 
          rankGems.text = gems.ToString(); 
       }
       else if (choice == 300)
       {
          gems += 400; 
          coins -= 500000;
          rankCoins.text = coins.ToString(); 
          rankGems.text = gems.ToString(); 
       }
       DatabaseGetter.SetCoinsGems(coins, gems);
    }
    
    public void No()
    {
       transferOK.SetActive(false);
    }
    
    public void GemsNo()
    {
       transferGemsOK.SetActive(false);
    }
    
    public void GemsYes()
    {
    }
    
    public void GemsPurchaseSuccessful()
    {
       // Coins are read only so that SetCoinsGems can save both values together; only gems change.
       int coins = System.Convert.ToInt32(rankCoins.text);
       int gems = System.Convert.ToInt32(rankGems.text);
       NGUITools.PlaySound(Sound_Cash);
       gems += gemChoice; 
       rankGems.text = gems.ToString(); 
       DatabaseGetter.SetCoinsGems(coins, gems);
    }
    
    public void OkNoTransfer()
    {
       noTransfer.SetActive(false);
    }
}
