/*
 * Runs the map shop panel. Display translates the labels for DataCache.m_eLanguageSelected, locks
 * the buttons for purchases already owned, and fades the panel in. Close fades it out and
 * deactivates it 0.3 s later. m_bCanDoSomething stops a second Close, and the coin, diamond and
 * key openers, from acting while the panel is closing. The purchase and restore buttons call
 * InAppPurchaseManager directly, and the video buttons go through the ad controller from
 * DataCache. Many handlers first call NoClose, which notifies the map scene controller through
 * ModCantClose.
 */
using UnityEngine;

public class ShopPanel : MonoBehaviour {

	/// <summary>
	/// Purchase buttons. Display disables their BoxCollider once the matching purchase is owned,
	/// and nothing in this panel enables it again.
	/// </summary>
	public GameObject m_oButtonFreepass;
	public GameObject m_oButtonEnergyExpand;
	public GameObject m_oButtonRemoveEnergy;
	/// <summary>
	/// Labels that Display fills in for the selected language.
	/// </summary>
	public GameObject m_oTextShop;
	public GameObject m_oTextCoins;
	public GameObject m_oTextDiamonds;
	public GameObject m_oTextKeys;
	public GameObject m_oTextRecover;
	public GameObject m_oTextFreePass;
	public GameObject m_oTextEnergyExpand;
	public GameObject m_oTextRemoveEnergy;

	/// <summary>
	/// Labels for the free-reward video buttons; these are translated as well.
	/// </summary>
	public GameObject m_oFreeCoin;
	public GameObject m_oFreeLife;
	public GameObject m_oFreeDiamond;
	public GameObject m_oFreeKey;

	/// <summary>
	/// True while the panel can act. Close clears it, and Start and Display set it again.
	/// </summary>
	private bool m_bCanDoSomething;

	// Use this for initialization
	void Start () {
		m_bCanDoSomething = true;
	}
	
	public void Display() {
        // The back handler moves to MAP_SHOP after a 0.1 s delay, while Close sets MAP_BASE at
        // once.
        NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.MAP_SHOP, 0.1f);
		Helpers.SetLocalPosition(this.gameObject, 0f, -27f, -1f);
		NoClose();

		// Spanish, French, German and Russian have their own strings, and any other language falls
		// back to English. The remove-energy label is in English for every case except Spanish.
		switch(DataCache.m_eLanguageSelected) {
			case SystemLanguage.Spanish:
				Helpers.SetText(m_oTextShop, "Tienda");
				Helpers.SetText(m_oTextCoins, "Monedas");
				Helpers.SetText(m_oTextDiamonds, "Diamantes");
				Helpers.SetText(m_oTextKeys, "Llaves");
				Helpers.SetText(m_oTextRecover, "Recupera tus compras");
				Helpers.SetText(m_oTextFreePass, "Consigue el pase gratis y desbloquea las restricciones de nivel");
				Helpers.SetText(m_oTextEnergyExpand, "Expande tu límite de vidas a 20!");
				Helpers.SetText(m_oFreeCoin, "Monedas Gratis");
				Helpers.SetText(m_oFreeLife, "Vida Gratis");
				Helpers.SetText(m_oFreeDiamond, "Diamante Gratis");
				Helpers.SetText(m_oFreeKey, "Llave Gratis");
                Helpers.SetText(m_oTextRemoveEnergy, "Quitar restricción energía");
				break;
			case SystemLanguage.French:
				Helpers.SetText(m_oTextShop, "Boutique");
				Helpers.SetText(m_oTextCoins, "Pièces");
				Helpers.SetText(m_oTextDiamonds, "Diamants");
				Helpers.SetText(m_oTextKeys, "Clefs");
				Helpers.SetText(m_oTextRecover, "Récupère tes achats");
				Helpers.SetText(m_oTextFreePass, "Obtiens un pass gratuit et débloque les restrictions de niveau.");
				Helpers.SetText(m_oTextEnergyExpand, "Augmente ta réserve d'énergie jusqu'à 20 !");
				Helpers.SetText(m_oFreeCoin, "Pièces gratuites");
				Helpers.SetText(m_oFreeLife, "Vie gratuit");
				Helpers.SetText(m_oFreeDiamond, "Diamant gratuit");
				Helpers.SetText(m_oFreeKey, "Clef gratuit");
                Helpers.SetText(m_oTextRemoveEnergy, "Remove energy restriction");

				break;
			case SystemLanguage.German:
				Helpers.SetText(m_oTextShop, "Geschäft");
				Helpers.SetText(m_oTextCoins, "Münzen");
				Helpers.SetText(m_oTextDiamonds, "Diamanten");
				Helpers.SetText(m_oTextKeys, "Schlüssel");
				Helpers.SetText(m_oTextRecover, "Hol dir deine Einkäufe");
				Helpers.SetText(m_oTextFreePass, "Mit dem gratis Pass kannst du alle Einschränkungen der Ebenen freistellen");
				Helpers.SetText(m_oTextEnergyExpand, "Erweitere deine Energiegrenze zu 20!");
				Helpers.SetText(m_oFreeCoin, "Gratis Münzen");
				Helpers.SetText(m_oFreeLife, "Leben gratis");
				Helpers.SetText(m_oFreeDiamond, "Diamanten gratis");
				Helpers.SetText(m_oFreeKey, "Schlüssel gratis");
                Helpers.SetText(m_oTextRemoveEnergy, "Remove energy restriction");
				break;
			case SystemLanguage.Russian:
				Helpers.SetText(m_oTextShop, "Магазин");
				Helpers.SetText(m_oTextCoins, "Монеты");
				Helpers.SetText(m_oTextDiamonds, "Бриллианты");
				Helpers.SetText(m_oTextKeys, "Ключи");
				Helpers.SetText(m_oTextRecover, "Восстанови покупки");
				Helpers.SetText(m_oTextFreePass, "Получи бесплатный ключ и сними ограничения всех уровней");
				Helpers.SetText(m_oTextEnergyExpand, "Повысь лимит энергии до 20!");
				Helpers.SetText(m_oFreeCoin, "бесплатных монет");
				Helpers.SetText(m_oFreeLife, "жизнь бесплатно");
				Helpers.SetText(m_oFreeDiamond, "бриллиант бесплатно");
				Helpers.SetText(m_oFreeKey, "Ключи бесплатно");
                Helpers.SetText(m_oTextRemoveEnergy, "Remove energy restriction");
				break;
			default:
				Helpers.SetText(m_oTextShop, "Shop");
				Helpers.SetText(m_oTextCoins, "Coins");
				Helpers.SetText(m_oTextDiamonds, "Diamonds");
				Helpers.SetText(m_oTextKeys, "Keys");
				Helpers.SetText(m_oTextRecover, "Recover your purchases");
				Helpers.SetText(m_oTextFreePass, "Get the free pass and unlock all the levels restrictions");
				Helpers.SetText(m_oTextEnergyExpand, "Expand your lives limit to 20!");
				Helpers.SetText(m_oFreeCoin, "Free Coins");
				Helpers.SetText(m_oFreeLife, "Free Life");
				Helpers.SetText(m_oFreeDiamond, "Free Diamond");
				Helpers.SetText(m_oFreeKey, "Free Key");
                Helpers.SetText(m_oTextRemoveEnergy, "Remove energy restriction");
				break;
		}

		// An attribute value above zero means the purchase is owned. The label turns green and the
		// collider is switched off, so the button can no longer be clicked.
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.FREE_STARS_PASS) > 0) {
			m_oTextFreePass.GetComponent<tk2dTextMesh> ().color = new Color(0.24f, 0.69f, 0.24f, 1f);
			m_oButtonFreepass.GetComponent<BoxCollider> ().enabled = false;
		}
		// The expand-energy purchase is also locked when DataCache.m_bEnergyRemove is set, even if
		// the player never bought it.
		if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.EXTRA_ENERGY_PURCHASE) > 0 || DataCache.m_bEnergyRemove) {
			m_oTextEnergyExpand.GetComponent<tk2dTextMesh> ().color = new Color(0.24f, 0.69f, 0.24f, 1f);
			m_oButtonEnergyExpand.GetComponent<BoxCollider> ().enabled = false;
		}
        if (DataCache.getPlayerData().GetAttribValue(DEFS.ATTRIBS.ENERGY_REMOVE) > 0) {
            m_oTextRemoveEnergy.GetComponent<tk2dTextMesh>().color = new Color(0.24f, 0.69f, 0.24f, 1f);
            m_oButtonRemoveEnergy.GetComponent<BoxCollider>().enabled = false;
        } 

		// Setting the flag again here lets a panel that was closed earlier be opened once more.
		m_bCanDoSomething = true;
		this.gameObject.SetActive(true);
		// On slow devices there is no fade-in, and the panel appears at once.
		if(!DataCache.SLOW_DEVICE) {
			Helpers.FadeInRecursive(this.gameObject);
		}
	}
	
	/// <summary>
	/// Acts only once per opening. The deactivation is delayed 0.3 s with Invoke so the fade-out
	/// can play; on slow devices the delay is still there but nothing fades.
	/// </summary>
	public void Close() {
		if(m_bCanDoSomething) {
			if(!DataCache.SLOW_DEVICE) {
				Helpers.FadeOutRecursive(this.gameObject);
			}
			Invoke("CloseItem", 0.3f);
			m_bCanDoSomething = false;
            NoodleBackHandler.setState(NoodleBackHandler.State.MAP_BASE);
        }
	}

	private void CloseItem() {
		this.gameObject.SetActive(false);
	}

	/// <summary>
	/// Passes control to the map controller's coin view and then closes. The call is ignored once
	/// the panel has started closing.
	/// </summary>
	public void OpenCoins() {
		NoClose();
		if(m_bCanDoSomething) {
			DataCache.getMapSceneController().CoinsClick();
			Close();
		}
	}

	public void OpenDiamonds() {
		NoClose();
		if(m_bCanDoSomething) {
			DataCache.getMapSceneController().DiamondsClick();
			Close();
		}
	}

	public void OpenKeys() {
		NoClose();
		if(m_bCanDoSomething) {
			DataCache.getMapSceneController().KeysClick();
			Close();
		}
	}

	/// <summary>
	/// This does not check m_bCanDoSomething or call NoClose. The purchase result is not handled
	/// here, and the panel only shows ownership again the next time Display reads the attributes.
	/// </summary>
	public void GetFreePass() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		InAppPurchaseManager.instance.buyProduct("hoh_free_pass");
	}

	public void GetExtraEnergy() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		InAppPurchaseManager.instance.buyProduct("hoh_extra_energy");
	}

	public void RecoverPurchases() {
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		InAppPurchaseManager.instance.restorePurchases();
	}

    public void GetEnergyRemoval() {
        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        InAppPurchaseManager.instance.buyProduct("hoh_energy_remove");
    }

    /// <summary>
    /// Tells the map scene controller, through ModCantClose, that the current click belongs to this
    /// panel.
    /// </summary>
    public void NoClose() {
		DataCache.getMapSceneController().ModCantClose();
	}

	/// <summary>
	/// The ad plays only when the ad controller reports a campaign is available; otherwise the
	/// click gives only the sound. The other three video handlers work the same way.
	/// </summary>
	public void ViewLifeVideo() {
		NoClose();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(DataCache.GetApplifierController().CampaignAvailable())
			DataCache.GetApplifierController().ViewEnergyAd();
	}

	public void ViewCoinVideo() {
		NoClose();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(DataCache.GetApplifierController().CampaignAvailable())
			DataCache.GetApplifierController().ViewCoinsAd();	
	}

	public void ViewKeyVideo() {
		NoClose();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(DataCache.GetApplifierController().CampaignAvailable())
			DataCache.GetApplifierController().ViewKeyAd();
	}

	public void ViewDiamondVideo() {
		NoClose();
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
		if(DataCache.GetApplifierController().CampaignAvailable())
			DataCache.GetApplifierController().ViewDiamondAd();
	}
}
