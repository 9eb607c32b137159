/*
 * Fills in an unlock/purchase card for one weapon or power-up and sells it on click.
 * SetAvailableItem stores the item name and kind. ShowAvailableItems must run next: it looks the
 * item up by name in GameEngine's weapon or power-up list, keeps the record in unlockedWeapon or
 * unlockedPowerUp, and writes its stats, price and description into the UI. OnClick then reads
 * that same stored record to check both balances, deduct coins and gems, save them through
 * DatabaseGetter and record the purchase.
 */
using UnityEngine;

public class UnlockedItems : MonoBehaviour {

	//HOLDER_LEFT VALUES
	public GameObject ammo;
	public GameObject clip;
	public GameObject reload;
	
	//HOLDER_LEFT VALUES
	public GameObject damage;
	public GameObject cooldown;
	public GameObject missiles;
	
	//DESCRIPTOR
	public GameObject descriptions;
	
	//HOLDER
	public GameObject item;
	public GameObject doneHolder;
	public GameObject buyCoinsRoot;
	
	//COINS/GEMS
	public UILabel coins;
	public UILabel gems;
	
	/// <summary>
	/// Set by SetAvailableItem and only reported back by isAvailableItem; ShowAvailableItems does
	/// not check it.
	/// </summary>
	private bool isItemUnlocked;
	private string itemName;
	private bool isWeapon;
	
	/// <summary>
	/// These stay null until ShowAvailableItems runs, so a click before that finds no record and
	/// does nothing.
	/// </summary>
	private DatabaseInformation.Weapons unlockedWeapon;
	private DatabaseInformation.PowerUps unlockedPowerUp;
	
	/// <summary>
	/// Only stores the values; nothing on screen changes until ShowAvailableItems is called. With
	/// the default arguments the item is treated as a power-up.
	/// </summary>
	public void SetAvailableItem(bool IsItemUnlocked, string Name = "", bool IsWeapon = false) {
		isItemUnlocked = IsItemUnlocked; 
		itemName = Name;     
		isWeapon = IsWeapon; 
	}
	
	public bool isAvailableItem() {
		return isItemUnlocked;
	}
	
	public void ShowAvailableItems()
	{	
		// Weapons use the ammo, clip, reload and damage rows; the power-up-only cooldown and
		// missiles rows are hidden.
		if (isWeapon) {
			ammo.SetActive (true);
			clip.SetActive (true);        
			reload.SetActive (true);
			damage.SetActive (true);
			
			cooldown.SetActive (false);
			missiles.SetActive (false);
		
			// The lookup is case-insensitive and stops at the first match. If no name matches, the
			// freshly built default record stays, and its fields are what get shown and charged.
			unlockedWeapon = new DatabaseInformation.Weapons();		
			foreach (DatabaseInformation.Weapons tw in GameEngine.gameEngineInst.weaponsInformation) {                       
				if (string.Compare (tw.name, itemName, true) == 0) {                
					unlockedWeapon = tw;
					break;
				}
			}         
		
			// Unlike the lookup, this check is case-sensitive, so an item named "rifle" finds the
			// Rifle record but still gets the "GetIt" sprite.
			if (itemName == "ShotGun" || itemName == "Rifle")
				item.GetComponent<UISprite> ().spriteName = "unlocked";
			else
				item.GetComponent<UISprite> ().spriteName = "GetIt";
		
			item.transform.FindChild ("Icon").gameObject.GetComponent<UISprite> ().spriteName = unlockedWeapon.name;     
			damage.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = unlockedWeapon.damage.ToString ();
			damage.transform.FindChild ("Name").gameObject.GetComponent<UILabel> ().text = "DAMAGE";
			clip.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = unlockedWeapon.ammo.ToString ();   
			ammo.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = unlockedWeapon.clip.ToString ();            
			reload.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = (unlockedWeapon.reload).ToString () + "SEC";          
		
			// An owned item hides its price and disables this object's collider, so the card no
			// longer receives clicks. An unowned one re-enables both, because the card may be
			// reused for another item.
			if (unlockedWeapon.purchased) {
				item.transform.FindChild ("Coins").gameObject.SetActive (false);
				item.transform.FindChild ("Coins_Background").gameObject.SetActive (false);    
				item.transform.FindChild ("Gems").gameObject.SetActive (false);
				item.transform.FindChild ("Gems_Background").gameObject.SetActive (false);                
				gameObject.collider.enabled = false;
			} else {
				gameObject.collider.enabled = true;				
				item.transform.FindChild ("Coins_Background").gameObject.SetActive (true);
				item.transform.FindChild ("Coins").gameObject.SetActive (true);     
				item.transform.FindChild ("Coins").gameObject.GetComponent<UILabel> ().text = unlockedWeapon.Coins.ToString ();                    
				item.transform.FindChild ("Gems_Background").gameObject.SetActive (true);
				item.transform.FindChild ("Gems").gameObject.SetActive (true);     
				item.transform.FindChild ("Gems").gameObject.GetComponent<UILabel> ().text = unlockedWeapon.Gems.ToString ();  
			}
		
			ShowUnlockedDescription (unlockedWeapon.name, item);
		} else {					
			ammo.SetActive (false);
			clip.SetActive (false);        
			reload.SetActive (false);
			
			// For Freeze and Shield the damage row is reused to show how long they last, and the
			// missiles row appears only for Homing.
			if (itemName == "Freeze" || itemName == "Shield")
				damage.SetActive (true);
			else
				damage.SetActive (false);
			
			cooldown.SetActive (true);
			
			if (itemName == "Homing")
				missiles.SetActive (true);
			else
				missiles.SetActive (false);
		
			unlockedPowerUp = new DatabaseInformation.PowerUps ();		
			foreach (DatabaseInformation.PowerUps tpw in GameEngine.gameEngineInst.powerUpsInformation) {                       
				if (string.Compare (tpw.name, itemName, true) == 0) {                
					unlockedPowerUp = tpw;
					break;
				}
			}         
		
			if (itemName == "Freeze" || itemName == "Homing")
				item.GetComponent<UISprite> ().spriteName = "unlocked";
			else		
				item.GetComponent<UISprite> ().spriteName = "GetIt";
		
			item.transform.FindChild ("Icon").gameObject.GetComponent<UISprite> ().spriteName = unlockedPowerUp.name;            
            
			if (itemName == "Freeze" || itemName == "Shield") {
				damage.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = unlockedPowerUp.time.ToString () + "SEC";
				damage.transform.FindChild ("Name").gameObject.GetComponent<UILabel> ().text = "LAST";
			}
		
			if (itemName == "Homing") {
				missiles.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = unlockedPowerUp.elements.ToString ();            
			}
     
			// Cooldown is shown for every power-up, as a bare number with no unit.
			cooldown.transform.FindChild ("Label").gameObject.GetComponent<UILabel> ().text = unlockedPowerUp.cooldown.ToString ();          
		
			if (unlockedPowerUp.purchased) {
				gameObject.collider.enabled = false;
				item.transform.FindChild ("Coins").gameObject.SetActive (false);
				item.transform.FindChild ("Coins_Background").gameObject.SetActive (false);    
				item.transform.FindChild ("Gems").gameObject.SetActive (false);
				item.transform.FindChild ("Gems_Background").gameObject.SetActive (false);           
			} else {
				gameObject.collider.enabled = true;
				item.transform.FindChild ("Coins_Background").gameObject.SetActive (true);
				item.transform.FindChild ("Coins").gameObject.SetActive (true);     
				item.transform.FindChild ("Coins").gameObject.GetComponent<UILabel> ().text = unlockedPowerUp.coins.ToString ();                    
				item.transform.FindChild ("Gems_Background").gameObject.SetActive (true);
				item.transform.FindChild ("Gems").gameObject.SetActive (true);     
				item.transform.FindChild ("Gems").gameObject.GetComponent<UILabel> ().text = unlockedPowerUp.gems.ToString ();  
			}
		
			ShowUnlockedDescription (unlockedPowerUp.name, item);
		}
	}
	
	void OnClick() {				
		
		if (isWeapon) {
			// Both coins and gems must cover the price. For example, with 500 coins and 3 gems, a
			// weapon costing 300 coins and 5 gems fails on gems, so the buy-currency panel opens
			// and nothing is deducted.
			if (unlockedWeapon != null) {				
				if (PlayerInfomration.playerInformationInst.coins >= unlockedWeapon.Coins && PlayerInfomration.playerInformationInst.gems >= unlockedWeapon.Gems) {	
					
					PlayerInfomration.playerInformationInst.coins -= unlockedWeapon.Coins;
					PlayerInfomration.playerInformationInst.gems -= unlockedWeapon.Gems;
					coins.text = PlayerInfomration.playerInformationInst.coins.ToString ();
					gems.text = PlayerInfomration.playerInformationInst.gems.ToString ();
					
					// The new balances are saved before the purchase is recorded.
					DatabaseGetter.SetCoinsGems (PlayerInfomration.playerInformationInst.coins, PlayerInfomration.playerInformationInst.gems);		
					DatabaseGetter.PurchaseWeapon (unlockedWeapon.name);				  

					doneHolder.GetComponent<UILabel> ().text = "YOU GOT A NEW WEAPON. MAKE SURE TO SELECT IT IN THE NEXT LEVEL";
					// Resetting the tween before enabling it makes the pop-in animation replay
					// from its start each time the message is shown.
					doneHolder.GetComponent<TweenScale> ().ResetToBeginning ();
					doneHolder.GetComponent<TweenScale> ().enabled = true;
					doneHolder.gameObject.SetActive (true);
					
					// Hiding the card after the purchase also keeps a second click from charging
					// again.
					gameObject.SetActive (false);
				} else {
					buyCoinsRoot.SetActive(true);				
				}
			}	
		} else {
			if (unlockedPowerUp != null) {				
				if (PlayerInfomration.playerInformationInst.coins >= unlockedPowerUp.coins && PlayerInfomration.playerInformationInst.gems >= unlockedPowerUp.gems) {	
					
					PlayerInfomration.playerInformationInst.coins -= unlockedPowerUp.coins;
					PlayerInfomration.playerInformationInst.gems -= unlockedPowerUp.gems;
					coins.text = PlayerInfomration.playerInformationInst.coins.ToString ();
					gems.text = PlayerInfomration.playerInformationInst.gems.ToString ();
					
					DatabaseGetter.SetCoinsGems (PlayerInfomration.playerInformationInst.coins, PlayerInfomration.playerInformationInst.gems);		
					DatabaseGetter.PurchasePowerUp (unlockedPowerUp.name);				  
					
					doneHolder.GetComponent<UILabel> ().text = "YOU GOT A NEW POWER-UP. MAKE SURE TO SELECT IT IN THE NEXT LEVEL";
					doneHolder.GetComponent<TweenScale> ().ResetToBeginning ();
					doneHolder.GetComponent<TweenScale> ().enabled = true;
					doneHolder.gameObject.SetActive (true);
					
					gameObject.SetActive (false);
				} else {
					buyCoinsRoot.SetActive(true);				
				}
			}	
		}
	}
	
	/// <summary>
	/// Shows the description child whose name matches case-insensitively and hides every other one.
	/// If none matches, all are hidden; several children with the matching name would all be shown.
	/// </summary>
	private void ShowUnlockedDescription(string UnlockedName, GameObject item) 
	{
		foreach (Transform child in descriptions.transform)
		{
			if(string.Compare(child.name, UnlockedName, true) == 0){
				child.gameObject.SetActive(true);			
			}
			else{
				child.gameObject.SetActive(false);			
			}
		}		
	}
}
