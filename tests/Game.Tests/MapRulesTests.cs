using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>The rules the map's jobs rest on: stars, star gates, the lives' clock, level points, unlocks, gear.</summary>
public class MapRulesTests
{
	[Fact]
	public void StarsComeFromTheMovesAgainstEachStageRecord()
	{
		using(Game game = new Game())
		{
			// Stages 1 to 4 have a record of 10 moves: up to 10 gives 3 stars, 20 gives 2, 30 gives 1, more none.
			MapJobsTests.Played(game, 4, moves: n => n < 4 ? 10 * n : 31);
			Assert.Equal(6, StarsAccess.CountStars());
			game.Run("press Stage3", "wait 1.5");
			StageMapPanel stage = Game.Component<StageMapPanel>("StageMapPanel");
			Assert.True(stage.m_oStar1.activeSelf);
			Assert.False(stage.m_oStar2.activeSelf);
			game.Run("press Stage4", "wait 1.5");
			Assert.False(stage.m_oStar1.activeSelf);
		}
	}

	[Fact]
	public void StarGateOpensAtTheStarsRequired()
	{
		using(Game game = new Game())
		{
			// Two stars on stages 1 to 19 and one on stage 20 (record 12): 39 of the 40 that stage 21 asks.
			MapJobsTests.Played(game, 20, moves: n => n < 20 ? 20 : 30);
			Assert.Contains("text=\"39\"", game.Run("press Stage21", "wait 1", "show StarsAccess"));
			Assert.Null(Device.Find("StageMapPanel"));
			game.Run("press StarsAccess CloseWindow", "wait 1");
			// A better result on stage 20 (two stars): 40.
			Game.Player.SetLevelStatsValue(20, 20);
			game.Run("press Stage21", "wait 1.5");
			Assert.Null(Device.Find("StarsAccess"));
			Assert.NotNull(Device.Find("StageMapPanel"));
		}
	}

	[Fact]
	public void LivesClockStartsAtTheFirstLossAndGivesAHeartEveryTwentyMinutes()
	{
		using(Game game = new Game())
		{
			MapJobsTests.Played(game, 1);
			TimeController.loseEnergy(2);
			Assert.True(TimeController.GetIsTimeStored());
			Assert.InRange(TimeController.GetSecondsUntilNextHeartRecovered(), 1199, 1200);
			// A later loss keeps the clock running.
			TimeController.SaveDateTime(DateTime.Now.AddSeconds(-600));
			TimeController.loseEnergy(1);
			Assert.InRange(TimeController.GetSecondsUntilNextHeartRecovered(), 599, 600);
			// No fewer than none.
			TimeController.loseEnergy(50);
			Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
			// 2500 s: two whole hearts; the clock moves on by 2400 s, keeping the 100 s towards the third.
			TimeController.SaveDateTime(DateTime.Now.AddSeconds(-2500));
			Assert.Equal(2, TimeController.GetNumOfHeartsRecovered());
			Assert.InRange(TimeController.GetSecondsUntilNextHeartRecovered(), 1099, 1100);
			// No more than the limit.
			TimeController.RecoverEnergy(15, false);
			Assert.Equal(10, Game.Attrib(DEFS.ATTRIBS.PLAYER_ENERGY));
		}
	}

	[Fact]
	public void LevelPointsAreSpentOnlyWhileSomeAreLeft()
	{
		using(Game game = new Game())
		{
			MapJobsTests.Played(game, 1, also: p => p.SetAttribValue(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS, 1));
			game.Run("press TopLeftHud", "wait 1", "press PlayerPanel LevelUpHealth", "press PlayerPanel LevelUpAttack");
			Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.PLAYER_LEVEL_POINTS));
			Assert.Equal(3, Game.Attrib(DEFS.ATTRIBS.PLAYER_HEALTH_LEVEL));
			Assert.Equal(25, Game.Attrib(DEFS.ATTRIBS.PLAYER_HEALTH_QUANTITY));
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.PLAYER_ATTACK_LEVEL));
			// With none left the buttons take no more taps.
			Assert.False(Game.Component<PlayerPanel>("PlayerPanel").m_oAttackGraphic.GetComponent<tk2dUIItem>().enabled);
		}
	}

	[Fact]
	public void PowerUpsAndSlotsLockedByLevelAreNotTaken()
	{
		using(Game game = new Game())
		{
			MapJobsTests.Played(game, 1);
			game.Run("press TopLeftHud", "wait 1", "press PlayerPanel DisplayPowerUps", "wait 1");
			Assert.Contains("Unlocked at level 7", game.Run("press PowerUpsPanel ActionPlayer2", "show m_oTextDisplayed"));
			Assert.Equal((int)PowerUpsDefinitions.POWERUPS_DATA.PU_HEAL,
				Game.Player.GetPowerUpValue(PowerUpsDefinitions.POWERUPS_DATA.PU_SELECTED_1));
			Assert.Contains("Available at Level 10", game.Run("press PowerUpsPanel Player2", "show m_oTextDisplayed"));
		}
	}

	[Fact]
	public void ElementSignsCountTheWornElementSkills()
	{
		using(Game game = new Game())
		{
			// The starting gear (counted by PlayerData under MOD_ELEMENT_*, the same slots) has no element.
			MapJobsTests.Played(game, 1, also: MapJobsTests.OwnArmor9AndWeapon3);
			Assert.Equal(0, Game.Player.GetModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED));
			game.Run("press TopLeftHud", "wait 1", "press ButtonArmory", "wait 1", "press ArmoryPanel NButton09");
			Assert.Equal(1, Game.Player.GetModValue(DEFS.MODIFICABLE_TYPES.MOD_ELEMENT_FIRE));
			game.Run("press ArmoryPanel NButton01");
			Assert.Equal(0, Game.Player.GetModValue(DEFS.MODIFICABLE_TYPES.FIRE_EQUIPED));
			Assert.Equal("ElementSignFireOff", MapJobsTests.Sprite("m_oFireSprite"));
		}
	}

	[Fact]
	public void RandomFriendNamesIncludeTheLastName()
	{
		HashSet<string> names = new HashSet<string>();
		UnityEngine.Random.seed = 9;
		for(int i = 0; i < 400; i++) names.Add(Helpers.GetRandomName());
		Assert.Equal(8, names.Count);
		Assert.Contains("Dario", names);
	}
}
