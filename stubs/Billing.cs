// Stand-in for the Android in-app billing plug-in: answers on a later frame; a purchase is unpaid unless a test's own call made the store pay.
using System;
using System.Collections.Generic;
using UnityEngine;

public class CEvent
{
    public string name;
    public object data;
}

public delegate void EventHandlerFunction();
public delegate void DataEventHandlerFunction(CEvent e);

public class EventDispatcher
{
    readonly Dictionary<string, List<Delegate>> listeners = new Dictionary<string, List<Delegate>>();

    public void addEventListener(string name, EventHandlerFunction listener) { Add(name, listener); }
    public void addEventListener(string name, DataEventHandlerFunction listener) { Add(name, listener); }
    public void removeEventListener(string name, EventHandlerFunction listener) { Remove(name, listener); }
    public void removeEventListener(string name, DataEventHandlerFunction listener) { Remove(name, listener); }

    void Add(string name, Delegate listener)
    {
        if (!listeners.ContainsKey(name)) listeners[name] = new List<Delegate>();
        listeners[name].Add(listener);
    }

    void Remove(string name, Delegate listener)
    {
        if (listeners.ContainsKey(name)) listeners[name].Remove(listener);
    }

    /// <summary>Sends the event on the next frame.</summary>
    internal void DispatchLater(string name, object data)
    {
        Engine.Later(() =>
        {
            if (!listeners.ContainsKey(name)) return;
            foreach (Delegate d in listeners[name].ToArray())
                if (d is EventHandlerFunction f) f(); else ((DataEventHandlerFunction)d)(new CEvent { name = name, data = data });
        });
    }
}

public class GoogleProductTemplate
{
    public string SKU;
    public string price;
}

public class GooglePurchaseTemplate
{
    public string SKU;
}

public class BillingResult
{
    public bool isSuccess;
    public int response;
    public string message;
    public GooglePurchaseTemplate purchase;
}

public class AndroidInventory
{
    internal readonly Dictionary<string, GoogleProductTemplate> products = new Dictionary<string, GoogleProductTemplate>();
    internal readonly HashSet<string> owned = new HashSet<string>();

    public bool IsProductPurchased(string sku) { return owned.Contains(sku); }

    public GoogleProductTemplate GetProductDetails(string sku) { return products.TryGetValue(sku, out GoogleProductTemplate p) ? p : null; }
}

public class AndroidInAppPurchaseManager : EventDispatcher
{
    static readonly string[] catalogue = { "$0.99", "$1.99", "$4.99", "$9.99", "$24.99" };
    static AndroidInAppPurchaseManager _instance;
    readonly List<string> added = new List<string>();

    public static AndroidInAppPurchaseManager instance { get { return _instance ?? (_instance = new AndroidInAppPurchaseManager()); } }

    public AndroidInventory inventory = new AndroidInventory();

    /// <summary>False: every purchase answers unpaid. Only a test sets it.</summary>
    public bool StorePays;

    public void addProduct(string sku) { if (!added.Contains(sku)) added.Add(sku); }

    /// <summary>
    /// The key is ignored and setup always succeeds; the real plug-in sets up billing with Google
    /// Play, which can fail.
    /// </summary>
    public void loadStore(string base64EncodedPublicKey)
    {
        DispatchLater("on_billing_setup_finished", Result(true, null, "Setup successful."));
    }

    /// <summary>Details for the added products, priced in order from the catalogue.</summary>
    public void retrieveProducDetails()
    {
        // Prices come from a fixed list in the order products were added, not from the store: a
        // sixth product wraps to the first price.
        for (int i = 0; i < added.Count; i++)
            inventory.products[added[i]] = new GoogleProductTemplate { SKU = added[i], price = catalogue[i % catalogue.Length] };
        DispatchLater("on_retrieve_produc_finished", Result(true, null, "Inventory refresh successful."));
    }

    public void purchase(string sku)
    {
        if (StorePays) inventory.owned.Add(sku);
        Console.WriteLine("Billing: purchase " + sku + (StorePays ? ": paid" : ": not paid"));
        DispatchLater("on_product_purchased", Result(StorePays, sku, StorePays ? "Success" : "User canceled."));
    }

    public void consume(string sku)
    {
        bool owned = inventory.owned.Remove(sku);
        DispatchLater("on_product_consumed", Result(owned, sku, owned ? "Success" : "Item not owned."));
    }

    static BillingResult Result(bool ok, string sku, string message)
    {
        return new BillingResult { isSuccess = ok, response = ok ? 0 : 1, message = message, purchase = sku == null ? null : new GooglePurchaseTemplate { SKU = sku } };
    }
}

public static class AndroidMessage
{
    public static void Create(string title, string message) { Console.WriteLine("Billing: " + title + ": " + message); }
}
