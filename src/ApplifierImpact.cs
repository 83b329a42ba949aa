using UnityEngine;

/// <summary>
/// The rewarded-video controller. There is no ad network here: a video is always available and
/// completes at once, and the panel that asked then gets its ApplifierImpactVideoCompleted().
/// </summary>
public class ApplifierImpact : MonoBehaviour
{
	void Awake()
	{
		DataCache.SetApplifierController(this);
	}

	public bool CampaignAvailable()
	{
		return true;
	}

	public void ViewCoinsAd()
	{
		Debug.Log("ApplifierImpact - coins video completed");
		if(DataCache.getCoinsPanel() != null)
			DataCache.getCoinsPanel().ApplifierImpactVideoCompleted();
	}

	public void ViewDiamondAd()
	{
		Debug.Log("ApplifierImpact - diamond video completed");
		if(DataCache.getDiamondsPanel() != null)
			DataCache.getDiamondsPanel().ApplifierImpactVideoCompleted();
	}

	public void ViewEnergyAd()
	{
		Debug.Log("ApplifierImpact - energy video completed");
		if(DataCache.getRefillEnergyPanel() != null)
			DataCache.getRefillEnergyPanel().ApplifierImpactVideoCompleted();
	}

	public void ViewKeyAd()
	{
		Debug.Log("ApplifierImpact - key video completed");
		if(DataCache.getKeysPanel() != null)
			DataCache.getKeysPanel().ApplifierImpactVideoCompleted();
	}
}
