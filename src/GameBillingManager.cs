/*
 * Wraps the in-app billing plugin for coin packs and an ad-removal product, and keeps the player's
 * coin balance in PlayerPrefs. init registers the products and listeners and opens the store. A
 * successful setup triggers a product-details request, and when that finishes the store is marked
 * ready. Any coin pack already owned is consumed, and the ad flag is saved. Purchase results lead
 * to a consume call for coin packs, and a successful consume adds the pack's coins to the balance.
 * All state is static, so one flow is shared by every scene.
 */
using UnityEngine;

public static class GameBillingManager {


    /// <summary>
    /// Product ids sent to the billing plugin; each coin id is credited in
    /// OnProcessingConsumeProduct with the count in its name.
    /// </summary>
    public const string GOLD_5 = "com.tallebex.baitfish.5goldcoins";
    public const string GOLD_15 = "com.tallebex.baitfish.15goldcoins";
    public const string GOLD_50 = "com.tallebex.baitfish.50goldcoins";
    public const string GOLD_150 = "com.tallebex.baitfish.150goldcoins";
    public const string GOLD_500 = "com.tallebex.baitfish.500goldcoins";

    /// <summary>
    /// Non-consumable product; its ownership is only recorded in the "ads_removed" PlayerPrefs key,
    /// never consumed.
    /// </summary>
    public const string REMOVE_ADS = "com.tallebex.baitfish.removeadds";
	

	/// <summary>
	/// Cleared by init, so GameManager.Awake calls init once per app run.
	/// </summary>
	private static bool _firstTime = true;
	/// <summary>
	/// Set only after product details load successfully; GamePlay uses it to enable its buy
	/// buttons.
	/// </summary>
	private static bool _isInited = false;
	/// <summary>
	/// In-memory coin balance; zero also means "not yet read from PlayerPrefs" to the __gAmount
	/// getter.
	/// </summary>
	private static int _gAmount = 0;
	/// <summary>
	/// Set by purchase(SKU, shop) so the next successful consume hides _shop; it is cleared right
	/// after that.
	/// </summary>
	private static bool _toShop = false;
	private static Shop _shop;
	/// <summary>
	/// Random number from init, handed back to the caller and later only logged by Consumed.
	/// </summary>
	private static int _code;
	
	/// <summary>
	/// Key string handed to loadStore through the __base64EncodedPublicKey getter.
	/// </summary>
	private static string _base64EncodedPublicKey = "LHHAHi@MAfjpgjhF8v/A@PDE@@NB@P7@LHHABfJB@PD@0fK*@BnjFnlEK12AWcX0l5y35noBgy@K27/uCJ4f26gmXwg/kQD@n.1u/7iWcp*O14grM8qcwLb1qmSv3oaDnU/O/6nxM03JUY5G`Nap*vpKyFg.j.v5IjUcguL.PY0UE2LKy2vmw0k`cXoVfQ7je..@ERLiU*mbWTQCbq6hOnrPWM*pD1K`l8YYygFdqwVT8dlyV7fVVdnVuaKaB3CL8Fx2TYfFEw35W/4FMhmhh8*drd3I2x3VSWrmfSdDSdyMDfB@Q0@qp14x.y7BEdrhRMMbITGlk6YJ@am6@76Pm/`.WtsLitG/@3jNwLX1eR/RcjXGUCI3huf7Mfgh4xgjAvHC@P@A";
    /// <summary>
    /// The getter rebuilds the string one character at a time and returns that copy.
    /// </summary>
    private static string __base64EncodedPublicKey {
        get {
            string key = string.Empty;
            for (int i = 0; i < _base64EncodedPublicKey.Length; i++) {
                key += System.Char.ToString(_base64EncodedPublicKey[i]);
            }
            return key;
        } set {
            __base64EncodedPublicKey = _base64EncodedPublicKey;
        }
    }
	
	/// <summary>
	/// Products and listeners must be registered before loadStore, because setup completion fires
	/// OnBillingConnected. The return value is a random code in the range 1000 to 4999, since the
	/// integer Random.Range excludes its upper bound.
	/// </summary>
	public static int init () {
		firstTime = false;

        AndroidInAppPurchaseManager.instance.addProduct(GOLD_5);
        AndroidInAppPurchaseManager.instance.addProduct(GOLD_15);
        AndroidInAppPurchaseManager.instance.addProduct(GOLD_50);
        AndroidInAppPurchaseManager.instance.addProduct(GOLD_150);
        AndroidInAppPurchaseManager.instance.addProduct(GOLD_500);

		AndroidInAppPurchaseManager.instance.addEventListener("on_product_purchased", OnProductPurchased);
        AndroidInAppPurchaseManager.instance.addEventListener("on_product_consumed", OnProductConsumed);
        AndroidInAppPurchaseManager.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);

		// Starts the asynchronous store connection; the result arrives later as
		// "on_billing_setup_finished".
		AndroidInAppPurchaseManager.instance.loadStore(__base64EncodedPublicKey);
		
		_code = Random.Range(1000, 5000);
		return _code;
	}
	
	/// <summary>
	/// Logs the given value next to the stored code and adds one coin through the additive
	/// __gAmount setter.
	/// </summary>
	public static void Consumed(int val) {
		Debug.Log(val + "    " + _code);
		__gAmount = 1;
	}

    /// <summary>
    /// Takes the constant's name, not the product id: for example, "GOLD_15" buys the GOLD_15 id.
    /// Any other string starts no purchase. The shop reference is kept so a later consume can close
    /// it.
    /// </summary>
    public static void purchase(string SKU, Shop shop) {
        _toShop = true;
        _shop = shop;

        switch (SKU) {
            case "GOLD_5":
                AndroidInAppPurchaseManager.instance.purchase(GOLD_5);
                break;
            case "GOLD_15":
                AndroidInAppPurchaseManager.instance.purchase(GOLD_15);
                break;
            case "GOLD_50":
                AndroidInAppPurchaseManager.instance.purchase(GOLD_50);
                break;
            case "GOLD_150":
                AndroidInAppPurchaseManager.instance.purchase(GOLD_150);
                break;
            case "GOLD_500":
                AndroidInAppPurchaseManager.instance.purchase(GOLD_500);
                break;
            // The ad-removal product is only bought if the inventory does not already show it as
            // owned.
            case "REMOVE_ADS":
                if (!AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(REMOVE_ADS)) {
                    AndroidInAppPurchaseManager.instance.purchase(REMOVE_ADS);
                }
                break;
        }
    }

    /// <summary>
    /// Takes a real product id and forwards it to the plugin without checks.
    /// </summary>
    public static void purchase(string SKU) {
        AndroidInAppPurchaseManager.instance.purchase(SKU);
    }

    public static void consume(string SKU) {
            AndroidInAppPurchaseManager.instance.consume(SKU);
    }

    /// <summary>
    /// Negative values are ignored. Otherwise the value is subtracted through the setter and
    /// clamped at zero: with 10 coins, UseGold(4) leaves 6 and UseGold(15) leaves 0.
    /// </summary>
    public static void UseGold(int val){
		if (val < 0) {
			return;
		}
		__gAmount = val * -1;
	}
	
	public static bool isInited {
		get { return _isInited; }
	}
	
	public static bool firstTime {
		get {return _firstTime;}
        private set{ _firstTime = value; }
	}
	
	/// <summary>
	/// Read-only view of the balance; it goes through the lazy-loading getter.
	/// </summary>
	public static int gAmount {
		get { return __gAmount; }
	}

	/// <summary>
	/// The setter adds its value to the balance rather than replacing it, floors the result at
	/// zero, and saves it to "gold_coins". Assigning 5 to a balance of 10 gives 15.
	/// </summary>
	private static int __gAmount {
		set {  _gAmount += value;
            if (_gAmount < 0)
                _gAmount = 0;
            PlayerPrefs.SetInt("gold_coins", _gAmount);
            Debug.Log("Setter - __gAmount = " + _gAmount);
        }
		get { 
			// A zero balance is reloaded from PlayerPrefs, so the saved value appears on first
			// read.
			if (_gAmount == 0) {
				_gAmount = PlayerPrefs.GetInt("gold_coins", 0);
			}
			if (_gAmount < 0) 
				_gAmount = 0;
			return _gAmount;
		
		}
	}

    /// <summary>
    /// Returns the store's price text, or an empty string when the product details have not loaded.
    /// </summary>
    public static string GetProductPrice(string sku) {
        GoogleProductTemplate prod = AndroidInAppPurchaseManager.instance.inventory.GetProductDetails(sku);
        if (prod != null) {
            return prod.price;
        }
        return string.Empty;
    }

    /// <summary>
    /// Coin packs are consumed straight away so they can be bought again, and the coins are only
    /// granted in the consume callback. Ad removal is just flagged in PlayerPrefs.
    /// </summary>
    private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
        switch (purchase.SKU) {
            case GOLD_5:
                consume(GOLD_5);
                break;
            case GOLD_15:
                consume(GOLD_15);
                break;
            case GOLD_50:
                consume(GOLD_50);
                break;
            case GOLD_150:
                consume(GOLD_150);
                break;
            case GOLD_500:
                consume(GOLD_500);
                break;
            case REMOVE_ADS:
                PlayerPrefs.SetInt("ads_removed", 1);
                break;
        }
    }

    /// <summary>
    /// Adds the pack's coin count through the additive setter, closes the shop if a shop purchase
    /// started this, and then writes the new total to GameData's own key.
    /// </summary>
    private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
        switch (purchase.SKU) {
            case GOLD_5:
                __gAmount = 5;
                break;
            case GOLD_15:
                __gAmount = 15;
                break;
            case GOLD_50:
                __gAmount = 50;
                break;
            case GOLD_150:
                __gAmount = 150;
                break;
            case GOLD_500:
                __gAmount = 500;
                break;
        }
        if (_toShop) {
            _toShop = false;
            _shop.Hide();
        }

        // GameData.AddCoins stores the value it receives as a total, so the full balance is
        // passed, not the pack size.
        GameData.AddCoins(__gAmount);
    }

    /// <summary>
    /// Only a success continues the purchase flow; failures are just logged.
    /// </summary>
    private static void OnProductPurchased(CEvent e) {
        BillingResult result = e.data as BillingResult;
        if (result.isSuccess) {
            OnProcessingPurchasedProduct(result.purchase);
        } else {

        }
        Debug.Log("Purchased Responce: " + result.response + " " + result.message);
    }

    /// <summary>
    /// Only a successful consume grants coins; the result is logged either way.
    /// </summary>
    private static void OnProductConsumed(CEvent e) {
        BillingResult result = e.data as BillingResult;
        if (result.isSuccess) {
            OnProcessingConsumeProduct(result.purchase);
        } else {

        }

        Debug.Log("Cousume Responce: " + result.response + " " + result.message);
    }

    private static void OnBillingConnected(CEvent e) {
        BillingResult result = e.data as BillingResult;
        // The listener is removed first so this handler runs once per setup.
        AndroidInAppPurchaseManager.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);

        if (result.isSuccess) {
            //Store connection is Successful. Next we loading product and customer purchasing details
            AndroidInAppPurchaseManager.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
            // Product details and owned purchases arrive as "on_retrieve_produc_finished", which
            // OnRetriveProductsFinised handles.
            AndroidInAppPurchaseManager.instance.retrieveProducDetails();
        } else {
            AndroidMessage.Create("Connection Responce", "Fail to sign in.Please check your network connection and try again.");
            Debug.Log("Connection Responce: " + "Fail to sign in.Please check your network connection and try again.");
        }
    }

    /// <summary>
    /// On success it consumes coin packs left unconsumed, marks billing ready, and syncs the ad
    /// flag with the inventory. It then refreshes the shop price labels, which could only show
    /// empty strings before the details arrived.
    /// </summary>
    private static void OnRetriveProductsFinised(CEvent e) {
        BillingResult result = e.data as BillingResult;
        AndroidInAppPurchaseManager.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);

        if (result.isSuccess) {
            UpdateStoreData();
            _isInited = true;
            if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(REMOVE_ADS)) {
                PlayerPrefs.SetInt("ads_removed", 1);
            } else {
                PlayerPrefs.SetInt("ads_removed", 0);
            }

            GameManager.Instance.InitPrices();
        } else {
            AndroidMessage.Create("Connection Responce", "Fail to sign in.Please check your network connection and try again.");
        }
    }

    /// <summary>
    /// Each coin pack the inventory lists as owned is consumed, and the consume callback then
    /// credits its coins.
    /// </summary>
    private static void UpdateStoreData() {
        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(GOLD_5)) {
            consume(GOLD_5);
        }

        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(GOLD_15)) {
            consume(GOLD_15);
        }

        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(GOLD_50)) {
            consume(GOLD_50);
        }

        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(GOLD_150)) {
            consume(GOLD_150);
        }

        if (AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased(GOLD_500)) {
            consume(GOLD_500);
        }

    }
	
	
}
