/*
 * Spins a falling item about its forward axis and deletes it after three seconds.
 */
using UnityEngine;

public class FallItems : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		gameObject.rigidbody.AddTorque( Vector3.forward * 15f );
		
		Invoke("RemoveFromScene", 3f);
	}
	
	
	void RemoveFromScene()
	{
		Destroy(gameObject);	
	}
}
