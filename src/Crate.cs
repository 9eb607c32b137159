/*
 * A falling gift crate. Create drops it from just above the top of the view. It is removed either
 * by reaching the ground, which plays a destroy sound and gives nothing, or by any other
 * destruction, which grants a random gift through OnDestroy. LaunchCrateGift shows the matching
 * label from a panel prefab at the crate's position.
 */
using UnityEngine;

public class Crate : MonoBehaviour {
    public GameObject cratePanel;
    public GameObject particleCrate;
    public GameObject selectedGift;
    public AudioClip Sound_Destroy;
    public AudioClip Sound_Gift;
    private bool applyGift = true;
    public void Create(Vector3 FarPosition) {
        // The x viewport position is random between 0.2 and 0.8. A y of 1.1 starts the crate just
        // above the top edge. The depth equals the camera's distance to FarPosition.
        gameObject.transform.position = Camera.main.ViewportToWorldPoint(new Vector3(Random.Range(0.2f, 0.8f), 1.1f, Mathf.Abs(Vector3.Distance(Camera.main.transform.position, FarPosition))));
        // A drag of 5 slows the fall.
        gameObject.rigidbody.drag = 5f;
    }
    private void OnTriggerEnter(Collider collision) {
        if (collision.gameObject.tag == "Ground") {
            // Clearing the flag before Destroy makes OnDestroy play the destroy sound instead of
            // granting a gift.
            applyGift = false;
            Destroy(gameObject);
        }
    }
    private void CrateGift() {
        NGUITools.PlaySound(Sound_Gift);
        float roll = Random.value;
        // Random.value lies in 0–1, so about 10% of rolls give gems. Any other roll above zero
        // gives one of the three other gifts with equal chance, and a roll of exactly 0 gives
        // nothing.
        if (roll >= 0.9f) {
            Debug.Log("GIFT 2 GEMS");
            LaunchCrateGift("Gems", 2);
            PlayerInfomration.playerInformationInst.gemsLevel += 2;
        } else if (roll > 0f) {
            // The integer overload of Random.Range excludes the upper bound, so giftType is 0, 1
            // or 2.
            float giftType = Random.Range(0, 3);
            if (giftType == 0f) {
                Debug.Log("GIFT 3 HEALTH");
                LaunchCrateGift("Health", 3);
                PlayerInfomration.playerInformationInst.IncreaseHealth(3);
            } else if (giftType == 1f) {
                Debug.Log("GIFT 20% CLIP");
                LaunchCrateGift("Clip", 20);
                Player.PlayerInst.AddClip(20);
            } else {
                Debug.Log("GIFT COIN GIFT");
                // The multiplier is 1 to 5, so the coin gift is 500 to 2500 in steps of 500.
                int coinMultiplier = Random.Range(1, 6);
                LaunchCrateGift("Coins", 500 * coinMultiplier);
                PlayerInfomration.playerInformationInst.coinsLevel += 500 * coinMultiplier;
            }
        }
    }
    private void OnDestroy() {
        if (applyGift) {
            CrateGift();
        } else {
            NGUITools.PlaySound(Sound_Destroy);
        }
    }
    private void LaunchCrateGift(string Name, int Amount) {
        Instantiate(particleCrate, gameObject.transform.position, particleCrate.transform.rotation);
        GameObject panel = Instantiate(cratePanel, gameObject.transform.position, gameObject.transform.rotation) as GameObject;
        // The first child whose name equals the gift name is chosen. If none matches, selectedGift
        // keeps its previous value.
        foreach (Transform child in panel.transform) {
            if (child.name == Name) {
                selectedGift = child.gameObject;
                break;
            }
        }
        if (selectedGift.name == "Gems") {
            selectedGift.GetComponent<UILabel>().text = "+" + Amount.ToString();
        } else if (selectedGift.name == "Health") {
            selectedGift.GetComponent<UILabel>().text = "+" + Amount.ToString();
        } else if (selectedGift.name == "Clip") {
            // Only the clip gift is shown as a percentage, for example "+20%".
            selectedGift.GetComponent<UILabel>().text = "+" + Amount.ToString() + "%";
        } else if (selectedGift.name == "Coins") {
            selectedGift.GetComponent<UILabel>().text = "+" + Amount.ToString();
        }
        selectedGift.SetActive(true);
    }
}
