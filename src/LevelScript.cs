/*
 * On click, hides the menu character, shows the loading background, stores myLevel in the shared
 * game info and loads the GamePlay scene.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {
    
    public int myLevel;
    public int stars;
    
    void goToLevel()          // onclick
    {
        MainMenu.mainMenuInst.P1W.SetActive(false);
        MainMenu.mainMenuInst.loadingBackground.SetActive(true);
        GameInfomration.gameInfomrationInst.Level = myLevel;
        Application.LoadLevel("GamePlay");	
    }
}
