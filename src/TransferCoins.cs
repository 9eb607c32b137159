/*
 * Runs two confirm dialogs: buying gems, and turning coins into gems. Each Buy method sets the
 * price and gem labels and gemChoice, then shows transferGemsOK; GemsYes or PurchaseSuccessful
 * then add gemChoice to the player's gems. Each Transfer method checks the coin balance, sets
 * choice and shows transferOK, and Yes applies the matching trade. Both paths save coins and gems
 * through DatabaseGetter.
 */
using UnityEngine;
public class TransferCoins : MonoBehaviour {
	public UILabel 				rankCoins;
	public UILabel 				rankGems;
	public GameObject 			transferOK;
	public GameObject 			noTransfer;
	public UILabel 				transforCoin;
	public UILabel 				transforGems;
	public GameObject			transferGemsOK;
	public UILabel				transferMoney;
	public UILabel				transferGems;
	public AudioClip			Sound_Cash;
	/// <summary>
	/// Set only by a Transfer method whose coin check passed, and read by Yes. It holds 0 before
	/// any such call, then 100, 200 or 300.
	/// </summary>
	private int 				choice;
	public int 					gemChoice;

	public void Buy100(){
		// The tween is rewound and re-enabled so the dialog pops in from its start each time it
		// opens.
		transferGemsOK.GetComponent<TweenScale>().ResetToBeginning();
		transferGemsOK.GetComponent<TweenScale>().enabled = true;
		transferGemsOK.SetActive(true);
		transferMoney.text = "0.99";
		transferGems.text = "100";
		gemChoice = 100;
	}
	public void Buy500(){
		transferGemsOK.GetComponent<TweenScale>().ResetToBeginning();
		transferGemsOK.GetComponent<TweenScale>().enabled = true;
		transferGemsOK.SetActive(true);
		transferMoney.text = "3.99";
		transferGems.text = "500";
		gemChoice = 500;
	}
	public void Buy1000(){
		transferGemsOK.GetComponent<TweenScale>().ResetToBeginning();
		transferGemsOK.GetComponent<TweenScale>().enabled = true;
		transferGemsOK.SetActive(true);
		transferMoney.text = "5.99";
		transferGems.text = "1000";
		gemChoice = 1000;
	}
	public void Buy2500(){
		transferGemsOK.GetComponent<TweenScale>().ResetToBeginning();
		transferGemsOK.GetComponent<TweenScale>().enabled = true;
		transferGemsOK.SetActive(true);
		transferMoney.text = "9.99";
		transferGems.text = "2500";
		gemChoice = 2500;
	}
	public void Transfer100(){
		// Transfer100 needs 100000 coins, Transfer200 needs 300000 and Transfer300 needs 500000.
		// The labels show these amounts with a dot as the thousands mark.
		if(PlayerInfomration.playerInformationInst.coins >= 100000){
			transferOK.GetComponent<TweenScale>().ResetToBeginning();
			transferOK.GetComponent<TweenScale>().enabled = true;
			transferOK.SetActive(true);
			transforCoin.text = "100.000";
			transforGems.text = "50";
			choice = 100;
		}else{
			noTransfer.SetActive(true);
		}
	}
	public void Transfer200(){
		if(PlayerInfomration.playerInformationInst.coins >= 300000){
			transferOK.GetComponent<TweenScale>().ResetToBeginning();
			transferOK.GetComponent<TweenScale>().enabled = true;
			transferOK.SetActive(true);
			transforCoin.text = "300.000";
			transforGems.text = "200";
			choice = 200;
		}else{
			noTransfer.SetActive(true);
		}
	}
	public void Transfer300(){
		if(PlayerInfomration.playerInformationInst.coins >= 500000){
			transferOK.GetComponent<TweenScale>().ResetToBeginning();
			transferOK.GetComponent<TweenScale>().enabled = true;
			transferOK.SetActive(true);
			transforCoin.text = "500.000";
			transforGems.text = "400";
			choice = 300;
		}else{
			noTransfer.SetActive(true);
		}
	}
	public void Yes(){
		transferOK.SetActive(false);
		// Example: with choice 200 and 350000 coins, the player ends with 50000 coins and 200 more
		// gems. With choice still 0, no branch runs, but the save still happens.
		if(choice == 100){
			PlayerInfomration.playerInformationInst.gems += 50;
			PlayerInfomration.playerInformationInst.coins -= 100000;
			rankCoins.text = PlayerInfomration.playerInformationInst.coins.ToString();
			rankGems.text = PlayerInfomration.playerInformationInst.gems.ToString();
		}else if(choice == 200){
			PlayerInfomration.playerInformationInst.gems += 200;
			PlayerInfomration.playerInformationInst.coins -= 300000;
			rankCoins.text = PlayerInfomration.playerInformationInst.coins.ToString();
			rankGems.text = PlayerInfomration.playerInformationInst.gems.ToString();
		}else if(choice == 300){
			PlayerInfomration.playerInformationInst.gems += 400;
			PlayerInfomration.playerInformationInst.coins -= 500000;
			rankCoins.text = PlayerInfomration.playerInformationInst.coins.ToString();
			rankGems.text = PlayerInfomration.playerInformationInst.gems.ToString();
		}
		DatabaseGetter.SetCoinsGems(PlayerInfomration.playerInformationInst.coins, PlayerInfomration.playerInformationInst.gems);
	}
	public void No(){
		transferOK.SetActive(false);
	}
	public void GemsNo(){
		transferGemsOK.SetActive(false);
	}
	public void GemsYes(){
		// Gems are credited only when InGamePurchases.GemsToMoney returns true; otherwise the
		// dialog stays open.
		if(InGamePurchases.GemsToMoney(gemChoice)){
			transferGemsOK.SetActive(false);
			PlayerInfomration.playerInformationInst.gems += gemChoice;
			rankGems.text = PlayerInfomration.playerInformationInst.gems.ToString();
			DatabaseGetter.SetCoinsGems(PlayerInfomration.playerInformationInst.coins, PlayerInfomration.playerInformationInst.gems);
		}
	}
	/// <summary>
	/// Credits gemChoice without any check, so gemChoice must already hold the bought pack when
	/// this is called.
	/// </summary>
	public void PurchaseSuccessful(){
		transferGemsOK.SetActive(false);
		PlayerInfomration.playerInformationInst.gems += gemChoice;
		rankGems.text = PlayerInfomration.playerInformationInst.gems.ToString();
		DatabaseGetter.SetCoinsGems(PlayerInfomration.playerInformationInst.coins, PlayerInfomration.playerInformationInst.gems);
		NGUITools.PlaySound (Sound_Cash);
	}
	public void OkNoTransfer(){
		noTransfer.SetActive(false);
	}
}
