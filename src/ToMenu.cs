/*
 * A click loads the scene at build index 0.
 */
using UnityEngine;

public class ToMenu : MonoBehaviour {

	void OnClick () {
        Application.LoadLevel(0);
	}
}
