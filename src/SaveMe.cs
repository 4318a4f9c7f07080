/*
 * A timed offer to continue after death, with a slider showing the time left. If the time runs
 * out, the game-over panel opens. Tapping it pays for the continue or, when gold is short, opens
 * the shop and restarts the timer once the shop closes.
 */
using UnityEngine;

public class SaveMe : MonoBehaviour {
    public UISlider slider;
    
    public Vector3 outPosition;
    public Vector3 inPosition;

    public Shop shop;
    public Panel panel;
    public UILabel txtGold;

    public AudioClip sound;

    public float waitTime = 2.5f; 

    private float timer;
    private bool active;

    public bool inShop;

    void Start() {
        slider.value = 1;
        txtGold.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// SaveMe() reloads the level when gold is enough. Otherwise the timer stops and inShop tells
    /// Shop.Hide to call Restart.
    /// </summary>
    void OnClick() {
        if (GameManager.Instance.SaveMe()) {
            inShop = false;
            Hide();
        } else {
            active = false;
            inShop = true;
            timer = waitTime;
            shop.Show();
        }
    }

    public void Show() {
        txtGold.parent.gameObject.SetActive(true);
        txtGold.text = GameBillingManager.gAmount.ToString();
        transform.position = inPosition;
        timer = waitTime;
        active = true;
        Invoke("PlaySnd", 0.032f);
    }

    public void Hide() {
        transform.position = outPosition;
        active = false;
        slider.value = 1;
        PlaySnd();
    }

    /// <summary>
    /// Called by Shop.Hide: it shows the possibly updated balance and restarts the full wait.
    /// </summary>
    public void Restart() {
        txtGold.text = GameBillingManager.gAmount.ToString();
        timer = waitTime;
        active = true;
        inShop = false;
    }

    void Update() {
        if (active) {
            if (timer > 0) {
                timer -= Time.deltaTime;
            } else {
                Hide();
                PlayerPrefs.SetInt("SaveMe", 0);
                panel.SwitchOn();
            }
            // The slider shows the remaining fraction: with waitTime 2.5, after 1 second it reads
            // 0.6.
            slider.value = timer / waitTime;
        }
    }

    void PlaySnd() {
        AudioSource.PlayClipAtPoint(sound, Vector3.zero);
    }

}
