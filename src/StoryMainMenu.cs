/*
 * Plays a three-part story while the object is active. OnEnable stops the menu music and starts a
 * timed coroutine, and OnDisable stops everything, rewinds the tweens and restarts the music.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class StoryMainMenu : MonoBehaviour 
{
    public List<GameObject> stories;
    public AudioClip sound_Story1;
    public AudioClip sound_Story2;
    public AudioClip sound_Story3;
    public GameObject fadeOut;
    
    AudioSource source_Story1;
    AudioSource source_Story2;
    AudioSource source_Story3;


    void OnEnable()
    {
        Camera.main.GetComponent<AudioSource>().Stop();
        StartCoroutine(CoTellStory());
    }
    
    IEnumerator CoTellStory()
    {
       source_Story1 = NGUITools.PlaySound(sound_Story1);
       // The clips start at 0, 8 and 17 seconds, and the fade-out object turns on at 25 seconds.
       yield return new WaitForSeconds(8.0f);
       source_Story2 = NGUITools.PlaySound(sound_Story2);
       yield return new WaitForSeconds(9.0f);
       source_Story3 = NGUITools.PlaySound(sound_Story3);
       yield return new WaitForSeconds(8.0f);
       fadeOut.SetActive(true);
    }


    void OnDisable()
    {
       // Stopping the coroutine first keeps later clips and the fade from starting after the panel
       // closes. Each source is null-checked because disabling early leaves the later ones
       // unassigned.
       StopAllCoroutines();
       if(source_Story1 != null)
           source_Story1.Stop();
       if(source_Story2 != null)
           source_Story2.Stop();
       if(source_Story3 != null)
           source_Story3.Stop();
       
       foreach (GameObject obj in stories)
       {
          // The tweens are rewound and re-enabled so that the next OnEnable plays them again from
          // the start.
          obj.GetComponent<TweenPosition>().ResetToBeginning();
          obj.GetComponent<TweenPosition>().enabled = true;
       }
       fadeOut.GetComponent<TweenAlpha>().ResetToBeginning();
       fadeOut.GetComponent<TweenAlpha>().enabled = true;
       fadeOut.SetActive(false);
       Camera.main.GetComponent<AudioSource>().Play();
    }
}
