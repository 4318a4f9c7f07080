/*
 * Scales the object uniformly by screen width divided by defScreenWidth; a 1200-pixel screen with
 * the default 800 gives a scale of 1.5.
 */
using UnityEngine;

public class ScaleRelativeToScreenSize : MonoBehaviour
{
    private float w;
    public float defScreenWidth = 800;

    void Start() {
        w = Screen.width / defScreenWidth;
        transform.localScale = new Vector3(w, w, w);
    }
}
