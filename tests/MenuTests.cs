/*
 * drives the menu, credits, intro, loading and game-over screens through Play, which finds a
 * button by its text in the printed screen, clicks its middle and returns the next screen as text.
 * Assertions search that text for "button", "label" and "texture" lines and for the "== name"
 * heading of the current scene. Each test starts with Play.Start, which clears the host scene,
 * errors and quit flag and seeds Random with 7, so no test depends on another.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void PlayChoosesTheDifficultyAndBackReturns()
	{
		Play.Start();
		Assert.Contains("\"HARD\"", Play.Click("PLAY"));
		// after BACK the difficulty buttons are no longer drawn.
		Assert.DoesNotContain("\"HARD\"", Play.Click("BACK"));
		Play.Click("PLAY");
		Assert.Contains("== intro", Play.Click("HARD"));
		// the chosen difficulty is kept on the scene shifter: HARD is 2 here and MEDIUM is 1 in
		// the loading test.
		Assert.Equal(2, Play.Shifter().difficulty);
	}

	[Fact]
	public void HowToPagesThroughItsPages()
	{
		Play.Start();
		Assert.Contains("1/4: Move along the tables", Play.Click("HOW TO"));
		// on the first page the only unlabeled button moves forward.
		Assert.Contains("texture \"help picture 2\"", Play.Click(""));
		// from page 2 on there are two unlabeled buttons: the second moves forward and the first
		// goes back, as the next click shows.
		Assert.Contains("3/4: Hold POWER", Play.Click("", 1));
		Assert.Contains("2/4: Toppings", Play.Click(""));
		Assert.Contains("\"PLAY\"", Play.Click("BACK"));
	}

	[Fact]
	public void CreditsShowTheScreensThenTheMenu()
	{
		Play.Start();
		Play.Click("CREDITS");
		// the waits add up: THE END at 0.5 s, SCREEN 1 at 1.5 s, SCREEN 10 at 19.5 s, YOU at 21.5
		// s and the menu at 26.5 s.
		Assert.Contains("label \"THE END\"", Play.Run("wait 0.5"));
		Assert.Contains("label \"SCREEN 1\"", Play.Run("wait 1"));
		Assert.Contains("label \"SCREEN 10\"", Play.Run("wait 18"));
		Assert.Contains("label \"YOU\"", Play.Run("wait 2"));
		Assert.Contains("== menu", Play.Run("wait 5"));
		Play.Click("CREDITS");
		Play.Run("wait 2");
		// a click in the middle of the 800x600 screen leaves the credits early.
		Assert.Contains("== menu", Play.Run("click 400 300"));
	}

	[Fact]
	public void QuitEndsTheProgram()
	{
		Play.Start();
		Play.Click("QUIT");
		Assert.True(Host.quit);
	}

	[Fact]
	public void IntroTellsItsStoryThenTheGameStarts()
	{
		Play.Start();
		Play.Click("PLAY");
		Play.Click("EASY");
		// the story lines appear at 1, 4 and 13 s, and the game at 17 s.
		Assert.Contains("label \"In a fierce and desperate competition", Play.Run("wait 1"));
		Assert.Contains("label \"You hired a hitman", Play.Run("wait 3"));
		Assert.Contains("label \"Earn the money", Play.Run("wait 9"));
		Assert.Contains("== game", Play.Run("wait 4"));
		Assert.NotNull(GameObject.Find("Asiakkaat"));
	}

	[Fact]
	public void AClickSkipsTheIntro()
	{
		Play.Start();
		Play.Click("PLAY");
		Play.Click("EASY");
		Play.Run("wait 1");
		Assert.Contains("== game", Play.Run("click 400 300"));
	}

	[Fact]
	public void OneSceneShifterIsKeptAndFadesWhileALevelLoads()
	{
		Play.Start();
		SceneShifter shifter = Play.Shifter();
		Play.Click("PLAY");
		string loading = Play.Click("MEDIUM");
		Assert.Contains("texture \"fade\" at 0,0 800x600", loading);
		Assert.Contains("label \"LOADING...\"", loading);
		Play.Run("wait 1");
		Assert.Same(shifter, Play.Shifter());
		// Start resets SceneShifter.created, so exactly one shifter exists after the load.
		Assert.Single(Host.scene, o => o.name == "sceneShifter");
		Assert.Equal(1, shifter.difficulty);
	}

	[Fact]
	public void GameOverOffersTryAgainAfterThreeSeconds()
	{
		Play.Start();
		Application.LoadLevel("lose");
		string screen = Play.Run("wait 1");
		Assert.Contains("label \"GAME OVER\"", screen);
		// TRY AGAIN is not drawn yet at 1 s but appears by 3.5 s.
		Assert.DoesNotContain("TRY AGAIN", screen);
		Play.Run("wait 2.5");
		Assert.Contains("== game", Play.Click("TRY AGAIN"));
		Application.LoadLevel("lose");
		Play.Run("wait 3.5");
		Play.Click("QUIT");
		// unlike the main menu, QUIT on this screen leads back to the menu.
		Assert.Contains("== menu", Play.Run("wait 0.1"));
	}
}
