using UnityEngine;

public class SimpleMove : MonoBehaviour
{

    public Vector3 speed;
	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Moves by speed units per second along the object's local axes.
        transform.Translate(speed * Time.deltaTime);
	}
}
