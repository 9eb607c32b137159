/*
 * Each enable rewinds this object's TweenScale and replays it.
 */
using UnityEngine;

public class TweenScaleReset : MonoBehaviour {

    void OnEnable()
    {
        gameObject.GetComponent<TweenScale>().ResetToBeginning();
        gameObject.GetComponent<TweenScale>().enabled = true;
    }
}
