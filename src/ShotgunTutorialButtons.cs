using UnityEngine;

public class ShotgunTutorialButtons : MonoBehaviour {


    /// <summary>
    /// Anytime one of the buttons are clicked, check to see if we're in help mode to disable
    /// </summary>
    void OnEnable()
    {
        // On world 1, level 3, before the armory tutorial is done, these buttons hide themselves
        // so the player must go through the help flow.
        if (GameEngine.gameEngineInst.level_index + 1 == 3 && GameEngine.gameEngineInst.world_index == 1 && PlayerPrefs.GetInt("ArmoryTutorial") == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
    }
}
