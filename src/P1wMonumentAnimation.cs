/*
 * Plays one animation clip on this object each time it is enabled. The clip is picked from the
 * same six world and level pairs that Monuments uses, with level_index compared plus one.
 */
using UnityEngine;
public class P1wMonumentAnimation : MonoBehaviour {
	void OnEnable(){
		StartCoroutine (AnimationExtensions.Play(gameObject.animation, CountryAnimation(), false, null));
	}
	string CountryAnimation(){
		if (GameEngine.gameEngineInst.world_index == 1 && GameEngine.gameEngineInst.level_index + 1 == 8)
			return "P1W_France";
		else if(GameEngine.gameEngineInst.world_index == 1 && GameEngine.gameEngineInst.level_index + 1 == 16)
			return "P1W_USA";
		else if(GameEngine.gameEngineInst.world_index == 2 && GameEngine.gameEngineInst.level_index + 1 == 10)
			return "P1W_Egypt";
		else if(GameEngine.gameEngineInst.world_index == 2 && GameEngine.gameEngineInst.level_index + 1 == 21)
			return "P1W_Dubai";
		else if(GameEngine.gameEngineInst.world_index == 3 && GameEngine.gameEngineInst.level_index + 1 == 10)
			return "P1W_Lebanon";
		else if(GameEngine.gameEngineInst.world_index == 3 && GameEngine.gameEngineInst.level_index + 1 == 21)
			return "P1W_Russia";
		// Any other level yields null, which is passed on to AnimationExtensions.Play as the clip
		// name.
		return null;
	}
}
