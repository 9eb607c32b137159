/*
 * Each enable rewinds this object's TweenPosition to its start and replays it.
 */
using UnityEngine;

public class TweenPositionReset : MonoBehaviour
{

    void OnEnable()
    {
        gameObject.GetComponent<TweenPosition>().ResetToBeginning();
        gameObject.GetComponent<TweenPosition>().enabled = true;
    }
}
