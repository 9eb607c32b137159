/*
 * On click, stops the main camera's audio and spawns a tutorialPrefab copy.
 */
using UnityEngine;

public class ShowMainMenuTutorial : MonoBehaviour
{
    public GameObject tutorialPrefab;

    void OnClick()
    {
        //Kill the sound
        Camera.main.audio.Stop();

        Instantiate(tutorialPrefab);
    }


}
