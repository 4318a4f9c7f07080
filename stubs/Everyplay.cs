// Stand-in for the Everyplay recording plug-in: recording is supported; the sharing dialog and playback print a line.
using System;

public class Everyplay
{
    static Everyplay _instance;
    bool recording, recorded;

    public static Everyplay SharedInstance { get { return _instance ?? (_instance = new Everyplay()); } }

    /// <summary>
    /// Always true in this stub, whereas the real plug-in reports whether the device can record.
    /// </summary>
    public bool IsRecordingSupported() { return true; }
    public bool IsRecording() { return recording; }

    public void StartRecording()
    {
        recording = true;
        UnityEngine.Debug.Log("Everyplay: recording");
    }

    public void StopRecording()
    {
        recording = false;
        recorded = true;
        UnityEngine.Debug.Log("Everyplay: recording stopped");
    }

    public void ShowSharingModal() { Console.WriteLine("Everyplay: sharing dialog" + (recorded ? "" : " (no recording)")); }

    public void PlayLastRecording() { Console.WriteLine("Everyplay: " + (recorded ? "playing the last recording" : "no recording to play")); }
}
