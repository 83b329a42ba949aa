/*
 * Runs the screen shown after a stage is won. It fades in a dim backdrop, takes back any attribute
 * points held in the TEMP_ attributes, and sends half of the earned experience to friends who
 * helped. After one second it shows nine attribute buttons on which the player spends level
 * points. The PlayerData taken from DataCache is the shared state: every level-up button edits it
 * and then calls UpdateLabelsValues, which redraws the numbers and turns the buttons on or off
 * through EnableButtonsGraphics or DeactiveButtonsGraphics. A first-run tutorial walks through the
 * screen and holds back Continue until the points are spent. ContinueButton then hands off to a
 * reward chest or the win panel, depending on how the moves used compare with the stage record.
 */
using UnityEngine;

/// <summary>
/// Each attribute graphic must carry both a tk2dSprite and a tk2dUIItem, and both points-left
/// objects must carry a CBFlicker, because the button methods fetch these components without
/// checking for them.
/// </summary>
public class ExpPanel : MonoBehaviour {

	/// <summary>
	/// Gate for ContinueButton and for every LevelUp method. ContinueButton clears it, so a second
	/// tap or a level-up after leaving does nothing.
	/// </summary>
	private bool m_bCanDoSomething = true;
	/// <summary>
	/// ContinueButton needs this to be true. It drops to false while the first-run tutorial still
	/// expects points to be spent, and it returns to true once the points reach zero or the grant
	/// was already used.
	/// </summary>
	public bool m_bTutorialFinished = true;

	/// <summary>
	/// Backdrop sprite that Start scales to cover the screen and fades to 40% alpha;
	/// DisplayChestPanel later darkens it to 65%.
	/// </summary>
	public GameObject m_pBackgroundPanel;
	public GameObject m_pPanel;
	/// <summary>
	/// Value labels for the nine attributes; UpdateLabelsValues fills each with the stored level
	/// plus its modifier.
	/// </summary>
	public GameObject m_oAttackValue;
	public GameObject m_oMagicValue;
	public GameObject m_oDefenseValue;
	public GameObject m_oManaValue;
	public GameObject m_oHealthValue;
	public GameObject m_oFireValue;
	public GameObject m_oWaterValue;
	public GameObject m_oAirValue;
	public GameObject m_oEarthValue;

	public GameObject m_oTotalExpWinValue;
	/// <summary>
	/// Label showing PLAYER_LEVEL_POINTS. It and its caption flicker while points remain, and they
	/// are forced steady and visible when none are left.
	/// </summary>
	public GameObject m_oLevelUpPointsLeft;
	public GameObject m_oLevelUpPointsLeftText;
	
	/// <summary>
	/// Loaded in Start only when m_bCancelActive is false; every method that reads it depends on
	/// Start having got that far.
	/// </summary>
	private PlayerData m_oPlayerData;
	/// <summary>
	/// Attribute buttons. Their tk2dUIItem is enabled only while level points are above zero, and
	/// their sprite alpha moves between 1.0 and 0.5 to show this.
	/// </summary>
	public GameObject m_oAttackGraphic;
	public GameObject m_oMagicGraphic;
	public GameObject m_oDefenseGraphic;
	public GameObject m_oManaGraphic;
	public GameObject m_oHealthGraphic;
	public GameObject m_oFireGraphic;
	public GameObject m_oWaterGraphic;
	public GameObject m_oAirGraphic;
	public GameObject m_oEarthGraphic;

	/// <summary>
	/// When true, Start stops after the backdrop fade. The panel then works as a view-only overlay:
	/// no player data is loaded or changed.
	/// </summary>
	public bool m_bCancelActive = false;

	/// <summary>
	/// Root of the tutorial overlay. Its activeSelf is how DeactiveButtonsGraphics and
	/// ContinueButton tell whether the tutorial is on screen.
	/// </summary>
	public GameObject m_oTutorialFirstUse;
	public GameObject m_oTutorialArrow;
	public GameObject m_oTutorialText;
	/// <summary>
	/// Continue button and its label. They are dimmed to half alpha while the tutorial runs and
	/// brought back to full alpha once the points are spent.
	/// </summary>
	public GameObject m_oContinueButton;
	public GameObject m_oContinueButtonText;
	/// <summary>
	/// Tutorial page. It is 0 before the first call to TutorialTap, which raises it to at most 12.
	/// </summary>
	private int m_iTutorialStep;
	
	/// <summary>
	/// Experience earned this stage, read from DataCache in Start; SendFriendsExp sends half of it
	/// to each friend who helped.
	/// </summary>
	private int m_iExperienceWin;
	/// <summary>
	/// Stage number that ContinueButton uses to look up the player's stored score for this stage.
	/// </summary>
	private int m_iStagePlayed;
	
	/// <summary>
	/// Use this for initialization
	/// </summary>
	void Start () 
	{
		// Update Panel position
		transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		// The panel hangs under the object tagged AnchorMiddleCenter. If no such object exists,
		// FindGameObjectWithTag returns null and this line throws.
		transform.parent = GameObject.FindGameObjectWithTag( "AnchorMiddleCenter" ).transform;
		
		// Update background overlay panel
		m_pBackgroundPanel.transform.localScale = new Vector3( 600, 600, 1.0f );
		
		// Fade background overlay panel
		Go.defaultEaseType = GoEaseType.Linear;
		// Tweens the backdrop color to white at 40% alpha over 0.3 seconds. It runs even in
		// view-only mode, because it comes before the early return.
		GoTween tweenFade = new GoTween( m_pBackgroundPanel.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.4f ), false) );
		// Go.defaultEaseType is a static setting, so setting it to Linear above also applies to
		// tweens added later.
		Go.addTween( tweenFade );
	
		// Cancel my function if we're using the viewing panel
		if ( m_bCancelActive )
		{
			// In view-only mode nothing below runs: no experience is sent, no points are restored
			// and DisplayScreen is never called.
			return;
		}

		// Get player data
		m_oPlayerData = DataCache.getPlayerData();
		
		// Get store experience
		m_iExperienceWin = DataCache.m_iExpWin;
		
		// Send exp to friends
		SendFriendsExp();
		
		// Get level number
		m_iStagePlayed = DataCache.getLevelSelected();
		
		// Restore hoarded points
		if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_ATTACK) > 0) {
			// A held amount is taken off the attribute level first, and only then is the holding
			// attribute set to zero. Zeroing first would make the subtraction read 0. The same
			// pattern repeats for each attribute below.
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL, -m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_ATTACK));
			m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TEMP_ATTACK, 0);
		}
		if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_MAGIC) > 0) {
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL, -m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_MAGIC));
			m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TEMP_MAGIC, 0);
		}
		if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_DEFENSE) > 0) {
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL, -m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_DEFENSE));
			m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TEMP_DEFENSE, 0);
		}
		if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_HEALTH) > 0) {
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL, -m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_HEALTH));
			// Health carries 5 quantity per level, matching LevelUpHealth. For example,
			// TEMP_HEALTH of 2 takes 2 off the health level and 10 off the health quantity before
			// it is cleared.
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY, -(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_HEALTH) * 5));
			m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TEMP_HEALTH, 0);
		}
		if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_MANA) > 0) {
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_LEVEL, -m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_MANA));
			// Mana follows the same rule of 5 quantity per point, matching LevelUpMana.
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_MANA_QUANTITY, -(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TEMP_MANA) * 5));
			m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TEMP_MANA, 0);
		}
		
		// Allow tutorial lvl up
		m_bCanDoSomething = true;
		
		// Update labels
		UpdateLabelsValues();

		// Update Panel position
		m_pPanel.transform.localPosition = new Vector3( 0.0f, 0.0f, 0.0f );
		
		// Show panel
		DisplayScreen();

	}

	/// <summary>
	/// Updates the labels values.
	/// </summary>
	void UpdateLabelsValues()
	{
		// Update attributes
		Helpers.SetText( m_oAttackValue , "" + (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL ) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ATTACK) ) );
		// Each number shown is the stored level plus the value from GetModValue, so a level 4
		// magic with a modifier of 2 reads 6. The stored level itself is not changed.
		Helpers.SetText( m_oMagicValue , "" + (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL ) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MAGIC) ) );

		Helpers.SetText( m_oDefenseValue , "" + (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL ) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_DEFENSE) ) );
		// Mana and health show two lines: the level with its modifier, then the raw quantity. For
		// example, level 3, modifier 1 and quantity 40 show 4/ above 40.
		Helpers.SetText( m_oManaValue , "" + (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_MANA_LEVEL ) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_MANA) ) + "/\n" + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_MANA_QUANTITY ) );
			
		Helpers.SetText( m_oHealthValue , "" + (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL ) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_HEALTH))  + "/\n" + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY ) );

		// The four elemental attributes follow the single-line form, level plus modifier.
		Helpers.SetText( m_oFireValue , "" + (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_FIRE_LEVEL ) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_FIRE)) );
		Helpers.SetText( m_oWaterValue , "" + (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_WATER_LEVEL ) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_WATER) ) );
		Helpers.SetText( m_oAirValue , "" + (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_AIR_LEVEL ) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_AIR) ) );
		Helpers.SetText( m_oEarthValue , "" + (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_EARTH_LEVEL ) + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_EARTH) ) );
		
		// Update total points
		Helpers.SetText( m_oLevelUpPointsLeft , "" + m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) );
					
		// Enable buttons
		EnableButtonsGraphics();
		
		// Closes the first-run tutorial once every point is spent. Slow devices hide it at once
		// instead of fading it. Marking it finished is what lets ContinueButton run.
		if (!m_bTutorialFinished && (m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) == 0)) {
			if (DataCache.SLOW_DEVICE) {
				m_oTutorialFirstUse.SetActive(false);
			} else {
				Helpers.FadeOutRecursiveDeactive(m_oTutorialFirstUse);		
			}
			m_bTutorialFinished = true;	
		}
	}
	
	/// <summary>
	/// Displaies the screen
	/// </summary>
	void DisplayScreen()
	{
		// Make panel invisible
		m_pPanel.SetActive(false);
		
		// Display after 1 second
		Invoke( "DisplayScreenWaited", 1 );
	}
	
	/// <summary>
	/// Displaies the screen - after a delay
	/// </summary>
	void DisplayScreenWaited()
	{
		// Reached through the string-named Invoke in DisplayScreen one second after Start, so
		// renaming this method stops the panel from appearing. ContinueButton is registered as the
		// back-key action for the stage-complete state before anything else happens.
		NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.GAME_STAGE_COMPLETE, ContinueButton);
		
		// Cancel if we're using the viewing panel
		if ( !m_bCancelActive )
		{
			// Make panel visible
			m_pPanel.SetActive(true);
			
			// Show tutorial if it was never completed
			if ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TUT_EXPERIENCE ) == 0 )
			{
				// Show tutorial
				m_bTutorialFinished = false;
				// A TUT_EXPERIENCE of 0 means the tutorial has not been shown. It is set to 1 at
				// the end of this block, so later visits skip it as long as the player data keeps
				// that value.
				m_oTutorialFirstUse.SetActive(true);
				// Dims the continue label and button to half alpha, keeping the label's own RGB.
				// DeactiveButtonsGraphics brings them back to full alpha when the points run out.
				Go.addTween( new GoTween( m_oContinueButtonText.GetComponent<tk2dTextMesh>(), 0.3f, new GoTweenConfig().colorProp("color", new Color( m_oContinueButtonText.GetComponent<tk2dTextMesh>().color.r, m_oContinueButtonText.GetComponent<tk2dTextMesh>().color.g, m_oContinueButtonText.GetComponent<tk2dTextMesh>().color.b, 0.5f ), false) ) );		
				Go.addTween( new GoTween( m_oContinueButton.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color( 1.0f, 1.0f, 1.0f, 0.5f ), false) ) );		
				
				// Add some point if never added
				if ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TUT_POINTS ) == 0 )
				{
					// Add 5 points
					m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , 5 );
					
					// Update labels
					UpdateLabelsValues();
					
					// TUT_POINTS makes the grant of 5 points happen only once. The labels are
					// refreshed before the flag is set, so the buttons light up with the new
					// total.
					m_oPlayerData.SetAttribValue( DEFS.ATTRIBS.TUT_POINTS , 1 );
				} else {
					// The grant was already used, so the tutorial is shown but does not hold back
					// Continue.
					m_bTutorialFinished = true;	
				}
	
							
				// Enable buttons
				EnableButtonsGraphics();

				// Slow devices skip the fade and show the overlay as soon as it is activated.
				if (!DataCache.SLOW_DEVICE) {
					Helpers.FadeInRecursive(m_oTutorialFirstUse);
				}
				
				// While the tutorial is shown, the whole panel sits 30 units lower than the
				// anchor.
				transform.localPosition = new Vector3( 0.0f, -30.0f, 0.0f );
				
				// Lvl up screen tutorial
				m_iTutorialStep = 0;
				// Starting from step 0, this call moves to step 1, sets its text without a click
				// sound and places the arrow.
				TutorialTap();
				
				// Set only after the tutorial is set up, so the flag records that it was shown.
				m_oPlayerData.SetAttribValue( DEFS.ATTRIBS.TUT_EXPERIENCE, 1 );
				
			} else {
				// Hide tutorial
				m_oTutorialFirstUse.SetActive(false);
			}
			
			// Update labels
			UpdateLabelsValues();
			
			// On slow devices the panel simply appears; elsewhere its children fade in.
			if (!DataCache.SLOW_DEVICE) {
				// FadeIn panel
				Helpers.FadeInRecursive( m_pPanel );
			}
		}

							
	}

	/// <summary>
	/// Deactives the buttons.
	/// </summary>
	public void DeactiveButtonsGraphics()
	{
		// Acts fully only when no points remain. With points left, the else branch only brings
		// back the continue button, and only if the tutorial is finished.
		if ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 )
		{
			if (DataCache.SLOW_DEVICE) {
				// Slow devices set the half alpha directly; other devices tween it over 0.3
				// seconds. The four elemental buttons below follow the same split.
				m_oAttackGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
				m_oMagicGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
				m_oDefenseGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
				m_oManaGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
				m_oHealthGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
			} else {
				Go.addTween( new GoTween( m_oAttackGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.5f ), false) ) );
				Go.addTween( new GoTween( m_oMagicGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.5f ), false) ) );
				Go.addTween( new GoTween( m_oDefenseGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.5f ), false) ) );
				Go.addTween( new GoTween( m_oManaGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.5f ), false) ) );
				Go.addTween( new GoTween( m_oHealthGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.5f ), false) ) );
			}
			
			if (DataCache.SLOW_DEVICE) {
			m_oFireGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
			m_oWaterGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
			m_oAirGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
			m_oEarthGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 0.5f );
			} else {
			Go.addTween( new GoTween( m_oFireGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.5f ), false) ) );
			Go.addTween( new GoTween( m_oWaterGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.5f ), false) ) );
			Go.addTween( new GoTween( m_oAirGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.5f ), false) ) );
			Go.addTween( new GoTween( m_oEarthGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.5f ), false) ) );
			}
			
			// Disabling each tk2dUIItem is what stops the buttons from responding to taps; the
			// alpha change is only visual.
			m_oAttackGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oMagicGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oDefenseGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oManaGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oHealthGraphic.GetComponent<tk2dUIItem>().enabled = false;
			
			m_oFireGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oWaterGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oAirGraphic.GetComponent<tk2dUIItem>().enabled = false;
			m_oEarthGraphic.GetComponent<tk2dUIItem>().enabled = false;
			
			// Make points left visible
			m_oLevelUpPointsLeft.GetComponent<CBFlicker>().Stop( true );
			// Stopping the flicker and then forcing the renderers and objects on keeps the points
			// counter steady and visible, whatever phase the flicker stopped in.
			m_oLevelUpPointsLeftText.GetComponent<CBFlicker>().Stop( true );
			m_oLevelUpPointsLeft.renderer.enabled = true;
			m_oLevelUpPointsLeftText.renderer.enabled = true;
			m_oLevelUpPointsLeft.SetActive( true );
			m_oLevelUpPointsLeftText.SetActive( true );
			
			// Tutorial on?
			// Hide tutorial
			if ( m_oTutorialFirstUse.activeSelf )
			{
				// With the tutorial on screen and all points spent, the continue button returns to
				// full alpha as the sign that it now works.
				Go.addTween( new GoTween( m_oContinueButtonText.GetComponent<tk2dTextMesh>(), 0.3f, new GoTweenConfig().colorProp("color", new Color( m_oContinueButtonText.GetComponent<tk2dTextMesh>().color.r, m_oContinueButtonText.GetComponent<tk2dTextMesh>().color.g, m_oContinueButtonText.GetComponent<tk2dTextMesh>().color.b, 1.0f ), false) ) );		
				Go.addTween( new GoTween( m_oContinueButton.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color( 1.0f, 1.0f, 1.0f, 1.0f ), false) ) );		
			}
			
		}
		else if ( m_bTutorialFinished )
		{
			// Points remain but the tutorial is finished or never ran, so Continue stays fully
			// visible.
			Go.addTween( new GoTween( m_oContinueButtonText.GetComponent<tk2dTextMesh>(), 0.3f, new GoTweenConfig().colorProp("color", new Color( m_oContinueButtonText.GetComponent<tk2dTextMesh>().color.r, m_oContinueButtonText.GetComponent<tk2dTextMesh>().color.g, m_oContinueButtonText.GetComponent<tk2dTextMesh>().color.b, 1.0f ), false) ) );		
			Go.addTween( new GoTween( m_oContinueButton.GetComponent<tk2dSprite>(), 0.3f, new GoTweenConfig().colorProp("color", new Color( 1.0f, 1.0f, 1.0f, 1.0f ), false) ) );		
		}
	}
	
	/// <summary>
	/// Enables the buttons.
	/// </summary>
	public void EnableButtonsGraphics()
	{
		// A positive point count turns all nine buttons on; zero or less hands over to
		// DeactiveButtonsGraphics, which also handles the continue button. Both UpdateLabelsValues
		// and TutorialTap call this after the points may have changed.
		if ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) > 0 )
		{
			if (DataCache.SLOW_DEVICE) {
				m_oAttackGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				m_oMagicGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				m_oDefenseGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				m_oManaGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				m_oHealthGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
			} else {
			Go.addTween( new GoTween( m_oAttackGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 1.0f ), false) ) );
			Go.addTween( new GoTween( m_oMagicGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 1.0f ), false) ) );
			Go.addTween( new GoTween( m_oDefenseGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 1.0f ), false) ) );
			Go.addTween( new GoTween( m_oManaGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 1.0f ), false) ) );
			Go.addTween( new GoTween( m_oHealthGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 1.0f ), false) ) );
			}
			
			if (DataCache.SLOW_DEVICE) {
				m_oFireGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				m_oWaterGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				m_oAirGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
				m_oEarthGraphic.GetComponent<tk2dSprite>().color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );
			} else {
			Go.addTween( new GoTween( m_oFireGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 1.0f ), false) ) );
			Go.addTween( new GoTween( m_oWaterGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 1.0f ), false) ) );
			Go.addTween( new GoTween( m_oAirGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 1.0f ), false) ) );
			Go.addTween( new GoTween( m_oEarthGraphic.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 1.0f ), false) ) );
			}
			
			// Re-enabling each tk2dUIItem makes the buttons respond to taps again.
			m_oAttackGraphic.GetComponent<tk2dUIItem>().enabled = true;
			m_oMagicGraphic.GetComponent<tk2dUIItem>().enabled = true;
			m_oDefenseGraphic.GetComponent<tk2dUIItem>().enabled = true;
			m_oManaGraphic.GetComponent<tk2dUIItem>().enabled = true;
			m_oHealthGraphic.GetComponent<tk2dUIItem>().enabled = true;
			
			m_oFireGraphic.GetComponent<tk2dUIItem>().enabled = true;
			m_oWaterGraphic.GetComponent<tk2dUIItem>().enabled = true;
			m_oAirGraphic.GetComponent<tk2dUIItem>().enabled = true;
			m_oEarthGraphic.GetComponent<tk2dUIItem>().enabled = true;
			
			// The points counter and its caption flicker while there are points to spend.
			m_oLevelUpPointsLeft.GetComponent<CBFlicker>().Play();
			m_oLevelUpPointsLeftText.GetComponent<CBFlicker>().Play();
		}
		else
		{
			DeactiveButtonsGraphics();
		}
		
	}

	/// <summary>
	/// Continue game
	/// </summary>
	public void ContinueButton()
	{
		// Can run?
		if ( m_bCanDoSomething && m_bTutorialFinished )
		{
			// Cleared first, so the back key and repeated taps cannot start the handoff twice, and
			// the LevelUp methods stop working from here on.
			m_bCanDoSomething = false;
			
			// fadeout
			if (!DataCache.SLOW_DEVICE) {
				Helpers.FadeOutRecursive( m_pPanel );
			}
			
			// Compares the moves used this game with the stage's record. At or under the record,
			// with a stored score below 1, the player gets a chest; otherwise the win panel. For
			// example, with a record of 20, using 18 moves with a score of 0 gives the chest,
			// while using 21 moves gives the win panel whatever the score.
			int userMovements = DataCache.getGameController().GetGameMovements();
			int stageMovements = LevelsDefinitions.GetLevelRecordMovements(DataCache.getLevelSelected());
			if (userMovements <= stageMovements) {
				// The score is read for m_iStagePlayed, which Start took from
				// DataCache.getLevelSelected, the same source used for the record above.
				if (DataCache.getPlayerData().GetLevelScoreValue(m_iStagePlayed) < 1) {
					// DISPLAY CHEST PANEL
					Invoke("DisplayChestPanel",0.3f);
					// Increase chest stat
					m_oPlayerData.AddAchievementDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.A_CHESTS_OPEN, 1 );

					// The chest path shows no win panel here. The chest appears 0.3 seconds later
					// through DisplayChestPanel, and the back handler switches to the reward state
					// after the same delay.
					NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.GAME_REWARD, 0.3f);
				} else {
					// Show win panel
					DataCache.getGameController().m_oWinPanel.SetActive(true);
					// The win panel object is switched on before DisplayPanel is called on its
					// WinPanel component.
					DataCache.getGameController().m_oWinPanel.GetComponent<WinPanel>().DisplayPanel();
					NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.GAME_WIN, 0.3f);
				}
			} else {
				// Show win panel
				DataCache.getGameController().m_oWinPanel.SetActive(true);
				// Used when more moves were taken than the record; the same steps are taken when
				// the score already allows no chest.
				DataCache.getGameController().m_oWinPanel.GetComponent<WinPanel>().DisplayPanel();
				NoodleBackHandler.setStateAfterDelay(NoodleBackHandler.State.GAME_WIN, 0.3f);
			}
			
			// Remove panel
			Invoke( "RemovePanel" , 0.3f );
			
			// Hide tutorial
			if ( m_oTutorialFirstUse.activeSelf )
			{
				// The overlay can still be active here, for example when the grant had already
				// been used and the tutorial was marked finished at once. Slow devices hide it;
				// others fade it out.
				if (DataCache.SLOW_DEVICE) {
					m_oTutorialFirstUse.SetActive(false);
				} else {
					Helpers.FadeOutRecursiveDeactive(m_oTutorialFirstUse);
				}
			}
			
			// Play sound
			SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK  );
		}
	}
	
	/// <summary>
	/// Removes the panel.
	/// </summary>
	void RemovePanel()
	{
		// Called by name through Invoke 0.3 seconds after ContinueButton. Only the panel object is
		// switched off; this component stays on its own GameObject.
		m_pPanel.SetActive( false );
	}
	
	
	/// <summary>
	/// Displaies the chest panel.
	/// </summary>
	public void DisplayChestPanel()
	{
		// The chest prefab is loaded from Resources by path and instantiated. It is placed under
		// the game controller's upper-center anchor instead of under this panel, so switching the
		// panel off does not hide it.
		GameObject chestPanel = ( GameObject ) Instantiate( Resources.Load( "Prefabs/RewardChest"  ) );
		chestPanel.transform.parent = DataCache.getGameController().m_oAnchorUpperCenter.transform;
		// A z of -2 sets the chest apart from the panel, which sits at z 0.
		chestPanel.transform.localPosition = new Vector3( 0.0f , 0.0f , -2.0f );

		// Fade background overlay panel
		Go.defaultEaseType = GoEaseType.Linear;
		// Darkens the backdrop further, to 65% alpha, behind the chest.
		GoTween tweenFade = new GoTween( m_pBackgroundPanel.GetComponent<tk2dSprite>() , 0.3f , new GoTweenConfig().colorProp("color", new Color( 1.0f , 1.0f , 1.0f , 0.65f ), false) );
		Go.addTween( tweenFade );
	}


	/// <summary>
	/// Sends the friends exp.
	/// </summary>
	void SendFriendsExp()
	{
		// Each friend who helped receives half the earned experience, rounded down by integer
		// division: 7 gives 3 each, and 1 gives 0, in which case nothing is sent and no stats
		// change. Start calls this only after m_iExperienceWin has been read.
		int totalSendExp = m_iExperienceWin / 2;
		
		if ( totalSendExp > 0 )
		{	
			// Holds the game controller's m_oHordeManager object; its HordeManager component lists
			// the friends who helped in this game.
			GameObject gameController = DataCache.getGameController().m_oHordeManager;
			
			// The games-with-friends stat rises by one per game, however many friends helped.
			if ( gameController.GetComponent<HordeManager>().GetFriendsHelped() > 0 )
			{
				m_oPlayerData.AddAchievementDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.A_GAMES_WITH_FRIENDS , 1 );
			}
			
			// Loop through friends
			for( int f = 0 ; f < gameController.GetComponent<HordeManager>().GetFriendsHelped() ; ++f )
			{
				// Get the string
				string friendString = gameController.GetComponent<HordeManager>().GetFriendHelpedCode( f );
				
				// Is it random?
				if ( gameController.GetComponent<HordeManager>().GetFriendHelpedIsRandom( f ) )
				{
					// Helpers flagged as random and real friends go through different
					// SocialManager calls with the same arguments; the 6 is passed as it is to
					// both.
					SocialManager.SendPlayerGift( friendString , 6 , totalSendExp );
				}
				else
				{
					// After either call, the exp-sent stat grows by the share once per friend, so
					// 3 friends with 10 experience earned add 15.
					SocialManager.SendFriendGift( friendString , 6 , totalSendExp );
				}
				// Increase stats
				m_oPlayerData.AddAchievementDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.A_EXP_SENT , totalSendExp );
			}
		}
	}
	
	
	/* ***********************************************
	 * LEVEL UP BUTTONS
	 * *********************************************** */
	public void LevelUpAttack()
	{
		// Can do it?
		if ( !m_bCanDoSomething || ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 ) ) return;
		
		// Run function
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL , 1 );
		// Spends one point: the attribute rises by 1 and PLAYER_LEVEL_POINTS falls by 1. The guard
		// above rejects calls when no points are left or after Continue. UpdateLabelsValues then
		// redraws, disables the buttons when the last point is spent, and may close the tutorial.
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , -1 );
		
		// Update labels
		UpdateLabelsValues();
		
		// Play sound
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

	}
	
	/// <summary>
	/// Magic counterpart of LevelUpAttack; the label adds MOD_MAGIC on top of the new level.
	/// </summary>
	public void LevelUpMagic()
	{
		// Can do it?
		if ( !m_bCanDoSomething || ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 ) ) return;
		
		// Run function
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_MAGIC_LEVEL , 1 );
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , -1 );
		
		// Update labels
		UpdateLabelsValues();
		
		// Play sound
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

	}
	
	/// <summary>
	/// Defense counterpart; only the level changes, with no quantity attached.
	/// </summary>
	public void LevelUpDefense()
	{
		// Can do it?
		if ( !m_bCanDoSomething || ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 ) ) return;
		
		// Run function
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_DEFENSE_LEVEL , 1 );
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , -1 );
		
		// Update labels
		UpdateLabelsValues();
		
		// Play sound
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

	}
	public void LevelUpMana()
	{
		// Can do it?
		if ( !m_bCanDoSomething || ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 ) ) return;
		
		// Run function
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_MANA_LEVEL , 1 );
		// Mana also gains 5 capacity per point. This is the amount Start takes off for each mana
		// point held in TEMP_MANA.
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_MANA_QUANTITY , 5 );
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , -1 );
		
		// Update labels
		UpdateLabelsValues();
		
		// Play sound
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

	}

	public void LevelUpHealth()
	{
		// Can do it?
		if ( !m_bCanDoSomething || ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 ) ) return;
		
		// Run function
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL , 1 );
		// Health likewise gains 5 quantity per point, so 3 points spent on health add 3 levels and
		// 15 quantity.
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY , 5 );
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , -1 );
		
		// Update labels
		UpdateLabelsValues();
		
		// Play sound
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

	}
	
	/// <summary>
	/// The four elemental level-ups change only their level. Each one reads the point count before
	/// changing it, so a tap after the last point is rejected.
	/// </summary>
	public void LevelUpFire()
	{
		// Can do it?
		if ( !m_bCanDoSomething || ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 ) ) return;
		
		// Run function
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_FIRE_LEVEL , 1 );
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , -1 );
		
		// Update labels
		UpdateLabelsValues();
		
		// Play sound
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

	}
	
	/// <summary>
	/// Water counterpart of LevelUpFire.
	/// </summary>
	public void LevelUpWater()
	{
		// Can do it?
		if ( !m_bCanDoSomething || ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 ) ) return;
		
		// Run function
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_WATER_LEVEL , 1 );
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , -1 );
		
		// Update labels
		UpdateLabelsValues();
		
		// Play sound
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

	}
	
	/// <summary>
	/// Air counterpart of LevelUpFire.
	/// </summary>
	public void LevelUpAir()
	{
		// Can do it?
		if ( !m_bCanDoSomething || ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 ) ) return;
		
		// Run function
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_AIR_LEVEL , 1 );
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , -1 );
		
		// Update labels
		UpdateLabelsValues();
		
		// Play sound
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );

	}
	
	/// <summary>
	/// Earth counterpart of LevelUpFire.
	/// </summary>
	public void LevelUpEarth()
	{
		// Can do it?
		if ( !m_bCanDoSomething || ( m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS ) < 1 ) ) return;
		
		// Run function
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_EARTH_LEVEL , 1 );
		m_oPlayerData.AddAttribValue( DEFS.ATTRIBS.PLAYER_LEVEL_POINTS , -1 );
		
		// Update labels
		UpdateLabelsValues();
		
		// Play sound
		SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		
	}
	
	
	// TUTORIAL DEFINITIONS
	private void TutorialTap()
	{
		// Update tutorial step
		if ( m_iTutorialStep < 12 )
		{
			// Steps go up only to 12; later calls keep step 12 and its text and play no sound.
			// Step 1 plays no click because DisplayScreenWaited reaches it directly.
			m_iTutorialStep++;
			
			// Set text
			Helpers.SetText( m_oTutorialText , GetTutorialText() );
			
			// Play sound
			if ( m_iTutorialStep != 1 ) SoundManager.PlaySound( SoundManager.FX_LIST.FX_CLICK );
		}
		
		// Turn buttons on
		EnableButtonsGraphics();
		
		// Update arrow
		switch (m_iTutorialStep)
		{
			// Each step moves the arrow to a fixed local position; steps 2 and 3 share the same
			// one.
			case 1:
				m_oTutorialArrow.transform.localPosition = new Vector3( 0.0f, -160.0f, 0.0f );
				break;
			case 2:
				m_oTutorialArrow.transform.localPosition = new Vector3( 60.0f, 30.0f, 0.0f );
				break;
			case 3:
				m_oTutorialArrow.transform.localPosition = new Vector3( 60.0f, 30.0f, 0.0f );
				break;
			case 4:
				// Steps 4 to 8 move down 13 units each, from 1.5 to -50.5, one per text on attack,
				// magic, defense, mana and health.
				m_oTutorialArrow.transform.localPosition = new Vector3( 18.0f, 1.5f, 0.0f );
				break;
			case 5:
				m_oTutorialArrow.transform.localPosition = new Vector3( 18.0f, -11.5f, 0.0f );
				break;
			case 6:
				m_oTutorialArrow.transform.localPosition = new Vector3( 18.0f, -24.5f, 0.0f );
				break;
			case 7:
				m_oTutorialArrow.transform.localPosition = new Vector3( 18.0f, -37.5f, 0.0f );
				break;
			case 8:
				m_oTutorialArrow.transform.localPosition = new Vector3( 18.0f, -50.5f, 0.0f );
				break;
			case 9:
				// Step 9 goes with the elemental text, step 10 with the balance text and step 11
				// with the closing line.
				m_oTutorialArrow.transform.localPosition = new Vector3( 63.0f, -18.0f, 0.0f );
				break;
			case 10:
				m_oTutorialArrow.transform.localPosition = new Vector3( 17.0f, -20.0f, 0.0f );
				break;
			case 11:
				m_oTutorialArrow.transform.localPosition = new Vector3( 63.0f, -66.0f, 0.0f );
				break;
			// Step 12, and any other value, leaves the arrow where step 11 put it.
			default:
				break;
			
		}
	}

	/// <summary>
	/// Gets the tutorial text.
	/// </summary>
	/// <returns>The tutorial text.</returns>
	private string GetTutorialText()
	{
		
		// Picks a text by language and then by m_iTutorialStep. Every inner switch returns in all
		// its cases, so no language case falls through into the next.
		switch( DataCache.m_eLanguageSelected )
		{
			case SystemLanguage.English:
			// English shares its case with default, so any language not listed here gets the
			// English text.
			default:
				switch (m_iTutorialStep)
				{
				case 1:
					return "Behold your experience screen! Victory will increase your experience towards your next level.";
				case 2:
					return "Each new level grants you points. These points are used to upgrade your attributes.";
				case 3:
					return "Each point into an attribute increases its strength.";
				case 4:
					return "Physical Attacks that are sure to strike. Each point increases damage by 1.";
				case 5:
					return "Magic Attacks are more powerful, but requires mana to cast. Each point increases damage by 1.";
				case 6:
					return "This is your defense. Increase it to reduce more damage after combining shield blocks.";
				case 7:
					return "Mana Capacity used for magic attacks. Increase to imrpove mana capacity and recovery rate.";
				case 8:
					return "Your health. Each point adds 5 HP to your maximum. A long life is a happy life!";
				case 9:
					return "These are Elemental Blocks. Enemies have different weaknesses to different elements and increasing adds more damage to each block. Experiment to find out!";
				case 10:
					return "A good balance of your attritubes is important for the variety of challenges you will face.";
				default:
					// Steps 11 and 12 both show this closing line, because only steps 1 to 10 have
					// their own text; each language below does the same.
					return "Distribute your points now before continuing.";
				}
			// Spanish, French, German and Russian use the same step numbers as English, each with
			// its own closing default.
			case SystemLanguage.Spanish:
				switch (m_iTutorialStep)
				{
				case 1:
					return "Observa la pantalla de experiencia! Las victorias incrementarán tu experiencia para alcanzar el siguiente nivel.";
				case 2:
					return "Cada nuevo nivel te otorgará puntos. Estos puntos se usan para mejorar tus atributos.";
				case 3:
					return "Cada punto en uno de tus atributos incrementará su poder.";
				case 4:
					return "El ataque incrementa tu daño físico. Cada punto invertido en este atributo aumentará tu daño en 1.";
				case 5:
					return "La magia incrementa tu daño mágico. Cada punto invertido en este atributo aumentará tu daño mágico en 1";
				case 6:
					return "Incrementa tu atributo de defensa y recibirás menos daño cuando rompas bloques defensivos.";
				case 7:
					return "Necesitas maná para lanzar ataques mágicos. Incrementa este atributo para aumentar el máximo de capacidad de maná disponible";
				case 8:
					return "Aumenta tu atributo de vida. Perderas la partida cuando tu vida llegue a cero. Cada punto invertido incrementara el máximo de vida en cinco";
				case 9:
					return "Elementales. Equipa objetos elementales en la armeria para hacer tus ataques mucho mas poderosos. ¡Los ataques elementales son super efectivos contra algunos enemigos!";
				case 10:
					return "Un buen balance de tus atributos es importante por la variedad de desafíos a los que te enfrentaras.";
				default:
					return "Reparte tus puntos antes de continuar.";
				}
			case SystemLanguage.French:
				switch (m_iTutorialStep)
				{
				case 1:
					return "Ton écran d'expérience ! Les victoires feront augmenter ton expérience afin de passer au niveau suivant.";
				case 2:
					return "Chaque nouveau niveau te donne des points. Ils sont utilisés pour améliorer tes attributs.";
				case 3:
					return "Chaque point attribué à un attribut augmente la force de ce dernier.";
				case 4:
					return "Physical Attacks that are sure to strike. Each point increases damage by 1.";
				case 5:
					return "Magic Attacks are more powerful, but requires mana to cast. Each point increases damage by 1.";
				case 6:
					return "This is your defense. Increase it to reduce more damage after combining shield blocks.";
				case 7:
					return "Mana Capacity used for magic attacks. Increase to imrpove mana capacity and recovery rate.";
				case 8:
					return "Your health. Each point adds 5 HP to your maximum. A long life is a happy life!";
				case 9:
					return "These are Elemental Blocks. Enemies have different weaknesses to different elements and increasing adds more damage to each block. Experiment to find out!";
				case 10:
					return "Un bon équilibre entre tes attributs est essentiel face à la diversité des épreuves que tu rencontreras.";
				default:
					return "Distribue tes points maintenant avant de continuer.";
				}
			case SystemLanguage.German:
				switch (m_iTutorialStep)
				{
				case 1:
					return "Beachte deine Erfahrungswerte! Durch einen Sieg gewinnst du Erfahrung, die dich der nächsten Ebene näher bringt.";
				case 2:
					return "Für jede neue Ebene bekommst du Punkte. Diese Punkte werden dazu verwendet, deine Attribute zu verbessern.";
				case 3:
					return "Jeder Punkt für ein Attribut stärkt es.";
				case 4:
					return "Physical Attacks that are sure to strike. Each point increases damage by 1.";
				case 5:
					return "Magic Attacks are more powerful, but requires mana to cast. Each point increases damage by 1.";
				case 6:
					return "This is your defense. Increase it to reduce more damage after combining shield blocks.";
				case 7:
					return "Mana Capacity used for magic attacks. Increase to imrpove mana capacity and recovery rate.";
				case 8:
					return "Your health. Each point adds 5 HP to your maximum. A long life is a happy life!";
				case 9:
					return "These are Elemental Blocks. Enemies have different weaknesses to different elements and increasing adds more damage to each block. Experiment to find out!";
				case 10:
					return "Ein guter Ausgleich deiner Attribute ist wichtig, da du vielen verschiedenen Herausforderungen gegenüberstehen wirst.";
				default:
					return "Verteile jetzt gleich deine Punkte, bevor du weitermachst.";
				}
			case SystemLanguage.Russian:
				switch (m_iTutorialStep)
				{
				case 1:
					return "Узри экран опыта! С победой повышается опыт на следующем уровне.";
				case 2:
					return "За каждый новый уровень ты получаешь баллы. Эти баллы используются для улучшения характеристик.";
				case 3:
					return "Каждый балл усиливает характеристику.";
				case 4:
					return "Physical Attacks that are sure to strike. Each point increases damage by 1.";
				case 5:
					return "Magic Attacks are more powerful, but requires mana to cast. Each point increases damage by 1.";
				case 6:
					return "This is your defense. Increase it to reduce more damage after combining shield blocks.";
				case 7:
					return "Mana Capacity used for magic attacks. Increase to imrpove mana capacity and recovery rate.";
				case 8:
					return "Your health. Each point adds 5 HP to your maximum. A long life is a happy life!";
				case 9:
					return "These are Elemental Blocks. Enemies have different weaknesses to different elements and increasing adds more damage to each block. Experiment to find out!";
				case 10:
					return "Для оптимальной формы героя нужно поддерживать баланс характеристик.";
				default:
					return "Распредели баллы перед переходом далее.";
				}

		}
	}
}
