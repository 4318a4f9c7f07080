/*
 * Gives each anemone a random tilt and a random idle animation value at start. Each frame it sends
 * the animator a 0–1 "distance" value based on how far its z lies beyond the fish's.
 */
using UnityEngine;

public class Anemona : MonoBehaviour {

	// Use this for initialization
	Animator _anim;
	void Start () {
		_anim = gameObject.GetComponent<Animator>();

		Vector3 rot = transform.localEulerAngles;
		rot.z = Random.Range(-60f, 60f);
		transform.localEulerAngles = rot;

		float idl = Random.Range(0f, 1f);
		_anim.SetFloat("idle", idl);
	}
	
	// Update is called once per frame
	void Update () {
		// Example: an anemone at z 6 with the fish at z 1 gives 6 - 1 - 4 = 1. Anything 4 or less
		// beyond the fish clamps to 0.
		float dist = Mathf.Clamp(Mathf.Abs(transform.position.z) - Mathf.Abs(Fish.ZPosition) - 4f, 0f, 1f);
		_anim.SetFloat("distance", dist);
	}
}
