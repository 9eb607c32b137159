/*
 * Settings panel handlers. The sound and vibration toggles store their state in PlayerPrefs and
 * swap On and Off inside the icon sprite names, and OnEnable redraws both icons from the stored
 * values. Credits replays the buttons' tween, and CreditsTweenFinished swaps the buttons for the
 * credits panel.
 */
using UnityEngine;

public class SettingsMainMenu : MonoBehaviour {
    
    public GameObject soundIcon;
    public GameObject vibrationIcon;
    public GameObject buttons;
    public GameObject mainButtons;
    public GameObject creditsScene;
        
    public void OtherGames()
    {
       Application.OpenURL ("https://play.google.com/store/apps/developer?id=Example+Studio");
    }
    

    // toggles sound
    public void ToggleSound()
    {
        // Audio is stored inverted: 0 means sound on and 1 means muted. Sprite names must contain
        // On or Off for the Replace calls to change the icon.
        if (AudioListener.volume == 0)
        {
            PlayerPrefs.SetInt("Audio", 0);
            AudioListener.volume = 1;
			soundIcon.GetComponent<UISprite>().spriteName = soundIcon.GetComponent<UISprite>().spriteName.Replace("Off", "On");
        }
        else
        {
            PlayerPrefs.SetInt("Audio", 1);
            AudioListener.volume = 0;
			soundIcon.GetComponent<UISprite>().spriteName = soundIcon.GetComponent<UISprite>().spriteName.Replace("On", "Off");
        }
    }
        
    // toggles vibrations
    public void ToggleVibration()
    {
        // Vibration likewise uses 0 for on and 1 for off; an unset key reads as 0, so vibration
        // starts on.
        if(PlayerPrefs.GetInt("Vibration") == 0)
        {
            PlayerPrefs.SetInt("Vibration", 1);
			vibrationIcon.GetComponent<UISprite>().spriteName = vibrationIcon.GetComponent<UISprite>().spriteName.Replace("On", "Off");
        }
        else
        {
            PlayerPrefs.SetInt("Vibration", 0);
			vibrationIcon.GetComponent<UISprite>().spriteName = vibrationIcon.GetComponent<UISprite>().spriteName.Replace("Off", "On");
        } 
    }
    
    /// <summary>
    /// Only the icons are redrawn here; AudioListener.volume itself is not set from the stored
    /// Audio value.
    /// </summary>
    void OnEnable()
    {
      if (PlayerPrefs.GetInt("Audio") == 0)
      {
		  soundIcon.GetComponent<UISprite>().spriteName = soundIcon.GetComponent<UISprite>().spriteName.Replace("Off", "On");
      }
      else
      {
         soundIcon.GetComponent<UISprite>().spriteName = soundIcon.GetComponent<UISprite>().spriteName.Replace("On", "Off");
      }
      if(PlayerPrefs.GetInt("Vibration") == 0)
      {
         vibrationIcon.GetComponent<UISprite>().spriteName = vibrationIcon.GetComponent<UISprite>().spriteName.Replace("Off", "On");
      }
      else
      {
         vibrationIcon.GetComponent<UISprite>().spriteName = vibrationIcon.GetComponent<UISprite>().spriteName.Replace("On", "Off");
      }
    }

    public void Credits()
    {
       // Calling ResetToBeginning before enabling replays the tween from its start on every press.
       buttons.GetComponent<TweenPosition>().ResetToBeginning();
       buttons.GetComponent<TweenPosition>().enabled = true;
    }

    public void CreditsTweenFinished()
    {
       mainButtons.SetActive(false);
       creditsScene.SetActive(true);
       // Moving the buttons back to the local origin undoes the tween's offset, so they are in
       // place when shown again.
       buttons.transform.localPosition = Vector3.zero;
    }
}
