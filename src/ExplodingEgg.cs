/*
 * Spawns a puff effect where it appears, then removes itself four seconds later.
 */
using UnityEngine;

public class ExplodingEgg : MonoBehaviour {

	public GameObject particlePuff;
	// Use this for initialization
	void Start () {
		
		Instantiate(particlePuff, gameObject.transform.position, gameObject.transform.rotation);	
		
		Invoke("DestroyEgg", 4f);
	}
	

	void DestroyEgg()
	{
		
		Destroy(gameObject);
	}
	
}
