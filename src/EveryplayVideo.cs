using UnityEngine;

public static class EveryplayVideo {

	// Set by SwitchOnOffRec: 0 keeps recording off.
	public static int rec;

	/// <summary>
	/// Starts only when rec is nonzero and recording is supported; otherwise it does nothing.
	/// </summary>
	public static void StartRecording() {
		if (rec != 0 && Everyplay.SharedInstance.IsRecordingSupported()) {
			Everyplay.SharedInstance.StartRecording();
		}
	}

	public static void StopRecording() {
		if (Everyplay.SharedInstance.IsRecording()) {
			Everyplay.SharedInstance.StopRecording();
		}
	}

	public static void ShowShareingModal() {
		Everyplay.SharedInstance.ShowSharingModal();
	}

	public static void PlayLastRecording() {
		Everyplay.SharedInstance.PlayLastRecording();
	}
}
