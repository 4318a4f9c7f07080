/*
 * Pulses a UI label between two colors by advancing a sine phase a fixed 0.1 per frame, so the
 * pulse rate follows frame rate, not elapsed time.
 */
using UnityEngine;

public class Blink : MonoBehaviour {

	public Color color1;
	public Color color2;
	UILabel label;
	public float blend;
	public bool dir = true;

	float cnt = 0f;

	void Awake () {
		label = GetComponent<UILabel>();
	}
	
	// Update is called once per frame
	void Update () {
		cnt += 0.1f;
		blend = Mathf.Sin(cnt) * 0.5f + 0.5f;
		float ts = Time.timeScale;
		Time.timeScale = 1f;
		label.color = Color.Lerp(color1, color2, blend);
		Time.timeScale = ts;
	
	}
}
