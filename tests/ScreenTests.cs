/*
 * Checks the audio fade and the one-sound-per-frame rule, the camera shake and its return to rest,
 * the end of slow motion, and the play timer's minutes:seconds label.
 */
using UnityEngine;
using Xunit;

/// <summary>Music and sound, the camera's feedback, the play timer.</summary>
public class ScreenTests
{
	[Fact]
	public void MusicFadesOutAndBackInAndOneSoundPlaysAFrame()
	{
		Play.Scene("Game");
		Host.Run(1.1f);
		var source = Play.MainCamera<AudioSource>();
		Assert.Equal("Main BGM", source.clip.name);
		Assert.Equal(1, source.volume);
		// Turning audio off fades the volume over about a second, about half at 0.5 seconds and 0
		// by 1.1. Turning it back on restores it.
		MusicControl.audioOFF = true;
		Host.Run(0.5f);
		Assert.InRange(source.volume, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.Equal(0, source.volume);
		MusicControl.audioOFF = false;
		Host.Run(1.1f);
		Assert.Equal(1, source.volume);
		Host.sounds.Clear();
		// Two requests in one frame leave only the last, so only "boom" plays.
		MusicControl.seCall = 2;
		MusicControl.seCall = 3;
		Host.Step();
		Host.Step();
		Assert.Equal(new[] { "boom" }, Host.sounds);
	}

	[Fact]
	public void AShakeMovesTheCameraThatComesBackToRestAndSlowMotionEnds()
	{
		Play.Scene("Game");
		Host.Run(0.1f);
		var cam = Play.Find("Main Camera").transform;
		FeedbackControl.shakeCamera = 3;
		Host.Run(0.1f);
		Assert.NotEqual(new Vector3(0, 0, -10), cam.position);
		Host.Run(0.5f);
		// Moving the camera off its rest point: it is back at (0, 0, -10) within 0.35 seconds.
		cam.position = new Vector3(1, 0, -10);
		Host.Run(0.35f);
		Assert.Equal(new Vector3(0, 0, -10), cam.position);
		// A time scale of 0.25 still holds after 0.9 seconds and is back to 1 by 1.2.
		Time.timeScale = 0.25f;
		Host.Run(0.9f);
		Assert.Equal(0.25f, Time.timeScale);
		Host.Run(0.3f);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ThePlayTimerShowsMinutesAndSeconds()
	{
		Play.Scene("Game");
		// The timer label comes from the UI Game prefab. Minutes and seconds are two-digit, so 605
		// seconds reads 10:05.
		Object.Instantiate(Resources.Load<GameObject>("Others/UI Game"), Vector3.zero, Quaternion.identity);
		Host.Run(9.5f);
		Assert.Equal("00:09", Play.Text("Timer"));
		Host.Run(56);
		Assert.Equal("01:05", Play.Text("Timer"));
		Host.Run(540);
		Assert.Equal("10:05", Play.Text("Timer"));
		Host.Run(5);
		Assert.Equal("10:10", Play.Text("Timer"));
	}
}
