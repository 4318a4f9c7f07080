/*
 * Moves a pickup toward negative z at a random speed and tumbles it about a random axis, but only
 * after the game has started. Once it passes z -4 it wraps back ahead of the player.
 */
using UnityEngine;

public class Consumable : MonoBehaviour {

	public float minSpawnVal = 10;
	public float maxSpawnVal = 20;
	public float minAng;
	public float maxAng;
	public float minSpeed;
	public float maxSpeed;
	float _speed = 2f;
	float ang;
	Vector3 rot;
	// Use this for initialization
	void Start () {
		_speed = Random.Range(minSpeed, maxSpeed);
		rot = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		ang = Random.Range(-90f, 90f);
	}
	
	// Update is called once per frame
	void Update () {
		if(!GameManager.Started) return;
		//move forward
		Vector3 tPos = transform.position;
		if(tPos.z < -4f) {
			// The integer overload of Random.Range is used here, so the wrap z is a whole number
			// from 10 to 19.
			tPos.z = Random.Range(10, 20);
			tPos.x = Random.Range(-2f, 2f);
			transform.position = tPos;
		}
		transform.Translate(0, 0, -_speed * Time.deltaTime, Space.World);
		transform.Rotate(rot, ang * Time.deltaTime);
	}

	/// <summary>
	/// The fish calls this by name through SendMessage when it collects the pickup. It respawns the
	/// pickup between minSpawnVal and maxSpawnVal ahead with a new spin.
	/// </summary>
	void Reset(){
		Vector3 tPos = transform.position;
			tPos.z = Random.Range(minSpawnVal, maxSpawnVal);
			tPos.x = Random.Range(-2f, 2f);
			transform.position = tPos;
		rot = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
		ang = Random.Range(-90f, 90f);

	}
}
