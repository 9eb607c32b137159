/*
 * A coin effect that faces the camera, spawns a shine particle, rises 1 unit per second and
 * removes itself after 1.25 seconds.
 */
using UnityEngine;

public class ChickenCoin : MonoBehaviour {
    public GameObject particleShine;
    private void Start() {
        gameObject.transform.LookAt(Camera.main.transform.position);
        Instantiate(particleShine, gameObject.transform.position, gameObject.transform.rotation);
        Invoke("DestroyCoin", 1.25f);
    }
    private void Update() {
        gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y + 1f * Time.deltaTime, gameObject.transform.position.z);
    }
    private void DestroyCoin() {
        Destroy(gameObject);
    }
}
