using UnityEngine;

public class FPSDisplay : MonoBehaviour {

	public static int frames = 0;

	public UILabel label;
	static int _fps;
	public bool show = true;

	public static int FPS {
		get {
			return _fps;
		}
	}
	// Use this for initialization
	void Start () {
		// Samples once a second, so FPS holds the frames counted over the last second.
		InvokeRepeating("GetFPS", 1f, 1f);
	}
	
	// Update is called once per frame
	void Update () {
		frames++;
	}

	void GetFPS() {
		if(show) {
			label.text = "FPS: " + frames;
		}
		_fps = frames;
		// The count restarts after each sample.
		frames = 0;
	}
}
