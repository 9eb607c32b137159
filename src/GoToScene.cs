/*
 * Loads scenes by name: a click loads sceneName, GotoMainMenu loads MainMenu, and ReturntoSetting
 * swaps the story panel back for the settings panel.
 */
using UnityEngine;

public class GoToScene : MonoBehaviour 
{
   public string sceneName;
   public GameObject storyScene;
   public GameObject settingsScene;
	void OnClick()
    {
       Application.LoadLevel(sceneName);    
    }
    
    //returns to main menu from level scene
    public void GotoMainMenu()
    {
       Application.LoadLevel("MainMenu");
    }
    
    public void ReturntoSetting()
    {
       storyScene.SetActive(false);
       settingsScene.SetActive(true);
    }
}
