/*
 * Animates the end-of-level coin and gem totals. Enabling starts a chain: coins count up, then
 * gems count up, then particles spawn and Update starts both icons' transform tweens. The two
 * flags hand off from the gem coroutine to Update, which clears them so the tweens start only
 * once. The public ScaleDownCoin and scaleDownGems shrink the icons, and the gem one then slides
 * the level details in. NewItem either shrinks the stars and shows an unlocked item, or just
 * deactivates this object.
 */
using UnityEngine;
using System.Collections;

public class CoinsGemsLevelCounter : MonoBehaviour {
	public GameObject coinIcon;
	public GameObject gemIcon;
	public UILabel coinsLabel;
	public UILabel gemsLabel;
	
	public GameObject leveDetail;
	
	public GameObject newItem;
	public GameObject starHolder;
	
	public UILabel rankCoins;
	public UILabel rankGems;
	
	/// <summary>
	/// CoCountGems sets both flags together at its end, and Update acts only when both are true.
	/// </summary>
	private bool coinsEnded = false;
	private bool gemsEnded = false;
	
	public GameObject 	particleCoins;
	public GameObject	particleGems;
	
	/// <summary>
	/// Icon positions and scales are reset here because the tweens and shrink coroutines leave the
	/// icons moved or shrunk.
	/// </summary>
	void OnEnable(){
		coinsEnded = false;
		gemsEnded = false;
		gemsLabel.gameObject.SetActive(true);
		coinsLabel.gameObject.SetActive(true);
		coinIcon.transform.localPosition = new Vector3 (-268f, 340f, 0);
		coinIcon.transform.localScale = new Vector3(.7f,.7f,.7f);
		gemIcon.transform.localPosition = new Vector3 (298f, 340f, 0);
		gemIcon.transform.localScale = new Vector3(.7f,.7f,.7f);
		
		coinIcon.SetActive(true);
		gemIcon.SetActive(true);
		StartCoroutine("CoCountCoins");
	}
	
	IEnumerator CoShowCoins(){
		yield return new WaitForSeconds(.2f);
		yield return new WaitForSeconds(.5f);
		StartCoroutine("CoCountCoins");
	}
	
	/// <summary>
	/// Counts in steps of 300, clamped to the total, so 750 shows 300, 600 and 750; a total of zero
	/// or less leaves "0". The near-zero wait resumes on a later frame, so about one step shows per
	/// frame.
	/// </summary>
	IEnumerator CoCountCoins(){
		int coins = 0;
		coinsLabel.text = "0";
		
		coinIcon.GetComponent<TweenScale>().ResetToBeginning();
		coinIcon.GetComponent<TweenScale>().enabled = true;
		
		if (PlayerInfomration.playerInformationInst.coinsLevel > 0)
		{
			while (coins < PlayerInfomration.playerInformationInst.coinsLevel)
			{
				coins += 300;
				
				if (coins > PlayerInfomration.playerInformationInst.coinsLevel){
					coins = PlayerInfomration.playerInformationInst.coinsLevel;
				}
				
				coinsLabel.text = coins.ToString();
				yield return new WaitForSeconds(.0000001f);
			}
		}
		
		coinIcon.GetComponent<TweenScale>().enabled = false;
		// Gems start counting only after the coin count has finished.
		StartCoroutine("CoCountGems");
	}
	
	IEnumerator CoShowGems(){
		yield return new WaitForSeconds(.5f);
		yield return new WaitForSeconds(.5f);
		StartCoroutine("CoCountGems");
	}
	
	IEnumerator CoCountGems(){
		int gems = 0;
		gemsLabel.text = "0";

		gemIcon.GetComponent<TweenScale>().ResetToBeginning();
		gemIcon.GetComponent<TweenScale>().enabled = true;
		
		if (PlayerInfomration.playerInformationInst.gemsLevel > 0){
			// Steps by one every 0.01 s, so 50 gems take at least half a second.
			while(gems < PlayerInfomration.playerInformationInst.gemsLevel){
				gems++;
				gemsLabel.text = gems.ToString();
				yield return new WaitForSeconds(.01f);
			}
		}
		
		gemIcon.GetComponent<TweenScale>().enabled = false;

		// One-second pause before Update picks up the flags and the icons' transform tweens start.
		yield return new WaitForSeconds(1f);
		coinsEnded = true;
		gemsEnded = true;

		// Particles spawn at each icon's world x and y, with z fixed at -3.
		Instantiate(particleCoins, new Vector3(coinIcon.transform.position.x, coinIcon.transform.position.y,-3),coinIcon.transform.rotation);
		Instantiate(particleGems, new Vector3(gemIcon.transform.position.x, gemIcon.transform.position.y,-3),coinIcon.transform.rotation);
	}
	
	void Update(){
		if(coinsEnded && gemsEnded){
			// The flags are cleared first so this block runs once per count sequence.
			coinsEnded = false;
			gemsEnded = false;
			gemIcon.GetComponent<TweenTransform>().ResetToBeginning();
			gemIcon.GetComponent<TweenTransform>().enabled = true;
		
			gemsLabel.gameObject.SetActive(false);
			gemsLabel.text = "0";
		
			coinIcon.GetComponent<TweenTransform>().ResetToBeginning();
			coinIcon.GetComponent<TweenTransform>().enabled = true;
		
			coinsLabel.gameObject.SetActive(false);
			coinsLabel.text = "0";
		}  
	}
	
	public void ScaleDownCoin(){
		StartCoroutine("CoScaleCoins");
	}
	
	public void scaleDownGems(){
		StartCoroutine("CoScaleGems");
	}
	
	/// <summary>
	/// Subtracts 0.15 per frame until x is no longer positive. From 0.7 that gives 0.55, 0.4, 0.25,
	/// 0.1 and -0.05, so the icon ends slightly negative and is then deactivated.
	/// </summary>
	IEnumerator CoScaleCoins(){
		Vector3 reduction = new Vector3 (0.15f, 0.15f, 0.15f);
	
		while (coinIcon.transform.localScale.x > 0f)
		{
			coinIcon.transform.localScale -=  reduction;
			yield return null;
		}
		coinIcon.SetActive(false);
		yield break;
	}
	
	IEnumerator CoScaleGems(){
		Vector3 reduction = new Vector3 (0.15f, 0.15f, 0.15f);
	
		while (gemIcon.transform.localScale.x > 0f)
		{
			gemIcon.transform.localScale -=  reduction;
			yield return null;
		}
		gemIcon.SetActive(false);
		// The level details move in only after the gem icon is gone.
		MoveLevelDetails();
		yield break;
	}
	
	void MoveLevelDetails(){
		leveDetail.GetComponent<TweenPosition>().ResetToBeginning();
		leveDetail.GetComponent<TweenPosition>().enabled = true;
	}
	
	//NewItem
	void ResetItems(){
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// If an unlocked item is available, the stars shrink before it is shown; otherwise this object
	/// is simply deactivated.
	/// </summary>
	public void NewItem(){
	if (newItem.GetComponent<UnlockedItems>().isAvailableItem())
		{
			StartCoroutine("CoHideStars");
		}
		else{
			ResetItems();
		}
	}
	
	IEnumerator CoHideStars(){
		Vector3 reduction = new Vector3 (0.15f, 0.15f, 0.15f);
	
		while (starHolder.transform.localScale.x > 0f)
		{
			starHolder.transform.localScale -=  reduction;
			yield return null;
		}
		
		// Shrinking in steps of 0.15 can overshoot below zero, so the scale is clamped to zero.
		if (starHolder.transform.localScale.x < 0f)
		{
			starHolder.transform.localScale = Vector3.zero;
		}
		
		newItem.SetActive(true);
		newItem.GetComponent<UnlockedItems>().ShowAvailableItems();
	
		// Deactivating this object also stops its coroutines, so this must be the last step.
		ResetItems();
		yield break;
	}
}
