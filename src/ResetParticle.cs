/*
 * Deactivates every GameObject in particles when StopParticleSystems is called. Nothing here turns
 * them back on.
 */
using UnityEngine;
using System.Collections.Generic;
public class ResetParticle : MonoBehaviour {

	public List<GameObject> 	particles;
	
	public void StopParticleSystems(){
		foreach(GameObject part in particles){
			part.SetActive(false);
		}
	}
}
