/*
 * Starts a menu enemy's child animator at a random value between 0 and 0.7 for "anim".
 */
using UnityEngine;

public class EnemyMeni : MonoBehaviour {
	
	Animator anim;
	void Start () {
		anim = transform.FindChild("Enemy2DFP").GetComponent<Animator>();
		anim.SetFloat("anim", Random.Range(0f, 0.7f));
	}
}
