using UnityEngine;

public class TapIconsBlink : MonoBehaviour
{
    public UISprite[] sprites;
    public Color color1;
    public Color color2;
    public float blend;

    public float speed = 15f;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // The sine is remapped to 0..1 and the two sprites fade in opposite directions. At least
        // two sprites are needed.
        blend = Mathf.Sin(Time.time * speed) * 0.5f + 0.5f;
        sprites[0].color = Color.Lerp(color1, color2, blend);
        sprites[1].color = Color.Lerp(color2, color1, blend);
    }
}
