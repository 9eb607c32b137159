/*
 * Drives one selectable power-up item and places it into a free holder slot. OnEnable clears the
 * selection and reads this item's record from GameEngine by object name. It then looks for a
 * holder record whose weaponid equals the item's id and, if one is found, puts the item back into
 * that same holder. SetPowerUpAsSelected copies id, level and pName into a PowerUpHolderStatus,
 * which later reads pName to undo the choice.
 */
using UnityEngine;
using System.Collections.Generic;
public class PowerUpStatus : MonoBehaviour {
	public List<GameObject>		powerUpHolders;
	public bool					selected;
	public GameObject			upgrade2;
	public GameObject			upgrade3;
	public GameObject			upgrade4;

	public AudioClip			Sound_Selected;
	//Powerup Data Information
	private bool 				unlocked;
	private bool				purchased;
	private int					level;
	private int					id;
	private string 				pName;
	
	public int					powerUpHolerID;
	
	void OnEnable(){
		// Reset on each enable so a holder ID from an earlier enable cannot steer where this item
		// goes.
		powerUpHolerID = 0;
		selected = false;
		foreach(DatabaseInformation.PowerUps tmpPowerUp in GameEngine.gameEngineInst.powerUpsInformation){
			if(string.Compare(tmpPowerUp.name, gameObject.name, true) == 0){
				SetPowerUpStatus(tmpPowerUp);
				break;			
			}
		}
		foreach(DatabaseInformation.Holders tmpPHolder in GameEngine.gameEngineInst.powerUpsHoldersInformation){
			// Only the first holder whose weaponid equals id is used. Its id tells
			// SetPowerUpAsSelected which slot to fill.
			if(tmpPHolder.weaponid == id){
				powerUpHolerID = tmpPHolder.id;
				SetPowerUpAsSelected();
				
				break;
			}
		}
	}
	
	void SetPowerUpStatus(DatabaseInformation.PowerUps DatabasePowerUp){
		unlocked = DatabasePowerUp.unlocked;
		level = DatabasePowerUp.level;
		purchased = DatabasePowerUp.purchased;
		id = DatabasePowerUp.id;
		pName = DatabasePowerUp.name;
		
		
		// Unlocked but not bought: the item is tinted dark grey at 75/255, and every child is
		// shown except Lock and Equipped.
		if(DatabasePowerUp.unlocked && !DatabasePowerUp.purchased){
			gameObject.GetComponent<UISprite>().color = new Color(75.0f/255.0f, 75.0f/255.0f, 75.0f/255.0f, 1);
			gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(1,1,1,1);
			
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				if(gameObject.transform.GetChild(i).name == "Lock" || gameObject.transform.GetChild(i).name == "Equipped")
					gameObject.transform.GetChild(i).gameObject.SetActive(false);
				else
					gameObject.transform.GetChild(i).gameObject.SetActive(true);
			}
			SetupPowerUpUpgrade(DatabasePowerUp);
		}else if(DatabasePowerUp.unlocked && DatabasePowerUp.purchased){
			// Unlocked and bought: full colour, and only Background and Upgrades stay active, so
			// Equipped stays hidden until SetPowerUpAsSelected shows it.
			gameObject.GetComponent<UISprite>().color = new Color(1,1,1, 1);
			gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(1,1,1,1);
			
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				if(gameObject.transform.GetChild(i).name == "Background" || gameObject.transform.GetChild(i).name == "Upgrades"){
					gameObject.transform.GetChild(i).gameObject.SetActive(true);
				}
				else
					gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
			
			SetupPowerUpUpgrade(DatabasePowerUp);
		}else{
			// Any item that is not unlocked, bought or not, is tinted near black at 15/255 and
			// shows only Lock. Upgrade marks are left as they are.
			gameObject.GetComponent<UISprite>().color = new Color(15.0f/255.0f, 15.0f/255.0f, 15.0f/255.0f, 1);
			gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(15.0f/255.0f, 15.0f/255.0f, 15.0f/255.0f, 1);
			for (int i = 0; i < gameObject.transform.childCount; i++) {
				if(gameObject.transform.GetChild(i).name == "Lock")
					gameObject.transform.GetChild(i).gameObject.SetActive(true);
				else
					gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Level n shows marks 2 up to n, so level 3 shows Upgrade2 and Upgrade3. A level outside 1 to
	/// 4 leaves the marks unchanged.
	/// </summary>
	void SetupPowerUpUpgrade(DatabaseInformation.PowerUps DatabasePowerUp){
		if(DatabasePowerUp.level == 1){
			upgrade2.SetActive(false);
			upgrade3.SetActive(false);
			upgrade4.SetActive(false);
		}else if(DatabasePowerUp.level == 2){
			upgrade2.SetActive(true);
			upgrade3.SetActive(false);
			upgrade4.SetActive(false);
		}else if(DatabasePowerUp.level == 3){
			upgrade2.SetActive(true);
			upgrade3.SetActive(true);
			upgrade4.SetActive(false);
		}else if(DatabasePowerUp.level == 4){
			upgrade2.SetActive(true);
			upgrade3.SetActive(true);
			upgrade4.SetActive(true);
		}
	}
	void SetPowerUpAsSelected(){
		// Only a bought, unlocked item that is not already placed can be selected. The sound plays
		// even if no holder turns out to be free.
		if(!selected && purchased && unlocked){
			NGUITools.PlaySound (Sound_Selected);
			foreach(GameObject PUHolder in powerUpHolders){
				
				if(PUHolder.GetComponent<PowerUpHolderStatus>().unlocked && PUHolder.GetComponent<PowerUpHolderStatus>().empty){
					
					// A nonzero powerUpHolerID makes the loop skip free holders until it reaches
					// the one with that ID, then clears the ID so later selections take the first
					// free holder. If that holder is locked or already filled, nothing is placed
					// and the ID stays set.
					if(powerUpHolerID != 0){
						if(powerUpHolerID != PUHolder.GetComponent<PowerUpHolderStatus>().powerUpHolerID)
							continue;
						else
							powerUpHolerID = 0;
					}
					
					PUHolder.transform.FindChild("Icon").gameObject.SetActive(true);
					PUHolder.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = "PowerUp_" + gameObject.name;//Changes the Icon to the correct Icon
					// DeselectPowerUp reads these fields back. It finds the item by comparing
					// pName with the item's object name, ignoring case.
					PUHolder.GetComponent<PowerUpHolderStatus>().id = id;
					PUHolder.GetComponent<PowerUpHolderStatus>().level = level;
					PUHolder.GetComponent<PowerUpHolderStatus>().pName = pName;
					PUHolder.GetComponent<PowerUpHolderStatus>().empty = false;
					gameObject.transform.FindChild("Equipped").gameObject.SetActive(true);
					gameObject.GetComponent<UISprite>().color = new Color(60.0f/255.0f, 60.0f/255.0f, 60.0f/255.0f, 1);
					gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(60.0f/255.0f, 60.0f/255.0f, 60.0f/255.0f, 1);
					selected = true;
					SetupPowerUpHolderUpgrade(PUHolder.transform.FindChild("Upgrades").gameObject, level);
					selected = true;
					break;	
				}
			}
		}
	}
	void SetupPowerUpHolderUpgrade(GameObject HolderUpgrade, int Level){
		if(Level == 1){
			HolderUpgrade.transform.FindChild("Upgrade2").gameObject.SetActive(false);
			HolderUpgrade.transform.FindChild("Upgrade3").gameObject.SetActive(false);
			HolderUpgrade.transform.FindChild("Upgrade4").gameObject.SetActive(false);
		}else if(Level == 2){
			HolderUpgrade.transform.FindChild("Upgrade2").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade3").gameObject.SetActive(false);
			HolderUpgrade.transform.FindChild("Upgrade4").gameObject.SetActive(false);
		}else if(Level == 3){
			HolderUpgrade.transform.FindChild("Upgrade2").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade3").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade4").gameObject.SetActive(false);
		}else if(Level == 4){
			HolderUpgrade.transform.FindChild("Upgrade2").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade3").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade4").gameObject.SetActive(true);
		}
	}
}
