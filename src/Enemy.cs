/*
 * Moves an enemy formation toward negative z at GameManager's enemy speed while EnemyManager is
 * active. It requests the next formation once it passes z 3 and destroys itself past z -4. A
 * player touching it scores a point.
 */
using UnityEngine;

public class Enemy : MonoBehaviour {

	bool state;
	void Update () {
		if (!EnemyManager.Active)
			return;
		Vector3 tPos = transform.position;
		tPos.z -= GameManager.EnemySpeed() * Time.deltaTime;
		transform.position = tPos;

		// state makes each enemy request only one spawn.
		if(tPos.z < 3f && !state) {
			EnemyManager.Init();
			state = true;
		}
		if(tPos.z < -4) {
			Destroy(gameObject);

		}

	}

	void OnTriggerEnter(Collider other) {
		if(other.gameObject.tag == "Player") {
			Fish.score ++;
			GameManager.SetNewEnemySpeed();
			// At these scores the speed raised just above is relaxed.
			if(Fish.score == 300 || Fish.score == 600 || Fish.score == 1000) {
				GameManager.RelaxEnemySpeed();
			}
			AudioSource.PlayClipAtPoint(Fish.Instance.pointSnd, Vector3.zero);
			Fish.Instance.txtScore.text = Fish.score.ToString();
		}
	}
}
