/*
 * Shows a monument with fireworks, but only on six fixed world and level pairs. OnEnable hides the
 * monument, background, holder and each firework. SetupMonuments turns them back on when
 * IsBossLevel matches GameEngine's world_index and level_index. MonumentSpriteName picks the
 * sprite from the same six pairs, so the two methods must change together.
 */
using UnityEngine;
using System.Collections.Generic;
public class Monuments : MonoBehaviour {
	public GameObject			monument;
	public GameObject			background;
	public GameObject			monumentHolder;
	public List<GameObject>		fireworks;
	public AudioClip			Sound_FireWorks;
	/// <summary>
	/// Each enable starts hidden, so a monument only appears once SetupMonuments runs again.
	/// </summary>
	void OnEnable(){
		monument.SetActive(false);
		background.SetActive(false);
		monumentHolder.SetActive(false);
		foreach (GameObject go in fireworks) {
			go.SetActive(false);
		}
	}
	/// <summary>
	/// level_index is compared plus one, so world_index 1 with level_index 7 counts as level 8 and
	/// matches the first pair.
	/// </summary>
	public void SetupMonuments(){
		if (IsBossLevel()) {
			background.SetActive(true);
			monumentHolder.SetActive(true);
			monument.GetComponent<UISprite>().spriteName = MonumentSpriteName();
			// Resetting each tween before enabling it makes the scale and fade replay from their
			// start on every reveal.
			monument.GetComponent<TweenScale>().ResetToBeginning();
			monument.GetComponent<TweenScale>().enabled = true;
			monument.GetComponent<TweenAlpha>().ResetToBeginning();
			monument.GetComponent<TweenAlpha>().enabled = true;
			monument.SetActive(true);
			NGUITools.PlaySound(Sound_FireWorks, 2.0f);
			foreach (GameObject go in fireworks) {
				go.SetActive(true);
			}
		}
	}
	string MonumentSpriteName(){
		if (GameEngine.gameEngineInst.world_index == 1 && (GameEngine.gameEngineInst.level_index + 1) == 8)
			return "EIFFEL TOWER";
		else if (GameEngine.gameEngineInst.world_index == 1 && (GameEngine.gameEngineInst.level_index + 1) == 16)
			return "STATUE OF LIBERTY";
		else if (GameEngine.gameEngineInst.world_index == 2 && (GameEngine.gameEngineInst.level_index + 1) == 10)
			return "PYRAMID";
		else if (GameEngine.gameEngineInst.world_index == 2 && (GameEngine.gameEngineInst.level_index + 1) == 21)
			return "BURJ AL ARAB";
		else if (GameEngine.gameEngineInst.world_index == 3 && (GameEngine.gameEngineInst.level_index + 1) == 10)
			return "BAALBEK";
		else if (GameEngine.gameEngineInst.world_index == 3 && (GameEngine.gameEngineInst.level_index + 1) == 21)
			return "SAINT BASIL'S CATHEDRAL";
		// Reached for any pair outside the six. SetupMonuments only calls this after IsBossLevel
		// returned true, so there it always gets a name.
		return null;
	}
	bool IsBossLevel(){
		if (GameEngine.gameEngineInst.world_index == 1 && (GameEngine.gameEngineInst.level_index + 1) == 8)
			return true;
		else if (GameEngine.gameEngineInst.world_index == 1 && (GameEngine.gameEngineInst.level_index + 1) == 16)
			return true;
		else if (GameEngine.gameEngineInst.world_index == 2 && (GameEngine.gameEngineInst.level_index + 1) == 10)
			return true;
		else if (GameEngine.gameEngineInst.world_index == 2 && (GameEngine.gameEngineInst.level_index + 1) == 21)
			return true;
		else if (GameEngine.gameEngineInst.world_index == 3 && (GameEngine.gameEngineInst.level_index + 1) == 10)
			return true;
		else if (GameEngine.gameEngineInst.world_index == 3 && (GameEngine.gameEngineInst.level_index + 1) == 21)
			return true;
		else
			return false;
	}
}
