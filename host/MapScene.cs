using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// MapScene built in code (see Scenes): the 2D camera, the screen anchors, the map (tag "Map", TBPan) with ten puzzle
/// pieces of 20 stages each and one MapButton per stage, the gesture and touch listeners, the ad controller, and the
/// MapSceneController with its inspector fields. The title cover, the hero selector and the map's popups start hidden,
/// as the scene keeps them until the controller shows them.
/// </summary>
public static class MapScene
{
	public const int STAGES = 200;
	public const int STAGES_PER_PIECE = 20;
	public const int PIECES = STAGES / STAGES_PER_PIECE;

	/// <summary>Stages whose button opens its puzzle piece (the piece stays hidden until the stage is discovered).</summary>
	private static bool FirstOfPiece(int _iStage)
	{
		return _iStage > 1 && (_iStage - 1) % STAGES_PER_PIECE == 0;
	}

	/// <summary>The star gates, as MapButton.EvalStarsBlocker sets them: 21 needs 40 stars, then +60 every 20 stages.</summary>
	private static int StarsRequired(int _iStage)
	{
		return FirstOfPiece(_iStage) ? 40 + 60 * ((_iStage - 21) / STAGES_PER_PIECE) : 0;
	}

	/// <summary>Where a stage sits on the map: rows of four going up, in a serpentine, 60 apart across and 30 up.</summary>
	public static Vector3 StagePosition(int _iStage)
	{
		int i = _iStage - 1, iRow = i / 4, iCol = i % 4;
		float fX = iRow % 2 == 0 ? -90f + 60f * iCol : 90f - 60f * iCol;
		return new Vector3(fX, 20f + 30f * iRow, 0f);
	}

	/// <summary>Inspector fields and array lengths of the map's scene objects and prefabs.</summary>
	private static void SetTables()
	{
		Type animator = typeof(tk2dSpriteAnimator);
		foreach(string sOwner in new[] { "PlayerDummy", "SmallHero", "FriendSelectorDummy" })
		{
			foreach(string sPart in new[] { "m_oBody", "m_oHead", "m_oHelmet", "m_oShield", "m_oWeapon" })
				Placeholders.Carriers[sOwner + "." + sPart] = new[] { animator };
		}
		foreach(string sOwner in new[] { "HeroSelector", "ArmoryPanel", "PlayerPanel", "DailyQuestPanel", "MessageDisplay" })
			Placeholders.Carriers[sOwner + ".m_oPlayerDummy"] = new[] { typeof(PlayerDummy) };
		Placeholders.Carriers["MapSceneController.m_oPlayerDummy"] = new[] { typeof(PlayerDummy) };
		Placeholders.Carriers["MapSceneController.m_oHeroSelector"] = new[] { typeof(HeroSelector) };
		Placeholders.Carriers["MapSceneController.m_oDailyGift"] = new[] { typeof(DailyLoginChests) };
		Placeholders.Carriers["MapSceneController.m_oStarsAccess"] = new[] { typeof(StarsAccess) };
		Placeholders.Carriers["MapSceneController.m_oDailyQuestPanel"] = new[] { typeof(DailyQuestPanel) };
		Placeholders.Carriers["MapSceneController.m_oPowerupBanner"] = new[] { typeof(PowerupBanner) };
		Placeholders.Carriers["MapSceneController.m_oStatisticsAnchor"] = new[] { typeof(Statistics) };
		Placeholders.Carriers["MapSceneController.m_oStanSpeaker"] = new[] { typeof(StanSpeak) };
		Placeholders.Carriers["HeroSelector.m_oTextInput"] = new[] { typeof(tk2dUITextInput) };
		Placeholders.ArrayLengths["HeroSelector.m_oHeadsButtonsSprites"] = 7;
		Placeholders.Carriers["StanSpeak.m_oStanMouth"] = new[] { animator };
		Placeholders.Carriers["MessageDisplay.m_oHand"] = new[] { animator };
		Placeholders.Carriers["StanSpeak.m_oStanAdditional"] = new[] { animator };
		Placeholders.Carriers["StageMapPanel.m_oEnemySprite"] = new[] { animator };
		Placeholders.Carriers["StageMapPanel.m_oContentFriends"] = new[] { typeof(FriendsManager) };
		Placeholders.Carriers["FriendsManager.m_oParent"] = new[] { typeof(tk2dUIScrollableArea) };
		Placeholders.ArrayLengths["StageMapPanel.m_oHeartsList"] = 10;
		Placeholders.Carriers["EnemyStats.m_oEnemySprite"] = new[] { animator };
		Placeholders.Carriers["PlayerPanel.m_oLevelUpPointsLeft"] = new[] { typeof(CBFlicker) };
		Placeholders.Carriers["RefillEnergyPanel.m_oLifePanel"] = new[] { typeof(EnergyDisplay) };
		Placeholders.ArrayLengths["ArmoryPanel.m_aNormalArray"] = 16;
		Placeholders.ArrayLengths["ArmoryPanel.m_oBodyGreenDots"] = 16;
		Placeholders.ArrayLengths["ArmoryPanel.m_aWeaponsArray"] = 8;
		Placeholders.ArrayLengths["ArmoryPanel.m_oWeaponGreenDots"] = 8;
		// Awake makes these itself (panels, the arrow) or they are set explicitly in Build.
		foreach(string sField in new[] { "m_pStageMapPanelGameObject", "m_oArrowSignal" })
			Placeholders.LeftEmpty.Add("MapSceneController." + sField);
	}

	/// <summary>Extra setup of the prefabs that the map uses (called by Prefabs.RegisterAll).</summary>
	public static void RegisterPrefabs()
	{
		SetTables();
		// Registered again now that the tables above are set.
		Prefabs.Register("Prefabs/ArmoryPanel", typeof(ArmoryPanel));
		Prefabs.Register("Prefabs/PlayerPanel", typeof(PlayerPanel));
		Prefabs.Register("Prefabs/RefillEnergyPanel", typeof(RefillEnergyPanel));
		Prefabs.Register("Prefabs/MessageDisplay", typeof(MessageDisplay));
		Prefabs.Register("Prefabs/EnemyStats", typeof(EnemyStats));
		Prefabs.Register("Prefabs/PlayerMini", typeof(SmallHero), typeof(tk2dSpriteAnimator));
		Prefabs.Register("Prefabs/FriendSelectorDummy", typeof(FriendSelectorDummy));
		Prefabs.Register("Prefabs/StageMapPanel", typeof(StageMapPanel));
	}

	public static void Build(Transform root)
	{
		SetTables();

		// The 2D camera (tk2dCamera.Instance, QuakeCamera) and the services' scene objects.
		GameObject oCamera = new GameObject("tk2dCamera");
		oCamera.transform.parent = root;
		oCamera.AddComponent<Camera>();
		oCamera.AddComponent<tk2dCamera>();
		oCamera.AddComponent<QuakeCamera>();
		Placeholders.With("ApplifierImpact", root, typeof(ApplifierImpact));

		// Screen anchors (a 320 x 480 screen centred on the origin).
		GameObject oTopLeft = Scenes.Object("AnchorUpperLeft", root, "AnchorUpperLeft");
		GameObject oTopRight = Scenes.Object("AnchorUpperRight", root, "AnchorUpperRight");
		GameObject oTopCenter = Scenes.Object("AnchorUpperCenter", root);
		GameObject oMiddle = Scenes.Object("AnchorMiddleCenter", root, "AnchorMiddleCenter");
		GameObject oLowerLeft = Scenes.Object("AnchorLowerLeft", root);
		GameObject oLowerCenter = Scenes.Object("AnchorLowerCenter", root, "AnchorLowerCenter");
		oTopLeft.transform.localPosition = new Vector3(-160f, 240f, 0f);
		oTopRight.transform.localPosition = new Vector3(160f, 240f, 0f);
		oTopCenter.transform.localPosition = new Vector3(0f, 240f, 0f);
		oLowerLeft.transform.localPosition = new Vector3(-160f, -240f, 0f);
		oLowerCenter.transform.localPosition = new Vector3(0f, -240f, 0f);

		// The controller first (its Awake builds the panels the others use), then the map under the lower anchor.
		GameObject oController = new GameObject("MapSceneController");
		oController.transform.parent = root;
		MapSceneController oMapScene = oController.AddComponent<MapSceneController>();

		GameObject oMap = Scenes.Object("Map", oLowerCenter.transform, "Map");
		oMap.AddComponent<TBPan>();
		oMap.transform.localPosition = new Vector3(0f, 30f, 0f);

		List<GameObject> lPieces = new List<GameObject>();
		for(int p = 1; p <= PIECES; p++)
		{
			GameObject oPiece = Scenes.Object("Piece" + p, oMap.transform);
			PuzzleMapPiece oPuzzle = oPiece.AddComponent<PuzzleMapPiece>();
			oPuzzle.m_iPieceNumber = p;
			switch(p % 3)
			{
			case 0: oPuzzle.m_bBottomPiece = true; oPuzzle.m_bAppearFromBottom = true; break;
			case 1: oPuzzle.m_bMiddleLeftPiece = true; oPuzzle.m_bAppearFromLeft = true; break;
			default: oPuzzle.m_bMiddleRightPiece = true; oPuzzle.m_bAppearFromRight = true; break;
			}
			oPiece.GetComponent<tk2dSprite>().SetSprite("MapPiece" + p);
			lPieces.Add(oPiece);
		}
		// The sea around world 9, which stage 161 uncovers piece by piece along its path.
		GameObject[] aSea = new GameObject[4];
		for(int s = 0; s < aSea.Length; s++)
		{
			aSea[s] = Scenes.Object("SeaPiece" + (s + 1), oMap.transform);
			aSea[s].AddComponent<PuzzleMapPiece>().m_iPieceNumber = 9;
			aSea[s].GetComponent<tk2dSprite>().SetSprite("MapSea" + (s + 1));
		}

		for(int n = 1; n <= STAGES; n++)
		{
			int iPiece = (n - 1) / STAGES_PER_PIECE;
			// A piece's first button hangs from the map itself, so that it stays up (and can uncover its own piece)
			// while its piece is hidden. The pieces all sit at the map's origin, so MapButton's "button + parent"
			// positions are map positions either way.
			Transform oHolder = FirstOfPiece(n) ? oMap.transform : lPieces[iPiece].transform;
			MakeStageButton(n, oHolder, lPieces[iPiece], oController, n == 66 ? lPieces[2] : null, n == 161 ? aSea : null);
		}

		// Gift spawn points (two per piece) and the daily quest buttons on the map.
		GameObject[] aSpawn = new GameObject[PIECES * 2];
		for(int i = 0; i < aSpawn.Length; i++)
		{
			aSpawn[i] = Scenes.Object("GiftSpawn" + (i + 1), lPieces[i / 2].transform);
			Vector3 v = StagePosition(i / 2 * STAGES_PER_PIECE + 1 + (i % 2 == 0 ? 5 : 13));
			aSpawn[i].transform.localPosition = new Vector3(v.x + 30f, v.y + 10f, 0f);
		}
		GameObject[] aQuest = new GameObject[2];
		for(int i = 0; i < aQuest.Length; i++)
		{
			aQuest[i] = Button("DailyQuestButton" + (i + 1), lPieces[0].transform, oController, "OpenDailyQuest", -130f + 260f * i, 60f);
		}

		// The HUD in the upper left: the banner (player panel), the name and the hero, and the HUD buttons.
		GameObject oTopLeftHud = Button("TopLeftHud", oTopLeft.transform, oController, "PlayerClick");
		GameObject oGameCenter = new GameObject("ButtonGameCenter");
		oGameCenter.transform.parent = oTopLeft.transform;
		oGameCenter.AddComponent<Renderer>();
		oGameCenter.AddComponent<BoxCollider>().size = new Vector3(30f, 30f, 1f);
		oGameCenter.AddComponent<tk2dSprite>();
		tk2dUIToggleItem oToggle = oGameCenter.AddComponent<tk2dUIToggleItem>();
		oToggle.sendMessageTarget = oController;
		oToggle.SendMessageOnClickMethodName = "GameCenterAction";

		oMapScene.m_oMap = oMap;
		oMapScene.m_oAnchorTopLeft = oTopLeft;
		oMapScene.m_oAnchorTopRight = oTopRight;
		oMapScene.m_oAnchorTopCenter = oTopCenter;
		oMapScene.m_oAnchorMiddleCenter = oMiddle;
		oMapScene.m_oAnchorLowerLeft = oLowerLeft;
		oMapScene.m_oTopLeftHud = oTopLeftHud;
		oMapScene.m_oPlayerName = Scenes.Object("PlayerName", oTopLeftHud.transform);
		oMapScene.m_oPlayerDummy = Placeholders.With("PlayerDummy", oTopLeftHud.transform, typeof(PlayerDummy));
		oMapScene.m_oButtonGameCenter = oGameCenter;
		oMapScene.m_oButtonArmory = Button("ButtonArmory", oTopLeft.transform, oController, "ArmoryClick", 20f, -60f);
		oMapScene.m_oButtonShop = Button("ButtonShop", oTopLeft.transform, oController, "ShopClick", 20f, -95f);
		oMapScene.m_oButtonMonster = Button("ButtonMonster", oTopLeft.transform, oController, "EnemiesClick", 20f, -130f);
		oMapScene.m_oButtonInfo = Button("ButtonInfo", oTopLeft.transform, oController, "OptionsClick", 20f, -165f);
		oGameCenter.transform.localPosition = new Vector3(20f, -200f, 0f);
		oMapScene.m_oButtonMoreGames = Button("ButtonMoreGames", oTopRight.transform, oController, "MoreGamesClick");
		oMapScene.m_oFacebookButton = Button("FacebookButton", oTopRight.transform, oController, "ButtonEnableFacebook", -20f, -90f);
		oMapScene.m_oMessageItem = Button("MessageItem", oLowerLeft.transform, oController, "DisplayNewMessage", 25f, 20f);
		oMapScene.m_oReturnFromMonsters = Button("ReturnFromMonsters", oLowerLeft.transform, oController, "EnemiesBack", 60f, 20f);
		oMapScene.m_oBlackStartButton = Button("BlackStartButton", oMiddle.transform, oController, "BeginGame");
		oMapScene.m_oBlackStartButton.GetComponent<BoxCollider>().size = new Vector3(320f, 480f, 1f);
		oMapScene.m_oBlackStartButton.GetComponent<tk2dSprite>().SetSprite("BlackCover");
		oMapScene.m_oLogo = Scenes.Object("Logo", oMiddle.transform);
		oMapScene.m_oLogo.GetComponent<tk2dSprite>().SetSprite("Logo");
		oMapScene.m_oStartText = Scenes.Object("StartText", oMiddle.transform);
		Helpers.SetText(oMapScene.m_oStartText, "Tap to start");
		// The credits: a book on the map opens (and closes) the credits page.
		Button("CreditsButton", lPieces[0].transform, oController, "ShowCredits", 130f, 10f);
		oMapScene.m_pCreditsBook = Button("CreditsBook", oMiddle.transform, oController, "ShowCredits");
		oMapScene.m_oMapTutorialItem = Button("MapTutorialItem", oMiddle.transform, oController, "TapTutorial");
		oMapScene.m_oMapTutorialText = Scenes.Object("MapTutorialText", oMapScene.m_oMapTutorialItem.transform);
		oMapScene.m_oPuzzlePieces = lPieces.ToArray();
		oMapScene.m_oSpawnArray = aSpawn;
		oMapScene.m_oDailyQuestButtonsArray = aQuest;
		Placeholders.Fill(oMapScene);

		// The screens and popups that the controller shows when their time comes.
		foreach(GameObject o in new[] { oMapScene.m_oHeroSelector, oMapScene.m_oDailyGift, oMapScene.m_oStarsAccess,
			oMapScene.m_oFirstGameTutorial, oMapScene.m_oDailyQuestPanel, oMapScene.m_oPowerupBanner, oMapScene.m_pCreditsBook,
			oMapScene.m_oMapTutorialItem, oMapScene.m_oMapTutorialStatistics, oMapScene.m_oStatisticsAnchor,
			oMapScene.m_oMessageItem, oMapScene.m_oStanSpeaker })
		{
			if(o.transform.parent == oController.transform)
			{
				o.transform.parent = oMiddle.transform;
				o.name = o.name.Substring(3);
			}
			// The panel's own art, so that `show` lists it while it is up.
			if(string.IsNullOrEmpty(o.GetComponent<tk2dSprite>().CurrentSpriteName)) o.GetComponent<tk2dSprite>().SetSprite(o.name);
			o.SetActive(false);
		}
		HeroSelector oSelector = oMapScene.m_oHeroSelector.GetComponent<HeroSelector>();
		oSelector.m_oTextInput.GetComponent<tk2dUITextInput>().Text = "Hero";
		// The selector pages five heads at a time: its sixth and seventh slots stay hidden.
		oSelector.m_oHeadsButtonsSprites[5].SetActive(false);
		oSelector.m_oHeadsButtonsSprites[6].SetActive(false);

		// Gestures: the map's drag (MapSceneGestures.OnDrag) and the tap that closes panels (MapSceneController.OnTap).
		GameObject oGestures = new GameObject("MapSceneGestures");
		oGestures.transform.parent = root;
		oGestures.AddComponent<MapSceneGestures>();
		oGestures.AddComponent<DragRecognizer>();
		oGestures.AddComponent<TapRecognizer>().Target = oController;
		GameObject oTouch = new GameObject("TouchListener");
		oTouch.transform.parent = root;
		oTouch.AddComponent<TouchListener>();
	}

	/// <summary>A button (its sprite named after it) whose tap sends the method to the target.</summary>
	private static GameObject Button(string _sName, Transform _oParent, GameObject _oTarget, string _sMethod, float _fX = 0f,
		float _fY = 0f)
	{
		GameObject o = Scenes.Object(_sName, _oParent);
		o.transform.localPosition = new Vector3(_fX, _fY, 0f);
		o.GetComponent<tk2dSprite>().SetSprite(_sName);
		o.GetComponent<BoxCollider>().size = new Vector3(30f, 30f, 1f);
		tk2dUIItem oItem = o.GetComponent<tk2dUIItem>();
		oItem.sendMessageTarget = _oTarget;
		oItem.SendMessageOnClickMethodName = _sMethod;
		return o;
	}

	/// <summary>Stage n's MapButton: its icon, the dots of the path that leads to it, its piece and star gate.</summary>
	private static void MakeStageButton(int n, Transform _oHolder, GameObject _oPiece, GameObject _oController,
		GameObject _oLeftPiece, GameObject[] _aSea)
	{
		GameObject oButton = new GameObject("Stage" + n);
		oButton.transform.parent = _oHolder;
		oButton.transform.localPosition = StagePosition(n);
		oButton.AddComponent<BoxCollider>().size = new Vector3(24f, 24f, 1f);
		tk2dUIItem oItem = oButton.AddComponent<tk2dUIItem>();
		oItem.sendMessageTarget = _oController;
		oItem.SendMessageOnClickMethodName = "ButtonStageClick";

		MapButton oMapButton = oButton.AddComponent<MapButton>();
		oMapButton.m_iIndexTag = n;
		oMapButton.m_oParent = _oPiece;
		oMapButton.m_bFirstOfPiece = FirstOfPiece(n);
		// Stage 161 uncovers the sea and then its own piece along its long path; the other first buttons call
		// their piece at once.
		oMapButton.m_bCallFatherOnCreate = FirstOfPiece(n) && n != 161;
		oMapButton.m_bStarBlocker = StarsRequired(n) > 0;
		oMapButton.m_iStarsRequired = StarsRequired(n);
		oMapButton.m_pButtonGraphic = Placeholders.New("Icon", oButton.transform);
		oMapButton.m_pLeftPiece = _oLeftPiece;
		if(_aSea != null)
		{
			oMapButton.m_oSeaPiece1 = _aSea[0];
			oMapButton.m_oSeaPiece2 = _aSea[1];
			oMapButton.m_oSeaPiece3 = _aSea[2];
			oMapButton.m_oSeaPiece4 = _aSea[3];
		}

		// The path's dots run back towards the stage before; 66 has two paths (10 dots), 161 a long one (40).
		int iDots = n == 161 ? 40 : n == 66 ? 10 : n == 1 ? 0 : 3;
		oMapButton.m_pDotsArray = new GameObject[iDots];
		Vector3 vFrom = n > 1 ? StagePosition(n - 1) - StagePosition(n) : Vector3.zero;
		for(int d = 0; d < iDots; d++)
		{
			GameObject oDot = Placeholders.New("Dot" + (d + 1), oButton.transform);
			oDot.transform.localPosition = vFrom * ((d + 1f) / (iDots + 1f));
			oMapButton.m_pDotsArray[d] = oDot;
		}
	}
}
