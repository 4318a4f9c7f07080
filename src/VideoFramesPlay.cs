/*
 * Animates a recording preview. It shows sprites game_00021 to game_00033 at 0.1 second steps,
 * then game_00020 for a one-second pause, and repeats. When recording is off, it shows the
 * disabled sprite and stops rescheduling itself.
 */
using UnityEngine;

public class VideoFramesPlay : MonoBehaviour
{
    private UISprite _sprite;
    private int _idx = 20;

    void Awake()
    {
        _sprite = GetComponent<UISprite>();
    }

    // Use this for initialization
    void Start()
    {
        Invoke("NextFrame", 0.1f);
    }

    private void NextFrame()
    {
        if (SwitchOnOffRec.rec == 0)
        {
            _sprite.spriteName = "disabled";
        }
        else
        {
            _idx++;

            if (_idx < 34)
            {
                Invoke("NextFrame", 0.1f);
            }
            else
            {
                _idx = 20;
                Invoke("NextFrame", 1f);
            }

            _sprite.spriteName = "game_000" + _idx.ToString();

        }
    }
}
