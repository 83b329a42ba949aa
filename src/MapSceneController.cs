/*
 * Runs the world-map screen. Awake builds the popup panels, HUD counters, audio sources and object
 * pools under the scene anchors and registers several with DataCache. Start then picks the title
 * screen or the live map from DataCache.GAME_STARTED. Click handlers open one panel at a time
 * through CloseActivesExcept, gate panning with EnableMovement and DisableMovement, and share
 * m_bCanClose, m_bCanCloseHud and m_bCanDoSomething so one tap cannot both open and close a panel.
 * Social work is started on SocialManager and followed by coroutines that poll its status fields
 * and stop themselves. On phones, landscape orientation switches to a records mode that shows
 * enemy statistics per stage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Facebook;
using UnityEngine;

/// <summary>
/// Map-scene behaviour. Awake registers it with DataCache.setMapSceneController so panels and other
/// scripts can reach it, and it sets the game-controller entry to null while the map is shown.
/// </summary>
public class MapSceneController : MonoBehaviour
{
    /// <summary>
    /// Root of the scrolling map. Awake parents the stage panel, friend markers and particles to
    /// the Inspector reference; Start then replaces the field with the object tagged Map. The pan
    /// component, the map tweens and UpdateMapBounds all work on this object.
    /// </summary>
    public GameObject m_oMap;

    /// <summary>
    /// Created from a prefab in Awake and made a child of the map, so the stage info panel scrolls
    /// together with the stage buttons it points at.
    /// </summary>
    public GameObject m_pStageMapPanelGameObject;

    /// <summary>
    /// Maps a stage index to its map-button object. This class only reads it and adds no entries;
    /// getButtonsDictionary exposes it. setCorrectPosition and MoveMapToPositionHome use the
    /// indexer, so the last-played stage must have an entry or the lookup throws
    /// KeyNotFoundException.
    /// </summary>
    private Dictionary<int, GameObject> m_pStageButtonsDictionary;

    private GameObject m_oArmoryPanel;
    private GameObject m_oPlayerPanel;
    private GameObject m_oDiamondsPanel;
    private GameObject m_oEnergyPanel;
    private GameObject m_oOptionsPanel;
    private GameObject m_oPowerUpsPanel;
    private GameObject m_oShopPanel;
    private GameObject m_oKeysPanel;
    private GameObject m_oCoinsPanel;
    /// <summary>
    /// Stage index whose StageMapPanel is open, or -1 for none. ButtonStageClick compares a tapped
    /// index with it to toggle the panel closed on a second tap of the same stage. Every path that
    /// removes the panel resets it to -1.
    /// </summary>
    private int m_iPanelForStage = -1;

    /// <summary>
    /// Cleared by DisableMovement and while MoveMapToPosition tweens the map; ButtonStageClick
    /// ignores stage taps until EnableMovement sets it again.
    /// </summary>
    private bool m_bCanMove = true;
    /// <summary>
    /// One-shot guard that stops the tap which opened something from also closing it.
    /// SetClickOnButton, ModCantClose, ButtonStageClick and CloseActivesExcept clear it; OnTap and
    /// ClosePanelDelayed skip closing once and then set it back to true.
    /// </summary>
    private bool m_bCanClose = true;
    /// <summary>
    /// While true, closing a panel through ClosePanelDelayed or PlayerClick also hides the HUD
    /// buttons. CloseActivesExcept and each toggle-close path set it back to true.
    /// </summary>
    public bool m_bCanCloseHud = true;
    /// <summary>
    /// Master switch for map interaction: stage taps and opening the player panel do nothing while
    /// it is false. DisableMovement and the Facebook prompt clear it; EnableMovement, SkipFacebook
    /// and a failed login set it again.
    /// </summary>
    public bool m_bCanDoSomething = true;

    public GameObject m_oMapBounds;
    public GameObject m_oMapWood;
    public GameObject m_oPlayerName;
    public GameObject m_oPlayerDummy;

    /// <summary>
    /// Holds the StanSpeak component that ButtonStageClick initializes for stage 1 while the
    /// first-game tutorial is showing.
    /// </summary>
    public GameObject m_oStanSpeaker;
    /// <summary>
    /// MessageDisplay popup built in Awake. DisplayNewMessage fills and shows it, ClosePanelDelayed
    /// discards it, and the SendLetter tween reports completion to it.
    /// </summary>
    private GameObject m_oStanMessage;

    /// <summary>
    /// HUD side buttons. Start hides them all, OpenHud shows them when the player panel opens, and
    /// CloseHud disables their tk2dUIItem and hides them.
    /// </summary>
    public GameObject m_oButtonArmory;
    public GameObject m_oButtonShop;
    public GameObject m_oButtonMonster;
    public GameObject m_oButtonInfo;
    public GameObject m_oButtonGameCenter;

    private GameObject m_oDiamondsObject;
    private GameObject m_oStaminaObject;

    /// <summary>
    /// Pool of 32 PlayerMini markers built in Awake. PlaceMiniFriends uses slot i for the i-th
    /// stored friend, so at most 32 friends appear on the map.
    /// </summary>
    private GameObject[] m_oFriendsObjectArray;

    /// <summary>
    /// Set when an orientation change starts the records-mode zoom and cleared by FinishTurn when
    /// the 0.5-second scale tween ends. Neither orientation coroutine starts another switch while
    /// it is set.
    /// </summary>
    public bool m_bRotatingAction;
    /// <summary>
    /// True while the enemy-statistics view is on. ButtonStageClick and the panel click handlers
    /// return at once while it is set, so no panel can open over the statistics.
    /// </summary>
    public bool m_bRecordsMode;

    /// <summary>
    /// Awake adds a PuzzleColorConverter to each piece. Records mode turns the active pieces red
    /// and shows their equipment piece; DisableRecordsMode turns them back.
    /// </summary>
    public GameObject[] m_oPuzzlePieces;

    public GameObject m_oHudPlayerDummy;

    public GameObject m_oFacebookButton;
    public GameObject m_oButtonMoreGames;

    public GameObject m_oAnchorTopLeft;
    public GameObject m_oAnchorTopRight;
    public GameObject m_oAnchorTopCenter;
    public GameObject m_oAnchorMiddleCenter;
    public GameObject m_oAnchorLowerLeft;

    /// <summary>
    /// Marker that is reparented under the selected or last-played stage button at local (-0.5, 12,
    /// 0). Awake parks it at (-300, -300) until one is chosen.
    /// </summary>
    public GameObject m_oArrowSignal;

    public GameObject m_oReturnFromMonsters;
    /// <summary>
    /// Stage index that CreateMonsters handles next. EnableRecordsMode resets it to 0, and each
    /// CreateMonsters call raises it by one until LevelsDefinitions.TOTAL_LEVELS.
    /// </summary>
    private int m_iCountForMonsters;
    /// <summary>
    /// Candidate gift positions for BeginGame. A spawn point is picked only when its parent is
    /// active. Once a gift takes its place it is deactivated, and a later roll that lands on it
    /// adds nothing.
    /// </summary>
    public GameObject[] m_oSpawnArray;
    /// <summary>
    /// Daily-quest buttons. They are shown only when stage 6 has a score, a quest is active and
    /// DailyQuestManager.GetValue1() is nonzero, and they are hidden whenever the account is linked
    /// to Facebook.
    /// </summary>
    public GameObject[] m_oDailyQuestButtonsArray;

    public GameObject m_oMessageItem;
    public GameObject m_oNumOfMessages;
    public GameObject m_oLetter;
    public GameObject m_oMailBox;

    public GameObject m_oBlackStartButton;
    public GameObject m_oLogo;
    public GameObject m_oStartText;

    /// <summary>
    /// Pool of 16 touch-particle objects parented to the map; GetParticlesFree hands out the first
    /// inactive one.
    /// </summary>
    private GameObject[] m_oArrayParticles;

    public GameObject m_oTopLeftHud;

    /// <summary>
    /// Holds whichever Loading or LoadingFail overlay is up during a Facebook login;
    /// RemoveFailLoading fades out the current one.
    /// </summary>
    private GameObject m_oLoadingPrefab;

    public GameObject m_oHeroSelector;

    public GameObject m_oDailyGift;
    public GameObject m_oStarsAccess;
    public GameObject m_oFirstGameTutorial;

    /// <summary>
    /// Cached in Awake from DataCache.getPlayerData. GetLevelScoreValue(n) &gt; 0 gates features
    /// here: stage 1 for the normal map, stage 5 for records mode and map gifts, stage 6 for daily
    /// quests and power-up banners.
    /// </summary>
    private PlayerData m_oPlayerData;

    public GameObject m_oMapTutorialItem;
    public GameObject m_oMapTutorialText;
    public GameObject m_oMapTutorialArrowA;
    public GameObject m_oMapTutorialArrowB;
    public GameObject m_oMapTutorialLetter;

    /// <summary>
    /// EnemyStats objects created by CreateMonsters in records mode; DestroyMonsters destroys each
    /// one when the mode ends.
    /// </summary>
    private List<GameObject> m_oListForStats = new List<GameObject>();
    public GameObject m_oMapTutorialStatistics;
    public GameObject m_oStatisticsAnchor;

    public GameObject m_oDailyQuestPanel;

    public GameObject m_oPowerupBanner;
    public GameObject m_oDailyQuestButton;
    public GameObject m_oWorkInProgressGroup;

    /// <summary>
    /// Public flags this class only reads. While either is set, UpdateCheckLandscape holds off the
    /// records switch, and Start also skips enabling landscape when m_bStageAppearing is set.
    /// </summary>
    public bool m_bAppearAction;
    public bool m_bStageAppearing;

    /// <summary>
    /// Credits object toggled by ShowCredits and hidden by HideCredits, which ButtonStageClick and
    /// PlayerClick also call.
    /// </summary>
    public GameObject m_pCreditsBook;

    /// <summary>
    /// Runs before any Start in the scene, so the panels and the DataCache registrations exist by
    /// the time other scripts start. Autorotation to landscape is turned off here; only Start turns
    /// it back on, on phones and once stage 5 has a score.
    /// </summary>
    private void Awake()
    {
        Screen.autorotateToLandscapeLeft = false;
        Screen.autorotateToLandscapeRight = false;

        // initializeDataCache runs before the setters and getPlayerData below, all of which go
        // through DataCache.
        DataCache.initializeDataCache();
        DataCache.m_eStageDisplayed = DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE;
        DataCache.setMapSceneController(this);
        DataCache.setGameController(null);

        // Cached once; the rest of the class reads player progress through this reference.
        m_oPlayerData = DataCache.getPlayerData();

        // Initialize the stage buttons dictionary.
        m_pStageButtonsDictionary = new Dictionary<int, GameObject>();

        m_bCanDoSomething = true;

        #region PANELS//*************************************************************


        // Each panel is created from Resources, parented to the middle-center anchor so it stays
        // centred however far the map scrolls, and left inactive. The click handlers later
        // activate it and call its display method.
        m_oArmoryPanel = (GameObject)Instantiate(Resources.Load("Prefabs/ArmoryPanel"));
        m_oArmoryPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oArmoryPanel.SetActive(false);

        m_oPlayerPanel = (GameObject)Instantiate(Resources.Load("Prefabs/PlayerPanel"));
        m_oPlayerPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oPlayerPanel.SetActive(false);

        m_oDiamondsPanel = (GameObject)Instantiate(Resources.Load("Prefabs/DiamondsPanel"));
        m_oDiamondsPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oDiamondsPanel.SetActive(false);
        m_oDiamondsPanel.GetComponent<DiamondsPanel>().ForceStart(); // To register the load callback.

        // Registering the same instance in DataCache lets code outside this class reach the panel
        // that this scene owns.
        DataCache.SetDiamondsPanel(m_oDiamondsPanel.GetComponent<DiamondsPanel>());

        m_oEnergyPanel = (GameObject)Instantiate(Resources.Load("Prefabs/RefillEnergyPanel"));
        m_oEnergyPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oEnergyPanel.SetActive(false);

        DataCache.SetRefillEnergyPanel(m_oEnergyPanel.GetComponent<RefillEnergyPanel>());

        m_oOptionsPanel = (GameObject)Instantiate(Resources.Load("Prefabs/OptionsPanel"));
        m_oOptionsPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oOptionsPanel.SetActive(false);

        m_oPowerUpsPanel = (GameObject)Instantiate(Resources.Load("Prefabs/PowerUpsPanel"));
        m_oPowerUpsPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oPowerUpsPanel.SetActive(false);

        m_oShopPanel = (GameObject)Instantiate(Resources.Load("Prefabs/ShopPanel"));
        m_oShopPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oShopPanel.SetActive(false);

        m_oKeysPanel = (GameObject)Instantiate(Resources.Load("Prefabs/KeysPanel"));
        m_oKeysPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oKeysPanel.SetActive(false);
        m_oKeysPanel.GetComponent<KeysPanel>().ForceStart(); // To register the load callback.

        DataCache.SetKeysPanel(m_oKeysPanel.GetComponent<KeysPanel>());

        m_oCoinsPanel = (GameObject)Instantiate(Resources.Load("Prefabs/CoinsPanel"));
        m_oCoinsPanel.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oCoinsPanel.SetActive(false);
        m_oCoinsPanel.GetComponent<CoinsPanel>().ForceStart(); // To register the load callback.

        DataCache.SetCoinsPanel(m_oCoinsPanel.GetComponent<CoinsPanel>());

        // Unlike the HUD panels, the stage panel goes under the map so its position follows the
        // stage buttons while the map pans.
        m_pStageMapPanelGameObject = (GameObject)Instantiate(Resources.Load("Prefabs/StageMapPanel"));
        m_pStageMapPanelGameObject.transform.parent = m_oMap.transform;
        m_pStageMapPanelGameObject.SetActive(false);

        #endregion

        // These local positions are the on-screen resting spots. The title screen in Start moves
        // the HUD to x = 50 (x = -105 for the top-left group), and BeginGame or
        // HeroSelectorFinished tweens them back to the same x and y with z = -3.
        m_oDiamondsObject = (GameObject)Instantiate(Resources.Load("Prefabs/DiamondDisplay"));
        m_oDiamondsObject.transform.parent = m_oAnchorTopRight.transform;
        m_oDiamondsObject.transform.localPosition = new Vector3(-1f, -11f, 0);

        m_oStaminaObject = (GameObject)Instantiate(Resources.Load("Prefabs/EnergyDisplay"));
        m_oStaminaObject.transform.parent = m_oAnchorTopRight.transform;
        m_oStaminaObject.transform.localPosition = new Vector3(-1f, -30f, 0f);

        // The more-games button from the scene is moved under the top-right anchor so it sits
        // below the diamond and energy counters.
        m_oButtonMoreGames.transform.parent = m_oAnchorTopRight.transform;
        m_oButtonMoreGames.transform.localPosition = new Vector3(-15f, -55f, 0);

        // The message popup is built once and reused for every message that DisplayNewMessage
        // shows.
        m_oStanMessage = (GameObject)Instantiate(Resources.Load("Prefabs/MessageDisplay"));
        m_oStanMessage.transform.parent = m_oAnchorMiddleCenter.transform;
        m_oStanMessage.SetActive(false);

        #region AudioSourceHook

        // Eight empty GameObjects, each with an AudioSource, are handed to SoundManager.Init as
        // its pool of playback channels.
        List<GameObject> lAudioSourceList = new List<GameObject>(8);
        for (int iCounter = 0; iCounter < 8; iCounter++)
        {
            GameObject go = new GameObject();
            go.AddComponent<AudioSource>();
            lAudioSourceList.Add(go);
            go.transform.parent = gameObject.transform; // Make sure the AudioSources don't get unloaded as they inherit the transform.parent from MapSceneController.
        }

        SoundManager.Init(lAudioSourceList);

        #endregion

        // The arrow is created off-screen; setCorrectPosition or a stage tap later moves it onto a
        // button.
        m_oArrowSignal = (GameObject)Instantiate(Resources.Load("Prefabs/SignalArrow"));
        Helpers.SetLocalPosition(m_oArrowSignal, -300f, -300f, 0f);

        m_oLetter.SetActive(false);
        m_oMailBox.SetActive(false);

        // All 32 friend markers are built up front and hidden. PlaceMiniFriends only reparents,
        // initializes and activates them, so no instancing happens while friends load.
        m_oFriendsObjectArray = new GameObject[32];
        for (int iCounter = 0; iCounter < 32; iCounter++)
        {
            m_oFriendsObjectArray[iCounter] = (GameObject)Instantiate(Resources.Load("Prefabs/PlayerMini"));
            m_oFriendsObjectArray[iCounter].SetActive(false);
            m_oFriendsObjectArray[iCounter].transform.parent = m_oMap.transform;
        }

        // m_eStageDisplayed was set to the map screen above, so the guard in UpdateLabelsValues
        // passes and both counters show current values from the first frame.
        UpdateLabelsValues();

        m_oReturnFromMonsters.SetActive(false);

        // The converter is added at runtime so that TurnToRed and TurnToOriginal in records mode
        // find it on every piece.
        for (int iCounter = 0; iCounter < m_oPuzzlePieces.Length; iCounter++)
        {
            m_oPuzzlePieces[iCounter].AddComponent<PuzzleColorConverter>();
        }

        // Particle objects are pooled so a stage tap reuses one instead of instancing a prefab
        // each time.
        m_oArrayParticles = new GameObject[16];
        for (int iCounter = 0; iCounter < m_oArrayParticles.Length; iCounter++)
        {
            m_oArrayParticles[iCounter] =
                (GameObject)Instantiate(Resources.Load("Prefabs/ParticlesPrefabs/TouchMapParticles"));
            m_oArrayParticles[iCounter].SetActive(false);
            m_oArrayParticles[iCounter].transform.parent = m_oMap.transform; // To adjust the paralax in renderizatio
        }
    }

    /// <summary>
    /// Runs after every Awake. It chooses between the title screen and the live map, and it starts
    /// the loops that run for the whole scene: energy recovery and, on phones, the orientation
    /// check.
    /// </summary>
    void Start()
    {
        // DateTime ticks are a long; the unchecked int cast keeps the low 32 bits, so each visit
        // seeds the gift rolls in BeginGame differently.
        UnityEngine.Random.seed = (int)System.DateTime.Now.Ticks;

        // Replaces the Inspector reference with the object tagged Map; everything from here on
        // pans, tweens and bounds that object.
        m_oMap = GameObject.FindGameObjectWithTag("Map");

        // setCorrectPosition runs through Invoke, so it happens after Start returns instead of
        // inside it.
        Invoke("setCorrectPosition", 0.01f);

        m_oMapWood.SetActive(true);

        // The HUD starts closed; OpenHud shows these buttons when the player panel opens.
        m_oButtonArmory.SetActive(false);
        m_oButtonShop.SetActive(false);
        m_oButtonMonster.SetActive(false);
        m_oButtonInfo.SetActive(false);
        m_oButtonGameCenter.SetActive(false);

        // Daily-quest buttons stay visible only when stage 6 has a score, a quest is active and
        // GetValue1 is nonzero; otherwise they are hidden here. BeginGame uses the inverse of this
        // test to show them again.
        if ((m_oPlayerData.GetLevelScoreValue(6) <= 0 || DailyQuestManager.GetDailyQuestActive() == 0 || DailyQuestManager.GetValue1() == 0))
        {
            for (int iCounter = 0; iCounter < m_oDailyQuestButtonsArray.Length; iCounter++)
            {
                m_oDailyQuestButtonsArray[iCounter].SetActive(false);
            }
        }

        // When TimeController has a stored time, the hearts it counts as recovered since then are
        // granted in one call, before the per-second loop in updateAndCheckLifeRecover takes over.
        if (TimeController.GetIsTimeStored())
        {
            int iNumOfHearts = TimeController.GetNumOfHeartsRecovered();
            TimeController.RecoverEnergy(iNumOfHearts, false);
        }

        StartCoroutine("updateAndCheckLifeRecover");

        // Facebook is initialized and a login is attempted only once; later visits to the map see
        // IsFacebookInitialized as true.
        if (!SocialManager.IsFacebookInitialized)
        {
            SocialManager.InitializeFacebook();

            SocialManager.Login();
        }

        // A started game skips the title screen and begins the social and reward flows at once.
        // Otherwise the title elements stay up and the same flows wait for BeginGame.
        if (DataCache.GAME_STARTED)
        {
            m_oBlackStartButton.SetActive(false);
            m_oLogo.SetActive(false);
            m_oStartText.SetActive(false);

            // Records whether friend data was just fetched, so the request branch below does not
            // call GetFacebookData a second time.
            bool bFBLoaded = false;
            if (FriendData.GetFriendListCount() == 0 && m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) > 0)
            {
                GetFacebookData();
                SocialManager.GetRandomPlayers();
                StartCoroutine("CheckToPlaceMiniFriends");
                bFBLoaded = true;
            }

            // When player data allows a request round, friend gifts and requests are fetched after
            // 10 seconds, and random players, the daily gift and the daily quest are checked now.
            // Otherwise the only step added here is StartMiniFriends, which places markers from
            // the already stored friend list after 0.1 seconds.
            if (DataCache.getPlayerData().CanRequest())
            {
                if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) > 0 && !bFBLoaded)
                {
                    GetFacebookData();
                }

                Invoke("GetFriendsGifts", 10f);
                Invoke("GetFriendRequests", 10f);

                SocialManager.GetRandomPlayers();
                StartCoroutine("CheckToPlaceMiniFriends");

                CheckDailyGift();
                GetDailyQuest();
            }
            else
            {
                Invoke("StartMiniFriends", 0.1f);
            }

            SoundManager.PlaySong(SoundManager.SND_LIST.SND_MAP);

            // A linked account needs no Facebook button, and the daily-quest buttons are hidden
            // for it as well.
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) > 0)
            {
                m_oFacebookButton.SetActive(false);

                for (int iCounter = 0; iCounter < m_oDailyQuestButtonsArray.Length; iCounter++)
                {
                    m_oDailyQuestButtonsArray[iCounter].SetActive(false);
                }
            }

            // The map HUD tutorial follows the first-screen tutorial. Its flag is set before the
            // tutorial is shown, so it appears only once, and TapTutorial shows step 1.
            if ((m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_FIRST_SCREEN) == 1 &&
              m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_MAP_HUD) == 0))
            {
                m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TUT_MAP_HUD, 1);

                m_oMapTutorialItem.SetActive(true);
                if (!DataCache.SLOW_DEVICE)
                {
                    Helpers.FadeInRecursive(m_oMapTutorialItem);
                }

                TapTutorial();
            }

            // Records mode is available only on phones and only after stage 5 has a score. The
            // first time, the statistics hint is shown and flagged. Autorotation is then allowed,
            // and UpdateCheckLandscape watches for the turn.
            if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
            {
                if (m_oPlayerData.GetLevelScoreValue(5) > 0 && !m_bStageAppearing)
                {
                    if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_MAP_MONSTERS) == 0)
                    {
                        m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TUT_MAP_MONSTERS, 1);

                        m_oMapTutorialStatistics.SetActive(true);
                        if (!DataCache.SLOW_DEVICE)
                        {
                            Helpers.FadeInRecursive(m_oMapTutorialStatistics);
                        }
                    }
                    Screen.autorotateToLandscapeLeft = true;
                    Screen.autorotateToLandscapeRight = true;

                    StartCoroutine("UpdateCheckLandscape");
                }
            }

            // Announces power-ups that have become unlocked; it is skipped while the daily-gift
            // chest is showing.
            NewPowerupCheck();
        }
        else
        {
            // Title screen: the start elements are shown, the text blinks, and the HUD pieces are
            // slid off to the side until BeginGame brings them back.
            m_oBlackStartButton.SetActive(true);
            m_oLogo.SetActive(true);
            m_oStartText.SetActive(true);
            StartTextFlickering();

            SoundManager.PlaySong(SoundManager.SND_LIST.SND_INTRO);

            // Freezes the map explicitly; EnableMovement would do nothing anyway while
            // GAME_STARTED is false.
            DisableMovement();

            m_oTopLeftHud.transform.localPosition = new Vector3(-105f, -18f, -3f);
            m_oDiamondsObject.transform.localPosition = new Vector3(50f, -11f, -3f);
            m_oStaminaObject.transform.localPosition = new Vector3(50f, -30f, -3f);
            m_oButtonMoreGames.transform.localPosition = new Vector3(50f, -55f, -3f);
            m_oFacebookButton.SetActive(false);

            for (int iCounter = 0; iCounter < m_oDailyQuestButtonsArray.Length; iCounter++)
            {
                m_oDailyQuestButtonsArray[iCounter].SetActive(false);
            }
        }

        Helpers.SetText(m_oPlayerName, Helpers.ProcessName(m_oPlayerData.GetName()));

        // Both toggle states of the achievements button get the same sprite family, so the pressed
        // and normal images match the sprite set here.
        m_oButtonGameCenter.GetComponent<tk2dSprite>().SetSprite("ButtonGooglePlayBig");
        m_oButtonGameCenter.GetComponent<tk2dSprite>().GetComponent<tk2dUIToggleItem>().m_sNormalImage = "ButtonGooglePlayBig";
        m_oButtonGameCenter.GetComponent<tk2dSprite>().GetComponent<tk2dUIToggleItem>().m_sPressImage = "ButtonGooglePlayPress";
    }

    /// <summary>
    /// Invoke can only call a method by name and cannot drive a coroutine, so this wrapper lets
    /// Start delay PlaceMiniFriends by 0.1 seconds.
    /// </summary>
    private void StartMiniFriends()
    {
        StartCoroutine("PlaceMiniFriends");
    }

    /// <summary>
    /// Start-tap handler on the title screen. On the very first start it only opens the Facebook
    /// question and removes the logo and text. On later starts it opens the hero selector (stage 1
    /// unscored) or fades the black cover, marks the game as started, and runs the same social,
    /// reward and gift setup that Start runs for a started game.
    /// </summary>
    public void BeginGame()
    {
        if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.FIRST_QUESTION_FACEBOK) < 1)
        {
            GameObject l_oPanel = (GameObject)Instantiate(Resources.Load("Prefabs/QuestionFacebook"));
            l_oPanel.transform.parent = m_oAnchorMiddleCenter.transform;

            // The start collider is turned off so the same area cannot fire BeginGame again while
            // the question panel is up.
            m_oBlackStartButton.GetComponent<BoxCollider>().enabled = false;

            Helpers.FadeOutDestroy(m_oLogo, 0.3f);
            // Setting the field to null stops StartTextFlickering from rescheduling itself, and it
            // makes the later null checks skip a second FadeOutDestroy.
            m_oLogo = null;

            Helpers.FadeOutDestroy(m_oStartText, 0.3f);
            m_oStartText = null;
        }
        else
        {
            m_oBlackStartButton.GetComponent<BoxCollider>().enabled = false;

            // With no score on stage 1 the hero selector takes over, and the black cover stays
            // until HeroSelectorFinished fades it.
            if (m_oPlayerData.GetLevelScoreValue(1) < 1)
            {
                m_oHeroSelector.SetActive(true);
                if (!DataCache.SLOW_DEVICE)
                {
                    Helpers.FadeInRecursive(m_oHeroSelector);
                }

                m_oFacebookButton.SetActive(false);
            }
            else
            {
                // The cover's colour tweens to fully transparent black over 1 second; the
                // completion delegate then deactivates it so it no longer blocks taps.
                Go.defaultEaseType = GoEaseType.Linear;
                GoTween l_oTween = new GoTween(
                    m_oBlackStartButton.GetComponent<tk2dSprite>(), 1.0f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 0f)),
                    delegate (AbstractGoTween c)
                    {
                        m_oBlackStartButton.SetActive(false);
                    });

                Go.addTween(l_oTween);
            }

            if (m_oLogo != null)
            {
                Helpers.FadeOutDestroy(m_oLogo, 0.3f);
            }

            if (m_oStartText != null)
            {
                Helpers.FadeOutDestroy(m_oStartText, 0.3f);
                m_oStartText = null;
            }

            SoundManager.PlaySong(SoundManager.SND_LIST.SND_MAP);
            SoundManager.PlaySound(SoundManager.FX_LIST.FX_BEGIN_BATTLE);

            // Set before the EnableMovement call further down, which returns early while
            // GAME_STARTED is false.
            DataCache.GAME_STARTED = true;

            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) > 0)
            {
                GetFacebookData();
            }

            // Same deferred social requests as Start; GetFriendsGifts and GetFriendRequests run
            // after 10 seconds.
            Invoke("GetFriendsGifts", 10f);
            Invoke("GetFriendRequests", 10f);

            SocialManager.GetRandomPlayers();
            StartCoroutine("CheckToPlaceMiniFriends");

            CheckDailyGift();
            GetDailyQuest();

            // The title screen hid the daily quest buttons; they come back on the condition by
            // which Start keeps them.
            if (m_oPlayerData.GetLevelScoreValue(6) > 0 && DailyQuestManager.GetDailyQuestActive() != 0 && DailyQuestManager.GetValue1() != 0)
            {
                for (int iCounter = 0; iCounter < m_oDailyQuestButtonsArray.Length; iCounter++)
                {
                    m_oDailyQuestButtonsArray[iCounter].SetActive(true);
                }
            }

            // The Facebook button fades in only for accounts not yet linked.
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) > 0)
            {
                m_oFacebookButton.SetActive(false);
            }
            else
            {
                m_oFacebookButton.SetActive(true);
                if (!DataCache.SLOW_DEVICE)
                {
                    Helpers.FadeInRecursive(m_oFacebookButton);
                }
            }

            // Map gifts appear only after stage 5 has a score. The cap is 1 + level / 10, limited
            // to 5. For example, level 23 gives 1 + 2 = 3, and Random.Range(0, 4) rolls 0 to 3
            // gifts; level 60 gives 7, which is cut to 5, for 0 to 5 gifts.
            if (m_oPlayerData.GetLevelScoreValue(5) > 0)
            {
                int iLevel = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);
                int iMaxNum = 1 + (iLevel / 10);
                if (iMaxNum > 5)
                    iMaxNum = 5;

                // The integer overload of Random.Range excludes its upper bound, so the + 1 makes
                // iMaxNum itself a possible count.
                iMaxNum = UnityEngine.Random.Range(0, iMaxNum + 1);
                for (int iCounter = 0; iCounter < iMaxNum; iCounter++)
                {
                    // Rerolls until the chosen spawn point has an active parent, so gifts land
                    // only on map sections that are shown.
                    GameObject oSpawn = m_oSpawnArray[UnityEngine.Random.Range(0, m_oSpawnArray.Length)];
                    while (!oSpawn.transform.parent.gameObject.activeSelf)
                        oSpawn = m_oSpawnArray[UnityEngine.Random.Range(0, m_oSpawnArray.Length)];

                    // A spawn point that already holds a gift is inactive, so a repeated roll adds
                    // nothing; fewer gifts than rolled can appear.
                    if (oSpawn.activeSelf)
                    {
                        oSpawn.SetActive(false);
                        GameObject oGift = (GameObject)Instantiate(Resources.Load("Prefabs/GiftItem"));
                        oGift.transform.parent = oSpawn.transform.parent;
                        oGift.transform.localPosition = oSpawn.transform.localPosition;
                        // Random.Range(0, 5) yields 0 to 4, which is cast to a MAP_GIFT_TYPE
                        // value.
                        oGift.GetComponent<GiftItem>().InitWithCode((DEFS.MAP_GIFT_TYPE)UnityEngine.Random.Range(0, 5));
                    }
                }
            }

            // With stage 1 scored, the map becomes movable on the spot, and the HUD pieces tween
            // back over 0.3 seconds to the positions Awake gave them.
            if (m_oPlayerData.GetLevelScoreValue(1) > 0)
            {
                if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
                {
                    StartCoroutine("UpdateCheckLandscape");
                }

                EnableMovement();


                Go.defaultEaseType = GoEaseType.Linear;
                GoTween l_oTween = new GoTween(m_oTopLeftHud.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(0f,
                    -18f,
                    -3f)));
                Go.addTween(l_oTween);

                l_oTween = new GoTween(m_oDiamondsObject.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(-1f, -11f, -3f)));
                Go.addTween(l_oTween);

                l_oTween = new GoTween(m_oStaminaObject.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(-1f, -30f, -3f)));
                Go.addTween(l_oTween);

                l_oTween = new GoTween(m_oButtonMoreGames.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(-15f, -55f, -3f)));
                Go.addTween(l_oTween);

                // Same once-only HUD tutorial trigger as in Start, for players who reach the map
                // through the title screen.
                if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_FIRST_SCREEN) == 1 &&
                  m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_MAP_HUD) == 0)
                {
                    m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TUT_MAP_HUD, 1);

                    m_oMapTutorialItem.SetActive(true);
                    if (!DataCache.SLOW_DEVICE)
                    {
                        Helpers.FadeInRecursive(m_oMapTutorialItem);
                    }

                    TapTutorial();
                }
            }
            else
            {
                // Without a stage 1 score, the colliders of the stage and daily-quest buttons stay
                // off.
                DisableButtons();
            }
        }

        // This check sits outside the else, so ReloadMap also starts after the first-time question
        // path, as long as stage 1 has a score.
        if (m_oPlayerData.GetLevelScoreValue(1) > 0)
        {
            StartCoroutine("ReloadMap");
        }
    }

    /// <summary>
    /// With TUT_FIRST_SCREEN still 0, it shows the first-game tutorial and fades the cover but
    /// leaves the HUD off-screen; ButtonStageClick then turns any stage tap into starting stage 1.
    /// Otherwise it tweens the HUD back, starts ReloadMap, fades the cover, and refreshes the
    /// player name and hero dummy.
    /// </summary>
    public void HeroSelectorFinished()
    {
        if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.TUT_FIRST_SCREEN) == 0)
        {
            m_oFirstGameTutorial.SetActive(true);
            if (!DataCache.SLOW_DEVICE)
            {
                Helpers.FadeInRecursive(m_oFirstGameTutorial);
            }

            Go.defaultEaseType = GoEaseType.Linear;
            GoTween l_oTween = new GoTween(m_oBlackStartButton.GetComponent<tk2dSprite>(), 1.0f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 0f)),
                delegate (AbstractGoTween c)
                {
                    m_oBlackStartButton.SetActive(false);
                });
            Go.addTween(l_oTween);

            m_oFacebookButton.SetActive(false);
        }
        else
        {
            Go.defaultEaseType = GoEaseType.Linear;
            GoTween l_oTween = new GoTween(m_oTopLeftHud.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(0f,
                -18f,
                -3f)));
            Go.addTween(l_oTween);

            l_oTween = new GoTween(m_oDiamondsObject.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(-1f, -11f, -3f)));
            Go.addTween(l_oTween);

            l_oTween = new GoTween(m_oStaminaObject.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(-1f, -30f, -3f)));
            Go.addTween(l_oTween);

            l_oTween = new GoTween(m_oButtonMoreGames.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(-15f, -55f, -3f)));
            Go.addTween(l_oTween);

            StartCoroutine("ReloadMap");

            Go.defaultEaseType = GoEaseType.Linear;
            GoTween l_oTween2 = new GoTween(m_oBlackStartButton.GetComponent<tk2dSprite>(), 1.0f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 0f)),
                delegate (AbstractGoTween c)
                {
                    m_oBlackStartButton.SetActive(false);
                });
            Go.addTween(l_oTween2);

            Helpers.SetText(m_oPlayerName, Helpers.ProcessName(m_oPlayerData.GetName()));

            m_oPlayerDummy.GetComponent<PlayerDummy>().Reload();
        }
    }

    /// <summary>
    /// Checks SocialManager.RELOAD_GAME once a second. The flag is cleared before MapScene is
    /// loaded again, so the reloaded scene does not reload a second time; buttons and movement are
    /// frozen for the moment before the scene changes.
    /// </summary>
    private IEnumerator ReloadMap()
    {
        while (true)
        {
            if (SocialManager.RELOAD_GAME)
            {
                SocialManager.RELOAD_GAME = false;
                GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");
                DisableButtons();
                DisableMovement();

                StopCoroutine("ReloadMap");
                yield break;
            }

            yield return new WaitForSeconds(1f);
        }
    }

    /// <summary>
    /// Toggles the start text every 0.25 seconds, a blink period of 0.5 seconds. It reschedules
    /// itself until BeginGame sets m_oStartText to null.
    /// </summary>
    private void StartTextFlickering()
    {
        if (m_oStartText != null)
        {
            if (!m_oStartText.activeSelf)
            {
                m_oStartText.SetActive(true);
            }
            else
            {
                m_oStartText.SetActive(false);
            }

            Invoke("StartTextFlickering", 0.25f);
        }
    }

    /// <summary>
    /// Centers the map on the last stage played without animation and moves the arrow onto that
    /// stage's button. When LAST_STAGE_PLAYED is 0 it only enables movement. Otherwise the stage
    /// must be in m_pStageButtonsDictionary.
    /// </summary>
    public void setCorrectPosition()
    {
        int iLastStagePlayed = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.LAST_STAGE_PLAYED);
        if (iLastStagePlayed == 0)
        {
            EnableMovement();
            return;
        }

        GameObject oMapButton = m_pStageButtonsDictionary[iLastStagePlayed];

        GameObject l_oMapButtonParent = oMapButton.GetComponent<MapButton>().m_oParent;
        m_oArrowSignal.transform.parent = oMapButton.transform;
        m_oArrowSignal.transform.localPosition = new Vector3(-0.5f, 12f, 0f);

        // Button and parent offsets are added, negated and shifted 30 left and 30 up. For example,
        // a button at (100, -200) under a parent at (20, -50) gives x = -120 - 30 = -150, which
        // lies within Clampf's -180 and 180 bounds, and y = 250 + 30 = 280, which the cap below
        // lowers to 52.
        var l_v3ButtonPosition = l_oMapButtonParent.transform.localPosition;
        var position = new Vector3(
            (oMapButton.transform.localPosition.x + l_v3ButtonPosition.x) * -1f - 30,
            (oMapButton.transform.localPosition.y + l_v3ButtonPosition.y) * -1f + 30f,
            oMapButton.transform.localPosition.z + l_v3ButtonPosition.z);

        float fX = Helpers.Clampf(-180f, 180f, position.x);
        float fY = position.y;
        if (fY > 52f)
        {
            fY = 52f;
        }

        m_oMap.transform.localPosition = new Vector3(fX, fY, position.z);
        // The map collider bounds are refit to the unlocked part of the map after each
        // recentering.
        UpdateMapBounds();

        EnableMovement();
    }

    /// <summary>
    /// Returns the live dictionary rather than a copy, so every lookup in this class sees entries
    /// added through it.
    /// </summary>
    public Dictionary<int, GameObject> getButtonsDictionary()
    {
        return m_pStageButtonsDictionary;
    }

    /// <summary>
    /// Lets a button handler claim the current tap, so the ClosePanelDelayed pass that OnTap
    /// schedules skips closing.
    /// </summary>
    public void SetClickOnButton()
    {
        m_bCanClose = false;
    }

    /// <summary>
    /// Only refreshes while DataCache says the map screen is displayed, since both counters belong
    /// to this scene.
    /// </summary>
    public void UpdateLabelsValues()
    {
        if (DataCache.m_eStageDisplayed == DEFS.SCREEN_DISPLAYED.SCREEN_MAP_SCENE)
        {
            m_oDiamondsObject.GetComponent<DiamondDisplay>().UpdateValue();
            m_oStaminaObject.GetComponent<EnergyDisplay>().UpdateValue();
        }
    }

    /// <summary>
    /// Same refresh as UpdateLabelsValues for energy alone, plus a scale pulse on the counter;
    /// updateAndCheckLifeRecover calls it when a heart comes back.
    /// </summary>
    public void UpdateLabelEnergyScale()
    {
        m_oStaminaObject.GetComponent<EnergyDisplay>().UpdateValue();
        Helpers.ScaleInActive(m_oStaminaObject);
    }

    public void UpdateLabelDiamondsScale()
    {
        m_oDiamondsObject.GetComponent<DiamondDisplay>().UpdateValue();
        Helpers.ScaleInActive(m_oDiamondsObject);
    }

    public DiamondsPanel GetDiamondsPanel()
    {
        return m_oDiamondsPanel.GetComponent<DiamondsPanel>();
    }

    /// <summary>
    /// Tap handler, also registered as the back-button delegate by each panel opener. When no
    /// button claimed the tap, closing is scheduled 0.1 seconds later, which gives a button hit by
    /// the same tap time to clear m_bCanClose; the flag is then re-armed for the next tap.
    /// </summary>
    void OnTap()
    {
        if (m_bCanClose == true)
        {
            Invoke("ClosePanelDelayed", 0.1f);
        }
        m_bCanClose = true;

        UpdateLabelsValues();
    }

    /// <summary>
    /// Invoked 0.1 seconds after a stage tap, so the tap that opened the stage panel cannot close
    /// it but the next one can.
    /// </summary>
    void ModCanClose()
    {
        m_bCanClose = true;
    }

    public void ModCantClose()
    {
        m_bCanClose = false;
    }

    /// <summary>
    /// Closes the stage panel and every open panel, hides the HUD through HudQuestion, discards a
    /// shown message, and re-enables panning. It does nothing before the game starts. If
    /// m_bCanClose was cleared in the meantime, it only re-arms the flag and leaves everything
    /// open.
    /// </summary>
    public void ClosePanelDelayed()
    {
        if (!DataCache.GAME_STARTED)
            return;

        if (m_bCanClose == true)
        {
            // StagePanel.
            if (m_pStageMapPanelGameObject.activeSelf)
            {
                m_pStageMapPanelGameObject.GetComponent<StageMapPanel>().RemoveStageMapPanel();
                m_iPanelForStage = -1;
            }

            // PlayerPanel.
            if (m_oPlayerPanel.activeSelf == true)
            {
                PlayerPanel playerPanel = m_oPlayerPanel.GetComponent<PlayerPanel>();
                playerPanel.ExitButton();
                HudQuestion();
            }

            // ArmoryPanel.
            if (m_oArmoryPanel.activeSelf == true)
            {
                ArmoryPanel armoryPanel = m_oArmoryPanel.GetComponent<ArmoryPanel>();
                armoryPanel.closeArmoryPanel();
                HudQuestion();
            }

            // DiamondsPanel.
            if (m_oDiamondsPanel.activeSelf == true)
            {
                DiamondsPanel diamondsPanel = m_oDiamondsPanel.GetComponent<DiamondsPanel>();
                diamondsPanel.exitDiamondsPanel();
                HudQuestion();
            }

            // RefillEnergyPanel.
            if (m_oEnergyPanel.activeSelf == true)
            {
                RefillEnergyPanel refillEnergyPanel = m_oEnergyPanel.GetComponent<RefillEnergyPanel>();
                refillEnergyPanel.exitRefillPanel();
                HudQuestion();
            }

            // OptionsPanel.
            if (m_oOptionsPanel.activeSelf == true)
            {
                OptionsPanel optionsPanel = m_oOptionsPanel.GetComponent<OptionsPanel>();
                optionsPanel.exitOptionsPanel();
                HudQuestion();
            }

            // PowerUpsPanel.
            if (m_oPowerUpsPanel.activeSelf == true)
            {
                PowerUpsPanel powerUpPanel = m_oPowerUpsPanel.GetComponent<PowerUpsPanel>();
                powerUpPanel.exitPowerUpsPanel();
                HudQuestion();
            }

            // ShopPanel.
            if (m_oShopPanel.activeSelf == true)
            {
                ShopPanel myShopPanel = m_oShopPanel.GetComponent<ShopPanel>();
                myShopPanel.Close();
                HudQuestion();
            }

            // KeysPanel.
            if (m_oKeysPanel.activeSelf == true)
            {
                KeysPanel keysPanel = m_oKeysPanel.GetComponent<KeysPanel>();
                keysPanel.ExitKeysPanel();
                HudQuestion();
            }

            // CoinsPanel.
            if (m_oCoinsPanel.activeSelf == true)
            {
                CoinsPanel coinsPanel = m_oCoinsPanel.GetComponent<CoinsPanel>();
                coinsPanel.ExitCoinsPanel();
                HudQuestion();
            }

            // MessageDisplay
            if (m_oStanMessage.activeSelf)
            {
                m_oStanMessage.GetComponent<MessageDisplay>().Discard();
            }

            EnableMovement();
        }
        else
        {
            m_bCanClose = true;
        }
    }

    /// <summary>
    /// Hides the HUD only when m_bCanCloseHud allows it; a cleared flag keeps the HUD buttons
    /// visible while a panel closes.
    /// </summary>
    void HudQuestion()
    {
        if (m_bCanCloseHud)
        {
            CloseHud();
        }
    }

    /// <summary>
    /// Stage-button handler. It selects the tapped stage, moves the arrow onto it, and either
    /// toggles the stage panel closed or opens it and pans the map so the button sits near the
    /// view's upper left. Star-locked stages open StarsAccess instead, and during the first-game
    /// tutorial any stage tap starts stage 1.
    /// </summary>
    public void ButtonStageClick(tk2dUIItem _pButtonClick)
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        // Tutorial shortcut: whichever button was tapped, stage 1 is selected, Stan's intro
        // starts, the buttons are frozen, and the first-screen tutorial is marked done.
        if (m_oFirstGameTutorial.activeSelf)
        {
            DataCache.setLevelSelected(1);
            m_oStanSpeaker.GetComponent<StanSpeak>().Initialize(1, true);
            DisableButtons();
            m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TUT_FIRST_SCREEN, 1);
            return;
        }

        if (m_oOptionsPanel.activeSelf)
        {
            m_oOptionsPanel.GetComponent<OptionsPanel>().exitOptionsPanel();
        }

        if (m_bCanDoSomething)
        {
            // Something clicked.
            MapButton l_MapButton = _pButtonClick.GetComponent<MapButton>();
            int l_iStageIndex = l_MapButton.m_iIndexTag;

            m_oArrowSignal.transform.parent = _pButtonClick.gameObject.transform;
            m_oArrowSignal.transform.localPosition = new Vector3(-0.5f, 12f, 0f);

            if (m_oPlayerPanel.activeSelf == true)
            {
                PlayerPanel playerPanel = m_oPlayerPanel.GetComponent<PlayerPanel>();
                playerPanel.ExitButton();
                HudQuestion();
            }

            // A star blocker lets the player through when enough stars are counted or the
            // FREE_STARS_PASS attribute is at least 1. Otherwise the requirement goes to
            // StarsAccess, unless it is already showing, and the tap ends there.
            if (l_MapButton.m_bStarBlocker)
            {
                int l_iStars = l_MapButton.m_iStarsRequired;

                if (StarsAccess.CountStars() < l_iStars && m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.FREE_STARS_PASS) < 1)
                {
                    if (!m_oStarsAccess.activeSelf)
                    {
                        m_oStarsAccess.GetComponent<StarsAccess>().SetRequiredStars(l_iStars);
                        ClosePanelDelayed();
                    }
                    return;
                }
            }

            // Touch particles are skipped on slow devices, and also when all 16 pooled objects are
            // busy and GetParticlesFree returns null.
            if (!DataCache.SLOW_DEVICE)
            {
                GameObject l_oClickMapParticles = GetParticlesFree();

                if (l_oClickMapParticles != null)
                {
                    l_oClickMapParticles.transform.parent = _pButtonClick.gameObject.transform;
                    l_oClickMapParticles.transform.localPosition = new Vector3(0, 0, 0);
                    l_oClickMapParticles.GetComponent<tk2dParticleSystemLite>().Launch(0);
                }
            }

            HideCredits();

            // Stage taps are ignored while a map tween is running.
            if (m_bCanMove == true)
            {
                if (m_iPanelForStage == l_iStageIndex)
                {
                    // Toggle if we already have our window open.
                    m_iPanelForStage = -1;
                    m_pStageMapPanelGameObject.GetComponent<StageMapPanel>().RemoveStageMapPanel();
                }
                else
                {
                    // Claims this tap so the ClosePanelDelayed pass that OnTap schedules does not
                    // close the panel being opened.
                    m_bCanClose = false;

                    if (m_pStageMapPanelGameObject.activeSelf)
                        if (m_iPanelForStage == l_iStageIndex)
                            return;

                    // Store what panel is being shown.
                    m_iPanelForStage = l_iStageIndex;

                    // The button's position in map space is its own local position plus its
                    // parent's, the same sum that setCorrectPosition uses.
                    Vector3 l_v3ButtonPosition = Helpers.PlusVector(_pButtonClick.gameObject.GetComponent<MapButton>().m_oParent.transform.localPosition,
                                                                    _pButtonClick.transform.localPosition);

                    // The (int) casts below truncate toward zero, and y is lowered by one more
                    // unit. For example, l_fX = -150.7 and l_fY = 40.4 give a target of (-150,
                    // 39).
                    float l_fX = Helpers.Clampf(-180f, 180f, (l_v3ButtonPosition.x * -1f) - 30);
                    float l_fY = (l_v3ButtonPosition.y * -1f) + 30f;
                    if (l_fY > 52f)
                    {
                        l_fY = 52f;
                    }

                    m_pStageMapPanelGameObject.GetComponent<StageMapPanel>().SetPosition(l_iStageIndex, l_v3ButtonPosition);
                    // The back button now closes the stage panel through OnTap.
                    NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_STAGE_INFO);
                    MoveMapToPosition(new Vector3((int)l_fX, (int)l_fY - 1f, (int)l_v3ButtonPosition.z));

                    // Re-arms closing 0.1 seconds later, after the tap that opened the panel has
                    // passed through OnTap.
                    Invoke("ModCanClose", 0.1f);
                }
            }
        }
    }

    /// <summary>
    /// Tweens the map to the given local position over 1 second. Movement is disabled for the whole
    /// tween, and the completion delegate re-enables it, which also restarts drag watching from the
    /// new position.
    /// </summary>
    public void MoveMapToPosition(Vector3 _v3ButtonPosition)
    {
        DisableMovement();

        Go.defaultEaseType = GoEaseType.Linear;
        GoTween l_oTween = new GoTween(
            m_oMap.transform, 1f, new GoTweenConfig().localPosition(_v3ButtonPosition),
            delegate (AbstractGoTween c)
            {
                EnableMovement();
            });

        Go.addTween(l_oTween);
        m_bCanMove = false;
    }

    /// <summary>
    /// Animated version of setCorrectPosition with y one unit lower. It closes an open stage panel
    /// and shares the same precondition: LAST_STAGE_PLAYED is 0 or present in the button
    /// dictionary.
    /// </summary>
    public void MoveMapToPositionHome()
    {
        int iLastStagePlayed = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.LAST_STAGE_PLAYED);
        if (iLastStagePlayed == 0)
        {
            EnableMovement();
            return;
        }
        GameObject oMapButton = m_pStageButtonsDictionary[iLastStagePlayed];

        GameObject l_oMapButtonParent = oMapButton.GetComponent<MapButton>().m_oParent;
        m_oArrowSignal.transform.parent = oMapButton.transform;
        m_oArrowSignal.transform.localPosition = new UnityEngine.Vector3(-0.5f, 12f, 0f);

        UnityEngine.Vector3 l_v3ButtonPosition = l_oMapButtonParent.transform.localPosition;
        var position = new UnityEngine.Vector3(
            (oMapButton.transform.localPosition.x + l_v3ButtonPosition.x) * -1f - 30f,
            (oMapButton.transform.localPosition.y + l_v3ButtonPosition.y) * -1f + 30f,
            oMapButton.transform.localPosition.z + l_v3ButtonPosition.z);

        float l_fX = Helpers.Clampf(-180f, 180f, position.x);
        float l_fY = position.y;
        if (l_fY > 52f)
        {
            l_fY = 52f;
        }
        MoveMapToPosition(new UnityEngine.Vector3(l_fX, l_fY - 1f, position.z));

        if (m_pStageMapPanelGameObject.activeSelf)
        {
            m_pStageMapPanelGameObject.GetComponent<StageMapPanel>().RemoveStageMapPanel();
            m_iPanelForStage = -1;
        }
    }

    /// <summary>
    /// Does nothing before the game starts, so the title screen keeps the map frozen. It stores the
    /// current map position as the baseline that UpdateDragControl compares against, and it starts
    /// that coroutine.
    /// </summary>
    public void EnableMovement()
    {
        if (!DataCache.GAME_STARTED)
            return;

        m_bCanDoSomething = true;
        m_bCanMove = true;
        m_oMap.GetComponent<TBPan>().EnableUpdate();
        m_oLastPositionStored = m_oMap.transform.localPosition;
        m_bDragControlEnabled = true;
        StartCoroutine("UpdateDragControl");
    }

    /// <summary>
    /// Only clears the flag for drag watching; UpdateDragControl sees it on its next frame and ends
    /// itself.
    /// </summary>
    public void DisableMovement()
    {
        m_bCanDoSomething = false;
        m_bCanMove = false;
        m_oMap.GetComponent<TBPan>().DisableUpdate();
        m_bDragControlEnabled = false;
    }

    /// <summary>
    /// The player portrait acts as the close key for the HUD. If the player panel is open, it
    /// closes it and maybe the HUD. If another panel is open, that panel's own click handler runs
    /// and toggles it closed. With nothing open, it opens the player panel and the HUD and pans
    /// home.
    /// </summary>
    public void PlayerClick()
    {
        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        if (m_oPlayerPanel.activeSelf == true) // Is active.
        {
            PlayerPanel playerPanel = m_oPlayerPanel.GetComponent<PlayerPanel>();
            playerPanel.ExitButton();
            EnableMovement();

            if (!m_bCanCloseHud)
            {
                return;
            }

            CloseHud();
        }
        else if (m_oArmoryPanel.activeSelf == true)
        {
            ArmoryClick();
        }
        else if (m_oDiamondsPanel.activeSelf == true)
        {
            DiamondsClick();
        }
        else if (m_oEnergyPanel.activeSelf == true)
        {
            EnergyClick();
        }
        else if (m_oOptionsPanel.activeSelf == true)
        {
            OptionsClick();
        }
        else if (m_oPowerUpsPanel.activeSelf == true)
        {
            PowerUpsClick();
        }
        else if (m_oShopPanel.activeSelf == true)
        {
            ShopClick();
        }
        else if (m_oKeysPanel.activeSelf == true)
        {
            KeysClick();
        }
        else if (m_oCoinsPanel.activeSelf == true)
        {
            CoinsClick();
        }
        else
        {
            // Opening the player panel is refused while interaction is switched off, for example
            // during a map tween or the Facebook prompt.
            if (!m_bCanDoSomething)
            {
                return;
            }

            m_oPlayerPanel.SetActive(true);
            PlayerPanel playerPanel = m_oPlayerPanel.GetComponent<PlayerPanel>();
            playerPanel.DisplayScreen();

            OpenHud();

            DisableMovement();

            MoveMapToPositionHome();
            NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_PLAYER_PANEL);
        }

        m_oMap.GetComponent<TBPan>().DisableUpdate();

        HideCredits();
    }

    /// <summary>
    /// Initializes the achievements service wrapper and then opens its achievements screen.
    /// </summary>
    private void GameCenterAction()
    {
        GameCenterManagerGoogle.init();
        GameCenterManagerGoogle.showAchievements();
    }

    /// <summary>
    /// Names the one panel that CloseActivesExcept leaves open.
    /// </summary>
    private enum MAP_WINDOWS
    {
        MAP_ARMORY,
        MAP_PLAYER,
        MAP_DIAMOND,
        MAP_ENERGY,
        MAP_OPTIONS,
        MAP_POWERS,
        MAP_SHOP,
        MAP_KEYS,
        MAP_COINS
    }

    /// <summary>
    /// Closes every panel except the one named. Each opener activates its own panel before calling
    /// this, so the kept panel is already showing. Closing the HUD is re-enabled, the current tap
    /// is claimed, and the map is frozen. The stage panel is not handled here; some callers use
    /// CloseStageMapPanel for it.
    /// </summary>
    private void CloseActivesExcept(MAP_WINDOWS _eWindow)
    {
        // ArmoryPanel.
        if (_eWindow != MAP_WINDOWS.MAP_ARMORY)
        {
            if (m_oArmoryPanel.activeSelf == true)
            {
                ArmoryPanel armoryPanel = m_oArmoryPanel.GetComponent<ArmoryPanel>();
                armoryPanel.closeArmoryPanel();
            }
        }

        // PlayerPanel.
        if (_eWindow != MAP_WINDOWS.MAP_PLAYER)
        {
            if (m_oPlayerPanel.activeSelf == true)
            {
                PlayerPanel playerPanel = m_oPlayerPanel.GetComponent<PlayerPanel>();
                playerPanel.ExitButton();
            }
        }

        // DiamondsPanel.
        if (_eWindow != MAP_WINDOWS.MAP_DIAMOND)
        {
            if (m_oDiamondsPanel.activeSelf == true)
            {
                DiamondsPanel diamondsPanel = m_oDiamondsPanel.GetComponent<DiamondsPanel>();
                diamondsPanel.exitDiamondsPanel();
            }
        }

        // RefillEnergyPanel.
        if (_eWindow != MAP_WINDOWS.MAP_ENERGY)
        {
            if (m_oEnergyPanel.activeSelf == true)
            {
                RefillEnergyPanel refillEnergyPanel = m_oEnergyPanel.GetComponent<RefillEnergyPanel>();
                refillEnergyPanel.exitRefillPanel();
            }
        }

        // OptionsPanel.
        if (_eWindow != MAP_WINDOWS.MAP_OPTIONS)
        {
            if (m_oOptionsPanel.activeSelf == true)
            {
                OptionsPanel optionsPanel = m_oOptionsPanel.GetComponent<OptionsPanel>();
                optionsPanel.exitOptionsPanel();
            }
        }

        // PowerUpsPanel.
        if (_eWindow != MAP_WINDOWS.MAP_POWERS)
        {
            if (m_oPowerUpsPanel.activeSelf == true)
            {
                PowerUpsPanel powerUpsPanel = m_oPowerUpsPanel.GetComponent<PowerUpsPanel>();
                powerUpsPanel.exitPowerUpsPanel();
            }
        }

        // ShopPanel.
        if (_eWindow != MAP_WINDOWS.MAP_SHOP)
        {
            if (m_oShopPanel.activeSelf == true)
            {
                ShopPanel myShopPanel = m_oShopPanel.GetComponent<ShopPanel>();
                myShopPanel.Close();
            }
        }

        // KeysPanel.
        if (_eWindow != MAP_WINDOWS.MAP_KEYS)
        {
            if (m_oKeysPanel.activeSelf == true)
            {
                KeysPanel keysPanel = m_oKeysPanel.GetComponent<KeysPanel>();
                keysPanel.ExitKeysPanel();
            }
        }

        // CoinsPanel.
        if (_eWindow != MAP_WINDOWS.MAP_COINS)
        {
            if (m_oCoinsPanel.activeSelf == true)
            {
                CoinsPanel coinsPanel = m_oCoinsPanel.GetComponent<CoinsPanel>();
                coinsPanel.ExitCoinsPanel();
            }
        }

        m_bCanCloseHud = true;
        m_bCanClose = false;

        DisableMovement();
    }

    /// <summary>
    /// Toggle for the armory. The first tap activates the panel, shows it for this controller and
    /// closes the others. A tap while it is open closes it with the HUD and re-enables panning, but
    /// only when m_bCanClose allows, so the tap that opened it does not also close it.
    /// </summary>
    public void ArmoryClick()
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        if (m_oArmoryPanel.activeSelf == false)
        {
            m_oArmoryPanel.SetActive(true);
            ArmoryPanel armoryPanel = m_oArmoryPanel.GetComponent<ArmoryPanel>();
            armoryPanel.DisplayFromMapScene(this);
            CloseActivesExcept(MAP_WINDOWS.MAP_ARMORY);

            NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_ARMORY);
        } // ELSE. It's active.
        else
        {
            if (m_bCanClose)
            {
                ArmoryPanel armoryPanel = m_oArmoryPanel.GetComponent<ArmoryPanel>();
                m_bCanCloseHud = true;
                CloseHud();
                armoryPanel.closeArmoryPanel();
                EnableMovement();
            }
        }
    }

    /// <summary>
    /// Same toggle pattern as ArmoryClick for the power-ups panel.
    /// </summary>
    public void PowerUpsClick()
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        if (m_oPowerUpsPanel.activeSelf == false)
        {
            m_oPowerUpsPanel.SetActive(true);

            PowerUpsPanel powerUpPanel = m_oPowerUpsPanel.GetComponent<PowerUpsPanel>();
            powerUpPanel.DisplayPanel();
            CloseActivesExcept(MAP_WINDOWS.MAP_POWERS);

            NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_POWERUPS);
        } // ELSE. It's active.
        else
        {
            if (m_bCanClose)
            {
                PowerUpsPanel powerUpPanel = m_oPowerUpsPanel.GetComponent<PowerUpsPanel>();
                m_bCanCloseHud = true;
                CloseHud();
                powerUpPanel.exitPowerUpsPanel();
                EnableMovement();
            }
        }
    }

    /// <summary>
    /// Same toggle for the shop. Whichever branch runs, it also closes the stage panel afterwards.
    /// </summary>
    public void ShopClick()
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        if (!m_oShopPanel.activeSelf)
        {
            m_oShopPanel.SetActive(true);

            m_oShopPanel.GetComponent<ShopPanel>().Display();
            CloseActivesExcept(MAP_WINDOWS.MAP_SHOP);

            NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_SHOP);
        }
        else
        {
            if (m_bCanClose)
            {
                ShopPanel mypShopPanel = m_oShopPanel.GetComponent<ShopPanel>();
                m_bCanCloseHud = true;
                CloseHud();
                mypShopPanel.Close();
                EnableMovement();
            }
        }

        CloseStageMapPanel();
    }

    /// <summary>
    /// Same toggle for coins. Opening also hides the HUD at once when allowed, and the stage panel
    /// is closed afterwards.
    /// </summary>
    public void CoinsClick()
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        if (m_oCoinsPanel.activeSelf == false)
        {
            m_oCoinsPanel.SetActive(true);
            CoinsPanel coinsPanel = m_oCoinsPanel.GetComponent<CoinsPanel>();
            coinsPanel.displayFromMapPanel();
            if (m_bCanCloseHud)
            {
                CloseHud();
            }
            CloseActivesExcept(MAP_WINDOWS.MAP_COINS);

            NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_GET_COINS);
        } // ELSE. It's active.
        else
        {
            if (m_bCanClose)
            {
                CoinsPanel coinsPanel = m_oCoinsPanel.GetComponent<CoinsPanel>();
                m_bCanCloseHud = true;
                CloseHud();
                coinsPanel.ExitCoinsPanel();
                EnableMovement();
            }
        }

        CloseStageMapPanel();
    }

    /// <summary>
    /// Same toggle and HUD handling as CoinsClick, for the keys panel.
    /// </summary>
    public void KeysClick()
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        if (m_oKeysPanel.activeSelf == false)
        {
            m_oKeysPanel.SetActive(true);
            KeysPanel keysPanel = m_oKeysPanel.GetComponent<KeysPanel>();
            keysPanel.displayFromMapPanel();
            if (m_bCanCloseHud)
            {
                CloseHud();

            }
            CloseActivesExcept(MAP_WINDOWS.MAP_KEYS);

            NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_GET_KEYS);
        } // ELSE. It's active.
        else
        {
            if (m_bCanClose)
            {
                KeysPanel keysPanel = m_oKeysPanel.GetComponent<KeysPanel>();
                m_bCanCloseHud = true;
                CloseHud();
                keysPanel.ExitKeysPanel();
                EnableMovement();
            }
        }

        CloseStageMapPanel();
    }

    /// <summary>
    /// Enters records mode without an orientation change. EnemiesBack leaves it again and hides the
    /// return button that CreateMonsters shows on platforms other than phones.
    /// </summary>
    public void EnemiesClick()
    {
        EnableRecordsMode();
        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

    }

    /// <summary>
    /// Opens the more-games page in the system browser through Application.OpenURL.
    /// </summary>
    public void MoreGamesClick()
    {
        var url = "http://news.example/more_games/?bundle_id=com.example.hordeofheroes&platform=android";
        Application.OpenURL(url);
    }

    public void EnemiesBack()
    {
        DisableRecordsMode();
        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        m_oReturnFromMonsters.SetActive(false);
    }

    /// <summary>
    /// Same toggle and HUD handling as CoinsClick; the panel receives this controller when it is
    /// shown.
    /// </summary>
    public void DiamondsClick()
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        if (m_oDiamondsPanel.activeSelf == false)
        {
            m_oDiamondsPanel.SetActive(true);

            DiamondsPanel diamondsPanel = m_oDiamondsPanel.GetComponent<DiamondsPanel>();
            diamondsPanel.displayFromMapPanel(this);

            if (m_bCanCloseHud)
            {
                CloseHud();
            }

            CloseActivesExcept(MAP_WINDOWS.MAP_DIAMOND);

            NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_GET_DIAMONDS);
        } // ELSE. It's active.
        else
        {
            if (m_bCanClose)
            {
                DiamondsPanel diamondsPanel = m_oDiamondsPanel.GetComponent<DiamondsPanel>();
                m_bCanCloseHud = true;
                CloseHud();
                diamondsPanel.exitDiamondsPanel();
                EnableMovement();
            }
        }

        CloseStageMapPanel();
    }

    /// <summary>
    /// Same toggle as ArmoryClick for the energy refill panel, followed by closing the stage panel.
    /// </summary>
    public void EnergyClick()
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        if (m_oEnergyPanel.activeSelf == false) // Is not active.
        {
            m_oEnergyPanel.SetActive(true);

            RefillEnergyPanel energyPanel = m_oEnergyPanel.GetComponent<RefillEnergyPanel>();
            energyPanel.displayFromMap();

            CloseActivesExcept(MAP_WINDOWS.MAP_ENERGY);

            NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_GET_LIVES);
        } // ELSE. It's active.
        else
        {
            if (m_bCanClose)
            {
                RefillEnergyPanel energyPanel = m_oEnergyPanel.GetComponent<RefillEnergyPanel>();
                m_bCanCloseHud = true;
                CloseHud();
                energyPanel.exitRefillPanel();
                EnableMovement();
            }
        }

        CloseStageMapPanel();
    }

    /// <summary>
    /// Same toggle as ArmoryClick for the options panel; it does not touch the stage panel.
    /// </summary>
    public void OptionsClick()
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        if (m_oOptionsPanel.activeSelf == false) // Is not active.
        {
            m_oOptionsPanel.SetActive(true);

            OptionsPanel optionsPanel = m_oOptionsPanel.GetComponent<OptionsPanel>();
            optionsPanel.displayFromMap();

            CloseActivesExcept(MAP_WINDOWS.MAP_OPTIONS);

            NoodleBackHandler.setBackButtonDelegateForState(OnTap, NoodleBackHandler.State.MAP_OPTIONS);
        } // ELSE. It's active.
        else
        {
            if (m_bCanClose)
            {
                OptionsPanel optionsPanel = m_oOptionsPanel.GetComponent<OptionsPanel>();
                m_bCanCloseHud = true;
                CloseHud();
                optionsPanel.exitOptionsPanel();
                EnableMovement();
            }
        }
    }

    /// <summary>
    /// Removes the stage panel only while the panel's own m_bCanDoSomething flag is set; otherwise
    /// an open panel stays up.
    /// </summary>
    public void CloseStageMapPanel()
    {
        if (m_pStageMapPanelGameObject.activeSelf)
        {
            if (m_pStageMapPanelGameObject.GetComponent<StageMapPanel>().m_bCanDoSomething)
            {
                m_pStageMapPanelGameObject.GetComponent<StageMapPanel>().RemoveStageMapPanel();
                m_iPanelForStage = -1;
            }
        }
    }

    /// <summary>
    /// Only plays the click sound, and only outside records mode.
    /// </summary>
    public void ExitClick()
    {
        if (m_bRecordsMode)
        {
            return;
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
    }

    /// <summary>
    /// Polls the screen orientation every frame. In landscape, with no switch already running and
    /// outside records mode, it enters records mode and hands over to UpdateCheckPortrait, so only
    /// one of the two loops runs at a time. m_bStartingGame pauses the check.
    /// </summary>
    IEnumerator UpdateCheckLandscape()
    {
        while (true)
        {
            if (!m_bStartingGame)
            {
                if (Screen.orientation == ScreenOrientation.LandscapeLeft ||
                    Screen.orientation == ScreenOrientation.LandscapeRight && !m_bStageAppearing)
                {
                    if (!m_bAppearAction)
                    {
                        if (!m_bRecordsMode && !m_bRotatingAction)
                        {
                            m_bRotatingAction = true;
                            EnableRecordsMode();
                            StartCoroutine("UpdateCheckPortrait");
                            StopCoroutine("UpdateCheckLandscape");
                            yield break;
                        }
                    }
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Mirror of UpdateCheckLandscape: in either portrait orientation it leaves records mode and
    /// restarts the landscape watcher.
    /// </summary>
    IEnumerator UpdateCheckPortrait()
    {
        while (true)
        {
            if (Screen.orientation == ScreenOrientation.Portrait || Screen.orientation == ScreenOrientation.PortraitUpsideDown)
            {
                if (m_bRecordsMode && !m_bRotatingAction)
                {
                    m_bRotatingAction = true;
                    DisableRecordsMode();
                    StartCoroutine("UpdateCheckLandscape");
                    StopCoroutine("UpdateCheckPortrait");
                    yield break;
                }
            }
            yield return null;
        }
    }

    /// <summary>
    /// Read by UpdateDragControl each frame; DisableMovement clears it to end that loop.
    /// </summary>
    private bool m_bDragControlEnabled = true;
    /// <summary>
    /// Any change in the map's x or y from the baseline stored by EnableMovement counts as a drag
    /// and closes the stage panel. The baseline is not refreshed inside the loop, so once the map
    /// has moved, every later frame calls CloseStageMapPanel.
    /// </summary>
    IEnumerator UpdateDragControl()
    {
        while (true)
        {
            if (!m_bDragControlEnabled)
            {
                StopCoroutine("UpdateDragControl");
                yield break;
            }

            bool bMoved = false;
            if (m_oLastPositionStored.x != m_oMap.transform.localPosition.x)
            {
                bMoved = true;
            }
            else if (m_oLastPositionStored.y != m_oMap.transform.localPosition.y)
            {
                bMoved = true;
            }

            if (bMoved)
            {
                CloseStageMapPanel();
            }

            yield return null;
        }
    }

    /// <summary>
    /// Turns the colliders of the stage and daily-quest buttons back on so they receive taps;
    /// DisableButtons is the exact reverse.
    /// </summary>
    public void EnableButtons()
    {
        for (int iCounter = 0; iCounter < m_pStageButtonsDictionary.Count; iCounter++)
        {
            if (m_pStageButtonsDictionary.ContainsKey(iCounter))
            {
                m_pStageButtonsDictionary[iCounter].GetComponent<BoxCollider>().enabled = true;
            }
        }

        for (int iCounter = 0; iCounter < m_oDailyQuestButtonsArray.Length; iCounter++)
        {
            m_oDailyQuestButtonsArray[iCounter].GetComponent<BoxCollider>().enabled = true;
        }
    }

    public void DisableButtons()
    {
        for (int iCounter = 0; iCounter < m_pStageButtonsDictionary.Count; iCounter++)
        {
            if (m_pStageButtonsDictionary.ContainsKey(iCounter))
            {
                m_pStageButtonsDictionary[iCounter].GetComponent<BoxCollider>().enabled = false;
            }
        }

        for (int iCounter = 0; iCounter < m_oDailyQuestButtonsArray.Length; iCounter++)
        {
            m_oDailyQuestButtonsArray[iCounter].GetComponent<BoxCollider>().enabled = false;
        }
    }

    /// <summary>
    /// Switches the map into records mode. It clears the statistics hint, the stage panel, the
    /// power-up banner and the daily gift, closes the HUD panels, and zooms the lower-center anchor
    /// to 2.5x over 0.5 seconds. Stage buttons and the top HUD are hidden, active puzzle pieces
    /// turn red, and enemy statistics start building after 0.5 seconds.
    /// </summary>
    private void EnableRecordsMode()
    {
        if (m_oMapTutorialStatistics.activeSelf)
        {
            Helpers.FadeOutRecursiveDeactive(m_oMapTutorialStatistics);
            m_oPlayerData.SetAttribValue(DEFS.ATTRIBS.TUT_MAP_MONSTERS, 1);
        }

        if (m_pStageMapPanelGameObject.activeSelf)
        {
            m_pStageMapPanelGameObject.GetComponent<StageMapPanel>().RemoveStageMapPanel();
            m_iPanelForStage = -1;
        }

        if (m_oPowerupBanner.activeSelf)
        {
            Helpers.FadeOutRecursiveDeactive(m_oPowerupBanner);
        }

        if (m_oDailyGift != null)
        {
            if (m_oDailyGift.activeSelf)
            {
                Helpers.FadeOutRecursiveDeactive(m_oDailyGift);
            }
        }

        // Panning is off during the zoom; FinishTurn turns it back on when the scale tween ends.
        m_oMap.GetComponent<TBPan>().enabled = false;
        GameObject oLowerCenterAnchor = GameObject.FindGameObjectWithTag("AnchorLowerCenter");

        Go.defaultEaseType = GoEaseType.Linear;
        GoTween l_oTween = new GoTween(
            oLowerCenterAnchor.transform, 0.5f, new GoTweenConfig().scale(new Vector3(2.5f, 2.5f, 2.5f)),
            delegate (AbstractGoTween c)
            {
                FinishTurn();
            });

        // The tween runs inside a chain that removes itself on completion, and its delegate calls
        // FinishTurn.
        GoTweenChain l_oChain = new GoTweenChain();
        l_oChain.append(l_oTween).play();
        l_oChain.autoRemoveOnComplete = true;

        m_bRecordsMode = true;

        // Close panels.
        if (m_oPlayerPanel.activeSelf == true)
        {
            PlayerPanel playerPanel = m_oPlayerPanel.GetComponent<PlayerPanel>();
            playerPanel.ExitButton();
        }

        // ArmoryPanel.
        if (m_oArmoryPanel.activeSelf == true)
        {
            ArmoryPanel armoryPanel = m_oArmoryPanel.GetComponent<ArmoryPanel>();
            armoryPanel.closeArmoryPanel();
        }

        // DiamondsPanel.
        if (m_oDiamondsPanel.activeSelf == true)
        {
            DiamondsPanel diamondsPanel = m_oDiamondsPanel.GetComponent<DiamondsPanel>();
            diamondsPanel.exitDiamondsPanel();
        }

        // RefillEnergyPanel.
        if (m_oEnergyPanel.activeSelf == true)
        {
            RefillEnergyPanel refillEnergyPanel = m_oEnergyPanel.GetComponent<RefillEnergyPanel>();
            refillEnergyPanel.exitRefillPanel();
        }

        // OptionsPanel.
        if (m_oOptionsPanel.activeSelf == true)
        {
            OptionsPanel optionsPanel = m_oOptionsPanel.GetComponent<OptionsPanel>();
            optionsPanel.exitOptionsPanel();
        }

        // PowerUpsPanel.
        if (m_oPowerUpsPanel.activeSelf == true)
        {
            PowerUpsPanel powerUpPanel = m_oPowerUpsPanel.GetComponent<PowerUpsPanel>();
            powerUpPanel.exitPowerUpsPanel();
        }

        // Stage buttons are hidden for every index below TOTAL_LEVELS that has an entry, leaving
        // the map clear for the statistics.
        for (int iCounter = 0; iCounter < LevelsDefinitions.TOTAL_LEVELS; iCounter++)
        {
            if (m_pStageButtonsDictionary.ContainsKey(iCounter))
            {
                m_pStageButtonsDictionary[iCounter].SetActive(false);
            }
        }


        for (int iCounter = 0; iCounter < m_oPuzzlePieces.Length; iCounter++)
        {
            if (m_oPuzzlePieces[iCounter].activeSelf)
            {
                m_oPuzzlePieces[iCounter].GetComponent<PuzzleColorConverter>().TurnToRed();
                if ((bool)m_oPuzzlePieces[iCounter].GetComponent<PuzzleMapPiece>())
                {
                    m_oPuzzlePieces[iCounter].GetComponent<PuzzleMapPiece>().DisplayEquipmentPiece();
                }
            }
        }

        m_oAnchorTopLeft.SetActive(false);
        m_oAnchorTopRight.SetActive(false);
        m_oFacebookButton.SetActive(false);

        // Starts after 0.5 seconds, the zoom's length. The counter is reset on the next line, and
        // that still happens before CreateMonsters runs, because Invoke only calls it later.
        Invoke("CreateMonsters", 0.5f);
        m_iCountForMonsters = 0;

        m_oStatisticsAnchor.SetActive(true);
        m_oStatisticsAnchor.GetComponent<Statistics>().Reload();
    }

    /// <summary>
    /// Handles one stage index per call and reschedules itself with Invoke, so the statistics
    /// appear stage by stage over successive frames. A stage gets an EnemyStats object at its
    /// button's position only when it has a button and a score. It stops if records mode was left
    /// meanwhile; after the last index, platforms other than phones also get the return button.
    /// </summary>
    private void CreateMonsters()
    {
        if (!m_bRecordsMode)
        {
            return;
        }

        if (m_pStageButtonsDictionary.ContainsKey(m_iCountForMonsters))
        {
            if (m_oPlayerData.GetLevelScoreValue(m_iCountForMonsters) > 0)
            {
                GameObject oEnemyStats = (GameObject)Instantiate(Resources.Load("Prefabs/EnemyStats"));
                oEnemyStats.GetComponent<EnemyStats>().InitInLevel(m_iCountForMonsters);
                oEnemyStats.transform.parent = m_pStageButtonsDictionary[m_iCountForMonsters].transform.parent;
                oEnemyStats.transform.localPosition = m_pStageButtonsDictionary[m_iCountForMonsters].transform.localPosition;
                oEnemyStats.transform.localScale = new Vector3(0.75f, 0.75f, 1f);
                if (!DataCache.SLOW_DEVICE)
                {
                    Helpers.FadeInRecursive(oEnemyStats);
                }

                m_oListForStats.Add(oEnemyStats);
            }
        }

        m_iCountForMonsters++;
        if (m_iCountForMonsters < LevelsDefinitions.TOTAL_LEVELS)
        {
            Invoke("CreateMonsters", 0f);
        }
        else
        {
            if (!(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android))
            {
                m_oReturnFromMonsters.SetActive(true);
                Helpers.FadeInRecursive(m_oReturnFromMonsters);
            }
        }
    }

    /// <summary>
    /// Completion delegate of both zoom tweens: it allows the next orientation switch and restores
    /// panning.
    /// </summary>
    private void FinishTurn()
    {
        m_bRotatingAction = false;
        EnableMovement();
        m_oMap.GetComponent<TBPan>().enabled = true;
    }

    /// <summary>
    /// Destroys each statistics object that CreateMonsters created.
    /// </summary>
    private void DestroyMonsters()
    {
        for (int iCounter = 0; iCounter < m_oListForStats.Count; iCounter++)
        {
            Destroy(m_oListForStats[iCounter]);
        }
    }

    /// <summary>
    /// Leaves records mode by reversing EnableRecordsMode. It destroys the statistics, scales the
    /// anchor back to 1 over 0.5 seconds, shows the stage buttons and the top HUD again, and
    /// restores the puzzle pieces. The Facebook button returns only for accounts that are not
    /// linked.
    /// </summary>
    private void DisableRecordsMode()
    {
        DestroyMonsters();
        GameObject oLowerCenterAnchor = GameObject.FindGameObjectWithTag("AnchorLowerCenter");

        Go.defaultEaseType = GoEaseType.Linear;
        GoTween l_oTween = new GoTween(
            oLowerCenterAnchor.transform, 0.5f, new GoTweenConfig().scale(new Vector3(1f, 1f, 1f)),
            delegate (AbstractGoTween c)
            {
                FinishTurn();
            });

        GoTweenChain l_oChain = new GoTweenChain();
        l_oChain.append(l_oTween).play();
        l_oChain.autoRemoveOnComplete = true;

        m_bRecordsMode = false;

        for (int iCounter = 0; iCounter < LevelsDefinitions.TOTAL_LEVELS; iCounter++)
        {
            if (m_pStageButtonsDictionary.ContainsKey(iCounter))
            {
                m_pStageButtonsDictionary[iCounter].SetActive(true);
            }
        }

        for (int iCounter = 0; iCounter < m_oPuzzlePieces.Length; iCounter++)
        {
            if (m_oPuzzlePieces[iCounter].activeSelf)
            {
                m_oPuzzlePieces[iCounter].GetComponent<PuzzleColorConverter>().TurnToOriginal();
                if ((bool)m_oPuzzlePieces[iCounter].GetComponent<PuzzleMapPiece>())
                {
                    m_oPuzzlePieces[iCounter].GetComponent<PuzzleMapPiece>().RemoveEquipmentPiece();
                }
            }
        }

        m_oAnchorTopLeft.SetActive(true);
        m_oAnchorTopRight.SetActive(true);

        m_oStatisticsAnchor.GetComponent<Statistics>().RemovePanel();

        if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) == 0)
        {
            m_oFacebookButton.SetActive(true);
            if (!DataCache.SLOW_DEVICE)
            {
                Helpers.FadeInRecursive(m_oFacebookButton);
            }
        }
    }

    /// <summary>
    /// Shows and fades in the HUD buttons. The achievements button appears only on phones. On
    /// phones the monster button is hidden again right after being shown, while other platforms
    /// show the shop button a second time.
    /// </summary>
    private void OpenHud()
    {
        m_oButtonArmory.GetComponent<tk2dUIItem>().enabled = true;
        m_oButtonArmory.SetActive(true);
        if (!DataCache.SLOW_DEVICE)
        {
            Helpers.FadeIn(m_oButtonArmory);
        }

        m_oButtonShop.GetComponent<tk2dUIItem>().enabled = true;
        m_oButtonShop.SetActive(true);
        if (!DataCache.SLOW_DEVICE)
        {
            Helpers.FadeIn(m_oButtonShop);
        }

        m_oButtonMonster.GetComponent<tk2dUIItem>().enabled = true;
        m_oButtonMonster.SetActive(true);
        if (!DataCache.SLOW_DEVICE)
        {
            Helpers.FadeIn(m_oButtonMonster);
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            m_oButtonGameCenter.GetComponent<tk2dUIItem>().enabled = true;
            m_oButtonGameCenter.SetActive(true);
            if (!DataCache.SLOW_DEVICE)
            {
                Helpers.FadeIn(m_oButtonGameCenter);
            }
        }

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            m_oButtonMonster.SetActive(false);
        }
        else
        {
            m_oButtonShop.SetActive(true);
            if (!DataCache.SLOW_DEVICE)
            {
                Helpers.FadeIn(m_oButtonShop);
            }
        }

        m_oButtonInfo.GetComponent<tk2dUIItem>().enabled = true;
        m_oButtonInfo.SetActive(true);
        if (!DataCache.SLOW_DEVICE)
        {
            Helpers.FadeIn(m_oButtonInfo);
        }
    }

    /// <summary>
    /// The tk2dUIItem components are disabled first, so the buttons cannot be tapped during the
    /// 0.3-second fade. Slow devices skip the fade and deactivate at once.
    /// </summary>
    private void CloseHud()
    {
        m_oButtonArmory.GetComponent<tk2dUIItem>().enabled = false;
        m_oButtonShop.GetComponent<tk2dUIItem>().enabled = false;
        m_oButtonMonster.GetComponent<tk2dUIItem>().enabled = false;
        m_oButtonInfo.GetComponent<tk2dUIItem>().enabled = false;
        m_oButtonGameCenter.GetComponent<tk2dUIItem>().enabled = false;

        if (!DataCache.SLOW_DEVICE)
        {
            Helpers.FadeOutDeactive(m_oButtonArmory, 0.3f);
            Helpers.FadeOutDeactive(m_oButtonShop, 0.3f);
            Helpers.FadeOutDeactive(m_oButtonMonster, 0.3f);
            Helpers.FadeOutDeactive(m_oButtonInfo, 0.3f);
            Helpers.FadeOutDeactive(m_oButtonGameCenter, 0.3f);
        }
        else
        {
            m_oButtonArmory.SetActive(false);
            m_oButtonShop.SetActive(false);
            m_oButtonMonster.SetActive(false);
            m_oButtonInfo.SetActive(false);
            m_oButtonGameCenter.SetActive(false);
        }
    }

    /// <summary>
    /// Finds the highest group of 20 stage indices that contains a stage that is not INVISIBLE, and
    /// sizes the map collider for it. For example, if stage 45 is the last visible one, indices 40
    /// to 59 form group 3, so the center y is -240 and the size y is -338.
    /// </summary>
    private void UpdateMapBounds()
    {
        int iOpenUpTo = 1;
        int iCounter = 0;
        int iCounterI = 1;
        for (int iCounterLevel = 0; iCounterLevel < 1024; iCounterLevel++)
        {
            if (Helpers.GetStageStatus(iCounterLevel) != DEFS.STAGE_STATUS.INVISIBLE)
            {
                iOpenUpTo = iCounterI;
            }

            iCounter++;
            if (iCounter == 20)
            {
                iCounterI++;
                iCounter = 0;
            }
        }

        var oCenter = new Vector3(0f, GetCenterPosBasedOnLevels(iOpenUpTo), 0f);
        m_oMapBounds.GetComponent<BoxCollider>().center = oCenter;

        var oSize = new Vector3(360f, GetBoundSizeBasedOnLevels(iOpenUpTo), 1f);
        m_oMapBounds.GetComponent<BoxCollider>().size = oSize;
    }

    /// <summary>
    /// Collider center y for groups 1 to 10. Group 1, and any value outside the listed cases, keeps
    /// -120.
    /// </summary>
    private int GetCenterPosBasedOnLevels(int _iOpenUpTo)
    {
        int iReturn = -120;

        switch (_iOpenUpTo)
        {
            case 1:
                break;
            case 2:
                iReturn = -155;
                break;
            case 3:
                iReturn = -240;
                break;
            case 4:
                iReturn = -320;
                break;
            case 5:
                iReturn = -380;
                break;
            case 6:
                iReturn = -440;
                break;
            case 7:
                iReturn = -490;
                break;
            case 8:
                iReturn = -560;
                break;
            case 9:
                iReturn = -690;
                break;
            case 10:
                iReturn = -780;
                break;
        }


        return iReturn;
    }

    /// <summary>
    /// Collider size y for groups 1 to 10, with a width of 360 set by the caller. Group 1, and any
    /// value outside the listed cases, keeps 60.
    /// </summary>
    private int GetBoundSizeBasedOnLevels(int _iOpenUpTo)
    {
        int iReturn = 60;

        switch (_iOpenUpTo)
        {
            case 1:
                break;
            case 2:
                iReturn = -175;
                break;
            case 3:
                iReturn = -338;
                break;
            case 4:
                iReturn = -470;
                break;
            case 5:
                iReturn = -580;
                break;
            case 6:
                iReturn = -690;
                break;
            case 7:
                iReturn = -780;
                break;
            case 8:
                iReturn = -920;
                break;
            case 9:
                iReturn = -1200;
                break;
            case 10:
                iReturn = -1390;
                break;
        }

        return iReturn;
    }

    /// <summary>
    /// When not logged in, it blocks map interaction and opens the Facebook question with the map
    /// button as its parent, so the panel knows where it came from.
    /// </summary>
    public void ButtonEnableFacebook()
    {
        if (!FB.IsLoggedIn)
        {
            m_bCanDoSomething = false;

            GameObject l_oPanel = (GameObject)Instantiate(Resources.Load("Prefabs/QuestionFacebook"));
            l_oPanel.transform.parent = DataCache.getMapSceneController().m_oAnchorMiddleCenter.transform;
            l_oPanel.GetComponent<QuestionFacebook>().SetParent(DEFS.ENABLE_FACEBOOK_PARENT.MAP_BUTTON);

            SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
        }

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
    }

    /// <summary>
    /// Starts the Facebook login and polls its result in IsFacebookLogued. A loading overlay is
    /// shown, and the black cover is dimmed to half alpha over 1 second.
    /// </summary>
    public void EnableFacebook()
    {
        SocialManager.LoginFacebook();

        StartCoroutine("IsFacebookLogued");

        m_oLoadingPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/Loading"));
        m_oLoadingPrefab.transform.parent = m_oAnchorMiddleCenter.transform;
        Helpers.FadeInActive(m_oLoadingPrefab);

        Go.defaultEaseType = GoEaseType.Linear;
        GoTween l_oTween = new GoTween(
            m_oBlackStartButton.GetComponent<tk2dSprite>(), 1.0f, new GoTweenConfig().colorProp("color", new Color(0f, 0f, 0f, 0.5f)));

        Go.addTween(l_oTween);
    }

    /// <summary>
    /// Re-enables map interaction that ButtonEnableFacebook blocked.
    /// </summary>
    public void SkipFacebook()
    {
        m_bCanDoSomething = true;
    }

    /// <summary>
    /// Polls SocialManager.StateLoginFacebook every 0.1 seconds; 0 means still waiting. A negative
    /// value swaps in the failure overlay for 1 second and re-enables interaction. A positive value
    /// fetches the saved player and freezes the map until CheckToReloadPlayerData decides.
    /// </summary>
    private IEnumerator IsFacebookLogued()
    {
        while (true)
        {
            if (SocialManager.StateLoginFacebook != 0)
            {
                if (SocialManager.StateLoginFacebook < 0)
                {
                    Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
                    m_oLoadingPrefab = (GameObject)Instantiate(Resources.Load("Prefabs/LoadingFail"));
                    m_oLoadingPrefab.transform.parent = m_oAnchorMiddleCenter.transform;
                    Helpers.FadeInActive(m_oLoadingPrefab);

                    Invoke("RemoveFailLoading", 1f);

                    m_bCanDoSomething = true;
                }
                else
                {
                    GetSavedPlayer();
                    DisableButtons();
                    DisableMovement();
                }

                StopCoroutine("IsFacebookLogued");
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Fades out and destroys whichever overlay m_oLoadingPrefab holds at the time of the call.
    /// </summary>
    private void RemoveFailLoading()
    {
        Helpers.FadeOutDestroy(m_oLoadingPrefab, 0.3f);
    }

    /// <summary>
    /// Once a second, while energy is below total energy, it asks TimeController whether the next
    /// heart is due. At zero or fewer seconds it recovers one heart and pulses the energy counter.
    /// </summary>
    private IEnumerator updateAndCheckLifeRecover()
    {
        while (true)
        {
            if( m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_ENERGY) == m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_TOTAL_ENERGY) )
            {
                // Nothing to do, wait and stay here.
            }
            else
            {
                int iSeconds = TimeController.GetSecondsUntilNextHeartRecovered();
                if( iSeconds <= 0 )
                {
                    TimeController.RecoverEnergy(1, true);

                    UpdateLabelEnergyScale();
                }
            }

            yield return new WaitForSeconds( 1.0f );
        }
    }

    public void GetFacebookData()
    {
        SocialManager.GetFacebookData();
    }

    /// <summary>
    /// Waits, once per frame, until the marker data is ready. A linked account waits for both the
    /// friends flag and the random-players flag to be nonzero; places markers if either is 1; and
    /// refreshes the player name when friends loaded. An unlinked account waits only for random
    /// players, and -1 ends the wait quietly.
    /// </summary>
    private IEnumerator CheckToPlaceMiniFriends()
    {
        while (true)
        {
            if (m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PARSE_IS_LINKED_WITH_FACEBOOK) > 0)
            {
                if (SocialManager.AreMiniFriendsLoaded != 0 && SocialManager.AreMiniPlayersLoaded != 0)
                {
                    bool bToPlace = false;

                    if (SocialManager.AreMiniFriendsLoaded == 1)
                    {
                        Helpers.SetText(m_oPlayerName, Helpers.ProcessName(m_oPlayerData.GetName()));
                        bToPlace = true;
                    }

                    if (SocialManager.AreMiniPlayersLoaded == 1)
                    {
                        bToPlace = true;
                    }

                    if (bToPlace)
                    {
                        StartCoroutine("PlaceMiniFriends");
                    }

                    StopCoroutine("CheckToPlaceMiniFriends");
                    yield break;
                }
            }
            else
            {
                if (SocialManager.AreMiniPlayersLoaded == 1)
                {
                    StartCoroutine("PlaceMiniFriends");
                    StopCoroutine("CheckToPlaceMiniFriends");
                    yield break;
                }
                else if (SocialManager.AreMiniPlayersLoaded == -1)
                {
                    StopCoroutine("CheckToPlaceMiniFriends");
                    yield break;
                }
            }

            yield return null;
        }
    }

    /// <summary>
    /// Places friend i on the marker in slot i, under the button of that friend's last stage
    /// played, one friend every 0.5 seconds. A friend whose stage has no button is skipped but
    /// still uses up its slot. The loop stops at slot 32 because the pool holds 32 markers.
    /// </summary>
    private IEnumerator PlaceMiniFriends()
    {
        List<string> oListFriendsCodes = FriendData.GetFriendsStoredCodes();

        for (int iCounter = 0; iCounter < oListFriendsCodes.Count; iCounter++)
        {
            if (iCounter >= 32)
            {
                StopCoroutine("PlaceMiniFriends");
                break;
            }

            var oFriendCode = oListFriendsCodes[iCounter];
            int iMapPosition = FriendData.GetFriendLastStagePlayed(oFriendCode);
            if (m_pStageButtonsDictionary.ContainsKey(iMapPosition))
            {
                GameObject oMiniHero = m_oFriendsObjectArray[iCounter];
                oMiniHero.transform.parent = m_pStageButtonsDictionary[iMapPosition].transform;
                oMiniHero.GetComponent<SmallHero>().Initialize(
                    FriendData.GetFriendArmor(oFriendCode),
                    FriendData.GetFriendHead(oFriendCode),
                    FriendData.GetFriendHelmet(oFriendCode),
                    FriendData.GetFriendShield(oFriendCode),
                    FriendData.GetFriendWeapon(oFriendCode),
                    FriendData.GetFriendLevel(oFriendCode),
                    FriendData.GetFriendName(oFriendCode));
                oMiniHero.SetActive(true);
            }
            yield return new WaitForSeconds(0.5f);
        }
    }

    /// <summary>
    /// Requests the saved player from the server and then watches for the result in
    /// CheckToReloadPlayerData.
    /// </summary>
    public void GetSavedPlayer()
    {
        SocialManager.GetSavedPlayer();

        StartCoroutine("CheckToReloadPlayerData");
    }

    /// <summary>
    /// Polls SocialManager.ReloadMapState each frame. At 1 it saves local and social data, marks
    /// the game as started and reloads MapScene, so the map is rebuilt from the restored player. At
    /// -1 it saves local data, removes the overlay, hides the Facebook button if logged in, and
    /// hands input back.
    /// </summary>
    private IEnumerator CheckToReloadPlayerData()
    {
        while (true)
        {
            if (SocialManager.ReloadMapState == 1)
            {
                DataCache.getPlayerData().SaveData();
                DataCache.getPlayerData().SaveSocial(true);

                DataCache.GAME_STARTED = true;

                GameEnvironment.Instance.SceneManager.LoadScreen("MapScene");

                StopCoroutine("CheckToReloadPlayerData");
                yield break;
            }
            else if (SocialManager.ReloadMapState == -1)
            {
                RemoveFailLoading();
                DataCache.getPlayerData().SaveData();

                if (FB.IsLoggedIn)
                {
                    m_oFacebookButton.SetActive(false);
                }

                EnableButtons();
                EnableMovement();

                StopCoroutine("CheckToReloadPlayerData");
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Shows the daily chest for today's day number only when player data reports a gift due and
    /// the chest object is assigned; showing it also adds one to the daily-chest achievement
    /// counter.
    /// </summary>
    private void CheckDailyGift()
    {
        if (m_oPlayerData.CheckDailyGift())
        {
            int iDay = m_oPlayerData.GetDailyGift();
            if (m_oDailyGift != null)
            {
                m_oDailyGift.GetComponent<DailyLoginChests>().SetDay(iDay);
                m_oPlayerData.AddAchievementDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.A_DAILY_CHESTS, 1);

                m_oDailyGift.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Asks the server for a daily quest only when player data says one is due, then polls the
    /// answer in CheckDailyQuest.
    /// </summary>
    private void GetDailyQuest()
    {
        if (m_oPlayerData.CheckDailyQuest())
        {
            SocialManager.GetDailyQuest();

            StartCoroutine("CheckDailyQuest");
        }
    }

    /// <summary>
    /// Polls every 0.1 seconds. When a quest arrives, it adds a single DAILY_QUEST_ALERT to the
    /// shared message list (creating the list if needed), so repeated arrivals do not stack alerts,
    /// and it refreshes the mail counter. -1 ends quietly.
    /// </summary>
    private IEnumerator CheckDailyQuest()
    {
        while (true)
        {
            if (SocialManager.HaveDailyQuest == 1)
            {
                StopCoroutine("CheckDailyQuest");

                if (SocialManager.m_oMessagesList == null)
                {
                    SocialManager.m_oMessagesList = new List<Message>();
                }

                bool bAddToList = true;
                for (int iCounter = 0; iCounter < SocialManager.m_oMessagesList.Count; iCounter++)
                {
                    if (SocialManager.m_oMessagesList[iCounter].GetTypeOfMessage() == DEFS.TYPE_OF_MESSAGE.DAILY_QUEST_ALERT)
                    {
                        bAddToList = false;
                    }
                }
                if (bAddToList)
                {
                    SocialManager.m_oMessagesList.Add(new Message("-1", DEFS.TYPE_OF_MESSAGE.DAILY_QUEST_ALERT, 1, "You received a new quest", false));
                }

                // Marks gifts as received, which also satisfies that half of the CheckFriendsGifts
                // wait.
                SocialManager.HaveGifts = 1;

                if (SocialManager.m_oMessagesList.Count > 0)
                {
                    DisplayMessages();
                }

                yield break;
            }
            else if (SocialManager.HaveDailyQuest == -1)
            {
                StopCoroutine("CheckDailyQuest");
                yield break;
            }

            yield return new WaitForSeconds(0.1f);
        }
    }

    /// <summary>
    /// Runs 10 seconds after the map starts. It fetches friend messages and player gifts only when
    /// a friend list exists and stage 1 has a score.
    /// </summary>
    public void GetFriendsGifts()
    {
        if (FriendData.GetFriendListCount() > 0 && m_oPlayerData.GetLevelScoreValue(1) > 0)
        {
            SocialManager.GetFriendsMessages();
            SocialManager.GetPlayerGifts();
            StartCoroutine("CheckFriendsGifts");
        }
    }

    /// <summary>
    /// Waits each frame until both gift requests have answered with a nonzero state, then shows the
    /// mail counter if any messages are queued.
    /// </summary>
    private IEnumerator CheckFriendsGifts()
    {
        while (true)
        {
            if (SocialManager.HaveGifts != 0 && SocialManager.HavePlayerGifts != 0)
            {
                if (SocialManager.m_oMessagesList.Count > 0)
                {
                    DisplayMessages();
                }

                StopCoroutine("CheckFriendsGifts");
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Type and quantity are stored when the friend selector opens and read back in its callback,
    /// because FB.AppRequest reports asynchronously.
    /// </summary>
    private int m_iTypeSendGift = 0;
    private int m_iQuantitySendGift = 0;
    private string m_sTitleToSendGift = string.Empty;
    private string m_sMessageToSendGift = "Derp";
    /// <summary>
    /// JSON array of filter names passed to FB.AppRequest as its filters argument.
    /// </summary>
    private string m_sFiltersToSendGift = "[\"all\",\"app_users\",\"app_non_users\"]";
    private string m_sDataToSendGift = "{}";
    private string m_sExcludeIdsToSendGift = string.Empty;
    private string m_sMaxToSendGift = string.Empty;

    /// <summary>
    /// Opens the Facebook friend selector for sending a gift, only when logged in. An empty
    /// m_sMaxToSendGift leaves the limit null; a value that fails to parse is logged and also
    /// leaves it null. A non-empty exclude string is split on commas into IDs.
    /// </summary>
    private void SelectFacebookFriendsToSendGift(int _iType, int _iQuantity)
    {
        if (FB.IsLoggedIn)
        {
            m_iTypeSendGift = _iType;
            m_iQuantitySendGift = _iQuantity;

            int? iMaxRecipientsConverted = null;
            if (m_sMaxToSendGift != string.Empty)
            {
                try
                {
                    iMaxRecipientsConverted = Int32.Parse(m_sMaxToSendGift);
                }
                catch (Exception _oEx)
                {
                    Debug.LogError("SelectFacebookFriendsToSendGift Error: " + _oEx.Message);
                }
            }

            string[] listOfExcludeIds = (m_sExcludeIdsToSendGift == String.Empty) ? null : m_sExcludeIdsToSendGift.Split(',');
            string filters = m_sFiltersToSendGift;
            FB.AppRequest(
                m_sMessageToSendGift,          // message
                null,                       // recipients (comma seperated)
                filters,
                listOfExcludeIds,           // exclude IDs (comma seperated)
                iMaxRecipientsConverted,   // max recipient. null for default
                m_sDataToSendGift,             // data
                m_sTitleToSendGift,       // title of invite
                SelectFacebookFriendsToSendGiftCallback                  // callback / delegate
                );
        }
    }

    /// <summary>
    /// On success, the response text is parsed as JSON, and the IDs under the "to" key are
    /// forwarded with the stored gift type and quantity when at least one friend was picked.
    /// </summary>
    private void SelectFacebookFriendsToSendGiftCallback(FBResult _bResult)
    {
        if (!String.IsNullOrEmpty(_bResult.Error))
        {
            Debug.Log("SelectFacebookFriendsToSendGiftCallback: Error Response: " + _bResult.Error);
        }
        else
        {
            Debug.Log("SelectFacebookFriendsToSendGiftCallback: Success Response.");

            var o = Facebook.MiniJSON.Json.Deserialize(_bResult.Text) as Dictionary<string, object>;
            object oIds;

            if (o.TryGetValue("to", out oIds))
            {
                var fbids = (IList<object>)oIds;

                if (fbids.Count > 0)
                {
                    SocialManager.SendFacebookFriendGift(fbids, m_iTypeSendGift, m_iQuantitySendGift);
                }
            }
        }
    }

    /// <summary>
    /// Same gate as GetFriendsGifts, a friend list plus a stage 1 score, before fetching friend
    /// requests.
    /// </summary>
    public void GetFriendRequests()
    {
        if (FriendData.GetFriendListCount() > 0 && m_oPlayerData.GetLevelScoreValue(1) > 0)
        {
            SocialManager.GetFriendsRequest();
            StartCoroutine("CheckFriendRequests");
        }
    }

    /// <summary>
    /// Polls each frame: at 1 it shows the mail counter if any messages are queued; at -1 it ends
    /// quietly.
    /// </summary>
    private IEnumerator CheckFriendRequests()
    {
        while (true)
        {
            if (SocialManager.HaveRequests == 1)
            {
                if (SocialManager.m_oMessagesList.Count > 0)
                {
                    DisplayMessages();
                }

                StopCoroutine("CheckFriendRequests");
                yield break;
            }
            else if (SocialManager.HaveRequests == -1)
            {
                StopCoroutine("CheckFriendRequests");
                yield break;
            }

            yield return null;
        }
    }

    /// <summary>
    /// Arguments of the last SendFriendRequest call, kept for its callback; a second call before
    /// the callback arrives overwrites them.
    /// </summary>
    private string m_sToSendFriendRequest = string.Empty;
    private int m_iTypeSendFriendRequest = 0;
    private int m_iQuantitySendFriendRequest = 0;

    /// <summary>
    /// Sends a Facebook app request to the comma-separated IDs in _sTo, only when logged in. The
    /// server-side request in the callback uses the stored copies of the arguments.
    /// </summary>
    public void SendFriendRequest(string _sTo, int _iType, int _iQuantity = 1)
    {
        if (FB.IsLoggedIn)
        {
            m_sToSendFriendRequest = _sTo;
            m_iTypeSendFriendRequest = _iType;
            m_iQuantitySendFriendRequest = _iQuantity;

            FB.AppRequest(
                "Come play this great game!", // message
                m_sToSendFriendRequest.Split(','),// recipients (comma seperated)
                string.Empty,           // filters
                null,           // exclude IDs (comma seperated)
                null,   // max recipient. null for default
                string.Empty,             // data
                "Horde of Heroes",       // title of invite
                SendFriendRequestCallback                  // callback / delegate
                );
        }
    }

    /// <summary>
    /// Only a response without an error is forwarded to SocialManager.SendFriendRequest.
    /// </summary>
    private void SendFriendRequestCallback(FBResult _bResult)
    {
        if (!String.IsNullOrEmpty(_bResult.Error))
        {
            Debug.Log("SendFriendRequestCallback: Error Response: " + _bResult.Error);
        }
        else
        {
            Debug.Log("SendFriendRequestCallback: Success Response.");

            SocialManager.SendFriendRequest(m_sToSendFriendRequest, m_iTypeSendFriendRequest, m_iQuantitySendFriendRequest);
        }
    }

    /// <summary>
    /// Shows the mail icon with the queued message count, capped at 99 for display, so 150 messages
    /// show "99". When the list is empty, it fades the icon out, resets the text to "0" and turns
    /// off its collider.
    /// </summary>
    private void DisplayMessages()
    {
        int iMessages = SocialManager.m_oMessagesList.Count;
        if (iMessages > 0)
        {
            m_oMessageItem.GetComponent<BoxCollider>().enabled = true;
            if (!m_oMessageItem.activeSelf)
            {
                m_oMessageItem.SetActive(true);
                if (!DataCache.SLOW_DEVICE)
                {
                    Helpers.FadeInRecursive(m_oMessageItem);
                }

                if (iMessages > 99)
                {
                    iMessages = 99;
                }

                Helpers.SetText(m_oNumOfMessages, iMessages.ToString());
            }
            else
            {
                if (iMessages > 99)
                {
                    iMessages = 99;
                }

                Helpers.SetText(m_oNumOfMessages, iMessages.ToString());
            }
        }
        else
        {
            if (m_oMessageItem.activeSelf)
            {
                Helpers.FadeOutRecursiveDeactive(m_oMessageItem);
                Helpers.SetText(m_oNumOfMessages, "0");
                m_oMessageItem.GetComponent<BoxCollider>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Defers DisplayNewMessage by 0.1 seconds through Invoke.
    /// </summary>
    public void GetNewMessage()
    {
        Invoke("DisplayNewMessage", 0.1f);
    }

    /// <summary>
    /// Shows the oldest queued message, index 0, in the message popup, removes it from the list,
    /// and refreshes the counter, so repeated calls work through the queue in order.
    /// </summary>
    public void DisplayNewMessage()
    {
        if (SocialManager.m_oMessagesList.Count > 0)
        {
            Message oMessage = SocialManager.m_oMessagesList[0];

            m_oStanMessage.SetActive(true);
            m_oStanMessage.GetComponent<MessageDisplay>().InitWithMessage(
                oMessage.GetFBFriendCode(),
                oMessage.GetTypeOfMessage(),
                oMessage.GetQuantity(),
                 oMessage.GetMessage(),
                oMessage.IsRandom()
            );
            SocialManager.m_oMessagesList.Remove(oMessage);

            DisplayMessages();
        }
    }

    /// <summary>
    /// Letter animation: the letter fades in at the origin and, after 0.3 seconds, slides to x =
    /// 150 over 0.3 seconds. Meanwhile the mailbox moves from 25 to -19 in 0.3 seconds, waits 0.5
    /// seconds and returns to 25. Only then does MessageDisplay.SendFinished run, about 1.1 seconds
    /// after the call.
    /// </summary>
    public void SendLetter()
    {
        m_oLetter.SetActive(true);
        if (!DataCache.SLOW_DEVICE)
        {
            Helpers.FadeInRecursive(m_oLetter);
        }
        m_oLetter.transform.localPosition = new Vector3(0f, 0f, 0f);

        Go.defaultEaseType = GoEaseType.Linear;
        GoTween l_oTween = new GoTween(m_oLetter.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(150f, 0f, 0f), false));

        GoTweenChain l_oChain = new GoTweenChain();
        l_oChain.appendDelay(0.3f).append(l_oTween).play();
        l_oChain.autoRemoveOnComplete = true;

        m_oMailBox.SetActive(true);
        m_oMailBox.transform.localPosition = new Vector3(25f, 0f, 0f);
        GoTween l_WTweenBack = new GoTween(m_oMailBox.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(-19f, 0f, 0f), false));
        GoTween l_WTweenReturn = new GoTween(m_oMailBox.transform, 0.3f, new GoTweenConfig().localPosition(new Vector3(25f, 0f, 0f), false),
            delegate (AbstractGoTween c)
            {
                m_oStanMessage.GetComponent<MessageDisplay>().SendFinished();
            }
        );

        GoTweenChain l_WTweenChain = new GoTweenChain();
        l_WTweenChain.append(l_WTweenBack).appendDelay(0.5f).append(l_WTweenReturn).play();
        l_WTweenChain.autoRemoveOnComplete = true;
    }

    /// <summary>
    /// SoundManager.SetNull runs before the load; its AudioSource objects are children of this
    /// controller.
    /// </summary>
    public void LaunchBattleScene()
    {

        SoundManager.SetNull();

        GameEnvironment.Instance.SceneManager.LoadScreen("BattleScene");
    }

    /// <summary>
    /// Activates and returns the first inactive pooled particle object at the local origin. It
    /// returns null when all 16 are active, and the caller then shows no effect.
    /// </summary>
    private GameObject GetParticlesFree()
    {
        for (int iCounter = 0; iCounter < m_oArrayParticles.Length; iCounter++)
        {
            if (!m_oArrayParticles[iCounter].activeSelf)
            {
                m_oArrayParticles[iCounter].transform.localPosition = new Vector3(0f, 0f, 0f);
                m_oArrayParticles[iCounter].SetActive(true);

                return m_oArrayParticles[iCounter];
            }
        }

        return null;
    }

    /// <summary>
    /// Announces each power-up whose unlock level has been reached and whose matching _USE counter
    /// is still 0. It skips everything until stage 6 has a score and while the daily chest is
    /// showing. Each announced power-up has its counter raised, so the check fails for it on later
    /// visits. Several can qualify in one pass; DisplayLayer is then called for each in the order
    /// listed.
    /// </summary>
    private void NewPowerupCheck()
    {
        if (m_oPlayerData.GetLevelScoreValue(6) <= 0)
        {
            return;
        }

        if (m_oDailyGift.activeSelf)
        {
            return;
        }

        int iLevel = m_oPlayerData.GetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL);

        // ATTACK IMPROVEMENT
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_ATTACK_IMPROVEMENT_USE, 1);
            }
        }

        // DEFENSE IMPROVEMENT
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_DEFENSE_IMPROVEMENT_USE, 1);
            }
        }

        // MAGIC IMPROVEMENT
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_MAGIC_IMPROVEMENT_USE, 1);
            }
        }

        // HEAL IMPROVEMENT
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL_IMPROVEMENT_USE, 1);
            }
        }

        // MANA IMPROVEMENT
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_MANA_IMPROVEMENT_USE, 1);
            }
        }

        // NEXT ATTACK X
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_ATTACK_X_USE, 1);
            }
        }

        // NEXT DEFENSE X
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_DEFENSE_X_USE, 1);
            }
        }

        // NEXT MAGIC X
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MAGIC_X_USE, 1);
            }
        }

        // NEXT HEAL X
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_HEAL_X_USE, 1);
            }
        }

        // NEXT MANA X
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_MANA_X_USE, 1);
            }
        }

        // NEXT CHAIN X
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_NEXT_CHAIN_X_USE, 1);
            }
        }

        // DIRECT DAMAGE
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_DIRECT_DAMAGE_USE, 1);
            }
        }

        // DECREASE VELOCITY
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_DECREASE_VELOCITY_USE, 1);
            }
        }

        // FREEZE
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_FREEZE_USE, 1);
            }
        }

        // ENEMY AUTO DAMAGE
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_ENEMY_AUTO_DAMAGE_USE, 1);
            }
        }

        // CHANGE JEWELS X COLOR
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_CHANGE_JEWELS_X_COLOR_USE, 1);
            }
        }

        // HINT
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_HINT);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_HINT_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_HINT);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_HINT_USE, 1);
            }
        }

        // BOMB
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_BOMB_USE, 1);
            }
        }

        // TURN X IN MONEY
        {
            int iUnlock = PowerUpsDefinitions.GetUnlockLevel(PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY);

            if (iUnlock <= iLevel && m_oPlayerData.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY_USE) == 0)
            {
                m_oPowerupBanner.SetActive(true);
                m_oPowerupBanner.GetComponent<PowerupBanner>().DisplayLayer(PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY);

                m_oPlayerData.AddPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_TURN_X_IN_MONEY_USE, 1);
            }
        }
    }

    /// <summary>
    /// Current map-tutorial step; steps 1 to 7 show text, and the call after step 7 removes the
    /// tutorial objects.
    /// </summary>
    private int iTutorialStep = 1;

    /// <summary>
    /// Advances the map HUD tutorial by one step per call. It sets the text for the current step,
    /// positions the arrows and the letter icon for it, then increments the step.
    /// </summary>
    private void TapTutorial()
    {
        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);

        m_oMapTutorialItem.SetActive(true);
        if (iTutorialStep < 8)
        {
            Helpers.SetText(m_oMapTutorialText, SetTutorialItemText());
            switch (iTutorialStep)
            {
                // Parking an arrow at y = -300 takes it off-screen without deactivating it.
                case 1:
                    {
                        Helpers.SetLocalPositionY(m_oMapTutorialArrowA, -300f);
                        Helpers.SetLocalPositionY(m_oMapTutorialArrowB, -300f);

                        m_oMapTutorialLetter.SetActive(false);
                    }
                    break;

                case 2:
                    {
                        // Arrow A is reparented to the top-left anchor so it points at that HUD
                        // corner on any screen size.
                        m_oMapTutorialArrowA.transform.parent = m_oAnchorTopLeft.transform;
                        Helpers.SetLocalPosition(m_oMapTutorialArrowA, 85f, -20f, 0f);
                    }
                    break;

                case 3:
                    {
                        m_oMapTutorialArrowB.transform.parent = m_oAnchorTopRight.transform;
                        Helpers.SetLocalPosition(m_oMapTutorialArrowB, -60f, -18f, 0f);
                        Helpers.SetLocalPositionY(m_oMapTutorialArrowA, -300f);
                    }
                    break;

                case 4:
                    break;

                case 5:
                    break;

                case 6:
                    {
                        // At step 6, arrow A and the letter icon move to the lower-left anchor,
                        // where the icon stands for the letters the step 6 and 7 texts describe.
                        // Steps 4, 5 and 7 change only the text.
                        m_oMapTutorialArrowA.transform.parent = m_oAnchorLowerLeft.transform;
                        Helpers.SetLocalPosition(m_oMapTutorialArrowA, 66f, 20f, 0f);
                        Helpers.SetLocalPositionY(m_oMapTutorialArrowB, -300f);

                        m_oMapTutorialLetter.SetActive(true);
                        Helpers.FadeInRecursive(m_oMapTutorialLetter);
                        m_oMapTutorialLetter.transform.parent = m_oAnchorLowerLeft.transform;
                        Helpers.SetLocalPosition(m_oMapTutorialLetter, 25f, 20f, -2f);
                    }
                    break;

                case 7:
                    break;
            }


            iTutorialStep++;
        }
        else
        {
            // Past step 7, the tutorial box, both arrows and the letter are destroyed, with a fade
            // unless the device is slow.
            if (!DataCache.SLOW_DEVICE)
            {
                Helpers.FadeOutDestroyRecursive(m_oMapTutorialItem);
                Helpers.FadeOutDestroyRecursive(m_oMapTutorialArrowA);
                Helpers.FadeOutDestroyRecursive(m_oMapTutorialArrowB);
                Helpers.FadeOutDestroyRecursive(m_oMapTutorialLetter);
            }
            else
            {
                Destroy(m_oMapTutorialItem);
                Destroy(m_oMapTutorialArrowA);
                Destroy(m_oMapTutorialArrowB);
                Destroy(m_oMapTutorialLetter);
            }
        }
    }

    /// <summary>
    /// Returns the tutorial text for iTutorialStep in the selected language, falling back to
    /// English for any other language. A step outside 1 to 7 returns an empty string.
    /// </summary>
    private string SetTutorialItemText()
    {
        switch (DataCache.m_eLanguageSelected)
        {
            case SystemLanguage.Spanish:
                {
                    switch (iTutorialStep)
                    {
                        case 1: return "Esta pantalla contiene algunas características muy importantes.";
                        case 2: return "Pulsando en la parte superior izquierda accederás al control del personaje y la armería. También a la pantalla de opciones.";
                        case 3: return "En la parte superior derecha se muestra tu energía restante y tus diamantes.";
                        case 4: return "Los diamantes son los mejores amigos del héroe, los puedes usar para llamar al medico, encontrar nuevos cofres y mucho mas.";
                        case 5: return "Un nivel consumirá 1 punto de energía o mas. Después de descansar un tiempo recuperarás energía.";
                        case 6: return "Vigila estas notificaciones.";
                        case 7: return "Puede ser un precioso regalo o un amigo pidiendo ayuda. Tal vez sea un simple saludo.";
                    }
                }
                break;

            case SystemLanguage.French:
                {
                    switch (iTutorialStep)
                    {
                        case 1: return "Cet écran contient quelques caractéristiques importantes.";
                        case 2: return "Appuyer sur la bannière en HAUT À GAUCHE te donnera accès au panneau  Personnage et Armurerie, ainsi qu'aux OPTIONS.";
                        case 3: return "EN HAUT À DROITE, tu peux voir tes vies et diamants restants.";
                        case 4: return "Les diamants sont les meilleurs amis du Héros : ils permettent d'appeler un médecin, de trouver de nouveaux coffres, et bien plus.";
                        case 5: return "Un niveau prendra 1 vie ou plus si tu échoues. Tu récupèreras tes vies après un temps de repos.";
                        case 6: return "Guette ce genre de lettres.";
                        case 7: return "Elles peuvent contenir un cadeau, un appel à l'aide ou tout simplement le bonjour de quelqu'un !";
                    }
                }
                break;

            case SystemLanguage.German:
                {
                    switch (iTutorialStep)
                    {
                        case 1: return "Dieser Bildschirm enthält ein paar wichtige Features.";
                        case 2: return "Wenn du auf das Banner OBEN LINKS tippst, erhältst du Zugang zum Charakter Bildschirm und zum Waffenarsenal. Man kommt auch zu den OPTIONEN.";
                        case 3: return "OBEN RECHTS siehst du, wie viele Diamanten und Leben du noch hast.";
                        case 4: return "Diamanten sind des Helden bester Freund, du kannst sie unterschiedlich verwenden, z. B. Ärzte rufen, neue Truhen finden und noch mehr.";
                        case 5: return "Wenn du scheiterst, wird die Ebene dir ein oder mehrere Leben wegnehmen. Nach einer Ruhepause wirst du die Leben zurückgewinnen.";
                        case 6: return "Achte auf Briefe, wie diesen hier.";
                        case 7: return "Es könnte ein nettes Geschenk sein, ein Freund, der um Hilfe bittet oder ein entfernter Verwandter, der nur Hallo sagen möchte.";
                    }
                }
                break;

            case SystemLanguage.Russian:
                {
                    switch (iTutorialStep)
                    {
                        case 1: return "На этом экране есть несколько важных опций.";
                        case 2: return "Нажатием на ЛЕВЫЙ ВЕРХНИЙ баннер ты попадаешь на экраны Героя и Амуниции. Здесь есть доступ к меню ОПЦИИ.";
                        case 3: return "СПРАВА ВВЕРХУ — оставшиеся бриллианты и жизни.";
                        case 4: return "Бриллианты — лучшие друзья героя, их можно использовать по-разному: вызвать медиков, найти новые сундуки и т.д.";
                        case 5: return "Если ты проиграешь, то потеряешь 1 жизнь или более. Жизни восстановятся после отдыха.";
                        case 6: return "Следи за такими сообщениями.";
                        case 7: return "Это может быть приятный подарок, просьба друга о помощи или привет от дальнего родственника.";
                    }
                }
                break;

            default:
                {
                    switch (iTutorialStep)
                    {
                        case 1: return "This screen contains a few very important features.";
                        case 2: return "Tapping the TOP LEFT banner gives you access to the Character screen and Armory. It also has access to the OPTIONS menu.";
                        case 3: return "TOP RIGHT displays your remaining diamonds and lives.";
                        case 4: return "Diamonds are a Heros best friend and has a variety of uses, like calling for Medics, finding new chests, and more.";
                        case 5: return "A stage will remove 1 or more lives if you fail. You'll recover lives after a period of rest.";
                        case 6: return "Keep an eye out for letters like this.";
                        case 7: return "It could be a lovely gift, a friend asking for help, or some distant relative saying hello.";
                    }
                }
                break;
        }

        return string.Empty;
    }

    /// <summary>
    /// Shows the daily quest panel and lets it fill itself through DisplayPanel.
    /// </summary>
    public void OpenDailyQuest()
    {
        m_oDailyQuestPanel.SetActive(true);
        m_oDailyQuestPanel.GetComponent<DailyQuestPanel>().DisplayPanel();

        SoundManager.PlaySound(SoundManager.FX_LIST.FX_CLICK);
    }

    #region CREDIT____________________

    /// <summary>
    /// Toggles the credits: a second call hides them. Before showing them it removes the stage
    /// panel's friend selector. The first time, it also submits the credits achievement and stores
    /// a flag so it is submitted once.
    /// </summary>
    private void ShowCredits()
    {
        if (m_pCreditsBook.activeSelf)
        {
            HideCredits();
        }
        else
        {
            m_pStageMapPanelGameObject.GetComponent<StageMapPanel>().RemoveFriendSelector();
            m_pCreditsBook.SetActive(true);
            if (!DataCache.SLOW_DEVICE)
            {
                Helpers.FadeInRecursive(m_pCreditsBook);
            }
        }

        if (DataCache.getPlayerData().GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.HOH_CREDIT) == 0)
        {
            GameCenterManagerGoogle.submitAchievement(100.0f, "YOUR_CREDIT_ACHIEVEMENT_ID");
            DataCache.getPlayerData().SetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.HOH_CREDIT, 1);
        }
    }

    /// <summary>
    /// On normal devices the book fades out and is deactivated 0.3 seconds later, when the fade is
    /// done; slow devices deactivate it at once.
    /// </summary>
    private void HideCredits()
    {
        if (!DataCache.SLOW_DEVICE)
        {
            Helpers.FadeOutRecursive(m_pCreditsBook);

            Invoke("FadeOutDeactiveCredits", 0.3f);
        }
        else
        {
            m_pCreditsBook.SetActive(false);
        }
    }

    private void FadeOutDeactiveCredits()
    {
        m_pCreditsBook.SetActive(false);
    }

    #endregion
    /// <summary>
    /// Public flag, read by UpdateCheckLandscape to pause the records switch while set; this class
    /// does not write it.
    /// </summary>
    public bool m_bStartingGame;

    // Last position of map stored to close panels.
    private Vector3 m_oLastPositionStored;
}
