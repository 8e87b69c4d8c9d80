using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the game as the example does: a fresh engine, the game's static fields back at
/// their start values, the example's scenes and prefabs. Standard error is kept in Errors.</summary>
static class Play
{
	public static StringWriter Errors;

	public static void Reset(int seed = 1)
	{
		Host.Reset();
		Random.InitState(seed);
		Errors = new StringWriter();
		System.Console.SetError(Errors);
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
		global::Game.Setup();
	}

	public static void Scene(string name, int seed = 1)
	{
		Reset(seed);
		Host.LoadScene(name);
	}

	/// <summary>The Game scene's main menu, then Start: returns the guardian once it has landed. The
	/// waves then run from the given tick (by default the code's quiet test mode). A saved value may
	/// be set first.</summary>
	public static GameObject Game(int player = 1, int timer = 1000000, string key = "CurrentPlayer", int value = 0)
	{
		Reset();
		PlayerPrefs.SetInt(key, value);
		PlayerPrefs.SetInt("CurrentPlayer", player);
		Host.LoadScene("Game");
		Host.Run(0.1f);
		Click("Start");
		Host.Run(2.1f);
		GameControl.enemyTimer = timer;
		return GameObject.FindGameObjectWithTag("Player");
	}

	public static GameObject Find(string name) { return GameObject.Find(name); }

	public static string Text(string name) { return Find(name).GetComponent<UILabel>().text; }

	public static int Count(string name) { return Host.SceneObjects().Count(go => go.name == name && go.activeInHierarchy); }

	public static T MainCamera<T>() where T : Component { return Find("Main Camera").GetComponent<T>(); }

	public static void Click(string name)
	{
		Assert.True(UICamera.Click(Find(name)), name);
		Host.Step();
	}

	/// <summary>A tap on a point of the world, then one frame.</summary>
	public static void Tap(float x, float y)
	{
		var screen = Camera.main.WorldToScreenPoint(new Vector3(x, y, 0));
		Host.Tap(screen.x, screen.y);
		Host.Step();
	}

	public static GameObject Spawn(string path, float x, float y)
	{
		return (GameObject)Object.Instantiate(Resources.Load<GameObject>(path), new Vector3(x, y, 0), Quaternion.identity);
	}

	/// <summary>A skill's hit area of the given tag, standing at a point.</summary>
	public static GameObject Skill(string tag, float x, float y, float radius = 0.5f)
	{
		var go = new GameObject("Test " + tag);
		go.tag = tag;
		go.transform.position = new Vector3(x, y, 0);
		go.AddComponent<CircleCollider2D>().radius = radius;
		return go;
	}
}
