/*
 * Each test starts a fresh game through Play, picks a guardian and sometimes a saved skill level,
 * then taps, clicks, spawns enemies and advances the host clock to check the dash, the kill score
 * and the skill buttons. Play.Game resets every static field it touches and leaves the waves at a
 * far tick unless a timer is given, so only spawned enemies take part. What the game does is read
 * back from component fields, label text, camera position, active clone counts and the sound names
 * the host collects.
 */
using UnityEngine;
using Xunit;

/// <summary>The dash, the score it earns, the guardians' skills.</summary>
public class GuardianTests
{
	[Fact]
	public void ATapDashesTowardItWithShieldAndAuraForTheRushTime()
	{
		var player = Play.Game();
		var control = player.GetComponent<PlayerControl>();
		// Play.Tap converts the world point to screen space and runs one frame, so the dash has
		// already started when these asserts run.
		Play.Tap(0, 0);
		Assert.True(control.shield);
		Assert.Equal(0.7f, player.GetComponent<CircleCollider2D>().radius);
		Assert.Equal(20, player.GetComponent<Rigidbody2D>().velocity.y, 1);
		Assert.Equal(1, Play.Count("RushGround(Clone)"));
		// After 0.3 seconds the rush is over: the shield is off, the collider is back to 0.1, the
		// body is stopped, and the y position rounds to 2.
		Host.Run(0.3f);
		Assert.False(control.shield);
		Assert.Equal(0.1f, player.GetComponent<CircleCollider2D>().radius);
		Assert.True(player.GetComponent<Rigidbody2D>().velocity == Vector2.zero);
		Assert.Equal(2, player.transform.position.y, 0);
		Assert.Contains("rush", Host.sounds);
	}

	[Fact]
	public void ATapBelowTheLineOnlyShowsTheTapEffect()
	{
		var player = Play.Game();
		// A tap at y -4.5 still spawns the tap effect but starts no rush, so the shield stays off.
		Play.Tap(0, -4.5f);
		Assert.False(player.GetComponent<PlayerControl>().shield);
		Assert.Equal(1, Play.Count("Tap(Clone)"));
		Assert.Equal(0, Play.Count("RushGround(Clone)"));
	}

	[Fact]
	public void WhileFrozenATapShakesAndSoundsIceInsteadOfDashing()
	{
		var player = Play.Game();
		var control = player.GetComponent<PlayerControl>();
		// One frame runs with freezingTime set before the tap, and one runs after it, so the shake
		// and the ice sound can show up.
		control.freezingTime = 1;
		Host.Step();
		Play.Tap(0, 0);
		Host.Step();
		Assert.False(control.shield);
		Assert.Contains("ice", Host.sounds);
		// The camera is shaking when it has left its rest point at (0, 0, -10).
		Assert.NotEqual(new Vector3(0, 0, -10), Play.Find("Main Camera").transform.position);
		// After one second of play the freeze is over, and the same tap starts a rush again.
		Host.Run(1);
		Play.Tap(0, 0);
		Assert.True(control.shield);
	}

	[Fact]
	public void AKillAddsItsPointsAndPulsesTheScoreLabel()
	{
		Play.Game(timer: 30);
		Play.Spawn("Enemy/Minion01", 0, -1);
		Play.Tap(0, 0);
		Host.Run(0.1f);
		Assert.Equal(1, GameControl.score);
		Assert.Equal("1", Play.Text("Score"));
		// The score label's scale moves away from one on a kill and is back to one 0.3 seconds
		// later.
		Assert.NotEqual(Vector3.one, Play.Find("Score").transform.localScale);
		Host.Run(0.3f);
		Assert.Equal(Vector3.one, Play.Find("Score").transform.localScale);
		// Play.Reset sends standard error to Errors, so this fails if an exception was logged.
		Assert.DoesNotContain("Exception", Play.Errors.ToString());
	}

	[Fact]
	public void GuardianOneHasNoSkillButton()
	{
		Play.Game(1);
		Assert.NotNull(Play.Find("No Skill"));
		Assert.Null(Play.Find("Skill 02"));
		Assert.Null(Play.Find("Skill Ice Demon"));
	}

	[Fact]
	public void ASkillButtonSpawnsItsSkillThenCoolsDown()
	{
		Play.Game(2);
		var button = Play.Find("Skill 02");
		var sprite = button.GetComponent<UISprite>();
		// A fill of 1 marks the skill as ready. Guardian 2 shows only its own button, so Skill 04
		// is absent.
		Assert.Equal(1, sprite.fillAmount);
		Assert.Null(Play.Find("Skill 04"));
		Play.Click("Skill 02");
		Host.Run(0.1f);
		Assert.NotNull(Play.Find("/Skill02(Clone)/Skill Area"));
		Assert.False(button.GetComponent<BoxCollider2D>().enabled);
		// With its collider off, the button ignores clicks.
		Assert.False(UICamera.Click(button));
		// The level 0 cooldown is 120 seconds: half filled at 60, then ready again with its
		// collider back on at 120.
		Host.Run(60);
		Assert.Equal(0.5f, sprite.fillAmount, 2);
		Host.Run(60);
		Assert.True(button.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(1, sprite.fillAmount);
	}

	[Theory]
	[InlineData(0, 120)]
	[InlineData(1, 115)]
	[InlineData(2, 110)]
	[InlineData(3, 105)]
	[InlineData(4, 100)]
	[InlineData(5, 90)]
	[InlineData(6, 80)]
	[InlineData(7, 70)]
	[InlineData(8, 60)]
	public void SkillLevelsShortenTheCooldown(int level, float cooldown)
	{
		// Play.Game writes the key before CurrentPlayer, so the Skill05 level is saved before the
		// scene loads. The cooldown drops by 5 seconds per level up to level 4, then by 10.
		Play.Game(5, key: "Skill05", value: level);
		Assert.Equal(cooldown, Play.Find("Skill 05").GetComponent<PlayerSkill>().setLv1Cooldown);
	}

	[Fact]
	public void GuardianThreesIceDemonFillsWithShieldKillsAndFires()
	{
		var player = Play.Game(3);
		var control = player.GetComponent<PlayerControl>();
		var gauge = Play.Find("Skill Ice Demon bg").GetComponent<UISprite>();
		Assert.Equal(12, control.setSkill03Lv1Count);
		control.shield = true;
		// With the shield on, the minion at (0, -3) is killed within two frames, giving the first
		// charge: 1/11 of the gauge.
		Play.Spawn("Enemy/Minion01", 0, -3);
		Host.Step();
		Host.Step();
		Assert.Equal(1 / 11f, gauge.fillAmount, 3);
		// Setting skillCollection before a frame adds one charge. After ten more the gauge is full
		// and 11 ready markers are active.
		for (int i = 0; i < 10; i++)
		{
			control.skillCollection = true;
			Host.Step();
		}
		Assert.Equal(1, gauge.fillAmount);
		Assert.Equal(11, Play.Count("Skill03Ready(Clone)"));
		// The next charge fires the Ice Demon: the gauge empties, Skill03 spawns and its sound
		// plays.
		control.skillCollection = true;
		Host.Step();
		Host.Step();
		Assert.Equal(0, gauge.fillAmount);
		Assert.NotNull(Play.Find("Skill03(Clone)"));
		Assert.Contains("skill03", Host.sounds);
	}

	[Fact]
	public void IceDemonLevelsLowerTheChargeCount()
	{
		// At level 8 the charge count falls from 12 to 4.
		Assert.Equal(4, Play.Game(3, key: "Skill03", value: 8).GetComponent<PlayerControl>().setSkill03Lv1Count);
	}
}
