/*
 * In Start, sets the global listener volume from the Audio preference. A value of 0, which a
 * missing key also returns, plays at full volume; any other value mutes.
 */
using UnityEngine;

public class SoundVibrationController : MonoBehaviour {

	// Use this for initialization
	void Start () {
        if (PlayerPrefs.GetInt("Audio") == 0)
        {
            AudioListener.volume = 1;
        }
        else
        {
            AudioListener.volume = 0;
        }
	}
}
