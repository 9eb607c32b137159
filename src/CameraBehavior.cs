/*
 * Records the camera's starting pose, which BossEgg uses as the resting point for its camera
 * shake.
 */
using UnityEngine;

public class CameraBehavior : MonoBehaviour {
    public Vector3 camPosition;
    public Quaternion camRotation;
    private void Start() {
        camPosition = transform.position;
        camRotation = transform.rotation;
    }
    private void Update() {
    }
}
