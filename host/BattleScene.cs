using System;
using UnityEngine;

/// <summary>
/// BattleScene built in code (see Scenes): the tk2dCamera with its anchors, the GameController with
/// its inspector fields, the hero and the enemy, the tagged HUD objects and the touch listener.
///
/// Geometry. The screen is 320 x 480 units, from (-97, -40) to (223, 440); a screen point is the
/// world point with the same x and y. The board (a child of the GameController) is at world (63, 64), and
/// GameController places a jewel at local (18x - 63, 18y - 64), so board cell (x, y), x and y in
/// 0..7 with y = 0 the bottom row, is centred on screen point (18x, 18y). Each jewel carries an
/// 18 x 18 BoxCollider, so the board's raycast hits the jewel of the cell under the finger.
/// </summary>
public static class BattleScene
{
	/// <summary>Board cell (x, y) is centred on screen point (CELL * x, CELL * y).</summary>
	public const float CELL = GameController.m_fJewelDistance;

	/// <summary>The board's world position: it puts the centre of cell (0, 0) at the screen's (0, 0).</summary>
	public static readonly Vector3 BoardPosition = new Vector3(GameController.m_fBoardWidth, GameController.m_fBoardHeight, 0);

	/// <summary>Screen point of the centre of board cell (x, y).</summary>
	public static Vector3 CellToScreen(int x, int y)
	{
		return new Vector3(x * CELL, y * CELL, 0);
	}

	public static void Build(Transform root)
	{
		Tables();
		// PlayerController registers itself and its life in Start, which GameController.Start reads
		// (InitializeBars), and EnemyController.Start reads it too: Unity's Script Execution Order.
		Engine.SetExecutionOrder(typeof(PlayerController), -100);

		// The tk2dCamera comes first, so its Instance is there for PlayerController.Awake.
		GameObject camera = Scenes.Object("tk2dCamera", root);
		camera.transform.localPosition = new Vector3(63, 200, -10);
		camera.AddComponent<Camera>();
		camera.AddComponent<tk2dCamera>();
		camera.AddComponent<QuakeCamera>();
		GameObject middle = Anchor("AnchorMiddleCenter", camera.transform, 63, 200);
		GameObject lower = Anchor("AnchorLowerCenter", camera.transform, 63, -40);
		GameObject upper = Anchor("AnchorUpperCenter", camera.transform, 63, 440);
		GameObject upperRight = Anchor("AnchorUpperRight", camera.transform, 223, 440);
		GameObject upperLeft = Anchor("AnchorUpperLeft", camera.transform, -97, 440);

		// The fight strip above the board: the hero on the left, the enemy on the right.
		GameObject player = Placeholders.With("Player", lower.transform, typeof(PlayerController));
		player.transform.localPosition = new Vector3(-35, 218, 0);
		GameObject enemy = Placeholders.With("Enemy", lower.transform, typeof(tk2dSpriteAnimator), typeof(EnemyController));
		enemy.tag = "Enemy";
		enemy.transform.localPosition = new Vector3(35, 218, 0);

		// The HUD that GameController.Start finds by tag.
		GameObject target = Scenes.Object("TargetScoreHolder", upper.transform, "TargetScoreHolder");
		target.transform.localPosition = new Vector3(-8, -40, 0);
		GameObject targetB = Scenes.Object("TargetScoreHolderB", upper.transform, "TargetScoreHolderB");
		targetB.transform.localPosition = new Vector3(9, -40, 0);
		Scenes.Object("PlayerCoinsMesh", upperRight.transform, "PlayerCoinsMesh").transform.localPosition = new Vector3(-30, -10, 0);
		Scenes.Object("PlayerKeysMesh", upperRight.transform, "PlayerKeysMesh").transform.localPosition = new Vector3(-30, -25, 0);
		GameObject score = Scenes.Object("ScoreMesh", upperLeft.transform, "ScoreMesh");
		score.transform.localPosition = new Vector3(40, -10, 0);
		Bar("PlayerLifeBar", upperLeft.transform, 40, -40);
		Bar("PlayerManaBar", upperLeft.transform, 40, -50);
		GameObject enemyHud = Scenes.Object("EnemyHUD", upperRight.transform);
		Bar("EnemyLifeBar", enemyHud.transform, -40, -40);
		Bar("EnemyAttackBar", enemyHud.transform, -40, -50);
		Scenes.Object("PoolsHolder", root, "PoolsHolder");

		GameObject controller = Scenes.Object("GameController", root);
		GameController game = controller.AddComponent<GameController>();
		// The board is the controller's child, so "show GameController" lists the jewels.
		GameObject board = Scenes.Object("Board", controller.transform);
		board.transform.position = BoardPosition;
		game.m_oBoard = board;
		game.m_camera = camera.GetComponent<Camera>();
		game.m_oPlayerObject = player;
		game.m_oEnemyObject = enemy;
		game.m_oEnemyHUD = enemyHud;
		game.m_oAnchorLowerCenter = lower;
		game.m_oAnchorMiddleCenter = middle;
		game.m_oAnchorUpperCenter = upper;
		game.m_oAnchorUpperRight = upperRight;
		game.m_oTargetLabel = Scenes.Object("TargetLabel", target.transform);
		game.m_oTargetLabelB = Scenes.Object("TargetLabelB", targetB.transform);
		GameObject scoreHolder = Placeholders.With("ScoreHolder", upperLeft.transform, typeof(ScoreHolder));
		scoreHolder.GetComponent<ScoreHolder>().m_oScoreMesh = score;
		game.m_oScoreHolder = scoreHolder;
		game.m_oPowerUpsHud = Placeholders.With("PowerUpsHUD", lower.transform, typeof(PowerUpsHUD));
		game.m_oHordeManager = Placeholders.With("HordeManager", lower.transform, typeof(HordeManager));
		Placeholders.Fill(game);

		Scenes.Object("TouchListener", root).AddComponent<TouchListener>();
	}

	private static GameObject Anchor(string name, Transform camera, float x, float y)
	{
		GameObject anchor = Scenes.Object(name, camera, name);
		anchor.transform.position = new Vector3(x, y, 0);
		return anchor;
	}

	private static void Bar(string tag, Transform parent, float x, float y)
	{
		GameObject bar = Scenes.Object(tag, parent, tag);
		bar.transform.localPosition = new Vector3(x, y, 0);
		bar.AddComponent<ProgressBar>();
	}

	/// <summary>The fields whose placeholders must carry components, the array lengths, the fields left empty.</summary>
	private static void Tables()
	{
		Type[] animator = { typeof(tk2dSpriteAnimator) };
		foreach(string part in new[] { "Body", "Head", "Helmet", "Shield", "Weapon" })
		{
			Placeholders.Carriers["PlayerController.m_oPlayer" + part] = animator;
			Placeholders.Carriers["FriendLook.m_o" + part] = animator;
			Placeholders.Carriers["PlayerDummy.m_o" + part] = animator;
		}
		Placeholders.Carriers["EnemyController.m_oFetchParticles"] = new[] { typeof(tk2dParticleSystemFloor) };
		Placeholders.Carriers["HordeManager.m_oFriends"] = new[] { typeof(FriendLook) };
		Placeholders.ArrayLengths["HordeManager.m_oFriends"] = 7;
		Placeholders.Carriers["Jewel.m_oJewelBrightPrefab"] = new[] { typeof(tk2dSpriteAnimator), typeof(JewelBright) };
		Placeholders.Carriers["PausePanel.m_oPlayerDummy"] = new[] { typeof(PlayerDummy) };
		Placeholders.Carriers["EndPanel.m_oReanimatorHands"] = animator;
		Placeholders.ArrayLengths["EndPanel.m_oHearths"] = 10;
		Placeholders.Carriers["LoseMessage.m_oStanAdditional"] = animator;
		Placeholders.Carriers["ExpPanel.m_oLevelUpPointsLeft"] = new[] { typeof(CBFlicker) };
		Placeholders.Carriers["ExpPanel.m_oLevelUpPointsLeftText"] = new[] { typeof(CBFlicker) };
		// Made by GameController.Start (and the hero's death), never by the scene.
		Placeholders.LeftEmpty.Add("GameController.m_oWinPanel");
		Placeholders.LeftEmpty.Add("GameController.m_oCoinsPanel");
		Placeholders.LeftEmpty.Add("PlayerController.m_oDeadMan");
		Placeholders.LeftEmpty.Add("EndPanel.m_oDiamondsObject");
		Placeholders.LeftEmpty.Add("EndPanel.m_oEnergyObject");
	}

	/// <summary>Extra setup of the prefabs that the battle uses (called by Prefabs.RegisterAll).</summary>
	public static void RegisterPrefabs()
	{
		Tables();
		// A jewel's collider covers its board cell, so Physics.Raycast at a cell's screen point hits
		// it, and a drag meets no gap between two cells (a frame without a jewel under the finger
		// cancels the swap, GameController.cs:1571-1575).
		GameObject jewel = Prefabs.Register("Prefabs/Jewel", typeof(tk2dSpriteAnimator), typeof(Jewel));
		jewel.GetComponent<BoxCollider>().size = new Vector3(CELL, CELL, 1);

		Prefabs.Register("Prefabs/PausePanel", typeof(PausePanel)).tag = "PausePanel";
		Prefabs.Register("Prefabs/EndPanel", typeof(EndPanel)).tag = "EndPanel";
		Prefabs.Register("Prefabs/LoseMessage", typeof(LoseMessage));

		// The experience bar sits inside the panel and points back at it.
		GameObject exp = Prefabs.Register("Prefabs/ExpPanel", typeof(ExpPanel));
		ExpPanel panel = exp.GetComponent<ExpPanel>();
		LevelUpBar bar = Placeholders.New("LevelUpBar", panel.m_pPanel.transform).AddComponent<LevelUpBar>();
		bar.m_oExpPanel = exp;
		bar.m_oContinueButton = panel.m_oContinueButton;
		bar.m_oContinueText = panel.m_oContinueButtonText;
		Placeholders.Fill(bar);
	}
}
