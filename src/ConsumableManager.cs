/*
 * Unlocks pickups as Fish.score rises. Awake collects and hides every child. Start enables the
 * tiers already reached by a score that is set before it runs. Update enables a tier when the
 * score lands exactly on its threshold. Gold is reachable through a static accessor and reappears
 * at fixed milestones. The child order defines the tiers, so at least ten children are expected.
 */
using UnityEngine;
using System.Collections.Generic;

public class ConsumableManager : MonoBehaviour {
	
	static ConsumableManager _instance;
	public List<Transform> foodList = new List<Transform>();
	public GameObject burnFatTablet;
	public GameObject gold;
	int lastScore;

	int gCnt = 50;

	/// <summary>
	/// Reads the instance stored in Awake, so it is only valid after this component has awoken.
	/// </summary>
	public static GameObject GetObj(){
		return _instance.gold;
	}
	
	void Awake () {
		_instance = this;
		// Iterating a Transform visits its direct children in hierarchy order, which fixes
		// foodList indices 0–9.
		foreach(Transform tranf in transform) {
			tranf.gameObject.SetActive(false);
			foodList.Add(tranf);
		}
		burnFatTablet.SetActive(false);
	}

	/// <summary>
	/// Catch-up for a score that is already above zero. For example, a score of 30 enables items
	/// 0–5 and the burn-fat tablet. Gold is not enabled here.
	/// </summary>
	void Start(){
		if(Fish.score >= 5){
			foodList[0].gameObject.SetActive(true);
			foodList[1].gameObject.SetActive(true);
		}
		if(Fish.score >= 10){
			foodList[2].gameObject.SetActive(true);
			foodList[3].gameObject.SetActive(true);
		}
		if(Fish.score >= 15){
			foodList[4].gameObject.SetActive(true);
			burnFatTablet.SetActive(true);
		}
		if(Fish.score >= 25){
			foodList[5].gameObject.SetActive(true);
		}
		if(Fish.score >= 40){
			foodList[6].gameObject.SetActive(true);
		}
		if(Fish.score >= 60){
			foodList[7].gameObject.SetActive(true);
		}
		if(Fish.score >= 80){
			foodList[8].gameObject.SetActive(true);
		}
		if(Fish.score >= 100){
			foodList[9].gameObject.SetActive(true);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Only exact values match, and lastScore stops the switch from re-running while the score
		// is unchanged. Each tier turns on as the score steps onto it one point at a time.
		if(lastScore != Fish.score) {
			switch(Fish.score) {
			case 5:
				foodList[0].gameObject.SetActive(true);
				foodList[1].gameObject.SetActive(true);
				break;
			case 10:
				foodList[2].gameObject.SetActive(true);
				foodList[3].gameObject.SetActive(true);
				break;
			case 15:
				foodList[4].gameObject.SetActive(true);
				burnFatTablet.SetActive(true);
				break;
			case 25:
				foodList[5].gameObject.SetActive(true);
				break;
			case 40:
				foodList[6].gameObject.SetActive(true);
				break;
			case 50:
				gold.SetActive(true);
				break;
			case 60:
				foodList[7].gameObject.SetActive(true);
				break;
			case 80:
				foodList[8].gameObject.SetActive(true);
				break;
			case 100:
				foodList[9].gameObject.SetActive(true);
				gold.SetActive(true);
				break;
			case 150:
				gold.SetActive(true);
				break;
			case 200:
				gold.SetActive(true);
				break;
			case 250:
				gold.SetActive(true);
				break;
			case 300:
				gold.SetActive(true);
				break;
			}
			lastScore = Fish.score;
		}
	}
}
