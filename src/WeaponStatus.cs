/*
 * Drives one weapon button in the loadout scroller. On enable it finds its database record by its
 * object name minus the first two characters. It then colors the button and shows its children
 * according to the locked, unlocked or purchased state, with one upgrade marker per level. If a
 * saved slot holds this weapon's id, the weapon is equipped straight into that slot, writing its
 * id, level and name into the slot's WeaponHolderStatus.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponStatus : MonoBehaviour {

	public List<GameObject> weaponHolders;
	
	private bool unlocked;
	private bool purchased;
	public bool selected;
	
	private int level;
	private int id;
	
	private string wName;
	private int weaponHolderID;
	
	public GameObject upgrade2;
	public GameObject upgrade3;
	public GameObject upgrade4;

    public AudioClip Sound_Selected;
	
	void OnEnable(){		
		
		// Clearing these on every enable lets a saved slot be reapplied after the holders have
		// reset themselves to empty.
		weaponHolderID= 0;
		selected = false;
		
		foreach(DatabaseInformation.Weapons tw in GameEngine.gameEngineInst.weaponsInformation){	
			
			if(string.Compare(tw.name, this.gameObject.name.Remove(0,2), true) == 0){								
				SetWeaponStatus(tw);
				break;
			}
		}
		
		// The slot's database id is kept so that SetWeaponAsSelected places the weapon into that
		// slot rather than the first free one.
		foreach(DatabaseInformation.Holders h in GameEngine.gameEngineInst.weaponsHoldersInformation){
			if(h.weaponid == id){
				weaponHolderID = h.id;
				SetWeaponAsSelected();
				break;
			}
		}
	}
	
	private void SetWeaponStatus(DatabaseInformation.Weapons DatabaseWeapon){
			
		unlocked = DatabaseWeapon.unlocked;
		level = DatabaseWeapon.level;
		purchased = DatabaseWeapon.purchased;		
		id = DatabaseWeapon.id;
		wName = DatabaseWeapon.name;
		
		// Three states. Unlocked but not bought shows the button grey (75/255) with its other
		// children but no Lock or Equipped. Bought shows only Background and Upgrades, at full
		// color. Anything not unlocked is near black (15/255) with only Lock visible and no
		// upgrade markers set.
		if(DatabaseWeapon.unlocked == true && DatabaseWeapon.purchased == false){
						
			this.gameObject.GetComponent<UISprite>().color = new Color(75/255f,75/255f,75/255f,1f);
			this.gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);				
			
			for(int i=0; i<this.gameObject.transform.childCount; i++){
				if(this.gameObject.transform.GetChild(i).name == "Lock" || this.gameObject.transform.GetChild(i).name == "Equipped")
					this.gameObject.transform.GetChild(i).gameObject.SetActive(false);												
				else
					this.gameObject.transform.GetChild(i).gameObject.SetActive(true);
			}
			
			SetupWeaponUpgrade(DatabaseWeapon);
		}
		else if(DatabaseWeapon.unlocked == true && DatabaseWeapon.purchased == true){
			
			this.gameObject.GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);						
			this.gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(1f,1f,1f,1f);				
			
			for(int i=0; i<this.gameObject.transform.childCount; i++){
				if(this.gameObject.transform.GetChild(i).name != "Background" && this.gameObject.transform.GetChild(i).name != "Upgrades")
					this.gameObject.transform.GetChild(i).gameObject.SetActive(false);												
				else
					this.gameObject.transform.GetChild(i).gameObject.SetActive(true);
			}
			
			SetupWeaponUpgrade(DatabaseWeapon);
		}
		else{
			this.gameObject.GetComponent<UISprite>().color = new Color(15/255f,15/255f,15/255f,1f);
			this.gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(15/255f,15/255f,15/255f,1f);
			for(int i=0; i<this.gameObject.transform.childCount; i++){
				if(this.gameObject.transform.GetChild(i).name == "Lock")
					this.gameObject.transform.GetChild(i).gameObject.SetActive(true);
				else
					this.gameObject.transform.GetChild(i).gameObject.SetActive(false);
			}
			
		}
	}
	
	/// <summary>
	/// Level n shows markers 2 to n, so level 1 shows none; a level outside 1 to 4 leaves the
	/// markers as they were.
	/// </summary>
	private void SetupWeaponUpgrade(DatabaseInformation.Weapons DatabaseWeapon)
	{
		if(DatabaseWeapon.level == 1){			
			upgrade2.SetActive(false);		
			upgrade3.SetActive(false);		
			upgrade4.SetActive(false);		
		}
		else if(DatabaseWeapon.level == 2){
			upgrade2.SetActive(true);		
			upgrade3.SetActive(false);		
			upgrade4.SetActive(false);		
		}
		else if(DatabaseWeapon.level == 3){
			upgrade2.SetActive(true);		
			upgrade3.SetActive(true);		
			upgrade4.SetActive(false);		
		}
		else if(DatabaseWeapon.level == 4){
			upgrade2.SetActive(true);		
			upgrade3.SetActive(true);		
			upgrade4.SetActive(true);		
		}
	}
	
	private void SetWeaponAsSelected(){
				
		// Only a bought, unlocked weapon that is not already equipped can be placed; the selected
		// flag stops it from taking a second slot. The sound plays even if no slot accepts it.
		if(selected == false && purchased == true && unlocked == true){
            NGUITools.PlaySound(Sound_Selected);
			foreach(GameObject wHolder in weaponHolders){				
				// Relies on each holder's unlocked and empty flags being set already by
				// WeaponHolderStatus.OnEnable. When weaponHolderID is non-zero, every other slot
				// is skipped and the id is cleared on use; when it is zero, the first unlocked
				// empty slot is taken. If the target slot is locked or full, nothing is equipped.
				if(wHolder.GetComponent<WeaponHolderStatus>().unlocked && wHolder.GetComponent<WeaponHolderStatus>().empty){
					if(weaponHolderID != 0){
						if(weaponHolderID != wHolder.GetComponent<WeaponHolderStatus>().weaponHolerID)
							continue;							
						else
							weaponHolderID = 0;
					}
					
					wHolder.transform.FindChild("Icon").gameObject.SetActive(true);
					// The sprite name is built from the object name: a button whose name after its
					// first two characters reads Rifle gives "Weapon_Rifle_On".
					wHolder.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = "Weapon_"+this.name.Remove(0,2)+"_On";
					
					wHolder.GetComponent<WeaponHolderStatus>().id = this.id;
					wHolder.GetComponent<WeaponHolderStatus>().level = this.level;
					wHolder.GetComponent<WeaponHolderStatus>().wName = this.wName;
					wHolder.GetComponent<WeaponHolderStatus>().empty = false;
					
					this.gameObject.transform.FindChild("Equipped").gameObject.SetActive(true);
					this.gameObject.GetComponent<UISprite>().color = new Color(60/255f,60/255f,60/255f,1f);
					this.gameObject.transform.FindChild("Background").gameObject.GetComponent<UISprite>().color = new Color(60/255f,60/255f,60/255f,1f);
					selected = true;					
					
					SetupWeaponHolderUpgrade(wHolder.transform.FindChild("Upgrades").gameObject, this.level);
					break;
				}
			}						
		}
	}
	
	/// <summary>
	/// Same level rule as SetupWeaponUpgrade, applied to the slot's own Upgrade2–Upgrade4 children,
	/// which DeselectWeapon hides again.
	/// </summary>
	private void SetupWeaponHolderUpgrade(GameObject HolderUpgrade, int Level)
	{				
		if(Level == 1){
			HolderUpgrade.transform.FindChild("Upgrade2").gameObject.SetActive(false);
			HolderUpgrade.transform.FindChild("Upgrade3").gameObject.SetActive(false);
			HolderUpgrade.transform.FindChild("Upgrade4").gameObject.SetActive(false);
		}
		else if(Level == 2){
			HolderUpgrade.transform.FindChild("Upgrade2").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade3").gameObject.SetActive(false);
			HolderUpgrade.transform.FindChild("Upgrade4").gameObject.SetActive(false);
		}
		else if(Level == 3){
			HolderUpgrade.transform.FindChild("Upgrade2").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade3").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade4").gameObject.SetActive(false);
		}
		else if(Level == 4){
			HolderUpgrade.transform.FindChild("Upgrade2").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade3").gameObject.SetActive(true);
			HolderUpgrade.transform.FindChild("Upgrade4").gameObject.SetActive(true);
		}
	}
}
