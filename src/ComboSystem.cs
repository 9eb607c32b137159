/*
 * Tracks a run of bird hits and turns it into reward multipliers. ApplyComboCoins is the only
 * method that advances the hit count. It also stores the current multiplier that
 * ApplyCoinsMultiKill scales its flat bonuses by. XP and gem methods read the same count without
 * changing it. ComboReset clears the run, but only when the player can take damage. A static
 * instance set in Start gives other scripts access.
 */
using UnityEngine;

public class ComboSystem : MonoBehaviour {
    public static ComboSystem comboSystemInst;
    public GameObject multiplierUI;
    public GameObject doubleKill;
    public GameObject tripleKill;
    public GameObject spicyWings;
    public GameObject BBQFiesta;
    public GameObject openBuffet;
    public GameObject mX2;
    public GameObject mX3;
    public GameObject mX4;
    public GameObject mX5;
    public GameObject mX6;
    public GameObject mX7;
    public GameObject mX8;
    public GameObject mParticle;
    public Camera nguiCam;
    public GameObject particle_coinsStar;
    public GameObject particle_gemsStar;
    public UILabel multiplierLabel;
    public AudioClip sound_X2_X3;
    public AudioClip sound_X4_X5;
    public AudioClip sound_doubleKill;
    public AudioClip sound_tripleKill;
    public AudioClip sound_spicyWings;
    public AudioClip sound_BBQFiesta;
    public AudioClip sound_openBuffet;
    public bool AllowMultiplier;
    public GameObject multiplierGems;
    private int birdsHit;
    private bool multiplierGemAppliedx5;
    private bool multiplierGemAppliedx6;
    private bool multiplierGemAppliedx7;
    private bool multiplierGemAppliedx8;
    private int multiplierValue;
    private Vector3 multiPos;
    private Vector3 multiPosNGUI;
    private Vector3 multiPosCheck;
    private void Start() {
        comboSystemInst = this;
        ComboReset();
    }
    /// <summary>
    /// The multiplier tiers run from 1 to 8. For example, 30 hits passes the 24 threshold but not
    /// 38, so the result is 4.
    /// </summary>
    private int MultiplierForHits() {
        if (birdsHit >= 110) {
            return 8;
        }
        if (birdsHit >= 78) {
            return 7;
        }
        if (birdsHit >= 56) {
            return 6;
        }
        if (birdsHit >= 38) {
            return 5;
        }
        if (birdsHit >= 24) {
            return 4;
        }
        if (birdsHit >= 14) {
            return 3;
        }
        if (birdsHit >= 6) {
            return 2;
        }
        return 1;
    }
    private void ShowMultiplier(int value, AudioClip sound, float pitch, GameObject effect, float fill) {
        string text = "X" + value.ToString();
        // Comparing against the label text makes the sound, stars, effect and fill happen only
        // once per tier change, not on every hit within a tier.
        if (multiplierLabel.text != text) {
            multiplierLabel.text = text;
            NGUITools.PlaySound(sound, 1f, pitch);
            PlayParticalStars();
            Instantiate(effect, mParticle.transform.position, mParticle.transform.rotation);
            multiplierUI.GetComponent<UISprite>().fillAmount = fill;
        }
    }
    public int ApplyComboCoins(int Coins) {
        // The count goes up before the tier lookup, so the 6th hit is already paid at X2.
        birdsHit++;
        int value = MultiplierForHits();
        if (value == 2) {
            ShowMultiplier(2, sound_X2_X3, 1f, mX2, 0.15f);
        } else if (value == 3) {
            ShowMultiplier(3, sound_X2_X3, 1.5f, mX3, 0.28f);
        } else if (value == 4) {
            ShowMultiplier(4, sound_X4_X5, 0.5f, mX4, 0.4f);
        } else if (value == 5) {
            ShowMultiplier(5, sound_X4_X5, 1f, mX5, 0.55f);
        } else if (value == 6) {
            ShowMultiplier(6, sound_X4_X5, 1.5f, mX6, 0.7f);
        } else if (value == 7) {
            ShowMultiplier(7, sound_X4_X5, 2f, mX7, 0.83f);
        } else if (value == 8) {
            ShowMultiplier(8, sound_X4_X5, 2f, mX8, 1f);
        }
        multiplierValue = value;
        // For example, 10 coins on the 14th hit returns 30.
        return Coins * value;
    }
    private void PlayParticalStars() {
        if (!particle_coinsStar.activeSelf) {
            particle_coinsStar.SetActive(true);
        }
        if (!particle_coinsStar.particleSystem.isPlaying) {
            particle_coinsStar.particleSystem.Play();
        }
        if (!particle_gemsStar.activeSelf) {
            particle_gemsStar.SetActive(true);
        }
        if (!particle_gemsStar.particleSystem.isPlaying) {
            particle_gemsStar.particleSystem.Play();
        }
    }
    public int ApplyComboXp(int Xp) {
        // This does not increment the hit count, so it uses whatever tier the last ApplyComboCoins
        // call reached.
        return Xp * MultiplierForHits();
    }
    private int ShowGemBonus(int bonus) {
        multiplierGems.transform.Find("Label").gameObject.GetComponent<UILabel>().text = "+" + bonus.ToString();
        multiplierGems.GetComponent<TweenScale>().ResetToBeginning();
        multiplierGems.GetComponent<TweenScale>().enabled = true;
        return bonus;
    }
    public int ApplyComboGems(int Gems) {
        int total = Gems;
        if (AllowMultiplier) {
            // Each tier from X5 upward pays its bonus once per run; the flags stop repeats until
            // ComboReset. Because of the else-if chain, at most one bonus is added per call.
            if (birdsHit >= 38 && birdsHit < 56 && !multiplierGemAppliedx5) {
                multiplierGemAppliedx5 = true;
                total += ShowGemBonus(1);
            } else if (birdsHit >= 56 && birdsHit < 78 && !multiplierGemAppliedx6) {
                multiplierGemAppliedx6 = true;
                total += ShowGemBonus(1);
            } else if (birdsHit >= 78 && birdsHit < 110 && !multiplierGemAppliedx7) {
                multiplierGemAppliedx7 = true;
                total += ShowGemBonus(2);
            } else if (birdsHit >= 110 && !multiplierGemAppliedx8) {
                multiplierGemAppliedx8 = true;
                // For example, 3 gems at 110 or more hits, with X8 not yet paid, returns 7.
                total += ShowGemBonus(4);
            }
        }
        return total;
    }
    private void SpawnMultiKill(GameObject prefab) {
        // The z coordinate is zeroed to place the popup on the UI plane. Every popup uses the
        // double-kill prefab's rotation.
        Instantiate(prefab, new Vector3(multiPosNGUI.x, multiPosNGUI.y, 0f), doubleKill.transform.rotation);
    }
    public int ApplyCoinsMultiKill(int HitNumber, Vector3 HitLocation) {
        // The hit point is converted from the game camera to the screen, then into the UI camera's
        // world space, and then to its viewport so it can be clamped.
        multiPos = Camera.main.WorldToScreenPoint(HitLocation);
        multiPosNGUI = nguiCam.ScreenToWorldPoint(multiPos);
        multiPosCheck = nguiCam.WorldToViewportPoint(multiPosNGUI);
        // The clamp keeps popups inside x 0.1–0.9 and y 0.1–0.7 of the UI view, with the lower top
        // limit leaving room at the top of the screen.
        if (multiPosCheck.x < 0.1f) {
            multiPosCheck.x = 0.1f;
        }
        if (multiPosCheck.x > 0.9f) {
            multiPosCheck.x = 0.9f;
        }
        if (multiPosCheck.y > 0.7f) {
            multiPosCheck.y = 0.7f;
        }
        if (multiPosCheck.y < 0.1f) {
            multiPosCheck.y = 0.1f;
        }
        multiPosNGUI = nguiCam.ViewportToWorldPoint(multiPosCheck);
        if (HitNumber == 2) {
            NGUITools.PlaySound(sound_doubleKill, 1f, Random.Range(0.7f, 1.4f));
            SpawnMultiKill(doubleKill);
            // The flat bonus is scaled by the multiplier last stored by ApplyComboCoins. For
            // example, a triple kill at X3 returns 60 × 3 = 180.
            return 40 * multiplierValue;
        }
        if (HitNumber == 3) {
            NGUITools.PlaySound(sound_tripleKill);
            SpawnMultiKill(tripleKill);
            return 60 * multiplierValue;
        }
        if (HitNumber >= 4 && HitNumber <= 5) {
            NGUITools.PlaySound(sound_spicyWings);
            SpawnMultiKill(spicyWings);
            return 100 * multiplierValue;
        }
        if (HitNumber >= 6 && HitNumber <= 8) {
            NGUITools.PlaySound(sound_BBQFiesta);
            SpawnMultiKill(BBQFiesta);
            return 140 * multiplierValue;
        }
        if (HitNumber >= 9) {
            NGUITools.PlaySound(sound_openBuffet);
            SpawnMultiKill(openBuffet);
            return 200 * multiplierValue;
        }
        // A HitNumber below 2 plays nothing and awards nothing.
        return 0;
    }
    public int ApplyGemsMultiKill(int HitNumber) {
        if (HitNumber >= 6 && HitNumber <= 8) {
            return 1;
        }
        if (HitNumber >= 9) {
            return 2;
        }
        return 0;
    }
    public void ComboReset() {
        // When a player information instance exists and TakeDamage is false, the combo is kept.
        if (PlayerInfomration.playerInformationInst == null || PlayerInfomration.playerInformationInst.TakeDamage) {
            multiplierLabel.text = string.Empty;
            multiplierValue = 1;
            multiplierUI.GetComponent<UISprite>().fillAmount = 0f;
            birdsHit = 0;
            multiplierGemAppliedx5 = false;
            multiplierGemAppliedx6 = false;
            multiplierGemAppliedx7 = false;
            multiplierGemAppliedx8 = false;
        }
    }
}
