/*
 * Every 3 to 5 seconds, makes sure the ray object is active and restarts its particle system if it
 * has stopped.
 */
using System.Collections;
using UnityEngine;

public class CycleMonumentRay : MonoBehaviour {
    private void Start() {
        StartCoroutine("CycleRay");
    }
    private IEnumerator CycleRay() {
        while (true) {
            // The integer overload excludes 6, so the wait is 3, 4 or 5 whole seconds.
            yield return new WaitForSeconds(Random.Range(3, 6));
            if (!gameObject.activeSelf) {
                gameObject.SetActive(true);
            }
            if (!gameObject.particleSystem.isPlaying) {
                gameObject.particleSystem.Play();
            }
            yield return null;
        }
    }
}
