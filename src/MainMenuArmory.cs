/*
 * When enabled with the ArmoryTutorial flag at 1, switches from the main and pack panels to the
 * armory panel with its shotgun tutorial shown.
 */
using UnityEngine;

public class MainMenuArmory : MonoBehaviour
{
    public GameObject mainPanel;
    public GameObject armoryPanel;
    public GameObject packPanel;
    public GameObject shotGunTutorial;

    void OnEnable()
    {
        if (PlayerPrefs.GetInt("ArmoryTutorial") == 1)
        {
            mainPanel.SetActive(false);
            armoryPanel.SetActive(true);
            packPanel.SetActive(false);
            shotGunTutorial.SetActive(true);
        }
    }
}
