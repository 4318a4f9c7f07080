/*
 * A pickup that moves toward negative z at a fixed speed, and is moved back ahead and hidden once
 * it passes z = -4.
 */
using UnityEngine;

public class Gold : MonoBehaviour
{

    private float _speed = 2.82f;

    void Awake() {
        // Starts hidden, so some other script has to activate it.
        gameObject.SetActive(false);
    }

	// Update is called once per frame
	void Update ()
    {
        transform.Translate(0, 0, -_speed * Time.deltaTime);
        if (transform.position.z < -4) {
            Reset();
        }
	}

    void Reset() {
        Vector3 pos = transform.position;
        // The integer Random.Range gives a z from 10 to 19; x is a float between -2 and 2.
        pos.z = Random.Range(10,20);
        pos.x = Random.Range(-2f, 2f);
        transform.position = pos;
        gameObject.SetActive(false);
    }
}
