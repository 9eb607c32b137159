using UnityEngine;
/// <summary>
/// Turns the object on if it is off.
/// </summary>
public class StarLabels : MonoBehaviour {
	public void Show(){
		//Always on because mobile doesn't recognise deactivated as active
		if(!gameObject.activeSelf){
			gameObject.SetActive(true);
		}
	}
}
