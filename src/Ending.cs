using UnityEngine;

public class Ending : MonoBehaviour {
	public float y_limit;

	// Update is called once per frame
	void Update () {
		gameObject.transform.Translate (Vector3.up * Time.deltaTime * 0.2f);
		// A y_limit of zero turns off the scene change; the object rises 0.2 units per second.
		if (gameObject.transform.localPosition.y >= y_limit && y_limit != 0)
		    Application.LoadLevel ("MainMenu");
	}
}
