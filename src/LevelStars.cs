/*
 * Each enable hides all three stars, then shows as many as DatabaseGetter reports for this level
 * and world.
 */
using UnityEngine;

public class LevelStars : MonoBehaviour {
	
	public GameObject star1;
	public GameObject star2;
	public GameObject star3;
	
	void OnEnable () {
		star1.SetActive(false);
		star2.SetActive(false);
		star3.SetActive(false);
		
		// level_index is zero-based, so 1 is added for the lookup. A result of 2 shows star1 and
		// star2; 0 or less shows none.
		int numOfStars = DatabaseGetter.GetLevelStars(GameEngine.gameEngineInst.level_index + 1, GameEngine.gameEngineInst.world_index);
		
		if(numOfStars > 0){
			if(numOfStars > 0){
				star1.SetActive(true);
			}
			if(numOfStars > 1){
				star2.SetActive(true);
			}
			if(numOfStars > 2){
				star3.SetActive(true);
			}
		}
	}
}
