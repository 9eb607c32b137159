/*
 * Hits the player once on contact, then shakes the main camera and removes itself. Start reads the
 * resting camera pose that CameraBehavior records and spins the egg about its own forward axis.
 * OnTriggerEnter applies damage, optional vibration and the hitPlayer flag. Update uses that flag
 * to run the shake until the intensity runs out. Destroyed is the separate exit that leaves an
 * explosion effect behind.
 */
using UnityEngine;

public class BossEgg : MonoBehaviour {
    public int damage;
    public GameObject explosionLocation;
    public GameObject particle_explostion;
    private float shake_decay;
    private float shake_intensity;
    private Quaternion originRotation;
    private Vector3 originPosition;
    private bool hitPlayer;
    private void Start() {
        // Shake offsets are applied around this stored pose rather than the camera's current pose,
        // so repeated frames do not drift away from it.
        originPosition = Camera.main.gameObject.GetComponent<CameraBehavior>().camPosition;
        originRotation = Camera.main.gameObject.GetComponent<CameraBehavior>().camRotation;
        shake_intensity = 0.1f;
        shake_decay = 0.01f;
        // Angular velocity is in radians per second, so the egg spins at 20 rad/s around its
        // forward direction.
        gameObject.rigidbody.angularVelocity = gameObject.transform.forward.normalized * 20f;
    }
    private void OnTriggerEnter(Collider collision) {
        if (collision.gameObject.tag == "Player") {
            PlayerInfomration.playerInformationInst.DecreaseHealth(damage);
            // A stored Vibration value of 0, or no key, means vibration is on; any other value
            // suppresses it.
            if (PlayerPrefs.GetInt("Vibration") == 0) {
                Handheld.Vibrate();
            }
            // The shake is not run here; Update picks up this flag on the following frames.
            hitPlayer = true;
        }
    }
    public void Destroyed() {
        Instantiate(particle_explostion, explosionLocation.transform.position, particle_explostion.transform.rotation);
        Destroy(gameObject);
    }
    private void Update() {
        if (hitPlayer) {
            // Intensity starts at 0.1 and drops by 0.01 each frame, so the shake lasts about ten
            // frames before the egg is destroyed.
            if (shake_intensity > 0f) {
                Camera.main.transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
                // Each quaternion component gets noise of at most ±0.02 at full intensity (0.1 ×
                // 0.2), shrinking as the intensity decays.
                Camera.main.transform.rotation = new Quaternion(originRotation.x + Random.Range(-shake_intensity, shake_intensity) * 0.2f, originRotation.y + Random.Range(-shake_intensity, shake_intensity) * 0.2f, originRotation.z + Random.Range(-shake_intensity, shake_intensity) * 0.2f, originRotation.w + Random.Range(-shake_intensity, shake_intensity) * 0.2f);
                shake_intensity -= shake_decay;
            } else {
                Destroy(gameObject);
            }
        }
    }
}
