/*
 * A simple coin test screen: it shows the GameData total and two buttons that buy coin packs by
 * product id once billing is ready.
 */
using UnityEngine;

public class GamePlay : MonoBehaviour {

    public GUIStyle style;

    void Awake() {
        // init is called here without the firstTime check used by GameManager.
        GameBillingManager.init();
    }

    void OnGUI() {
        GUI.Label(new Rect(10, 70, 150, 50), "Coins: " + GameData.gold.ToString(), style);

        GUI.enabled = GameBillingManager.isInited;

        if (GUI.Button(new Rect(10, 130, 150, 50), "Add Coins")) {
            GameBillingManager.purchase(GameBillingManager.GOLD_5);
        }

        if (GUI.Button(new Rect(10, 190, 150, 50), "Add Coins")) {
            GameBillingManager.purchase(GameBillingManager.GOLD_15);
        }
    }
}
