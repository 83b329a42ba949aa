using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The prefabs that the game loads with Resources.Load("Prefabs/..."), each an object carrying the
/// game components that the code gets from its instance. Paths not listed here (and the Sound/...
/// clips) load as blank placeholders.
/// </summary>
public static class Prefabs
{
	/// <summary>
	/// The panels whose background takes the presses of the buttons on it (tk2d's press from children)
	/// and sends this method, which tells the map that the tap landed on the panel, so that the map's
	/// OnTap does not close it.
	/// </summary>
	public static readonly Dictionary<Type, string> Backgrounds = new Dictionary<Type, string>
	{
		{ typeof(ArmoryPanel), "TapOnArea" }, { typeof(PlayerPanel), "TapOnArea" }, { typeof(OptionsPanel), "ClickOnPanel" },
		{ typeof(RefillEnergyPanel), "ClickOnLayer" }, { typeof(PowerUpsPanel), "NoClose" }, { typeof(ShopPanel), "NoClose" },
		{ typeof(CoinsPanel), "NoClose" }, { typeof(DiamondsPanel), "NoClose" }, { typeof(KeysPanel), "NoClose" },
	};

	public static void RegisterAll()
	{
		Register("Prefabs/ArmoryPanel", typeof(ArmoryPanel));
		Register("Prefabs/CoinsPanel", typeof(CoinsPanel));
		Register("Prefabs/DiamondDisplay", typeof(DiamondDisplay));
		Register("Prefabs/DiamondsPanel", typeof(DiamondsPanel));
		Register("Prefabs/EndPanel", typeof(EndPanel)).tag = "EndPanel";
		Register("Prefabs/EnemyStats", typeof(EnemyStats));
		Register("Prefabs/EnergyDisplay", typeof(EnergyDisplay));
		Register("Prefabs/ExpPanel", typeof(ExpPanel));
		Register("Prefabs/FXAnimationPrefab", typeof(FXAnimationPrefab), typeof(tk2dSpriteAnimator));
		Register("Prefabs/FriendProfile", typeof(FriendProfile));
		Register("Prefabs/FriendSelectorDummy", typeof(FriendSelectorDummy));
		Register("Prefabs/FriendSelectorManager", typeof(FriendSelectorManager));
		Register("Prefabs/GiftItem", typeof(GiftItem));
		Register("Prefabs/InitMessage", typeof(InitMessage));
		Register("Prefabs/ItemBodySprite");
		Register("Prefabs/ItemSelectedChecker");
		Register("Prefabs/ItemSelectedCheckerBig");
		Register("Prefabs/Jewel", typeof(Jewel), typeof(tk2dSpriteAnimator));
		Register("Prefabs/JewelFXCombo", typeof(JewelFXComboController), typeof(tk2dSpriteAnimator));
		Register("Prefabs/JewelSmoke", typeof(JewelSmoke), typeof(tk2dSpriteAnimator));
		Register("Prefabs/KeysDisplay", typeof(KeysDisplay));
		Register("Prefabs/KeysPanel", typeof(KeysPanel));
		Register("Prefabs/Loading");
		Register("Prefabs/LoadingFail");
		Register("Prefabs/LoseMessage", typeof(LoseMessage));
		Register("Prefabs/MessageDisplay", typeof(MessageDisplay));
		Register("Prefabs/NewPriceDisplay", typeof(NewPriceDisplay));
		Register("Prefabs/OptionsPanel", typeof(OptionsPanel));
		Register("Prefabs/ParticlesPrefabs/BreakJewelParticles", typeof(tk2dParticleSystemLite));
		Register("Prefabs/ParticlesPrefabs/TouchMapParticles", typeof(tk2dParticleSystemLite));
		Register("Prefabs/PausePanel", typeof(PausePanel)).tag = "PausePanel";
		Register("Prefabs/PlayerMini", typeof(SmallHero), typeof(tk2dSpriteAnimator));
		Register("Prefabs/PlayerPanel", typeof(PlayerPanel));
		Register("Prefabs/PowerUpsPanel", typeof(PowerUpsPanel));
		Register("Prefabs/Pulse", typeof(Pulse));
		Register("Prefabs/PuzzleEquipmentLeft", typeof(PuzzleEquipmentLeft));
		Register("Prefabs/QuestionFacebook", typeof(QuestionFacebook));
		Register("Prefabs/QuestionQuest", typeof(QuestionQuest));
		Register("Prefabs/QuestionRestart", typeof(QuestionRestart));
		Register("Prefabs/RefillEnergyPanel", typeof(RefillEnergyPanel));
		Register("Prefabs/RewardChest", typeof(RewardChest));
		Register("Prefabs/ScoreFont", typeof(ScoreTextController));
		Register("Prefabs/ShopPanel", typeof(ShopPanel));
		Register("Prefabs/SignalArrow");
		Register("Prefabs/StageMapDot", typeof(tk2dParticleSystemLite));
		Register("Prefabs/StageMapPanel", typeof(StageMapPanel));
		Register("Prefabs/StatsText");
		Register("Prefabs/WinPanel", typeof(WinPanel));
		MapScene.RegisterPrefabs();
		BattleScene.RegisterPrefabs();
	}

	/// <summary>A prefab at the path carrying the placeholder's visual parts and the given components, filled.</summary>
	public static GameObject Register(string path, params Type[] components)
	{
		GameObject prefab = Resources.NewPrefab(path);
		Placeholders.AddVisuals(prefab);
		foreach(Type t in components) Placeholders.Fill(Placeholders.Get(prefab, t));
		return prefab;
	}
}
