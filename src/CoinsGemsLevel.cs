/*
 * Each time it is enabled, copies the level coin and gem counts from the player-information
 * singleton into two labels.
 */
using UnityEngine;

public class CoinsGemsLevel : MonoBehaviour {

    public UILabel coins;
    public UILabel gems;
	// Use this for initialization
	void OnEnable () {
        coins.text = PlayerInfomration.playerInformationInst.coinsLevel.ToString();
        gems.text =PlayerInfomration.playerInformationInst.gemsLevel.ToString();
	}
}
