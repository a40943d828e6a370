// Stand-in for the app stores' in-app billing SDK (the purchase plug-in the IAP manager hands purchases to).
// It keeps the product ids it is given and answers every purchase as not paid: no store, no payment.
// Only a test's own call to PayNextForTest may let the next purchase of one product succeed.
using System;
using System.Collections.Generic;

public static class StoreBilling
{
    public class Purchase
    {
        public string ProductId;
        public string OrderId;
        public string Token;
        public string PackageName;
        public bool Paid;
    }

    private static readonly List<string> products = new List<string>();
    private static readonly HashSet<string> payNext = new HashSet<string>();
    private static int orderSeq;

    public static string PackageName = "local.package";

    public static bool IsInitialized { get; private set; }

    public static void Init(IEnumerable<string> productIds)
    {
        products.Clear();
        products.AddRange(productIds);
        IsInitialized = true;
    }

    /// <summary>Buys one product; Paid stays false unless a test asked for it.</summary>
    public static Purchase Buy(string productId)
    {
        if (!IsInitialized || !products.Contains(productId))
        {
            throw new InvalidOperationException("Unknown product: " + productId);
        }
        Purchase p = new Purchase();
        p.ProductId = productId;
        p.PackageName = PackageName;
        p.Paid = payNext.Remove(productId);
        if (p.Paid)
        {
            orderSeq++;
            p.OrderId = "ORDER." + orderSeq;
            p.Token = Guid.NewGuid().ToString("N");
        }
        return p;
    }

    /// <summary>Test hook: the next Buy of this product answers paid.</summary>
    public static void PayNextForTest(string productId)
    {
        payNext.Add(productId);
    }
}
