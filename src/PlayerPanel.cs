/*
 * Runs the player stats screen on the map: it shows each stat as base attribute plus modifier,
 * lets the player spend level points one at a time, and saves on exit only if a point was spent.
 * DisplayScreen opens the panel and fetches the data again. Each LevelUp handler changes the
 * cached PlayerData and redraws through UpdateLabelsValues, which also greys out and locks the
 * spend buttons once the points run out. ExitButton closes the panel, hands input back to the map
 * controller and sets the back-button state to MAP_BASE.
 */
using UnityEngine;


public class PlayerPanel : MonoBehaviour {

	public GameObject	m_oPlayerPanel;
	private tk2dSprite	m_pBackgroundPanelSprite;
	private	Color		m_pBackgroundColor;

	public GameObject	m_oAttackValue;
	public GameObject	m_oMagicValue;
	public GameObject	m_oDefenseValue;
	public GameObject	m_oManaValue;
	public GameObject	m_oHealthValue;
	
	public GameObject	m_oFireValue;
	public GameObject	m_oWaterValue;
	public GameObject	m_oAirValue;
	public GameObject	m_oEarthValue;
	
	public GameObject	m_oLevelUpPointsLeft;
	
	
	/// <summary>
	/// Input gate that is true while the panel accepts taps. ExitButton clears it first, so
	/// repeated taps during the fade-out cannot spend points or close twice; DisplayScreen sets it
	/// again.
	/// </summary>
	private bool 		m_bCanDoSomething = true;
	
	/// <summary>
	/// Fetched from DataCache in Start and again in DisplayScreen; every LevelUp handler writes to
	/// this object.
	/// </summary>
	private PlayerData	m_oPlayerData;
	
	public	GameObject	m_oAttackGraphic;
	public	GameObject	m_oMagicGraphic;
	public	GameObject	m_oDefenseGraphic;
	public	GameObject	m_oManaGraphic;
	public	GameObject	m_oHealthGraphic;
	
	public GameObject	m_oFireGraphic;
	public GameObject	m_oWaterGraphic;
	public GameObject	m_oAirGraphic;
	public GameObject	m_oEarthGraphic;
	
	public GameObject	m_oFireSprite;
	public GameObject	m_oWaterSprite;
	public GameObject	m_oAirSprite;
	public GameObject	m_oEarthSprite;
	
	public GameObject	m_oPlayerDummy;
	
	/// <summary>
	/// Set by any successful LevelUp and reset in DisplayScreen. On exit it decides whether
	/// SaveData and SaveSocial(false) run, so closing without spending a point writes nothing.
	/// </summary>
	private bool		m_bDataModified = false;
	
	void Start()
	{
		
		m_oPlayerData = DataCache.getPlayerData();
		
		// Reparents the panel under the object tagged AnchorMiddleCenter, so the local position
		// set in DisplayScreen is relative to that anchor. If no object carries that tag, this
		// line fails.
		this.transform.parent = GameObject.FindGameObjectWithTag("AnchorMiddleCenter").transform;
		
		UpdateLabelsValues();
		
		m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
		
		
		
	}
	
	/// <summary>
	/// Each number shown is the base attribute plus its modifier, so attack level 4 with a +2
	/// modifier shows 6. Mana and health add a second line after the slash with the current
	/// quantity: level 3 with modifier 0 and quantity 25 reads "3/", then 25 on the next line.
	/// </summary>
	private void UpdateLabelsValues()
	{
		
		Helpers.SetText( m_oAttackValue, ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL ) + m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.MOD_ATTACK ) ) + "" );
		Helpers.SetText( m_oMagicValue, ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL ) + m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.MOD_MAGIC ) ) + "" );
		Helpers.SetText( m_oDefenseValue, ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL ) + m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.MOD_DEFENSE ) ) + "" );
		Helpers.SetText( m_oManaValue, ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_MANA_LEVEL ) + m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.MOD_MANA ) ) + "/\n"+ m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_MANA_QUANTITY ) );
		Helpers.SetText( m_oHealthValue, ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL ) + m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.MOD_HEALTH ) ) + "/\n"+ m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY ) );
		
		Helpers.SetText( m_oFireValue, ""+ ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_FIRE_LEVEL ) + m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.MOD_FIRE ) ) );
		Helpers.SetText( m_oWaterValue, ""+ ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_WATER_LEVEL ) + m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.MOD_WATER ) ) );
		Helpers.SetText( m_oAirValue, ""+ ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_AIR_LEVEL ) + m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.MOD_AIR ) ) );
		Helpers.SetText( m_oEarthValue, ""+ ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_EARTH_LEVEL ) + m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.MOD_EARTH ) ) );
		
		// Only the caption is localized; the remaining point count is appended unchanged, and
		// unlisted languages get the English text.
		switch(DataCache.m_eLanguageSelected)
		{
			case SystemLanguage.Spanish:
				Helpers.SetText( m_oLevelUpPointsLeft, "Puntos restantes: " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) );
				break;
			
			case SystemLanguage.French:
				Helpers.SetText( m_oLevelUpPointsLeft, "Points restants: " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) );
				break;
				
			case SystemLanguage.German:

				Helpers.SetText( m_oLevelUpPointsLeft, "Übrige Punkte: " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) );
				break;
				
			case SystemLanguage.Russian:
				Helpers.SetText( m_oLevelUpPointsLeft, "Осталось баллов: " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) );
				break;
				
			default:
				Helpers.SetText( m_oLevelUpPointsLeft, "Points left: " + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) );
				break;
		}
		
		
		//COMPROBAR QUE HABILIDADES TIENE EQUIPADAS

		if( m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED ) > 0 )
		{
			m_oFireSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignFireOn");
		}else{
			m_oFireSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignFireOff");
		}
		
		if( m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.WATER_EQUIPED ) > 0 )
		{
			m_oWaterSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignWaterOn");
		}else{
			m_oWaterSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignWaterOff");
		}
		
		if( m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.AIR_EQUIPED ) > 0 )
		{
			m_oAirSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignWindOn");
		}else{
			m_oAirSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignWindOff");
		}
		
		if( m_oPlayerData.GetModValue( DEFS.MODIFICABLE_TYPES.EARTH_EQUIPED ) > 0 )
		{
			m_oEarthSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignEarthOn");
		}else{
			m_oEarthSprite.GetComponent<tk2dSprite>().SetSprite("ElementSignEarthOff");
		}
		
		// Runs after every redraw, so spending the last point greys out and locks the buttons at
		// once.
		DeactiveButtonsGraphics();
	}
	
	/// <summary>
	/// Opens the panel: it sets the back-button state, places the panel at (0,-10,-3) under its
	/// anchor, fetches the data again, resets both flags and redraws before the panel becomes
	/// visible. Slow devices just activate the object; others fade in the children and then the
	/// panel itself.
	/// </summary>
	public void DisplayScreen()
	{
		NoodleBackHandler.setState( NoodleBackHandler.State.MAP_PLAYER_PANEL );
		this.transform.localPosition = new Vector3(0,-10,-3);
		m_oPlayerData = DataCache.getPlayerData();
		UpdateLabelsValues();
		m_bCanDoSomething = true;
		
		m_bDataModified = false;
		
		DeactiveButtonsGraphics();

		if( DataCache.SLOW_DEVICE )
		{
			this.gameObject.SetActive(true);
		}else{
			Helpers.FadeInRecursive( this.gameObject );
			Helpers.FadeIn( this.gameObject);
		}
		
		DataCache.getMapSceneController().ModCantClose();
		
		// The dummy is reloaded last, after the data fetch above, so its parts and level caption
		// match the panel.
		m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
	}

	/// <summary>
	/// When the remaining points are below 1, that is zero or negative, all nine stat buttons drop
	/// to half alpha. This is instant on slow devices and a 0.3 second tween otherwise. The buttons
	/// also lose their tk2dUIItem and BoxCollider, so taps no longer reach them. With points left,
	/// only the flicker on the points label is started. The point count is read through DataCache
	/// rather than the cached field.
	/// </summary>
	public void DeactiveButtonsGraphics()
	{
		if( DataCache.getPlayerData().GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 )
		{
			if( DataCache.SLOW_DEVICE )
			{
				m_oAttackGraphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
				m_oMagicGraphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
				m_oDefenseGraphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
				m_oManaGraphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
				m_oHealthGraphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
			}else{
				Go.addTween( new GoTween( m_oAttackGraphic.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp( "color", new Color(1,1,1,0.5f) ) ) );
				Go.addTween( new GoTween( m_oMagicGraphic.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp( "color", new Color(1,1,1,0.5f) ) ) );
				Go.addTween( new GoTween( m_oDefenseGraphic.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp( "color", new Color(1,1,1,0.5f) ) ) );
				Go.addTween( new GoTween( m_oManaGraphic.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp( "color", new Color(1,1,1,0.5f) ) ) );
				Go.addTween( new GoTween( m_oHealthGraphic.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp( "color", new Color(1,1,1,0.5f) ) ) );
			}
			
			m_oAttackGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oMagicGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oDefenseGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oManaGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oHealthGraphic.GetComponent<tk2dUIItem>().enabled = false;
			
			
			if( DataCache.SLOW_DEVICE )
			{
				m_oFireGraphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
				m_oWaterGraphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
				m_oAirGraphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
				m_oEarthGraphic.GetComponent<tk2dSprite>().color = new Color(1,1,1,0.5f);
			}else{
				Go.addTween( new GoTween( m_oFireGraphic.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp( "color", new Color(1,1,1,0.5f) ) ) );
				Go.addTween( new GoTween( m_oWaterGraphic.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp( "color", new Color(1,1,1,0.5f) ) ) );
				Go.addTween( new GoTween( m_oAirGraphic.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp( "color", new Color(1,1,1,0.5f) ) ) );
				Go.addTween( new GoTween( m_oEarthGraphic.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp( "color", new Color(1,1,1,0.5f) ) ) );
			}
			
			m_oFireGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oWaterGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oAirGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oEarthGraphic.GetComponent<tk2dUIItem>().enabled = false;
			
			m_oFireGraphic.GetComponent<BoxCollider>().enabled = false;
			m_oWaterGraphic.GetComponent<BoxCollider>().enabled = false;
			m_oAirGraphic.GetComponent<BoxCollider>().enabled = false;
			m_oEarthGraphic.GetComponent<BoxCollider>().enabled = false;
			
			m_oAttackGraphic.GetComponent<BoxCollider>().enabled = false;
			m_oMagicGraphic.GetComponent<BoxCollider>().enabled = false;
			m_oDefenseGraphic.GetComponent<BoxCollider>().enabled = false;
			m_oManaGraphic.GetComponent<BoxCollider>().enabled = false;
			m_oHealthGraphic.GetComponent<BoxCollider>().enabled = false;
			
			// Stops the flicker and then forces the label's renderer on and the object active, so
			// the label is left visible whatever state the flicker stopped in.
			m_oLevelUpPointsLeft.GetComponent<CBFlicker>().Stop(true);
			m_oLevelUpPointsLeft.renderer.enabled = true;
			m_oLevelUpPointsLeft.SetActive(true);
		}else{
			m_oLevelUpPointsLeft.GetComponent<CBFlicker>().Play();
		}
		
	}
	
	/// <summary>
	/// PowerUpsClick runs before ExitButton. ExitButton still passes its own gate because the flag
	/// is cleared only inside it. While the gate is closed, nothing happens.
	/// </summary>
	public void DisplayPowerUps()
	{
		if( m_bCanDoSomething )
		{
			DataCache.getMapSceneController().PowerUpsClick();
			
			this.ExitButton();
		}
		
	}
	
	
	/// <summary>
	/// Clears the gate before anything else, so a second tap while closing does nothing. The save
	/// runs only when a point was spent since DisplayScreen.
	/// </summary>
	public void	ExitButton()
	{
		if( m_bCanDoSomething )
		{
			m_bCanDoSomething = false;
			
			if( m_bDataModified )
			{
				DataCache.getPlayerData().SaveData();
			}
			
			
			DeletePanel();
		}	
	}
	
	/// <summary>
	/// Hands input back to the map controller, saves social data when something changed, hides the
	/// panel and returns the back-button state to MAP_BASE. On fast devices the panel fades for 0.3
	/// seconds and HidePlayerPanel is scheduled after the same 0.3 seconds, so the object is
	/// deactivated only once the fade has ended.
	/// </summary>
	private void DeletePanel()
	{
		
		DataCache.getMapSceneController().m_bCanDoSomething = true;
		DataCache.getMapSceneController().EnableButtons();	
		DataCache.getMapSceneController().EnableMovement();
		
		if( m_bDataModified )
		{
			DataCache.getPlayerData().SaveSocial(false);
		}
		
		if( DataCache.SLOW_DEVICE )
		{
			
			this.gameObject.SetActive(false);
			
		}else{
			Helpers.FadeOutRecursive( this.gameObject );
			Helpers.FadeOut( this.gameObject, 0.3f );
			// Invoke finds the method by its name string, so renaming HidePlayerPanel would leave
			// the panel active after the fade.
			Invoke( "HidePlayerPanel", 0.3f );
			
		}
		
		NoodleBackHandler.setState( NoodleBackHandler.State.MAP_BASE );
		
	}
	
	private void HidePlayerPanel()
	{
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Passes taps on the panel area to the map controller's ModCantClose, the same call
	/// DisplayScreen makes.
	/// </summary>
	public void TapOnArea() 
	{
		DataCache.getMapSceneController().ModCantClose();
	}
	
	/// <summary>
	/// Every LevelUp handler follows this pattern. The click sound plays on every tap, but the stat
	/// rises by 1 and the points fall by 1 only while the gate is open and at least one point
	/// remains. Example: 2 points and attack level 5 become 1 point and level 6. The redraw then
	/// updates the labels and, at zero points, locks the buttons.
	/// </summary>
	public void LevelUpAttack()
	{
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
		if( m_bCanDoSomething && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL, 1);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, -1);
			
			UpdateLabelsValues();
			
			m_bDataModified = true;
			
		}
		
	}
	
	public void LevelUpMagic()
	{
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
		if( m_bCanDoSomething && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL, 1);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, -1);
			
			UpdateLabelsValues();
			
			m_bDataModified = true;
			
		}
		
	}
	public void LevelUpDefense()
	{
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
		if( m_bCanDoSomething && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL, 1);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, -1);
			
			UpdateLabelsValues();
			
			m_bDataModified = true;
			
		}
		
	}
	
	/// <summary>
	/// Mana also gains 5 quantity per point spent: level 3, quantity 25 and 1 point become level 4,
	/// quantity 30 and 0 points.
	/// </summary>
	public void LevelUpMana()
	{
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
		if( m_bCanDoSomething && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_MANA_LEVEL, 1);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_MANA_QUANTITY, 5);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, -1);
			
			UpdateLabelsValues();
			
			m_bDataModified = true;
		}
	}
	
	/// <summary>
	/// Works like mana: each point spent adds one level and 5 health quantity.
	/// </summary>
	public void LevelUpHealth()
	{
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
		if( m_bCanDoSomething && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL, 1);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, 5);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, -1);
			
			UpdateLabelsValues();
			
			m_bDataModified = true;
		}
		
	}
	
	/// <summary>
	/// The element handlers change only the level; the On/Off sign depends on the equipped
	/// modifier, not on this level.
	/// </summary>
	public void LevelUpFire()
	{
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
		if( m_bCanDoSomething && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_FIRE_LEVEL, 1);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, -1);
			
			UpdateLabelsValues();
			
			m_bDataModified = true;
		}
		
	}
	
	public void LevelUpWater()
	{
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
		if( m_bCanDoSomething && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_WATER_LEVEL, 1);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, -1);
			
			UpdateLabelsValues();
			
			m_bDataModified = true;
		}
		
	}
	
	public void LevelUpAir()
	{
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
		if( m_bCanDoSomething && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			
			
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_AIR_LEVEL, 1);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, -1);
			
			UpdateLabelsValues();
			
			m_bDataModified = true;
		}
		
	}
	
	public void LevelUpEarth()
	{
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
		if( m_bCanDoSomething && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_EARTH_LEVEL, 1);
			m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, -1);
			
			UpdateLabelsValues();
			
			m_bDataModified = true;
		}
		
	}
	
}
