using UnityEngine;

public class InGameArmory : MonoBehaviour
{
    /// <summary>
    /// Method called anytime the Armory Button is Clicked to show help
    /// </summary>
    public void RedirectToArmoty()
    { 
        // The armory help appears only on world 1, level 3, and only until the ArmoryTutorial flag
        // is set.
        if(GameEngine.gameEngineInst.level_index  + 1 == 3 && GameEngine.gameEngineInst.world_index == 1 && PlayerPrefs.GetInt("ArmoryTutorial") == 0)
        { 
            // activate this game object
            this.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Method called anytime the ok button is clicked
    /// </summary>
    private void OkClicked()
    { 
        // Setting the flag makes MainMenuArmory open the armory and its shotgun tutorial directly.
        // timeScale is reset first because the main menu would otherwise load while the game is
        // still paused.
        PlayerPrefs.SetInt("ArmoryTutorial", 1);
        Time.timeScale = 1f;
        Application.LoadLevel("MainMenu");
    }
}
