/*
 * Moves the object back and forth along z around its starting z, as a sine of amplitude mag. For
 * example, with period 2, at t=1 the phase is π/2 and z = startZ + mag.
 */
using UnityEngine;

public class CameraZoomer : MonoBehaviour {

    public float period;
    public float mag;

	// Use this for initialization
	void Start ()
    {
        startZ = transform.position.z;
        startTime = Time.time;

    }

    private float startTime;
    private float startZ;
    // Update is called once per frame
    void Update ()
    {
        float timeRate = (Time.time - startTime) / period;

        timeRate *= Mathf.PI;

        float zChange = Mathf.Sin(timeRate) * mag;

        transform.position = new Vector3(transform.position.x, transform.position.y, zChange + startZ);
    }
}
