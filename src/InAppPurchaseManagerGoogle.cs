/*
 * Adapts the Google Play billing plugin to the shared purchase manager events, reusing the iOS
 * response types as payloads. Loading runs as a chain: loadStore initialises the plugin and
 * subscribes handlers, billing support triggers an inventory query, and a successful query
 * re-grants owned unlocks, consumes other owned items, rebuilds the product list, then marks the
 * store loaded and dispatches STORE_KIT_INITIALIZED. isStoreLoaded gates buying and restoring, and
 * is cleared whenever billing is unsupported or a query fails or is pending.
 */
using UnityEngine;
using System;
using System.Collections.Generic;


public class InAppPurchaseManagerGoogle : InAppPurchaseManager
{
	private const string ZALMEVEL_HOH_IAB_PUBLICKEY = "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	
	/* ResponseCode
	 *
	 * Possible response codes returned by Android
	 */
    public enum ResponseCode
    {
        BILLING_RESPONSE_RESULT_OK = 0,
        BILLING_RESPONSE_RESULT_USER_CANCELED = 1,
        BILLING_RESPONSE_RESULT_BILLING_UNAVAILABLE = 3,
        BILLING_RESPONSE_RESULT_ITEM_UNAVAILABLE = 4,
        BILLING_RESPONSE_RESULT_DEVELOPER_ERROR = 5,
        BILLING_RESPONSE_RESULT_ERROR = 6,
        BILLING_RESPONSE_RESULT_ITEM_ALREADY_OWNED = 7,
        BILLING_RESPONSE_RESULT_ITEM_NOT_OWNED = 8
    }

	/// <summary>
	/// Event name dispatched once an inventory query has rebuilt the product list.
	/// </summary>
	public const string STORE_KIT_INITIALIZED = "google_iab_initialized";
	
	
	
	public InAppPurchaseManagerGoogle():base() {

	}
	
	public override void loadStore() {
		Debug.Log("GoogleIAB - initializing");

        // Initialisation must come before the handlers below can receive anything; the store only
        // counts as loaded after the later inventory success.
        GoogleIAB.init(ZALMEVEL_HOH_IAB_PUBLICKEY);

		//generic billing events
		GoogleIABManager.billingSupportedEvent 							        += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent 						        += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent 					        += queryInventorySucceededEvent;
		GoogleIABManager.queryInventoryFailedEvent 						        += queryInventoryFailedEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent 		        += purchaseCompleteAwaitingVerificationEvent;
		
		//product managment events
		GoogleIABManager.purchaseSucceededEvent 							    += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent 								    += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent 					        += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent 						    += consumePurchaseFailedEvent;
	}
	
	public override void buyProduct(string productId) {
		// Before loading finishes, the purchase fails at once with the product id and a message
		// instead of reaching the plugin.
		if(!isStoreLoaded) {
			//dispatch store is not yet inited
			IOSStoreKitResponce responce = new IOSStoreKitResponce();
			responce.productIdentifier = productId;
			responce.error = "Google IAB not yet initialized or is not supported";
			dispatch(InAppPurchaseManager.TRANSACTION_FAILED, responce);
            // On the map screen its buttons are re-enabled and the panel closed, so the failed
            // purchase does not leave the UI waiting.
            if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
            {
                DataCache.getMapSceneController().EnableButtons();
                DataCache.getMapSceneController().ClosePanelDelayed();
            }
			return;
		}
        
        GoogleIAB.purchaseProduct(productId);
	}
	
	public override void restorePurchases() {
		
		if(!isStoreLoaded) {
			dispatch(InAppPurchaseManager.RESTORE_TRANSACTION_FAILED);
			return;
		}
		
		// Cleared until the new inventory query answers; buying is refused in the meantime, and a
		// failed query leaves it cleared.
		isStoreLoaded = false;
		
		//will not initialize store untill resumafter request is actually done.	
		GoogleIAB.queryInventory(_productsIds.ToArray());
	}
	
	public override void verifyLastPurchase(string url) {
		// The url is not used; an empty verification response is dispatched immediately.
		IOSStoreKitVerificationResponce responce = new IOSStoreKitVerificationResponce();
		dispatch(InAppPurchaseManager.VERIFICATION_RESPONCE, responce);
	}
	
	//Event Listeners
	private void billingSupportedEvent()	{
		// Billing support is the trigger for loading the catalogue for the registered product ids.
		GoogleIAB.queryInventory(_productsIds.ToArray());
	}
	
	private void billingNotSupportedEvent(string errorMessage) {
		isStoreLoaded = false;
	}

    private static Dictionary<string, int> ex;
	
	private void queryInventorySucceededEvent( List<GooglePurchase> currentPurchases, List<GoogleSkuInfo> productList ) {
		Debug.Log("GoogleIAB -queryInventorySucceededEvent. total products received: " + productList.Count );
		Debug.Log("GoogleIAB -queryInventorySucceededEvent. total products owned by user: " + currentPurchases.Count );
		
		foreach( GooglePurchase purchase in currentPurchases ) {
			Debug.Log("GoogleIAB - User owns item with sku: " + purchase.productId );

            // Only purchased items are handled; each of the three named ids sets its player
            // attribute and saves, so restoring re-grants those unlocks.
            if (purchase.purchaseState == GooglePurchase.GooglePurchaseState.Purchased)
            {
                switch (purchase.productId)
                {
                    case "hoh_free_pass":
                        {
                            DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.FREE_STARS_PASS, 1);
                            DataCache.getPlayerData().SaveData();
                        }
                        break;
                    case "hoh_extra_energy":
                        {
                            DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.EXTRA_ENERGY_PURCHASE, 1);
                            // For example, owning "hoh_extra_energy" sets total energy to 20 and
                            // refills energy before saving.
                            DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY,20);
                            TimeController.refillEnergy();
                            DataCache.getPlayerData().SaveData();
                        }
                        break;
                    case "hoh_energy_remove":
                        {
                            DataCache.getPlayerData().SetAttribValue(DEFS.ATTRIBS.ENERGY_REMOVE, 1);
                            DataCache.getPlayerData().SaveData();
                            DataCache.m_bEnergyRemove = true;
                        }
                        break;
                    default:
                        // Any other owned id is consumed, so it can be bought again.
                        GoogleIAB.consumeProduct(purchase.productId);
                        break;
                }
            }

		}
		
		// The list is rebuilt from scratch on each successful query, so restores do not duplicate
		// entries.
		_products.Clear();
		
		foreach( GoogleSkuInfo prdouct in productList ) {
			ProductTemplate p = new ProductTemplate();
			
			p.id = prdouct.productId;
			p.title = prdouct.title;
			p.description = prdouct.description;
			p.localizedPrice = prdouct.price;
			p.price = prdouct.priceAmountMicros;
			
			_products.Add(p);
			Debug.Log(prdouct.ToString()+"\n");
		}
		
		
		// Set only after products are filled in, so listeners of the event below see the full
		// list.
		isStoreLoaded = true;
		
		dispatch(STORE_KIT_INITIALIZED);
		
	}
	
	private void queryInventoryFailedEvent( string errorMessage ) {
		Debug.Log("GoogleIAB - queryInventoryFailedEvent:" + errorMessage);
		isStoreLoaded = false;
	}
	
	
	private void consumePurchaseSucceededEvent( GooglePurchase purchase ) {
		Debug.Log("GoogleIAB - consumePurchaseSucceededEvent (" + purchase.productId + ")");
	}
	
	private void consumePurchaseFailedEvent( string errorMessage ) {
		Debug.Log("GoogleIAB - consumePurchaseFailedEvent: " + errorMessage );
	}
	
	private void purchaseFailedEvent( string error ) {
		Debug.Log("GoogleIAB - purchase failed with error: " + error );
		
		IOSStoreKitResponce responce = new IOSStoreKitResponce();
		// The plugin reports only an error string here, so the product id is left empty.
		responce.productIdentifier = string.Empty;
		responce.error = error;
		dispatch(InAppPurchaseManager.TRANSACTION_FAILED, responce);
	}
	
	private void purchaseCancelled( string error ) {
		Debug.Log("GoogleIAB - purchase cancelled with error: " + error );
		
		IOSStoreKitResponce responce = new IOSStoreKitResponce();
		responce.productIdentifier = string.Empty;
		responce.error = error;
		dispatch(InAppPurchaseManager.TRANSACTION_FAILED, responce);
	}
	
	private void purchaseCompleteAwaitingVerificationEvent( string one, string two ) {
		Debug.Log("GoogleIAB - purchaseCompleteAwaitingVerificationEvent: " + one +" "+ two);
	}
	
	private void purchaseSucceededEvent(GooglePurchase transaction) {
		Debug.Log("GoogleIAB - purchased product: " + transaction + "|" +transaction.productId);
		
		IOSStoreKitResponce responce = new IOSStoreKitResponce();
		responce.productIdentifier = transaction.productId;
		// The purchase token is passed on as the receipt.
		responce.receipt = transaction.purchaseToken;
		dispatch(InAppPurchaseManager.PRODUCT_BOUGHT, responce);
	}
    public override void onRestoreTransactionFailed(string array)
    {
        // Restore failures from the plugin are forwarded as the shared restore-failed event
        // without a payload.
        dispatch(InAppPurchaseManager.RESTORE_TRANSACTION_FAILED);
    }

}
