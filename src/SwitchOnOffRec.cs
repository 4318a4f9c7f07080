/*
 * Toggles gameplay video recording. The flag lives in static _rec, is saved under the PlayerPrefs
 * key Record and is pushed to EveryplayVideo.rec. Awake and OnClick set the button label and the
 * share object to match, with 0 meaning off and 1 meaning on.
 */
using UnityEngine;

public class SwitchOnOffRec : MonoBehaviour
{
    private static SwitchOnOffRec Instance;
    public GameObject share;
    public UISprite display;
    public UILabel buttonText;
    private static int _rec;

    /// <summary>
    /// Read-only to other scripts; only Awake and OnClick change the value.
    /// </summary>
    public static int rec
    {
        get { return _rec; }

    }

    private void Awake()
    {
        Instance = this;
        _rec = PlayerPrefs.GetInt("Record", 0);
        EveryplayVideo.rec = _rec;

        if (_rec == 0)
        {
            buttonText.text = "SWITCH ON RECORDING";
            share.SetActive(false);
        }
        else
        {
            buttonText.text = "SWITCH OFF RECORDING";
            share.SetActive(true);
        }
    }

    private void OnClick()
    {
        if (_rec == 0)
        {
            _rec = 1;
            buttonText.text = "SWITCH OFF RECORDING";
            share.SetActive(true);
        }
        else
        {
            _rec = 0;
            buttonText.text = "SWITCH ON RECORDING";
            share.SetActive(false);
        }
        EveryplayVideo.rec = _rec;
        PlayerPrefs.SetInt("Record", _rec);
    }
}
