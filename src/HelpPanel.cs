/*
 * A tutorial overlay that slides in and freezes the game by setting Time.timeScale to 0. It
 * reveals its info after 1.5 real seconds, and a press then hides it and restores time.
 */
using UnityEngine;

public class HelpPanel : MonoBehaviour
{
    public GameObject info;

    private bool poused;
    private bool active;
    private float time;
    private float outY = 1490;
    private float inY = -170;
	// Use this for initialization
	void Awake ()
    {
        transform.localPosition = new Vector3(0, outY, 0);
        info.SetActive(false);
	}
	
	// Update is called once per frame
	void Update ()
    {
	
        // Real time is used because timeScale is 0 while the panel is shown. The time > 0.1 check
        // skips the 0 that Hide writes.
        if (poused && time > 0.1f && Time.realtimeSinceStartup > time) {
            Activate();
        }
        if (active && poused && Input.GetMouseButton(0)) {
            Hide();
        }
	}

    void Activate() {
        info.SetActive(true);
        active = true;
    }

    /// <summary>
    /// Ignores repeated calls while shown. The tween ignores timescale, otherwise it could not move
    /// once time is frozen.
    /// </summary>
    public void Show() {
        if (poused)
            return;
        time = Time.realtimeSinceStartup + 1.5f;
        iTween.MoveTo(gameObject, iTween.Hash("y", inY, "time", 0.5f, "islocal", true, "easytype", iTween.EaseType.easeInOutBounce, "ignoretimescale", true));
        poused = true;
        Time.timeScale = 0;
    }

    void Hide() {
        poused = false;
        info.SetActive(false);
        time = 0;
        Debug.Log("USAO");
        // A tween time of 0 moves the panel out at once.
        iTween.MoveTo(gameObject, iTween.Hash("y", outY, "time", 0, "islocal", true, "easytype", iTween.EaseType.linear, "ignoretimescale", true));
        Time.timeScale = 1;
    }
}
