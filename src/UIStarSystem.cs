/*
 * Runs the level-complete star reveal each time its object is enabled. OnEnable stops the
 * background music, plays either a victory anthem or a star sound, and hides every star, label and
 * extra holder. It then starts CoStarSystem, which awards stars one after another with tweens,
 * particles and coin labels. After a wait, CoStarSystem starts CoSetStarsInLevel, which copies the
 * awarded stars onto the level stars and starts PlaySounds. starNumbers and isWinScene carry the
 * result between these steps, so they must be set in OnEnable before the chain runs.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIStarSystem : MonoBehaviour 
{ 
    public GameObject star1_On;
    public GameObject star2_On;
    public GameObject star3_On;

    public GameObject star1_Off;
    public GameObject star2_Off;
    public GameObject star3_Off;

    public GameObject star1_Label;
    public GameObject star2_Label;
    public GameObject star3_Label;

    // Stars in level
    public GameObject level_Star1;
    public GameObject level_Star2;
    public GameObject level_Star3;
    public GameObject coinsGemsHolder;
    public GameObject levelDetail;
    public GameObject congratulationsLabel;
    public GameObject newItemHolder;
    public GameObject doneHolder;
    public GameObject star_Particle;

    /// <summary>
    /// Number of stars awarded in the current reveal: reset to 0 in OnEnable, raised to 1, 2 or 3
    /// by CoStarSystem and read by PlaySounds to pick a voice clip.
    /// </summary>
    private int starNumbers;

    public AudioClip Sound_Star;
    public AudioClip Sound_Star2;
    public AudioClip Sound_Star3;

    public AudioClip Sound_OneStar1;
    public AudioClip Sound_OneStar2;

    public AudioClip Sound_TwoStar1;
    public AudioClip Sound_TwoStar2;

    public AudioClip Sound_ThreeStar1;
    public AudioClip Sound_ThreeStar2;

    public AudioClip Sound_WinBackground;

    public GameObject backgroundListener;

    /// <summary>
    /// WinSceneMusic reads indices 0 to 5, so this list needs at least six clips.
    /// </summary>
    public List<AudioClip> Sound_NationalAnthem;
    
    /// <summary>
    /// True when the finished level plays an anthem; it silences the star sounds in OnEnable and
    /// the voice clips in PlaySounds.
    /// </summary>
    private bool isWinScene;

    /// <summary>
    /// Method to show stars
    /// </summary>
    void OnEnable()
    { 
        // Stop background music
        backgroundListener.audio.Stop();

        // WinSceneMusic both plays the anthem and sets the flag, so it must run before the star
        // sound below, which the flag then suppresses.
        isWinScene = WinSceneMusic();
      
        if (!isWinScene)
        {
            // A currentStars value outside 1 to 3 plays no sound here.
            if (GameEngine.gameEngineInst.currentStars == 1)
                NGUITools.PlaySound(Sound_Star);
            else if (GameEngine.gameEngineInst.currentStars == 2)
                NGUITools.PlaySound(Sound_Star2);
            else if (GameEngine.gameEngineInst.currentStars == 3)
                NGUITools.PlaySound(Sound_Star3);
        }

        //Reset the star numbers
        starNumbers = 0;

        //Hide the stars first
        level_Star1.SetActive(false);
        level_Star2.SetActive(false);
        level_Star3.SetActive(false);

        // Everything starts hidden so that CoStarSystem shows only what is earned this time and
        // CoSetStarsInLevel can read each star's On object activeSelf as the award.
        star1_On.SetActive(false);
        star2_On.SetActive(false);
        star3_On.SetActive(false);

        star1_Label.SetActive(false);
        star2_Label.SetActive(false);
        star3_Label.SetActive(false);

        //Special Labels
        coinsGemsHolder.SetActive(false);
        congratulationsLabel.SetActive(false);
        newItemHolder.SetActive(false);
        doneHolder.SetActive(false);

        // Layout is set back to fixed values on every enable, so each showing starts from the same
        // position and scale.
        levelDetail.transform.localPosition = new Vector3(319.2766f, -235.1001f, 0f);
        gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
        
        // Start Coroutine to show labels + stuff
        StartCoroutine("CoStarSystem");
    }

    IEnumerator CoStarSystem()
    { 
        // Wait for 1 second after level complete screen
        yield return new WaitForSeconds(1f);

        // The first star needs no condition. Its label shows +250 when previouseStars is above 0
        // and +500 otherwise; the label needs a child named Coins.
        star1_Label.GetComponent<TweenScale>().ResetToBeginning();
        star1_Label.GetComponent<TweenScale>().enabled = true;
        if (GameEngine.gameEngineInst.previouseStars > 0)
        {
            star1_Label.transform.FindChild("Coins").gameObject.GetComponent<UILabel>().text = "+250";
        }
        else
        {
            star1_Label.transform.FindChild("Coins").gameObject.GetComponent<UILabel>().text = "+500";
        }
        starNumbers = 1;
        star1_On.GetComponent<TweenScale>().ResetToBeginning();
        star1_On.GetComponent<TweenScale>().enabled = true;
        star1_On.GetComponent<TweenAlpha>().ResetToBeginning();
        star1_On.GetComponent<TweenAlpha>().enabled = true;
        star1_On.SetActive(true);
        // The particle effect is placed at the star's x and y with z fixed at -3.
        Instantiate(star_Particle, new Vector3(star1_On.transform.position.x, star1_On.transform.position.y, -3), star1_On.transform.rotation);
        
        // Wait for 0.5 second before showing second star
        yield return new WaitForSeconds(0.5f);


        // Second star: health must be at least half of maxHealth; for example with maxHealth 100,
        // health 50 passes and 49 does not.
        if (PlayerInfomration.playerInformationInst.health >= PlayerInfomration.playerInformationInst.maxHealth / 2)
        {
            star2_Label.GetComponent<TweenScale>().ResetToBeginning();
            star2_Label.GetComponent<TweenScale>().enabled = true;
            starNumbers = 2;
            // With previouseStars above 1 the label shows +500 and hides both gem objects;
            // otherwise it shows +1500 with the gems on. The gem objects are set in both branches
            // because they keep their state from the last showing.
            if (GameEngine.gameEngineInst.previouseStars > 1)
            {
                star2_Label.transform.FindChild("Coins").gameObject.GetComponent<UILabel>().text = "+500";
                star2_Label.transform.FindChild("Gems").gameObject.SetActive(false);
                star2_Label.transform.FindChild("Gems_Background").gameObject.SetActive(false);
            }
            else
            {
                star2_Label.transform.FindChild("Coins").gameObject.GetComponent<UILabel>().text = "+1500";
                star2_Label.transform.FindChild("Gems").gameObject.SetActive(true);
                star2_Label.transform.FindChild("Gems_Background").gameObject.SetActive(true);
            }
            star2_On.GetComponent<TweenScale>().ResetToBeginning();
            star2_On.GetComponent<TweenScale>().enabled = true;
            star2_On.GetComponent<TweenAlpha>().ResetToBeginning();
            star2_On.GetComponent<TweenAlpha>().enabled = true;
            star2_On.SetActive(true);
            Instantiate(star_Particle, new Vector3(star2_On.transform.position.x, star2_On.transform.position.y, -3), star2_On.transform.rotation);
            
            // Wait for 0.5 second before third star
            yield return new WaitForSeconds(0.5f);
            
            // The third star is checked only after the second is given and needs health exactly
            // equal to maxHealth, so with maxHealth 100 a health of 99 ends the reveal at two
            // stars.
            if (PlayerInfomration.playerInformationInst.health == PlayerInfomration.playerInformationInst.maxHealth)
            {
                star3_Label.GetComponent<TweenScale>().ResetToBeginning();
                star3_Label.GetComponent<TweenScale>().enabled = true;
                starNumbers = 3;
                // Same pattern as star two, with +1000 when previouseStars is above 2 and +3000
                // with gems otherwise.
                if (GameEngine.gameEngineInst.previouseStars > 2)
                {
                    star3_Label.transform.FindChild("Coins").gameObject.GetComponent<UILabel>().text = "+1000";
                    star3_Label.transform.FindChild("Gems").gameObject.SetActive(false);
                    star3_Label.transform.FindChild("Gems_Background").gameObject.SetActive(false);
                }
                else
                {
                    star3_Label.transform.FindChild("Coins").gameObject.GetComponent<UILabel>().text = "+3000";
                    star3_Label.transform.FindChild("Gems").gameObject.SetActive(true);
                    star3_Label.transform.FindChild("Gems_Background").gameObject.SetActive(true);
                }
                star3_On.GetComponent<TweenScale>().ResetToBeginning();
                star3_On.GetComponent<TweenScale>().enabled = true;
                star3_On.GetComponent<TweenAlpha>().ResetToBeginning();
                star3_On.GetComponent<TweenAlpha>().enabled = true;
                star3_On.SetActive(true);
                Instantiate(star_Particle, new Vector3(star3_On.transform.position.x, star3_On.transform.position.y, -3), star3_On.transform.rotation);  
            }
        }

        // Wait for 1 second before showing the stars in the level
        yield return new WaitForSeconds(1f);
        // Started only after the final one-second wait, so the level stars appear once the reveal
        // is over.
        StartCoroutine("CoSetStarsInLevel");
    }

    IEnumerator CoSetStarsInLevel()
    {
       
        // Each level star is shown only when its matching award star was switched on, which relies
        // on OnEnable having hidden all of them first.
        if (star1_On.activeSelf)
        {
            level_Star1.GetComponent<TweenScale>().ResetToBeginning();
            level_Star1.GetComponent<TweenScale>().enabled = true;
            level_Star1.SetActive(true);
        }
        else
        {
            level_Star1.SetActive(false);
        }

        if (star2_On.activeSelf)
        {
            level_Star2.GetComponent<TweenScale>().ResetToBeginning();
            level_Star2.GetComponent<TweenScale>().enabled = true;
            level_Star2.SetActive(true);
        }
        else
        {
            level_Star2.SetActive(false);
        }

        if (star3_On.activeSelf)
        {
            level_Star3.GetComponent<TweenScale>().ResetToBeginning();
            level_Star3.GetComponent<TweenScale>().enabled = true;
            level_Star3.SetActive(true);
        }
        else
        {
            level_Star3.SetActive(false);
        }

        // The voice clip follows at once, after the level stars are set.
        StartCoroutine("PlaySounds");
        yield break;
    }

    IEnumerator PlaySounds()
    {
        // Anthem levels skip the voice clips.
        if (!isWinScene)
        {
            if (starNumbers == 1)
            {
                // The int overload of Random.Range excludes its upper bound, so this yields 0 or 1
                // and each clip plays about half the time.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    NGUITools.PlaySound(Sound_OneStar1);
                }
                else
                {
                    NGUITools.PlaySound(Sound_OneStar2);
                }
            }
            else if (starNumbers == 2)
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    NGUITools.PlaySound(Sound_TwoStar1);
                }
                else
                {
                    NGUITools.PlaySound(Sound_TwoStar2);
                }
            }
            else if (starNumbers == 3)
            {
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    NGUITools.PlaySound(Sound_ThreeStar1);
                }
                else
                {
                    NGUITools.PlaySound(Sound_ThreeStar2);
                }
            }
        }
        yield break;
    }

    /// <summary>
    /// Compares world_index with the one-based level number and, on a match, plays the anthem at
    /// that entry's index and returns true. Example: world_index 2 and level_index 9 give level 10,
    /// which plays index 2.
    /// </summary>
    bool WinSceneMusic()
    {
        if (GameEngine.gameEngineInst.world_index == 1 && GameEngine.gameEngineInst.level_index + 1 == 8)
        {
            NGUITools.PlaySound(Sound_NationalAnthem[0]);
            return true;
        }
        else if (GameEngine.gameEngineInst.world_index == 1 && GameEngine.gameEngineInst.level_index + 1 == 16)
        {
            NGUITools.PlaySound(Sound_NationalAnthem[1]);
            return true;
        }
        else if (GameEngine.gameEngineInst.world_index == 2 && GameEngine.gameEngineInst.level_index + 1 == 10)
        {
            NGUITools.PlaySound(Sound_NationalAnthem[2]);
            return true;
        }
        else if (GameEngine.gameEngineInst.world_index == 2 && GameEngine.gameEngineInst.level_index + 1 == 21)
        {
            NGUITools.PlaySound(Sound_NationalAnthem[3]);
            return true;
        }
        else if (GameEngine.gameEngineInst.world_index == 3 && GameEngine.gameEngineInst.level_index + 1 == 10)
        {
            NGUITools.PlaySound(Sound_NationalAnthem[4]);
            return true;
        }
        else if (GameEngine.gameEngineInst.world_index == 3 && GameEngine.gameEngineInst.level_index + 1 == 21)
        {
            NGUITools.PlaySound(Sound_NationalAnthem[5]);
            return true;
        }
        else
        {
            return false;
        }
    }

    public void OneStar()
    { 
    }

    public void TwoStars()
    { 
    }

    public void ThreeStars()
    { 
    }
}
