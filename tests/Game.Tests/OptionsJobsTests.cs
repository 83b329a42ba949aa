using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The options panel's jobs on the map: open and close, music, sound effects, the five languages,
/// the tutorials, the credits and erasing all data. The toggles are saved at the game's next save;
/// a language change brings one, as closing the panel then reloads the map.
/// </summary>
public class OptionsJobsTests
{
	private static AudioSource[] Playing()
	{
		return Engine.SceneObjects().SelectMany(go => go.GetComponents<AudioSource>()).Where(a => a.isPlaying).ToArray();
	}

	private static void ToOptions(Game game)
	{
		game.NewHero();
		game.Run("press MapSceneController OptionsClick", "wait 1");
	}

	[Fact]
	public void OptionsPanelOpensAndCloses()
	{
		using(Game game = new Game())
		{
			ToOptions(game);
			Assert.Equal("Enable tutorials", ShopJobsTests.Text("m_oTutorialsText"));
			game.Run("press OptionsPanel exitOptionsPanel", "wait 1");
			Assert.Null(Device.Find("OptionsPanel"));
			game.Run("press MapSceneController OptionsClick", "wait 1", "press OptionsPanel exitOptionsPanel", "wait 1");
			Assert.Null(Device.Find("OptionsPanel"));
		}
	}

	[Fact]
	public void MusicTurnsOffAndOn()
	{
		using(Game game = new Game())
		{
			ToOptions(game);
			Assert.Contains(Playing(), a => a.loop);
			game.Run("press OptionsPanel ToggleSound");
			Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.SOUND_ENABLED));
			Assert.DoesNotContain(Playing(), a => a.loop);
			game.Run("press OptionsPanel ToggleSound");
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.SOUND_ENABLED));
			Assert.Contains(Playing(), a => a.loop && a.volume > 0);
		}
	}

	/// <summary>With effects off a click still plays, at volume 0.</summary>
	[Fact]
	public void SoundEffectsTurnOffAndOn()
	{
		using(Game game = new Game())
		{
			ToOptions(game);
			game.Run("press OptionsPanel ToggleFX");
			Assert.Equal(0, Game.Attrib(DEFS.ATTRIBS.FX_ENABLED));
			Assert.Contains(Playing(), a => !a.loop && a.volume == 0f);
			game.Run("press OptionsPanel ToggleFX");
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.FX_ENABLED));
			Assert.Contains(Playing(), a => !a.loop && a.volume > 0);
		}
	}

	/// <summary>The button marks all sixteen tutorials seen while one is left, and then shows them all again.</summary>
	[Fact]
	public void TutorialsTurnAllOffThenAllOn()
	{
		using(Game game = new Game())
		{
			ToOptions(game);
			DEFS.ATTRIBS[] aTutorials = Enumerable.Range((int)DEFS.ATTRIBS.TUT_MAP_HUD, 16).Select(i => (DEFS.ATTRIBS)i).ToArray();
			game.Run("press OptionsPanel EnableTutorials");
			Assert.All(aTutorials, t => Assert.Equal(1, Game.Attrib(t)));
			game.Run("press OptionsPanel EnableTutorials");
			Assert.All(aTutorials, t => Assert.Equal(0, Game.Attrib(t)));
		}
	}

	/// <summary>
	/// Each language sets its texts and its saved index; closing the panel reloads the map, which saves,
	/// so after a restart the last one (Russian) and the music and effects switched off are read back.
	/// </summary>
	[Fact]
	public void LanguagesChangeTheTextsAndAreKept()
	{
		using(Game game = new Game())
		{
			ToOptions(game);
			string[] aLanguages = { "English", "Spanish", "French", "German", "Russian" };
			string[] aTitles = { "Languages", "Lenguajes", "Langues", "Sprachen", "Языки" };
			for(int i = 0; i < 5; i++)
			{
				game.Run("press OptionsPanel Set" + aLanguages[i]);
				Assert.Equal(aTitles[i], ShopJobsTests.Text("m_oLanguagesText"));
				Assert.Equal(i, Game.Attrib(DEFS.ATTRIBS.LANGUAGE_SELECTED));
			}
			game.Run("press OptionsPanel ToggleSound", "press OptionsPanel ToggleFX", "press OptionsPanel exitOptionsPanel", "wait 2");
			Assert.Equal("уровня 1", ShopJobsTests.Text("m_oTextLevel"));

			game.Start();
			Assert.Equal(new[] { 4, 0, 0 }, new[] { Game.Attrib(DEFS.ATTRIBS.LANGUAGE_SELECTED), Game.Attrib(DEFS.ATTRIBS.SOUND_ENABLED),
				Game.Attrib(DEFS.ATTRIBS.FX_ENABLED) });
			game.Run("press MapSceneController BeginGame", "wait 1", "press HeroSelector FinishButton", "wait 3",
				"press MapSceneController OptionsClick", "wait 1");
			Assert.Equal("Языки", ShopJobsTests.Text("m_oLanguagesText"));
		}
	}

	/// <summary>The credits open, submit their achievement once, and the back button closes them.</summary>
	[Fact]
	public void CreditsOpenAndClose()
	{
		using(Game game = new Game())
		{
			ToOptions(game);
			game.Run("press OptionsPanel DisplayCredits", "wait 1");
			Assert.NotNull(Device.Find("m_oCreditsPanel"));
			Assert.True(PlayGameServices.TestIsUnlocked("ACHIEVEMENT_ID_CREDITS"));
			Assert.Equal(1, Game.Player.GetAchievementsDataValue(DEFS.ACHIEVEMENTS_LIST_DATA.HOH_CREDIT));
			game.Run("back", "wait 1");
			Assert.Null(Device.Find("m_oCreditsPanel"));
			Assert.NotNull(Device.Find("OptionsPanel"));
		}
	}

	/// <summary>Cancel keeps the player; confirm writes a new one, back to the title screen, also after a restart.</summary>
	[Fact]
	public void EraseAllDataAsksFirst()
	{
		using(Game game = new Game())
		{
			game.NewHero();
			game.Run("press MapSceneController ShopClick", "wait 1", "press ShopPanel ViewCoinVideo", "press MapSceneController OptionsClick",
				"wait 1", "press OptionsPanel ResetData", "wait 1");
			Assert.NotNull(Device.Find("m_oResetPanel"));
			game.Run("press OptionsPanel CancelDelete", "wait 1");
			Assert.Null(Device.Find("OptionsPanel"));
			Assert.Equal(200, Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS));

			game.Run("press MapSceneController OptionsClick", "wait 1", "press OptionsPanel ResetData", "wait 1",
				"press OptionsPanel AcceptDelete", "wait 2");
			Assert.NotNull(Device.Find("Logo"));
			game.Start();
			Assert.Equal(new[] { 100, 0 }, new[] { Game.Attrib(DEFS.ATTRIBS.PLAYER_COINS), Game.Attrib(DEFS.ATTRIBS.FIRST_QUESTION_FACEBOK) });
			Assert.Equal("Player", Game.Player.GetName());
		}
	}
}
