using UnityEngine;

/// <summary>
/// A missile from the Homing power-up: it flies at its target and hits it as a shot would, or is
/// removed once the target is gone.
/// </summary>
public class HomingMissle : MonoBehaviour
{
    public float speed = 30f;
    public float damage;

    private GameObject target;

    public void LaunchMissle(GameObject Target)
    {
        target = Target;
    }

    private void Update()
    {
        if (target == null || !target.activeInHierarchy)
        {
            Destroy(gameObject);
            return;
        }

        gameObject.transform.LookAt(target.transform.position);
        gameObject.transform.position = Vector3.MoveTowards(gameObject.transform.position, target.transform.position, speed * Time.deltaTime);

        if (Vector3.Distance(gameObject.transform.position, target.transform.position) < 0.1f)
        {
            // A target whose collider is off (boss shield up) can't be shot, so it takes no damage.
            if (target.collider.enabled)
            {
                if (target.tag == "Boss")
                    target.GetComponent<Boss>().BossHit(damage);
                else if (target.tag == "Birds")
                    target.GetComponent<Birds>().BirdHit(damage);
            }

            Destroy(gameObject);
        }
    }
}
