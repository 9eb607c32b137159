using UnityEngine;

/// <summary>
/// This script is placed on the object to be deactivated
/// </summary>
public class ActivateDeactivate : MonoBehaviour
{
    public GameObject nextTutorial;
    public GameObject inGameRootUI;

    /// <summary>
    /// Method to reset the tweening scale component to 0
    /// </summary>
    public void ResetScaleTween()
    {
        // ResetToBeginning rewinds the tween before it is enabled, so it replays from the start
        // instead of staying at its end state.
        gameObject.GetComponent<TweenScale>().ResetToBeginning();
        gameObject.GetComponent<TweenScale>().enabled = true;
    }

    /// <summary>
    /// Method sets the next tutorial active and deactivates the current gameObject
    /// </summary>
    public void SetNextTutorial()
    {
        // The next tutorial is activated before this object deactivates itself, because code after
        // SetActive(false) on this object would run on an inactive object.
        nextTutorial.SetActive(true);
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Method to destroy the Tutorial gameobject to avoid memory leaks
    /// </summary>
    public void DestroyTutorial()
    {
        // Camera.main must exist and carry an AudioSource, or this line throws before the tutorial
        // is removed.
        Camera.main.audio.Play();
        nextTutorial.SetActive(false);
        Destroy(nextTutorial);
    }

    /// <summary>
    /// Called when play starts: hides the tutorial, shows the in-game UI if one is assigned, and
    /// releases the engine's wait for weapon selection.
    /// </summary>
    public void StartGame()
    {
        nextTutorial.SetActive(false);

        // Activate the In Game UI 
        if (inGameRootUI != null)
            inGameRootUI.SetActive(true);
        
        // The engine instance is null-checked here, so this can also run in a scene without a
        // GameEngine.
        if (GameEngine.gameEngineInst != null)
            GameEngine.gameEngineInst.waitWeaponSelection = false;
    }
}
