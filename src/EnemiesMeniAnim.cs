/*
 * Menu intro that runs once animate is true. It slides the object along z to endPos, then winds
 * Time.timeScale down to zero while fading the logo to white and enabling the text. After that, or
 * immediately if the game was played before, a click loads scene 1.
 */
using UnityEngine;

public class EnemiesMeniAnim : MonoBehaviour {
	public SpriteRenderer Logo;
	public UILabel text;

	public Vector3 startPos;
	public Vector3 endPos;
	Vector3 pos = Vector3.zero;
	public bool animate;
	float speed = 1f;
	bool inputActive;

	private int firsPlay;
	// Use this for initialization

	void Awake () {
		Logo.color = new Color(0, 0, 0, 0);
		text.color = Logo.color;
	}

	void Start () {
		pos = startPos;
		transform.position = pos;
		Logo.color = new Color(0, 0, 0, 0);
		text.color = Logo.color;
		firsPlay = PlayerPrefs.GetInt("FirstPlay", 1);
	}
	
	// Update is called once per frame
	void Update () {
		if(!animate) return;
		if(transform.position.z > endPos.z) {
			pos = transform.position;
			pos.z -= 6.2f * Time.deltaTime;
			transform.position = pos;
		} else {
		/*zavrsio anim*/
			/*blue ekrann i slova*/
			speed -= Time.deltaTime * 20f;
			if(speed < 0.15f) speed = 0f;
			Time.timeScale = speed;
			Logo.color = Color.Lerp(Logo.color, Color.white, 1f - speed);
			if(speed == 0f) { 
				text.enabled = true;
			}
			if(speed < 0.1f) {
				inputActive = true;
			}
		}

		// FirstPlay defaults to 1 and is written as 0 once input becomes active, so later visits
		// allow clicking right away.
		if (firsPlay == 0) {
						inputActive = true;
				}

		if(inputActive) {
			PlayerPrefs.SetInt("FirstPlay", 0);
			if(Input.GetMouseButtonDown(0)) {
				Application.LoadLevel(1);
			}
		}
	}
}
