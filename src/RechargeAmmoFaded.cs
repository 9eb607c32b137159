/*
 * On each enable, when every clip is full, taps are blocked and the sprite fades to 33/255 alpha;
 * otherwise both are restored.
 */
using UnityEngine;
public class RechargeAmmoFaded : MonoBehaviour {
	void OnEnable(){
		if(Player.PlayerInst.AllClipFilled()){
			gameObject.collider.enabled = false;
			gameObject.GetComponent<UISprite>().alpha = 33.0f/255.0f;
		}else{
			gameObject.collider.enabled = true;
			gameObject.GetComponent<UISprite>().alpha = 1f;
		}
	}
}
