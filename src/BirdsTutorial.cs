/*
 * Shows a one-time introduction for a new enemy when a level starts, based on the world and level
 * held by GameEngine.gameEngineInst. DisplayTutorial picks at most one entry and records it in
 * PlayerPrefs. It calls ShowCorrectTutorial to show the matching bird and info objects by name,
 * and plays the matching sound while the background music is turned down. When no entry applies it
 * clears waitForTutorial, restores the volume, hides this object and returns false, so the return
 * value tells the caller whether a tutorial is now on screen.
 */
using System.Collections.Generic;
using UnityEngine;

public class BirdsTutorial : MonoBehaviour 
{
    // The List of Bird gameObjects
    public List<GameObject> theBirds;
    // The List of Info text for the birds
    public List<GameObject> theInfo;
    // The sounds for all the birds
    public List<AudioClip> theSounds;

    // the listener that's playing the background music
    public GameObject backgroundListener;


    /// <summary>
    /// This Method displays the bird tutorial for the upcoming bird
    /// </summary>
    public bool DisplayTutorial()
    {
        // The volume is lowered before any check, so every path that shows nothing must set it
        // back to 0.25, as each closing branch does.
        backgroundListener.GetComponent<AudioSource>().volume = 0.05f;

        // level_index is zero-based, so level_index + 1 is the level number the player sees; for
        // example level_index 3 matches the level 4 entry.
        if (GameEngine.gameEngineInst.world_index == 1)
        {
            // PlayerPrefs.GetInt returns 0 for a key never written, so each entry shows the first
            // time its level is reached; only the first matching branch runs per call.
            if (GameEngine.gameEngineInst.level_index + 1 == 4 && PlayerPrefs.GetInt("Ground") < 1)
            {
                // The flag is stored before the tutorial appears, so a later call for the same
                // level skips this entry.
                PlayerPrefs.SetInt("Ground", 1);
                // The name passed in must match a GameObject name in theBirds and theInfo,
                // ignoring case. theSounds must hold nine entries, as the highest index used here
                // is 8.
                ShowCorrectTutorial("Bird_Ground");
                NGUITools.PlaySound(theSounds[0]);
                return true;
            }
            else if (GameEngine.gameEngineInst.level_index + 1 == 5 && PlayerPrefs.GetInt("Fast") < 1)
            {
                PlayerPrefs.SetInt("Fast", 1);
                ShowCorrectTutorial("Bird_Fast");
                NGUITools.PlaySound(theSounds[1]);
                return true;
            }
            else if (GameEngine.gameEngineInst.level_index + 1 == 3 && PlayerPrefs.GetInt("Harley") < 1)
            {
                PlayerPrefs.SetInt("Harley", 1);
                ShowCorrectTutorial("Harley");
                NGUITools.PlaySound(theSounds[2]);
                return true;
            }
            else if (GameEngine.gameEngineInst.level_index + 1 == 7 && PlayerPrefs.GetInt("Kamikaze") < 1)
            {
                PlayerPrefs.SetInt("Kamikaze", 1);
                ShowCorrectTutorial("Bird_Kamikaze");
                NGUITools.PlaySound(theSounds[3]);
                return true;
            }
            else if (GameEngine.gameEngineInst.level_index + 1 == 9 && PlayerPrefs.GetInt("Mecha") < 1)
            {
                PlayerPrefs.SetInt("Mecha", 1);
                ShowCorrectTutorial("Bird_Mecha");
                NGUITools.PlaySound(theSounds[4]);
                return true;
            }
            else if (GameEngine.gameEngineInst.level_index + 1 == 10 && PlayerPrefs.GetInt("Truck") < 1)
            {
                PlayerPrefs.SetInt("Truck", 1);
                ShowCorrectTutorial("Truck");
                NGUITools.PlaySound(theSounds[5]);
                return true;
            }
            else if (GameEngine.gameEngineInst.level_index + 1 == 11 && PlayerPrefs.GetInt("AirKamikaze") < 1)
            {
                PlayerPrefs.SetInt("AirKamikaze", 1);
                ShowCorrectTutorial("Bird_AirKamikaze");
                NGUITools.PlaySound(theSounds[6]);
                return true;
            }
            else if (GameEngine.gameEngineInst.level_index + 1 == 12 && PlayerPrefs.GetInt("SPlane") < 1)
            {
                PlayerPrefs.SetInt("SPlane", 1);
                ShowCorrectTutorial("Plane_Small");
                NGUITools.PlaySound(theSounds[7]);
                return true;
            }
            else
            {
                // Reached when the level has no entry or its entry was already seen, for example a
                // second visit to level 4.
                GameEngine.gameEngineInst.waitForTutorial = false;
                backgroundListener.GetComponent<AudioSource>().volume = 0.25f;
                gameObject.SetActive(false);
                return false;
            }
        }
        else if (GameEngine.gameEngineInst.world_index == 2)
        {
            // World 2 has a single entry, at level 11; any other world closes at once.
            if (GameEngine.gameEngineInst.level_index + 1 == 11 && PlayerPrefs.GetInt("LPlane") < 1)
            {
                PlayerPrefs.SetInt("LPlane", 1);
                ShowCorrectTutorial("Plane_Large");
                NGUITools.PlaySound(theSounds[8]);
                return true;
            }
            else
            {
                GameEngine.gameEngineInst.waitForTutorial = false;
                backgroundListener.GetComponent<AudioSource>().volume = 0.25f;
                gameObject.SetActive(false);
                return false;
            }
        }
        else
        {
            GameEngine.gameEngineInst.waitForTutorial = false;
            backgroundListener.GetComponent<AudioSource>().volume = 0.25f;
            gameObject.SetActive(false);
            return false;
        }
    }

    /// <summary>
    /// This Methods shows the correct bird
    /// </summary>
    private void ShowCorrectTutorial(string BirdName)
    { 
        // Comparison ignores case; every object whose name matches is activated and all others are
        // deactivated, so if no name matches, nothing in the list stays visible.
        foreach(GameObject theBird in theBirds)
        {
            if (string.Compare(theBird.name,BirdName,true) == 0)
            {
                theBird.gameObject.SetActive(true);
            }
            else
            {
                theBird.gameObject.SetActive(false);
            }
        }

        // The info texts follow the same rule, so bird and text stay paired only when both lists
        // use the same names.
        foreach(GameObject theText in theInfo)
        {
            if (string.Compare(theText.name, BirdName, true) == 0)
            {
                theText.gameObject.SetActive(true);
            }
            else
            {
                theText.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// This Method closes the tutorial
    /// </summary>
    private void CloseTutorial()
    {
        // Same steps as the closing branches of DisplayTutorial: releases the GameEngine wait,
        // restores the music to 0.25 and hides the tutorial.
        GameEngine.gameEngineInst.waitForTutorial = false;
        backgroundListener.GetComponent<AudioSource>().volume = 0.25f;
        gameObject.SetActive(false);
    }
}
