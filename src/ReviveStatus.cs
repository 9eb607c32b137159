/*
 * Shows the revive offer with a seven-second countdown, or the game-over panel at once if the
 * player has already revived. When the countdown ends, the revive panel shrinks away and the
 * game-over panel replaces it. StopRunningCoRoutine stops the countdown and shrink so neither swap
 * happens.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class ReviveStatus : MonoBehaviour {
	public GameObject					reviveHolder;
	public GameObject					loseHolder;
	public UILabel						counter;
	public List<AudioClip>				loseSounds;
	public AudioClip					Sound_GameOver;
	void OnEnable(){
		reviveHolder.transform.localScale = Vector3.one;
		if(GameEngine.gameEngineInst.revived){
			NGUITools.PlaySound (Sound_GameOver);
			reviveHolder.SetActive(false);
			loseHolder.SetActive(true);
		}else{
			// Random.Range with ints excludes 7, so loseSounds needs at least seven clips, indices
			// 0 to 6.
			NGUITools.PlaySound (loseSounds[UnityEngine.Random.Range(0, 7)]);
			reviveHolder.SetActive(true);
			loseHolder.SetActive(false);
			// The label starts at the count below, 7.
			counter.text = "7";
			StartCoroutine("CoCountDown");
		}
	}
	IEnumerator CoCountDown(){
		float _progressTime = 0f;
		float _timeAtStart = 0f;
		Vector3 reduction = new Vector3(0.15f, 0.15f, 0.15f);
		int count = 7;
		_timeAtStart = Time.realtimeSinceStartup;
		while(count > 0){
			_progressTime = Time.realtimeSinceStartup;
			if(_progressTime - _timeAtStart > 1f){
				_timeAtStart = Time.realtimeSinceStartup;
				count--;
				counter.text = count.ToString();
			}
			yield return new WaitForEndOfFrame();
		}
		// Starting from scale 1, seven frames of 0.15 take x to about -0.05, which ends the loop.
		while(reviveHolder.transform.localScale.x > 0){
			reviveHolder.transform.localScale -= reduction;
			yield return null;
		}
		NGUITools.PlaySound (Sound_GameOver);
		reviveHolder.SetActive(false);
		loseHolder.SetActive(true);
	}
	public void StopRunningCoRoutine(){
		StopAllCoroutines();
	}
}
