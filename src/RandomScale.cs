/*
 * Sets the local scale to a random value on each axis between minScale and maxScale, on enable
 * when randomizeOnEnable is set, or whenever randomize is called.
 */
using UnityEngine;

public class RandomScale : MonoBehaviour {

    [SerializeField]
    private bool randomizeOnEnable;
    [SerializeField]
    private Vector3 minScale;
    [SerializeField]
    private Vector3 maxScale;

	void OnEnable () {
        if (randomizeOnEnable)
            this.randomize();
	}
	
	public void randomize () {
        Vector3 scale = minScale;
        // Each axis is drawn on its own, so proportions are not kept: min (1,1,1) and max (2,2,2)
        // can give (1.3, 1.9, 1.1).
        scale.x = Random.Range(minScale.x, maxScale.x);
        scale.y = Random.Range(minScale.y, maxScale.y);
        scale.z = Random.Range(minScale.z, maxScale.z);

        this.transform.localScale = scale;
    }
}
