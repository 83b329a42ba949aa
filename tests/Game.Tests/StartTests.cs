using UnityEngine;
using Xunit;

/// <summary>The start: the title screen, and past it to the map.</summary>
public class StartTests
{
	[Fact]
	public void TitleScreenGoesToTheMapAndTheHeroSelector()
	{
		using(Game game = new Game())
		{
			Assert.False(DataCache.GAME_STARTED);
			Assert.Contains("Logo", game.Run("show"));
			game.Run("press MapSceneController BeginGame", "wait 1");
			// The first run asks about Facebook before anything else.
			game.Run("press QuestionFacebook CancelFacebook", "wait 2");
			Assert.Equal(1, Game.Attrib(DEFS.ATTRIBS.FIRST_QUESTION_FACEBOK));
			Assert.NotNull(Device.Find("HeroSelector"));
			Assert.Null(Device.Find("Logo"));
		}
	}
}
