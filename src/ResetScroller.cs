/*
 * On each enable, a SpringPanel on this object gets the x, y, z fields as its target and is
 * enabled, so the panel springs to that spot.
 */
using UnityEngine;
public class ResetScroller : MonoBehaviour {
	public float 			x;
	public float			y;
	public float			z;
	void OnEnable () {
		if(gameObject.GetComponent<SpringPanel>() != null){
			Debug.Log (gameObject.GetComponent<SpringPanel>().target);
			gameObject.GetComponent<SpringPanel>().target = new Vector3(x, y, z);
			gameObject.GetComponent<SpringPanel>().enabled = true;
			Debug.Log (gameObject.GetComponent<SpringPanel>().target);
		}
	}
}
