/*
 * Keeps the shield spinning and, while it is enabled, pulses its scale up and down between 1 and
 * 1.25.
 */
using System.Collections;
using UnityEngine;

public class BossShield : MonoBehaviour {
    private bool shrink;
    private bool grow = true;
    private void Start() {
    }
    private void Update() {
        transform.Rotate(Vector3.forward * Time.deltaTime * 100f);
    }
    private IEnumerator CoShieldFlash() {
        while (true) {
            // The shrink flag keeps the scale falling through the 1–1.25 band after it has peaked,
            // until it reaches 1 again.
            if (gameObject.transform.localScale.x >= 1f && gameObject.transform.localScale.x < 1.25f && !shrink) {
                grow = true;
            } else if (gameObject.transform.localScale.x >= 1.25f) {
                grow = false;
                shrink = true;
            } else if (gameObject.transform.localScale.x <= 1f) {
                grow = true;
                shrink = false;
            }
            if (grow) {
                // At 0.01 per frame a full swing from 1 to 1.25 takes about 25 frames.
                gameObject.transform.localScale += new Vector3(0.01f, 0.01f, 0.01f);
            } else {
                gameObject.transform.localScale -= new Vector3(0.01f, 0.01f, 0.01f);
            }
            yield return null;
        }
    }
    private void OnDisable() {
        // Resetting the flags means the next enable starts with a growing phase.
        grow = true;
        shrink = false;
        StopCoroutine("CoShieldFlash");
    }
    private void OnEnable() {
        StartCoroutine("CoShieldFlash");
    }
}
