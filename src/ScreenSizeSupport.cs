/*
 * In Awake, fits the menu scene's UI roots, anchors and backgrounds to the aspect code from
 * ScreenSize.CalculateAspectRatio. Code 13 gets a taller layout and codes 15 and 16 share another.
 * Any other code, including 0, leaves the values set in the scene.
 */
using UnityEngine;

public class ScreenSizeSupport : MonoBehaviour {
	public UIRoot mainRoot;
	public GameObject mainBackground;
	public GameObject mainP1w;
	
	public UIRoot packRoot;
	public GameObject packHolder;
	public GameObject packBackground;
	
	public UIRoot buyCoinsRoot;
	public GameObject buyP1w;
	public GameObject buyHolder;
	public GameObject buyBackground;
	
	public GameObject loadingBackground;
    void Awake()
    {
		// Running in Awake changes the roots and anchors before any Start calls in the scene.
		if(ScreenSize.CalculateAspectRatio() == 13){                 //Ipad 2
			Debug.Log("Working on Ipad");
			mainRoot.minimumHeight = 1200;
			mainRoot.maximumHeight = 1278;	
			mainBackground.GetComponent<UITexture>().height = 1381;
			mainP1w.transform.localPosition = new Vector3(379.4f, -1041.3f, 0);
			
			packRoot.minimumHeight = 1278;
			packRoot.maximumHeight = 1278;
			// relativeOffset is a field of the anchor, so assigning its y here changes the anchor
			// itself.
			packHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.16f;
			packBackground.GetComponent<UISprite>().height = 1381;
			
			buyCoinsRoot.minimumHeight = 1200;
			buyCoinsRoot.maximumHeight = 1278;
			buyP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.12f;
			buyHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.14f;
			buyBackground.GetComponent<UITexture>().height = 1381;
			
		}
        else if (ScreenSize.CalculateAspectRatio() == 16 || ScreenSize.CalculateAspectRatio() == 15)
        {
			// For codes 15 and 16 the height range is pinned to 1136, and backgrounds get an
			// explicit width as well as a height.
			mainRoot.minimumHeight = 1136;
			mainRoot.maximumHeight = 1136;
			mainBackground.GetComponent<UITexture>().height = 1268;
			mainBackground.GetComponent<UITexture>().width = 2275;
			mainP1w.transform.localPosition = new Vector3(444.3f, -979.72f, 0);
			
			packRoot.minimumHeight = 1136;
			packRoot.maximumHeight = 1136;
			packHolder.GetComponent<UIAnchor>().relativeOffset.x = -0.05f;
			packHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.08f;
			packBackground.GetComponent<UISprite>().height = 1268;
			packBackground.GetComponent<UISprite>().width = 2275;
			
			buyCoinsRoot.minimumHeight = 1136;
			buyCoinsRoot.maximumHeight = 1136;
			buyP1w.GetComponent<UIAnchor>().relativeOffset.y = -0.1f;
			buyHolder.GetComponent<UIAnchor>().relativeOffset.y = -0.1f;
			buyBackground.GetComponent<UITexture>().height = 1268;
			buyBackground.GetComponent<UITexture>().width = 2275;
			
			// Only this branch resizes the loading background; code 13 leaves it as set in the
			// scene.
			loadingBackground.GetComponent<UITexture>().height = 868;
			loadingBackground.GetComponent<UITexture>().width =  1124;
        }
    }
}
