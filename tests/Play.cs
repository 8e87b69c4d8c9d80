using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the example does: a fresh engine, the game's static fields back at
/// their start values, the example's scenes and prefabs.</summary>
static class Play
{
	public static void Scene(string name, int seed = 1)
	{
		Host.Reset();
		Random.InitState(seed);
		GameControl.score = GameControl.getDiamond = 0;
		GameControl.enemyTimer = -1;
		GameControl.crystalHP = 1;
		GameControl.allMinionIsDead = GameControl.youHaveGift = GameControl.rewardedAdsUnlock = false;
		GameControl.giftTimeMin = GameControl.rewardedAdsTimeMin = 0;
		MusicControl.playerAudioOFF = MusicControl.audioOFF = false;
		MusicControl.seCall = MusicControl.bgmCall = 0;
		FeedbackControl.shakeCamera = 0;
		FeedbackControl.scoreFeedback = false;
		AndroidBackButton.backButtonLock = false;
		Game.Setup();
		Host.LoadScene(name);
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	public static void Click(string name)
	{
		Assert.True(UICamera.Click(Find(name)), name);
		Host.Step();
	}
}
