/*
 * On each enable, compares the number of weapons and power-ups that are both unlocked and
 * purchased with the number of unlocked holder slots. Surplus holder sprites are switched to their
 * Off variant.
 */
using UnityEngine;
using System.Collections.Generic;

public class HolderLockStatus : MonoBehaviour {
	
	public List<GameObject> weaponsHolders;
	public List<GameObject> powerUpsHolders;
	
	void OnEnable(){
		int numAvailableWeapons = 0;
		int numHolderWeapons = 0;
		
		foreach (DatabaseInformation.Weapons wp in GameEngine.gameEngineInst.weaponsInformation){
			if (wp.unlocked && wp.purchased){
				numAvailableWeapons++;
			}
		}
		
		foreach(DatabaseInformation.Holders holder in GameEngine.gameEngineInst.weaponsHoldersInformation){
			if(holder.unlocked){
				numHolderWeapons++;
			}
		}
		
		// Surplus slots are taken from the end of the list: 3 unlocked holders and 1 available
		// weapon turn the last 2 sprites from On to Off. Replace changes every "On" in the sprite
		// name.
		if(numAvailableWeapons < numHolderWeapons){
			int j = weaponsHolders.Count - 1;			
			for(int i = 0; i < (numHolderWeapons - numAvailableWeapons); i++){
				weaponsHolders[j].GetComponent<UISprite>().spriteName = weaponsHolders[j].GetComponent<UISprite>().spriteName.Replace("On", "Off");
				j--;
			}
		}
		
		int numAvailablePowerups = 0;	
		int numHolderPowerups = 0;
		
		foreach (DatabaseInformation.PowerUps pw in GameEngine.gameEngineInst.powerUpsInformation){
			if (pw.unlocked && pw.purchased){
				numAvailablePowerups++;
			}
		}
		
		foreach(DatabaseInformation.Holders holder in GameEngine.gameEngineInst.powerUpsHoldersInformation){
			if(holder.unlocked){
				numHolderPowerups++;
			}
		}
		
		// The same rule applies to the power-up holders.
		if(numAvailablePowerups < numHolderPowerups){
			int j = powerUpsHolders.Count - 1;			
			for(int i = 0; i < (numHolderPowerups - numAvailablePowerups); i++){
				powerUpsHolders[j].GetComponent<UISprite>().spriteName = powerUpsHolders[j].GetComponent<UISprite>().spriteName.Replace("On", "Off");
				j--;
			}
		}
	}
}
