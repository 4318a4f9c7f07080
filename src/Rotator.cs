using UnityEngine;

public class Rotator : MonoBehaviour
{
	 private Vector3 rot;
	private float ang;
	// Use this for initialization
	void Start ()
	{
		// Random axis and speed of -90 to 90 degrees per second, around the object's own position.
		rot = new Vector3 (Random.Range (-1f, 1f), Random.Range (-1f, 1f), Random.Range (-1f, 1f));
		ang = Random.Range (-90f, 90f);
	}
	
	// Update is called once per frame
	void Update ()
	{
		transform.RotateAround (transform.position, rot, ang * Time.deltaTime);
	}
}
