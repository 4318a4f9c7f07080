/*
 * On click, passes the enum text of packType as the product name to GameBillingManager.purchase,
 * together with the shop.
 */
using UnityEngine;

public class BuyButton : MonoBehaviour
{
    public Shop shop;

    public GoldPack packType;

    void OnClick()
    {
        Debug.Log("BuyButton");
        GameBillingManager.purchase(packType.ToString(), shop);
    }

    public enum GoldPack
    {
        GOLD_5,
        GOLD_15,
        GOLD_50,
        GOLD_150,
        GOLD_500,
        REMOVE_ADS
    }
}
