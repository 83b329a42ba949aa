/*
 * Runs one match-three stage on an 8×8 board: it builds pooled pieces and the HUD, turns presses
 * and drags into swaps, finds runs, chains special pieces, collects neighbouring pickups, refills
 * columns and decides win or loss. The static map m_oJewelMapPosition holds pieces by [x, y] with
 * y = 0 the bottom row, and nearly every method reads or rewrites it. The steps follow one another
 * through shared flags rather than direct calls. Removals set m_fDelayDrop and
 * m_bNeedToDropJewels, Update then calls CheckForFallingJewels, and that sets
 * m_bNeedToCheckCascades, which leads to moveLateral and CheckForCascades. Goal counters are
 * tested in checkForEndStage.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System;

/*!
* \class GameController
* \brief Class use to hold whole game handlers
* Class use to hold whole game handlers and direct the behaviour of players game and monsters game actions.
*/
public class GameController : MonoBehaviour
{
	/// <summary>
	/// Spacing between cell centres in board-local units. With the two offsets below, column x sits
	/// at x × 18 − 63, so column 0 is at −63 and column 7 at 63. Row y sits at y × 18 − 64, from
	/// −64 for row 0 up to 62 for row 7.
	/// </summary>
	public const float m_fJewelDistance = 18.0f;
	public const float m_fBoardWidth = 63.0f;
	public const float m_fBoardHeight = 64.0f;

    /// <summary>
    /// Pieces that were told to Die and are still finishing their exit. UpdateJewelRemains drops
    /// each one as soon as its m_bIsDead flag is set.
    /// </summary>
    private List<GameObject> m_jewelRemains;

    /// <summary>
    /// Set after pieces are removed. Once m_fDelayDrop has run out, Update calls
    /// CheckForFallingJewels and clears this flag.
    /// </summary>
    private bool m_bNeedToDropJewels;
    private int m_iTotalRemovedJewels;

    /// <summary>
    /// Set whenever pieces are shifted or spawned. Update then tries moveLateral and, once no empty
    /// cell is left, calls CheckForCascades.
    /// </summary>
    private bool  m_bNeedToCheckCascades;

    private bool m_bMouseLeftDown = false;
    /// <summary>
    /// Cells of the pending swap: A is where the press started, B is the cell under the pointer
    /// now.
    /// </summary>
    private theSwap m_swapping;

	/// <summary>
	/// True from the moment a swap is applied until the button is released and Update checks
	/// whether the swap made a run.
	/// </summary>
	private bool m_bValidateSwap;
	/// <summary>
	/// Set by SwapJewels when a MULTI or joker piece fired. A swap that then makes no ordinary run
	/// still counts as a move instead of being reversed.
	/// </summary>
	private bool m_bNoValidateSwapMulti;

	/// <summary>
	/// Seconds Update must wait before any board logic runs. It is set to the latest scheduled
	/// removal plus 0.3, so pieces fall only after every removal has run.
	/// </summary>
	private float m_fDelayDrop;

	/// <summary>
	/// Five hint slots. ShowRandomHint fills slot i, and clearing a slot removes the hint mark from
	/// its piece.
	/// </summary>
	private Jewel[] m_oTip;
	/// <summary>
	/// Pieces found by HowManyMovesLeft that take part in at least one productive swap. The list is
	/// refilled on each call.
	/// </summary>
	private List<GameObject> m_hintJewels;

	/// <summary>
	/// Result of the last HowManyMovesLeft(1) call. Reset keeps rebuilding the board while this is
	/// zero.
	/// </summary>
	private int m_movesLeft; 
	
	/// <summary>
	/// Board phase. RESETING makes Update return at once. DROP_JEWELS is set while pieces move.
	/// Only PLAYING and SWAPPING run the timer and take input.
	/// </summary>
	public enum BState
	{
		PLAYING,
		DROP_JEWELS,
		SWAPPING,
		GAMEOVER,
		RESETING,
	};


	/// <summary>
	/// When true, the next tap goes to the pending power-up in m_eStateActionPu instead of starting
	/// a swap.
	/// </summary>
	private bool m_bPuNeedAction = false;
	private PowerUpsHUD.StateAction	m_eStateActionPu;
	/// <summary>
	/// Colour picked by the tap that follows PUChangeJewelsXColor.
	/// </summary>
	public Jewel.JColorType m_iFirstColorPU;
	public Jewel.JColorType m_iSecondColorPU;

	protected BState m_theBoardState;
	
	/// <summary>
	/// Whenever this is false, Update stops right after pruning remains. Reset sets it to true.
	/// </summary>
	protected bool m_bIsActive;
	/// <summary>
	/// Asks Update to run checkForEndStage once the board is quiet, meaning no fetch piece waits on
	/// row 0 and no run is left. Score, time, move and collect updates all set it.
	/// </summary>
	protected bool m_bCheckAfterActive;

	/// <summary>
	/// False while removals and drops are in progress. Taps cannot start a swap until
	/// CheckForCascades finds no run.
	/// </summary>
	protected bool m_bCanSwap;
	
	/// <summary>
	/// Grid cell under the last press, or −1 for none. It is reset after each swap attempt.
	/// </summary>
	protected int m_iMouseClickX;
	protected int m_iMouseClickY;

	/// <summary>
	/// Shared count of pieces in motion. While it is above zero, Update holds the board in
	/// DROP_JEWELS and skips cascade and swap logic. This class only ever sets it back to 0.
	/// </summary>
	public static int m_iCurrentlyMovingJewels;

	/// <summary>
	/// Board indexed by [x, y], with x counted from the left and y from the bottom. A null entry
	/// marks an empty cell. The field is static, so there is one shared board, and Reset replaces
	/// the array.
	/// </summary>
	public static GameObject[,] m_oJewelMapPosition;

	public GameObject m_oBoard;

	/// <summary>
	/// Pool of 64 pieces created once. A piece whose m_bIsDead is true is free for
	/// GetFirstJewelAvailable.
	/// </summary>
	private GameObject[] m_oJewelsObjectArray;

	private GameObject[] m_oJewelsFXDestroyObjectsArray;
	/// <summary>
	/// Pool of 64 floating score texts, handed out by GetFirstScoreTextAvailable.
	/// </summary>
	private GameObject[] m_oScoreTextArray;
	/// <summary>
	/// Pool of 64 combo flash effects. One whose isDead flag is set is free to reuse.
	/// </summary>
	private GameObject[] m_oJewelsFXComboObjectsArray;

	public Camera m_camera;
	public GameObject m_oPlayerObject;
	private PlayerController m_oPlayerController;

	//horde declaration
	public GameObject m_oEnemyObject;
	private EnemyController m_oEnemyController;

	//particle system
	public tk2dParticleSystemLiteToPosition m_oParticlesManaHeal;	//!< particle use for manahealjewels explosion
	public tk2dParticleSystemFloor m_oParticlesDamage;	//!< particle use for attackjewels damage explosion

	private PlayerData m_oPlayerData;

	private tk2dTextMesh m_oCoinsLabel;				//!< label for Total Coins
	private tk2dTextMesh m_oKeysLabel;				//!< label for Total Keys
	private tk2dTextMesh m_oScoreLabel;				//!< label for the Game score
	public GameObject m_oScoreHolder;
	public GameObject m_oTargetLabel;				///!< variable use target label value
	public GameObject m_oTargetLabelB;				///!< variable use target label value

	//Level stages definition
	private int m_iGameScore; 						//!< variable use to hold the current Game score
	private DEFS.LEVELS_TYPES m_eGameType;			//!< variable use to hold current game type
	private int m_iTotalMovements;					//!< variable use to hold current total movements
	private int m_iMaxMovements;					//!< variable use to hold the max quantity of movements for stage
	private float m_fTimeLeft;						//!< variable use to hold current time left for complete stage
	private int m_iScoreTarget;						//!< variable use to hold the target score for stage
	private int m_iFetchQuestTarget;				//!< variable use to hold number of fetches quest to complete the stage
	private int m_iFetchQuestAmount;				//!< variable use to hold number of fetches quest have been completed
	/// <summary>
	/// Launched minus collected is the number of fetch pieces still on the board. SetupJewel stops
	/// drawing more fetch pieces once that difference passes 2.
	/// </summary>
	private int m_iFetchQuestLaunched;				//!< variable use to hold number of jewels fetch have been launched
	private int m_iNumTotemToDestroy;				//!< variable use to number of totems to destroy
	private int m_iNumTotemDestroyed;				//!< variable use to hold totem quest have been destroyed by matches
	/// <summary>
	/// Same bookkeeping for totems. Launched minus destroyed is the number of totems on the board,
	/// and SetupJewel caps it the same way.
	/// </summary>
	private int m_iNumTotemLaunched;				//!< variable use to jewels of type totem have been launched in the board
	private int m_iLevelSelected;					//!< variable use to hold current level selected

	private bool m_bGameStarted = false;			//!< variable use to hold if stage have been started
	private bool m_bGameFinished = false;			//!< variable use to hold if stage have been finished
	private bool m_bGamePaused = false;				//!< variable use to hold if stage have been paused

	public GameObject m_oEnemyHUD;					//!< variable use to holde all the elements that compose a monster
	public GameObject m_oVSSymbol;					//!< variable use to result 2 sides battle

	//new variables for levels type
	private bool m_bFetchQuestEnabled = false;
	private bool m_bFetchQuestTimeEnabled = false;
	private bool m_bFetchQuestMoveEnabled = false;
	private bool m_bTotem = false;
	private bool m_bTotemMovements = false;
	private bool m_bTotemScore = false;
	private bool m_bTotemTime = false;
    public bool m_bEnemyEnabled = false; //!< variable use to time control for enemy attacks and enemies actions

	/// <summary>
	/// Seconds of unpaused play, counted by CountTimeFetchTotem on stages without an enemy.
	/// </summary>
	private float m_fFetchTotemTime = 0;
	/// <summary>
	/// Set from the level's monster value on stages without an enemy. AddFetchTotemScore compares
	/// it with the elapsed time.
	/// </summary>
	private float m_fFetchTotemStageTimeScore;

	//special screens
	private GameObject m_oPausePanel;
	private GameObject m_oExpPanel;
	private GameObject m_oEndPanel;
	public GameObject m_oWinPanel;
	private GameObject m_oLoseMessage;

	//bars HUD
	private ProgressBar m_oPlayerLifeBar;
	private ProgressBar m_oPlayerManaBar;
	private ProgressBar m_oEnemyLifeBar;
	private ProgressBar m_oEnemyAttackBar;

	/// <summary>
	/// True after a swap in the current press, and cleared only when the button is released. So one
	/// press makes at most one swap, and that swap's check waits for the release.
	/// </summary>
	private bool m_bSwappedInThisClick = false;

	/// <summary>
	/// Per-cell delay in seconds before a marked piece is removed. SetTimeForRemoval keeps the
	/// smallest value given, and ResetTimeForRemove sets every cell to 100.
	/// </summary>
	private float[,] m_fTimeForRemove;

	//powerup
	private bool m_bPUEnabled = false;
	
	/// <summary>
	/// Level of the power-up in use, passed in by the PU* entry points. It sets how many pieces
	/// change or how large the bomb blast is.
	/// </summary>
	private int m_iPuLevel = 1;

	public GameObject m_oStanSpeaker;

	//combo 
	private float m_fComboTime= 0;
	/// <summary>
	/// Number of scoring runs in the current combo window. AddCombo raises it, and it returns to 0
	/// when m_fComboTime runs out.
	/// </summary>
	private int m_iComboValue = 0;
	/// <summary>
	/// Board side. Several bounds checks use the literal 7, and m_aColumnHaveRock has a literal
	/// length of 8, so they assume this stays 8.
	/// </summary>
	private int m_iBoardSize = 8;
	/// <summary>
	/// Score factor used by CountItems. AddCombo sets it from the player level, and it falls back
	/// to 1 when the combo window ends.
	/// </summary>
	private float m_fComboMultiplier = 1;

	/// <summary>
	/// Per-column flag that bars fetch pieces from being drawn or placed in that column.
	/// createBlockedZoneLaunchForFetchs sets it for columns 0 and 7 only.
	/// </summary>
	private bool[] m_aColumnHaveRock = new bool[8];

	//Color Layer
	private float m_fEffectTime = 0.085f;
	public GameObject m_oEffectColorLayer;

	//Anchors positionhs
	public GameObject m_oHordeManager;
	
	public GameObject m_oAnchorLowerCenter;
	public GameObject m_oAnchorMiddleCenter;
	public GameObject m_oAnchorUpperCenter;
	public GameObject m_oAnchorUpperRight;
	
	//Panel for fixed displayitems
	private GameObject m_oDiamondsEndDisplay;
	private GameObject m_oKeysEndDisplay;
	
	public GameObject m_oCoinsPanel;
	
	/// <summary>
	/// Moves made this stage, as shown by ScoreHolder. It is kept apart from m_iTotalMovements,
	/// which addExtraMovements can lower.
	/// </summary>
	private int m_iMovements = 0;
	
	//Tutorials Block
	public GameObject m_oTutorial1Block;
	public GameObject m_oTutorial2Block;
	public GameObject m_oTutorial3Block;
	
	public GameObject m_oTutorialBattleScore;
	public GameObject m_oTutorialBattleMovements;
	public GameObject m_oTutorialBattleTime;
	
	public GameObject m_oTutorialFetchquest;
	public GameObject m_oTutorialFetchquestMovements;
	public GameObject m_oTutorialFetchquestTime;
	
	public GameObject m_oTutorialTotemDestroyer;
	public GameObject m_oTutorialTotemTime;
	public GameObject m_oTutorialTotemMovements;
	public GameObject m_oTutorialTotemScore;
	
	//Particles
	private GameObject m_oParticleJewels;
	
	//PowerUpHud
	public GameObject m_oPowerUpsHud;

	/// <summary>
	/// While true, the stage timer in Update does not count down.
	/// </summary>
	public bool m_bTutorialEnabled = false;

    /// <summary>
    /// Gate used by CanPlaySound to let only one sound through at a time.
    /// </summary>
    private bool m_bPlaySound = true;

	/// <summary>
	/// Runs before Start. It registers this controller in DataCache and prepares the piece-type
	/// source. It also hides the colour flash layer and hands SoundManager 32 child audio sources.
	/// </summary>
	private void Awake() {
		DataCache.m_eStageDisplayed = DEFS.SCREEN_DISPLAYED.SCREEN_GAME_SCENE;

        DataCache.setGameController(this);
        DataCache.setMapSceneController(null);

        // Must come before any SetupJewel call, since SetupJewel draws types from
        // GameControllerJewels.getJewelType.
        GameControllerJewels.InitializeLevelJewels();

		m_oPlayerData = DataCache.getPlayerData();

		//keep screen in landscape
		Screen.autorotateToLandscapeLeft = false;
		Screen.autorotateToLandscapeRight = false;
		
		//Initialize effect color sprite
		tk2dSprite oEffectSprite = m_oEffectColorLayer.GetComponent<tk2dSprite>();
		// The flash layer starts as transparent white and is scaled by 300 on x and y. DoEffect
		// later tints it and fades it in and out.
		oEffectSprite.color = new Color(1.0f, 1.0f, 1.0f, 0);
		oEffectSprite.scale = new Vector3(300, 300 ,1);
		m_oEffectColorLayer.SetActive(false);

        m_oHordeManager.SetActive(true);

        //SOUND
        List<GameObject> aSoundPlayers = new List<GameObject>(32);
        // Each child carries one AudioSource and is parented under this object, so the players are
        // destroyed together with it.
        for (int i = 0; i < 32; i++)
        {
            GameObject child = new GameObject();
            child.AddComponent<AudioSource>();
            aSoundPlayers.Add(child);
            child.transform.parent = this.gameObject.transform;
        }

        SoundManager.Init(aSoundPlayers);
	}

	/// <summary>
	/// Builds the stage. It reads the selected level and its type, then sets goals and HUD layout,
	/// creates the pools, panels and board, and starts the stage music. Order matters: the pools
	/// and m_aColumnHaveRock must exist before Reset, which draws pieces from the pool and asks
	/// SetupJewel where fetch pieces may go.
	/// </summary>
	void Start () {
        // While the stage is shown, the device back button calls Pause.
        NoodleBackHandler.setStateWithDelegate(NoodleBackHandler.State.GAME_BASE, new NoodleBackHandler.BackDelegate(Pause));

		// Five hint slots, matching the loop bound in Update that clears hints.
		m_oTip = new Jewel[5];
		Application.targetFrameRate = 60;
        
        DataCache.initializeDataCache();

        // The single-battle jewel quests count from 0 in each battle, however the last one ended.
        DailyQuestManager.ResetJewelDestroyed();
        DailyQuestManager.ResetJewelDestroyedOfType();

        m_iLevelSelected = DataCache.getLevelSelected();
        m_eGameType = LevelsDefinitions.getLevelType(m_iLevelSelected);

        //tutorial: first battle
        if (m_iLevelSelected == 1 && m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_FIRST_BATTLE) == 0)
        {
            // Seeds UnityEngine.Random with the level number, so the draws that use it repeat from
            // run to run on this tutorial.
            UnityEngine.Random.seed = m_iLevelSelected;
            m_bTutorialEnabled = true;
            m_oPowerUpsHud.SetActive(false);
        }

        //tutorial: more jewels
        if (m_iLevelSelected == 2 && m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_MORE_JEWELS) == 0)
        {
            UnityEngine.Random.seed = m_iLevelSelected;
            m_bTutorialEnabled = true;
            m_oPowerUpsHud.SetActive(false);
        }

        //tutorial: powerups
        if (m_iLevelSelected == 3 && m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_POWERUPS_HUD) == 0)
        {
            m_bTutorialEnabled = true;
            m_oPowerUpsHud.SetActive(true);
        }

        // Each stage type has its own tutorial flag. Any unseen one turns on m_bTutorialEnabled,
        // which also freezes the timer.
        if (m_eGameType == DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_SCORE) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        else if (m_eGameType == DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_MOVEMENTS) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        else if (m_eGameType == DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_BATTLE_TIME) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        else if (m_eGameType == DEFS.LEVELS_TYPES.FETCHQUEST)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_FETCH) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        else if (m_eGameType == DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_FETCH_MOVEMENTS) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        else if (m_eGameType == DEFS.LEVELS_TYPES.FETCHQUEST_TIME)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_FETCH_TIME) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        else if (m_eGameType == DEFS.LEVELS_TYPES.TOTEM_DESTROYER)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_TOTEM) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        else if (m_eGameType == DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_TIME) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        else if (m_eGameType == DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_MOVE) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        else if (m_eGameType == DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_TOTEM_SCORE) == 0)
            {
                m_bTutorialEnabled = true;
            }
        }
        
        // Every goal counter starts at zero. The switch below fills in only the counters that this
        // stage type uses.
        m_iTotalMovements = 0;
		m_iGameScore = 0;
		m_iScoreTarget = 0;
		m_iMaxMovements = 0;
		m_fTimeLeft = 0.0f;
		
		m_iFetchQuestTarget = 0;
		m_iFetchQuestAmount = 0;
		m_iFetchQuestLaunched = 0;
		
		m_iNumTotemToDestroy = 0;
		m_iNumTotemDestroyed = 0;
		m_iNumTotemLaunched = 0;
		
		m_fFetchTotemTime = 0.0f;

		m_iMovements = 0;

		//special stages configurations
		m_bFetchQuestEnabled = false;
		m_bFetchQuestTimeEnabled = false;
		m_bFetchQuestMoveEnabled = false;
		m_bTotem = false;
		m_bTotemMovements = false;
		m_bTotemScore = false;
		m_bTotemTime = false;
		m_bEnemyEnabled = false;
        
		m_bPUEnabled = false;
        
		// Removal delays for the 8×8 board, all set to 100 until a removal is scheduled.
		m_fTimeForRemove = new float[m_iBoardSize, m_iBoardSize];
        ResetTimeForRemove();

		m_bSwappedInThisClick = false;

        // Components cached for the per-frame calls in Update and in the scoring code.
        m_oPlayerController = m_oPlayerObject.GetComponent<PlayerController>();
		m_oEnemyController = m_oEnemyObject.GetComponent<EnemyController>();

		//change score target holder
		GameObject oTargetScoreHolder = GameObject.FindGameObjectWithTag("TargetScoreHolder");
		// Both target holders are found by tag. Their original y and z are kept, so only x changes
		// with the layout.
		Vector3 oOldPositionScoreHolder = oTargetScoreHolder.transform.localPosition;
		
		GameObject oTargetScoreHolderB= GameObject.FindGameObjectWithTag("TargetScoreHolderB");
		Vector3 oOldPositionScoreHolderB = oTargetScoreHolderB.transform.localPosition;

		//Coins Panel
		m_oCoinsPanel = (GameObject)Instantiate(Resources.Load("Prefabs/CoinsPanel"));
		m_oCoinsPanel.transform.parent = m_oAnchorMiddleCenter.transform;
		m_oCoinsPanel.SetActive(false);
		// ForceStart is called while the panel is inactive, a state in which Unity would not run
		// its Start.
		m_oCoinsPanel.GetComponent<CoinsPanel>().ForceStart();
		
		//initialize game mode
		switch(m_eGameType)
		{
			// Single-goal stages move holder A to x −8 and hide holder B. Two-goal stages (fetch
			// or totem plus moves, time or score) move A to −26 and B to 9. Monster stages also
			// turn on the enemy.
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE:		
				oTargetScoreHolder.transform.localPosition = new Vector3(-8f,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.SetActive(false);
				m_bEnemyEnabled = true;
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
				m_iMaxMovements = LevelsDefinitions.getLevelMovements(m_iLevelSelected);
				oTargetScoreHolder.transform.localPosition = new Vector3(-8f,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.SetActive(false);
				m_bEnemyEnabled = true;
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:		
				m_iScoreTarget = LevelsDefinitions.getLevelScore(m_iLevelSelected);
				oTargetScoreHolder.transform.localPosition = new Vector3(-8f,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.SetActive(false);
				m_bEnemyEnabled = true;
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:			
				m_fTimeLeft = LevelsDefinitions.getLevelTime(m_iLevelSelected);
				oTargetScoreHolder.transform.localPosition = new Vector3(-8f,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.SetActive(false);
				m_bEnemyEnabled = true;
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST:				
				m_bFetchQuestEnabled = true;
				m_iFetchQuestTarget = LevelsDefinitions.getFetchQuestAmount(m_iLevelSelected);
				oTargetScoreHolder.transform.localPosition = new Vector3(-8f,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.SetActive(false);
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:					
				m_bFetchQuestMoveEnabled = true;
				m_iFetchQuestTarget= LevelsDefinitions.getFetchQuestAmount(m_iLevelSelected);
				m_iMaxMovements = LevelsDefinitions.getLevelMovements(m_iLevelSelected);
				oTargetScoreHolder.transform.localPosition = new Vector3(-26,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.transform.localPosition = new Vector3(9,oOldPositionScoreHolderB.y, oOldPositionScoreHolderB.z);
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:					
				m_bFetchQuestTimeEnabled = true;
				m_iFetchQuestTarget = LevelsDefinitions.getFetchQuestAmount(m_iLevelSelected);
				m_fTimeLeft = LevelsDefinitions.getLevelTime(m_iLevelSelected);
				oTargetScoreHolder.transform.localPosition = new Vector3(-26,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.transform.localPosition = new Vector3(9,oOldPositionScoreHolderB.y, oOldPositionScoreHolderB.z);	
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:						
				m_iNumTotemToDestroy = LevelsDefinitions.getNumOfTotemsToDestroy(m_iLevelSelected);
				m_bTotem = true;
				oTargetScoreHolder.transform.localPosition = new Vector3(-8f,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.SetActive(false);
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:							
				m_iNumTotemToDestroy = LevelsDefinitions.getNumOfTotemsToDestroy(m_iLevelSelected);
				m_iMaxMovements = LevelsDefinitions.getLevelMovements(m_iLevelSelected);
				m_bTotemMovements = true;
				oTargetScoreHolder.transform.localPosition = new Vector3(-26,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.transform.localPosition = new Vector3(9,oOldPositionScoreHolderB.y, oOldPositionScoreHolderB.z);				
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:							
				m_iNumTotemToDestroy = LevelsDefinitions.getNumOfTotemsToDestroy(m_iLevelSelected);
				m_iScoreTarget = LevelsDefinitions.getLevelScore(m_iLevelSelected);
				m_bTotemScore = true;
				oTargetScoreHolder.transform.localPosition = new Vector3(-26,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.transform.localPosition = new Vector3(9,oOldPositionScoreHolderB.y, oOldPositionScoreHolderB.z);				
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:								
				m_iNumTotemToDestroy = LevelsDefinitions.getNumOfTotemsToDestroy(m_iLevelSelected);
				m_fTimeLeft = LevelsDefinitions.getLevelTime(m_iLevelSelected);
				m_bTotemTime = true;
				oTargetScoreHolder.transform.localPosition = new Vector3(-26,oOldPositionScoreHolder.y, oOldPositionScoreHolder.z);
				oTargetScoreHolderB.transform.localPosition = new Vector3(9,oOldPositionScoreHolderB.y, oOldPositionScoreHolderB.z);				
				break;
		}
		
		//score text
		InitializeScoreText();
		
		//jewels fx combo 
		InitializeJewelsFXCombo();
		
		//jewels
		InitializeJewels ();
		InitializeLabels();

        //Initialize HUD ProgressBars
        InitializeBars();
        // Without an enemy, the monster HUD and the VS symbol are hidden. The level's monster
        // value is then used as m_fFetchTotemStageTimeScore.
        if (!m_bEnemyEnabled)
        {
            m_oEnemyHUD.SetActive(false);
            m_oVSSymbol.SetActive(false);

            m_fFetchTotemStageTimeScore = (int)LevelsDefinitions.getLevelMonster(m_iLevelSelected);
        }
		
		//pause panel
		m_oPausePanel = (GameObject)Instantiate(Resources.Load("Prefabs/PausePanel"));
		m_oPausePanel.transform.parent = m_oAnchorMiddleCenter.transform;
		// PausePanel.Start is called before the panel is hidden, so the panel is ready the first
		// time Pause shows it.
		m_oPausePanel.GetComponent<PausePanel>().Start();
		m_oPausePanel.SetActive(false);

		//exp panel
		m_oExpPanel = (GameObject)Instantiate(Resources.Load("Prefabs/ExpPanel"));
		m_oExpPanel.transform.parent = m_oAnchorMiddleCenter.transform;
		m_oExpPanel.SetActive(false);

        //end screen
        m_oEndPanel = (GameObject)Instantiate(Resources.Load("Prefabs/EndPanel"));
        m_oEndPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oEndPanel.SetActive(false);

        //lose message
        m_oLoseMessage = (GameObject)Instantiate(Resources.Load("Prefabs/LoseMessage"));
        m_oLoseMessage.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oLoseMessage.SetActive(false);

        //win screen
        m_oWinPanel = (GameObject)Instantiate(Resources.Load("Prefabs/WinPanel"));
        m_oWinPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oWinPanel.transform.localPosition = new Vector3(0,0,0);
        m_oWinPanel.SetActive(false);
      
        //particle
        m_oParticleJewels = (GameObject)Instantiate(Resources.Load("Prefabs/ParticlesPrefabs/BreakJewelParticles"));
        m_oParticleJewels.transform.parent = m_oBoard.transform;
        m_oParticleJewels.transform.localPosition = new Vector3(0, 0, 0);
        
        //special blocks for fetchs or totems are deactive
		createBlockedZoneLaunchForFetchs();

		// Builds a board with no ready-made run and at least one legal move.
		// createBlockedZoneLaunchForFetchs must run just before this, because SetupJewel reads
		// m_aColumnHaveRock while filling the board.
		Reset ();

        // suppress input while we are loading
        m_bGameStarted = false;

		// The init message stays under the centre anchor. Input remains off until
		// SetGameStarted(true) is called.
		GameObject oInitMessage = (GameObject)Instantiate(Resources.Load("Prefabs/InitMessage"));
		oInitMessage.transform.parent = m_oAnchorMiddleCenter.transform;


        SoundManager.PlayStageSound(m_iLevelSelected);

        m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_PLAYED, 1);

        // An APP_RATE value of 2 is reset to 0 each time a stage starts.
        if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.APP_RATE) == 2)
        {
            m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.APP_RATE, 0);
        }
	}
	
	public int GetTotemsToDestroy(){
		return m_iNumTotemToDestroy;
	}
	public int GetTotemsDestroyed(){
		return m_iNumTotemDestroyed;
	}

	//Stage flags section
	public void SetGameStarted(bool _bValue){
		// A call with true on an enemy stage starts UpdateEnemyStats. Any other call, including
		// one with false, starts the elapsed-time coroutine CountTimeFetchTotem. Both coroutines
		// end on their own once m_bGameFinished is set.
		m_bGameStarted = _bValue;
		if(_bValue && m_bEnemyEnabled){
			StartCoroutine ("UpdateEnemyStats");
		}else{
			StartCoroutine ("CountTimeFetchTotem");
		}
	}
	
	public bool GetGameStarted(){
		return m_bGameStarted;
	}

	public void SetGameFinished(bool _bValue){
		m_bGameFinished = _bValue;
	}

	public void SetGamePaused(bool _bValue){
		m_bGamePaused = _bValue;
	}

	public bool GetGamePaused(){
		return m_bGamePaused;
	}
	
	public GameObject GetPausePanel()
	{
		return m_oPausePanel;
	}	

	//ScoreText pool implementation
	private void InitializeScoreText(){
		//create all the scoretext object
		m_oScoreTextArray = new GameObject[m_iBoardSize * m_iBoardSize];
		// Creates one text per cell, parented to the object tagged PoolsHolder and hidden until
		// used.
		for (int i = 0; i < m_iBoardSize * m_iBoardSize; i++	) {
			m_oScoreTextArray[i] = (GameObject)Instantiate(Resources.Load("Prefabs/ScoreFont"), new Vector3(0,0,0), Quaternion.identity);
			m_oScoreTextArray[i].transform.parent = GameObject.FindWithTag("PoolsHolder").transform;
			m_oScoreTextArray[i].SetActive(false);
		}
	}
	
	/// <summary>
	/// Linear scan for the first text whose controller is not active. Returns null when all 64 are
	/// busy, and callers test for that before use.
	/// </summary>
	public GameObject GetFirstScoreTextAvailable(){
		for(int i = 0; i < m_oScoreTextArray.Length; i++){
			GameObject oScoreText = m_oScoreTextArray[i];
			ScoreTextController oScoreTextController = oScoreText.GetComponent<ScoreTextController>();
			
			if(!oScoreTextController.GetIsActive()){
				return oScoreText;
			}
		}
		return null;
	}

	private void InitializeJewelsFXCombo(){
		// One combo effect per cell, parented to the board so the effects share its local
		// coordinates.
		m_oJewelsFXComboObjectsArray = new GameObject[m_iBoardSize * m_iBoardSize];
		for ( int i = 0 ; i < m_iBoardSize * m_iBoardSize ; i++ )
		{
			m_oJewelsFXComboObjectsArray[i] = (GameObject)Instantiate( Resources.Load("Prefabs/JewelFXCombo") , new Vector3( 0 , 0 , 0) , Quaternion.identity );
			m_oJewelsFXComboObjectsArray[i].transform.parent = m_oBoard.transform;
			
		}
	}
	
	/// <summary>
	/// Returns the first effect that reports isDead, or null if none is free. Callers skip the
	/// effect when null comes back.
	/// </summary>
	private GameObject GetFirstJewelFXComboAvailable(){
		
		for(int i = 0 ; i < m_oJewelsFXComboObjectsArray.Length ; i++){
			GameObject oJewelFxCombo = m_oJewelsFXComboObjectsArray[i];
			JewelFXComboController oJewelFXCombo = oJewelFxCombo.gameObject.GetComponent<JewelFXComboController>();
			if(oJewelFXCombo.isDead){
				return oJewelFxCombo;
			}
		}
		return null;
	}

	private void InitializeJewels(){
		//Create all the jewels
        m_oJewelsObjectArray = new GameObject[m_iBoardSize * m_iBoardSize];
        // 64 pieces, one per cell. Each gets its pool index as m_iID and waits at the origin until
        // SetupJewel places it.
        for (int i = 0; i < m_iBoardSize * m_iBoardSize; i++)
        {
			m_oJewelsObjectArray[i] =  (GameObject)Instantiate(Resources.Load("Prefabs/Jewel"));
			m_oJewelsObjectArray[i].transform.position = new Vector3(0,0,0);
			m_oJewelsObjectArray[i].transform.parent = m_oBoard.transform;
			m_oJewelsObjectArray[i].GetComponent<Jewel>().m_iID = i;
		}
	}
	
    /// <summary>
    /// Finds the HUD labels by tag and fills them. Each stage type picks the icon for the target
    /// holders and which counters they show.
    /// </summary>
    private void InitializeLabels()
	{
		//Coins label
		m_oCoinsLabel = GameObject.FindGameObjectWithTag("PlayerCoinsMesh").GetComponent<tk2dTextMesh>();
		m_oCoinsLabel.text = Helpers.ProcessIntValue( m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_COINS));
			
		//TOTAL KEYS
		m_oKeysLabel = GameObject.FindGameObjectWithTag("PlayerKeysMesh").GetComponent<tk2dTextMesh>();
		m_oKeysLabel.text = "" + m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_KEYS);

		//SCORE LABEL
		m_oScoreLabel = GameObject.FindGameObjectWithTag("ScoreMesh").GetComponent<tk2dTextMesh>();
		m_oScoreLabel.text = Helpers.ProcessIntValue( m_iGameScore );

		switch(m_eGameType)
		{
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
				// A plain monster battle has no extra goal, so the target label and its holder are
				// hidden.
				m_oTargetLabel.renderer.enabled = false;
				GameObject.FindGameObjectWithTag("TargetScoreHolder").renderer.enabled = false;
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
				UpdateLabelMovementsleft();
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite("ObjetiveTurn");
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
				Helpers.SetText(m_oTargetLabel, Helpers.ProcessIntValue(m_iScoreTarget));
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite("ObjetiveFlag");
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
				UpdateLabelTime();
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite("ObjetiveTime");
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().scale = new Vector3(1,1,1);
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST:
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite( LevelsDefinitions.getFetchQuestItemString(m_iLevelSelected) );
				UpdateFetchQuestLabel();
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite( LevelsDefinitions.getFetchQuestItemString(m_iLevelSelected) );
				GameObject.FindGameObjectWithTag("TargetScoreHolderB").GetComponent<tk2dSprite>().SetSprite("ObjetiveTurn");
				UpdateFetchQuestLabel();
				UpdateLabelMovementsleft();
				break;
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite( LevelsDefinitions.getFetchQuestItemString(m_iLevelSelected) );
				GameObject.FindGameObjectWithTag("TargetScoreHolderB").GetComponent<tk2dSprite>().SetSprite("ObjetiveTime");
				UpdateFetchQuestLabel();
				UpdateLabelTime();
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite( LevelsDefinitions.getTotemString(m_iLevelSelected) );
				UpdateTotemQuestLabel();
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite( LevelsDefinitions.getTotemString(m_iLevelSelected) );
				GameObject.FindGameObjectWithTag("TargetScoreHolderB").GetComponent<tk2dSprite>().SetSprite("ObjetiveTurn");
				UpdateTotemQuestLabel();
				UpdateLabelMovementsleft();
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite( LevelsDefinitions.getTotemString(m_iLevelSelected) );
				GameObject.FindGameObjectWithTag("TargetScoreHolderB").GetComponent<tk2dSprite>().SetSprite("ObjetiveFlag");
				UpdateTotemQuestLabel();
				Helpers.SetText(m_oTargetLabelB, Helpers.ProcessIntValue(m_iScoreTarget));
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
				GameObject.FindGameObjectWithTag("TargetScoreHolder").GetComponent<tk2dSprite>().SetSprite( LevelsDefinitions.getTotemString(m_iLevelSelected) );
				GameObject.FindGameObjectWithTag("TargetScoreHolderB").GetComponent<tk2dSprite>().SetSprite("ObjetiveTime");
				UpdateTotemQuestLabel();
				UpdateLabelTime();
				break;
		}
	}
	
	public void UpdateFetchQuestLabel()
	{
		// Shows collected over required, for example 2/5.
		Helpers.SetText(m_oTargetLabel, m_iFetchQuestAmount +"/"+ m_iFetchQuestTarget);
	}
	
	public void UpdateTotemQuestLabel()
	{
		// Shows destroyed over required totems, for example 1/3.
		Helpers.SetText(m_oTargetLabel, m_iNumTotemDestroyed +"/"+ m_iNumTotemToDestroy);
	}
	
	public void UpdateLabelMoneyValue()
	{
		m_oCoinsLabel.text = Helpers.ProcessIntValue(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_COINS));
	}
	public void UpdateLabelKeysValue()
	{
		m_oKeysLabel.text = Helpers.ProcessIntValue(m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_KEYS));
	}
	
	/// <summary>
	/// Adds to the score and refreshes the label. UpdateLabelScore also asks Update to recheck the
	/// end of stage, which score goals need.
	/// </summary>
	public void AddScore(int _iValue)
	{
		m_iGameScore += _iValue;
		UpdateLabelScore ();
	}

	/// <summary>
	/// Adds 5000 per fetch piece collected or totem destroyed, whichever way
	/// m_fFetchTotemStageTimeScore compares with the elapsed time.
	/// </summary>
	public void AddFetchTotemScore()
	{
		if(m_fFetchTotemStageTimeScore < m_fFetchTotemTime){
            m_iGameScore += 5000;
		}else{
            m_iGameScore += 5000;			 
		}
		UpdateLabelScore ();
	}

	/// <summary>
	/// Also sets m_bCheckAfterActive, so a score target is tested once the board settles.
	/// </summary>
	public void UpdateLabelScore()
	{
		m_oScoreLabel.text = Helpers.ProcessIntValue( m_iGameScore );
		m_bCheckAfterActive = true;
    }

    public int getGameScore()
    {
        return m_iGameScore;
    }

    public int GetGameMovements()
    {
        return m_iMovements;
    }

	/// <summary>
	/// Splits the whole seconds into minutes and seconds, two digits each. For example, 125.7 s
	/// truncates to 125, which becomes 2 minutes and 5 seconds, shown as 02:05. Two-goal time
	/// stages show it on label B, all others on label A.
	/// </summary>
	public void UpdateLabelTime()
	{
		int TempTime = (int)m_fTimeLeft;
		int iNumMinutes = 0;
		while(TempTime>59){
			TempTime-=60;
			iNumMinutes++;
		}

		string sMinutes;
		if(iNumMinutes>9){
			sMinutes = ""+iNumMinutes;
		}else{
			sMinutes = "0"+iNumMinutes;
		}
		
		string sSeconds;
		if(TempTime>9){
			sSeconds = ""+TempTime;
		}else{
			sSeconds = "0"+TempTime;
		}
		
		if(m_bFetchQuestTimeEnabled || m_bTotemTime)		
			Helpers.SetText(m_oTargetLabelB, sMinutes +":"+ sSeconds);
		else
			Helpers.SetText(m_oTargetLabel, sMinutes +":"+ sSeconds);
	}
	
	/// <summary>
	/// Moves left is m_iMaxMovements − m_iTotalMovements, clamped at 0, so 20 − 23 shows 0.
	/// Reaching 0 also requests an end-of-stage check. Two-goal stages show it on label B, monster
	/// stages on label A.
	/// </summary>
	public void UpdateLabelMovementsleft()
	{
		if(m_bFetchQuestMoveEnabled || m_bTotemMovements || m_eGameType == DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS)
		{
			int iMovementsLeft = m_iMaxMovements - m_iTotalMovements;
			if(iMovementsLeft <= 0)
			{
				iMovementsLeft = 0;
				m_bCheckAfterActive = true;
			}
			if(m_bFetchQuestMoveEnabled || m_bTotemMovements)
				Helpers.SetText(m_oTargetLabelB, iMovementsLeft.ToString() );
			else
				Helpers.SetText(m_oTargetLabel, iMovementsLeft.ToString() );
		}
	}
	
	public ProgressBar GetEnemyLifeBar()
	{
		return m_oEnemyLifeBar;
	}
	
	public ProgressBar GetPlayerLifeBar()
	{
		return m_oPlayerLifeBar;
	}
	
	public ProgressBar GetPlayerManaBar()
	{
		return m_oPlayerManaBar;
	}

    /// <summary>
    /// Bars are found by tag and sized from the controllers stored in DataCache. Those controllers
    /// must therefore be registered before Start reaches this call.
    /// </summary>
    public void InitializeBars()
    {
        m_oPlayerLifeBar = GameObject.FindWithTag("PlayerLifeBar").GetComponent<ProgressBar>();
        m_oPlayerManaBar = GameObject.FindWithTag("PlayerManaBar").GetComponent<ProgressBar>();
        m_oEnemyLifeBar = GameObject.FindWithTag("EnemyLifeBar").GetComponent<ProgressBar>();
        m_oEnemyAttackBar = GameObject.FindWithTag("EnemyAttackBar").GetComponent<ProgressBar>();

        m_oPlayerLifeBar.InitializeLife( DataCache.getPlayerController().getPlayerLife());
        m_oPlayerManaBar.InitializeLife( DataCache.getPlayerController().getPlayerMana());
        m_oEnemyLifeBar.InitializeLife(DataCache.getEnemyController().getEnemyLife());
        m_oEnemyAttackBar.InitializeAttack(DataCache.getEnemyController().getEnemyAttackTime());
    }

	/// <summary>
	/// Returns the first pooled piece with m_bIsDead set, or null when every piece is alive.
	/// Callers filling an empty cell rely on a free piece being there.
	/// </summary>
	private GameObject GetFirstJewelAvailable()
	{
		for (int i = 0; i < m_oJewelsObjectArray.Length; i++) {
			GameObject oJewelActual = m_oJewelsObjectArray[i];
			Jewel oJewelComponent = oJewelActual.gameObject.GetComponent<Jewel>();
			if ( oJewelComponent.m_bIsDead ) {
				return oJewelActual;
			}
		}
        return null;
	}

	/// <summary>
	/// Places a pooled piece at cell (x, y), draws its type and resets it. Fetch and totem pieces
	/// are rationed: once the quota is met, or more than two uncollected ones are out, the type is
	/// redrawn until it is something else.
	/// </summary>
	private void SetupJewel(GameObject _objectJewel, int _x, int _y)
	{
        // Cell (2, 0) lands at local (2·18 − 63, 0·18 − 64), which is (−27, −64).
        _objectJewel.transform.localPosition = new Vector3(_x * m_fJewelDistance - m_fBoardWidth, _y * m_fJewelDistance - m_fBoardHeight, 0);

		Jewel.JColorType eRandomJewelType = GameControllerJewels.getJewelType();

		if(m_bFetchQuestEnabled || m_bFetchQuestMoveEnabled || m_bFetchQuestTimeEnabled){
			// Fetch pieces are also barred in columns flagged in m_aColumnHaveRock. Example with
			// target 5 and 1 collected: with 3 launched, 1 + 2 < 3 is false, so one more may
			// appear. With 4 launched it is true, so FETCH is redrawn.
			if(m_iFetchQuestLaunched >= m_iFetchQuestTarget || m_iFetchQuestAmount+2 < m_iFetchQuestLaunched || m_aColumnHaveRock[_x] ){
				while(eRandomJewelType == Jewel.JColorType.FETCH){
					eRandomJewelType = GameControllerJewels.getJewelType();
				}
			}else{
				// Otherwise a fetch piece is never placed on row 0 in columns 1 to 6, where
				// searchAndDeleteFetchInLastLine would collect it at once.
				while(eRandomJewelType == Jewel.JColorType.FETCH && _y == 0 && _x != 0 && _x != m_iBoardSize -1){
					eRandomJewelType = GameControllerJewels.getJewelType();
				}
				if(eRandomJewelType == Jewel.JColorType.FETCH){
					// Counted as launched only when the FETCH draw is kept.
					m_iFetchQuestLaunched ++;
				}
			}
		}
		
		if(m_bTotem || m_bTotemMovements || m_bTotemScore || m_bTotemTime){
			// Totems use the same cap measured against m_iNumTotemDestroyed, but have no column
			// restriction.
			if(m_iNumTotemLaunched >= m_iNumTotemToDestroy || m_iNumTotemDestroyed+2 < m_iNumTotemLaunched ){
				while(eRandomJewelType == Jewel.JColorType.TOTEM){
					eRandomJewelType = GameControllerJewels.getJewelType();
				}
			}else{
				if(eRandomJewelType == Jewel.JColorType.TOTEM){
					m_iNumTotemLaunched ++;
				}
			}
		}
		
		// The sprite is set before Initialize. ChangeJewelType then sets the tag, the type and the
		// totem state.
		_objectJewel.gameObject.GetComponent<tk2dSprite>().SetSprite( Jewel.GetJewelStringCode(eRandomJewelType) );
		Jewel oJewelComponent = _objectJewel.gameObject.GetComponent<Jewel>();
		oJewelComponent.Initialize();
		
		ChangeJewelType(oJewelComponent, eRandomJewelType);
		
		// Current and target grid positions both start at the cell, so the piece does not move.
		oJewelComponent.SetGridPosition(new Vector2(_x, _y));
		oJewelComponent.SetTargetGridPosition(new Vector2(_x, _y));
	}
	
	private Jewel.JColorType GetColorTypeSpecial(int _iQuant, bool _bHor, Jewel jewel)
	{
		return GetColorTypeSpecialWihtColorType(_iQuant, _bHor, jewel.GetJewelColorType());
	}
	
	/// <summary>
	/// Maps a run to the special piece it leaves behind. Red or purple become a cross for 5 or
	/// more, otherwise horizontal when _bHor is true and vertical when false. Any other colour
	/// comes back unchanged, so an orange piece keeps its type.
	/// </summary>
	private Jewel.JColorType GetColorTypeSpecialWihtColorType(int _iQuant, bool _bHor, Jewel.JColorType _eColorType)
	{
		Jewel.JColorType eNewColor;
		
		if (_eColorType == Jewel.JColorType.ATTACK_RED) {
			if (_iQuant >= 5) eNewColor = Jewel.JColorType.ATTACK_RED_CROSS;
			else if (_bHor) eNewColor = Jewel.JColorType.ATTACK_RED_HORIZONTAL;
			else eNewColor = Jewel.JColorType.ATTACK_RED_VERTICAL;
		}else if (_eColorType == Jewel.JColorType.MAGIC_PURPLE) {
			if (_iQuant >= 5) eNewColor = Jewel.JColorType.MAGIC_PURPLE_CROSS;
			else if (_bHor) eNewColor = Jewel.JColorType.MAGIC_PURPLE_HORIZONTAL;
			else eNewColor = Jewel.JColorType.MAGIC_PURPLE_VERTICAL;
		}else{
			return _eColorType;
		}
		
		return eNewColor;
	}
	
	private IEnumerator CreateSpecialJewelWithDelay(GameObject _objectJewel, bool _ver, float _time)  {
		yield return new WaitForSeconds(_time);
		CreateSpecialJewel( _objectJewel, _ver, 0 );
	}
	
	/// <summary>
	/// Turns a piece into the special for its colour and run length. endMatch3Horizontal passes
	/// _bHor = false, so a row of four red leaves ATTACK_RED_VERTICAL.
	/// </summary>
	private void CreateSpecialJewel(GameObject _objectJewel, bool _bHor, int _iQuant, bool _updateSprite = true)
	{
		Jewel oJewelComponent = _objectJewel.gameObject.GetComponent<Jewel>();
		Jewel.JColorType eNewJewelType = GetColorTypeSpecial(_iQuant, _bHor, oJewelComponent);
		// A −1 result, the "no type" value used across this class, leaves the piece as it was.
		if (eNewJewelType == (Jewel.JColorType)(-1)) {
			return;
		}
		
		ChangeJewelType(oJewelComponent, eNewJewelType);
		
		// activeMultiColorJewel passes false here to change the type without redrawing the sprite.
		if(_updateSprite){
			ChangeSpriteJewel(_objectJewel, eNewJewelType);
		}
	}
	
	private IEnumerator updateSpriteWithTime(GameObject _objectJewel, float _time)  {
		yield return new WaitForSeconds(_time);
		updateSprite(_objectJewel);
	}

	/// <summary>
	/// Redraws the sprite from the type already stored on the piece, for use after
	/// SetJewelColorType.
	/// </summary>
	private void updateSprite(GameObject _objectJewel)  {
		Jewel oJewelComponent = _objectJewel.gameObject.GetComponent<Jewel>();
		ChangeSpriteJewel(_objectJewel, oJewelComponent.GetJewelColorType());
	}
	
	private void ChangeSpriteJewel(GameObject _objectJewel, Jewel.JColorType _eNewJewelType)
	{
		tk2dSprite oJewelSprite = _objectJewel.gameObject.GetComponent<tk2dSprite>();
		oJewelSprite.SetSprite( Jewel.GetJewelStringCode(_eNewJewelType) );
	}
	
	//define wich row have rocks
	private void createBlockedZoneLaunchForFetchs(){
		for (int i = 0; i < m_iBoardSize; i++) {
			m_aColumnHaveRock[i] = false;
		}
		// After the clear, only the two edge columns, 0 and 7, are flagged.
		m_aColumnHaveRock[0] = true;
		m_aColumnHaveRock[7] = true;
	}
	
	/// <summary>
	/// Lays the level's fixed rocks over a filled board. The block map is read [row, column] with
	/// row 0 at the top, so entry [y, x] lands on board cell (x, 7 − y). A value of 1 makes a ROCK
	/// and 2 makes a ROCK_SOFT.
	/// </summary>
	private void createMapBlockItems(){
		int[,] aMapBlockItems = MapBlocksDefinitions.GetBlockForMap(m_iLevelSelected);
		for(int y = 0 ; y < m_iBoardSize ; y++){
			for(int x = 0 ; x < m_iBoardSize ; x++){
				if( aMapBlockItems[y,x] > 0){
					//VERIFY IF THERE IS A FETCH OR A TOTEM TO REMOVE FROM COUNTER
					if( GetColorWithJewelMapPosition(x, (m_iBoardSize - 1) - y  ) == Jewel.JColorType.FETCH){
						// A fetch or totem covered by a rock no longer counts as launched, so
						// SetupJewel may spawn a replacement. A covered totem also drops its totem
						// state.
						m_iFetchQuestLaunched--;
					}else if( GetColorWithJewelMapPosition(x, (m_iBoardSize - 1) - y  ) == Jewel.JColorType.TOTEM ){
						m_iNumTotemLaunched--;
						GetJewelWithPosition(x, (m_iBoardSize - 1) - y  ).RemoveAsTotem();
					}
					
					GameObject oJewelObjectToRemove = m_oJewelMapPosition[x,(m_iBoardSize-1)-y];
					
					if(aMapBlockItems[y,x] == 1){
						CreateSpecialJewelWithType( oJewelObjectToRemove, Jewel.JColorType.ROCK );
					}else if(aMapBlockItems[y,x] == 2){
						CreateSpecialJewelWithType( oJewelObjectToRemove, Jewel.JColorType.ROCK_SOFT );
					}else{
						print("ERROR createMapBlockItems m_iNumTotemLaunched m_iFetchQuestLaunched");
					}
				}
			}
		}
	}
	
	private IEnumerator CreateSpecialJewelWithTypeAndTime(GameObject _objectJewel, Jewel.JColorType _eType, float _time ) {
		yield return new WaitForSeconds(_time);
		CreateSpecialJewelWithType(_objectJewel, _eType);
	}
	
	private void CreateSpecialJewelWithType(GameObject _objectJewel, Jewel.JColorType _eType)
	{
		_objectJewel.gameObject.GetComponent<tk2dSprite>().SetSprite( Jewel.GetJewelStringCode(_eType) );
		ChangeJewelType(_objectJewel.gameObject.GetComponent<Jewel>(), _eType);
	}
	
	private void convertTagInCoins(){
		
		Jewel.JColorType eLocalColorObj = Jewel.JColorType.ATTACK_RED;
		
		for(int i = 0 ; i < m_iBoardSize ; i++){
			for(int j = 0 ; j < m_iBoardSize ; j++){
				//obtener si hay match con el color
				if(GetJewelColorMatch(i, j) == eLocalColorObj){
					GameObject oJewelObjectToConvertCoin = m_oJewelMapPosition[i,j];
					CreateSpecialJewelWithType( oJewelObjectToConvertCoin , Jewel.JColorType.COIN1);
				}
			}	
		}
	}
	
	private void convertRockInJewels(){
		for(int i = 0 ; i < m_iBoardSize ; i++){
			for(int j = 0 ; j < m_iBoardSize ; j++){
				if( GetColorWithJewelMapPosition(i, j) == Jewel.JColorType.ROCK ||  GetColorWithJewelMapPosition(i, j) == Jewel.JColorType.ROCK_SOFT ){
					SetColorWithJewelMapPosition(i, j , Jewel.JColorType.ROCK_DELETE);				
				}
			}	
		}
		DestroyJewelType( Jewel.JColorType.ROCK_DELETE, 0);
	}
	
	/// <summary>
	/// Every type change resets the tag to Jewel, which the raycasts test against Untagged. It also
	/// clears the launched flag, so a new special can fire in deleteMarkedPieces.
	/// </summary>
	private void ChangeJewelType(Jewel _objectJewel, Jewel.JColorType _eRandomJewelType)
	{
		_objectJewel.tag = "Jewel";
		_objectJewel.SetLaunchedSpecial(false);
		
		_objectJewel.SetJewelColorType(_eRandomJewelType);
		if(_eRandomJewelType == Jewel.JColorType.TOTEM){
			_objectJewel.SetAsTotem();
		}
	}

    /// <summary>
    /// With _first true, kills every pooled piece and refills the board cell by cell, bottom row
    /// first and left to right.
    /// </summary>
    private void ResetJewels(bool _first)
    {
        if (_first)
        {
            //RESET THE INTERFACE
            for (int i = 0; i < m_oJewelsObjectArray.Length; i++)
            {
                GameObject oJewelActual = m_oJewelsObjectArray[i];
                Jewel oJewelComponent = oJewelActual.gameObject.GetComponent<Jewel>();
                oJewelComponent.Die();
            }

            for (int y = 0; y < m_iBoardSize; y++)
            {
                for (int x = 0; x < m_iBoardSize; x++)
                {
                    m_oJewelMapPosition[x, y] = null;
                }
            }

            //RESET THE MAP POSITIONS
            for (int y = 0; y < m_iBoardSize; ++y)
            {
                for (int x = 0; x < m_iBoardSize; ++x)
                {
                    GameObject oNewJewel = GetFirstJewelAvailable();
                    SetupJewel(oNewJewel, x, y);

                    m_oJewelMapPosition[x, y] = oNewJewel;

                    // After each placement the whole board is scanned. Earlier cells hold no run,
                    // so any run found must include the new piece. That piece is then killed and
                    // redrawn until no run remains, and its fetch or totem count is undone before
                    // each redraw.
                    while (true)
                    {
                        if (CountMatch3() == 0)
                        {
                            break;
                        }
                        GameObject oActualJewel = m_oJewelMapPosition[x, y];
                       
                        Jewel oJewelComponent = oActualJewel.gameObject.GetComponent<Jewel>();

                        oJewelComponent.Die();

                        if (oJewelComponent.GetJewelColorType() == Jewel.JColorType.TOTEM)
                        {
                            m_iNumTotemLaunched--;
                        }
                        if (oJewelComponent.GetJewelColorType() == Jewel.JColorType.FETCH)
                        {
                            m_iFetchQuestLaunched--;
                        }

                        GameObject oNJ = GetFirstJewelAvailable();
                        SetupJewel(oNJ, x, y);

                        m_oJewelMapPosition[x, y] = oNJ;
                    }
                }
            }
        }
        else
        {
            bool[,] aMarkedForRemoval = new bool[m_iBoardSize,m_iBoardSize];
            bool[,] aMarkedForRemovalAround = new bool[m_iBoardSize,m_iBoardSize];

            ResetTimeForRemove();
            for (int y = 0; y < m_iBoardSize; y++)
            {
                for (int x = 0; x < m_iBoardSize; x++) {
                    aMarkedForRemovalAround[x, y] = false;
                    aMarkedForRemoval[x, y] = false;
                    
                    if (m_oJewelMapPosition[x, y] != null 
                        && GetColorWithJewelMapPosition(x, y) != Jewel.JColorType.ROCK
                    )
                    {
                        aMarkedForRemoval[x, y] = true;
                        aMarkedForRemovalAround[x, y] = true;
                    }
                }
            }

            float fTimeAnimationWait = 0;
            for (int y = 0; y < m_iBoardSize; y++) {
                for (int x = 0; x < m_iBoardSize; x++) {
                    if (aMarkedForRemoval[x, y])
                    {
                        if (IsJewelAt(x, y ))
                        {
                            if (GetColorWithJewelMapPosition(x, y) != Jewel.JColorType.FETCH)
                            {
                                if (x > 2)
                                {
                                    StartCoroutine(RemoveJewelAt(x, y, m_fTimeForRemove[x, y]));
                                    if(fTimeAnimationWait < m_fTimeForRemove[x, y]){
                                        fTimeAnimationWait = m_fTimeForRemove[x, y];
                                    }
                                }
                            }
                        }
                    }
                }
            }
            m_bNeedToDropJewels = true;
            m_fDelayDrop = fTimeAnimationWait + 0.3f;
        }
    }
	
    /// <summary>
    /// Rebuilds the whole board and its per-board state. The do-while repeats the fill until
    /// HowManyMovesLeft(1) finds a move, so the player never starts stuck. The state stays RESETING
    /// until the end, which makes Update return early.
    /// </summary>
    public void Reset ()
    {
		m_theBoardState = BState.RESETING;

        // A new map array. The previous pieces are killed inside ResetJewels, not moved over.
        m_oJewelMapPosition = new GameObject[m_iBoardSize, m_iBoardSize];
        
        m_iMouseClickY = -1;
        m_iMouseClickX = -1;
        m_iCurrentlyMovingJewels = 0;
        m_bNeedToDropJewels = false;
        m_iTotalRemovedJewels = 0;
        
        m_bValidateSwap = false;
        m_bNoValidateSwapMulti = false;
        
        m_hintJewels = new List<GameObject>(16);
        
        m_bIsActive = true;
        m_bCheckAfterActive = false;

        m_bCanSwap = true;

        m_jewelRemains = new List<GameObject>(16);
        
        //RESET THE JEWELS
        do
        {
            // The rebuilt board holds none of the earlier pieces, so only collected ones stay counted.
            m_iFetchQuestLaunched = m_iFetchQuestAmount;
            m_iNumTotemLaunched = m_iNumTotemDestroyed;
            ResetJewels(true);
            createMapBlockItems();
            
            // A fetch stage always starts with at least one fetch piece. If none was drawn, random
            // cells in columns 1–6 and rows 3–7 are tried until one holds a piece, is not a rock
            // and lies in an unflagged column.
            if (m_iFetchQuestTarget != 0 && m_iFetchQuestLaunched <= 0)
            {
                bool bSearchIn = false;
                do {
                    int iRandomX = UnityEngine.Random.Range(1, m_iBoardSize-1);
                    int iRandomY = UnityEngine.Random.Range(3, m_iBoardSize);
                    
                    if(IsJewelAt(iRandomX, iRandomY) && !IsARock(iRandomX, iRandomY) && !m_aColumnHaveRock[iRandomX]  ){
                        Jewel oJewel = GetJewelWithPosition(iRandomX, iRandomY); 
                        oJewel.SetJewelColorType( Jewel.JColorType.FETCH );
                        updateSprite(m_oJewelMapPosition[iRandomX,iRandomY]);
                        bSearchIn = true;
                        m_iFetchQuestLaunched ++;
                    }
                    
                } while (!bSearchIn);
                
            }
            // The same rule applies to totems, where any occupied cell in that area is accepted.
            if (m_iNumTotemToDestroy != 0 && m_iNumTotemLaunched <= 0)
            {
                bool bSearchIn = false;
                do {
                    int iRandomX = UnityEngine.Random.Range(1, m_iBoardSize-1);
                    int iRandomY = UnityEngine.Random.Range(3, m_iBoardSize);
                    
                    if(IsJewelAt(iRandomX, iRandomY) ){
                        Jewel oJewel = GetJewelWithPosition(iRandomX, iRandomY); 
                        oJewel.SetJewelColorType( Jewel.JColorType.TOTEM );
                        oJewel.SetAsTotem();
                        updateSprite(m_oJewelMapPosition[iRandomX,iRandomY]);
                        bSearchIn = true;
                        m_iNumTotemLaunched ++;
                    }
                    
                } while (!bSearchIn);
            }
            
            // This call also refills m_hintJewels for later hints.
            m_movesLeft = HowManyMovesLeft(1);

        }while(m_movesLeft == 0);
        
        m_theBoardState = BState.PLAYING;
    }
    
    /// <summary>
    /// Removes every piece of one type. When _howMuch is 0 every match goes. A positive value takes
    /// only the first that many, scanning rows from the bottom, left to right. The removal delay is
    /// 0, so each RemoveJewelAt runs to its end inside StartCoroutine and the cell is already empty
    /// on return.
    /// </summary>
    public void DestroyJewelType( Jewel.JColorType _eTagColorType, int _howMuch)
    {
        int iCount = 0;
        
        if(_howMuch == 0){
            for (int y = 0; y < m_iBoardSize; y++) {
                for (int x = 0; x < m_iBoardSize; x++) {
                    if(IsJewelAt(x,y)) {
                        
                        if( GetColorWithJewelMapPosition(x,y) == _eTagColorType ){
                            StartCoroutine( RemoveJewelAt(x, y,0) );

                            iCount ++;
                        }
                    }
                }
            }
        
        }else{
            for (int y = 0; y < m_iBoardSize; y++) {
                for (int x = 0; x < m_iBoardSize; x++) {
                    if(IsJewelAt(x,y)) {
                        
                        if( GetColorWithJewelMapPosition(x,y) == _eTagColorType && iCount < _howMuch){
                            
                            StartCoroutine( RemoveJewelAt(x, y, 0) );

                            iCount ++;
                        }
                    }
                }
            }
        }

        // If anything was removed, a drop is scheduled after 0.3 s and swaps are blocked until the
        // cascade settles.
        if (iCount > 0)
        {
            m_bNeedToDropJewels = true;
            m_fDelayDrop = 0.3f;
            m_bCanSwap = false;
        }
    }	
    
    /// <summary>
    /// Clears the board when no move is left. Rows 0–3 are cleared left to right and rows 7–4 right
    /// to left, each cell 0.03 s after the last, so both halves finish together after 32 steps
    /// (0.96 s). The drop then waits 0.3 s more and refills the emptied cells from the top.
    /// </summary>
    private void populateWithNewJewels()
    {
        // Counters and flags are reset first, so Update is not held in DROP_JEWELS while the
        // clearing runs.
        m_iCurrentlyMovingJewels = 0;
        m_theBoardState = BState.PLAYING;
        m_bNeedToDropJewels = false;
        m_bCanSwap = true;
        m_bCheckAfterActive = true;
        
        //half board 
        float fTimeAnimationWait = 0;
        for (int y = 0; y < 4; y++) {
            for (int x = 0; x < m_iBoardSize; x++) {
                // The delay grows for every cell, empty or not, so each cell's timing depends only
                // on its position.
                fTimeAnimationWait += 0.03f;
                if(m_oJewelMapPosition[x, y] != null){
                    StartCoroutine( ResetJewelAt(x,y, fTimeAnimationWait));
                }
            }
        }
        
        //other half
        fTimeAnimationWait = 0;
        for (int y = m_iBoardSize-1; y >= 4; y--) {
            for (int x = m_iBoardSize-1; x >= 0 ; x--) {
                fTimeAnimationWait += 0.03f;
                if(m_oJewelMapPosition[x, y] != null){
                    StartCoroutine( ResetJewelAt(x,y, fTimeAnimationWait));
                }
            }
        }
      
        m_bNeedToDropJewels = true;
        m_fDelayDrop = fTimeAnimationWait + 0.3f;

    }
    
    /// <summary>
    /// Per-frame driver. Nothing runs before the stage starts, while paused or during Reset. After
    /// the post-removal delay, a quiet board lets the last swap be judged, cascades be processed or
    /// the end be checked. The timer, input, power-up taps and any pending drop are handled after
    /// that.
    /// </summary>
    private void Update ()
    {
        if( m_bGameStarted == false ) {
            return;
        }

        if( m_bGamePaused == true ) {
            return;
        }
		
		if(m_theBoardState == BState.RESETING){
			return;
		}
		
        // Runs even while the board is inactive, so finished pieces still leave the list.
        UpdateJewelRemains();
        
        if (m_bIsActive == false) {
            return;
        }
		
		//preventive delay
		if(m_fDelayDrop > 0){
			// While the delay runs, no input, cascade or drop is processed. Removals scheduled by
			// coroutines finish during this time.
			m_fDelayDrop -= Time.deltaTime;
			return;
		}

        // Releasing the button ends the current press. This is what lets a pending swap be judged
        // below.
        if( Input.GetMouseButton(0) == false && m_bSwappedInThisClick == true)
        {
            m_bSwappedInThisClick = false;
        }
        
		
		//state functions
        if (m_iCurrentlyMovingJewels > 0)
        {
			// if moving, must wait
            m_theBoardState = BState.DROP_JEWELS;
        }
        else
        {
            // moveLateral returns true while empty cells remain. New runs are looked for only once
            // none are left.
            if (m_bNeedToCheckCascades)
            {
                if (moveLateral() == false)
                {
                    CheckForCascades();
                    m_bNeedToCheckCascades = false;
                }
            }
			else if(m_bCheckAfterActive && !searchFetchInLastLine() && CountMatch3() == 0 ){
				// The end of stage is checked only when no fetch piece waits on row 0 and no run
				// is left. While the enemy is alive, the player's attack list must also be empty.
				// If the enemy is dead, the check runs at once.
				if( DataCache.getPlayerController().GetCountAttackList() == 0  &&  DataCache.getEnemyController().IsAlive() ){
					m_bCheckAfterActive = false;
					checkForEndStage();
				}else if(! DataCache.getEnemyController().IsAlive() ){
					m_bCheckAfterActive = false;
					checkForEndStage();
				}
			}
			
			// Judged only after release. With no run, an ordinary swap is undone by swapping
			// again, while a MULTI or joker swap still costs a move. With a run, RemoveTriplets
			// removes it and the move is counted. If RemoveTriplets reports nothing, the swap is
			// undone.
			if (m_bValidateSwap && m_bSwappedInThisClick == false) {
				
				int iResult = CountMatch3 ();
				if (iResult == 0) {
					//invalid - swap back jewels
					if (m_bNoValidateSwapMulti == false) {
						SwapJewels (m_swapping);
					} else {
						m_iTotalMovements++;
						UpdateLabelMovementsleft ();
						
						m_iMovements++;
						m_oScoreHolder.GetComponent<ScoreHolder> ().UpdateMovements (m_iMovements);
						if( CanPlaySound() ){
							SoundManager.PlaySound (SoundManager.FX_LIST.FX_MOVE_JEWEL);
						}
					}
				} else {
					// valid
					if (RemoveTriplets (Jewel.JColorType.ANY) > 0) {
						m_iTotalMovements++;
						UpdateLabelMovementsleft ();
						
						m_iMovements++;
						m_oScoreHolder.GetComponent<ScoreHolder> ().UpdateMovements (m_iMovements);
					} else {
						SwapJewels (m_swapping);
					}
				}
				
				m_bValidateSwap = false;
				
			}
			
			
			// SWAPPING JEWELS - moving them 
			if (m_swapping.m_isActive) {
				// m_swapping.m_isActive decides the board state that the input code below reads.
				m_theBoardState = BState.SWAPPING;
			} else {
				m_theBoardState = BState.PLAYING;
			}			
		}

		// The timer, player step, combo countdown and input only run while the board is not
		// dropping.
		if( m_theBoardState == BState.PLAYING || m_theBoardState == BState.SWAPPING )
        {
			switch(m_eGameType)
			{
				case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
				case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
				case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
							// Time stages count down except during tutorials. At 0, the check
							// request lets checkForEndStage end the stage.
							if(!m_bTutorialEnabled){
								m_fTimeLeft -= Time.deltaTime;
								if(m_fTimeLeft < 0.0f){
									m_fTimeLeft = 0;
								}
								
								UpdateLabelTime();
								m_bCheckAfterActive = true;
							}
					break;
			}
			
			m_oPlayerController.Step();
			UpdateComboValue();
			if (m_bPuNeedAction == false) {
				//touch
				if (Input.GetMouseButton (0) && m_bSwappedInThisClick == false) {
					// The raycast turns the pointer into a grid cell through the piece it hits. A
					// hit on an untagged object clears the cell, while no hit at all keeps the
					// previous one.
					Ray r = m_camera.ScreenPointToRay (Input.mousePosition);
					RaycastHit hit;

					if (Physics.Raycast (r, out hit, 100)) {
						if (hit.transform.tag != "Untagged") {
							m_iMouseClickX = (int)hit.transform.GetComponent<Jewel> ().GetGridPosition ().x;
							m_iMouseClickY = (int)hit.transform.GetComponent<Jewel> ().GetGridPosition ().y;
						} else {
							m_iMouseClickY = -1;
							m_iMouseClickX = -1;
						}
					}
				}
				
				// begin swap action
				if (m_bCanSwap && m_iMouseClickX > -1 && Input.GetMouseButton (0)) {

					// On the first held frame, cell A is taken from the press. Later frames take
					// cell B, and pointing more than one cell away in x or y cancels the swap.
					if (m_theBoardState != BState.SWAPPING && m_bMouseLeftDown == false) {
						m_swapping.Init ();
						m_swapping.m_isActive = true;
						m_swapping.m_iJewelAx = m_iMouseClickX;
						m_swapping.m_iJewelAy = m_iMouseClickY;

						m_theBoardState = BState.SWAPPING;
						m_bMouseLeftDown = true;
					} else {
						m_swapping.m_iJewelBx = m_iMouseClickX;
						m_swapping.m_iJewelBy = m_iMouseClickY;

						int iDitanceTouchX = m_swapping.m_iJewelAx - m_swapping.m_iJewelBx ;
						int iDitanceTouchY = m_swapping.m_iJewelAy - m_swapping.m_iJewelBy ;

						if ((Mathf.Abs (iDitanceTouchX) > 1) || (Mathf.Abs (iDitanceTouchY) > 1)) {
							m_swapping.m_isActive = false;
							m_theBoardState = BState.PLAYING;
						}
					}
				}
				// On a held frame with a swap under way, hints are cleared first. If the pointer
				// has left cell A, the pair is checked with IsLegalSwap and swapped. The click
				// cell is then reset, so the next frame raycasts again.
				if (m_bCanSwap && Input.GetMouseButton (0) && m_bSwappedInThisClick == false) {
					m_bMouseLeftDown = false;
		
					if (m_theBoardState == BState.SWAPPING) {
						for (int i = 0; i < 5; i++) {
							if (m_oTip[i]) {
								m_oTip[i].m_bHint = false;
								m_oTip[i] = null;
							}
						}

						if (m_iMouseClickX != m_swapping.m_iJewelAx ||
						    m_iMouseClickY != m_swapping.m_iJewelAy) {
							if (IsLegalSwap () == false) {
								m_swapping.m_isActive = false;
								m_theBoardState = BState.PLAYING;
							} else {
								m_bSwappedInThisClick = true;
								m_swapping.m_isActive = false;


								SwapJewels (m_swapping);
								m_bValidateSwap = true;
							}
						}

						m_iMouseClickY = -1;
						m_iMouseClickX = -1;
					}
				}
				
				// If the pointer reports cell A again while the swap waits for release, the swap
				// is undone and validation is dropped. This lets the player cancel by dragging
				// back.
				if (m_bValidateSwap) {
					Ray r = m_camera.ScreenPointToRay (Input.mousePosition);
					RaycastHit hit;
					
					int iCorrection_X_Coord = -1;
					int iCorrection_Y_Coord = -1;
					
					if (Physics.Raycast (r, out hit, 100)) {
						if (hit.transform.tag != "Untagged") {
							iCorrection_X_Coord = (int)hit.transform.GetComponent<Jewel> ().GetGridPosition ().x;
							iCorrection_Y_Coord = (int)hit.transform.GetComponent<Jewel> ().GetGridPosition ().y;
						}
					}
					
					if (iCorrection_X_Coord == m_swapping.m_iJewelAx && iCorrection_Y_Coord == m_swapping.m_iJewelAy) {
						
						SwapJewels (m_swapping);

						m_bSwappedInThisClick = false;
						m_bValidateSwap = false;
						
						m_swapping.m_isActive = false;
						m_theBoardState = BState.SWAPPING;
						
						m_swapping.m_iJewelBx = -1;
						m_swapping.m_iJewelBy = -1;
					}
				}
			} else {
				// Power-up mode takes one tap per press for the pending power-up. A colour pick
				// that IsColorAvailableForPU rejects leaves the mode on for another tap. The bomb
				// fires at the tapped cell.
				if (Input.GetMouseButton (0) && m_bSwappedInThisClick == false) {
					m_bSwappedInThisClick = true;
					Ray r = m_camera.ScreenPointToRay (Input.mousePosition);
					RaycastHit hit;

					if (Physics.Raycast (r, out hit, 100)) {
						if (hit.transform.tag != "Untagged") {
							switch (m_eStateActionPu) {
							
							case PowerUpsHUD.StateAction.GET_FIRST_COLOR:
								m_iFirstColorPU = GetColorWithJewelMapPosition (
									(int)hit.transform.GetComponent<Jewel> ().GetGridPosition ().x,
									(int)hit.transform.GetComponent<Jewel> ().GetGridPosition ().y);
								
								if (IsColorAvailableForPU (m_iFirstColorPU)) {
									activePUChangeJewelsXColor ();
									m_bPuNeedAction = false;
								}
								break;
							case PowerUpsHUD.StateAction.BOMB:
								activePUBomb (
									(int)hit.transform.GetComponent<Jewel> ().GetGridPosition ().x,
									(int)hit.transform.GetComponent<Jewel> ().GetGridPosition ().y);
								m_bPuNeedAction = false;
								break;
							}
						}
					}
				}
			}

            // The drop waits until m_fDelayDrop reaches 0.
            if (m_bNeedToDropJewels && m_fDelayDrop <= 0 )
            {
                m_bNeedToDropJewels = false;
                
                // Search for where to fall
                CheckForFallingJewels();
                // jewels will drop
                // if they are all dropped - must come back here and check for cascades (moveLateral)
            }
        }
    }

    /// <summary>
    /// Runs every frame after SetGameStarted(true) on enemy stages. While not paused it refreshes
    /// the enemy attack bar and steps the enemy, and it ends once the stage is finished.
    /// </summary>
    private IEnumerator UpdateEnemyStats()
    {
        while (true)
        {
            if (m_bGameFinished)
            {
                StopCoroutine("UpdateEnemyStats");
                yield break;
            }
            if (m_bGamePaused == false)
            {
                m_oEnemyAttackBar.SetActualTime(DataCache.getEnemyController().getAttackElapsedTime());
                m_oEnemyController.step();
            }
            yield return null;
        }
    }
	
	/// <summary>
	/// Accumulates unpaused frame time on stages without an enemy, and ends once the stage is
	/// finished.
	/// </summary>
	private IEnumerator CountTimeFetchTotem()
    {
        while (true)
        {
            if (m_bGameFinished)
            {
                StopCoroutine("CountTimeFetchTotem");
                yield break;
            }
            if (m_bGamePaused == false)
            {
				m_fFetchTotemTime += Time.deltaTime;
            }
            yield return null;
        }
    }
	
	public void updatePlayerBarLife()
	{
		m_oPlayerLifeBar.RestoreValue();
	}
	
	public void updatePlayerManaLife()
	{
		m_oPlayerManaBar.RestoreValue();
	}
	
	/// <summary>
	/// Gives back three quarters of the move limit by lowering the moves used, clamped at 0. With a
	/// limit of 20, 15 is subtracted, so 18 used becomes 3 and 17 are left.
	/// </summary>
	public void addExtraMovements(){		
		m_iTotalMovements -= (int)(m_iMaxMovements * 0.75f);
		if(m_iTotalMovements < 0)
		{
			m_iTotalMovements = 0;
		}
		UpdateLabelMovementsleft();
	}

	/// <summary>
	/// Acts only on a defeated enemy, restoring half its damage and replaying its appearance.
	/// </summary>
	public void recoverEnemyLife(){
		if(m_oEnemyController.getEnemyLife() <= 0) {
			m_oEnemyController.Recover50PercentDamage();
			m_oEnemyController.MagicAppear();
		}
	}
	
	/// <summary>
	/// Sets the remaining time to 75% of the level time, cut to whole seconds, so a 90 s level
	/// gives 67.
	/// </summary>
	public void reduceTimeToZero(){
		m_fTimeLeft = (int)(LevelsDefinitions.getLevelTime(m_iLevelSelected) * 0.75f);
	}
	
	public float GetTimeLeft(){
		return m_fTimeLeft;
	}
	
	/// <summary>
	/// Lowers the destroyed and launched counts by one each. This raises the remaining target by
	/// one and lets SetupJewel spawn another totem.
	/// </summary>
	public void GetExtraTotem(){
		m_iNumTotemDestroyed --;
		m_iNumTotemLaunched --;
		UpdateTotemQuestLabel();
	}
	
	/// <summary>
	/// Marks one random hint piece for slot i and plays a hint effect on it. It returns early if
	/// there are no candidates, if the slot is taken, or if every candidate is tagged Rock or Choco
	/// or already hinted. That last check keeps the retry loop below from spinning.
	/// </summary>
	public void ShowRandomHint( int i)
	{
		if(m_hintJewels.Count == 0)	return;
		
		if(m_oTip[i]) {
			return;
		}
		
		if(!m_oTip[i])
		{
			GameObject oJewelObject = m_hintJewels[UnityEngine.Random.Range(0, m_hintJewels.Count)];
			bool bAnyFreeHint = false;
			foreach (GameObject oCandidate in m_hintJewels)
			{
				if (oCandidate.tag != "Rock" && oCandidate.tag != "Choco" && !oCandidate.GetComponent<Jewel>().m_bHint)
				{
					bAnyFreeHint = true;
				}
			}
			if (!bAnyFreeHint) return;
			do
			{
				oJewelObject = m_hintJewels[UnityEngine.Random.Range(0, m_hintJewels.Count)];
			}while(oJewelObject.tag == "Rock" || oJewelObject.tag == "Choco" || oJewelObject.gameObject.GetComponent<Jewel>().m_bHint);				

			m_oTip[i] = oJewelObject.gameObject.GetComponent<Jewel>();
			m_oTip[i].m_bHint = true;

			//FX ANIMATION GO PREFAB
            GameObject oFx = (GameObject)Instantiate(Resources.Load("Prefabs/FXAnimationPrefab"));
            oFx.GetComponent<FXAnimationPrefab>().PlayHint();
            oFx.transform.parent = m_oTip[i].transform.parent;
            oFx.transform.localPosition = m_oTip[i].transform.localPosition;
		}
	}
	
	/// <summary>
	/// Applies a swap both on screen and in the map, using direction codes given to Jewel.Move. In
	/// a horizontal pair the piece at the larger x gets 2 and the other gets 1. In a vertical pair
	/// the higher piece gets 4, the code ShiftJewelsDown uses for falling, and the lower one gets
	/// 3. Called again with the same pair, it moves both back, because the map entries were
	/// exchanged.
	/// </summary>
	private void SwapJewels(theSwap _swap)
	{
		int oldXOrientation;
		
		int newXOrientation;
		
		if(_swap.m_iJewelAx > _swap.m_iJewelBx){
			oldXOrientation = 2;
			newXOrientation = 1;
		}else if(_swap.m_iJewelBx > _swap.m_iJewelAx){
			oldXOrientation = 1;
			newXOrientation = 2;
		}else if(_swap.m_iJewelAy > _swap.m_iJewelBy){
			oldXOrientation = 4;
			newXOrientation = 3;
		}else if(_swap.m_iJewelBy > _swap.m_iJewelAy){
			oldXOrientation = 3;
			newXOrientation = 4;
		}else{
			Debug.Log("RETURN SWAPJEWELS");
			return;
		}
		
		//RECOGNIZE THE ROCK SWITCHES
		
		bool bInvalidSwapRock = false;
		// A rock, soft rock or hole in either cell blocks the swap completely: nothing moves and
		// the map is unchanged.
		if(GetColorWithJewelMapPosition(_swap.m_iJewelAx, _swap.m_iJewelAy)== Jewel.JColorType.ROCK 
			||
		   GetColorWithJewelMapPosition(_swap.m_iJewelBx, _swap.m_iJewelBy)== Jewel.JColorType.ROCK )
		{
			bInvalidSwapRock = true;
		}
		else if(GetColorWithJewelMapPosition(_swap.m_iJewelAx, _swap.m_iJewelAy)== Jewel.JColorType.ROCK_SOFT
			||
		   GetColorWithJewelMapPosition(_swap.m_iJewelBx, _swap.m_iJewelBy)== Jewel.JColorType.ROCK_SOFT )
		{
			bInvalidSwapRock = true;
		}
		else if(GetColorWithJewelMapPosition(_swap.m_iJewelAx, _swap.m_iJewelAy)== Jewel.JColorType.HOLE 
			||
		   GetColorWithJewelMapPosition(_swap.m_iJewelBx, _swap.m_iJewelBy)== Jewel.JColorType.HOLE )
		{
			bInvalidSwapRock = true;
		}else{
			bInvalidSwapRock = false;
		}

		bool bInvalidSwapJoke = false;
		bool bInvalidSwapMulti = false;
		
		Jewel.JColorType eTagColorToDestroy = Jewel.JColorType.ANY;

		bool bHasSpecial = false;
		Jewel jewelComponent;
		
		// A MULTI piece swapped with a colour it accepts marks both cells DELETE_JEWEL and
		// remembers whether the partner was a special. The colour to clear is the partner's
		// grouped colour.
		if(GetColorWithJewelMapPosition(_swap.m_iJewelAx, _swap.m_iJewelAy) == Jewel.JColorType.MULTI)
		{
			eTagColorToDestroy = GetJewelColorMatch(_swap.m_iJewelBx, _swap.m_iJewelBy) ;
			if( SwappedWithMultiColor( eTagColorToDestroy ) ){

				bInvalidSwapMulti = true;

				jewelComponent = m_oJewelMapPosition[ _swap.m_iJewelBx, _swap.m_iJewelBy ].gameObject.GetComponent<Jewel>();
				bHasSpecial = jewelComponent.IsSpecial();
				
				SetColorWithJewelMapPosition (_swap.m_iJewelAx, _swap.m_iJewelAy, Jewel.JColorType.DELETE_JEWEL);
				SetColorWithJewelMapPosition (_swap.m_iJewelBx, _swap.m_iJewelBy, Jewel.JColorType.DELETE_JEWEL);
			}
		}else if( GetColorWithJewelMapPosition(_swap.m_iJewelBx, _swap.m_iJewelBy) == Jewel.JColorType.MULTI )
		{
			eTagColorToDestroy = GetJewelColorMatch(_swap.m_iJewelAx, _swap.m_iJewelAy) ;
			if( SwappedWithMultiColor( eTagColorToDestroy ) ){
                bInvalidSwapMulti = true;
				
				jewelComponent = m_oJewelMapPosition[ _swap.m_iJewelAx, _swap.m_iJewelAy ].gameObject.GetComponent<Jewel>();
				bHasSpecial = jewelComponent.IsSpecial();
				
				SetColorWithJewelMapPosition (_swap.m_iJewelAx, _swap.m_iJewelAy, Jewel.JColorType.DELETE_JEWEL);
				SetColorWithJewelMapPosition (_swap.m_iJewelBx, _swap.m_iJewelBy, Jewel.JColorType.DELETE_JEWEL);
			}
		}else{
			// A joker works the same way, using its own list of accepted partners.
			bInvalidSwapMulti = false;
			
			if(GetColorWithJewelMapPosition(_swap.m_iJewelAx, _swap.m_iJewelAy) == Jewel.JColorType.JOKER)
			{
				eTagColorToDestroy = GetJewelColorMatch(_swap.m_iJewelBx, _swap.m_iJewelBy);
				if( SwappedWithJoker( eTagColorToDestroy ) ){
					bInvalidSwapJoke = true;
					
					jewelComponent = m_oJewelMapPosition[ _swap.m_iJewelBx, _swap.m_iJewelBy ].gameObject.GetComponent<Jewel>();
					bHasSpecial = jewelComponent.IsSpecial();
					
					SetColorWithJewelMapPosition (_swap.m_iJewelAx, _swap.m_iJewelAy, Jewel.JColorType.DELETE_JEWEL);
					SetColorWithJewelMapPosition (_swap.m_iJewelBx, _swap.m_iJewelBy, Jewel.JColorType.DELETE_JEWEL);
				}
			}else if(GetColorWithJewelMapPosition(_swap.m_iJewelBx, _swap.m_iJewelBy) == Jewel.JColorType.JOKER)
			{
				eTagColorToDestroy = GetJewelColorMatch(_swap.m_iJewelAx, _swap.m_iJewelAy);
				if( SwappedWithJoker( eTagColorToDestroy ) ){
					bInvalidSwapJoke = true;

					jewelComponent = m_oJewelMapPosition[ _swap.m_iJewelAx, _swap.m_iJewelAy ].gameObject.GetComponent<Jewel>();
					bHasSpecial = jewelComponent.IsSpecial();
					
					SetColorWithJewelMapPosition (_swap.m_iJewelAx, _swap.m_iJewelAy, Jewel.JColorType.DELETE_JEWEL);
					SetColorWithJewelMapPosition (_swap.m_iJewelBx, _swap.m_iJewelBy, Jewel.JColorType.DELETE_JEWEL);
				}
			}else{
				bInvalidSwapJoke = false;
			}
		}

		// Cleared for every swap, and set again below only when MULTI or a joker fired.
		m_bNoValidateSwapMulti = false;

		if (bInvalidSwapRock == false) {

			// Only the two swapped pieces stay marked as touched. endMatch3Horizontal and
			// endMatch3Vertical prefer touched pieces when placing a new special.
			for(int y = 0 ; y < m_iBoardSize; y++){
				for(int x = 0 ; x < m_iBoardSize; x++){
					Jewel oJewel = GetJewelWithPosition(x, y);
					if( oJewel != null){
						oJewel.unmarkTouched();
						
					}
				}
			}
			
			jewelComponent = m_oJewelMapPosition[ _swap.m_iJewelAx, _swap.m_iJewelAy ].gameObject.GetComponent<Jewel>();
			jewelComponent.m_iNumFuncMoves = 0;
			jewelComponent.Move( oldXOrientation );
			jewelComponent.markTouched();
			
			jewelComponent = m_oJewelMapPosition[ _swap.m_iJewelBx, _swap.m_iJewelBy ].gameObject.GetComponent<Jewel>();
			jewelComponent.m_iNumFuncMoves = 0;
			jewelComponent.Move( newXOrientation );
			jewelComponent.markTouched();
			

			// The special effect runs before the map exchange, while both cells still hold
			// DELETE_JEWEL.
			if (bInvalidSwapMulti)
			{
				m_bNoValidateSwapMulti = true;
				activeMultiColorJewel( eTagColorToDestroy, bHasSpecial );
			}else if (bInvalidSwapJoke){
				m_bNoValidateSwapMulti = true;
				activeJokerJewel( eTagColorToDestroy, bHasSpecial );
			}
			
			GameObject oTemp = m_oJewelMapPosition[ _swap.m_iJewelAx, _swap.m_iJewelAy];
			m_oJewelMapPosition[ _swap.m_iJewelAx, _swap.m_iJewelAy] = m_oJewelMapPosition[ _swap.m_iJewelBx, _swap.m_iJewelBy];
			m_oJewelMapPosition[ _swap.m_iJewelBx, _swap.m_iJewelBy] = oTemp;
		}
	}

	/// <summary>
	/// Handles a joker swap, whose two DELETE_JEWEL cells are removed after 0.3 s. Other pieces
	/// that SwappedWithJoker accepts are gathered. Against another joker all of them are taken and
	/// each becomes a random basic colour. Otherwise each is kept only when GetRandom0_3 returns 0,
	/// and becomes the partner's colour, or its line special when the partner was special.
	/// </summary>
	public void activeJokerJewel(Jewel.JColorType _eTagDeleted, bool _typeSpecialJewel)
	{
        bool[,] aMarkedForRemoval = new bool[m_iBoardSize,m_iBoardSize];
        bool[,] aMarkedForRemovalAround = new bool[m_iBoardSize,m_iBoardSize];
        
        ResetTimeForRemove();
		
		bool bIsClickColor = false;
		
		List<GameObject> aJokerColorJewels = new List<GameObject>();
		
		StartCoroutine(SoundManager.PlaySoundWithDelay(SoundManager.FX_LIST.FX_MULTICOLOR, 0.02f));
		
		for (int y = 0; y < m_iBoardSize; y++) {
			for (int x = 0; x < m_iBoardSize; x++) {
				aMarkedForRemoval[x,y] = false;
				aMarkedForRemovalAround[x,y] = false;
				
				if( m_oJewelMapPosition[x, y] != null)
				{
					if( GetJewelColorMatch(x, y) == Jewel.JColorType.DELETE_JEWEL){
						aMarkedForRemoval[x, y] = true;
						aMarkedForRemovalAround[x, y] = true;
						SetTimeForRemoval(x,y, 0.3f);
					}

					if( SwappedWithJoker( GetColorWithJewelMapPosition(x, y) ) && GetColorWithJewelMapPosition(x, y) != _eTagDeleted ){
						if( _eTagDeleted == Jewel.JColorType.JOKER){
							aJokerColorJewels.Add( m_oJewelMapPosition[x,y] );
							// A joker pair never makes specials.
							_typeSpecialJewel = false;
							bIsClickColor = true;
						}else if ( DataCache.getRandomClass().GetRandom0_3() == 0){
							aJokerColorJewels.Add( m_oJewelMapPosition[x,y] );
						}
					}
				}
			}
		}
		//Transform all
		float fWaitForCoroutine = 0;
		// Conversions are staggered 0.01 s apart through coroutines, so 20 pieces take 0.2 s.
		while(aJokerColorJewels.Count > 0){
			GameObject oJewelToRemove = aJokerColorJewels[UnityEngine.Random.Range(0, aJokerColorJewels.Count-1)];
			
			// When the partner was special, red and purple become line specials in a random
			// direction. Other colours are set as they are.
			if(_typeSpecialJewel){
				int iLine = DataCache.getRandomClass().GetRandom0_1();
				
				if( iLine == 1){
					StartCoroutine( CreateSpecialJewelWithTypeAndTime(oJewelToRemove, GetColorTypeSpecialWihtColorType(0, true,  _eTagDeleted), fWaitForCoroutine ) );
				}else{
					StartCoroutine( CreateSpecialJewelWithTypeAndTime(oJewelToRemove, GetColorTypeSpecialWihtColorType(0, false,  _eTagDeleted), fWaitForCoroutine ) );
				}
				
			}else if(bIsClickColor){
				StartCoroutine( CreateSpecialJewelWithTypeAndTime(oJewelToRemove, getRandomColorJewelsNormal()  , fWaitForCoroutine) );
			}else{
				StartCoroutine( CreateSpecialJewelWithTypeAndTime(oJewelToRemove, _eTagDeleted, fWaitForCoroutine ) );
			}
			
			fWaitForCoroutine += 0.01f;
			aJokerColorJewels.Remove(oJewelToRemove);
		}

		// Move marks are cleared 0.33 s after the last conversion starts.
		fWaitForCoroutine += 0.33f;
		
		StartCoroutine( unmarkMoveAllJewels(fWaitForCoroutine) );
        deleteMarkedPieces(aMarkedForRemoval, aMarkedForRemovalAround);
		UpdateLabelScore();
	}

    /// <summary>
    /// Handles a MULTI swap according to the partner's grouped colour. MULTI with MULTI marks every
    /// non-rock cell. TOTEM or FETCH marks just the two DELETE_JEWEL cells and credits one totem or
    /// fetch. Any other colour marks every piece of that colour plus the two cells. Each marked
    /// piece applies its LaunchIndividual effect and gets a staggered removal time before
    /// deleteMarkedPieces runs.
    /// </summary>
    public void activeMultiColorJewel(Jewel.JColorType _eTagDeleted, bool _typeSpecialJewel)
    {
        bool[,] aMarkedForRemoval = new bool[m_iBoardSize,m_iBoardSize];
        bool[,] aMarkedForRemovalAround = new bool[m_iBoardSize,m_iBoardSize];
        
        ResetTimeForRemove();
       	
		StartCoroutine(SoundManager.PlaySoundWithDelay(SoundManager.FX_LIST.FX_MULTICOLOR, 0.02f));
		
		bool bHasRocks = false;

        for (int y = 0; y < m_iBoardSize; y++) {
            for (int x = 0; x < m_iBoardSize; x++) {
                aMarkedForRemovalAround[x, y] = false;
                
                if( m_oJewelMapPosition[x, y] != null){
                    // bHasRocks is set whenever a cell is marked in this branch, and it selects
                    // the whole-board timing below.
                    if(_eTagDeleted == Jewel.JColorType.MULTI) {
                        if( GetColorWithJewelMapPosition(x,y) != Jewel.JColorType.ROCK 
							&&  GetColorWithJewelMapPosition(x,y) != Jewel.JColorType.ROCK_SOFT
						){
							aMarkedForRemoval[x,y] = true;
							bHasRocks = true;
						}
					} else if( _eTagDeleted == Jewel.JColorType.TOTEM ){
                        if( GetJewelColorMatch(x,y) == Jewel.JColorType.DELETE_JEWEL ){
                            aMarkedForRemoval[x,y] = true;
						}
					} else if( _eTagDeleted == Jewel.JColorType.FETCH ){
						if( GetJewelColorMatch(x,y) == Jewel.JColorType.DELETE_JEWEL ){
							aMarkedForRemoval[x,y] = true;
						}
					} else {
                        if ( GetJewelColorMatch(x,y) == _eTagDeleted 
						    || GetJewelColorMatch(x,y) == Jewel.JColorType.DELETE_JEWEL) {
                            
							aMarkedForRemoval[x,y] = true;
                            aMarkedForRemovalAround[x,y] = true;
                        }
                    }
                }
            }
        }
		float fMaxTime = 0.3f;
		// Whole-board clear. Rows 0–3 and rows 7–4 each start at 0.3 s and add 0.03 s per cell, so
		// both halves end near 1.26 s. Every piece is flagged as launched, so no special fires its
		// own pattern.
		if(bHasRocks){
			for (int y = 0; y < 4; y++) {
                for (int x = 0; x < m_iBoardSize; x ++) {
					
					Jewel oJewel = GetJewelWithPosition(x, y );
					oJewel.SetLaunchedSpecial( true );
					
					fMaxTime += 0.03f;
					if( m_oJewelMapPosition[x, y] != null && aMarkedForRemoval[x, y]){
						SetTimeForRemoval(x,y , fMaxTime);
						LaunchIndividual(x, y, fMaxTime );
					}
                }
            }
			
			fMaxTime = 0.3f;
			
			for (int y = m_iBoardSize - 1; y >= 4; y--) {
                for (int x = m_iBoardSize - 1; x >= 0 ; x--) {
					Jewel oJewel = GetJewelWithPosition(x, y );
					oJewel.SetLaunchedSpecial(true);
					
					fMaxTime += 0.03f;
					
					if( m_oJewelMapPosition[x, y] != null && aMarkedForRemoval[x, y]){
						SetTimeForRemoval(x,y, fMaxTime);
						LaunchIndividual(x, y, fMaxTime );
					}
                }
            }
		}else{
			// SwapJewels already set the totem or fetch to DELETE_JEWEL, so it is credited here
			// rather than in deleteMarkedPieces.
			if(_eTagDeleted == Jewel.JColorType.TOTEM ){
				m_iNumTotemDestroyed ++;
				AddFetchTotemScore();
				UpdateTotemQuestLabel();
				m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTEMS_REMOVED, 1);
				DailyQuestManager.AddTotemDestroyed();
				
			}else if(_eTagDeleted == Jewel.JColorType.FETCH ){
				m_iFetchQuestAmount ++;
				AddFetchTotemScore();
				UpdateFetchQuestLabel();
				m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_FETCH_FOUND, 1);
				DailyQuestManager.AddFetchDestroyed();
				m_oEnemyController.LaunchFetchItem();
				
			}else if(_typeSpecialJewel){
				for (int y = 0; y < m_iBoardSize; y++) {
					for (int x = 0; x < m_iBoardSize; x++) {
						if( m_oJewelMapPosition[x, y] != null && aMarkedForRemoval[x, y]){
							Jewel oJewelToLaunch = m_oJewelMapPosition[x, y].gameObject.GetComponent<Jewel>();
							if( ! oJewelToLaunch.IsTouched() ){
								int iLine = DataCache.getRandomClass().GetRandom0_1();
								
								if( iLine == 1){
									CreateSpecialJewel(m_oJewelMapPosition[x,y], true, 0, false );
								}else{
									CreateSpecialJewel(m_oJewelMapPosition[x,y], false, 0, false );
								}
								fMaxTime += 0.01f;
							}
						}
					}
				}
				fMaxTime += 0.3f;
			}

            // Marked pieces get removal times 0.03 s apart in scan order. Starting from 0.3, the
            // third piece is scheduled at 0.36.
            for (int y = 0; y < m_iBoardSize; y++)
			{
                for (int x = 0; x < m_iBoardSize; x ++)
				{
                    if( m_oJewelMapPosition[x, y] != null && aMarkedForRemoval[x, y]){
                        SetTimeForRemoval(x,y, fMaxTime);
						fMaxTime += 0.03f;
                        LaunchIndividual(x, y, fMaxTime);
                    }
                }
            }
		}
		fMaxTime += 0.03f;
		
		StartCoroutine( unmarkMoveAllJewels(fMaxTime) );
        deleteMarkedPieces(aMarkedForRemoval, aMarkedForRemovalAround);
		UpdateLabelScore();
    }
	
	/// <summary>
	/// After _fTime seconds, clears the move mark on every present piece and sets the moving count
	/// to 0.
	/// </summary>
	public IEnumerator unmarkMoveAllJewels(float _fTime){
		yield return new WaitForSeconds (_fTime);
		
		for (int y = 0; y < m_iBoardSize; y++) {
			for (int x = 0; x < m_iBoardSize; x ++) {
				if(IsJewelAt(x, y))
					m_oJewelMapPosition[x, y].gameObject.GetComponent<Jewel>().unmarkMove();
			}
		}
		m_iCurrentlyMovingJewels = 0;
	}

	/// <summary>
	/// A swap is legal when both cells are set, both hold a piece, and they touch along a row or
	/// column. Diagonal pairs and the same cell twice are refused.
	/// </summary>
	public bool IsLegalSwap()
	{
		if (m_swapping.m_iJewelAx < 0 || m_swapping.m_iJewelBx < 0) {
			return false;
		}
		
		if(m_oJewelMapPosition[m_swapping.m_iJewelAx, m_swapping.m_iJewelAy] == null ||
		   m_oJewelMapPosition[m_swapping.m_iJewelBx, m_swapping.m_iJewelBy] == null)
		{
			return false;
		}
		
		int iDifferenceX = m_swapping.m_iJewelAx - m_swapping.m_iJewelBx;
		int iDifferenceY = m_swapping.m_iJewelAy - m_swapping.m_iJewelBy;
		
		if ((Mathf.Abs(iDifferenceX) == 1 && iDifferenceY == 0) || 
		    (Mathf.Abs(iDifferenceY) == 1 && iDifferenceX == 0))
		{
			return true;
		}
		
		return false;
	}

    /// <summary>
    /// Counts consecutive empty cells starting at (x, y). With checkUp true it walks toward row 0,
    /// with false toward row 7. It stops at the first piece or at the board edge.
    /// </summary>
    int HowBigHoleAt(int x, int y, bool checkUp)
    {
        int holeSize = 0;
        if (checkUp)
        {
            // up
            for (int yy = y; yy >= 0; yy--)
            {
                if (!IsJewelAt(x, yy))
                    holeSize++;
                else
                    break;
            }
        }
        else
        {
            // down
            for (int yy = y; yy < m_iBoardSize; yy++)
            {
                if (!IsJewelAt(x, yy))
                    holeSize++;
                else
                    break;
            }
        }
        return holeSize;
    }

    /// <summary>
    /// Moves every piece from row y upward down by slots rows, both in the map and on screen. A
    /// rock or soft rock stops the shift, so pieces above it stay put and the holes beneath it are
    /// left for moveLateral.
    /// </summary>
    void ShiftJewelsDown(int x, int y, int slots)
    {
        for (int yy = y; yy < m_iBoardSize; yy++)
        {
            if (m_oJewelMapPosition[x, yy] != null)
            {
                if (GetColorWithJewelMapPosition(x, yy) != Jewel.JColorType.ROCK
                    	&& GetColorWithJewelMapPosition(x, yy) != Jewel.JColorType.ROCK_SOFT )
                {

                    m_oJewelMapPosition[x, yy - slots] = m_oJewelMapPosition[x, yy];
                    if (m_oJewelMapPosition[x, yy - slots] != null)
                    {
                        Jewel jewelComponent = m_oJewelMapPosition[x, yy - slots].GetComponent<Jewel>();
                        jewelComponent.Move(4, slots, true, false);
                    }
                    m_oJewelMapPosition[x, yy] = null;
                }
                else
                {
                    return;
                }
            }
        }
    }

    /// <summary>
    /// Fills empty cells diagonally, reaching holes that a rock keeps straight falls from filling.
    /// For each empty cell, the piece up-right or up-left moves in, one side tried first at random
    /// and the other after. A move is refused when the source is a rock, or when both cells in
    /// between are rocks. Returns whether any empty cell was found.
    /// </summary>
    public bool moveLateral()
    {
        //INIT const
        int iMovingDirection = 1;
        int iChangeXDirection = 0;
        int iDifBackAlpha = 6;

        //initialize var
        bool bIsMovingJewels = false;
        bool bHasEmptySpace = false;
        
        bool[,] aMarkedForLateralMove = new bool[m_iBoardSize,m_iBoardSize];

        //Mark all the content of the board loocking for the empty spaces
        for (int y = 0; y < m_iBoardSize; y++) {
            for (int x = 0; x < m_iBoardSize; x ++) {
                aMarkedForLateralMove[x,y] = false;

                if (m_oJewelMapPosition[x,y] == null)
                {
                    aMarkedForLateralMove[x,y] = true;
                    bHasEmptySpace = true;
                }
            }
        }

        for (int x = 0; x < m_iBoardSize; x++) {
            for (int y = 0; y < m_iBoardSize; y ++) {
                if (aMarkedForLateralMove[x,y])
                {
                    // GetRandom0_2 picks the side tried first: a value of 1 means the right-hand
                    // side.
                    int iRandomValue = DataCache.getRandomClass().GetRandom0_2();
                    int iCheckOneMoreTime = 0;
                    
                    do{
                        if (iRandomValue == 1)
                        {
                            // Code 6 is used for a piece coming from the right-hand column, and 5
                            // for one coming from the left.
                            iChangeXDirection = x+iMovingDirection;
                            iDifBackAlpha = 6;
                        }
                        else
                        {
                            iChangeXDirection = x-iMovingDirection;
                            iDifBackAlpha = 5;
                        }
                        
                        if (IsJewelAt(iChangeXDirection, y+iMovingDirection) && m_oJewelMapPosition[iChangeXDirection, y+iMovingDirection] != null && !IsARock(iChangeXDirection, y+iMovingDirection))
                        {
                            // If both orthogonal neighbours are rocks, the piece would pass
                            // between them, so that case is skipped.
                            if(IsARock(x, y+iMovingDirection) == false || IsARock(iChangeXDirection, y) == false){
                                m_oJewelMapPosition[x, y] = m_oJewelMapPosition[iChangeXDirection, y+iMovingDirection];
                                
                                bIsMovingJewels = true;
                                
                                Jewel jewelComponent = m_oJewelMapPosition[x, y].GetComponent<Jewel>();
                                
                                jewelComponent.Move(iDifBackAlpha, iMovingDirection, true, false);
                                m_oJewelMapPosition[iChangeXDirection, y+iMovingDirection] = null;
                                
                                // Setting 5 ends the do-while after this pass. Without a move, the
                                // loop runs twice.
                                iCheckOneMoreTime = 5;
                            }
                        }
                        
                        iCheckOneMoreTime ++;
                        
                        //INVERT AND CHECK TWICE
                        if(iRandomValue == 1){
                            iRandomValue = 0;
                        }else{
                            iRandomValue = 1;
                        }
                    }while(iCheckOneMoreTime < 2);
                }
            }
        }
        // Moved pieces may open new holes above them, so falling runs again and cascades stay
        // pending.
        if (bIsMovingJewels)
        {
            m_bNeedToCheckCascades = true;
            CheckForFallingJewels();
        }
        else if(bHasEmptySpace)
        {
            // No piece could reach the remaining holes, so each is filled with a HOLE piece. A
            // HOLE blocks swaps and runs until deleteMarkedPieces clears all holes at the next
            // removal.
            bHasEmptySpace = true;
            for (int y = 0; y < m_iBoardSize; y++) {
                for (int x = 0; x < m_iBoardSize; x ++) {
                    if (aMarkedForLateralMove[x,y])
                    {
                        GameObject oJewelObjectToUse = GetFirstJewelAvailable();
                        SetupJewel(oJewelObjectToUse, x, y);
                        CreateSpecialJewelWithType( oJewelObjectToUse, Jewel.JColorType.HOLE);
                        
                        m_oJewelMapPosition[x, y] = oJewelObjectToUse;
                        aMarkedForLateralMove[x,y] = false;
                    }
                }
            }
        }
        
        return bHasEmptySpace;
    }
    
    /// <summary>
    /// True only for ROCK and ROCK_SOFT. Empty or out-of-range cells are not rocks.
    /// </summary>
    public bool IsARock(int x, int y)
    {
        if (IsJewelAt(x, y))
        {
            switch ( GetColorWithJewelMapPosition(x, y) )
            {
                case Jewel.JColorType.ROCK:
                case Jewel.JColorType.ROCK_SOFT:
                    return true;
            }
        }
        return false;
    }
	
    /// <summary>
    /// Makes two passes per column. First, each run of empty cells is closed by shifting the pieces
    /// above it down. Then the empty cells left at the top are refilled from the pool, each drawn n
    /// rows above its cell and moved down n rows. Example: rows 2–3 empty with pieces at 4–7. The
    /// pieces move to rows 2–5, then rows 6 and 7 get new pieces drawn at rows 8 and 9.
    /// </summary>
    public void CheckForFallingJewels()
    {
        for (int x = 0; x < m_iBoardSize; x++) {
            for (int y = 0; y < m_iBoardSize; y++) {
                if (!IsJewelAt(x, y))
                {
                    int nHolesBelow = HowBigHoleAt(x, y, false);
                    // y is moved to the first piece above the hole for the shift, then restored so
                    // the loop carries on from the same row.
                    y += nHolesBelow;
                    ShiftJewelsDown(x, y, nHolesBelow);
                    y -= nHolesBelow;                    
                    m_bNeedToCheckCascades = true;
                }
            }
        }

        for (int x = 0; x < m_iBoardSize; x++) {
            if (!IsJewelAt(x, m_iBoardSize-1))  {
            
                int nHolesAbove = HowBigHoleAt(x, m_iBoardSize-1, true);

                for (int y = m_iBoardSize-1; y > m_iBoardSize-1 - nHolesAbove; y--)
                {
                    GameObject oJewelObjectToUse = GetFirstJewelAvailable();
                    
                    SetupJewel(oJewelObjectToUse, x, y);
                    m_oJewelMapPosition[x, y] = oJewelObjectToUse;
                    
                    // The new piece starts above the board by the hole size, so it falls into
                    // view.
                    oJewelObjectToUse.transform.localPosition = new Vector3(x * m_fJewelDistance - m_fBoardWidth, (y + nHolesAbove) * m_fJewelDistance - m_fBoardHeight, 0);
                    
                    Jewel jewelComponent = oJewelObjectToUse.gameObject.GetComponent<Jewel>();
                    jewelComponent.SetGridPosition(new Vector2(x, y));
                    jewelComponent.SetTargetGridPosition(new Vector2(x, m_iBoardSize - 1 + nHolesAbove));
                    jewelComponent.Move(4, nHolesAbove, true, true);
                    
                    m_oJewelMapPosition[x, y] = oJewelObjectToUse;
                    m_bNeedToCheckCascades = true;
                }
            }
        }
    }
	
	/// <summary>
	/// Runs after the board settles. Any run found starts another round of removals. With none,
	/// swaps are allowed again and an end check is requested. A board with no legal move is then
	/// cleared by populateWithNewJewels.
	/// </summary>
	public void CheckForCascades()
	{
		int iNumCascades = RemoveTriplets(Jewel.JColorType.ANY);
		
		if (iNumCascades == 0)
		{
			m_bCanSwap = true;
			m_bCheckAfterActive = true;
			m_movesLeft = HowManyMovesLeft(1);
			
			if( m_movesLeft == 0 ) 
			{
				populateWithNewJewels();
			} 
		}
	}
    
	// check if there is a jewel at some position
    public bool IsJewelAt(int x, int y)
    {
		// Out-of-range coordinates count as empty, so neighbour checks at the edges need no
		// separate bounds test.
		if (x < 0 || y < 0 || x > m_iBoardSize-1 || y > m_iBoardSize-1 )
			return false;
        return (m_oJewelMapPosition[x,y] != null);
    }
    	
	//PUBLIC FUNCTION
	public Jewel.JColorType GetJewelType(int x, int y)
    {    	
		// For an empty or outside cell, logs a message and returns −1 cast to JColorType.
		if ( IsJewelAt(x, y) && x >= 0 && x < m_iBoardSize && y >= 0 && y < m_iBoardSize ) {
			GameObject oJewel = m_oJewelMapPosition[x,y];
			Jewel oJewelComponent = oJewel.gameObject.GetComponent<Jewel>();
			return oJewelComponent.GetJewelColorType();
		}else{
			Debug.Log("Something failed");
			return (Jewel.JColorType)(-1);
		}
    }
	
    /// <summary>
    /// After _fTime, clears one cell for a reshuffle without giving rewards. Rocks stay. A fetch or
    /// totem is taken off its launched count so it can spawn again.
    /// </summary>
    public IEnumerator ResetJewelAt (int x, int y, float _fTime)
    {
        yield return new WaitForSeconds(_fTime);

		if ( IsJewelAt(x, y) && x >= 0 && x < m_iBoardSize && y >= 0 && y < m_iBoardSize )
		{
			GameObject jewelObject = m_oJewelMapPosition[x,y];
			Jewel jewel = jewelObject.gameObject.GetComponent<Jewel>();
			Jewel.JColorType eJewelColorType = jewel.GetJewelColorType();

			if(	eJewelColorType != Jewel.JColorType.ROCK
					&& eJewelColorType != Jewel.JColorType.ROCK_SOFT
				){
				if( eJewelColorType == Jewel.JColorType.FETCH ){
					m_iFetchQuestLaunched--;
				}else if(eJewelColorType == Jewel.JColorType.TOTEM){
					m_iNumTotemLaunched--;
				}
				
				GameObject oJewelFxComboObject = GetFirstJewelFXComboAvailable();
				if(oJewelFxComboObject != null)
				{
			        oJewelFxComboObject.transform.localPosition = jewelObject.transform.localPosition;
					JewelFXComboController oJewelFXCombo = oJewelFxComboObject.gameObject.GetComponent<JewelFXComboController>();
					oJewelFXCombo.Initialize();
				}
				
				m_oJewelMapPosition[x,y] = null;
				jewel.Die();
				m_jewelRemains.Add(jewelObject);
			} 
		}
    }
	
	/// <summary>
	/// Removes one piece after _fTime, with its rewards and effects. With _fTime 0 there is no
	/// yield, so the whole body runs inside the StartCoroutine call. The cell is looked up again
	/// after the wait, so a cell emptied in the meantime is skipped.
	/// </summary>
	public IEnumerator RemoveJewelAt (int x, int y, float _fTime)
	{
		if(_fTime > 0){
			yield return new WaitForSeconds(_fTime);
		}
        
		if ( IsJewelAt(x, y) && x >= 0 && x < m_iBoardSize && y >= 0 && y < m_iBoardSize )
		{
			GameObject jewelObject = m_oJewelMapPosition[x,y];
			Jewel jewel = jewelObject.gameObject.GetComponent<Jewel>();
			Jewel.JColorType eJewelColorType = jewel.GetJewelColorType();

			if(m_oParticleJewels != null ){
				//Particles
                Vector2 v2Position = new Vector2(jewelObject.transform.localPosition.x, jewelObject.transform.localPosition.y);

                // Every piece reaching this block, whatever its type, is counted for achievements
                // and daily quests. The block runs once m_oParticleJewels exists.
                m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_JEWELS_DESTROYED, 1);
                DailyQuestManager.AddJewelDestroyed();

                DailyQuestManager.AddJewelDestroyedAccumulated();
                DailyQuestManager.AddJewelDestroyedOfType(eJewelColorType);

                DailyQuestManager.AddJewelDestroyedAccumulated(eJewelColorType);

                // Particles are skipped on slow devices. FETCH, TOTEM and HOLE get no particles at
                // all.
                switch (eJewelColorType){
						case Jewel.JColorType.ATTACK_RED:
						case Jewel.JColorType.ATTACK_RED_VERTICAL:
						case Jewel.JColorType.ATTACK_RED_HORIZONTAL:
						case Jewel.JColorType.ATTACK_RED_CROSS:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);						
							
							m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_ATTACK_JEWELS, 1);
							break;
						case Jewel.JColorType.HEAL_GREEN:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);								
							m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_HEALTH_JEWELS, 1);
							break;
						case Jewel.JColorType.DEFENSE_BLUE:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);											
							m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DEFENSE_JEWELS, 1);
							break;
						case Jewel.JColorType.MAGIC_PURPLE:
						case Jewel.JColorType.MAGIC_PURPLE_VERTICAL:
						case Jewel.JColorType.MAGIC_PURPLE_HORIZONTAL:
						case Jewel.JColorType.MAGIC_PURPLE_CROSS:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MAGIC_JEWELS, 1);	
							break;
						case Jewel.JColorType.BOMB_ORANGE:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);									
							m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_BOMBS, 1);
							break;
						case Jewel.JColorType.MANA_POTION:								
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MANA_JEWELS, 1);
							break;
						case Jewel.JColorType.COIN1:
						case Jewel.JColorType.COIN2:	
						case Jewel.JColorType.COIN3:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							break;
						case Jewel.JColorType.MULTI:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_MULTICOLOR, 1);	
							break;
						case Jewel.JColorType.CURSE:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_CURSES, 1);
							break;
						case Jewel.JColorType.ROCK_SOFT:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							break;
						case Jewel.JColorType.FETCH:
							break;
						case Jewel.JColorType.TOTEM:
							break;
						case Jewel.JColorType.E_AIR:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							break;
						case Jewel.JColorType.E_EARTH:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							break;
						case Jewel.JColorType.E_FIRE:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							break;
						case Jewel.JColorType.E_WATER:
							if(!DataCache.SLOW_DEVICE)	
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							break;
						case Jewel.JColorType.KEY:
							if(!DataCache.SLOW_DEVICE)
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							break;
						case Jewel.JColorType.DIAMOND:
							if(!DataCache.SLOW_DEVICE)	
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);										
							break;
						case Jewel.JColorType.HOLE:		
							break;
						default:
							if(!DataCache.SLOW_DEVICE)	
                                m_oParticleJewels.GetComponent<tk2dParticleSystemLite>().LaunchWithPosition(v2Position, 0);															
							break;
				}
			}
			
			// ROCK and FETCH are never removed here. A soft rock is removed.
			if( eJewelColorType != Jewel.JColorType.ROCK 
					&& eJewelColorType != Jewel.JColorType.FETCH
				){

				// Coins show a floating value built from their tier plus the coin-percent modifier
				// divided by 100 in integer arithmetic. The credit itself is added in
				// deleteMarkedPieces.
				if( eJewelColorType == Jewel.JColorType.COIN1
					|| eJewelColorType == Jewel.JColorType.COIN2
					|| eJewelColorType == Jewel.JColorType.COIN3
				){
					if(!DataCache.SLOW_DEVICE){
						GameObject oTextItem = GetFirstScoreTextAvailable();
						if(oTextItem != null ){
							string sValue = string.Empty;
							switch(eJewelColorType){
								case Jewel.JColorType.COIN1:
									sValue = "+"+(1 * ( 1 + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT) / 100)); 
									break;
								case Jewel.JColorType.COIN2:
									sValue = "+"+(1 * ( 2 + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT) / 100)); 
									break;
								case Jewel.JColorType.COIN3:
									sValue = "+"+(1 * ( 3 + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT) / 100)); 	
									break;
							}
							oTextItem.transform.parent = m_oBoard.transform;
							oTextItem.transform.position = m_oJewelMapPosition[x,y].transform.position;
							oTextItem.GetComponent<ScoreTextController>().LaunchAsCoin( sValue );
						}
					}
				}else{
					// Other pieces, except holes, get a combo flash. Heal, mana and element pieces
					// also get a coloured particle burst.
					if(eJewelColorType != Jewel.JColorType.HOLE){
						GameObject oJewelFxComboObject = GetFirstJewelFXComboAvailable();
						if(oJewelFxComboObject != null)
						{
					        oJewelFxComboObject.transform.localPosition = jewelObject.transform.localPosition;
							JewelFXComboController oJewelFXCombo = oJewelFxComboObject.gameObject.GetComponent<JewelFXComboController>();
							oJewelFXCombo.Initialize();
						}
						
						if(!DataCache.SLOW_DEVICE){
							switch(eJewelColorType){
								case Jewel.JColorType.HEAL_GREEN: 
									       m_oParticlesManaHeal.LaunchWithPositionAndColor(new Vector2(jewelObject.transform.localPosition.x, jewelObject.transform.localPosition.y), 
										              new Color32(175, 247, 43, 255),new Color32(175, 247, 43, 255), 0);
									break;
								case Jewel.JColorType.MANA_POTION: 
									           m_oParticlesManaHeal.LaunchWithPositionAndColor(new Vector2(jewelObject.transform.localPosition.x, jewelObject.transform.localPosition.y), 
										              new Color32(17, 232, 255, 255),new Color32(17, 232, 255, 255), 0);
									break;
								case Jewel.JColorType.E_AIR: 
									           m_oParticlesManaHeal.LaunchWithPositionAndColor(new Vector2(jewelObject.transform.localPosition.x, jewelObject.transform.localPosition.y), 
										              new Color32(212, 235, 232, 255),new Color32(212, 235, 232, 255), 0);
									break;
								case Jewel.JColorType.E_EARTH: 
									           m_oParticlesManaHeal.LaunchWithPositionAndColor(new Vector2(jewelObject.transform.localPosition.x, jewelObject.transform.localPosition.y), 
										              new Color32(148, 253, 0, 255),new Color32(148, 253, 0, 255), 0);
									break;
								case Jewel.JColorType.E_FIRE: 
									           m_oParticlesManaHeal.LaunchWithPositionAndColor(new Vector2(jewelObject.transform.localPosition.x, jewelObject.transform.localPosition.y), 
										              new Color32(253, 180, 0, 255),new Color32(253, 180, 0, 255), 0);
									break;
								case Jewel.JColorType.E_WATER: 
									           m_oParticlesManaHeal.LaunchWithPositionAndColor(new Vector2(jewelObject.transform.localPosition.x, jewelObject.transform.localPosition.y), 
										              new Color32(173, 255, 253, 255),new Color32(173, 255, 253, 255), 0);
									break;
							}
						}
					}
				}
				// The cell is cleared from the map before the dying piece is tracked in
				// m_jewelRemains.
				m_oJewelMapPosition[x,y] = null;
				jewel.Die();
				m_jewelRemains.Add(jewelObject);
				m_iTotalRemovedJewels ++;
			}
		}
	}

    /// <summary>
    /// Prunes pieces that report m_bIsDead from m_jewelRemains. It goes through a second list,
    /// since a List cannot be changed while it is being enumerated.
    /// </summary>
    public void UpdateJewelRemains()
    {
        List<GameObject> aTemp = new List<GameObject>();

        foreach (GameObject jo in m_jewelRemains)
        {
            Jewel jewelComponent = jo.gameObject.GetComponent<Jewel>();
            if (jewelComponent.m_bIsDead)
            {
                aTemp.Add(jo);
            }
        }
        foreach (GameObject jo in aTemp)
        {
            m_jewelRemains.Remove(jo);
        }
        aTemp.Clear();
    }
    
    /// <summary>
    /// Counts runs of three or more, row by row then column by column, without changing anything. A
    /// run keeps a reference colour taken when it starts, and a totem reads as that colour, so it
    /// links pieces on both sides. A run is refused when its reference cell is MULTI, joker, FETCH,
    /// TOTEM, a rock, a hole or empty. Example: R R R B gives one run, and B T B B then a different
    /// colour gives one run of four.
    /// </summary>
    public int CountMatch3()
    {
        int iMatchsCounted = 0;
        
        // HORIZONTAL_CHECK
        for (int y = 0; y < m_iBoardSize; y++) {
            int iJewelCounter = 1;
			Jewel.JColorType iJewelActualColor = (Jewel.JColorType)(- 1);
			
			int iXPositionCheck = 0;
			bool bIsTotemCheck = false;
            
			for (int x = 1; x < m_iBoardSize; x++) {
				
				bIsTotemCheck = false;
				// A new run starts at x. If x holds a totem and x−1 holds a piece, the colour is
				// taken from x−1.
				if(iJewelActualColor == (Jewel.JColorType)(- 1) && IsJewelAt(x, y)){
					iXPositionCheck = x;
					iJewelActualColor = GetJewelColorMatch(iXPositionCheck, y );
					
					if( iJewelActualColor == Jewel.JColorType.TOTEM 
						&& IsJewelAt( x - 1, y ) )
					{
						iXPositionCheck = x - 1;
						iJewelActualColor = GetJewelColorMatch(iXPositionCheck, y );
						
						bIsTotemCheck = true;
					}
				}
                //If jewels are of the same type (including transparent ones)
                if( 
					IsJewelAt(x, y) 
                    && IsJewelAt(x-1, y) 
                    && GetJewelColorMatchWithDefault(x, y, iJewelActualColor) == GetJewelColorMatchWithDefault(x-1, y, iJewelActualColor)
					&& IsColorAvailableForMatch3( iXPositionCheck , y )  // EXCEPTIONS
				) {
                    iJewelCounter ++;
					
					
					// A run that began with a totem closes as soon as the next cell differs, so
					// the totem does not merge into the following colour.
					if( bIsTotemCheck ){
						if( IsJewelAt( x + 1, y )
							&& GetJewelColorMatch(x + 1, y) != iJewelActualColor	//CHECK THE THRID POSITION IF IS OTHER COLOR
						){
							if( iJewelCounter >= 3 )
								iMatchsCounted++;
							
							iJewelCounter = 1;
							iJewelActualColor = (Jewel.JColorType)(- 1);
						}
					}
					
                //different jewel or empty space
                }else{
                    if( iJewelCounter >= 3){
                        iMatchsCounted++;
                    }
                    iJewelCounter = 1;
					iJewelActualColor = (Jewel.JColorType)(- 1);
                }
            }
			// at end of line if there's match
            if( iJewelCounter >= 3 ) {
                // Runs that reach the end of the row are counted here.
                iMatchsCounted++;
            }
        }

        
        // VERTICAL_CHECK 
        for (int x = 0; x < m_iBoardSize; x++) {
            int iJewelCounter = 1;
			Jewel.JColorType iJewelActualColor = (Jewel.JColorType)(- 1);
		
			int iYPositionCheck = 0;
			bool bIsTotemCheck = false;
			
            for (int y = 1; y < m_iBoardSize; y++) {
				
				bIsTotemCheck = false;
				if(iJewelActualColor == (Jewel.JColorType)(- 1) && IsJewelAt(x, y)){
					iYPositionCheck = y;
					iJewelActualColor = GetJewelColorMatch(x, iYPositionCheck );
					
					if( iJewelActualColor == Jewel.JColorType.TOTEM 
						&& IsJewelAt( x, y - 1 ) )
					{
						iYPositionCheck = y - 1;
						iJewelActualColor = GetJewelColorMatch(x, iYPositionCheck );
						
						bIsTotemCheck = true;
					}
				}
                //If jewels are of the same type (including transparent ones)
                if( 
					IsJewelAt(x, y) 
                    && IsJewelAt(x, y-1) 
                    && GetJewelColorMatchWithDefault(x, y, iJewelActualColor) == GetJewelColorMatchWithDefault(x, y-1, iJewelActualColor) 
					&& IsColorAvailableForMatch3( x, iYPositionCheck) // EXCEPTIONS
				) {
                    iJewelCounter ++;
					
					if( bIsTotemCheck ){

						if( IsJewelAt(x, y + 1)
							&& GetJewelColorMatch(x, y + 1) != iJewelActualColor //CHECK THE THRID POSITION IF IS OTHER COLOR
						){
							if( iJewelCounter >= 3 )
								iMatchsCounted++;
							
							iJewelCounter = 1;
							iJewelActualColor = (Jewel.JColorType)(- 1);
						}
					}
                //different jewel or empty space
                }else{
                    if( iJewelCounter >= 3){
                        iMatchsCounted++;
                    }
                    iJewelCounter = 1;
					iJewelActualColor = (Jewel.JColorType)(- 1);
                }
            }
            // at end of line if there's match
            if( iJewelCounter >= 3 ) {
                iMatchsCounted++;
            }
        }
        return iMatchsCounted;
    }
	
	/// <summary>
	/// Scores one run through CountItems, using the colour at its first cell: (start, row) for rows
	/// and (row, start) for columns.
	/// </summary>
	private void ScoreMatch3(int _jewels, int _start, int _end, int _lineRow, bool _horizontal)
	{
		Jewel.JColorType eJewelColor;
		if ( _horizontal ) {
			eJewelColor = GetColorWithJewelMapPosition( _start, _lineRow );
		}else{
			eJewelColor = GetColorWithJewelMapPosition( _lineRow, _start );
		}
		
		CountItems( eJewelColor, _jewels);
	}
	
	/// <summary>
	/// Finds runs and starts their removal. Returns the number of runs plus the fetch pieces
	/// collected from row 0, and 0 leaves the board untouched. Each run is scored and marked in
	/// endMatch3Horizontal or endMatch3Vertical. deleteMarkedPieces then removes everything, and
	/// swapping stays blocked until the cascade ends.
	/// </summary>
	private int RemoveTriplets(Jewel.JColorType _eTypeDeleted)
	{
	    //I HAVE TO SAVE THE MATCH
        bool[,] aMarkedForRemoval = new bool[m_iBoardSize,m_iBoardSize];
        bool[,] aMarkedForRemovalAround = new bool[m_iBoardSize,m_iBoardSize];

        ResetTimeForRemove();
        for (int y = 0; y < m_iBoardSize; ++y) {
            for (int x = 1; x < m_iBoardSize; ++x) {
                aMarkedForRemovalAround[x, y] = false;
                aMarkedForRemoval[x, y] = false;
                // Lowers the delays in columns 1–7 to 33. The marking below then sets 0 for run
                // cells.
                SetTimeForRemoval(x, y, 33);
            }
        }

		//HORIZONTAL MATCHING
		int iMatchesCounted = CountMatch3();
		// Row-0 fetch pieces are collected before the scan, so a fetch arrival alone also takes
		// the cascade path. The returned count then restarts from these pieces, and each run found
		// below adds one.
		int iMathcesRemainth = searchAndDeleteFetchInLastLine();
		
		//EXIT
        if (iMatchesCounted == 0 && iMathcesRemainth == 0)
		{
		    return 0;
        }
        else
        {
			//OK WE FOUND A MATCH \/
			iMatchesCounted = iMathcesRemainth;
			
			//SEARCH FOR HORIZONTAL MATCH 3
			for (int y = 0; y < m_iBoardSize; ++y)
			{
				int iJewelCounter = 1;
				int iXPositionStart = 0;
				int iXPositionEnd = -1;
				
				Jewel.JColorType iJewelActualColor = (Jewel.JColorType)(- 1);
					
				int iXPositionCheck = 0;
				bool bIsTotemCheck = false;

	            for (int x = 1; x < m_iBoardSize; ++x)
				{	
					bIsTotemCheck = false;
					if(iJewelActualColor == (Jewel.JColorType)(- 1) && IsJewelAt(x, y)){
						iXPositionCheck = x;
						iJewelActualColor = GetJewelColorMatch(iXPositionCheck, y);
						
						if( iJewelActualColor == Jewel.JColorType.TOTEM 
							&& IsJewelAt( x - 1, y ) )
						{
							iXPositionCheck = x - 1;
							iJewelActualColor = GetJewelColorMatch(iXPositionCheck, y);
							
							bIsTotemCheck = true;
						}
					}
					
					//if jewels are of the same type
	                if( 
						IsJewelAt(x, y) 
	                    && IsJewelAt(x - 1, y) 
	                    && GetJewelColorMatchWithDefault(x, y, iJewelActualColor) == GetJewelColorMatchWithDefault(x - 1, y, iJewelActualColor) 
						&& IsColorAvailableForMatch3(  iXPositionCheck , y ) // EXCEPTIONS
					) {
	                    iJewelCounter ++;
	                    // The end tracks the last matched cell. The start is the cell where the
	                    // previous run broke.
	                    iXPositionEnd = x;
						
						if( bIsTotemCheck ){
							if( IsJewelAt( x + 1, y )
								&& GetJewelColorMatch(x + 1, y) != iJewelActualColor	//CHECK THE THRID POSITION IF IS OTHER COLOR
							){
								if( iJewelCounter >= 3 ){
									iMatchesCounted ++;
			                        // a line of 3 or more, starting at iTemp
			                        endMatch3Horizontal(iJewelCounter, iXPositionEnd, iXPositionStart, y, aMarkedForRemoval, aMarkedForRemovalAround);
								}
								
								iJewelCounter = 1;
								iXPositionStart = x;
								iXPositionEnd = 0;
								iJewelActualColor = (Jewel.JColorType)(- 1);
							}
						}
		            //If jewels are not of the same type	
	                }else{
	                    if (iJewelCounter >= 3) {

	                        iMatchesCounted ++;
			
	                        // a line of 3 or more, starting at iTemp
	                        endMatch3Horizontal(iJewelCounter, iXPositionEnd, iXPositionStart, y,aMarkedForRemoval,aMarkedForRemovalAround);
	                    }
						
	                    iJewelCounter = 1;
	                    iXPositionStart = x;
	                    iXPositionEnd = 0;
						iJewelActualColor = (Jewel.JColorType)(- 1);
	                }
	            }
				
				//if there is a match at there end of line counting
	            if (iJewelCounter >= 3) {
	                iMatchesCounted ++;
	                // a line of 3 or more, starting at Temp position
	                endMatch3Horizontal(iJewelCounter, iXPositionEnd, iXPositionStart, y, aMarkedForRemoval,aMarkedForRemovalAround);
	            }
			}

			//SEARCH FOR VERTICAL MATCH 3
            for (int x = 0; x < m_iBoardSize; ++x) {
                int iJewelCounter = 1;
                int iYPositionStart = 0;
                int iYPositionEnd = -1;

				Jewel.JColorType iJewelActualColor = (Jewel.JColorType)(- 1);
				
				int iYPositionCheck = 0;
				bool bIsTotemCheck = false;

                for (int y = 1; y < m_iBoardSize; ++y) {
					bIsTotemCheck = false;
					if(iJewelActualColor == (Jewel.JColorType)(- 1) && IsJewelAt(x, y)){
						iYPositionCheck = y;
						iJewelActualColor = GetJewelColorMatch(x, iYPositionCheck);
						
						if( iJewelActualColor == Jewel.JColorType.TOTEM
							&& IsJewelAt(x, y - 1) )
						{				
							iYPositionCheck = y - 1;
							iJewelActualColor = GetJewelColorMatch(x, iYPositionCheck);
							
							bIsTotemCheck = true;
						}	
					}
					
                    //If jewels are of the same type (including transparent ones)
					
                    if( 
						IsJewelAt(x, y) 
                    	&& IsJewelAt(x, y-1) 
                    	&& GetJewelColorMatchWithDefault(x, y, iJewelActualColor) == GetJewelColorMatchWithDefault(x, y-1, iJewelActualColor)
						&& IsColorAvailableForMatch3( x, iYPositionCheck)  // EXCEPTIONS
					) {
                        iJewelCounter ++;
                        iYPositionEnd = y;
						
						if( bIsTotemCheck ){

							if( IsJewelAt(x, y + 1)
								&& GetJewelColorMatch(x, y + 1) != iJewelActualColor //CHECK THE THRID POSITION IF IS OTHER COLOR
							){
								if( iJewelCounter >= 3 ){
	                            	iMatchesCounted ++;
									
		                            // a line of 3 or more, starting at iTemp
		                            endMatch3Vertical(iJewelCounter, iYPositionEnd, iYPositionStart, x, aMarkedForRemoval, aMarkedForRemovalAround);
								}
								
								iJewelCounter = 1;
								iYPositionStart = y;
								iYPositionEnd = 0;
								iJewelActualColor = (Jewel.JColorType)(- 1);
							}
						}
	                    //If jewels are not of the same type
	                }else{
	                    if (iJewelCounter >= 3) {
	                        iMatchesCounted ++;
		
	                        // a line of 3 or more, starting at iTemp
	                        endMatch3Vertical(iJewelCounter, iYPositionEnd, iYPositionStart, x, aMarkedForRemoval, aMarkedForRemovalAround);
	                    }
		
	                    iJewelCounter = 1;
	                    iYPositionStart = y;
	                    iYPositionEnd = 0;
						
						iJewelActualColor = (Jewel.JColorType)(- 1);
	                }
	            }
				
				//if there is a match at there end of line counting
                if (iJewelCounter >= 3) {
                    iMatchesCounted ++;
                    // a line of 3 or more, starting at iTemp
                    endMatch3Vertical(iJewelCounter, iYPositionEnd, iYPositionStart, x, aMarkedForRemoval, aMarkedForRemovalAround);
                }
            }	
            
			//THERE IS MATCH- BEGIN THEM ANIMATION AND DELETE THE JEWELS
            if (iMatchesCounted > 0) {
                // deleteMarkedPieces also sets the drop delay, so Update waits for all removals to
                // finish.
                deleteMarkedPieces(aMarkedForRemoval, aMarkedForRemovalAround);
                m_bCanSwap = false;
            }
        }
		
		//RETURN THE MATCHES MADE
        return iMatchesCounted;
	}
	
    /// <summary>
    /// Collects every fetch piece on row 0. Each is turned into DELETE_JEWEL so RemoveJewelAt
    /// removes it at once, then it is credited to the quest and score, marked with smoke, and sent
    /// to the enemy controller. Returns how many were collected.
    /// </summary>
    public int searchAndDeleteFetchInLastLine(){
        int iQuantity = 0;
        for (int x = 0; x < m_iBoardSize; ++x) {
            if(IsJewelAt(x, 0) && GetColorWithJewelMapPosition(x,0) == Jewel.JColorType.FETCH ){                
                //SET
                Jewel oFetchJewel = GetJewelWithPosition(x, 0);
                oFetchJewel.SetJewelColorType(Jewel.JColorType.DELETE_JEWEL);
                
                iQuantity ++;
                
                //Explode and Add for Quest
                StartCoroutine( RemoveJewelAt(x, 0,0) );
                
				m_iFetchQuestAmount ++;
                AddFetchTotemScore();
                UpdateFetchQuestLabel();
                m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_FETCH_FOUND, 1);
                DailyQuestManager.AddFetchDestroyed();
                m_bCheckAfterActive = true;
                
                GameObject oSmoke = (GameObject)Instantiate(Resources.Load("Prefabs/JewelSmoke"));
                oSmoke.transform.parent = m_oBoard.transform;
                oSmoke.transform.localPosition = oFetchJewel.transform.localPosition;
                
                m_oEnemyController.LaunchFetchItem();
                
            }
        }
		return iQuantity;
	}
	
    /// <summary>
    /// Scores a row run and marks its cells. For runs of 4 or more that start on a plain red,
    /// purple or orange piece, one piece is kept as a special instead of being removed.
    /// </summary>
    public void endMatch3Horizontal(int _iCounter, int _iEndsAt, int _iStartsAt, int _y,bool[,] _bMarkedForRemoval,bool[,] _bMarkedForRemovalAround)
    {			
		ScoreMatch3(_iCounter, _iStartsAt, _iEndsAt, _y, true);
		
        for (int x = _iStartsAt; x <= _iEndsAt; x++) {
            deleteCombination(_bMarkedForRemoval, _bMarkedForRemovalAround, x, _y, _iCounter);
        }
		
		if (_iCounter >= 4 && MatchShouldCreateSpecial( GetColorWithJewelMapPosition(_iStartsAt,_y ) ) ){
			bool bCreated;
			bCreated = false;
			
			// The special goes first on a touched (just swapped) non-special piece. Failing that
			// there are up to 10 random tries, and finally the first non-special piece in the run.
			// Setting x = 1000 ends a loop after the first choice.
			if(!bCreated){
				for (int x = _iStartsAt; x <= _iEndsAt; x++) {
					if( ! GetJewelWithPosition(x, _y).IsSpecial() && GetJewelWithPosition(x, _y).IsTouched() ) {
						// Unmarking keeps this piece on the board. It stays in the around set, so
						// pickups next to it are still collected.
						_bMarkedForRemoval[x,_y] = false;
						SetTimeForRemoval(x,_y, 0);
						
						GameObject oJewelObject = m_oJewelMapPosition[x,_y];
						
						CreateSpecialJewel(oJewelObject, false, _iCounter );
						bCreated = true;
						
						x=1000;				
					}
				}
			}
			
			if(!bCreated){
				int iCountJewelsToUse = 0;
				do{
					int iX = UnityEngine.Random.Range (0, _iCounter);
					if( ! GetJewelWithPosition(_iStartsAt + iX, _y).IsSpecial() ) {
						_bMarkedForRemoval[_iStartsAt + iX,_y] = false;
						SetTimeForRemoval(_iStartsAt + iX,_y, 0);
						
						GameObject oJewelObject = m_oJewelMapPosition[_iStartsAt + iX,_y];
						
						CreateSpecialJewel(oJewelObject, false, _iCounter );
						bCreated = true;
					}
					iCountJewelsToUse ++;
				}while(!bCreated && iCountJewelsToUse < 10);
			}

			if(!bCreated){
				for (int x = _iStartsAt; x <= _iEndsAt; x++) {
					if( ! GetJewelWithPosition(x, _y).IsSpecial() ) {
						_bMarkedForRemoval[x,_y] = false;
						SetTimeForRemoval(x,_y, 0);
						
						GameObject oJewelObject = m_oJewelMapPosition[x,_y];
						
						CreateSpecialJewel(oJewelObject, false, _iCounter );
						bCreated = true;
						
						x=1000;				
					}
				}
			}

			// Floating texts show +75 on each piece of a run of four and +100 on longer runs. Runs
			// of three show +50 from deleteCombination. These are labels only, and CountItems adds
			// the real score.
			for (int x = _iStartsAt; x <= _iEndsAt; x++) {
				if(!DataCache.SLOW_DEVICE){
					Vector3 oPositionOriginal = GetJewelWithPosition(x,_y).transform.localPosition;
					
					GameObject oTextItem = GetFirstScoreTextAvailable();
					if(oTextItem != null ){
                        oTextItem.transform.parent = m_oBoard.transform;
						oTextItem.transform.localPosition = oPositionOriginal;
					}
					
					if(_iCounter == 4){
		                if(oTextItem != null)
                            oTextItem.GetComponent<ScoreTextController>().LaunchAsScore("+75");
					}else{
                        if(oTextItem != null)
                            oTextItem.GetComponent<ScoreTextController>().LaunchAsScore("+100");
					}			
				}
			}
		}
    }
	
    /// <summary>
    /// Works like endMatch3Horizontal along a column. It passes _bHor true, so a column of four red
    /// leaves ATTACK_RED_HORIZONTAL.
    /// </summary>
    public void endMatch3Vertical(int _iCounter, int _iEndsAt, int _iStartsAt, int _x,bool[,] _bMarkedForRemoval,bool[,] _bMarkedForRemovalAround)
    {
		ScoreMatch3(_iCounter, _iStartsAt, _iEndsAt, _x, false);
		
        for (int y = _iStartsAt; y <= _iEndsAt; y++) {
            deleteCombination(_bMarkedForRemoval, _bMarkedForRemovalAround, _x, y, _iCounter);
        }
		
	   	if (_iCounter >= 4 && MatchShouldCreateSpecial( GetColorWithJewelMapPosition(_x, _iStartsAt) )){

			bool bCreated;
			bCreated = false;
            
            if(!bCreated){
                for (int y = _iStartsAt; y <= _iEndsAt; y++) {
                    if( ! GetJewelWithPosition(_x,y).IsSpecial() && GetJewelWithPosition(_x, y).IsTouched()  ) {
						_bMarkedForRemoval[_x,y] = false;
						SetTimeForRemoval(_x,y, 0);
						
						GameObject oJewelObject = m_oJewelMapPosition[_x,y];
                                 
						CreateSpecialJewel(oJewelObject, true, _iCounter );
						bCreated = true;

						y=1000;
					}
                }
			}
			
			if(!bCreated){
				int iCountJewelsToUse = 0;
				do{
					int iY = UnityEngine.Random.Range (0, _iCounter);
                	if( ! GetJewelWithPosition(_x, _iStartsAt + iY).IsSpecial() ) {
						_bMarkedForRemoval[_x,_iStartsAt + iY] = false;
						SetTimeForRemoval(_x,_iStartsAt + iY, 0);
						
						GameObject oJewelObject = m_oJewelMapPosition[_x,_iStartsAt + iY];
						
						CreateSpecialJewel(oJewelObject, true, _iCounter );
						bCreated = true;
					}
					iCountJewelsToUse ++;
				}while(!bCreated && iCountJewelsToUse < 10);
				
			}

			if(!bCreated){
                for (int y = _iStartsAt; y <= _iEndsAt; y++) {
                    if( ! GetJewelWithPosition(_x,y).IsSpecial() ) {
						
						_bMarkedForRemoval[_x,y] = false;
						SetTimeForRemoval(_x,y, 0);
						
						GameObject oJewelObject = m_oJewelMapPosition[_x,y];
						
						CreateSpecialJewel(oJewelObject, true, _iCounter );
					
						bCreated = true;
						
						y=1000;
                    }
                }
			}
			
			for (int y = _iStartsAt; y <= _iEndsAt; y++) {
				if(!DataCache.SLOW_DEVICE){
					Vector3 oPositionOriginal = GetJewelWithPosition(_x,y).transform.localPosition;
					
					GameObject oTextItem = GetFirstScoreTextAvailable();
					if(oTextItem != null ){
                        oTextItem.transform.parent = m_oBoard.transform;
						oTextItem.transform.localPosition = oPositionOriginal;
					}
					
					if(_iCounter == 4){
		                if(oTextItem != null)
                            oTextItem.GetComponent<ScoreTextController>().LaunchAsScore("+75");
					}else{
                        if(oTextItem != null)
                            oTextItem.GetComponent<ScoreTextController>().LaunchAsScore("+100");
					}
				}
			}
        }
    }

    /// <summary>
    /// Marks a run cell for removal with delay 0. It also adds the cell to the around set used to
    /// collect neighbouring pickups.
    /// </summary>
    public void deleteCombination(bool[,] _bMarkedForRemoval,bool[,] _bMarkedForRemovalAround, int _x, int _y, int _iCounter)
    {
        _bMarkedForRemoval[_x,_y] = true;
        
        _bMarkedForRemovalAround[_x,_y] = true;
        
		SetTimeForRemoval(_x,_y, 0);
        
		if(_iCounter == 3 && !DataCache.SLOW_DEVICE){
			Vector3 oPositionOriginal = GetJewelWithPosition(_x,_y).transform.localPosition;
			
			GameObject oTextItem = GetFirstScoreTextAvailable();
			if(oTextItem != null ){
                oTextItem.transform.parent = m_oBoard.transform;
				oTextItem.transform.localPosition = oPositionOriginal;
				oTextItem.GetComponent<ScoreTextController>().LaunchAsScore("+50");
			}
		}
    }

    private IEnumerator deleteMarkedPiecesWithDelay(bool[,] _bMarkedForRemoval, bool[,] _bMarkedForRemovalAround, float _time)
    {
        yield return new WaitForSeconds(_time);
        deleteMarkedPieces(_bMarkedForRemoval, _bMarkedForRemovalAround);
    }

    /// <summary>
    /// Turns the marks into removals. First every HOLE piece is removed. Specials then expand the
    /// marks until nothing changes: lines clear to the board edge or the first rock, crosses do
    /// both directions, and bombs clear the 3×3 around them. Next, pickups beside cells in the
    /// around set are collected and credited. Finally every marked piece except FETCH is removed
    /// after its delay, with totems losing a life instead, and the drop is scheduled 0.3 s after
    /// the last removal.
    /// </summary>
    public void deleteMarkedPieces(bool[,] _bMarkedForRemoval, bool[,] _bMarkedForRemovalAround)
    {
		DestroyJewelType(Jewel.JColorType.HOLE, 0);
		
		//to mark all positions from one special jewel what are on range for explode
        bool bChanged;
        do
        {
            // Repeats while a pass fires a special, so specials reached by another special's line
            // also fire. SetLaunchedSpecial(true) makes each one fire only once.
            bChanged = false;
            for (int y = 0; y < m_iBoardSize; ++y)
            {
                for (int x = 0; x < m_iBoardSize; ++x)
                {
					
                    if(IsJewelAt(x, y) && _bMarkedForRemoval[x, y] == true)
					{
						
						float fDelayWithBonus = m_fTimeForRemove[x,y];
						
	       				if(!GetJewelWithPosition(x, y ).GetLaunchedSpecial()){
							if(CanPlaySound()){
								SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_DIAMOND);
							}
							
							switch(GetJewelType(x, y))
							{
								case Jewel.JColorType.ATTACK_RED_HORIZONTAL:
								case Jewel.JColorType.MAGIC_PURPLE_HORIZONTAL:	
									StartCoroutine(SoundManager.PlaySoundWithDelay(SoundManager.FX_LIST.FX_LINE, fDelayWithBonus));
									
									GetJewelWithPosition(x, y ).SetLaunchedSpecial( true );
									bChanged = true;
									
                                    // Delays grow by 0.03 s per cell away from the special. From
                                    // (3, 2) at 0, cell (5, 2) gets 0.06 and (0, 2) gets 0.09. A
                                    // rock cell is marked but ends the line and is left out of the
                                    // around set. RemoveJewelAt will not remove a ROCK, while a
                                    // ROCK_SOFT breaks.
                                    for (int _x = x+1; _x < m_iBoardSize; _x++)
									{
	                                    _bMarkedForRemoval[_x, y] = true;
										SetTimeForRemoval(_x,y, fDelayWithBonus+ (0.03f * (_x-x)));
										if ( GetColorWithJewelMapPosition(_x,y) == Jewel.JColorType.ROCK 
											||  GetColorWithJewelMapPosition(_x,y) == Jewel.JColorType.ROCK_SOFT
											){
											break;
										}
										
										_bMarkedForRemovalAround[_x, y] = true;
                                    }
									
                                    for (int _x = x-1; _x >= 0; _x--)
									{
                                        _bMarkedForRemoval[_x, y] = true;
										SetTimeForRemoval(_x,y, fDelayWithBonus+ (0.03f * (x-_x)));
										if ( GetColorWithJewelMapPosition(_x,y) == Jewel.JColorType.ROCK 
											||  GetColorWithJewelMapPosition(_x,y) == Jewel.JColorType.ROCK_SOFT
											){
											break;
										}
										
										_bMarkedForRemovalAround[_x, y] = true;
                                    }
									
									break;
								case Jewel.JColorType.ATTACK_RED_VERTICAL:
								case Jewel.JColorType.MAGIC_PURPLE_VERTICAL:
									StartCoroutine(SoundManager.PlaySoundWithDelay(SoundManager.FX_LIST.FX_LINE, fDelayWithBonus));
									
									GetJewelWithPosition(x, y ).SetLaunchedSpecial( true );
									bChanged = true;
									
                                    for (int _y = y+1; _y < m_iBoardSize; _y++)
									{
                                        _bMarkedForRemoval[x, _y] = true;
										SetTimeForRemoval(x,_y, fDelayWithBonus+ (0.03f * (_y-y)));
										if ( GetColorWithJewelMapPosition(x,_y) == Jewel.JColorType.ROCK 
											||  GetColorWithJewelMapPosition(x,_y) == Jewel.JColorType.ROCK_SOFT
											){
											break;
										}
										
										_bMarkedForRemovalAround[x, _y] = true;
                                    }
									
                                    for (int _y = y-1; _y >= 0; _y--)
									{
                                        _bMarkedForRemoval[x, _y] = true;
										SetTimeForRemoval(x,_y, fDelayWithBonus+ (0.03f * (y-_y)));
										if ( GetColorWithJewelMapPosition(x,_y) == Jewel.JColorType.ROCK 
											||  GetColorWithJewelMapPosition(x,_y) == Jewel.JColorType.ROCK_SOFT
											){
											break;
										}
										
										_bMarkedForRemovalAround[x, _y] = true;
                                    }
									
									break;
								case Jewel.JColorType.ATTACK_RED_CROSS:
								case Jewel.JColorType.MAGIC_PURPLE_CROSS:
									StartCoroutine(SoundManager.PlaySoundWithDelay(SoundManager.FX_LIST.FX_LINE, fDelayWithBonus));
									
									GetJewelWithPosition(x, y ).SetLaunchedSpecial( true );
									bChanged = true;
									
									float fLocalDisance = 0;
									
                                    for (int _x = x+1; _x < m_iBoardSize; _x++)
									{
                                        _bMarkedForRemoval[_x, y] = true;
										fLocalDisance = 0.03f * (_x-x);
										SetTimeForRemoval(_x,y, fDelayWithBonus+ fLocalDisance);
										if ( GetColorWithJewelMapPosition(_x,y) == Jewel.JColorType.ROCK 
											||  GetColorWithJewelMapPosition(_x,y) == Jewel.JColorType.ROCK_SOFT
											){
											break;
										}
										
										_bMarkedForRemovalAround[_x, y] = true;
                                    }
									
                                    for (int _x = x-1; _x >= 0; _x--)
									{
                                        _bMarkedForRemoval[_x, y] = true;
										fLocalDisance = 0.03f * (x-_x);
										SetTimeForRemoval(_x,y, fDelayWithBonus+ fLocalDisance);
										if ( GetColorWithJewelMapPosition(_x,y) == Jewel.JColorType.ROCK 
											||  GetColorWithJewelMapPosition(_x,y) == Jewel.JColorType.ROCK_SOFT
											){
											break;
										}
										
										_bMarkedForRemovalAround[_x, y] = true;
                                    }
						
									bChanged = true;
                                    for (int _y = y+1; _y < m_iBoardSize; _y++)
									{
                                        _bMarkedForRemoval[x, _y] = true;
										fLocalDisance = 0.03f * (_y-y);
										SetTimeForRemoval(x,_y, fDelayWithBonus+ fLocalDisance);
										if ( GetColorWithJewelMapPosition(x,_y) == Jewel.JColorType.ROCK 
											||  GetColorWithJewelMapPosition(x,_y) == Jewel.JColorType.ROCK_SOFT
											){
											break;
										}
										
										_bMarkedForRemovalAround[x, _y] = true;
                                    }
									
                                    for (int _y = y-1; _y >= 0; _y--)
									{
                                        _bMarkedForRemoval[x, _y] = true;
										fLocalDisance = 0.03f * (y-_y);
										SetTimeForRemoval(x,_y, fDelayWithBonus+ fLocalDisance);
										if ( GetColorWithJewelMapPosition(x,_y) == Jewel.JColorType.ROCK 
											||  GetColorWithJewelMapPosition(x,_y) == Jewel.JColorType.ROCK_SOFT
											){
											break;
										}
										
										_bMarkedForRemovalAround[x, _y] = true;
                                    }
									
									break;
								
								case Jewel.JColorType.BOMB_ORANGE:
									StartCoroutine(SoundManager.PlaySoundWithDelay(SoundManager.FX_LIST.FX_EXPLOSION, fDelayWithBonus+0.01f));
									
									GetJewelWithPosition(x, y ).SetLaunchedSpecial( true );
									bChanged = true;
	                                
									int iLocalX = x;
									int iLocalY = y;
									int iBonusTime = 0;
									
								    // Bomb delays: the centre goes at its own time, edge
								    // neighbours 0.1 s later and corners 0.2 s later. Cells off
								    // the board are skipped.
								    for (int interate = 0; interate < 9; interate++)
									{
										switch(interate){
											case 0:
												iLocalX = x-1;
												iLocalY = y-1;
												iBonusTime = 2;
												break;
											case 1:
												iLocalX = x;
												iLocalY = y-1;
												iBonusTime = 1;
												break;
											case 2:
												iLocalX = x+1;
												iLocalY = y-1;
												iBonusTime = 2;
												break;
											case 3:
												iLocalX = x-1;
												iLocalY = y;
												iBonusTime = 1;
												break;
											case 4:
												iLocalX = x;
												iLocalY = y;
												iBonusTime = 0;
												break;
											case 5:
												iLocalX = x+1;
												iLocalY = y;
												iBonusTime = 1;
												break;
											case 6:
												iLocalX = x-1;
												iLocalY = y+1;
												iBonusTime = 2;
												break;
											case 7:
												iLocalX = x;
												iLocalY = y+1;
												iBonusTime = 1;
												break;
											case 8:
												iLocalX = x+1;
												iLocalY = y+1;
												iBonusTime = 2;
												break;
										}
										if( iLocalX >= 0 &&  iLocalX <= 7 && iLocalY >= 0 &&  iLocalY <= 7){
											_bMarkedForRemoval[iLocalX, iLocalY] = true;
											_bMarkedForRemovalAround[iLocalX, iLocalY] = true;
											SetTimeForRemoval(iLocalX,iLocalY, fDelayWithBonus+ (0.1f * iBonusTime));
										}
                                    }
									
		                            break;
							}
						}
                    }
                }
            }
        } while (bChanged);

        int iMove1 = 0;
		int iMove2 = 0;
		int iMove3 = 0;
		int iMove4 = 0;
		int iDiamondCount = 0;
		int iKeysCount = 0;
		int iCursesCount = 0;
		int iEAirCount = 0;
		int iEEarthCount = 0;
		int iEFireCount = 0;
		int iEWaterCount = 0;
		// Each neighbour is collected at most once per call, even when several removed cells touch
		// it.
		bool[,] aCollectedAround = new bool[m_iBoardSize,m_iBoardSize];
		
		for (int y = 0; y < m_iBoardSize; ++y)
        {
            for (int x = 0; x < m_iBoardSize; ++x)
            {
				if(_bMarkedForRemovalAround[x, y])
                {
					for(int iLookForCoin = 0 ; iLookForCoin < 4 ; iLookForCoin++){
						int iXLocal = x;
						int iYLocal = y;
						
						switch(iLookForCoin){
							case 0:
								iXLocal -=1;
								break;
							case 1:
								iXLocal +=1;
								break;
							case 2:
								iYLocal -=1;
								break;
							case 3:
								iYLocal +=1;
								break;
						}
						
						// The colour is read before the existence check, since
						// GetColorWithJewelMapPosition returns −1 for outside cells.
						bool bCheckExistance = IsJewelAt(iXLocal, iYLocal) && !aCollectedAround[iXLocal, iYLocal];
						Jewel.JColorType eAuxColorJewel = GetColorWithJewelMapPosition(iXLocal, iYLocal);
						if (bCheckExistance) aCollectedAround[iXLocal, iYLocal] = true;

	                    // Coins give 1, 2 or 5 times (1 + percent / 100) in integer arithmetic.
	                    // With a 50% modifier COIN3 gives 5, and with 100% it gives 10.
	                    if (bCheckExistance == true && (eAuxColorJewel == Jewel.JColorType.COIN1 || eAuxColorJewel == Jewel.JColorType.COIN2 || eAuxColorJewel == Jewel.JColorType.COIN3))
	                    {
	                        _bMarkedForRemoval[iXLocal, iYLocal] = true;
	                        SetTimeForRemoval(iXLocal, iYLocal, (m_fTimeForRemove[x, y]+0.1f));
							
							GameObject oJewelObject = m_oJewelMapPosition[ iXLocal, iYLocal ];
							Jewel oJewelComponent = oJewelObject.GetComponent<Jewel>();
							switch(oJewelComponent.GetJewelColorType()){
								case Jewel.JColorType.COIN1:
									iMove1 += 1 * ( 1 + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT) / 100); 
									break;
								case Jewel.JColorType.COIN2:
									iMove1 += 2 * ( 1 + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT) / 100); 
									break;
								case Jewel.JColorType.COIN3:
									iMove1 += 5 * ( 1 + m_oPlayerData.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_COINS_PERCENT) / 100); 	
									break;
							}
							
							if(CanPlaySound()){
								SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_COINS);
							}
						}else if (bCheckExistance == true && eAuxColorJewel == Jewel.JColorType.KEY)
						{						
	                        _bMarkedForRemoval[iXLocal, iYLocal] = true;
	                        SetTimeForRemoval(iXLocal, iYLocal, m_fTimeForRemove[x, y]+0.1f);
							iKeysCount ++;
						}else if (bCheckExistance == true && eAuxColorJewel == Jewel.JColorType.DIAMOND)
						{						
	                        _bMarkedForRemoval[iXLocal, iYLocal] = true;
	                        SetTimeForRemoval(iXLocal, iYLocal, m_fTimeForRemove[x, y]+0.1f);
							iDiamondCount ++;
						}else if(bCheckExistance == true && eAuxColorJewel == Jewel.JColorType.CURSE
							&& ! _bMarkedForRemoval[iXLocal, iYLocal]){
	                        // A curse is counted only if nothing had marked it yet.
	                        _bMarkedForRemoval[iXLocal, iYLocal] = true;
	                        SetTimeForRemoval(iXLocal, iYLocal, m_fTimeForRemove[x, y]+0.1f);
							iMove2 ++;
	                    }else if (bCheckExistance == true && eAuxColorJewel == Jewel.JColorType.ROCK_SOFT)
						{		
	                        _bMarkedForRemoval[iXLocal, iYLocal] = true;
	                        SetTimeForRemoval(iXLocal, iYLocal, m_fTimeForRemove[x, y]+0.1f);
						}else if (bCheckExistance == true && eAuxColorJewel == Jewel.JColorType.E_AIR)
						{
							iEAirCount ++;
							_bMarkedForRemoval[iXLocal, iYLocal] = true;
							SetTimeForRemoval(iXLocal, iYLocal, m_fTimeForRemove[x, y]+0.1f);
						}else if (bCheckExistance == true && eAuxColorJewel == Jewel.JColorType.E_EARTH)
						{
							iEEarthCount ++;
							_bMarkedForRemoval[iXLocal, iYLocal] = true;
							SetTimeForRemoval(iXLocal, iYLocal, m_fTimeForRemove[x, y]+0.1f);
						}else if (bCheckExistance == true && eAuxColorJewel == Jewel.JColorType.E_FIRE)
						{
							iEFireCount ++;
							_bMarkedForRemoval[iXLocal, iYLocal] = true;
							SetTimeForRemoval(iXLocal, iYLocal, m_fTimeForRemove[x, y]+0.1f);
						}else if (bCheckExistance == true && eAuxColorJewel == Jewel.JColorType.E_WATER)
						{
							iEWaterCount ++;
							_bMarkedForRemoval[iXLocal, iYLocal] = true;
							SetTimeForRemoval(iXLocal, iYLocal, m_fTimeForRemove[x, y]+0.1f);
						}
					}
                }
            }
        }
		
		float fMaxTimeForAnimation = 0;
		
		// Totals are credited once per call. Coins, keys and diamonds go to the player data and
		// daily quests, while curses and element pieces go to the player controller.
		if(iMove1 > 0){
			
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_COINS, iMove1);
            DailyQuestManager.AddFindCoins(iMove1);
            
			UpdateLabelMoneyValue();
		}
		if(iMove2 > 0){
			m_oPlayerController.AddCurse(iMove2);
		}
		if(iEAirCount > 0){
			m_oPlayerController.AirUnits += iEAirCount;
		}
		if(iEEarthCount > 0){
			m_oPlayerController.EarthUnits += iEEarthCount;
		}
		if(iEFireCount > 0){
			m_oPlayerController.FireUnits += iEFireCount;
		}
		if(iEWaterCount > 0){
			m_oPlayerController.WaterUnits += iEWaterCount;
		}
		if(iKeysCount > 0){
			if(CanPlaySound()){
				SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_KEYS);
			}
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_KEYS, iKeysCount);
			DailyQuestManager.AddFindKey(iKeysCount);
			DisplayKeysTotal();
		}
		if(iDiamondCount > 0){
			if(CanPlaySound()){
				SoundManager.PlaySound(SoundManager.FX_LIST.FX_GET_DIAMOND);
			}
			m_oPlayerData.AddAttribValue(DEFS.ATTRIBS.PLAYER_DIAMONDS, iDiamondCount);
			DailyQuestManager.AddFindDiamond(iDiamondCount);
			DisplayDiamondsTotal();
		}
		
        //NOW EXPLODE
        for (int y = 0; y < m_iBoardSize; ++y)
        {
            for (int x = 0; x < m_iBoardSize; ++x)
            {
				// FETCH is skipped here, since it leaves only through row 0 or a MULTI swap.
				if(_bMarkedForRemoval[x, y] && IsJewelAt(x, y) && GetColorWithJewelMapPosition(x, y) != Jewel.JColorType.FETCH)
				{	
					// A totem loses one life per hit. It is removed and counted toward the stage
					// goal only when its life reaches 0.
					if(GetColorWithJewelMapPosition(x, y) == Jewel.JColorType.TOTEM){
						GetJewelWithPosition(x, y).HurtTotem(1);
						GetJewelWithPosition(x, y).UpdateTotemValue();
						
						if(GetJewelWithPosition(x,y).GetTotemLife() <= 0){
							StartCoroutine( RemoveJewelAt(x, y,m_fTimeForRemove[x, y]));
							if(fMaxTimeForAnimation < m_fTimeForRemove[x, y]){
								fMaxTimeForAnimation = m_fTimeForRemove[x, y];
							}
							
			                m_iNumTotemDestroyed ++;
			                DailyQuestManager.AddTotemDestroyed();
			                AddFetchTotemScore();
			                UpdateTotemQuestLabel();
			                m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_TOTEMS_REMOVED, 1);
							
			                m_bCheckAfterActive = true;   
							
							if(CanPlaySound()){
								SoundManager.PlaySound(SoundManager.FX_LIST.FX_DESTROY_TOTEM);
							}
						}
					}else{
						StartCoroutine( RemoveJewelAt(x, y,m_fTimeForRemove[x, y]));
						if(fMaxTimeForAnimation < m_fTimeForRemove[x, y]){
							fMaxTimeForAnimation = m_fTimeForRemove[x, y];
						}
					}
                }
            }
        }
        
        m_bNeedToDropJewels = true;
        // The drop waits until the last removal has run, plus 0.3 s.
        m_fDelayDrop = fMaxTimeForAnimation + 0.3f;
    }
    
    /// <summary>
    /// For each piece, tries swapping it with its right and upper neighbours in the map, calls
    /// CountMatch3, and swaps back, so nothing moves on screen. It adds up the runs each swap would
    /// make and puts the pieces of every productive swap into m_hintJewels. It stops early once the
    /// total exceeds iMaxmoves: with 1 it stops after finding 2, and PUHint passes 100 to gather
    /// them all.
    /// </summary>
    public int HowManyMovesLeft(int iMaxmoves)
    {
        int iMovesLeft = 0;
		m_hintJewels.Clear();
        for (int y = 0; y < m_iBoardSize; ++y) {
            for (int x = 0; x < m_iBoardSize; ++x){

				//x is not empty
                if (!IsJewelAt(x, y))
				{
                    continue;
                }

				//x is not a rock
                if (IsARock(x,y))
				{
                    continue;
                }

				
                // horizontal test																	
                if( IsJewelAt(x + 1, y) )
				{
					if ( IsARock(x + 1, y ) == false) {
						
						//swap horizontally
	                    GameObject temp = m_oJewelMapPosition[x, y];
	                    m_oJewelMapPosition[x, y] = m_oJewelMapPosition[x + 1, y];
	                    m_oJewelMapPosition[x + 1, y] = temp;
							
                        // CountMatch3 counts every run on the board, so the total is only
                        // meaningful when the board holds no run, as after CheckForCascades finds
                        // none.
                        int iMatchCounted = CountMatch3();
                        if(iMatchCounted > 0){
							m_hintJewels.Add(m_oJewelMapPosition[x,y]);
							m_hintJewels.Add(m_oJewelMapPosition[x+1,y]);
							
                        }
						
						iMovesLeft += iMatchCounted;
						
						//retro swap
                        m_oJewelMapPosition[x + 1, y] = m_oJewelMapPosition[x, y];
                        m_oJewelMapPosition[x, y] = temp;
						
					}
                }
				
				//vertical test
				if( IsJewelAt(x, y + 1) )
				{
					if (  IsARock(x, y + 1 ) == false) {
						
						//swap vertically
                        GameObject temp = m_oJewelMapPosition[x, y];
                        m_oJewelMapPosition[x, y] = m_oJewelMapPosition[x, y + 1];
                        m_oJewelMapPosition[x, y + 1] = temp;

                        int iMatchCounted = CountMatch3();
                        if(iMatchCounted > 0){
							m_hintJewels.Add(m_oJewelMapPosition[x,y]);
							m_hintJewels.Add(m_oJewelMapPosition[x,y+1]);
                        }
						
						iMovesLeft += iMatchCounted;
						
						//retro swap
                        m_oJewelMapPosition[x, y + 1] = m_oJewelMapPosition[x, y];
                        m_oJewelMapPosition[x, y] = temp;
						

					}
                }
				
				// enough moves found
                if (iMovesLeft > iMaxmoves) {
                    return iMovesLeft;
                }
				
            }
        }
        
		return iMovesLeft;
    }
	
	//AUTO DEFINE TO CREATE JEWELS OR NOT ON RUNTIME
	private bool MatchShouldCreateSpecial( Jewel.JColorType _eColor){
		// Only runs of plain red, purple or orange leave a special.
		bool bCanCreateSpecial = false;
		switch( _eColor ){
			case Jewel.JColorType.ATTACK_RED:
			case Jewel.JColorType.MAGIC_PURPLE:
			case Jewel.JColorType.BOMB_ORANGE:
				bCanCreateSpecial = true;
				break;
		}
		return bCanCreateSpecial;
	}
	
	/// <summary>
	/// Applies one piece's effect on the spot for MULTI clears. Red adds 1 + half the attack total
	/// to the player and the horde, heal 1 + 10% of health, defense 1 + 10%, purple 1 + half the
	/// magic, and mana 1 + 15% of the mana total. Each effect also adds 10 points. Example: an
	/// attack total of 30 gives (int)(1 + 15) = 16.
	/// </summary>
	private void LaunchIndividual(int _x, int _y, float _timeDelay) {
		
		switch (GetJewelType(_x, _y)) {
			
			case Jewel.JColorType.ATTACK_RED:
			case Jewel.JColorType.ATTACK_RED_VERTICAL:
			case Jewel.JColorType.ATTACK_RED_HORIZONTAL:
			case Jewel.JColorType.ATTACK_RED_CROSS:			
				int iDmgTotalAttack = (int)(1 + m_oPlayerController.GetAttackTotal() * 0.5);
				
					m_oPlayerController.AddPhysicalAttack(iDmgTotalAttack);
                    m_oHordeManager.GetComponent<HordeManager>().AddActionAttack(iDmgTotalAttack);
					AddScore(10);
				break;
				
			case Jewel.JColorType.HEAL_GREEN:
				int iDmgTotalHealth = (int)(1 + m_oPlayerController.GetHealthTotal() * 0.10);
					   
					m_oPlayerController.addPlayerLife( iDmgTotalHealth );
					m_oPlayerController.DisplayAnimationHeal(iDmgTotalHealth, false);
					m_oPlayerLifeBar.AddValue(iDmgTotalHealth);
					AddScore(10);
				break;

			case Jewel.JColorType.DEFENSE_BLUE:
				int iDmgTotalDefense = (int)(1 + m_oPlayerController.GetTotalDefense() * 0.10);
					m_oPlayerController.AddDefense(iDmgTotalDefense);
					AddScore(10);
				break;
							
			case Jewel.JColorType.MAGIC_PURPLE:
			case Jewel.JColorType.MAGIC_PURPLE_VERTICAL:
			case Jewel.JColorType.MAGIC_PURPLE_HORIZONTAL:
			case Jewel.JColorType.MAGIC_PURPLE_CROSS:
				int iDmgTotalMagic = (int)(1 + m_oPlayerController.GetTotalMagic() * 0.5);
					m_oPlayerController.AddMagicalAttackHalf(iDmgTotalMagic);
					AddScore(10);
				break;
				
			case Jewel.JColorType.MANA_POTION:
				int iDmgTotalMana = (int)(1 + m_oPlayerController.GetManaTotal() * 0.15);
					m_oPlayerController.addPlayerMana( iDmgTotalMana + 1 );
					m_oPlayerController.DisplayAnimationMana(iDmgTotalMana + 1);
					m_oPlayerManaBar.AddValue(iDmgTotalMana);
					AddScore(10);
				break;
		}
	}
	
	/// <summary>
	/// Scores a run and applies its colour's effect. Base points are 100, 150 or 200 for runs of 3,
	/// 4 or 5, times the combo multiplier and the player's combo factor, and only these three
	/// lengths have a score case. The effect is the stat total times 1, 1.5 or 2 (plus 2 while
	/// m_iChainx3 lasts), doubled by an active x2 charge, plus up to a quarter more at random.
	/// </summary>
	private void CountItems(Jewel.JColorType _eItemColor, int _iCount = 0){
		
		int iBonus = 0;
		float fBonusMulti = 1;
        if (CanPlaySound())
        {
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_DESTROY_JEWEL);
        }
        
        switch(_iCount){
			case 3:
					AddScore((int)((100f * m_fComboMultiplier) * m_oPlayerController.GetComboScoreMultiplier()));
					fBonusMulti = 1;
				break;
			case 4:
					fBonusMulti = 1.5f;
					AddScore((int)((150f * m_fComboMultiplier)* m_oPlayerController.GetComboScoreMultiplier()));
				break;
			case 5:
					fBonusMulti = 2;
                    AddScore((int)((200f * m_fComboMultiplier)* m_oPlayerController.GetComboScoreMultiplier()));
				break;
		}
		if(m_oPlayerController.m_iChainx3 > 0)
		{
			fBonusMulti+=2;
			m_oPlayerController.m_iChainx3 --;
		}

		switch(_eItemColor)
		{
			case Jewel.JColorType.ATTACK_RED:
                //add the damage as attack
                iBonus = (int)(m_oPlayerController.GetAttackTotal() * fBonusMulti);
								
				m_oPlayerController.UseAttackPU();
				
				if(m_oPlayerController.m_iAttackx2 > 0){
					iBonus *= 2;
					m_oPlayerController.m_iAttackx2 --;
				}
				
				// Example: attack total 40 and a run of 4 give a bonus of 60. Random.Range(0, 15)
				// adds 0–14, so the damage is 61–75, and the horde gets a tenth, 6 or 7.
				int iDmgTotalAttack2 =  (1 + (iBonus + UnityEngine.Random.Range(0, (int)(iBonus * 0.25f))));
				m_oPlayerController.AddPhysicalAttack( iDmgTotalAttack2 );
				
				m_oHordeManager.GetComponent<HordeManager>().AddActionAttack( (int)(iDmgTotalAttack2 * 0.1f) );
				
				AddCombo();
			break;
			case Jewel.JColorType.DEFENSE_BLUE:
                //add the damage as defense
                iBonus = (int)(m_oPlayerController.GetTotalDefense() * fBonusMulti);

				m_oPlayerController.UseDefensePU();
				if(m_oPlayerController.m_iDefensex2 > 0){
					iBonus *= 2;
					m_oPlayerController.m_iDefensex2 --;
				}
				
				int iDmgTotalDefense =  (1 + (iBonus + UnityEngine.Random.Range(0, (int)(iBonus * 0.25f))));
				m_oPlayerController.AddDefense(iDmgTotalDefense);
				m_oHordeManager.GetComponent<HordeManager>().AddActionDefense( (int)(iDmgTotalDefense * 0.1f) );
				
				AddCombo();
			break;
			case Jewel.JColorType.MAGIC_PURPLE:
				//add the damage as attack
                iBonus = (int)(m_oPlayerController.GetTotalMagic() * fBonusMulti);
				
				m_oPlayerController.UseMagicPU();
				if(m_oPlayerController.m_iMagicx2 > 0){
					iBonus *= 2;
					m_oPlayerController.m_iMagicx2 -= 1;
				}
				
				int iDmgTotalMagic =  (1 + (iBonus + UnityEngine.Random.Range(0, (int)(iBonus * 0.25f))));
				m_oPlayerController.AddMagicalAttack(iDmgTotalMagic);
				m_oHordeManager.GetComponent<HordeManager>().AddActionMagic( (int)(iDmgTotalMagic * 0.1f) );
				
				AddCombo();
			break;
			case Jewel.JColorType.HEAL_GREEN:
                //add the damage as health
                iBonus = (int)(m_oPlayerController.GetHealthTotal() * fBonusMulti);

				m_oPlayerController.UseHealthPU();
				if(m_oPlayerController.m_iHealthx2 > 0){
					iBonus *= 2;
					m_oPlayerController.m_iHealthx2 -= 1;
				}
				
				int iDmgTotalHealth =  (1 + (iBonus + UnityEngine.Random.Range(0, (int)(iBonus * 0.25f))));
				// Health uses a quarter of the rolled value, and the horde gets 40% of that.
				iDmgTotalHealth = (int)(iDmgTotalHealth * 0.25f);
				m_oPlayerController.addPlayerLife( iDmgTotalHealth ); 
								
				m_oPlayerController.DisplayAnimationHeal(iDmgTotalHealth, false);
				m_oPlayerLifeBar.SetValue(m_oPlayerController.getPlayerLife());
				
				m_oHordeManager.GetComponent<HordeManager>().AddActionHeal( (int)(iDmgTotalHealth * 0.4f) );
				
				AddCombo();
			break;

			case Jewel.JColorType.MANA_POTION:
                //add the damage as mana
                iBonus = m_oPlayerController.GetManaTotal();

				// Mana ignores the run length; only the x2 charge changes the base. 40% of the
				// roll, plus one, then goes to the player.
				m_oPlayerController.UseManaPU();
				if(m_oPlayerController.m_iManax2 > 0){
					iBonus *= 2;
					m_oPlayerController.m_iManax2 --;
				}
				
				int iDmgTotalMana =  (1 + (iBonus + UnityEngine.Random.Range(0, (int)(iBonus * 0.25f))));
				iDmgTotalMana = (int)(iDmgTotalMana * 0.4f);
				m_oPlayerController.addPlayerMana( iDmgTotalMana + 1 );
				m_oPlayerController.DisplayAnimationMana(iDmgTotalMana + 1);
				m_oPlayerManaBar.SetValue(m_oPlayerController.getPlayerMana());
				
				m_oHordeManager.GetComponent<HordeManager>().AddActionMana( (int)(iDmgTotalMana * 0.6f) );

				AddCombo();
			break;

			default:
			break;
		}
	}
	
    /// <summary>
    /// Relays a horde attack to the enemy controller. HordeMagicAction does the same.
    /// </summary>
    public void HordeAttackAction(int _iQuantity)
    {
        m_oEnemyController.DamageHorde(_iQuantity);
    }
    
    public void HordeMagicAction(int _iQuantity)
    {
        m_oEnemyController.DamageHorde(_iQuantity);
    }

    public void HordeDefenseAction(int _iQuantity)
    {
        m_oPlayerController.AddDefense(_iQuantity);
    }

    public void HordeHealAction(int _iQuantity)
    {
        m_oPlayerController.addPlayerLife(1 + _iQuantity);
        m_oPlayerController.DisplayAnimationHeal(1 + _iQuantity, false);
		m_oPlayerLifeBar.AddValue(_iQuantity);
    }

    public void HordeManaAction(int _iQuantity)
    {
        m_oPlayerController.addPlayerMana(1 + _iQuantity);
        m_oPlayerController.DisplayAnimationMana(1 + _iQuantity);
        m_oPlayerManaBar.AddValue(_iQuantity);
    }

	/// <summary>
	/// Decides whether the stage is over, and acts only once. Each type has its own win and stop
	/// rules. The player's life at 0 ends any stage, as a loss unless a win was found in the same
	/// call. On finish it stops enemy updates and marks the first three tutorials done. It then
	/// shows the lose message, or on a win counts experience, opens the experience panel after 0.5
	/// s and adds one use to each equipped item.
	/// </summary>
	public void checkForEndStage()
    {
		if(m_bGameStarted == false )return;
		if(m_bGameFinished == true )return;
		
		bool bEndIsVictory = false;
		switch(m_eGameType)
		{
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE:
				if(m_oPlayerController.getPlayerLife() > 0 && m_oEnemyController.getEnemyLife() <= 0){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}
				break;
			// Defeating the enemy wins. Otherwise, using up all moves ends the stage as a loss.
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_MOVEMENTS:
				if(m_oEnemyController.getEnemyLife() <= 0){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}else{
					if( m_iMaxMovements - m_iTotalMovements <= 0 ){
						m_bGameFinished = true;
					}
				}
				break;
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_SCORE:
				if(m_oEnemyController.getEnemyLife() <= 0){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}
				break;
				
			// Defeating the enemy with time left wins. Time reaching 0 ends the stage as a loss.
			case DEFS.LEVELS_TYPES.MONSTER_BATTLE_TIME:
				if( m_oEnemyController.getEnemyLife() <= 0 && m_fTimeLeft > 0){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}
				if( m_fTimeLeft <= 0){
					m_bGameFinished = true;
				}
				break;
				
			case DEFS.LEVELS_TYPES.FETCHQUEST:
				if( m_iFetchQuestAmount >= m_iFetchQuestTarget){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}
				break;
				
			case DEFS.LEVELS_TYPES.FETCHQUEST_MOVEMENTS:
				// Waits until the board has settled before judging. Reaching the fetch target with
				// moves left not below zero wins. Past the move limit it ends as a loss, and
				// running out of moves without the target also loses.
				if( !m_bCanSwap ){
					return;
				}
				
				if( m_iFetchQuestAmount >= m_iFetchQuestTarget){
						if(m_iMaxMovements - m_iTotalMovements >= 0){
							m_bGameFinished = true;
							bEndIsVictory = true;
						}else{
							m_bGameFinished = true;
						}
				}else{
					if( m_iMaxMovements - m_iTotalMovements <= 0 ){
						m_bGameFinished = true;
					}
				}
				break;
				
			case DEFS.LEVELS_TYPES.FETCHQUEST_TIME:
				if( m_iFetchQuestAmount >= m_iFetchQuestTarget){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}
				if( m_fTimeLeft <= 0){
					m_bGameFinished = true;
				}
				break;
				
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER:
				if( m_iNumTotemDestroyed >= m_iNumTotemToDestroy){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}
				break;
				
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_MOVEMENTS:
				// Fewer than 1 move left ends the stage. It is still a win if the totem goal was
				// met in the same call.
				if( m_iNumTotemDestroyed >= m_iNumTotemToDestroy && m_iMaxMovements - m_iTotalMovements >= 0){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}
				if( m_iMaxMovements - m_iTotalMovements < 1 ){
					m_bGameFinished = true;
				}
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_SCORE:
				// Score-and-totem stages have no losing condition here other than the player's
				// life.
				if( m_iNumTotemDestroyed >= m_iNumTotemToDestroy && m_iGameScore >= m_iScoreTarget){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}
				break;
			case DEFS.LEVELS_TYPES.TOTEM_DESTROYER_TIME:
				if( m_iNumTotemDestroyed >= m_iNumTotemToDestroy && m_fTimeLeft > 0){
					m_bGameFinished = true;
					bEndIsVictory = true;
				}
				if( m_fTimeLeft <= 0){
					m_bGameFinished = true;
				}
			
				break;
		}
		
		if( m_oPlayerController.getPlayerLife() <= 0){
				m_bGameFinished = true;
		}
		
		if(m_bGameFinished == true && m_bGameStarted == true)
		{
			// Clearing m_bGameStarted makes Update return at once, which stops input.
			m_bGameStarted = false;
			if(m_bEnemyEnabled){
				StopCoroutine ("UpdateEnemyStats");
            }
			
			//disable tutorial
			if(m_iLevelSelected == 1 && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TUT_FIRST_BATTLE ) == 0){
				m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TUT_FIRST_BATTLE, 1);
				if(DataCache.SLOW_DEVICE){
					m_oTutorial1Block.SetActive(false);
				}else{
					Helpers.FadeOutRecursiveDeactive(m_oTutorial1Block);
				}
			}
			
			//disable tutorial
			if(m_iLevelSelected == 2 && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TUT_MORE_JEWELS ) == 0){
				m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TUT_MORE_JEWELS, 1);
				if(DataCache.SLOW_DEVICE){
					m_oTutorial2Block.SetActive(false);
				}else{
					Helpers.FadeOutRecursiveDeactive(m_oTutorial2Block);
				}
			}
			
			//disable tutorial
			if(m_iLevelSelected == 3 && m_oPlayerData.GetAttribValue( DEFS.ATTRIBS.TUT_POWERUPS_HUD ) == 0){
				m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TUT_POWERUPS_HUD, 1);
				if(DataCache.SLOW_DEVICE){
					m_oTutorial3Block.SetActive(false);
				}else{
					Helpers.FadeOutRecursiveDeactive(m_oTutorial3Block);
				}
			}
			
			if(!bEndIsVictory)
            {
				m_oLoseMessage.SetActive(true);
				m_oLoseMessage.GetComponent<LoseMessage>().LaunchLose();
				
				SoundManager.PlaySound(SoundManager.FX_LIST.FX_LOSE_BATTLE);
            }
            else
            {
				CountExpWin();
				Invoke("EnableExpPanel", 0.5f);
				SoundManager.PlaySound(SoundManager.FX_LIST.FX_WIN_BATTLE);
				// The looping win sound starts 4 s after the win sound.
				Invoke("WinDelay", 4.0f);
				
				m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_LEVELS_WIN, 1);	
				
				m_oPlayerData.AddWeaponValue( (WeaponsDefinitions.WEAPONS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.WEAPON_SELECTED), 1);
				m_oPlayerData.AddArmorValue( (WeaponsDefinitions.ARMORS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.ARMOR_SELECTED), 1);
				m_oPlayerData.AddHelmetValue( (WeaponsDefinitions.HELMETS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.HELMET_SELECTED), 1);	
				m_oPlayerData.AddShieldValue( (WeaponsDefinitions.SHIELDS_DEF)m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.SHIELD_SELECTED), 1);
			}
		}
	}
	
	public void EnableExpPanel(){
		m_oExpPanel.SetActive(true);
	}
	
	public void WinDelay(){
		SoundManager.PlaySound(SoundManager.FX_LIST.FX_WIN_BATTLE_LOOP);
	}
	
	public void InitializeEndPanel(){
        m_oEndPanel.SetActive(true);
        m_oEndPanel.GetComponent<EndPanel>().Initialize();
	}
	
	public void RemoveLoseMessage(){
		m_oLoseMessage.GetComponent<LoseMessage>().RemoveBlack();
	}

	/// <summary>
	/// Toggles pause during play. Resuming needs the pause panel's m_bCanDoSomething. Each change
	/// rebinds the back button, so it keeps calling Pause in the new state.
	/// </summary>
	public void Pause(){
		if(m_bGameStarted)
		{
			if (m_bGamePaused) {	
				if(m_oPausePanel.GetComponent<PausePanel>().m_bCanDoSomething){
					
					//SET GAME RESUME
					m_bGamePaused = false;
					m_oPausePanel.GetComponent<PausePanel>().DeletePause();
                    m_oHordeManager.GetComponent<HordeManager>().ResumeAllActions();

                    NoodleBackHandler.setBackButtonDelegateForState(new NoodleBackHandler.BackDelegate(Pause), NoodleBackHandler.State.GAME_BASE);
				}
			} else {
				
				//SET GAME PAUSE
				m_bGamePaused = true;
				m_oPausePanel.SetActive(true);
				m_oPausePanel.GetComponent<PausePanel>().DisplayPanel();
				m_oHordeManager.GetComponent<HordeManager>().PauseAllActions();
                NoodleBackHandler.setBackButtonDelegateForState(new NoodleBackHandler.BackDelegate(Pause), NoodleBackHandler.State.GAME_PAUSE_DIALOG);
            }
		}
	}

	//there are a wrapper for a jewel including remover items
	private Jewel.JColorType GetColorWithJewelMapPosition(int _x, int _y)
	{
		// Cells outside 0..7 and empty cells both give −1 cast to JColorType, which the match
		// checks treat as nothing.
		if(_x < 0 || _x > 7 || _y < 0 || _y > 7){
			return (Jewel.JColorType)(- 1);
		}
		
		Jewel oJewelComponent = GetJewelWithPosition(_x, _y);
		if( oJewelComponent == null){
			return (Jewel.JColorType)(- 1);
		}
		
		return oJewelComponent.GetJewelColorType();
	}

    /// <summary>
    /// Has no bounds check, so callers must pass cells that lie on the board.
    /// </summary>
    public Jewel GetJewelWithPosition(int _x, int _y)
    {
        if (m_oJewelMapPosition[_x, _y] == null)
        {
            return null;
        }

        Jewel oJewelComponent = m_oJewelMapPosition[_x, _y].GetComponent<Jewel>();
        return oJewelComponent;
    }

    private void SetColorWithJewelMapPosition(int _x, int _y, Jewel.JColorType _eColor)
    {
        Jewel oJewelComponent = GetJewelWithPosition(_x, _y);
        oJewelComponent.SetJewelColorType(_eColor);
    }
	
	/// <summary>
	/// Grouped colour in which a totem reads as TOTEM.
	/// </summary>
	public Jewel.JColorType GetJewelColorMatch(int _x, int _y)
	{
		return GetJewelColorMatchWithDefault(_x, _y, Jewel.JColorType.TOTEM);
	}
	
	//Color used from totems
	public Jewel.JColorType GetJewelColorMatchWithDefault(int _x, int _y, Jewel.JColorType _colorDefault)
	{
		// Folds variants into one colour: red and purple specials into their base colour, all
		// coins into COIN1, and a totem into _colorDefault. This lets the match scans treat a
		// totem as the run's colour.
		switch (GetColorWithJewelMapPosition(_x, _y)){
			case Jewel.JColorType.ATTACK_RED:
			case Jewel.JColorType.ATTACK_RED_VERTICAL:
			case Jewel.JColorType.ATTACK_RED_HORIZONTAL:
			case Jewel.JColorType.ATTACK_RED_CROSS:
				return  Jewel.JColorType.ATTACK_RED;
			case Jewel.JColorType.HEAL_GREEN:
				return  Jewel.JColorType.HEAL_GREEN;
			case Jewel.JColorType.DEFENSE_BLUE:
				return  Jewel.JColorType.DEFENSE_BLUE;
			case Jewel.JColorType.MAGIC_PURPLE:
			case Jewel.JColorType.MAGIC_PURPLE_VERTICAL:
			case Jewel.JColorType.MAGIC_PURPLE_HORIZONTAL:
			case Jewel.JColorType.MAGIC_PURPLE_CROSS:
				return  Jewel.JColorType.MAGIC_PURPLE;
			case Jewel.JColorType.BOMB_ORANGE:	
				return  Jewel.JColorType.BOMB_ORANGE;
			case Jewel.JColorType.MANA_POTION:
				return  Jewel.JColorType.MANA_POTION;
			case Jewel.JColorType.COIN1:
			case Jewel.JColorType.COIN2:	
			case Jewel.JColorType.COIN3:
				return Jewel.JColorType.COIN1;		
			case Jewel.JColorType.MULTI:
				return  Jewel.JColorType.MULTI;
			case Jewel.JColorType.CURSE:
				return  Jewel.JColorType.CURSE;
			case Jewel.JColorType.FETCH:
				return  Jewel.JColorType.FETCH;
			case Jewel.JColorType.TOTEM:
				return  _colorDefault;
			case Jewel.JColorType.ROCK_SOFT:
				return  Jewel.JColorType.ROCK_SOFT;
			case Jewel.JColorType.ROCK:
				return  Jewel.JColorType.ROCK;	
			case Jewel.JColorType.HOLE:
				return  Jewel.JColorType.HOLE;
			default:
				return GetColorWithJewelMapPosition(_x, _y);
		}
	}

	public Jewel.JColorType getRandomColorJewelsNormal()
	{
		// One of the six basic colours, chosen by GetRandom0_5. Any other value falls back to red.
		switch( DataCache.getRandomClass().GetRandom0_5() ){
			case 0: return Jewel.JColorType.ATTACK_RED;
			case 1: return Jewel.JColorType.HEAL_GREEN;
			case 2: return Jewel.JColorType.DEFENSE_BLUE;
			case 3: return Jewel.JColorType.MAGIC_PURPLE;
			case 4: return Jewel.JColorType.MANA_POTION;
			case 5: return Jewel.JColorType.BOMB_ORANGE;
		}
		return Jewel.JColorType.ATTACK_RED;
	}
	
	//define if the MULTI jewel can explode with the color
	public bool SwappedWithMultiColor( Jewel.JColorType _eColor)
	{
		// MULTI accepts any grouped colour except rocks, holes and jokers. Another MULTI clears
		// the board in activeMultiColorJewel.
		switch(_eColor)
		{
			case Jewel.JColorType.ROCK:
			case Jewel.JColorType.ROCK_SOFT:
			case Jewel.JColorType.HOLE:
			case Jewel.JColorType.JOKER:
				return false;
			default:
				return true;
		}		
	}
	
	public bool SwappedWithJoker( Jewel.JColorType _eColor)
	{
		// A joker refuses coins, MULTI, quest pieces, element pieces, rocks, holes, keys and
		// diamonds.
		switch(_eColor)
		{
			case Jewel.JColorType.COIN1:
			case Jewel.JColorType.COIN2:
			case Jewel.JColorType.COIN3:
			case Jewel.JColorType.MULTI:
			case Jewel.JColorType.FETCH:
			case Jewel.JColorType.TOTEM:
			case Jewel.JColorType.E_FIRE:
			case Jewel.JColorType.E_AIR:
			case Jewel.JColorType.E_EARTH:
			case Jewel.JColorType.E_WATER:
			case Jewel.JColorType.ROCK:
			case Jewel.JColorType.ROCK_SOFT:
			case Jewel.JColorType.HOLE:
			case Jewel.JColorType.KEY:
			case Jewel.JColorType.DIAMOND:
				return false;
			default:
				return true;
		}		
	}
	
	public bool IsColorAvailableForMatch3(int _x , int _y)
	{
		return IsColorAvailableForMatch3( GetColorWithJewelMapPosition(_x, _y) );
	}
	
	public bool IsColorAvailableForMatch3( Jewel.JColorType _eColor){
		// Pieces that can never be the reference cell of a run.
		switch(_eColor)
		{
			case Jewel.JColorType.MULTI:
			case Jewel.JColorType.JOKER:
			case Jewel.JColorType.FETCH:
			case Jewel.JColorType.TOTEM:
			case Jewel.JColorType.ROCK:
			case Jewel.JColorType.ROCK_SOFT:
			case Jewel.JColorType.HOLE:
			case (Jewel.JColorType)(-1):
				return false;
			default:
				return true;
		}
	}
	
	public bool IsColorAvailableForPU( Jewel.JColorType _eColor){
		// Pieces the colour and coin power-ups may not pick or change.
		switch(_eColor)
		{
			case Jewel.JColorType.COIN1:
			case Jewel.JColorType.COIN2:
			case Jewel.JColorType.COIN3:
			case Jewel.JColorType.FETCH:
			case Jewel.JColorType.TOTEM:
			case Jewel.JColorType.ROCK:
			case Jewel.JColorType.ROCK_SOFT:
			case Jewel.JColorType.HOLE:
			case Jewel.JColorType.KEY:
			case Jewel.JColorType.DIAMOND:
			case (Jewel.JColorType)(-1):
				return false;
			default:
				return true;
		}
	}

	
	//DELAYED TO REMOVE
    public void SetTimeForRemoval(int _x, int _y, float _fTime)
    {
		// Keeps the earliest delay, so a cell reached by several effects goes with the first.
		if( _fTime < m_fTimeForRemove[_x,_y] )
		{
			m_fTimeForRemove[_x,_y] = _fTime;
		}
    }

    public void ResetTimeForRemove()
    {
        for (int y = 0; y < m_iBoardSize; y++) 
		{
            for (int x = 0; x < m_iBoardSize; x++) 
			{
				// 100 s is far above any delay set in this class, so the first SetTimeForRemoval
				// always takes effect.
				m_fTimeForRemove[x, y] = 100;
			}
		}
    }
	
	public void clickPU(){
		m_bPUEnabled = !m_bPUEnabled;
		print("ENABLED" + m_bPUEnabled);
	}

    //EXPERIENCE WHEN YOU WIN
    public void CountExpWin()
    {
        //experience scalated from the level  10% of terget
        int iExpAmount = m_iGameScore;
        // Experience is 10% of the score, scaled by 10% per level the stage is above the player. A
        // score of 12000 on level 10 with the player at 8 gives 1200 × 1.2 = 1440. A stage ten or
        // more levels below the player gives 0 or less.
        iExpAmount = (int)(iExpAmount * 0.1f);

        //if your level is higher than the wanted level we remove experience		
        int iDifLevel = m_iLevelSelected - m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);
        float fMultiplier = (float)(1 + 0.1f * iDifLevel);
        iExpAmount = (int)(iExpAmount * fMultiplier);
        DataCache.m_iExpWin = iExpAmount;
    }
	
	//COMBO
    private void UpdateComboValue()
    {
		// Counts the combo window down. When it runs out, the multiplier and the count reset.
		if(m_fComboTime > 0){
			m_fComboTime -= Time.deltaTime;
			
			if(m_fComboTime <= 0){
				//Multiply jewels and restart combo
				m_fComboMultiplier = 1;
				m_iComboValue = 0;
			}
		}
	}
	
    private void AddCombo()
    {
		// Each further run in the window lengthens it: 1 s after the first run, 1.35 s after the
		// third, and 2.5 s from the eleventh on.
		switch(m_iComboValue){
			case 0: m_fComboTime = 1; break;
			case 1: m_fComboTime = 1.15f; break;
			case 2: m_fComboTime = 1.35f; break;
			case 3: m_fComboTime = 1.5f; break;
			case 4: m_fComboTime = 1.6f; break;
			case 5: m_fComboTime = 1.7f; break;
			case 6: m_fComboTime = 1.8f; break;
			case 7: m_fComboTime = 1.9f; break;
			case 8: m_fComboTime = 2f; break;
			case 9: m_fComboTime = 2.2f; break;
			default: m_fComboTime = 2.5f; break;
		}
		
		m_iComboValue ++;
		
		// The multiplier depends only on player level: 5% per level, capped at +5. Level 20 gives
		// 2.0, and level 100 or above gives 6.0.
		float f = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL) * 5f / 100f;
		if( f  > 5 ){
			f = 5;
		}
		
		m_fComboMultiplier = 1 + f;
		
		int iBestComboLifetime = m_oPlayerData.GetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.A_BEST_COMBO );
		// Also records the best combo ever reached.
		if( m_iComboValue > iBestComboLifetime ){
			m_oPlayerData.SetAchievementsDataValue( DEFS.ACHIEVEMENTS_LIST_DATA.A_BEST_COMBO , m_iComboValue );
		}
    }

	
	//EFFECTS
	public void DoWhiteEffect(){
		DoEffect( new Color(1.0f, 1.0f, 0.0f) );
	}
	public void DoGreenEffect(){
		DoEffect( new Color(0.0f, 1.0f, 0.09f) );
	}
	public void DoVioletEffect(){
		DoEffect( new Color(1.0f, 0.0f, 1.0f) );
	}
	public void DoRedEffect(){
		DoEffect( new Color(1.0f, 0.0f, 0.0f) );
	}
	public void DoBlueEffect(){
		DoEffect( new Color(0.0f, 0.46f, 1.0f) );
	}
	public void DoYellowEffect(){
		DoEffect( new Color(1.0f, 1.0f, 0.0f) );
	}
	
	/// <summary>
	/// Fades the colour layer from alpha 0 to 0.4 and back, taking 0.085 s each way, then hides it.
	/// It also sets the Go library's default ease to linear for all later tweens.
	/// </summary>
	private void DoEffect(Color _oColor){
		m_oEffectColorLayer.GetComponent<tk2dSprite>().color = new Color(_oColor.r,_oColor.g,_oColor.b,0.0f);
		
		m_oEffectColorLayer.SetActive(true);
		
		Go.defaultEaseType = GoEaseType.Linear;
		
		GoTween libTweenA = new GoTween(m_oEffectColorLayer.GetComponent<tk2dSprite>(), m_fEffectTime, new GoTweenConfig().colorProp("color", new Color(_oColor.r,_oColor.g,_oColor.b,0.4f)));
		GoTween libTweenB = new GoTween(m_oEffectColorLayer.GetComponent<tk2dSprite>(), m_fEffectTime, new GoTweenConfig().colorProp("color", new Color(_oColor.r,_oColor.g,_oColor.b,0.0f)), (AbstractGoTween c) => { 
			m_oEffectColorLayer.SetActive(false);
		});
		
		GoTweenChain tweenChain = new GoTweenChain();
		tweenChain.append( libTweenA ).append( libTweenB ).play();
		
		tweenChain.autoRemoveOnComplete = true;
	}
	
	
	//DISPLAY SPECIAL THINGS DURING SESSION
	
	//DISPLAY PARTICLE DIAMOND TO PLAYER LAYER
	private void DisplayDiamondsTotal(){
		// Pops a diamond counter in at the upper right. The scale goes 0.8 → 1.2 over 0.2 s, then
		// to 1 over 0.1 s, waits 2 s, goes 1.2 → 0.8, and the counter is destroyed, about 2.5 s in
		// all.
		GameObject oDiamondsDisplay = (GameObject)Instantiate(Resources.Load("Prefabs/DiamondDisplay"));
		oDiamondsDisplay.transform.parent = m_oAnchorUpperRight.transform;
		oDiamondsDisplay.transform.localPosition = new Vector3(0, -10, -3);
		
		Go.defaultEaseType = GoEaseType.Linear;
		
		oDiamondsDisplay.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		
		GoTween libTweenA = new GoTween(oDiamondsDisplay.transform, 0.2f, new GoTweenConfig().scale(new Vector3(1.2f,1.2f,1.2f) , false));
		GoTween libTweenB = new GoTween(oDiamondsDisplay.transform, 0.1f, new GoTweenConfig().scale(new Vector3(1f,1f,1f), false));
		
		GoTween libTweenC = new GoTween(oDiamondsDisplay.transform, 0.1f, new GoTweenConfig().scale(new Vector3(1.2f,1.2f,1.2f) , false));
		GoTween libTweenD = new GoTween(oDiamondsDisplay.transform, 0.1f, new GoTweenConfig().scale(new Vector3(0.8f,0.8f,0.8f),false) , (AbstractGoTween c) => { 
			//COUNTDOWN SCALE OUT COMPLETED
			Destroy(oDiamondsDisplay);
		});
		
		GoTweenChain tweenChain = new GoTweenChain();
		tweenChain.append( libTweenA ).append( libTweenB ).appendDelay(2).append( libTweenC ).append( libTweenD ).play();
		tweenChain.autoRemoveOnComplete = true;
	}
	
	/// <summary>
	/// Same animation for keys, placed at y −24 instead of −10.
	/// </summary>
	private void DisplayKeysTotal(){
		GameObject oKeysDisplay = (GameObject)Instantiate(Resources.Load("Prefabs/KeysDisplay"));
		oKeysDisplay.transform.parent = m_oAnchorUpperRight.transform;
		oKeysDisplay.transform.localPosition = new Vector3(0, -24, -3);
		
		Go.defaultEaseType = GoEaseType.Linear;
		
		oKeysDisplay.transform.localScale = new Vector3(0.8f,0.8f,0.8f);
		
		GoTween libTweenA = new GoTween(oKeysDisplay.transform, 0.2f, new GoTweenConfig().scale(new Vector3(1.2f,1.2f,1.2f) , false));
		GoTween libTweenB = new GoTween(oKeysDisplay.transform, 0.1f, new GoTweenConfig().scale(new Vector3(1f,1f,1f), false));
		
		GoTween libTweenC = new GoTween(oKeysDisplay.transform, 0.1f, new GoTweenConfig().scale(new Vector3(1.2f,1.2f,1.2f) , false));
		GoTween libTweenD = new GoTween(oKeysDisplay.transform, 0.1f, new GoTweenConfig().scale(new Vector3(0.8f,0.8f,0.8f),false) , (AbstractGoTween c) => { 
			//COUNTDOWN SCALE OUT COMPLETED
			Destroy(oKeysDisplay);
		});
		
		GoTweenChain tweenChain = new GoTweenChain();
		tweenChain.append( libTweenA ).append( libTweenB ).appendDelay(2).append( libTweenC ).append( libTweenD ).play();
		tweenChain.autoRemoveOnComplete = true;
		
	}
	
	/// <summary>
	/// Persistent diamond display for the end screen. It is kept in a field so UpdateFixedPanels
	/// and RemoveDiamondsFixed can reach it.
	/// </summary>
	public void DisplayDiamondsTotalFixed(){
		m_oDiamondsEndDisplay = (GameObject)Instantiate(Resources.Load("Prefabs/DiamondDisplay"));
		m_oDiamondsEndDisplay.transform.parent = m_oAnchorUpperRight.transform;
		m_oDiamondsEndDisplay.transform.localPosition = new Vector3(0, -10, -3);
		Helpers.ScaleInActive(m_oDiamondsEndDisplay);
	}
	public void DisplayKeysTotalFixed(){
		m_oKeysEndDisplay = (GameObject)Instantiate(Resources.Load("Prefabs/KeysDisplay"));
		m_oKeysEndDisplay.transform.parent = m_oAnchorUpperRight.transform;
		m_oKeysEndDisplay.transform.localPosition = new Vector3(0, -25, -3);
		Helpers.ScaleInActive(m_oKeysEndDisplay);
	}
	
	
	public void RemoveDiamondsFixed(){
		if(!DataCache.SLOW_DEVICE){
			Helpers.FadeOutDestroyRecursive(m_oDiamondsEndDisplay);
		}else{
			Destroy(m_oDiamondsEndDisplay);
		}
	}
	
	/// <summary>
	/// The diamond display must already exist when this is called. The keys display is optional.
	/// </summary>
	public void UpdateFixedPanels(){
		m_oDiamondsEndDisplay.GetComponent<DiamondDisplay>().UpdateValue();
		if(m_oKeysEndDisplay != null){
			m_oKeysEndDisplay.GetComponent<KeysDisplay>().UpdateValue();
		}
	}
	
	//PU STUFFS
	public void PUHint(int _iLevel){
		// Gathers all hint candidates with a high limit, then refreshes slots 0 to level − 1. The
		// slot array has five entries.
		HowManyMovesLeft(100);
		
		for(int i = 0 ; i < _iLevel ; i++){
			PuActiveHint(i);
		}
	}
	
    public void PuActiveHint(int i)
    {
        if (m_oTip[i])
        {
            m_oTip[i].m_bHint = false;
            m_oTip[i] = null;
        }
        
        ShowRandomHint(i);
    }
	
	//PowerUps
	public void PUCoins(int _iLevel){
		// The coin power-up acts at once: 5 + level pieces become COIN1, and any run this creates
		// is removed.
		m_iPuLevel = _iLevel;
		m_bPuNeedAction = false;
		activePUChangeCoin();
	}
	
	public void activePUChangeCoin(){
		
		//get random jewel type
		ConvertJewelTypePU( Jewel.JColorType.COIN1, (5 + m_iPuLevel) );
		
		int iMatchesCounted = CountMatch3 ();
		if (iMatchesCounted != 0)
		{
            RemoveTriplets(Jewel.JColorType.ANY);
        }
	}
	
	/// <summary>
	/// The colour power-up waits for a tap. Update stores the tapped colour and then calls
	/// activePUChangeJewelsXColor.
	/// </summary>
	public void PUChangeJewelsXColor(int _iLevel)
	{
		m_iPuLevel = _iLevel;
		m_bPuNeedAction = true;
		m_eStateActionPu = PowerUpsHUD.StateAction.GET_FIRST_COLOR;
	}
	
	public void activePUChangeJewelsXColor()
	{
		ConvertJewelTypePU( m_iFirstColorPU, (5 + m_iPuLevel) );
		
		int iMatchesCounted = CountMatch3 ();
		if (iMatchesCounted != 0)
		{
            RemoveTriplets(Jewel.JColorType.ANY);
        }
	}
	
	/// <summary>
	/// Changes up to _iQuant random convertible pieces to the given type, trying at most 100 times.
	/// </summary>
	public void ConvertJewelTypePU( Jewel.JColorType _eTagColorConvert, int _iQuant){
		int iProtectedLoop = 100;
		while( _iQuant > 0 && iProtectedLoop > 0 ){
			iProtectedLoop --;
			
			int iX = UnityEngine.Random.Range( 0, m_iBoardSize);
			int iY = UnityEngine.Random.Range( 0, m_iBoardSize);
						
			// A cell is eligible when it is occupied, its type may be changed by power-ups, and
			// its grouped colour differs from the target. Level 2 asks for 7 changes; if the 100
			// random draws find fewer cells, fewer pieces change.
			if( IsJewelAt( iX, iY ) 
				&& IsColorAvailableForPU( GetColorWithJewelMapPosition( iX, iY ) ) //colors that can be modified and no goast
				&& GetJewelColorMatch( iX, iY ) != _eTagColorConvert //all jewels but color selected
				){
				
				GameObject oJewelObject = m_oJewelMapPosition[iX,iY];
				CreateSpecialJewelWithType(oJewelObject,  _eTagColorConvert );
				_iQuant --;
			}
		}
	}
	
	/// <summary>
	/// The bomb power-up waits for a tap, then activePUBomb blasts around the tapped cell.
	/// </summary>
	public void PUBomb(int _iLevel)
	{
		m_iPuLevel = _iLevel;
		m_bPuNeedAction = true;
		m_eStateActionPu = PowerUpsHUD.StateAction.BOMB;
	}
	
	/// <summary>
	/// Blast shape by level: level 1 is a plus of 5 cells, level 2 the 3×3, and level 3 adds the
	/// cells two steps away in a line (13). Level 4 is the full 5×5 (25), and level 5 adds three
	/// cells on each side three steps away (37). Any other level uses the level 1 shape. The delay
	/// is 0.1 s per step out, from 0 at the centre to 0.4 at the far corners. Off-board cells are
	/// skipped, and removal goes through deleteMarkedPieces, so specials inside the blast fire.
	/// </summary>
	public void activePUBomb(int x, int y)
	{
        bool[,] aMarkedForRemoval = new bool[m_iBoardSize,m_iBoardSize];
        bool[,] aMarkedForRemovalAround = new bool[m_iBoardSize,m_iBoardSize];
        
        for (int yy = 0; yy < m_iBoardSize; ++yy) {
            for (int xx = 0; xx < m_iBoardSize; ++xx) {
                aMarkedForRemovalAround[xx, yy] = false;
            }
        }
        
        ResetTimeForRemove();

		float fMaxTime = 0;
		
		switch(m_iPuLevel){
			case 1:
			default:
				// The centre is flagged as launched, so a special under the tap does not fire its
				// own pattern.
				GetJewelWithPosition(x, y ).SetLaunchedSpecial( true );
           	
				int iLocalX = x;
				int iLocalY = y;
				
				int iBonusTime = 0;
				
				for (int interate = 0; interate < 5; interate++)
				{
					switch(interate){
						case 0:
							iLocalX = x;
							iLocalY = y-1;
							iBonusTime = 1;
							break;
						case 1:
							iLocalX = x-1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 2:
							iLocalX = x;
							iLocalY = y;
							iBonusTime = 0;
							break;
						case 3:
							iLocalX = x+1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 4:
							iLocalX = x;
							iLocalY = y+1;
							iBonusTime = 1;
							break;
					}
					
					if( iLocalX >= 0 &&  iLocalX <= 7 && iLocalY >= 0 &&  iLocalY <= 7){
						aMarkedForRemoval[iLocalX, iLocalY] = true;
						aMarkedForRemovalAround[iLocalX, iLocalY] = true;
						SetTimeForRemoval(iLocalX,iLocalY, 0.1f * iBonusTime);
					}
                }
			
				break;
			case 2:
				GetJewelWithPosition(x, y ).SetLaunchedSpecial( true );
           	
				iLocalX = x;
				iLocalY = y;
				iBonusTime = 0;
				
				for (int interate = 0; interate < 9; interate++)
				{
					switch(interate){
						case 0:
							iLocalX = x-1;
							iLocalY = y-1;
							iBonusTime = 2;
							break;
						case 1:
							iLocalX = x;
							iLocalY = y-1;
							iBonusTime = 1;
							break;
						case 2:
							iLocalX = x+1;
							iLocalY = y-1;
							iBonusTime = 2;
							break;
						case 3:
							iLocalX = x-1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 4:
							iLocalX = x;
							iLocalY = y;
							iBonusTime = 0;
							break;
						case 5:
							iLocalX = x+1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 6:
							iLocalX = x-1;
							iLocalY = y+1;
							iBonusTime = 2;
							break;
						case 7:
							iLocalX = x;
							iLocalY = y+1;
							iBonusTime = 1;
							break;
						case 8:
							iLocalX = x+1;
							iLocalY = y+1;
							iBonusTime = 2;
							break;
					}
					if( iLocalX >= 0 &&  iLocalX <= 7 && iLocalY >= 0 &&  iLocalY <= 7){
						aMarkedForRemoval[iLocalX, iLocalY] = true;
						aMarkedForRemovalAround[iLocalX, iLocalY] = true;
						SetTimeForRemoval(iLocalX,iLocalY, (0.1f * iBonusTime));
					}
                }
				break;
			case 3:
				GetJewelWithPosition(x, y ).SetLaunchedSpecial( true );
           	
				iLocalX = x;
				iLocalY = y;
				iBonusTime = 0;
				
				for (int interate = 0; interate < 13; interate++)
				{
					switch(interate){
						case 0:
							iLocalX = x-1;
							iLocalY = y-1;
							iBonusTime = 2;
							break;
						case 1:
							iLocalX = x;
							iLocalY = y-1;
							iBonusTime = 1;
							break;
						case 2:
							iLocalX = x+1;
							iLocalY = y-1;
							iBonusTime = 2;
							break;
						case 3:
							iLocalX = x-1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 4:
							iLocalX = x;
							iLocalY = y;
							iBonusTime = 0;
							break;
						case 5:
							iLocalX = x+1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 6:
							iLocalX = x-1;
							iLocalY = y+1;
							iBonusTime = 2;
							break;
						case 7:
							iLocalX = x;
							iLocalY = y+1;
							iBonusTime = 1;
							break;
						case 8:
							iLocalX = x+1;
							iLocalY = y+1;
							iBonusTime = 2;
							break;
						
						case 9:
							iLocalX = x+2;
							iLocalY = y;
							iBonusTime = 2;
							break;
						case 10:
							iLocalX = x-2;
							iLocalY = y;
							iBonusTime = 2;
							break;
						case 11:
							iLocalX = x;
							iLocalY = y+2;
							iBonusTime = 2;
							break;
						case 12:
							iLocalX = x;
							iLocalY = y-2;
							iBonusTime = 2;
							break;
					}
					if( iLocalX >= 0 &&  iLocalX <= 7 && iLocalY >= 0 &&  iLocalY <= 7){
						aMarkedForRemoval[iLocalX, iLocalY] = true;
						aMarkedForRemovalAround[iLocalX, iLocalY] = true;
						SetTimeForRemoval(iLocalX,iLocalY, (0.1f * iBonusTime));
					}
                }
				break;
			case 4:
				GetJewelWithPosition(x, y ).SetLaunchedSpecial( true );
           	
				iLocalX = x;
				iLocalY = y;
				iBonusTime = 0;
				
				for (int interate = 0; interate < 25; interate++)
				{
					switch(interate){
						case 0:
							iLocalX = x-1;
							iLocalY = y-1;
							iBonusTime = 2;
							break;
						case 1:
							iLocalX = x;
							iLocalY = y-1;
							iBonusTime = 1;
							break;
						case 2:
							iLocalX = x+1;
							iLocalY = y-1;
							iBonusTime = 2;
							break;
						case 3:
							iLocalX = x-1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 4:
							iLocalX = x;
							iLocalY = y;
							iBonusTime = 0;
							break;
						case 5:
							iLocalX = x+1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 6:
							iLocalX = x-1;
							iLocalY = y+1;
							iBonusTime = 2;
							break;
						case 7:
							iLocalX = x;
							iLocalY = y+1;
							iBonusTime = 1;
							break;
						case 8:
							iLocalX = x+1;
							iLocalY = y+1;
							iBonusTime = 2;
							break;
						case 9:
							iLocalX = x+2;
							iLocalY = y;
							iBonusTime = 2;
							break;
						case 10:
							iLocalX = x-2;
							iLocalY = y;
							iBonusTime = 2;
							break;
						case 11:
							iLocalX = x;
							iLocalY = y+2;
							iBonusTime = 2;
							break;
						case 12:
							iLocalX = x;
							iLocalY = y-2;
							iBonusTime = 2;
							break;
						//round
						case 13:
							iLocalX = x-2;
							iLocalY = y+1;
							iBonusTime = 3;
							break;
						case 14:
							iLocalX = x-1;
							iLocalY = y+2;
							iBonusTime = 3;
							break;
						case 15:
							iLocalX = x-2;
							iLocalY = y+2;
							iBonusTime = 4;
							break;
						case 16:
							iLocalX = x-2;
							iLocalY = y-1;
							iBonusTime = 3;
							break;
						case 17:
							iLocalX = x-1;
							iLocalY = y-2;
							iBonusTime = 3;
							break;
						case 18:
							iLocalX = x-2;
							iLocalY = y-2;
							iBonusTime = 4;
							break;
						case 19:
							iLocalX = x+2;
							iLocalY = y-1;
							iBonusTime = 3;
							break;
						case 20:
							iLocalX = x+1;
							iLocalY = y-2;
							iBonusTime = 3;
							break;
						case 21:
							iLocalX = x+2;
							iLocalY = y-2;
							iBonusTime = 4;
							break;
						case 22:
							iLocalX = x+2;
							iLocalY = y+1;
							iBonusTime = 3;
							break;
						case 23:
							iLocalX = x+1;
							iLocalY = y+2;
							iBonusTime = 3;
							break;
						case 24:
							iLocalX = x+2;
							iLocalY = y+2;
							iBonusTime = 4;
							break;
					}
					if( iLocalX >= 0 &&  iLocalX <= 7 && iLocalY >= 0 &&  iLocalY <= 7){
						aMarkedForRemoval[iLocalX, iLocalY] = true;
						aMarkedForRemovalAround[iLocalX, iLocalY] = true;
						SetTimeForRemoval(iLocalX,iLocalY, (0.1f * iBonusTime));
					}
                }
				break;
			case 5:
				GetJewelWithPosition(x, y ).SetLaunchedSpecial( true );
           	
				iLocalX = x;
				iLocalY = y;
				iBonusTime = 0;
				
				for (int interate = 0; interate < 37; interate++)
				{
					switch(interate){
						case 0:
							iLocalX = x-1;
							iLocalY = y-1;
							iBonusTime = 2;
							break;
						case 1:
							iLocalX = x;
							iLocalY = y-1;
							iBonusTime = 1;
							break;
						case 2:
							iLocalX = x+1;
							iLocalY = y-1;
							iBonusTime = 2;
							break;
						case 3:
							iLocalX = x-1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 4:
							iLocalX = x;
							iLocalY = y;
							iBonusTime = 0;
							break;
						case 5:
							iLocalX = x+1;
							iLocalY = y;
							iBonusTime = 1;
							break;
						case 6:
							iLocalX = x-1;
							iLocalY = y+1;
							iBonusTime = 2;
							break;
						case 7:
							iLocalX = x;
							iLocalY = y+1;
							iBonusTime = 1;
							break;
						case 8:
							iLocalX = x+1;
							iLocalY = y+1;
							iBonusTime = 2;
							break;
						case 9:
							iLocalX = x+2;
							iLocalY = y;
							iBonusTime = 2;
							break;
						case 10:
							iLocalX = x-2;
							iLocalY = y;
							iBonusTime = 2;
							break;
						case 11:
							iLocalX = x;
							iLocalY = y+2;
							iBonusTime = 2;
							break;
						case 12:
							iLocalX = x;
							iLocalY = y-2;
							iBonusTime = 2;
							break;
							//outside round
						case 13:
							iLocalX = x-2;
							iLocalY = y+1;
							iBonusTime = 3;
							break;
						case 14:
							iLocalX = x-1;
							iLocalY = y+2;
							iBonusTime = 3;
							break;
						case 15:
							iLocalX = x-2;
							iLocalY = y+2;
							iBonusTime = 4;
							break;
						case 16:
							iLocalX = x-2;
							iLocalY = y-1;
							iBonusTime = 3;
							break;
						case 17:
							iLocalX = x-1;
							iLocalY = y-2;
							iBonusTime = 3;
							break;
						case 18:
							iLocalX = x-2;
							iLocalY = y-2;
							iBonusTime = 4;
							break;
						case 19:
							iLocalX = x+2;
							iLocalY = y-1;
							iBonusTime = 3;
							break;
						case 20:
							iLocalX = x+1;
							iLocalY = y-2;
							iBonusTime = 3;
							break;
						case 21:
							iLocalX = x+2;
							iLocalY = y-2;
							iBonusTime = 4;
							break;
						case 22:
							iLocalX = x+2;
							iLocalY = y+1;
							iBonusTime = 3;
							break;
						case 23:
							iLocalX = x+1;
							iLocalY = y+2;
							iBonusTime = 3;
							break;
						case 24:
							iLocalX = x+2;
							iLocalY = y+2;
							iBonusTime = 4;
							break;
						//cross
						case 25:
							iLocalX = x-3;
							iLocalY = y;
							iBonusTime = 3;
							break;
						case 26:
							iLocalX = x-3;
							iLocalY = y+1;
							iBonusTime = 4;
							break;
						case 27:
							iLocalX = x-3;
							iLocalY = y-1;
							iBonusTime = 4;
							break;
						case 28:
							iLocalX = x+3;
							iLocalY = y;
							iBonusTime = 3;
							break;
						case 29:
							iLocalX = x+3;
							iLocalY = y-1;
							iBonusTime = 4;
							break;
						case 30:
							iLocalX = x+3;
							iLocalY = y+1;
							iBonusTime = 4;
							break;
						case 31:
							iLocalX = x;
							iLocalY = y+3;
							iBonusTime = 3;
							break;
						case 32:
							iLocalX = x-1;
							iLocalY = y+3;
							iBonusTime = 4;
							break;
						case 33:
							iLocalX = x+1;
							iLocalY = y+3;
							iBonusTime = 4;
							break;
						case 34:
							iLocalX = x;
							iLocalY = y-3;
							iBonusTime = 3;
							break;
						case 35:
							iLocalX = x-1;
							iLocalY = y-3;
							iBonusTime = 4;
							break;
						case 36:
							iLocalX = x+1;
							iLocalY = y-3;
							iBonusTime = 4;
							break;
					}
					if( iLocalX >= 0 &&  iLocalX <= 7 && iLocalY >= 0 &&  iLocalY <= 7){
						aMarkedForRemoval[iLocalX, iLocalY] = true;
						aMarkedForRemovalAround[iLocalX, iLocalY] = true;
						SetTimeForRemoval(iLocalX,iLocalY, (0.1f * iBonusTime));
					}
                }
			
				break;
		}

		// Move marks are cleared 0.03 s after the blast is scheduled.
		fMaxTime += 0.03f;
		
		StartCoroutine( unmarkMoveAllJewels(fMaxTime) );
        deleteMarkedPieces(aMarkedForRemoval, aMarkedForRemovalAround);
		UpdateLabelScore();
	}
	
	//UTILS
	public void setCheckAfterActive( bool _bCheckAfterActive ){
		m_bCheckAfterActive = _bCheckAfterActive; 
	}

	/// <summary>
	/// True when a fetch piece sits on row 0, about to be collected.
	/// </summary>
	public bool searchFetchInLastLine(){
        for (int x = 0; x < m_iBoardSize; ++x) {
            if(IsJewelAt(x, 0) && GetColorWithJewelMapPosition(x,0) == Jewel.JColorType.FETCH ){                
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Lets at most one sound through per 0.01 s. The first caller gets true, and PlaySoundOn
	/// reopens the gate after the Invoke delay. Callers that get false skip their sound.
	/// </summary>
	public bool CanPlaySound()
	{
		if( m_bPlaySound == true){
			Invoke("PlaySoundOn", 0.01f);
			m_bPlaySound = false;
			return true;
		}
		return false;
	}
	
	private void PlaySoundOn(){
		m_bPlaySound = true;
	}

    /// <summary>
    /// A pending swap: A is the pressed cell and B the cell dragged onto, with −1 meaning unset.
    /// </summary>
    private struct theSwap
    {
        public int m_iJewelAx;
        public int m_iJewelAy;
        public int m_iJewelBx;
        public int m_iJewelBy;
        public bool m_isActive;

        public void Init()
        {
            m_iJewelAx = m_iJewelAy = -1;
            m_iJewelBx = m_iJewelBy = -1;
            m_isActive = false;
        }
    }
}
