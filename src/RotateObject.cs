/*
 * Spins the object each frame, x, y, z degrees per second.
 */
using UnityEngine;

public class RotateObject : MonoBehaviour 
{
	void Update()
	{
		gameObject.transform.Rotate(Time.deltaTime * x, Time.deltaTime * y, Time.deltaTime * z);
	}

	public float x;
	public float y;
	public float z;
}
