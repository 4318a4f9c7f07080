/*
 * The game-over panel slides in or out each frame. SwitchOn fills in the score and best score,
 * submits a new best, plays a sound, and shows an ad on some game overs.
 */
using UnityEngine;

public class Panel : MonoBehaviour
{
    public Vector3 outPosition;
    public Vector3 inPosition;
    public UILabel txtScr;
    public UILabel txtBest;
    public GameObject VideoPanel;
    public GameObject lblNew;
    public AudioClip sound;

    public GameObject shopBtn;

    private bool _active;

    void Start () {
        transform.localPosition = outPosition;
    }

    void Update () {
        if (!_active) {
            // Lerping by deltaTime * 10 each frame covers a fixed share of the remaining distance,
            // which gives an ease-out slide.
            transform.localPosition = Vector3.Lerp(transform.localPosition, outPosition, Time.deltaTime * 10);
        } else {
			transform.localPosition = Vector3.Lerp(transform.localPosition, inPosition, Time.deltaTime * 10);
		}

    }

    public void Show() {
        _active = true;
        // Also shows the shop button, which hides itself at start.
        shopBtn.SetActive(true);
    }

    public void Hide() {
        _active = false;
    }

    public void SwitchOn() {
        if (Everyplay.SharedInstance.IsRecordingSupported()) {
            VideoPanel.SetActive(true);
        } else {
            VideoPanel.SetActive(false);
        }
		
        txtScr.text = Fish.score.ToString();
		
		int val = PlayerPrefs.GetInt("BestScore");
		// Only a score higher than the saved best is submitted to the leaderboards and saved.
		// Otherwise the old best is displayed.
		if (Fish.score > val) {
			
			if (GooglePlayConnection.state == GPConnectionState.STATE_CONNECTED) {
				
				GooglePlayManager.instance.submitScore("leaderboard_high_score", Fish.score);
			}

            lblNew.SetActive(true);
            val = Fish.score;
            PlayerPrefs.SetInt("BestScore", val);
            PlayerServices.SubmitScoreIfConnected();
		}
        txtBest.text = val.ToString();
        Invoke("PlaySnd", 0.5f);
        Show();
        Invoke("ShowBanner", 0.25f);
    }

    /// <summary>
    /// Counts game overs in PlayerPrefs. On the 3rd, an interstitial is shown; on the 6th or later,
    /// the other ad is shown and the count resets. When ads are removed, nothing is shown, and the
    /// count keeps rising without resetting.
    /// </summary>
    void ShowBanner() {
        int cnt = PlayerPrefs.GetInt("BanerCnt", 0);
        cnt++;
        if (cnt == 3) {
            if (PlayerPrefs.GetInt("ads_removed", 0) == 0) {
                AppLiftAds.ShowInterstitial();
            }
        } else if (cnt >= 6) {
            if (PlayerPrefs.GetInt("ads_removed", 0)  == 0) {
                cnt = 0;
                AdBuddizBinding.ShowAd();
            }
        }
        PlayerPrefs.SetInt("BanerCnt", cnt);
    }

    void PlaySnd() {
        AudioSource.PlayClipAtPoint(sound, Vector3.zero);
    }
}
