/*
 * Shows a frenzy bird tally for the current world. Enabling replays the scale and alpha tweens,
 * shows the stored best against the maximum and hides the coin and gem holder. CountNumberofBirds
 * counts this run's birds up on screen, saves the result if it beats the stored best, then shows
 * that holder.
 */
using UnityEngine;
using System.Collections;

public class FenzyLevel : MonoBehaviour {
	public GameObject number;
	public GameObject coinsGemsholder;
	public GameObject headerNumber;
	DatabaseInformation.FrenzyBirds frenzyBirds;
	void OnEnable(){
		gameObject.GetComponent<TweenScale>().ResetToBeginning();
		gameObject.GetComponent<TweenScale>().enabled = true;
		gameObject.GetComponent<TweenAlpha>().ResetToBeginning();
		gameObject.GetComponent<TweenAlpha>().enabled = true;
		frenzyBirds = DatabaseGetter.GetFrenzyBirds(GameEngine.gameEngineInst.world_index);
		number.GetComponent<UILabel>().text = "0/" + frenzyBirds.frenzyMaxBirds;
		headerNumber.GetComponent<UILabel>().text = frenzyBirds.frenzyBirds + "/"+ frenzyBirds.frenzyMaxBirds;
		coinsGemsholder.SetActive(false);
	}
	
	public void CountNumberofBirds(){
		StartCoroutine ("CountBirds");
	}
	
	IEnumerator CountBirds(){
		int numberofBirds = 0;
		
		if (GameEngine.gameEngineInst.frenzyBirds > 0)
		{
			// Counts in steps of 10, clamped to the run total, so 25 shows 10, 20 and 25; a total
			// of zero or less stays at 0.
			while(numberofBirds < GameEngine.gameEngineInst.frenzyBirds)
			{
				numberofBirds += 10;
				if (numberofBirds > GameEngine.gameEngineInst.frenzyBirds)
				{
					numberofBirds = GameEngine.gameEngineInst.frenzyBirds;
				}
				number.GetComponent<UILabel>().text = numberofBirds + "/"+ frenzyBirds.frenzyMaxBirds;
				yield return new WaitForSeconds(.0000001f);
			}
		}

		// Only a strictly higher count is saved, so a tie or a lower run leaves the record
		// unchanged.
		if (numberofBirds > frenzyBirds.frenzyBirds)
		{
			DatabaseGetter.SetFrenzyBirds(numberofBirds, GameEngine.gameEngineInst.world_index);
		}
		coinsGemsholder.SetActive(true);
	}
}
