/*
 * ResetTheGame clears the game data through DatabaseGetter, then writes 0 to a fixed set of
 * PlayerPrefs keys.
 */
using UnityEngine;

public class ResetGame : MonoBehaviour {

    void ResetTheGame()
    {
        DatabaseGetter.ResetGameVariable();
        // Keys are set to 0 rather than deleted. GetInt without a default also returns 0 for a
        // missing key, so both states read the same there.
        PlayerPrefs.SetInt("TutorialTries", 0);
        PlayerPrefs.SetInt("tutorialweaponSTries", 0);
        PlayerPrefs.SetInt("StoryTime", 0);
        PlayerPrefs.SetInt("Ground", 0);
        PlayerPrefs.SetInt("Fast", 0);
        PlayerPrefs.SetInt("Harley", 0);
        PlayerPrefs.SetInt("Kamikaze", 0);
        PlayerPrefs.SetInt("Mecha", 0);
        PlayerPrefs.SetInt("Truck", 0);
        PlayerPrefs.SetInt("AirKamikaze", 0);
        PlayerPrefs.SetInt("SPlane", 0);
        PlayerPrefs.SetInt("LPlane", 0);
        PlayerPrefs.SetInt("ShowPacks", 0);
        PlayerPrefs.SetInt("World1MiniBoss", 0);
        PlayerPrefs.SetInt("World1Boss", 0);
        PlayerPrefs.SetInt("World2MiniBoss", 0);
        PlayerPrefs.SetInt("World2Boss", 0);
        PlayerPrefs.SetInt("World3MiniBoss", 0);
        PlayerPrefs.SetInt("World3Boss", 0);
        PlayerPrefs.SetInt("ArmoryTutorial", 0);
        PlayerPrefs.SetInt("WorldPacks", 0);
    }
}
