/*
 * On click, zeroes the saved "SaveMe" score, hides the shop and save-me screens and switches the
 * panel back on.
 */
using UnityEngine;

public class Close : MonoBehaviour {

	public Shop shop;
	public Panel panel;
	public SaveMe saveme;

	void OnClick(){
		PlayerPrefs.SetInt("SaveMe",0);
		shop.Hide ();
		panel.SwitchOn ();
		saveme.Hide ();
	}
}
