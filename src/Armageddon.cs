/*
 * Drops a bomb that, when it touches an object tagged Ground, starts a storm around the impact
 * point. ActivateABomb must be called first; it turns gravity on and pushes the object down. On
 * impact, OnCollisionEnter dims both lights and swaps the sky dome shader, starts rain and cloud
 * particles, and schedules CoBolts. It also sends the bomb back to the pose saved in Start.
 * CoBolts strikes ten times, each strike damaging birds and removing eggs, then CoShineLights
 * brightens the lights and restores the saved shader. StopEffects cuts the sequence short.
 */
using UnityEngine;
using System.Collections;

public class Armageddon : MonoBehaviour {

	
	public GameObject particleBolts;
	public GameObject particleRain;
	public GameObject particleCloud;
	public GameObject directionalLight1, directionalLight2, skyDome;
	/// <summary>
	/// Holds the sky dome's own shader, captured in Start, so CoShineLights can put it back after
	/// the dark storm shader.
	/// </summary>
	Shader skyDomeShader = new Shader();
	public AudioClip Sound_Activate, Sound_Thunder;
	
	Vector3 originalPosition;
	Vector3 hitPosition;
	Quaternion originalRotation;
	/// <summary>
	/// Set by ActivateABomb and applied to each bird on every strike, so one drop can hit the same
	/// bird up to ten times.
	/// </summary>
	int damage;
	bool hitGround;
	
	// Use this for initialization
	void Start () {
		skyDomeShader = skyDome.renderer.material.shader;
		hitGround = false;
		originalPosition = transform.localPosition;
		originalRotation = transform.localRotation;
		gameObject.rigidbody.useGravity = false;
	}
	
	public void ActivateABomb(int Damage){
		damage = Damage;
		gameObject.rigidbody.useGravity = true;
		gameObject.SetActive(true);
		// The downward push only works because gravity was switched on just before; Start leaves
		// it off so the bomb waits in place.
		gameObject.rigidbody.AddForce(new Vector3(0, -2000, 0));
	}
	
	void OnCollisionEnter(Collision col){
		// hitGround blocks a second trigger while the bolts run; the end of CoBolts or
		// StopEffects clears it.
		if(col.gameObject.tag == "Ground" && !hitGround){
			NGUITools.PlaySound(Sound_Activate);
			hitPosition = transform.position;
			hitGround = true;
			StartCoroutine("CoDimLights");
			if(!particleRain.activeSelf){ particleRain.SetActive(true); }
			if(!particleRain.particleSystem.isPlaying){ particleRain.particleSystem.Play(); }
			if(!particleCloud.activeSelf){ particleCloud.SetActive(true); }
			if(!particleCloud.particleSystem.isPlaying){ particleCloud.particleSystem.Play(); }
			// Run through Invoke rather than directly, so the first wave arrives 0.1 seconds plus
			// one 0.4 second wait after impact.
			Invoke("StartBolts", 0.1f);
			// Returning to the saved pose with gravity and velocity cleared parks the bomb, ready
			// for the next ActivateABomb.
			transform.localPosition = originalPosition;
			transform.localRotation = originalRotation;
			gameObject.rigidbody.useGravity = false;
			gameObject.rigidbody.velocity = Vector3.zero;
			gameObject.rigidbody.angularVelocity = Vector3.zero;
		}
	}
	
	IEnumerator CoDimLights(){
		skyDome.renderer.material.shader = Shader.Find("Mobile/VertexLit");
		bool dimLight = true;
		// Each frame lowers a light by 0.005 while it is above 0.1; a light at 0.5 needs about 80
		// frames.
		while(dimLight){
			if(directionalLight1.light.intensity > 0.1f){ directionalLight1.light.intensity -= 0.005f; }
			if(directionalLight2.light.intensity > 0.1f){ directionalLight2.light.intensity -= 0.005f; }
			if(directionalLight1.light.intensity <= 0.1f && directionalLight2.light.intensity <= 0.1f){ dimLight = false; }
			yield return null;
		}	
	}
	
	IEnumerator CoShineLights(){
		bool shineLight = true;
		while(shineLight){
			if(directionalLight1.light.intensity < 0.2f){ directionalLight1.light.intensity += 0.005f; }
			if(directionalLight2.light.intensity < 0.5f){ directionalLight2.light.intensity += 0.005f; }
			if(directionalLight1.light.intensity >= 0.2f && directionalLight2.light.intensity >= 0.5f){ shineLight = false; }
			yield return null;
		}
		// The shader is restored only when both targets are reached, so stopping this coroutine
		// early leaves the storm shader in place.
		skyDome.renderer.material.shader = skyDomeShader;
		
	}
	
	void StartBolts(){
		StartCoroutine("CoBolts");
	}
	
	IEnumerator CoBolts(){
		Vector3 OriginPoint = hitPosition;
		int numberOfBolts = 10;
		int counter = 0;
		while(counter < numberOfBolts){
			yield return new WaitForSeconds(0.4f);
			killEverything();
			// Picks 0, 1 or 2, giving one, two or three bolts in this strike.
			int consecutive = Random.Range(0,3);
			NGUITools.PlaySound(Sound_Thunder);
			if(consecutive == 0){
				// Integer Random.Range gives offsets from -15 to 14 on x and z, at the impact
				// height.
				Instantiate(particleBolts, new Vector3(OriginPoint.x + Random.Range(-15,15), OriginPoint.y, OriginPoint.z + Random.Range(-15,15)), particleBolts.transform.rotation);
			}else if(consecutive == 1){
				Instantiate(particleBolts, new Vector3(OriginPoint.x + Random.Range(-15,15), OriginPoint.y, OriginPoint.z + Random.Range(-15,15)), particleBolts.transform.rotation);
				Instantiate(particleBolts, new Vector3(OriginPoint.x + Random.Range(-15,15), OriginPoint.y, OriginPoint.z + Random.Range(-15,15)), particleBolts.transform.rotation);
			}else{
				Instantiate(particleBolts, new Vector3(OriginPoint.x + Random.Range(-15,15), OriginPoint.y, OriginPoint.z + Random.Range(-15,15)), particleBolts.transform.rotation);
				Instantiate(particleBolts, new Vector3(OriginPoint.x + Random.Range(-15,15), OriginPoint.y, OriginPoint.z + Random.Range(-15,15)), particleBolts.transform.rotation);
				Instantiate(particleBolts, new Vector3(OriginPoint.x + Random.Range(-15,15), OriginPoint.y, OriginPoint.z + Random.Range(-15,15)), particleBolts.transform.rotation);
			}
			counter++;
			yield return null;
		}
		StartCoroutine("CoShineLights");
		hitGround = false;
	}
	
	void killEverything(){
		GameObject[] Birds = GameObject.FindGameObjectsWithTag("Birds");
		foreach (GameObject bird in Birds){
			// Only birds that are active, visible to some camera and with an enabled collider take
			// damage.
			if(bird.activeSelf && bird.renderer.isVisible && bird.collider.enabled){
				bird.GetComponent<Birds>().BirdHit(damage);
			}
		}
		
		GameObject[] eggs = GameObject.FindGameObjectsWithTag("Egg");
		foreach (GameObject egg in eggs){
			Destroy(egg);
		}
		
	}
	
	public void StopEffects(){
		// This also ends CoBolts before it can reset hitGround, so it is reset here.
		StopAllCoroutines();		
		hitGround = false;
		particleCloud.particleSystem.Stop();
		particleBolts.particleSystem.Stop();
		particleRain.particleSystem.Stop();
		StartCoroutine("CoShineLights");
	}
}
