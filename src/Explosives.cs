using UnityEngine;

public class Explosives : MonoBehaviour {
	
	public GameObject explosionParticle;
	
	public AudioClip sound_Explosion;
	
	// Use this for initialization
	void Start () {
		
	}
	
	
	/// <summary>
	/// Resets the multi-kill counter and then damages every bird within radius 6, so BirdHit calls
	/// made here can build up the count that the reward below is based on.
	/// </summary>
	public void Explode(int damage)
	{
		//Reset Multi
		GameEngine.gameEngineInst.multiKill = 0;
		
		NGUITools.PlaySound(sound_Explosion);
		
		Instantiate(explosionParticle, gameObject.transform.position, explosionParticle.transform.rotation);	
		
		
		Collider[] hitColliders = Physics.OverlapSphere(gameObject.transform.position, 6);
		
		foreach(Collider vHit in hitColliders) 
		{
			
			if(vHit.gameObject.tag == "Birds")
			{
	
				vHit.gameObject.GetComponent<Birds>().BirdHit(damage);
			}
			else if(vHit.gameObject.tag == "Egg" || vHit.gameObject.tag == "Egg_Throwing")
			{
				// Eggs caught in the blast are removed without dealing any damage.
				Destroy (vHit.gameObject);
			}
			
		}
		
		
		 
		// Any collider at all counts here, including non-bird ones, so the reward is called even
		// when multiKill is still 0, and then pays nothing.
		if(hitColliders.Length >0)
		{
			PlayerInfomration.playerInformationInst.IncreaseCoinsGemsAndXp(ComboSystem.comboSystemInst.ApplyCoinsMultiKill(GameEngine.gameEngineInst.multiKill, gameObject.transform.position   ), 
		                                                               ComboSystem.comboSystemInst.ApplyGemsMultiKill(GameEngine.gameEngineInst.multiKill), 0);
		}
		
		
		
		Destroy(gameObject);
	}
}
