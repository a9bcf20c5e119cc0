/*
 * Sets a random local rotation on request, and optionally on every enable.
 */
using UnityEngine;

public class RandomRotation : MonoBehaviour {

	[SerializeField] private bool randomizeOnEnable;
	[SerializeField] private Vector3 rotationAxis;
	[SerializeField] private float minAngle;
	[SerializeField] private float maxAngle;
	
	void OnEnable () {
	
		if(randomizeOnEnable)
		{
			randomize();
		}
	}
	
	public void randomize()
	{
		// The axis is scaled by a random angle and used as Euler angles; for example, axis (0,1,0)
		// with 30 gives a 30 degree turn about y.
		transform.localRotation = Quaternion.Euler(rotationAxis * Random.Range(minAngle, maxAngle));
	}
}
