/*
 * Stores a coin total under the "GoldAmount" PlayerPrefs key and a coin-boost flag under
 * "coins_boost".
 */
using UnityEngine;

public class GameData
{
	private static int _gCnt = 0;
	
	public GameData ()
	{
	}
	
	public static int gold {
		get { 
		if (PlayerPrefs.HasKey("GoldAmount")) {
				return PlayerPrefs.GetInt("GoldAmount");
		
		
		
		}
		else return 0;
			
		}
	}
	
	public static void AddCoins (int amount)
	{
		// Overwrites the saved value with the given amount rather than adding to it.
		PlayerPrefs.SetInt("GoldAmount", amount);
	}
    public static void EnableCoinsBoost() {
        PlayerPrefs.SetInt("coins_boost", 1);
    }

    public static bool IsBoostPurchased {
        get {
            // Only the key's existence matters, so any stored value counts as purchased.
            if (PlayerPrefs.HasKey("coins_boost"))
                return true;
            else
                return false;

        }
    }
}
