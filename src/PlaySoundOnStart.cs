/*
 * Plays sound each time the object is enabled: at once when delay is exactly 0, otherwise from a
 * coroutine after delay seconds.
 */
using UnityEngine;
using System.Collections;

public class PlaySoundOnStart : MonoBehaviour {

    public AudioClip sound;
    public float delay;

    void OnEnable()
    {
        if (delay == 0)
        {
            NGUITools.PlaySound(sound);
        }
        else
        { 
            StartCoroutine("CoSoundWithDelay");
        }
    }

    IEnumerator CoSoundWithDelay()
    { 
        yield return new WaitForSeconds(delay);
        NGUITools.PlaySound(sound);
    }
}
