using UnityEngine;
/// <summary>
/// Plays a random animation for sceneType, case-insensitively, for example "P1W_Win3".
/// </summary>
public class P1wAnimation : MonoBehaviour {
	//called by the animation type wether class ends up being a beg, win, or a lose
	public string 			sceneType;
	void OnEnable(){
		StartCoroutine(AnimationExtensions.Play(gameObject.animation, RandomAnimation(), false, null));
	}
	string RandomAnimation(){
		//compares animations with the same case to avoid errors, 0 = same
		if (string.Compare(sceneType, "Win", true) == 0 || string.Compare(sceneType, "Lose", true) == 0) {
			//randomly selects a win or lose animation
			int ranStats = UnityEngine.Random.Range(0, 4);
			if(ranStats == 0){
				//if random number is 0 then play animation win number 1
				return "P1W_" + sceneType + "1";
			}else if(ranStats == 1){
				//if random number is 1 then play animation win number 2
				return "P1W_" + sceneType + "2";
			}else if(ranStats == 2){
				//if random number is 2 then play animation win number 3
				return "P1W_" + sceneType + "3";
			}else if(ranStats == 3){
				//if random number is 3 then play animation win number 4
				return "P1W_" + sceneType + "4";
			}
		}else if(string.Compare(sceneType, "Beg", true) == 0){
			//randomly selects a beg animation
			int ranBeg = UnityEngine.Random.Range(0, 2);
			if(ranBeg == 0){
				//if random number is 0 then play animation beg number 1
				return "P1W_" + sceneType + "1";
			}
			//otherwise play animation beg number 2
			return "P1W_" + sceneType + "2";
		}
		// Any other sceneType gives null for the clip name.
		return null;
	}

}
