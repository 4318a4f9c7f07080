/*
 * A shop button hidden at start; Panel.Show shows it, and clicking it swaps the game-over panel
 * for the shop.
 */
using UnityEngine;

public class ShopButton : MonoBehaviour
{
    public Shop shop;
    public Panel panel;

	// Use this for initialization
	void Start () {
        gameObject.SetActive(false);
	}
	
	void OnClick () {
        panel.Hide();
        shop.Show();
        gameObject.SetActive(false);
	}
}
