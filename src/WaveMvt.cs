/*
 * Bobs an object along one local axis in a sine wave. StartParent records the start position and
 * picks the amplitude from a difficulty of 1–3, and Update adds amplitude·sin(elapsed·frequency)
 * to the start on the chosen axis.
 */
using UnityEngine;

public class WaveMvt : MonoBehaviour {

	private float amplitude = 0.50f;
	private float frequency = 3.0f;	
	private float index;
	private float startPosition_y;
	private float startPosition_x;
	private float startPosition_z;
	
	private int wave_Difficulty;
	
	private string wave_location;
	
	void Start () {
		
	}

	public void StartParent(bool WavyMvt, int Wave_Difficulty, string Wave_Location) {		
	
		// The start position and settings are still stored when movement is turned off.
		if(WavyMvt == false)
			gameObject.GetComponent<WaveMvt> ().enabled = false;
		
		wave_Difficulty = Wave_Difficulty;
		startPosition_x = transform.localPosition.x;
		startPosition_y = transform.localPosition.y;
		startPosition_z = transform.localPosition.z;
		wave_location = Wave_Location;
		
		// Any other difficulty keeps the previous amplitude and frequency.
		switch (wave_Difficulty) {
			case 1:{
				amplitude = 0.50f;
				frequency = 3.0f;
				break;
			}
			case 2:{
				amplitude = 1.00f;
				frequency = 3.0f;
				break;
			}
			case 3:{
				amplitude = 1.50f;
				frequency = 3.0f;
				break;
			}
		}		
	}
	
	// Update is called once per frame
	void Update () {
		
		// Example: difficulty 2 gives amplitude 1.0 and frequency 3, so one full swing takes about
		// 2.09 seconds and the offset peaks near 1.0 at about 0.52 seconds.
		index += Time.deltaTime;	
		
		if(wave_location == "y"){
			transform.localPosition = new Vector3(transform.localPosition.x, startPosition_y + amplitude * Mathf.Sin(index * frequency), transform.localPosition.z);		
		}
		else if(wave_location == "x"){
			// The x and z branches also pin y to its start value. An axis string other than "x",
			// "y" or "z" leaves the object still.
			transform.localPosition = new Vector3(startPosition_x + amplitude * Mathf.Sin(index * frequency), startPosition_y, transform.localPosition.z);		
		}
		else if(wave_location == "z"){
			transform.localPosition = new Vector3(transform.localPosition.x,  startPosition_y, startPosition_z + amplitude * Mathf.Sin(index * frequency));		
		}
	}
}
