/*
 * Applies fog settings when the level starts, and turns the fog and camera background red after
 * the fish is killed.
 */
using UnityEngine;

public class LevelRenderSettings : MonoBehaviour
{
    public float fogDensity = 0.9f;
    public float fogStartDist = 14.86f;
    public float fogEndDist = 19.93f;

    public bool AnimateColor;
    public float fogColorFrom;
    public Color fogColor;

    private bool _activate;

	// Use this for initialization
	void Start () {
        // Clears the killed flag left over from the previous run, since the level is reloaded on
        // restart.
        Fish.killed = false;
        RenderSettings.fogStartDistance = fogStartDist;
        RenderSettings.fogEndDistance = fogEndDist;
        RenderSettings.fogDensity = fogDensity;
	
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (Fish.killed) {
            // Each frame closes a deltaTime fraction of the gap to red, so the color approaches
            // red gradually instead of jumping.
            RenderSettings.fogColor = Color.Lerp(RenderSettings.fogColor, Color.red, Time.deltaTime);
            Camera.main.backgroundColor = RenderSettings.fogColor;
        } else {
            Camera.main.backgroundColor = fogColor;
        }
	
	}
}
