/*
 * On every enable, chooses between the regular and the monument win screen; the regular one is
 * shown unless the current world and level match a fixed list.
 */
using UnityEngine;

public class WinSceneSelection : MonoBehaviour {

	public GameObject regular_P1W;
	public GameObject monument_P1W;
	
	void OnEnable()
	{
		regular_P1W.SetActive(true);
		monument_P1W.SetActive(false);
		
		// level_index plus one is compared. For example, world 2 with level_index 20 gives 21 and
		// shows the monument screen. World 1 matches 8 and 16; worlds 2 and 3 match 10 and 21.
		if(GameEngine.gameEngineInst.world_index == 1 && (GameEngine.gameEngineInst.level_index +1) == 8){			
			regular_P1W.SetActive(false);
			monument_P1W.SetActive(true);
		}
		else if(GameEngine.gameEngineInst.world_index == 1 && (GameEngine.gameEngineInst.level_index +1) == 16){			
			regular_P1W.SetActive(false);
			monument_P1W.SetActive(true);
		}
		else if(GameEngine.gameEngineInst.world_index == 2 && (GameEngine.gameEngineInst.level_index +1) == 10){			
			regular_P1W.SetActive(false);
			monument_P1W.SetActive(true);
		}
		else if(GameEngine.gameEngineInst.world_index == 2 && (GameEngine.gameEngineInst.level_index +1) == 21){			
			regular_P1W.SetActive(false);
			monument_P1W.SetActive(true);
		}
		else if(GameEngine.gameEngineInst.world_index == 3 && (GameEngine.gameEngineInst.level_index +1) == 10){			
			regular_P1W.SetActive(false);
			monument_P1W.SetActive(true);
		}
		else if(GameEngine.gameEngineInst.world_index == 3 && (GameEngine.gameEngineInst.level_index +1) == 21){			
			regular_P1W.SetActive(false);
			monument_P1W.SetActive(true);
		}	
	}
}
