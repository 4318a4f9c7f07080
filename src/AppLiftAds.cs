/*
 * Starts the AppLift ad SDK on Start and shows an interstitial at once when showOnStart is set.
 */
using UnityEngine;

public class AppLiftAds : MonoBehaviour {
    public bool showOnStart;
	// Use this for initialization
	void Start () {
        
        AppLift.AppBrain.Init();
        if(showOnStart)
        {
            ShowInterstitial();
        }
	}
	
	public static void ShowInterstitial()
	{
		AppLift.AppBrain.GetAds().ShowInterstitial(false);
	}
}
