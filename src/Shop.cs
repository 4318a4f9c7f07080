/*
 * The coin shop panel, which slides in and out. Closing it restarts the SaveMe countdown when that
 * screen opened it; the billing manager closes it after a coin purchase.
 */
using UnityEngine;

public class Shop : MonoBehaviour
{
    public AudioClip sound;
    
    public Vector3 outPosition;
    public Vector3 inPosition;


    public SaveMe saveme;
    private bool _active;
    public float waitTime = 5;

    public void Show() {
        _active = true;
        Invoke("PlaySnd", 0.4f);
    }

    public void Hide() {
        _active = false;
        if (saveme.inShop)
            saveme.Restart();
        PlaySnd();
    }

    void Update()
    {
        Debug.Log(transform.localPosition);
        if (!_active)
        {
            // A factor of deltaTime * 15 eases the panel toward its target a bit faster than Panel
            // does.
            transform.localPosition = Vector3.Lerp(transform.localPosition, outPosition, Time.deltaTime * 15);
        }
        else
        {
            transform.localPosition = Vector3.Lerp(transform.localPosition, inPosition, Time.deltaTime * 15);
        }
    }

    void PlaySnd() {
        AudioSource.PlayClipAtPoint(sound, Vector3.zero);
    }
  
}
