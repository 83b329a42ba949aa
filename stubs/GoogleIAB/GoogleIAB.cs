// Stand-in for prime31's GoogleIAB (Google In-App Billing plug-in). No store and no payment exist here: init answers
// that billing is supported (the licence key is neither checked nor used, and no key is made for the placeholder);
// queryInventory lists the asked products with a placeholder price and, as owned, only what a test made pay and was not
// consumed (so a restore finds nothing owned otherwise); purchaseProduct answers with purchaseFailedEvent (unpaid).
// The answers come on the next frame (see GoogleIABManager).
// Test-facing addition (not prime31 API): TestMakePurchasesSucceed.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleIAB
{
	/// <summary>ONLY FOR TESTS: while true, purchaseProduct answers purchaseSucceededEvent with a purchase of that sku
	/// instead of purchaseFailedEvent. False by default; nothing in the game or the host sets it.</summary>
	public static bool TestMakePurchasesSucceed = false;

	private static bool m_bIsInitialized = false;
	private static int m_iLastToken = 0;
	/// <summary>The skus that a test made pay and that are not consumed yet (the store's owned items).</summary>
	private static List<GooglePurchase> m_oUnconsumed = new List<GooglePurchase>();

	public static void init(string publicKey)
	{
		Debug.Log("GoogleIAB stand-in: init (no store here; billing answers unpaid)");
		m_bIsInitialized = true;
		GoogleIABManager.BillingSupported();
	}

	public static void queryInventory(string[] skus)
	{
		if (!m_bIsInitialized)
		{
			GoogleIABManager.QueryInventoryFailed("Billing is not initialized");
			return;
		}
		List<GoogleSkuInfo> oProducts = new List<GoogleSkuInfo>();
		if (skus != null)
			foreach (string sku in skus)
				oProducts.Add(new GoogleSkuInfo(sku, sku, sku, "$0.99", "990000"));
		GoogleIABManager.QueryInventorySucceeded(new List<GooglePurchase>(m_oUnconsumed), oProducts);
	}

	public static void purchaseProduct(string sku, string developerPayload = "")
	{
		if (!m_bIsInitialized)
		{
			GoogleIABManager.PurchaseFailed("Billing is not initialized");
			return;
		}
		if (!TestMakePurchasesSucceed)
		{
			GoogleIABManager.PurchaseFailed("Purchase of " + sku + " not completed: there is no payment here");
			return;
		}
		m_iLastToken++;
		GooglePurchase oPurchase = new GooglePurchase(sku, "test-purchase-" + m_iLastToken);
		m_oUnconsumed.Add(oPurchase);
		GoogleIABManager.PurchaseSucceeded(oPurchase);
	}

	public static void consumeProduct(string sku)
	{
		GooglePurchase oPurchase = m_oUnconsumed.Find(purchase => purchase.productId == sku);
		if (oPurchase == null)
		{
			GoogleIABManager.ConsumeFailed("Item not owned: " + sku);
			return;
		}
		m_oUnconsumed.Remove(oPurchase);
		GoogleIABManager.ConsumeSucceeded(oPurchase);
	}
}
