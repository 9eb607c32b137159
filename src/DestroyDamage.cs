/*
 * RemoveDamage destroys the whole GameObject this component is on, not just the component.
 */
using UnityEngine;

public class DestroyDamage : MonoBehaviour
{
    public void RemoveDamage()
    {
        Destroy(gameObject);
    }
}
