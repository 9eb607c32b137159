/*
 * Drives a falling egg in one of three forms. A plain egg hurts the player on contact. A split egg
 * has two jointed halves, hurts the player on reaching the ground and leaves toxic effects. A
 * motorized egg also fires Deploy and then Drop animation triggers, 0.3 s apart. Start decides the
 * form, the trigger handler applies damage once behind the hitGround guard, and Update runs a
 * camera shake after a player hit and then destroys the egg.
 */
using UnityEngine;

public class Egg : MonoBehaviour {
	
	public int damage;
	public bool hasChildren;
	
	public GameObject explodingEgg;
	public GameObject eggToxic;
	public GameObject eggToxic2;
	public GameObject particlePuff;
	
	bool hitGround;
	Transform firstPart;
	Transform secondPart;
	
	bool hitPlayer;
	Animator eggAnimator;
	
	float shake_decay;
	float shake_intensity;
	Quaternion originRotation;
	Vector3 originPosition;
	// Use this for initialization
	void Start () {
		// The camera's rest pose is cached so each shake frame offsets from it, not from the
		// previous shaken pose.
		originPosition = Camera.main.gameObject.GetComponent<CameraBehavior>().camPosition;
		originRotation = Camera.main.gameObject.GetComponent<CameraBehavior>().camRotation;
		
		// Shake starts at 0.1 and drops 0.01 per frame, so it lasts roughly ten frames before the
		// egg is destroyed.
		shake_intensity = 0.1f ;
		shake_decay = 0.01f;
		
		// More than two children marks the split egg. The motorized egg nests its halves under
		// EggRotation/EggHolder instead.
		if(transform.childCount > 2)
		{	hasChildren = true;
			firstPart = transform.FindChild("egg_Part1");
			secondPart = transform.FindChild("egg_Part2");
		}
		else if(name.Contains("Motorized_Egg"))
		{	hasChildren = true;
			firstPart = gameObject.transform.FindChild("EggRotation").FindChild("EggHolder").FindChild("egg_Part1");
			secondPart = gameObject.transform.FindChild("EggRotation").FindChild("EggHolder").FindChild("egg_Part2");
			
			eggAnimator = GetComponent<Animator>();
			Invoke("Deploy", 0.3f);
		}
		else
		{
			hasChildren = false;
		}
		
	            
	}
	
	
	
	void Deploy()
	{
		// Drag of 5 on the body and both halves slows the descent while the Deploy animation
		// plays.
		gameObject.rigidbody.drag = 5;
		firstPart.rigidbody.drag = 5;
		secondPart.rigidbody.drag = 5;
		
		eggAnimator.SetTrigger("Deploy");
		
		Invoke("Drop", 0.3f);
	}
	
	
	void Drop()
	{
		eggAnimator.SetTrigger("Drop");
	}
	
	
	
	
	
	void OnTriggerEnter(Collider collision) {
		
		// hitGround makes this fire only once, and only eggs with halves react to the ground.
		if(collision.gameObject.tag == "Ground" && !hitGround && hasChildren)
		{
			Invoke("SplashAndToxic", 0.1f);
			
			PlayerInfomration.playerInformationInst.DecreaseHealth(damage);
			hitGround = true;
			
			if(name.Contains("Motorized_Egg"))
			{
				gameObject.rigidbody.drag =1.5f;
				firstPart.rigidbody.drag = 1.5f;
				secondPart.rigidbody.drag = 1.5f;
				
				
				
				gameObject.collider.enabled =false;
				
				
				// Removing the joint frees the halves, so the opposite 100-unit forces push them
				// apart.
				FixedJoint f = firstPart.GetComponent<FixedJoint>() ;
				Destroy(f);
				
				firstPart.rigidbody.AddForce(100, 0 ,0);
				secondPart.rigidbody.AddForce(-100, 0 ,0);
			}
			
			
			Invoke("DestroyEgg", 8f);
		}
		else if(collision.gameObject.tag == "Player" && !hitGround && !hasChildren)
		{
			// Setting hitGround blocks a second hit, and hitPlayer starts the shake in Update.
			PlayerInfomration.playerInformationInst.DecreaseHealth(damage);
			hitGround = true;
			
			//shake the camera
			if(PlayerPrefs.GetInt("Vibration") == 0)
			Handheld.Vibrate();
			
			hitPlayer = true;
		}
		
	}
	
	
	void Update () {
		
		if(hitPlayer)
		{
			if (shake_intensity > 0)
			{
				
				
				Camera.main.transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
				
				// Each quaternion component is nudged by up to ±0.02 at first (0.1 × 0.2), and the
				// nudge shrinks with the intensity.
				Camera.main.transform.rotation = new Quaternion(
					originRotation.x + Random.Range(-shake_intensity,shake_intensity)*.2f,
					originRotation.y + Random.Range(-shake_intensity,shake_intensity)*.2f,
					originRotation.z + Random.Range(-shake_intensity,shake_intensity)*.2f,
					originRotation.w + Random.Range(-shake_intensity,shake_intensity)*.2f

				);

				shake_intensity -= shake_decay;
				
			}
			else
			{
				
				Destroy(gameObject);
				
			}
			
			
			
			
		}
		
		
		
		
	}
	
	
	
	
	/// <summary>
	/// Breaks the egg apart. Motorized eggs vanish at once with a puff. Split eggs lose their joint
	/// and halves as on a ground hit, but deal no damage. Plain eggs are replaced by the
	/// explodingEgg prefab.
	/// </summary>
	public void DestroyJoint()
	{
		if(hasChildren)
		{
			if(name.Contains("Motorized_Egg") || name.Contains("EggRotation"))
			{
				Instantiate(particlePuff, gameObject.transform.position, particlePuff.transform.rotation);	
				
				gameObject.collider.enabled =false;
				
				Destroy(gameObject);
				return;
				
			}
			
			
			Instantiate(particlePuff, gameObject.transform.position, particlePuff.transform.rotation);	
			gameObject.collider.enabled =false;
			
			FixedJoint f = firstPart.GetComponent<FixedJoint>() ;
			Destroy(f);
			
			//destruction de l'indicateur oeuf Motor
			try
			{
				if (gameObject.transform.FindChild("Egg Indicator"))
				{
					Destroy(gameObject.transform.FindChild("Egg Indicator").gameObject);
					
				}
			}
			catch
			{
			}
			firstPart.rigidbody.AddForce(100, 0 ,0);
			secondPart.rigidbody.AddForce(-100, 0 ,0);
			// Marks the egg as landed, so a later ground trigger neither damages the player nor
			// restarts the sequence.
			hitGround = true;
			
			Invoke("DestroyEgg", 8f);
		}
		else
		{
			
			Instantiate(explodingEgg, gameObject.transform.position, explodingEgg.transform.rotation);
			Destroy(gameObject);

			
		}
	}
	
	void DestroyEgg()
	{
		
		Destroy(gameObject);
	}
	
	
	void SplashAndToxic()
	{
		Instantiate(eggToxic, gameObject.transform.position, eggToxic.transform.rotation);
		Instantiate(eggToxic2, gameObject.transform.position, eggToxic2.transform.rotation);
	}
	
	
	
}
