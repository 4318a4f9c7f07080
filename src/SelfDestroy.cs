/*
 * Destroys its GameObject after the set number of seconds.
 */
using UnityEngine;

public class SelfDestroy : MonoBehaviour
{
    public float time;
	// Use this for initialization
	void Start ()
    {
        Invoke("Die", time);
	
	}

    void Die() {
        Destroy(gameObject);
    }

}
