/*
 * On click, opens the Everyplay sharing dialog for the recorded gameplay video.
 */
using UnityEngine;

public class EveryPlayShare : MonoBehaviour {

	void OnClick() {
		EveryplayVideo.ShowShareingModal();
	}
}
