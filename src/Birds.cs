using UnityEngine;
using System.Collections;

/// <summary>
/// One spawned bird. GameEngine sets its stats from the database; the bird crosses the view at its
/// depth, turns back at the edges (on a frenzy level it leaves), and throws an egg at the player
/// every reload seconds if it can shoot.
/// </summary>
public class Birds : MonoBehaviour
{
    public GameObject egg;
    public GameObject chickenCoin;
    public float eggSpeed = 20f;

    public float speed;
    public float health;
    public bool can_shoot;
    public int damage;
    public float reload;
    public int coins;
    public int gems;
    public int xp;
    public bool frenzy_level;

    private Vector3 direction;

    private void Start()
    {
        SetDirection();

        if (can_shoot)
            StartCoroutine("CoShoot");
    }

    /// <summary>
    /// Aims at the opposite side of the view, at the same height and depth.
    /// </summary>
    private void SetDirection()
    {
        Vector3 viewportPosition = Camera.main.WorldToViewportPoint(gameObject.transform.position);
        Vector3 destination = Camera.main.ViewportToWorldPoint(new Vector3(1 - viewportPosition.x, viewportPosition.y, viewportPosition.z));

        direction = destination - gameObject.transform.position;
        direction.Normalize();
        gameObject.transform.LookAt(gameObject.transform.position + direction);
    }

    private void Update()
    {
        gameObject.transform.position += direction * speed * Time.deltaTime;

        // Past either edge the bird turns back, so it stays until it is shot; on a frenzy level it
        // has crossed the view and is gone, uncounted.
        Vector3 viewportPosition = Camera.main.WorldToViewportPoint(gameObject.transform.position);
        if ((viewportPosition.x < -0.15f && direction.x < 0) || (viewportPosition.x > 1.15f && direction.x > 0))
        {
            if (frenzy_level)
                Destroy(gameObject);
            else
                SetDirection();
        }
    }

    IEnumerator CoShoot()
    {
        while (true)
        {
            yield return new WaitForSeconds(reload);

            if (gameObject.renderer.isVisible)
            {
                GameObject newEgg = Instantiate(egg, gameObject.transform.position, egg.transform.rotation) as GameObject;
                newEgg.GetComponent<Egg>().damage = damage;

                Vector3 eggDirection = Camera.main.transform.position - gameObject.transform.position;
                eggDirection.Normalize();
                newEgg.rigidbody.velocity = eggDirection * eggSpeed;
            }
        }
    }

    /// <summary>
    /// A dead bird ignores further hits, so a shot's radius or a later blast can't pay it twice.
    /// </summary>
    public void BirdHit(float Damage)
    {
        if (health <= 0)
            return;

        health -= Damage;

        if (health <= 0)
        {
            GameEngine.gameEngineInst.multiKill++;
            GameEngine.gameEngineInst.frenzyBirds++;

            PlayerInfomration.playerInformationInst.IncreaseCoinsGemsAndXp(ComboSystem.comboSystemInst.ApplyComboCoins(coins), ComboSystem.comboSystemInst.ApplyComboGems(gems), ComboSystem.comboSystemInst.ApplyComboXp(xp));

            Instantiate(chickenCoin, gameObject.transform.position, chickenCoin.transform.rotation);

            gameObject.SetActive(false);
            Destroy(gameObject);
        }
    }
}
