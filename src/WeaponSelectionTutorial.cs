/*
 * Shows tutorialPanel for ten seconds the first time this object is enabled in world 1, level 1,
 * and hides it on every other enable.
 */
using System.Collections;
using UnityEngine;


public class WeaponSelectionTutorial : MonoBehaviour
{
    public GameObject tutorialPanel;
    private int tutorialweaponSTries;

    void OnEnable()
    {
        tutorialweaponSTries = PlayerPrefs.GetInt("tutorialweaponSTries");
        // The count is saved before the panel is shown, and a missing key reads as 0, so only the
        // first enable passes.
        if (tutorialweaponSTries < 1 && GameEngine.gameEngineInst.world_index == 1 && GameEngine.gameEngineInst.level_index + 1 == 1)
        {
            tutorialweaponSTries++;
            PlayerPrefs.SetInt("tutorialweaponSTries", tutorialweaponSTries);
            tutorialPanel.SetActive(true);
            StartCoroutine("CoFinishTutorial");
        }
        else
        {
            tutorialPanel.SetActive(false);
        }
    }


    IEnumerator CoFinishTutorial()
    {
        yield return new WaitForSeconds(10f);
        tutorialPanel.SetActive(false);
    }
}
