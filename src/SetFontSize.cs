/*
 * Sets a UILabel's font size as ceil((Screen.height / defaultScreenHeight + 1) * size), so a
 * 1200-pixel screen with size 10 gives 25.
 */
using UnityEngine;

public class SetFontSize : MonoBehaviour
{
	public int size;
    public int defaultScreenHeight = 800;

	void Start () {
		UILabel cur = gameObject.GetComponent<UILabel>();
		if (cur)
        {
			cur.fontSize = Mathf.CeilToInt(((float)Screen.height / defaultScreenHeight + 1) * size);
		}
	
	}
}
