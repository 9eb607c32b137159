/*
 * Picks the background clip for the current world and plays it. For a world number other than 1, 2
 * or 3, the clip already on the AudioSource is played.
 */
using UnityEngine;

public class ChangeWorldMusic : MonoBehaviour {
    public AudioClip Sound_World1;
    public AudioClip Sound_World2;
    public AudioClip Sound_World3;
    private void Start() {
        if (GameInfomration.gameInfomrationInst.world == 1) {
            audio.clip = Sound_World1;
        } else if (GameInfomration.gameInfomrationInst.world == 2) {
            audio.clip = Sound_World2;
        } else if (GameInfomration.gameInfomrationInst.world == 3) {
            audio.clip = Sound_World3;
        }
        audio.Play();
    }
}
