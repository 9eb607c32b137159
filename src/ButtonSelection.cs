/*
 * Switches the armory between its weapons, power-ups and equipment panels when a tab button is
 * clicked. The tab is chosen by which keyword the clicked button's GameObject name contains. The
 * chosen panel is activated and its slide-in TweenPosition restarted, while the other two are
 * hidden. A name with none of the keywords changes nothing.
 */
using UnityEngine;

public class ButtonSelection : MonoBehaviour 
{
  public GameObject weapons, powerUps, equipments;


  void OnClick()
  {
    if(gameObject.name.Contains("Weapons"))
    {
      weapons.SetActive(true);
      weapons.GetComponent<TweenPosition>().ResetToBeginning();
            weapons.GetComponent<TweenPosition>().enabled = true;
      powerUps.SetActive(false);
      equipments.SetActive(false);
    }
    else if (gameObject.name.Contains("PowerUps"))
    {
      weapons.SetActive(false);
      powerUps.SetActive(true);
      powerUps.GetComponent<TweenPosition>().ResetToBeginning();
            powerUps.GetComponent<TweenPosition>().enabled = true;
      equipments.SetActive(false);
    }
    else if (gameObject.name.Contains("Equipments"))
    {
      weapons.SetActive(false);
      powerUps.SetActive(false);
      equipments.SetActive(true);
        equipments.GetComponent<TweenPosition>().ResetToBeginning();
            equipments.GetComponent<TweenPosition>().enabled = true;
    }
  }
}
