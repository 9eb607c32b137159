/*
 * Hides whichever lose, pause or win screen is showing while this panel is open, and records it in
 * rootID so Hide can reactivate it before closing this panel.
 */
using UnityEngine;

public class HideBuyCoins : MonoBehaviour {
	public GameObject loseSceneRoot;
	public GameObject PauseSceneRoot;
	public GameObject winSceneRoot;
	
	int rootID = 0;
	
	void OnEnable(){
		if (loseSceneRoot.activeSelf){
			rootID = 1;
			loseSceneRoot.SetActive(false);
		}
		else if(PauseSceneRoot.activeSelf){
			rootID = 2;
			PauseSceneRoot.SetActive(false);
		}
		
		// This is a separate check, so an active win screen is also hidden and overrides rootID
		// even if lose or pause was found.
		if (winSceneRoot.activeSelf){
			rootID = 3;
			winSceneRoot.SetActive(false);
		}
	}
	
	public void Hide(){
		if (rootID == 1){
			loseSceneRoot.SetActive(true);
		}
		else if(rootID == 2){
			PauseSceneRoot.SetActive(true);
		}
		else if(rootID == 3){
			winSceneRoot.SetActive(true);
		}
		
		this.gameObject.SetActive(false);
	}
}
