/*
 * Shows each tutorial panel once, the first time the score reaches its trigger value. Flags in
 * PlayerPrefs stop a panel from appearing again in later sessions.
 */
using UnityEngine;

public class HelpManager : MonoBehaviour
{
    public HelpPanel Food;
    public HelpPanel GreenPill;
    public HelpPanel RedPill;
    public HelpPanel BlackPill;

    private int foodHelp;
    private int greenHelp;
    private int redHelp;
    private int blackHelp;

    /// <summary>
    /// Unity calls Reset in the editor; it clears three of the four stored flags.
    /// </summary>
    void Reset() {
        PlayerPrefs.SetInt("FoodHelp", 0);
        PlayerPrefs.SetInt("GreenHelp", 0);
        PlayerPrefs.SetInt("BlackHelp", 0);
    }

    void Awake() {
        foodHelp = PlayerPrefs.GetInt("FoodHelp", 0);
        greenHelp = PlayerPrefs.GetInt("GreenHelp", 0);
        redHelp = PlayerPrefs.GetInt("RedHelp", 0);
        blackHelp = PlayerPrefs.GetInt("BlackHelp", 0);
    }
	
	// Update is called once per frame
	void Update ()
    {
        // The flag is saved before the delayed Show, so the panel is not scheduled twice while the
        // score stays at the same value.
        if (Fish.score == 5 && foodHelp == 0) {
            PlayerPrefs.SetInt("FoodHelp", 1);
            foodHelp = 1;
            Invoke("FoodHelp", 0.5f);
        }
        if (Fish.score == 15 && greenHelp == 0) {
            PlayerPrefs.SetInt("GreenHelp", 1);
            greenHelp = 1;
            Invoke("GreenHelp", 0.5f);
        }
        
        if (Fish.score == 1 && blackHelp == 0) {
            PlayerPrefs.SetInt("BlackHelp", 1);
            blackHelp = 1;
            Invoke("BlackHelp", 0.5f);
        }
	}

    void FoodHelp() {
        Food.Show();
    }

    void GreenHelp() {
        GreenPill.Show();
    }

    void RedHelp() {

    }

    void BlackHelp() {
        BlackPill.Show();
    }
}
