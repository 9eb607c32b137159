/*
 * In Awake, resizes each in-game UI root and moves its anchored holders and backgrounds to suit
 * the aspect code from ScreenSize.CalculateAspectRatio. Code 13 gets one set of values and codes
 * 15 and 16 share another, while any other code keeps the scene values. The two blocks are
 * separate if statements, but no code matches both, so at most one runs.
 */
using UnityEngine;

public class ScreenSizeSupportGame : MonoBehaviour {
	public UIRoot selectWeaponsRoot;
	public GameObject selectWeaponsHolder;
	public GameObject selectWeaponsHolderBackground;
	
	public UIRoot mainRoot;
	
	public UIRoot buyCoinsRoot;
	public GameObject buyP1w;
	public GameObject buyHolder;
	public GameObject buyBackground;
	
	public UIRoot pauseRoot;
	public GameObject pauseHolder;
	
	public UIRoot packRoot;
	public GameObject packHolder;
	public GameObject packBackground;
	
	public UIRoot winRoot;
	public GameObject winP1w;
	public GameObject winHolder;
	
	public UIRoot frenzyRoot;
	public GameObject frenzyP1w;
	public GameObject frenzyHolder;
	
	public UIRoot loseRoot;
	public GameObject loseP1w;
	public GameObject loseHolder;
	
	public UIRoot tutorialRoot;
	public GameObject tutorialBackground;
	public GameObject tutorialHolder;
	public GameObject tutorialHolder1;
	
    void Awake()
    {
		// Code 13: most roots are pinned to 1278 high, backgrounds are 1381 high, and holders move
		// further down with more negative y offsets.
		if(ScreenSize.CalculateAspectRatio() == 13){
			
			selectWeaponsRoot.minimumHeight = 1278;
			selectWeaponsRoot.maximumHeight = 1278;
			// relativeOffset is a field of the anchor, so writing its y changes the anchor itself.
			selectWeaponsHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.14f;
			selectWeaponsHolderBackground.GetComponent<UISprite>().height = 1381;
			
			// The main root has only its height range adjusted, with no holder or background.
			mainRoot.minimumHeight = 1278;
			mainRoot.maximumHeight = 1278;
			
			buyCoinsRoot.minimumHeight = 1278;
			buyCoinsRoot.maximumHeight = 1278;
			buyP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.12f;
			buyHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.14f;
			buyBackground.GetComponent<UISprite>().height = 1381;
			
			// The pause, win and frenzy roots keep a range from 1136 to 1278 instead of a fixed
			// height.
			pauseRoot.minimumHeight = 1136;
			pauseRoot.maximumHeight = 1278;
			pauseHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.07f;
			
			packRoot.minimumHeight = 1278;
			packRoot.maximumHeight = 1278;
			packHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.16f;
			packBackground.GetComponent<UISprite>().height = 1381;
			
			winRoot.minimumHeight = 1136;
			winRoot.maximumHeight = 1278;
			winP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.12f;
			winHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.14f;
			
			frenzyRoot.minimumHeight = 1136;
			frenzyRoot.maximumHeight = 1278;
			frenzyP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.12f;
			frenzyHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.14f;
			
			loseRoot.minimumHeight = 1278;
			loseRoot.maximumHeight = 1278;
			loseP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.12f;
			loseHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.14f;
			
			tutorialRoot.minimumHeight = 1278;
			tutorialRoot.maximumHeight = 1278;
			tutorialBackground.GetComponent<UISprite>().height = 1381;
			// The first tutorial holder is offset upward with a positive y and the second
			// downward.
			tutorialHolder.GetComponent<UIAnchor>().relativeOffset.y = 0.12f;
			tutorialHolder1.GetComponent<UIAnchor>().relativeOffset.y = -0.12f;
			
			
		}
        
		// Codes 15 and 16: every root is fixed at 1136 high, backgrounds are 1268 by 2192, and
		// most holder y offsets are -0.10.
		if (ScreenSize.CalculateAspectRatio() == 16 || ScreenSize.CalculateAspectRatio() == 15)
        {
			selectWeaponsRoot.minimumHeight = 1136;
			selectWeaponsRoot.maximumHeight = 1136;
			selectWeaponsHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.10f;
			selectWeaponsHolderBackground.GetComponent<UISprite>().height = 1268;
			// Backgrounds here are 2192 wide, narrower than the 2275 used in the menu scene
			// layout.
			selectWeaponsHolderBackground.GetComponent<UISprite>().width = 2192;
			
			mainRoot.minimumHeight = 1136;
			mainRoot.maximumHeight = 1136;
			
			buyCoinsRoot.minimumHeight = 1136;
			buyCoinsRoot.maximumHeight = 1136;
			buyP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.10f;
			buyHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.10f;
			buyBackground.GetComponent<UISprite>().height = 1268;
			buyBackground.GetComponent<UISprite>().width = 2192;
			
			pauseRoot.minimumHeight = 1136;
			pauseRoot.maximumHeight = 1136;
			pauseHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.1f;
			
			packRoot.minimumHeight = 1136;
			packRoot.maximumHeight = 1136;
			// Only this branch also shifts the pack holder left through its x offset.
			packHolder.GetComponent<UIAnchor>().relativeOffset.x = -0.05f;
			packHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.08f;
			packBackground.GetComponent<UISprite>().height = 1268;
			packBackground.GetComponent<UISprite>().width = 2192;
			
			winRoot.minimumHeight = 1136;
			winRoot.maximumHeight = 1136;
			winP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.1f;
			winHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.10f;
			
			frenzyRoot.minimumHeight = 1136;
			frenzyRoot.maximumHeight = 1136;
			frenzyP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.10f;
			frenzyHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.10f;
			
			loseRoot.minimumHeight = 1136;
			loseRoot.maximumHeight = 1136;
			loseP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.10f;
			loseHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.10f;
			
			tutorialRoot.minimumHeight = 1136;
			tutorialRoot.maximumHeight = 1136;
			tutorialBackground.GetComponent<UISprite>().height = 1268;
			tutorialBackground.GetComponent<UISprite>().width = 2192;
			// The upper tutorial holder sits lower than it does for code 13 (0.09 against 0.12);
			// the lower one keeps -0.12.
			tutorialHolder.GetComponent<UIAnchor>().relativeOffset.y = 0.09f;
			tutorialHolder1.GetComponent<UIAnchor>().relativeOffset.y = -0.12f;
		}
    }
}
