// Stand-in for the IOS Native plug-in's InAppPurchaseManager, the base of the game's InAppPurchaseManagerGoogle: the
// product ids to load, the loaded products, the store's events and the virtual store calls that the platform's store
// overrides. instance is the store of this platform: the store the game created (with AddComponent), until it is
// destroyed.
// The loaded products are a List<ProductTemplate> of the game's assembly; ProductTemplate is the game's own type (in
// src), which this project cannot name, so _products is held as an IList and products is handed out as dynamic (it
// converts to List<ProductTemplate> where the game reads it).
// Additions the game's store users need and the member list does not show: addProductId(id), IsStoreLoaded.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class InAppPurchaseManager : EventDispatcher
{
	public const string PRODUCT_BOUGHT = "product_bought";
	public const string TRANSACTION_FAILED = "transaction_failed";
	public const string RESTORE_TRANSACTION_FAILED = "restore_transaction_failed";
	public const string VERIFICATION_RESPONCE = "verification_responce";

	private static InAppPurchaseManager m_oInstance = null;

	protected bool isStoreLoaded = false;
	protected List<string> _productsIds = new List<string>();
	protected IList _products;

	public InAppPurchaseManager()
	{
		Type oProduct = FindType("ProductTemplate") ?? typeof(object);
		_products = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(oProduct));
		if (m_oInstance == null)
			m_oInstance = this;
	}

	public static InAppPurchaseManager instance
	{
		get { return m_oInstance; }
	}

	/// <summary>The products of the last inventory the store loaded (a List&lt;ProductTemplate&gt;).</summary>
	public dynamic products { get { return _products; } }

	public bool IsStoreLoaded { get { return isStoreLoaded; } }

	public void addProductId(string productId)
	{
		if (!_productsIds.Contains(productId))
			_productsIds.Add(productId);
	}

	// The platform's store overrides these; this base has no store behind it.
	public virtual void loadStore() { Debug.Log("InAppPurchaseManager: no store on this platform"); }
	public virtual void buyProduct(string productId) { Debug.Log("InAppPurchaseManager: no store on this platform"); }
	public virtual void restorePurchases() { dispatch(RESTORE_TRANSACTION_FAILED); }
	public virtual void verifyLastPurchase(string url) { }
	public virtual void onRestoreTransactionFailed(string array) { dispatch(RESTORE_TRANSACTION_FAILED); }

	private static Type FindType(string name)
	{
		foreach (System.Reflection.Assembly oAssembly in AppDomain.CurrentDomain.GetAssemblies())
		{
			Type oType = oAssembly.GetType(name, false);
			if (oType != null)
				return oType;
		}
		return null;
	}
}
