/*
 * Shows the zero-based level_index as a one-based number, so index 0 displays 1.
 */
using UnityEngine;

public class LevelLabel : MonoBehaviour {

    void OnEnable()
    {
        gameObject.GetComponent<UILabel>().text = "" + (GameEngine.gameEngineInst.level_index + 1);
    }
}
