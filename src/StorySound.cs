/*
 * Plays three story clips in sequence on Start, then activates the fadeOut object.
 */
using UnityEngine;
using System.Collections;

public class StorySound : MonoBehaviour {

    public AudioClip sound_Story1;
    public AudioClip sound_Story2;
    public AudioClip sound_Story3;

    public GameObject fadeOut;
	
	void Start()
    {
       StartCoroutine("CoTellStory");
    }

    IEnumerator CoTellStory()
    {
        NGUITools.PlaySound(sound_Story1);

        // The clips start 8 and 9 seconds apart, and fadeOut turns on 8 seconds after the third,
        // 25 seconds after Start in all.
        yield return new WaitForSeconds(8);

        NGUITools.PlaySound(sound_Story2);

        yield return new WaitForSeconds(9);

        NGUITools.PlaySound(sound_Story3);

        yield return new WaitForSeconds(8);

        fadeOut.SetActive(true);
       	  

        yield break;
    }
}
