/*
 * On click, plays back the most recent Everyplay recording.
 */
using UnityEngine;

public class EveryPlayWatchReplay : MonoBehaviour {

	void OnClick(){
		EveryplayVideo.PlayLastRecording();
	}
}
