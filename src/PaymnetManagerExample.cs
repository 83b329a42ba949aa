using UnityEngine;

/// <summary>
/// Buys the coin, diamond and key packs (and the free pass) through the platform's store and
/// grants what was bought. init() creates the store (InAppPurchaseManagerGoogle on Android),
/// registers the products, loads it and listens to its purchase events. A bought pack adds the
/// amount its panel shows and calls that panel's ReceivePurchase; a failed one calls its
/// CancelPurchase.
/// </summary>
public static class PaymnetManagerExample
{
	private static readonly string[] PRODUCTS_IDS = {
		"hoh_get_coins_1", "hoh_get_coins_2", "hoh_get_coins_3", "hoh_get_coins_4",
		"hoh_get_diamonds_1", "hoh_get_diamonds_2", "hoh_get_diamonds_3", "hoh_get_diamonds_4",
		"hoh_get_keys_1", "hoh_get_keys_2", "hoh_get_keys_3", "hoh_get_keys_4",
		"hoh_free_pass", "hoh_extra_energy", "hoh_energy_remove" };

	// The amounts the panels show for packs 1 to 4.
	private static readonly int[] COINS_PACKS = { 1000, 5000, 20000, 40000 };
	private static readonly int[] DIAMONDS_PACKS = { 10, 50, 200, 400 };
	private static readonly int[] KEYS_PACKS = { 10, 50, 200, 400 };

	private static InAppPurchaseManager m_oStore = null;

	// The store's failure event may not name the product, so the one asked for is kept here.
	private static string m_sProductBuying = string.Empty;

	public static void init()
	{
		InAppPurchaseManager oStore = InAppPurchaseManager.instance;
		if(oStore == null)
		{
			// This platform's store (Android), made once and kept across scenes.
			GameObject oStoreObject = new GameObject("InAppPurchaseManager");
			Object.DontDestroyOnLoad(oStoreObject);
			oStore = oStoreObject.AddComponent<InAppPurchaseManagerGoogle>();
		}
		if(oStore == m_oStore)
			return;

		// A store made again (its object was destroyed) replaces the old one, which stops being heard.
		if((object)m_oStore != null)
		{
			m_oStore.removeEventListener(InAppPurchaseManager.PRODUCT_BOUGHT, OnProductBought);
			m_oStore.removeEventListener(InAppPurchaseManager.TRANSACTION_FAILED, OnTransactionFailed);
		}
		m_oStore = oStore;
		foreach(string sId in PRODUCTS_IDS)
		{
			m_oStore.addProductId(sId);
		}
		m_oStore.addEventListener(InAppPurchaseManager.PRODUCT_BOUGHT, OnProductBought);
		m_oStore.addEventListener(InAppPurchaseManager.TRANSACTION_FAILED, OnTransactionFailed);
		m_oStore.loadStore();
	}

	public static void buyItem(string _sProductId)
	{
		init();
		m_sProductBuying = _sProductId;
		m_oStore.buyProduct(_sProductId);
	}

	private static void OnProductBought(CEvent _oEvent)
	{
		IOSStoreKitResponce oResponce = _oEvent.data as IOSStoreKitResponce;
		string sProductId = (oResponce != null && !string.IsNullOrEmpty(oResponce.productIdentifier)) ? oResponce.productIdentifier : m_sProductBuying;
		m_sProductBuying = string.Empty;
		Debug.Log("PaymnetManagerExample - bought " + sProductId);

		PlayerData oPlayerData = DataCache.getPlayerData();
		int iPack = GetPackIndex(sProductId);

		if(sProductId.StartsWith("hoh_get_coins_") && iPack >= 0)
		{
			oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS, COINS_PACKS[iPack]);
			oPlayerData.SaveData();
			ConsumeProduct(sProductId);
			if(DataCache.getCoinsPanel() != null)
				DataCache.getCoinsPanel().ReceivePurchase();
		}
		else if(sProductId.StartsWith("hoh_get_diamonds_") && iPack >= 0)
		{
			oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, DIAMONDS_PACKS[iPack]);
			oPlayerData.SaveData();
			ConsumeProduct(sProductId);
			if(DataCache.getDiamondsPanel() != null)
				DataCache.getDiamondsPanel().ReceivePurchase();
		}
		else if(sProductId.StartsWith("hoh_get_keys_") && iPack >= 0)
		{
			oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_KEYS, KEYS_PACKS[iPack]);
			oPlayerData.SaveData();
			ConsumeProduct(sProductId);
			if(DataCache.getKeysPanel() != null)
				DataCache.getKeysPanel().ReceivePurchase();
		}
		else
		{
			// The one-time products. InAppPurchaseManagerGoogle grants them only when the store
			// lists them as owned (store load, restore), so a new purchase is granted here the same
			// way.
			switch(sProductId)
			{
			case "hoh_free_pass":
				oPlayerData.SetAttribValue(DEFS.ATTRIBS.FREE_STARS_PASS, 1);
				oPlayerData.SaveData();
				break;
			case "hoh_extra_energy":
				oPlayerData.SetAttribValue(DEFS.ATTRIBS.EXTRA_ENERGY_PURCHASE, 1);
				oPlayerData.SetAttribValue(DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY, 20);
				TimeController.refillEnergy();
				oPlayerData.SaveData();
				break;
			case "hoh_energy_remove":
				oPlayerData.SetAttribValue(DEFS.ATTRIBS.ENERGY_REMOVE, 1);
				oPlayerData.SaveData();
				DataCache.m_bEnergyRemove = true;
				break;
			}
		}
	}

	/// <summary>
	/// Unlocks the panel that asked, so it can be tried again. Nothing is granted.
	/// </summary>
	private static void OnTransactionFailed(CEvent _oEvent)
	{
		IOSStoreKitResponce oResponce = _oEvent.data as IOSStoreKitResponce;
		string sProductId = (oResponce != null && !string.IsNullOrEmpty(oResponce.productIdentifier)) ? oResponce.productIdentifier : m_sProductBuying;
		m_sProductBuying = string.Empty;
		// The one-time products bought straight from the store (the shop panel) are not named here.
		Debug.Log("PaymnetManagerExample - purchase " + (sProductId.Length > 0 ? "of " + sProductId + " " : string.Empty) + "failed: " + (oResponce != null ? oResponce.error : string.Empty));

		if(sProductId.StartsWith("hoh_get_coins_"))
		{
			if(DataCache.getCoinsPanel() != null)
				DataCache.getCoinsPanel().CancelPurchase();
		}
		else if(sProductId.StartsWith("hoh_get_diamonds_"))
		{
			if(DataCache.getDiamondsPanel() != null)
				DataCache.getDiamondsPanel().CancelPurchase();
		}
		else if(sProductId.StartsWith("hoh_get_keys_"))
		{
			if(DataCache.getKeysPanel() != null)
				DataCache.getKeysPanel().CancelPurchase();
		}
	}

	/// <summary>
	/// "hoh_get_coins_3" gives 2; -1 when the id has no pack number 1 to 4.
	/// </summary>
	private static int GetPackIndex(string _sProductId)
	{
		int iPack;
		if(int.TryParse(_sProductId.Substring(_sProductId.LastIndexOf('_') + 1), out iPack) && iPack >= 1 && iPack <= 4)
			return iPack - 1;
		return -1;
	}

	/// <summary>
	/// Google Play keeps a bought pack owned until it is consumed, so it can be bought again.
	/// </summary>
	private static void ConsumeProduct(string _sProductId)
	{
		if(Application.platform == RuntimePlatform.Android)
			GoogleIAB.consumeProduct(_sProductId);
	}
}
