using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// Coroutine helpers for the legacy Animation component.
/// </summary>
public static class AnimationExtensions {
	//Plays the clip, waits until it has ended, then calls onComplete if one is given
	public static IEnumerator Play(Animation animation, string clipName, bool useTimeScale, Action onComplete){
		animation.Play(clipName);
		while(animation.IsPlaying(clipName)){
			yield return null;
		}
		if(onComplete != null){
			onComplete();
		}
	}
}
