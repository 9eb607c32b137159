/*
 * Refreshes an ammo panel each time it is enabled, reading wave and recharge state from the
 * game-engine singleton; Recharge repeats only the switch to the purchased view.
 */
using UnityEngine;

public class AmmoStatus : MonoBehaviour
{
	public GameObject ammoHolder;
	public GameObject purchasedHolder;
	public UILabel WaveNumber;

	void OnEnable()
	{
		// Wave 0 hides the label; any other value shows it, so wave 3 shows "WAVE" above "3".
		if (GameEngine.gameEngineInst.wave_index != 0) 
		{
			WaveNumber.gameObject.SetActive(true);
			WaveNumber.text = "WAVE\n" + GameEngine.gameEngineInst.wave_index;
		} 

		else
		{
			WaveNumber.gameObject.SetActive(false);		
		}

		// The scale is restored on every enable, so a holder shrunk earlier comes back at full
		// size.
		ammoHolder.transform.localScale = Vector3.one;

		if(GameEngine.gameEngineInst.ammoRecharges)	
    	{
			ammoHolder.SetActive(false);
		    purchasedHolder.SetActive (true);
		}
		else
		{
            ammoHolder.SetActive(true);
			purchasedHolder.SetActive (false);
        }  
	}

	void Recharge()
	{
		if (GameEngine.gameEngineInst.ammoRecharges) 
		{
			ammoHolder.SetActive (false);
			purchasedHolder.SetActive (true);
		}
	}
	
}
