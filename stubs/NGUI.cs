// Stand-in for the NGUI plug-in's widgets: they keep the text, colour and values the scripts set; a click is OnClick sent to the object.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    public Color color = Color.white;

    /// <summary>The widget on the nearest ancestor.</summary>
    public UIWidget parent
    {
        get
        {
            for (Transform t = transform.parent; t != null; t = t.parent)
                if (t.GetComponent<UIWidget>() != null) return t.GetComponent<UIWidget>();
            return null;
        }
    }
}

public class UILabel : UIWidget
{
    public string text = "";
    public int fontSize = 20;
}

public class UISprite : UIWidget
{
    public string spriteName;
}

public class UISlider : MonoBehaviour
{
    public float value;
}
