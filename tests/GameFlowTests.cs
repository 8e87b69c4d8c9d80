/*
 * Drives whole screens through the host: loading the Game scene, clicking named buttons with
 * Play.Click and pressing the back key. A run is ended by setting GameControl.crystalHP to 0 or by
 * letting a minion reach the crystal. Assertions read which UI clones exist, label texts, the main
 * camera's music clip, Time.timeScale and the values left in PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Starting a game, the game over screen, back to the main menu, the back key.</summary>
public class GameFlowTests
{
	[Fact]
	public void StartFadesThenSwapsTheMenuForTheGameScreenAndTheGuardianComesDown()
	{
		// Reset and a direct scene load are used instead of Play.Game, so the menu's own Start
		// path runs. CurrentPlayer is set to 2 first, so the guardian must be Player02(Clone).
		Play.Reset();
		PlayerPrefs.SetInt("CurrentPlayer", 2);
		Host.LoadScene("Game");
		Host.Run(0.1f);
		Play.Click("Start");
		// A second click right after the first must make UICamera.Click return false.
		Assert.False(UICamera.Click(Play.Find("Start")));
		Assert.True(MusicControl.audioOFF);
		Assert.True(Play.Find("Opening01").GetComponent<TweenAlpha>().enabled);
		Assert.NotNull(Play.Find("UI Main(Clone)"));
		Host.Run(1.1f);
		Assert.Null(Play.Find("UI Main(Clone)"));
		Assert.Null(Play.Find("Title Random(Clone)"));
		Assert.Equal("0", Play.Text("/UI Root/UI Game(Clone)/Score"));
		Assert.Equal("0", Play.Text("/UI Root/UI Game(Clone)/Diamond Label"));
		var player = GameObject.FindGameObjectWithTag("Player");
		Assert.Equal("Player02(Clone)", player.name);
		Assert.True(player.transform.position.y > 0);
		Assert.Equal("Game BGM", Play.MainCamera<AudioSource>().clip.name);
		Host.Run(1);
		// About 2.2 s after Start the guardian must have come down to y -3, with its collider on
		// and its TweenPosition removed.
		Assert.Equal(-3f, player.transform.position.y, 1);
		Assert.True(player.GetComponent<CircleCollider2D>().enabled);
		Assert.Null(player.GetComponent<TweenPosition>());
		Assert.NotNull(Play.Find("Debut 02"));
		Assert.DoesNotContain("Exception", Play.Errors.ToString());
	}

	[Fact]
	public void AHitBreaksTheCrystalInSlowMotionThenTheGameOverScreenShowsTheRun()
	{
		Play.Game();
		PlayerPrefs.SetInt("Diamond", 100);
		GameControl.score = 700;
		GameControl.getDiamond = 5;
		Play.Spawn("Enemy/Minion01", 0, -2.6f);
		Host.Run(0.2f);
		Assert.Equal(0.25f, Time.timeScale);
		// 701 is the preset 700 plus 1 for the minion that hit the crystal.
		Assert.Equal(701, GameControl.score);
		Host.Run(1.5f);
		Assert.Null(Play.Find("Crystal"));
		Assert.NotNull(Play.Find("Crystal Broken"));
		Assert.Equal("701", Play.Text("Final Score"));
		Assert.NotNull(Play.Find("New"));
		Assert.NotNull(Play.Find("Trophy 02"));
		Assert.Equal("Awesome !", Play.Text("Epilogue"));
		Assert.Equal(701, PlayerPrefs.GetInt("HighestScore"));
		Assert.Equal(701, PlayerPrefs.GetInt("Score01"));
		Assert.Equal(2, PlayerPrefs.GetInt("Player01Trophy"));
		// 105 (+5) is the saved 100 plus the 5 set as collected this run, and the new total must
		// also be saved.
		Assert.Equal("105 (+5)", Play.Text("Diamond Total"));
		Assert.Equal(105, PlayerPrefs.GetInt("Diamond"));
		Assert.Equal("Game Over BGM", Play.MainCamera<AudioSource>().clip.name);
	}

	[Theory]
	[InlineData(300, 0, "Are you a guardian ?!")]
	[InlineData(301, 1, "Not bad !")]
	[InlineData(999, 2, "Awesome !")]
	[InlineData(1000, 3, "Wow ! You are Legend !")]
	public void TrophyBands(int score, int trophy, string epilogue)
	{
		// Going by the rows, 300 still gives trophy 0, 301 gives 1, 999 gives 2 and 1000 gives 3.
		Play.Game();
		GameControl.score = score;
		GameControl.crystalHP = 0;
		Host.Run(1.5f);
		Assert.Equal(trophy, PlayerPrefs.GetInt("Player01Trophy"));
		// Sums the numbers of the Trophy 01 to 03 objects that exist. Trophy 0 means none is
		// shown, while 3 is met by Trophy 03 alone or by 01 and 02 together.
		Assert.Equal(trophy, Enumerable.Range(1, 3).Sum(n => Play.Find("Trophy 0" + n) != null ? n : 0));
		Assert.Equal(epilogue, Play.Text("Epilogue"));
	}

	[Fact]
	public void ALowerRunKeepsTheBestScoreAndTrophy()
	{
		Play.Game();
		// A saved best of 2000 and trophy 3 must survive a 400 run. No New mark appears, and
		// Trophy 01 still shows for this run's own band.
		PlayerPrefs.SetInt("HighestScore", 2000);
		PlayerPrefs.SetInt("Score01", 2000);
		PlayerPrefs.SetInt("Player01Trophy", 3);
		GameControl.score = 400;
		GameControl.crystalHP = 0;
		Host.Run(1.5f);
		Assert.Null(Play.Find("New"));
		Assert.NotNull(Play.Find("Trophy 01"));
		Assert.Equal(2000, PlayerPrefs.GetInt("HighestScore"));
		Assert.Equal(2000, PlayerPrefs.GetInt("Score01"));
		Assert.Equal(3, PlayerPrefs.GetInt("Player01Trophy"));
	}

	[Theory]
	[InlineData("English", "Are you a guardian ?!")]
	[InlineData("Traditional", "你真的是守護者嗎 ?!")]
	[InlineData("Simplified", "你真的是守护者吗 ?!")]
	public void TheLanguageButtonsChangeTheEpilogue(string button, string epilogue)
	{
		Play.Scene("Game");
		Host.Run(0.1f);
		// Simplified is clicked first, so each row's button must switch the language away from it;
		// the English row checks the switch back.
		Play.Click("Simplified");
		Play.Click(button);
		Play.Click("Start");
		Host.Run(1.1f);
		GameControl.crystalHP = 0;
		Host.Run(1.5f);
		Assert.Equal(epilogue, Play.Text("Epilogue"));
	}

	[Fact]
	public void BackReturnsToTheMenuAndTheNextGameHasOneGuardian()
	{
		Play.Game(timer: 30);
		GameControl.crystalHP = 0;
		Host.Run(1.5f);
		Play.Click("Back");
		Host.Run(1.1f);
		Assert.NotNull(Play.Find("/UI Main(Clone)/Main Panel/Start"));
		Assert.Null(Play.Find("UI Game Over(Clone)"));
		Assert.Null(Play.Find("UI Game(Clone)"));
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
		Assert.NotNull(Play.Find("Crystal"));
		Assert.Equal("Main BGM", Play.MainCamera<AudioSource>().clip.name);
		Play.Click("Start");
		Host.Run(1.1f);
		// Counts every scene object tagged Player: a second Start after Back must leave exactly
		// one guardian.
		Assert.Single(Host.SceneObjects(), go => go.tag == "Player");
	}

	[Fact]
	public void TheBackKeyOpensOneDialogThatPausesAndLocksUntilContinue()
	{
		Play.Game();
		Host.PressKey(KeyCode.Escape);
		Host.Run(1.2f);
		Assert.Equal(1, Play.Count("UI Quit(Clone)"));
		Assert.Equal(0, Time.timeScale);
		Assert.True(AndroidBackButton.backButtonLock);
		Assert.Equal(0, Play.MainCamera<AudioSource>().volume, 2);
		// A second press while the dialog is open must not add another dialog.
		Host.PressKey(KeyCode.Escape);
		Host.Step();
		Assert.Equal(1, Play.Count("UI Quit(Clone)"));

		// Continue must restore time scale 1, release the back-button lock and turn the audio flag
		// back on.
		Play.Click("Continue");
		Assert.Equal(1, Time.timeScale);
		Assert.False(AndroidBackButton.backButtonLock);
		Assert.False(MusicControl.audioOFF);

		// With the dialog destroyed by hand and the lock set again, a press must open nothing, so
		// the lock alone blocks the key.
		Object.Destroy(Play.Find("UI Quit(Clone)"));
		AndroidBackButton.backButtonLock = true;
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.1f);
		Assert.Equal(0, Play.Count("UI Quit(Clone)"));
	}

	[Fact]
	public void QuitFromTheDialogQuitsAndSaves()
	{
		Play.Game();
		Host.PressKey(KeyCode.Escape);
		Host.Run(0.1f);
		// Quit from the dialog must set Host.quit at once and leave a non-empty LastTime in
		// PlayerPrefs.
		Play.Click("Quit");
		Assert.True(Host.quit);
		Assert.NotEqual("", PlayerPrefs.GetString("LastTime"));
	}
}
