// Stand-in for Unibill's Unibiller: a store that answers unpaid unless a test initialises it or completes a purchase.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Unibiller
{
    public static event Action<PurchasableItem> onPurchaseComplete;

    private static readonly Dictionary<string, PurchasableItem> _products = new Dictionary<string, PurchasableItem>();
    private static readonly Dictionary<string, int> _purchaseCounts = new Dictionary<string, int>();

    public static bool Initialised { get; private set; }

    // Test side: the product last asked for through initiatePurchase, still waiting for the store.
    public static string PendingPurchase { get; private set; }

    // Test side: how many times a restore was asked for.
    public static int RestoresRequested { get; private set; }

    public static int GetPurchaseCount(string id)
    {
        int count;
        return _purchaseCounts.TryGetValue(id, out count) ? count : 0;
    }

    public static PurchasableItem GetPurchasableItemById(string id)
    {
        PurchasableItem item;
        return _products.TryGetValue(id, out item) ? item : null;
    }

    // Only asks the store; the purchase completes when a test completes it.
    public static void initiatePurchase(string id, string payload)
    {
        if (Initialised && _products.ContainsKey(id))
        {
            PendingPurchase = id;
            Debug.Log("Billing: purchase of " + id + " asked for");
        }
    }

    // Restores nothing: no store here holds earlier purchases.
    public static void restoreTransactions()
    {
        RestoresRequested++;
        Debug.Log("Billing: restore asked for");
    }

    // Test side: the store comes up knowing these products.
    public static void Initialise(params PurchasableItem[] products)
    {
        foreach (var product in products)
        {
            _products[product.Id] = product;
        }
        Initialised = true;
    }

    // Test side: the store completes a purchase of a known product.
    public static void CompletePurchase(string id)
    {
        var item = GetPurchasableItemById(id);
        if (item == null)
        {
            throw new ArgumentException("Unknown product: " + id);
        }
        _purchaseCounts[id] = GetPurchaseCount(id) + 1;
        if (PendingPurchase == id)
        {
            PendingPurchase = null;
        }
        if (onPurchaseComplete != null)
        {
            onPurchaseComplete(item);
        }
    }

    // Test side: forgets products, purchases, requests and handlers.
    public static void Reset()
    {
        _products.Clear();
        _purchaseCounts.Clear();
        Initialised = false;
        PendingPurchase = null;
        RestoresRequested = 0;
        onPurchaseComplete = null;
    }
}
