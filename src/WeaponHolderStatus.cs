/*
 * Tracks one weapon slot. On enable it resets to empty, finds its database record by matching the
 * object name case-insensitively, and shows the slot as open or locked. DeselectWeapon clears the
 * slot and restores the matching weapon button in weaponScroller.
 */
using UnityEngine;

/// <summary>
/// One weapon slot on the loadout screen. The WeaponStatus buttons write into id, level, wName
/// and empty when they equip into it.
/// </summary>
public class WeaponHolderStatus : MonoBehaviour {

	public GameObject weaponScroller;
	
	public bool unlocked;
	public bool empty;
	
	public int level;
	public int id;
	public string wName;
	/// <summary>
	/// Database id of this slot; WeaponStatus compares it to put a saved weapon back into the same
	/// slot.
	/// </summary>
	public int weaponHolerID;

    public AudioClip Sound_Deselected;
	public GameObject unlockWorldsPanel;
	
	void OnEnable(){
		
		// Each enable starts the slot empty with its icon hidden, so a weapon reappears only when
		// a WeaponStatus equips it again.
		empty = true;
		
		foreach(DatabaseInformation.Holders tw in GameEngine.gameEngineInst.weaponsHoldersInformation){	
			
			if(string.Compare(tw.name, this.gameObject.name, true) == 0){
				weaponHolerID = tw.id;
				SetWeaponHolderStatus(tw);
				break;
			}
		}
	}
	
	private void SetWeaponHolderStatus(DatabaseInformation.Holders DatabaseWeaponHolder){
			
		unlocked = DatabaseWeaponHolder.unlocked;	
		
		// Swaps "Off" for "On" in the sprite name, or the reverse, so the slot sprites must follow
		// that naming.
		if(DatabaseWeaponHolder.unlocked)
			this.gameObject.GetComponent<UISprite>().spriteName = this.gameObject.GetComponent<UISprite>().spriteName.Replace("Off","On");
		else
			this.gameObject.GetComponent<UISprite>().spriteName = this.gameObject.GetComponent<UISprite>().spriteName.Replace("On","Off");
		
		this.gameObject.transform.FindChild("Icon").gameObject.SetActive(false);
	}

	private void DeselectWeapon(){
		
		if(empty == false){
            NGUITools.PlaySound(Sound_Deselected);
			for(int i=0; i<weaponScroller.transform.childCount; i++){
				GameObject subChild = weaponScroller.transform.GetChild(i).gameObject;
				
				// Scroller child names carry two leading characters before the weapon name, and
				// these are stripped before the case-insensitive comparison. A name shorter than
				// two characters throws.
				if(string.Compare(subChild.name.Remove(0,2), wName, true) == 0){					
					empty = true;
					wName = string.Empty;
					level = 0;
					id = 0;					
					
					this.gameObject.transform.FindChild("Upgrades").gameObject.transform.FindChild("Upgrade2").gameObject.SetActive(false);
					this.gameObject.transform.FindChild("Upgrades").gameObject.transform.FindChild("Upgrade3").gameObject.SetActive(false);
					this.gameObject.transform.FindChild("Upgrades").gameObject.transform.FindChild("Upgrade4").gameObject.SetActive(false);
					
					subChild.GetComponent<WeaponStatus>().selected = false;
					subChild.transform.FindChild("Equipped").gameObject.SetActive(false);
					subChild.GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);
					subChild.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);
					this.gameObject.transform.FindChild("Icon").gameObject.SetActive(false);
					break;
				}
			}
		}
		else
			if(this.gameObject.name == "SWeapon4" && unlocked == false)
				unlockWorldsPanel.SetActive(true);
	}	
}
