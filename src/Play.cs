/*
 * A start button that clears the saved-game marker, so the level starts a fresh game, and loads
 * Level1.
 */
using UnityEngine;

public class Play : MonoBehaviour
{
	void OnClick () {
        PlayerPrefs.SetInt("SaveMe", 0);
		Application.LoadLevel("Level1");
	}
}
