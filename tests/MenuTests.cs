/*
 * Tests the menu from the Game scene: the store cycles through guardians and levels a skill with
 * diamonds, time spent away advances the gift and ad timers, and the inspector switches clear the
 * save or start the waves at a chosen tick.
 */
using System;
using UnityEngine;
using Xunit;

/// <summary>The store panel, the gift and ad timers, the inspector switches.</summary>
public class MenuTests
{
	[Fact]
	public void TheStoreShowsGuardiansInTurnAndLevelsTheirSkillWithTheWallet()
	{
		Play.Scene("Game");
		// These values are saved after the load but before any frame runs.
		PlayerPrefs.SetInt("Diamond", 1500);
		PlayerPrefs.SetInt("Score03", 250);
		PlayerPrefs.SetInt("Player03Trophy", 1);
		Host.Run(0.1f);
		Play.Click("Store");
		Host.Run(0.1f);
		Assert.Null(Play.Find("Main Panel"));
		Assert.Equal("Guardian 01\nSkill Lv 0\nBest 0\nTrophy 0", Play.Text("Guardian"));
		for (int n = 2; n <= 6; n++)
		{
			Play.Click("Guardian");
			Assert.Equal(n, PlayerPrefs.GetInt("CurrentPlayer"));
			if (n == 3)
				Assert.Equal("Guardian 03\nSkill Lv 0\nBest 250\nTrophy 1", Play.Text("Guardian"));
		}
		// After guardian 6, the next click wraps back to 1. The click after that selects guardian
		// 2 for the level up.
		Play.Click("Guardian");
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayer"));
		Play.Click("Guardian");
		// Level 0 to 1 costs 1000 diamonds: 1500 becomes 500.
		Play.Click("Level Up");
		Assert.Equal(1, PlayerPrefs.GetInt("Skill02"));
		Assert.Equal(500, PlayerPrefs.GetInt("Diamond"));
		Assert.Equal("Guardian 02\nSkill Lv 1\nBest 0\nTrophy 0", Play.Text("Guardian"));
		Play.Click("Store");
		Assert.Null(Play.Find("Store Panel"));
		Assert.NotNull(Play.Find("Main Panel"));
	}

	/// <summary>
	/// LastTime is set five extra seconds back, so exactly the given number of whole minutes has
	/// passed.
	/// </summary>
	static void Away(int minutes, int gift, int ads)
	{
		Play.Reset();
		PlayerPrefs.SetString("LastTime", DateTime.Now.AddMinutes(-minutes).AddSeconds(-5).ToString());
		PlayerPrefs.SetInt("GiftTimeMin", gift);
		PlayerPrefs.SetInt("RewardedAdsTimeMin", ads);
		Host.LoadScene("Game");
		Host.Run(0.1f);
	}

	[Fact]
	public void MinutesAwayCountTowardTheGiftAndTheAdAndAreSavedOnQuit()
	{
		// 15 minutes away plus 10 already saved leaves a 35-minute gift wait (60 − 25) and a
		// 2-minute ad wait (20 − 18).
		Away(15, 10, 3);
		Assert.Equal("35 min", Play.Text("Gift Time"));
		Assert.Equal("2 min", Play.Text("Ads Time"));
		// Two more minutes bring the gift wait to 33. The ad unlocks and its wait resets to 20. On
		// quit, the saved gift time is 27 elapsed minutes.
		Host.Run(120);
		Assert.Equal("33 min", Play.Text("Gift Time"));
		Assert.True(GameControl.rewardedAdsUnlock);
		Assert.Equal("20 min", Play.Text("Ads Time"));
		Application.Quit();
		Assert.Equal(27, PlayerPrefs.GetInt("GiftTimeMin"));
		Assert.Equal(0, PlayerPrefs.GetInt("YouHaveGift"));
		Assert.Equal(1, PlayerPrefs.GetInt("RewardedAdsUnlock"));
	}

	[Fact]
	public void AnHourAwayGrantsTheGiftAndTheAd()
	{
		Away(60, 10, 3);
		Assert.True(GameControl.youHaveGift);
		Assert.True(GameControl.rewardedAdsUnlock);
		Assert.Equal("60 min", Play.Text("Gift Time"));
	}

	[Fact]
	public void SaveClearWipesTheSave()
	{
		Play.Reset();
		PlayerPrefs.SetInt("HighestScore", 9);
		PlayerPrefs.SetInt("CurrentPlayer", 4);
		Host.LoadScene("Game");
		// The switch is set before the first frame, so the clear happens on startup. It resets the
		// high score and the current player back to 1.
		Play.MainCamera<GameControl>().setSaveClear = true;
		Host.Run(0.1f);
		Assert.Equal("0", Play.Text("Highest Score"));
		Assert.Equal(1, PlayerPrefs.GetInt("CurrentPlayer"));
	}

	[Fact]
	public void TestTimerStartsTheWavesAtThatTick()
	{
		Play.Scene("Game");
		Play.MainCamera<GameControl>().setTestTimer = 300;
		Host.Run(0.1f);
		Play.Click("Start");
		Host.Run(3);
		// Three seconds after Start, the wave tick is at 300 or one past it.
		Assert.InRange(GameControl.enemyTimer, 300, 301);
	}
}
