using UnityEngine;
using System.Collections;

public class StartWithDelay : MonoBehaviour
{
    public float timeDelay;
    public GameObject target;

    /// <summary>
    /// Call this to start showing your animation with a delay
    /// </summary>
    public void DelayedShow()
    {
        StartCoroutine("CoDelayedShow");
    }

    /// <summary>
    /// Coroutine to show objects after delay
    /// </summary>
    IEnumerator CoDelayedShow()
    {
        yield return new WaitForSeconds(timeDelay);

        // The activeSelf check means a target that is already shown is left as it is.
        if(!target.activeSelf)
            target.SetActive(true);

    }

}
