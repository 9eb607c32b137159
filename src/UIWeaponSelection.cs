/*
 * Makes the clicked weapon button the selected one and the three others unselected. Selection is
 * shown by swapping text in sprite names, "Off" to "On" for this button and "On" to "Off" for
 * weapon1 to weapon3. The swap is made on both the button sprite and its Icon child, and the
 * Upgrades_On_Selected and Upgrades_Off_Selected children are toggled. Every button needs those
 * three named children.
 */
using System;
using UnityEngine;

public class UIWeaponSelection : MonoBehaviour 
{
    public GameObject weapon1;
    public GameObject weapon2;
    public GameObject weapon3;

    void OnClick()
    {
        // string.Replace is case-sensitive and changes every occurrence, so a name with no "Off"
        // stays as it is and a second click on a selected button changes nothing.
        gameObject.GetComponent<UISprite>().spriteName = gameObject.GetComponent<UISprite>().spriteName.Replace("Off", "On");
        gameObject.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = gameObject.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName.Replace("Off", "On");
        gameObject.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(false);
        gameObject.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(true);

        // Only an uppercase "On" is replaced, so a lowercase "on" inside a name is untouched.
        weapon1.GetComponent<UISprite>().spriteName = weapon1.GetComponent<UISprite>().spriteName.Replace("On", "Off");
        weapon1.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = weapon1.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName.Replace("On", "Off");
        weapon1.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(false);
        weapon1.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(true);

        weapon2.GetComponent<UISprite>().spriteName = weapon2.GetComponent<UISprite>().spriteName.Replace("On", "Off");
        weapon2.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = weapon2.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName.Replace("On", "Off");
        weapon2.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(false);
        weapon2.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(true);

        weapon3.GetComponent<UISprite>().spriteName = weapon3.GetComponent<UISprite>().spriteName.Replace("On", "Off");
        weapon3.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName = weapon3.transform.FindChild("Icon").gameObject.GetComponent<UISprite>().spriteName.Replace("On", "Off");
        weapon3.transform.FindChild("Upgrades_On_Selected").gameObject.SetActive(false);
        weapon3.transform.FindChild("Upgrades_Off_Selected").gameObject.SetActive(true);
    }
}
