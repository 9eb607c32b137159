/*
 * Runs one boss encounter: it sets up the boss health bar, spawns the boss with a camera zoom and
 * cinematic bars, then loops volleys of eggs fired at the camera and random teleports. Another
 * component calls CreateBoss to configure it and then StartBoss to begin the fight. BossHit is the
 * only route for damage. It caps damage into shield phases for the full boss and triggers a
 * one-time bird-summoning phase at half health. At zero health it grants rewards and plays an
 * explosion and fly-off exit. Coroutines are started by name so that StopAllCoroutines can cut a
 * phase short. Much shared state lives on the GameEngine singleton, namely the bird wave flag and
 * spawn ranges.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

/// <summary>
/// Field values stay unset until CreateBoss runs, so it must be called before StartBoss or any hit.
/// </summary>
public class Boss : MonoBehaviour {
	public GameObject bossEgg1;
	public GameObject bossEgg2;
	public GameObject particle_Hit;
	public GameObject particle_NVortex;
	public GameObject particle_Fire;
	public GameObject particle_ShieldUp;
	public List<GameObject> fallingItems;
	
	private GameObject cinematicUp;
	private GameObject cinematicDown;

	private GameObject bossUIHealth;
	private GameObject bossUIBar;
	private GameObject bossUIshield;
	
	private Animator birdAnimator;
	
	/// <summary>
	/// startingPlaneZ is used as the viewport depth, that is the distance from the camera, wherever
	/// the boss is placed.
	/// </summary>
	private Vector3 startingPlane;
	private float startingPlaneZ;
	/// <summary>
	/// health is the live value; maxHealth is fixed after the level bonus and is used only to scale
	/// the health bar.
	/// </summary>
	private float health;
	/// <summary>
	/// Truncated half of the boosted health. For example, 95 gives 47. It is checked once, guarded
	/// by halfHealthPassed.
	/// </summary>
	private int halfHealth;
	private int damage;
	private float maxHealth;
	private float shotDelay;
	private int coins;
	private int gems;
	private int xp;
	
	/// <summary>
	/// Damage taken since the last shield, used only for the full boss. It resets to 0 whenever it
	/// reaches 15.
	/// </summary>
	private float damageCounter;
	
	private bool isMiniBoss;

	/// <summary>
	/// Reused for the look target in StartBoss, the teleport target, and the escape path.
	/// </summary>
	private Vector3 destination;

	private Vector3 direction;

	private GameObject particle_Vortex;
	private GameObject shield;

	private bool halfHealthPassed;
	// Sounds
	public AudioClip Sound_Shield;
	public AudioClip Sound_BossEggs;
	public AudioClip Sound_Explosions;
	public List<AudioClip> Sound_Hits;
	public AudioClip Sound_Laught;
	public AudioClip Sound_Command;
	public AudioClip Sound_Die;
	public AudioClip Sound_Leave;
	
	
	// Use this for initialization
	void Start () {
		// Finds the health bar by object name in the scene. Its children are then turned on here
		// and off again in CoDestroyed.
		bossUIHealth = GameObject.Find("BossHealth");
		bossUIHealth.transform.FindChild("Background").gameObject.SetActive(true);
		bossUIBar = bossUIHealth.transform.FindChild("BossBar_Bar").gameObject;
		bossUIBar.SetActive(true);
		bossUIHealth.transform.FindChild("BossBar_Head").gameObject.SetActive(true);
		bossUIshield = bossUIHealth.transform.FindChild("BossBar_Shield").gameObject;
		StartCoroutine("CoFillHealth");
	}
	
	/// <summary>
	/// Animates the bar from empty to full at 0.006 per frame, so about 167 frames. Hits during
	/// this time subtract from the current fill.
	/// </summary>
	IEnumerator CoFillHealth()
	{
		bossUIBar.GetComponent<UISprite>().fillAmount = 0;
		while(bossUIBar.GetComponent<UISprite>().fillAmount < 1)
		{
			bossUIBar.GetComponent<UISprite>().fillAmount += 0.006f;
			yield return null;
		}
	}
	
	public void CreateBoss(bool IsMiniBoss, Vector3 StartingPlane, int ID, float Health, int Damage, float Speed, string Name, float ShotDelay, int Coins, int Gems, int Xp, GameObject CinematicUp, GameObject CinematicDown)
	{
		particle_Vortex = gameObject.transform.FindChild("Vortex").gameObject;
		shield = gameObject.transform.FindChild("BossShield").gameObject;
		particle_Vortex.SetActive(false);
		shield.SetActive(false);
		cinematicUp = CinematicUp;
		cinematicDown = CinematicDown;
		birdAnimator = gameObject.GetComponent<Animator>();
		startingPlane = StartingPlane;
		// The distance from the camera to the given plane, plus 10. It is later used as the
		// viewport z depth in front of the camera.
		startingPlaneZ = Mathf.Abs(Vector3.Distance(Camera.main.transform.position, startingPlane));
		startingPlaneZ += 10;
		health = maxHealth = Health;
		// level_index is zero-based, so "+ 1 == 10" matches the tenth level. For example, Health
		// 75 in world 2 at level_index 9 becomes 95.
		if(GameEngine.gameEngineInst.world_index == 2 && GameEngine.gameEngineInst.level_index + 1 == 10)
		{
			health += 20;
		}
		else if(GameEngine.gameEngineInst.world_index == 2 && GameEngine.gameEngineInst.level_index + 1 == 21)
		{
			health += 30;
		}
		else if(GameEngine.gameEngineInst.world_index == 3 && GameEngine.gameEngineInst.level_index + 1 == 10)
		{
			health += 40;
		}
		else if(GameEngine.gameEngineInst.world_index == 3 && GameEngine.gameEngineInst.level_index + 1 == 21)
		{
			health += 50;
		}
		// Set again so the bar is scaled against the boosted health, not the raw argument.
		maxHealth = health;
		halfHealth = (int)(health/2);
		damage = Damage;
		gameObject.name = Name;
		shotDelay = ShotDelay;
		coins = Coins;
		gems = Gems;
		xp = Xp;
		isMiniBoss = IsMiniBoss;
	}
	
	public void StartBoss()
	{
		// The bars are shown now and faded later by TweenAlpha in CoLookAtPlayer.
		cinematicDown.SetActive(true);
		cinematicUp.SetActive(true);
		StartCoroutine("CoZoomInCamera");
		// Bird waves stop during the intro. The spawn ranges set below are read by GameEngine once
		// waves resume.
		GameEngine.gameEngineInst.birdWaveFlow = false;
		if(isMiniBoss)
		{
			GameEngine.gameEngineInst.minimunSpawnRange = 0.4f;
			GameEngine.gameEngineInst.maximumSpawnRange = 0.4f;
		}
		else
		{
			GameEngine.gameEngineInst.minimunSpawnRange = 0.13f;
			GameEngine.gameEngineInst.maximumSpawnRange = 0.13f;
		}
		// The boss starts invisible at the screen center and grows in CoBossFight. Its collider
		// stays off until then, so it can't be hit during the intro.
		gameObject.transform.localScale = Vector3.zero;
		gameObject.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f,0.5f,startingPlaneZ));
		// A viewport z of 0 gives a point on the camera's own plane at the bottom-left corner.
		// This becomes the initial facing.
		destination = Camera.main.ViewportToWorldPoint(new Vector3(0,0,0));
		gameObject.transform.LookAt(destination);
		gameObject.collider.enabled = false;
		StartCoroutine("CoBossFight");
	}
	
	IEnumerator CoZoomInCamera()
	{
		// Steps of 0.3 per frame take about 100 frames from 60. The check afterwards clamps any
		// float undershoot back to exactly 30.
		while(Camera.main.fieldOfView > 30)
		{
			Camera.main.fieldOfView -= 0.3f;
			yield return null;
		}
		if(Camera.main.fieldOfView < 30)
		{
			Camera.main.fieldOfView = 30;
		}
	}
	IEnumerator CoZoomOutCamera()
	{
		// Twice the zoom-in speed: about 50 frames from 30 back to 60, then clamped.
		while(Camera.main.fieldOfView < 60)
		{
			Camera.main.fieldOfView += 0.6f;
			yield return null;
		}
		if(Camera.main.fieldOfView > 60)
		{
			Camera.main.fieldOfView = 60;
		}
	}
	
	IEnumerator CoBossFight()
	{
		yield return new WaitForSeconds(1f);
		gameObject.transform.LookAt(Camera.main.transform.position);
		Instantiate(particle_NVortex,gameObject.transform.position,particle_NVortex.transform.rotation);
		yield return new WaitForSeconds(0.5f);
		NGUITools.PlaySound(Sound_Laught);
		// Grows by 0.02 per frame, so about 50 frames from scale 0 to 1.
		while(gameObject.transform.localScale.x < 1)
		{
			gameObject.transform.localScale += new Vector3(0.02f,0.02f,0.02f);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		gameObject.collider.enabled = true;
		StartCoroutine("CoLookAtPlayer");
	}
	
	IEnumerator CoLookAtPlayer()
	{
		while(true)
		{
			// Each frame it eases toward the camera with a small Lerp factor. The branch runs in
			// the first frame the remaining angle is under 0.5 degrees.
			Quaternion targetRotation = Quaternion.LookRotation(Camera.main.transform.position - gameObject.transform.position, Vector3.up);
			gameObject.transform.rotation = Quaternion.Lerp(gameObject.transform.rotation, targetRotation,Time.deltaTime * 0.1f);
			
			if(Quaternion.Angle(gameObject.transform.rotation,targetRotation) < 0.5f)
			{
				yield return new WaitForSeconds(1f);
				StartCoroutine("CoZoomOutCamera");
				cinematicUp.GetComponent<TweenAlpha>().ResetToBeginning();
				cinematicUp.GetComponent<TweenAlpha>().enabled = true;
				cinematicDown.GetComponent<TweenAlpha>().ResetToBeginning();
				cinematicDown.GetComponent<TweenAlpha>().enabled = true;
				yield return new WaitForSeconds(1f);
				// Waves are switched on only until StopBirds runs 0.5 s later. This gives a short
				// burst of birds before the attack loop.
				GameEngine.gameEngineInst.birdWaveFlow = true;
				Invoke("StopBirds",0.5f);
				if(isMiniBoss)
				{
					StartCoroutine("CoMiniBossAttack");
				}
				else
				{
					StartCoroutine("CoBossAttack");
				}
				yield break;
			}
			yield return null;
		}
	}
	
	void StopBirds()
	{
		GameEngine.gameEngineInst.birdWaveFlow = false;
	}
	
	/// <summary>
	/// Each cycle starts a volley without waiting for it. The cycle then waits only for the
	/// teleport, so a volley runs alongside a teleport.
	/// </summary>
	IEnumerator CoBossAttack()
	{
		while(true)
		{
			StartCoroutine("CoBossShoot");
			yield return StartCoroutine("CoChangeLocation");
			yield return null;
		}
	}
	/// <summary>
	/// The shield lasts 5 s plus its grow and shrink animations. Its collider stays off for that
	/// time, so BossHit is not reached.
	/// </summary>
	IEnumerator CoShieldUp()
	{
		StartCoroutine("ActivateShield");
		yield return new WaitForSeconds(5f);
		StartCoroutine("DeactivateShield");
	}
	
	IEnumerator ActivateShield()
	{
		gameObject.collider.enabled = false;
		// Random.Range with ints excludes the upper bound, so each angle is between -90 and 89
		// degrees.
		Instantiate(particle_ShieldUp, gameObject.transform.position,Quaternion.Euler(new Vector3(UnityEngine.Random.Range(-90,90),UnityEngine.Random.Range(-90,90),UnityEngine.Random.Range(-90,90))));
		yield return new WaitForSeconds(0.2f);
		Instantiate(particle_ShieldUp, gameObject.transform.position,Quaternion.Euler(new Vector3(UnityEngine.Random.Range(-90,90),UnityEngine.Random.Range(-90,90),UnityEngine.Random.Range(-90,90))));
		yield return new WaitForSeconds(0.2f);
		NGUITools.PlaySound(Sound_Shield);
		Instantiate(particle_ShieldUp, gameObject.transform.position,Quaternion.Euler(new Vector3(UnityEngine.Random.Range(-90,90),UnityEngine.Random.Range(-90,90),UnityEngine.Random.Range(-90,90))));
		bossUIshield.SetActive(true);
		// The shield restarts at half size and grows 0.02 per frame, taking about 25 frames to
		// reach 1.
		shield.transform.localScale = new Vector3(0.5f,0.5f,0.5f);
		shield.SetActive(true);
		while(shield.transform.localScale.x < 1)
		{
			shield.transform.localScale += new Vector3(0.02f,0.02f,0.02f);
			yield return null;
		}
	}
	
	IEnumerator DeactivateShield()
	{
		// Shrinks 0.1 per frame and stops at the first step at or below 0. Only after that are the
		// collider and shield icon restored.
		while(shield.transform.localScale.x > 0)
		{
			shield.transform.localScale -= new Vector3(0.1f,0.1f,0.1f);
			yield return null;
		}
		shield.SetActive(false);
		gameObject.collider.enabled = true;
		bossUIshield.SetActive(false);
	}
	
	IEnumerator CoMiniBossAttack()
	{
		while(true)
		{
			StartCoroutine("CoMiniBossShoot");
			yield return StartCoroutine("CoChangeLocation");
			yield return null;
		}
	}
	
	/// <summary>
	/// Timeline: the Prepare trigger, then shotDelay + 0.3 s, then two bossEgg1 shots at speed 20.
	/// After 0.5 s come two faster bossEgg2 shots at speed 30, and after another 0.5 s the Shoot
	/// flag is cleared.
	/// </summary>
	IEnumerator CoBossShoot()
	{
		birdAnimator.SetTrigger("Prepare");
		yield return new WaitForSeconds(shotDelay);
		yield return new WaitForSeconds(0.3f);
		birdAnimator.SetBool("Shoot",true);
		NGUITools.PlaySound(Sound_BossEggs);
		Vector3 offsetPosition = gameObject.transform.FindChild("Cannon1").position;
		Instantiate(particle_Fire,offsetPosition,particle_Fire.transform.rotation);
		GameObject newEgg = Instantiate(bossEgg1, offsetPosition, bossEgg1.transform.rotation) as GameObject;
		newEgg.transform.LookAt(Camera.main.transform.position);
		// Each egg aims at the camera position at the moment of firing, normalized so the speed is
		// the multiplier alone.
		Vector3 eggdirection = Camera.main.transform.position - offsetPosition;
		eggdirection.Normalize();
		
		newEgg.rigidbody.velocity = eggdirection * 20;
		// Each egg carries the damage value set in CreateBoss.
		newEgg.GetComponent<BossEgg>().damage = damage;

		offsetPosition = gameObject.transform.FindChild("Cannon2").position;
		Instantiate(particle_Fire,offsetPosition,particle_Fire.transform.rotation);
		newEgg = Instantiate(bossEgg1, offsetPosition, bossEgg1.transform.rotation) as GameObject;
		newEgg.transform.LookAt(Camera.main.transform.position);
		eggdirection = Camera.main.transform.position - offsetPosition;
		eggdirection.Normalize();
		
		newEgg.rigidbody.velocity = eggdirection * 20;
		newEgg.GetComponent<BossEgg>().damage = damage;
		yield return new WaitForSeconds(0.5f);
		NGUITools.PlaySound(Sound_BossEggs);
		offsetPosition = gameObject.transform.FindChild("Cannon3").position;
		Instantiate(particle_Fire,offsetPosition,particle_Fire.transform.rotation);
		// It spawns the bossEgg2 prefab but uses bossEgg1's rotation. LookAt on the next line
		// overrides the rotation anyway.
		newEgg = Instantiate(bossEgg2, offsetPosition, bossEgg1.transform.rotation) as GameObject;
		newEgg.transform.LookAt(Camera.main.transform.position);
		eggdirection = Camera.main.transform.position - offsetPosition;
		eggdirection.Normalize();
		
		newEgg.rigidbody.velocity = eggdirection * 30;
		newEgg.GetComponent<BossEgg>().damage = damage;
		
		offsetPosition = gameObject.transform.FindChild("Cannon4").position;
		Instantiate(particle_Fire,offsetPosition,particle_Fire.transform.rotation);
		newEgg = Instantiate(bossEgg2, offsetPosition, bossEgg1.transform.rotation) as GameObject;
		newEgg.transform.LookAt(Camera.main.transform.position);
		eggdirection = Camera.main.transform.position - offsetPosition;
		eggdirection.Normalize();
		
		newEgg.rigidbody.velocity = eggdirection * 30;
		newEgg.GetComponent<BossEgg>().damage = damage;
		yield return new WaitForSeconds(0.5f);
		
		
		birdAnimator.SetBool("Shoot",false);
	}
	
	/// <summary>
	/// Same as CoBossShoot but only the first pair from Cannon1 and Cannon2 at speed 20.
	/// </summary>
	IEnumerator CoMiniBossShoot()
	{

		birdAnimator.SetTrigger("Prepare");
		yield return new WaitForSeconds(shotDelay);
		yield return new WaitForSeconds(0.3f);
		birdAnimator.SetBool("Shoot",true);
		NGUITools.PlaySound(Sound_BossEggs);
		Vector3 offsetPosition = gameObject.transform.FindChild("Cannon1").position;
		Instantiate(particle_Fire,offsetPosition,particle_Fire.transform.rotation);
		GameObject newEgg = Instantiate(bossEgg1, offsetPosition, bossEgg1.transform.rotation) as GameObject;
		newEgg.transform.LookAt(Camera.main.transform.position);
		Vector3 eggdirection = Camera.main.transform.position - offsetPosition;
		eggdirection.Normalize();
		
		newEgg.rigidbody.velocity = eggdirection * 20;
		newEgg.GetComponent<BossEgg>().damage = damage;
		
		offsetPosition = gameObject.transform.FindChild("Cannon2").position;
		Instantiate(particle_Fire,offsetPosition,particle_Fire.transform.rotation);
		newEgg = Instantiate(bossEgg1, offsetPosition, bossEgg1.transform.rotation) as GameObject;
		newEgg.transform.LookAt(Camera.main.transform.position);
		eggdirection = Camera.main.transform.position - offsetPosition;
		eggdirection.Normalize();
		
		newEgg.rigidbody.velocity = eggdirection * 20;
		newEgg.GetComponent<BossEgg>().damage = damage;
		
		yield return new WaitForSeconds(0.5f);
		
		birdAnimator.SetBool("Shoot",false);
	}
	
	/// <summary>
	/// Waits 3 s, shows the vortex, and after 1 s more picks a random spot in the middle of the
	/// view. The spot is 0.3 to 0.7 across and 0.4 to 0.8 up, at a depth between startingPlaneZ and
	/// 15 beyond it.
	/// </summary>
	IEnumerator CoChangeLocation()
	{
		yield return new WaitForSeconds(3f);
		ActivateVortex();
		yield return new WaitForSeconds(1f);
		destination = Camera.main.ViewportToWorldPoint(new Vector3(UnityEngine.Random.Range(0.3f,0.7f),UnityEngine.Random.Range(0.4f,0.8f), UnityEngine.Random.Range(startingPlaneZ, startingPlaneZ + 15) ) );
		// The steps of 0.3 don't divide 1 evenly. Both loops stop at the first step past the
		// bound, so the scale can end a little beyond 0 or 1.
		while(gameObject.transform.localScale.x > 0)
		{
			gameObject.transform.localScale -= new Vector3(0.3f,0.3f,0.3f);
			yield return null;
		}
		gameObject.transform.position = destination;
		while(gameObject.transform.localScale.x < 1)
		{
			gameObject.transform.localScale += new Vector3(0.3f,0.3f,0.3f);
			yield return null;
		}
		gameObject.transform.LookAt(Camera.main.transform.position);
	}
	
	/// <summary>
	/// Enables and plays the vortex only if needed, so calling it again while it runs does not
	/// restart it.
	/// </summary>
	void ActivateVortex()
	{
		if(!particle_Vortex.activeSelf)
		{
			particle_Vortex.SetActive(true);
		}
		if(!particle_Vortex.particleSystem.isPlaying)
		{
			particle_Vortex.particleSystem.Play();
		}
	}
	
	/// <summary>
	/// For the full boss, damage is capped so that no more than 15 counts between shields. For
	/// example, with the counter at 12, a hit of 5 raises it to 17 and only 3 is applied. The
	/// counter then resets to 0 and the shield goes up.
	/// </summary>
	public void BossHit(float damage)
	{
		damageCounter += damage;
		if(damageCounter > 15 && !isMiniBoss)
		{
			damage -= (damageCounter - 15);
		}
		health -= damage;
		// The hit sound, particle and trigger are skipped while the hit animation plays. The
		// damage is still applied.
		if(!birdAnimator.GetCurrentAnimatorStateInfo(0).IsName("Boss_Hit"))
		{
			NGUITools.PlaySound(Sound_Hits[UnityEngine.Random.Range(0, Sound_Hits.Count)]);
			Instantiate(particle_Hit,gameObject.transform.position,particle_Hit.transform.rotation);
			birdAnimator.SetTrigger("Hit");
		}
		// The capped damage is passed on, so the bar and health stay in step.
		ReduceHealthBar(damage);
		if(damageCounter >= 15 && !isMiniBoss)
		{
			damageCounter = 0;
			StartCoroutine("CoShieldUp");
		}
		// The death branch comes first, and the half-health branch requires health > 0, so a
		// killing hit never starts the bird phase.
		if(health <= 0)
		{
			// Stops every named coroutine on this boss, including the attack loop and any shield
			// timer, before the exit sequence.
			StopAllCoroutines();
			CalculateCoinsGems();
			// Rewards are taken after CalculateCoinsGems has replaced coins and gems. xp still
			// holds the CreateBoss value.
			PlayerInfomration.playerInformationInst.IncreaseCoinsGemsAndXp(ComboSystem.comboSystemInst.ApplyComboCoins(coins),ComboSystem.comboSystemInst.ApplyComboGems(gems),ComboSystem.comboSystemInst.ApplyComboXp(xp));
			BossLeave();
		}
		if(health <= halfHealth && !halfHealthPassed && health > 0)
		{
			birdAnimator.SetBool("Shoot",false);
			birdAnimator.SetBool("BirdSpawn",false);
			birdAnimator.CrossFade("Boss_Idle",0f);
			// Clears eggs in flight and kills every active bird with a 100-point hit, so the
			// summoning phase starts from an empty field.
			foreach(GameObject egg in GameObject.FindGameObjectsWithTag("BossEggs"))
			{
				Destroy(egg);
			}
			foreach(GameObject bird in GameObject.FindGameObjectsWithTag("Birds"))
			{
				if(bird.activeSelf)
				{
					bird.GetComponent<Birds>().BirdHit(100);
				}
			}
			halfHealthPassed = true;
			// This ends the attack loop and any teleport in progress. CoCallAllBirds later
			// restarts the attack.
			StopAllCoroutines();
			gameObject.collider.enabled = false;
			StartCoroutine("CoCallAllBirds");
		}
	}
	
	
	
	/// <summary>
	/// Replaces the coins and gems from CreateBoss based on the world and a per-boss PlayerPrefs
	/// flag. The first clear gives the large reward and sets the flag to 1; later clears give the
	/// smaller amount. For example, a world 2 mini boss gives 7500 and 8 the first time, then 3000
	/// and 0. Other worlds keep the CreateBoss values.
	/// </summary>
	void CalculateCoinsGems()
	{
		// World 1
		if(isMiniBoss)
		{
			if(GameEngine.gameEngineInst.world_index == 1)
			{
				if(PlayerPrefs.GetInt("World1MiniBoss") == 0)
				{
					coins = 5000;
					gems = 5;
					PlayerPrefs.SetInt("World1MiniBoss", 1);
				}
				else
				{
					coins = 1000;
					gems = 0;
				}
			}
			// World 2
			else if(GameEngine.gameEngineInst.world_index == 2)
			{
				if(PlayerPrefs.GetInt("World2MiniBoss") == 0)
				{
					coins = 7500;
					gems = 8;
					PlayerPrefs.SetInt("World2MiniBoss", 1);
				}
				else
				{
					coins = 3000;
					gems = 0;
				}
			}
			// World 3
			else if(GameEngine.gameEngineInst.world_index == 3)
			{
				if(PlayerPrefs.GetInt("World3MiniBoss") == 0)
				{
					coins = 10000;
					gems = 10;
					PlayerPrefs.SetInt("World3MiniBoss", 1);
				}				
				else
				{
					coins = 5000;
					gems = 0;
				}
			}
		}
		else
		{
			// World 1
			if(GameEngine.gameEngineInst.world_index == 1)
			{
				if(PlayerPrefs.GetInt("World1Boss") == 0)
				{
					coins = 10000;
					gems = 10;
					PlayerPrefs.SetInt("World1Boss", 1);
				}
				else
				{
					coins = 2000;
					gems = 2;
				}
			}
			// World 2
			else if(GameEngine.gameEngineInst.world_index == 2)
			{
				if(PlayerPrefs.GetInt("World2Boss") == 0)
				{
					coins = 15000;
					gems = 15;
					PlayerPrefs.SetInt("World2Boss", 1);
				}
				else
				{
					coins = 5000;
					gems = 3;
				}
			}
			// World 3
			else if(GameEngine.gameEngineInst.world_index == 3)
			{
				if(PlayerPrefs.GetInt("World3Boss") == 0)
				{
					coins = 20000;
					gems = 20;
					PlayerPrefs.SetInt("World3Boss", 1);
				}	
				else
				{
					coins = 10000;
					gems = 5;
				}
			}
		}
	}
	
	/// <summary>
	/// The collider goes off first, so no further BossHit calls arrive during the exit.
	/// </summary>
	void BossLeave()
	{
		gameObject.collider.enabled = false;
		birdAnimator.SetBool("Shoot",false);
		birdAnimator.SetBool("BirdSpawn",false);
		birdAnimator.CrossFade("Boss_Idle",0f);
		foreach(GameObject egg in GameObject.FindGameObjectsWithTag("BossEggs"))
		{
			Destroy(egg);
		}
		birdAnimator.SetTrigger("Leave");
	
		StartCoroutine("CoDestroyed");
	}
	
	/// <summary>
	/// Rerun of the intro at the screen center. It then plays the Spawn command and fades the bars.
	/// After that it turns bird waves on for good with wider spawn ranges than in StartBoss: 0.5
	/// for the mini boss and 1 for the full boss.
	/// </summary>
	IEnumerator CoCallAllBirds()
	{
		cinematicDown.SetActive(true);
		cinematicUp.SetActive(true);
		yield return new WaitForSeconds(2f);
		gameObject.transform.localScale = Vector3.zero;
		gameObject.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(0.5f,0.5f,startingPlaneZ));
		gameObject.transform.LookAt(Camera.main.transform.position);
		Instantiate(particle_NVortex,gameObject.transform.position,particle_NVortex.transform.rotation);
		yield return new WaitForSeconds(0.5f);
		
		while(gameObject.transform.localScale.x < 1)
		{
			gameObject.transform.localScale += new Vector3(0.02f,0.02f,0.02f);
			yield return null;
		}
		yield return new WaitForSeconds(1f);
		gameObject.collider.enabled = true;
		// Waves stay off during the Spawn animation and are turned on later in this coroutine.
		GameEngine.gameEngineInst.birdWaveFlow = false;
		NGUITools.PlaySound(Sound_Command);
		birdAnimator.SetTrigger("Spawn");
		yield return new WaitForSeconds(2f);
		cinematicUp.GetComponent<TweenAlpha>().ResetToBeginning();
		cinematicUp.GetComponent<TweenAlpha>().enabled = true;
		cinematicDown.GetComponent<TweenAlpha>().ResetToBeginning();
		cinematicDown.GetComponent<TweenAlpha>().enabled = true;
		yield return new WaitForSeconds(0.5f);
		GameEngine.gameEngineInst.birdWaveFlow = true;
		if(isMiniBoss)
		{
			GameEngine.gameEngineInst.minimunSpawnRange = 0.5f;
			GameEngine.gameEngineInst.maximumSpawnRange = 0.5f;
		}
		else
		{
			GameEngine.gameEngineInst.minimunSpawnRange = 1f;
			GameEngine.gameEngineInst.maximumSpawnRange = 1f;
		}
		yield return new WaitForSeconds(0.5f);
		gameObject.collider.enabled = true;
		if(isMiniBoss)
		{
			StartCoroutine("CoMiniBossAttack");
		}
		else
		{
			StartCoroutine("CoBossAttack");
		}
	}
	
	
	/// <summary>
	/// Stops the waves, then destroys "Egg" objects twice, 1 s apart, to catch any spawned in
	/// between. It then kills the remaining active birds and hides the bar before setting bossDead.
	/// </summary>
	IEnumerator CoDestroyed()
	{
		GameEngine.gameEngineInst.birdWaveFlow = false;
		foreach(GameObject egg in GameObject.FindGameObjectsWithTag("Egg"))
		{
			Destroy(egg);
		}
		yield return new WaitForSeconds(1f);

		foreach(GameObject egg in GameObject.FindGameObjectsWithTag("Egg"))
		{
			Destroy(egg);
		}

		foreach(GameObject bird in GameObject.FindGameObjectsWithTag("Birds"))
		{
			if(bird.activeSelf)
			{
				bird.GetComponent<Birds>().BirdHit(100);
			}
		}
		// The shield icon is not touched here.
		if(bossUIHealth != null)
		{
			bossUIHealth.transform.FindChild("Background").gameObject.SetActive(false);
			bossUIBar.SetActive(false);
			bossUIHealth.transform.FindChild("BossBar_Head").gameObject.SetActive(false);
		}
		GameEngine.gameEngineInst.bossDead = true;
		
		
		
		StartCoroutine("CoKillBoss");
	}
	
	
	
	IEnumerator CoKillBoss()
	{
		NGUITools.PlaySound(Sound_Die);
		int i =0;
		// 15 explosions 0.2 s apart at random offsets of up to 5 units per axis, about 3 s in all.
		while(i < 15)
		{
			Vector3 offset = new Vector3(UnityEngine.Random.Range(-5f,5f),UnityEngine.Random.Range(-5f,5f),UnityEngine.Random.Range(-5f,5f));
			Instantiate(particle_Fire,gameObject.transform.position + offset,particle_Fire.transform.rotation);
			NGUITools.PlaySound(Sound_Explosions);
			yield return new WaitForSeconds(0.2f);
			i++;
		}
		yield return new WaitForSeconds(0.5f);
		StartCoroutine("CoBossEscape");
	}
	
	/// <summary>
	/// The boss flies toward the camera at speed 80. Once it is within 40 units, the target rises
	/// 0.5 per frame and the heading is recomputed each frame, so the boss curves upward. It is
	/// destroyed once its height passes 30.
	/// </summary>
	IEnumerator CoBossEscape()
	{
		destination = Camera.main.transform.position;
		direction = destination - gameObject.transform.position;
		direction.Normalize();
		gameObject.rigidbody.velocity = direction * 80;
		NGUITools.PlaySound(Sound_Leave);
		while(true)
		{
			if(Vector3.Distance(gameObject.transform.position, Camera.main.transform.position) < 40)
			{
				destination = new Vector3(destination.x, destination.y + 0.5f, destination.z);
				gameObject.transform.LookAt(destination);
				direction = destination - gameObject.transform.position;
				direction.Normalize();

				gameObject.rigidbody.velocity = direction * 80;
				if(gameObject.transform.position.y > 30)
				{
					break;
				}
			}
			yield return null;
		}

		Destroy(gameObject);
	}
	
	/// <summary>
	/// Converts damage to a bar fraction. For example, with maxHealth 200 a hit of 10 removes 0.05.
	/// The fill is clamped at 0 and never goes negative.
	/// </summary>
	void ReduceHealthBar(float HealthAmount)
	{
		float amount = 1f / maxHealth;
		amount *= HealthAmount;
		
		if(bossUIBar.GetComponent<UISprite>().fillAmount - amount < 0)
		{
			bossUIBar.GetComponent<UISprite>().fillAmount = 0;
		}
		else
		{
			bossUIBar.GetComponent<UISprite>().fillAmount -= amount;
		}
	}
}
