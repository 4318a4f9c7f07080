using UnityEngine;

public class Rotator1 : MonoBehaviour
{
	public float minAng;
	public float maxAng;
	private float ang;
	private Vector3 rot;
	// Use this for initialization
	void Start ()
	{
		rot = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f));
		ang = Random.Range (minAng, maxAng);
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Turns ang * 0.01 degrees per frame, not scaled by time, so the speed follows the frame
		// rate.
		transform.Rotate (rot, ang * 0.01f);
	}
}
