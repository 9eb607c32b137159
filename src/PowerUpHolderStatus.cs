/*
 * Keeps one power-up slot in step with GameEngine's holder records and with the PowerUpStatus
 * items that fill it. OnEnable marks the slot empty, finds its record by object name and sets the
 * lit or unlit sprite. PowerUpStatus then writes id, level, pName and empty into it, and
 * DeselectPowerUp undoes that, using pName to find the item again.
 */
using UnityEngine;
using System.Collections.Generic;
public class PowerUpHolderStatus : MonoBehaviour {

	public List<GameObject> 	powerUpScroller;
	public AudioClip			Sound_Deselected;
	public GameObject			unlockWorldsPanel;
	public bool					unlocked;
	public bool					empty;

	public int					level;
	public int					id;
	public string				pName;
	
	public int					powerUpHolerID;
	
	void OnEnable(){
		empty = true;
		
		// Names are matched ignoring case, and only the first matching record is used. With no
		// match, powerUpHolerID and unlocked keep their earlier values.
		foreach(DatabaseInformation.Holders tmpPHolder in GameEngine.gameEngineInst.powerUpsHoldersInformation){
			if(string.Compare(tmpPHolder.name, gameObject.name, true) == 0){
				powerUpHolerID = tmpPHolder.id;
				SetPowerUpStatus(tmpPHolder);
				break;
			}
		}
	}
	
	void SetPowerUpStatus(DatabaseInformation.Holders DatabasePowerUpHolder){
		unlocked = DatabasePowerUpHolder.unlocked;
		if(DatabasePowerUpHolder.unlocked){
			// Replace swaps every occurrence, so a sprite name holding Off becomes its On variant,
			// and the reverse in the other branch.
			gameObject.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName.Replace("Off", "On");
		}else{
			gameObject.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName.Replace("On", "Off");
		}
		gameObject.transform.FindChild("Icon").gameObject.SetActive(false);
	}
	
	void DeselectPowerUp(){
		
		if(!empty){
			NGUITools.PlaySound (Sound_Deselected);
			foreach(GameObject PUScroller in powerUpScroller){
				if(string.Compare(PUScroller.name, pName, true) == 0){
					empty = true;
					pName = string.Empty;
					level = 0;
					id = 0;
					gameObject.transform.FindChild("Upgrades").gameObject.transform.FindChild("Upgrade2").gameObject.SetActive(false);
					gameObject.transform.FindChild("Upgrades").gameObject.transform.FindChild("Upgrade3").gameObject.SetActive(false);
					gameObject.transform.FindChild("Upgrades").gameObject.transform.FindChild("Upgrade4").gameObject.SetActive(false);
					PUScroller.GetComponent<PowerUpStatus>().selected = false;
					PUScroller.transform.FindChild("Equipped").gameObject.SetActive(false);
					PUScroller.GetComponent<UISprite>().color = new Color(1,1,1,1);
					PUScroller.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(1,1,1,1);
					gameObject.transform.FindChild("Icon").gameObject.SetActive(false);
					break;
				}
			}
		}else{
			if(gameObject.name == "SPowerUp2" && !unlocked)
				unlockWorldsPanel.SetActive(true);
		}
	}
}
