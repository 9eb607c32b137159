/*
 * Restarts the TweenAlpha on this object from its beginning each time the object is enabled.
 */
using UnityEngine;

public class TweenAlphaReset : MonoBehaviour{
	private void OnEnable () {

        gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		gameObject.GetComponent<TweenAlpha>().enabled = true;
	}
	
}
