/*
 * Shows a panel with the stars needed to pass and the stars the player has, dimming the map behind
 * a black layer and locking map input while it is open. SetRequiredStars opens it: it counts
 * stars, sets the localized text, fades the layer to 60% black over 0.3 seconds and disables map
 * buttons and movement. CloseWindow fades the layer back out, restores input and deactivates the
 * object 0.3 seconds later.
 */
using UnityEngine;


public class StarsAccess : MonoBehaviour
{
	public GameObject m_oRequiredStarsText;
	public GameObject m_oObtainedText;
	
	public GameObject m_oTopPanel;
	public GameObject m_oBottomPanel;
	public GameObject m_oBlackLayer;
	
	public GameObject m_oStarsPanel;
	
	private int m_iTotalStars;
	
	private int m_iRequiredStars;
	
	// Use this for initialization
	void Start ()
	{
	
	}
	
	public void SetRequiredStars(int _iValue)
	{
		gameObject.SetActive(true);
			
		m_iRequiredStars = _iValue;
		m_iTotalStars = CountStars();
	
		switch(DataCache.m_eLanguageSelected)
		{
		case SystemLanguage.Spanish:
			Helpers.SetText(m_oRequiredStarsText, m_iRequiredStars + " estrellas\npara continuar");
			break;
			
		default:
			Helpers.SetText(m_oRequiredStarsText, m_iRequiredStars + " stars\nto pass");
			break;
		}
		
		Helpers.SetText(m_oObtainedText, Helpers.ProcessIntValue(m_iTotalStars));
		
		m_oBlackLayer.transform.localScale = new Vector3(300,300,300);
		m_oBlackLayer.GetComponent<tk2dSprite>().color = new Color(0,0,0,0);
		
		Go.defaultEaseType = GoEaseType.Linear;
		
		GoTween _oTween = new GoTween(m_oBlackLayer.GetComponent<tk2dSprite>(),
			0.3f, 
			new GoTweenConfig()
				.colorProp("color", new Color(0,0,0,0.6f)));
		
		Go.addTween(_oTween);
		
		if(!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeInRecursive(gameObject);
		}
		
		DataCache.getMapSceneController().DisableButtons();
		DataCache.getMapSceneController().DisableMovement();
	}
	
	/// <summary>
	/// Sums stars over levels 1 to 200 against each level's record movements: a value at or under
	/// the record earns 3, up to double earns 2, and up to triple earns 1. A value of 0 earns none.
	/// For example, record 10 and value 15 gives 2 stars.
	/// </summary>
	public static int CountStars()
	{
		PlayerData _oData = DataCache.getPlayerData();
		
		int _iCurStar = 0;
		
		for(int i = 1; i <= 200; ++i)
		{
			int _iStatsValue = _oData.GetLevelStatsValue(i);
			int _iRecordMovement = LevelsDefinitions.GetLevelRecordMovements(i);
			
			if(_iStatsValue <= _iRecordMovement
				&& _iStatsValue != 0)
			{
				_iCurStar += 3;
			}
			else if(_iStatsValue <= _iRecordMovement * 2
				&& _iStatsValue != 0)
			{
				_iCurStar += 2;
			}
			else if(_iStatsValue <= _iRecordMovement *3
				&& _iStatsValue != 0)
			{
				_iCurStar += 1;
			}
		}
		
		return _iCurStar;
	}
	
	void CloseWindow()
	{
		Go.defaultEaseType = GoEaseType.Linear;
		
		GoTween _oTween = new GoTween(m_oBlackLayer.GetComponent<tk2dSprite>(), 
			0.3f, 
			new GoTweenConfig()
				.colorProp("color", new Color(0,0,0,0)));
		
		Go.addTween(_oTween);
		
		if(!DataCache.SLOW_DEVICE)
		{
			Helpers.FadeOutRecursive(gameObject);
		}
		// The delay matches the 0.3 second tween, so the layer finishes fading before the object
		// is disabled.
		Invoke("DeactivePanel", 0.3f);
		
		DataCache.getMapSceneController().EnableButtons();
		DataCache.getMapSceneController().EnableMovement();
	}
	
	void DeactivePanel()
	{
		gameObject.SetActive(false);
	}
	
	void MakePurchase()
	{
		PaymnetManagerExample.buyItem("hoh_free_pass");
	}
}
