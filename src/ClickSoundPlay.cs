/*
 * Plays the assigned clip through NGUITools whenever this object receives a click.
 */
using UnityEngine;

public class ClickSoundPlay : MonoBehaviour 
{
    public AudioClip Sound_Click;
	void OnClick () 
    {
       NGUITools.PlaySound(Sound_Click);
	}
}
