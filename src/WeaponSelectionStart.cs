/*
 * Saves the loadout on click: the ids in the four weapon slots and the two power-up slots go to
 * DatabaseGetter in slot order.
 */
using UnityEngine;
using System.Collections.Generic;

public class WeaponSelectionStart : MonoBehaviour {

	public GameObject sWeapon1;
	public GameObject sWeapon2;
	public GameObject sWeapon3;
	public GameObject sWeapon4;
	public GameObject sPowerUp1;
	public GameObject sPowerUp2;
	
	void OnClick() {		
		
		List<int> WeaponsID = new List<int>();
		// A slot cleared by DeselectWeapon contributes id 0.
		WeaponsID.Add(sWeapon1.GetComponent<WeaponHolderStatus>().id);
		WeaponsID.Add(sWeapon2.GetComponent<WeaponHolderStatus>().id);
		WeaponsID.Add(sWeapon3.GetComponent<WeaponHolderStatus>().id);
		WeaponsID.Add(sWeapon4.GetComponent<WeaponHolderStatus>().id);
		DatabaseGetter.SetWeaponsHolders(WeaponsID);		
		
		List<int> PowerUpsID = new List<int>();
		PowerUpsID.Add(sPowerUp1.GetComponent<PowerUpHolderStatus>().id);
		PowerUpsID.Add(sPowerUp2.GetComponent<PowerUpHolderStatus>().id);		
		DatabaseGetter.SetPowerUpsHolders(PowerUpsID);
	}
}
