/*
 * On Awake, overrides the tutorial's NGUI root height, background sprite size and two anchor
 * offsets with fixed values for two groups of ScreenSize.CalculateAspectRatio results, 13 and
 * either 16 or 15; any other result keeps the values set in the scene.
 */
using UnityEngine;

public class AdjustTutorialSceenSize : MonoBehaviour {

    public UIRoot tutorialRoot;
    public GameObject tutorialBackground;
    public GameObject tutorialHolder;
    public GameObject tutorialHolder1;

    void Awake ()
    {
        if (ScreenSize.CalculateAspectRatio() == 13)
        {
            // Setting minimum and maximum height to the same value pins the root to that one
            // height.
            tutorialRoot.minimumHeight = 1278;
            tutorialRoot.maximumHeight = 1278;

            tutorialBackground.GetComponent<UISprite>().height = 1381;
            tutorialHolder.GetComponent<UIAnchor>().relativeOffset.y = 0.12f;
            tutorialHolder1.GetComponent<UIAnchor>().relativeOffset.y = -0.12f;
        }

        if (ScreenSize.CalculateAspectRatio() == 16 || ScreenSize.CalculateAspectRatio() == 15)
        {
            tutorialRoot.minimumHeight = 1136;
            tutorialRoot.maximumHeight = 1136;

            tutorialBackground.GetComponent<UISprite>().height = 1268;
            tutorialBackground.GetComponent<UISprite>().width = 2192;
            tutorialHolder.GetComponent<UIAnchor>().relativeOffset.y = 0.09f;
            tutorialHolder1.GetComponent<UIAnchor>().relativeOffset.y = -0.12f;
        }
    }

}
