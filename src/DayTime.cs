/*
 * Swaps this object's sky-dome texture by a number and publishes the last started instance through
 * a static field.
 */
using UnityEngine;

public class DayTime : MonoBehaviour {
	
	public Texture daySkyDome;
	public Texture duskSkyDome;
	public Texture nightSkyDome;

	public Light light1;
	public Light light2;

	public static DayTime dayTimeInst;
	
	// Use this for initialization
	void Start () {
		dayTimeInst = this;

	}
	
	/// <summary>
	/// 1 selects day, 2 dusk and 3 night. Any other value leaves the current texture in place.
	/// </summary>
	public void SetDayTime(int SkyDomeTime)
	{

		if(SkyDomeTime == 1)
		{
			gameObject.renderer.material.mainTexture =daySkyDome;

		}
		else if(SkyDomeTime == 2)
		{
			gameObject.renderer.material.mainTexture =duskSkyDome;

		}
		else if(SkyDomeTime == 3)
		{
			gameObject.renderer.material.mainTexture =nightSkyDome;

		}
	}





}
