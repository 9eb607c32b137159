using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Builds the level grid for one world, six levels per holder, or opens the world pack offer.
/// </summary>
public class WorldScript : MonoBehaviour {
	public GameObject			mainMenu;				//The GameObject for the Main Menu
	public int					World_ID;				//Identifies what world the world panel belongs to
	public bool					isLocked;				//Is the world locked or unlocked
	public GameObject			levelPrefab;			//The Level prefab to be instantiated
	public GameObject			levelPrefabLocked;		//The locked Level prefab to be instantiated
	public GameObject			levelParent;			//Because we are using UIScrollview then we need to know the parent for the level to fit in
	public GameObject			worldsPack;				//World Pack panel that the player can buy
	public GameObject			levelHolder;			//Level holder that will be instantiated containing a maximum of 6 levels
	public GameObject			holderPrefab;			//The Level holder prefab to be instantiated
	public int					frenzyBirds;			//Number of birds that has been successfully caught in the frenzy level
	public int					frenzyMaxBirds;			//Number of birds that needs to be caught for each of the frenzy levels
	private int					levelCounter;			//This is to keep track of how many levels each level holder has
	public GameObject			levelButtons;			//Buttons shown while the levels are displayed
	public GameObject			worldButtons;			//Buttons shown while the worlds are displayed
	public List<DatabaseInformation.LevelsLockInfo> levelList = new List<DatabaseInformation.LevelsLockInfo>();	//A list that will contain the data for each level
	void Start(){
	}
	//Load the Level prefabs and instantiate them
	void LoadLevels(){
		// The level grid is built only when isLocked is true, and the purchase panel opens when it
		// is false, so the flag works opposite to its name.
		if(isLocked){
			worldButtons.SetActive(false);
			levelButtons.SetActive(true);
			// The chosen world is stored globally before any level button is built.
			GameInfomration.gameInfomrationInst.world = World_ID;
			//Instantiate the Level holder
			levelHolder = Instantiate(holderPrefab, holderPrefab.transform.position, holderPrefab.transform.rotation) as GameObject;
			levelHolder.transform.parent = levelParent.transform;
			levelHolder.transform.localScale = new Vector3(1, 1, 1);
			// The holder's local position is taken from the prefab's world position.
			levelHolder.transform.localPosition = holderPrefab.transform.position;
			levelCounter = 0;
			//Loop through all the levels that is saved on the Database
			for(int i = 0; i < levelList.Count; i++){
				//Check if the level is still in the holder
				if(levelCounter < 6){
					//Check if the level is locked or unlocked, then instantiate the correct level
					if(levelList[i].is_active){
						//Instantiate the unlocked levels
						GameObject levelBtn = Instantiate(levelPrefab, this.transform.position, levelPrefab.transform.rotation) as GameObject;
						// The button is parented after instantiation, so the local scale and
						// position below are set in the holder's space.
						levelBtn.transform.parent = levelHolder.transform;
						//Makes you able to drag the panel to change level
						levelBtn.GetComponent<UIDragScrollView>().scrollView = levelParent.GetComponent<UIScrollView>();
						levelBtn.transform.localScale = new Vector3(1, 1, 1);
						levelBtn.transform.localPosition = new Vector3(0, 0, 0);
						// Level numbers shown and stored are one-based: list entry 0 is level 1.
						levelBtn.GetComponent<LevelScript>().myLevel = i + 1;
						levelBtn.transform.FindChild("LevelN").gameObject.GetComponent<UILabel>().text = (i + 1).ToString();
						SetLevelStars(levelBtn, levelList[i].stars);
						if(levelList[i].is_frenzy){
							levelBtn.GetComponent<UISprite>().spriteName = "frenzy-";
							levelBtn.transform.FindChild("LevelN").gameObject.SetActive(false);
							// Every frenzy level shows the same frenzyBirds/frenzyMaxBirds count,
							// for example 12/30.
							levelBtn.transform.FindChild("Number").gameObject.GetComponent<UILabel>().text = frenzyBirds + "/" + frenzyMaxBirds;
							levelBtn.transform.FindChild("Number").gameObject.SetActive(true);
						}
					}else{
						//Instantiate a locked level
						GameObject levelBtn = Instantiate(levelPrefabLocked, this.transform.position, levelPrefab.transform.rotation) as GameObject;
						levelBtn.transform.parent = levelHolder.transform;
						//Makes you able to drag the panel to change level
						levelBtn.GetComponent<UIDragScrollView>().scrollView = levelParent.GetComponent<UIScrollView>();
						levelBtn.transform.localScale = new Vector3(1, 1, 1);
						levelBtn.transform.localPosition = new Vector3(0, 0, 0);
						levelBtn.transform.FindChild("LevelN").gameObject.GetComponent<UILabel>().text = (i + 1).ToString();
						SetLevelStars(levelBtn, levelList[i].stars);
						if(levelList[i].is_frenzy){
							levelBtn.GetComponent<UISprite>().spriteName = "frenzy-";
							// Locked frenzy levels are dimmed to about 30% grey (77/255).
							levelBtn.GetComponent<UISprite>().color = new Color(77.0f/255.0f, 77.0f/255.0f, 77.0f/255.0f, 1);
							levelBtn.transform.FindChild("LevelN").gameObject.SetActive(false);
						}
					}
					//Keep track of how many levels have been added to that holder
					levelCounter++;
					//When the holder contains all of the 6 levels add a new holder and open it
					if(levelCounter >= 6){
						// A new holder is made as soon as the sixth level is placed, so a list
						// whose size is a multiple of six ends with one empty holder; 12 levels
						// give three holders.
						levelHolder = Instantiate(holderPrefab, holderPrefab.transform.position, holderPrefab.transform.rotation) as GameObject;
						levelHolder.transform.parent = levelParent.transform;
						levelHolder.transform.localScale = new Vector3(1, 1, 1);
						levelHolder.transform.localPosition = holderPrefab.transform.position;
						levelCounter = 0;
					}
				}
			}
			// The grid is repositioned once, after all holders exist.
			levelParent.GetComponent<UIGrid>().Reposition();
			mainMenu.GetComponent<MainMenu>().Deactivate();
		}else{
			//A pop up panel that lets the player purchase the pack of worlds
			worldsPack.SetActive(true);
		}
	}
	//Sets the number of stars for the level specified
	void SetLevelStars(GameObject Level, int Stars){
		// Only stars are switched on; zero or negative values leave the prefab as it is, and
		// values above 3 light two stars, not three.
		if(Stars > 0){
			GameObject stars = Level.transform.FindChild("Stars").gameObject;
			if(Stars >= 1){
				stars.transform.FindChild("Star1").gameObject.SetActive(true);
				if(Stars >= 2){
					stars.transform.FindChild("Star2").gameObject.SetActive(true);
					if(Stars == 3){
						stars.transform.FindChild("Star3").gameObject.SetActive(true);
					}
				}
			}
		}
	}
}
