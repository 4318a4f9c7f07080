/*
 * Spawns enemy formations. Init schedules Instatiate one second later; that picks a formation
 * group different from the last, instantiates a random prefab from it and plays a random enemy
 * sound. Pouse clears the Active flag that Enemy.Update checks before moving. Awake sets the
 * static instance and resets timeScale to 1.
 */
using UnityEngine;

public class EnemyManager : MonoBehaviour {

	public static EnemyManager Instance;
	public GameObject[] formationsLeft;
	public GameObject[] formationsReight;
	public GameObject[] formationsCenter;
	public Vector3 InstatiatePosition;
	public Vector3 InstatiatePosition1;
	int formType;
	bool active = true;
	public AudioClip[] enemySnds;
	public static bool Active{
		get {
			return Instance.active;
		}
	}
	// Use this for initialization
	public static void Init () {
		// Invoke looks the method up by its name string, so Instatiate must keep that exact name.
		Instance.Invoke("Instatiate", 1f);
	}

	public static void Pouse () {
		Instance.active = false;
	}

	void Instatiate () {
		int val = 0;
		// Rerolls until the group differs from the previous one, so no group spawns twice in a
		// row. formType starts at 0, so the first spawn comes from group 1 or 2.
		do {
			val = Random.Range(0, 3);
		} while (val == formType);
		formType = val;
		switch (formType) {
		case 0 : int valL = Random.Range(0, formationsLeft.Length); 
			// Side prefabs 0–2 spawn at InstatiatePosition1 only once the score is above 10.
			// Before that, prefab 3 at InstatiatePosition spawns instead, so each side array needs
			// at least four entries.
			if(valL < 3) {
				if(Fish.score > 10) {
					Instantiate(formationsLeft[valL], InstatiatePosition1, Quaternion.identity);
				} else {
					Instantiate(formationsLeft[3], InstatiatePosition, Quaternion.identity);
				}
			} else
				Instantiate(formationsLeft[valL], InstatiatePosition, Quaternion.identity);
			break;
		case 1 : int valR = Random.Range(0, formationsReight.Length); 
			if(valR < 3) {
				if(Fish.score > 10) {
					Instantiate(formationsReight[valR], InstatiatePosition1, Quaternion.identity);
				} else {
					Instantiate(formationsReight[3], InstatiatePosition, Quaternion.identity);
				}
			} else
				Instantiate(formationsReight[valR], InstatiatePosition, Quaternion.identity);
			break;
		case 2 : int valC = Random.Range(0, formationsCenter.Length); 
			Instantiate(formationsCenter[valC], InstatiatePosition, Quaternion.identity);
			break;
		}
		int idx = Random.Range(0, enemySnds.Length);
		AudioSource.PlayClipAtPoint(enemySnds[idx], Vector3.zero, Random.Range(0.1f, 0.4f));
	}
	
	void Awake () {
		Instance = this;
		// Puts time back at normal speed, since other scripts change Time.timeScale.
		Time.timeScale = 1f;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
