/*
 * Pulses a UI sprite and/or sprite renderer between two colors the same way as Blink. While the
 * mouse button is held, it shows the loading object, makes the sprites transparent and loads scene
 * index 1.
 */
using UnityEngine;

public class BlinkImag : MonoBehaviour {
	
	public Color color1;
	public Color color2;
	UISprite uisprite;
	public SpriteRenderer sprite;
	public float blend;
	public bool dir = true;
	public GameObject Loading;
	
	float cnt = 0f;
	
	void Awake () {
		// Loading starts hidden and must be assigned, since it is used before anything else.
		Loading.SetActive(false);
		uisprite = GetComponent<UISprite>();
		sprite = GetComponent<SpriteRenderer>();
	}
	
	// Update is called once per frame
	void Update () {
		cnt += 0.1f;
		blend = Mathf.Sin(cnt) * 0.5f + 0.5f;
		float ts = Time.timeScale;
		Time.timeScale = 1f;
		// Either renderer may be absent, so each is null-checked before its color is set.
		if(uisprite != null) {
			uisprite.color = Color.Lerp(color1, color2, blend);
		}
		if(sprite != null) {
			sprite.color = Color.Lerp(color1, color2, blend);
		}
		Time.timeScale = ts;
		if (Input.GetMouseButton (0)) 
		{
			Loading.SetActive(true);
			if(uisprite != null) {
				uisprite.color = new Color(0f, 0f, 0f, 0f);
			}
			if(sprite != null) {
				sprite.color = new Color(0f, 0f, 0f, 0f);
			}
			Application.LoadLevel (1);
		}
	}
}
