/*
 * Checks the wave schedule and single enemies in a started game. Each test either starts the wave
 * counter just below the tick it examines or spawns an enemy by hand, then steps or runs the host.
 * It then counts clones by name and reads velocities, positions, score, the guardian's freezing
 * time and the time scale. Contact with the guardian is made by turning on the PlayerControl
 * shield and moving the player onto the enemy, and damage by firing a skill with Play.Skill.
 */
using UnityEngine;
using Xunit;

/// <summary>The wave schedule, each minion's behaviour and the three bosses.</summary>
public class EnemyTests
{
	static Vector2 Velocity(GameObject go) { return go.GetComponent<Rigidbody2D>().velocity; }

	/// <summary>
	/// Steps one host frame at a time, with no time limit, until GameControl.enemyTimer reaches the
	/// tick. The assertions that follow therefore run on the first frame that tick is seen, not
	/// after a fixed time.
	/// </summary>
	static void StepUntilTick(int tick)
	{
		while (GameControl.enemyTimer < tick)
			Host.Step();
	}

	[Fact]
	public void TheFirstWaveSendsAMinionStraightAtTheCrystal()
	{
		Play.Game(timer: 0);
		Host.Run(3.9f);
		Assert.Equal(0, Play.Count("Minion01(Clone)"));
		Host.Run(0.2f);
		var minion = Play.Find("Minion01(Clone)");
		// The minion should be absent at 3.9 s and present by 4.1 s. Its velocity must be the unit
		// direction from its spawn point to (0, -4, 0) times 1.5, compared to three decimals.
		var toCrystal = (new Vector3(0, -4, 0) - minion.transform.position).normalized;
		Assert.Equal(toCrystal.x * 1.5f, Velocity(minion).x, 3);
		Assert.Equal(toCrystal.y * 1.5f, Velocity(minion).y, 3);
	}

	[Fact]
	public void Tick300SpawnsTwoKindsAtOnce()
	{
		Play.Game(timer: 295);
		StepUntilTick(300);
		Assert.Equal(1, Play.Count("Minion01(Clone)"));
		Assert.Equal(1, Play.Count("Minion02(Clone)"));
	}

	[Fact]
	public void Boss01ComesAfterTheWaveIsClearedAndTheWavesResumeWhenItDies()
	{
		Play.Game(timer: 1225);
		// The hand-placed Minion01 keeps the wave uncleared. By the frame after tick 1229 it must
		// be dead with one point scored, and only then is the boss looked for.
		Play.Spawn("Enemy/Minion01", 0, 3);
		StepUntilTick(1229);
		Host.Step();
		Assert.Equal(0, Play.Count("Minion01(Clone)"));
		Assert.Equal(1, GameControl.score);
		Host.Run(0.2f);
		var boss = Play.Find("boss01(Clone)");
		Assert.Equal(new Vector3(0, 4, 0), boss.transform.position);
		Assert.NotNull(Play.Find("/boss01(Clone)/Protected Area"));
		// For the next 2.1 s the timer must stay at 1230, so the counter waits while the boss
		// lives; the boss must also have made five Boss01Attack clones by then.
		Host.Run(2.1f);
		Assert.Equal(1230, GameControl.enemyTimer);
		Assert.Equal(5, Play.Count("Boss01Attack(Clone)"));

		// Score is read just before the skill, so the check is exactly +50 for the boss whatever
		// was scored earlier.
		int score = GameControl.score;
		Play.Skill("SkillDestroy", 0, 4);
		Host.Run(1.5f);
		Assert.Null(Play.Find("boss01(Clone)"));
		Assert.Equal(score + 50, GameControl.score);
		Assert.InRange(Play.Count("Diamond(Clone)"), 20, 30);
		Assert.True(GameControl.enemyTimer > 1230);
	}

	[Fact]
	public void Boss01sAreaPushesTheGuardianBackAndFreezesIt()
	{
		var player = Play.Game(timer: 1229);
		Host.Run(0.2f);
		// The player is moved next to the boss at (0, 4). Two frames later it must be back at (0,
		// -3), frozen for 3, with the Protected Area gone and one freezing effect shown.
		player.transform.position = new Vector3(0, 3, 0);
		Host.Step();
		Host.Step();
		Assert.Equal(new Vector3(0, -3, 0), player.transform.position);
		Assert.Equal(3, player.GetComponent<PlayerControl>().freezingTime);
		Assert.Null(Play.Find("/boss01(Clone)/Protected Area"));
		Assert.Equal(1, Play.Count("Boss01Freezing(Clone)"));
	}

	[Fact]
	public void Boss02IsPinnedWithItsOwnSpawnsUntilItDies()
	{
		Play.Game(timer: 3029);
		Host.Run(0.2f);
		var boss = Play.Find("boss02(Clone)");
		Assert.Equal(new Vector3(0, 3.5f, 0), boss.transform.position);
		// The boss's own spawns are timed from its arrival: one Minion03Lv2 by 3 s, no Minion05
		// until 4 s. The timer holds at 3030 until the boss dies, then must pass 3031.
		Host.Run(3);
		Assert.Equal(1, Play.Count("Minion03Lv2(Clone)"));
		Assert.Equal(0, Play.Count("Minion05(Clone)"));
		Host.Run(1);
		Assert.Equal(1, Play.Count("Minion05(Clone)"));
		Assert.Equal(3030, GameControl.enemyTimer);
		Play.Skill("SkillDestroy", 0, 3.5f);
		Host.Run(1);
		Assert.Null(Play.Find("boss02(Clone)"));
		Assert.InRange(Play.Count("Diamond(Clone)"), 30, 39);
		Assert.True(GameControl.enemyTimer > 3031);
	}

	[Fact]
	public void Boss03LowersItsWallAtRestAndItsDisguisedMinionsScoreNothing()
	{
		Play.Game(timer: 5129);
		Host.Run(0.2f);
		var wall = Play.Find("/boss03(Clone)/Protected Wall");
		Assert.NotNull(wall);
		// By 1.3 s only the first disguised minion and a bomb exist. Six seconds later the wall is
		// inactive and Minion02Dead clones have appeared, yet score is still 0.
		Host.Run(1.1f);
		Assert.NotNull(Play.Find("Disguised 01"));
		Assert.Null(Play.Find("Disguised 02"));
		Assert.NotNull(Play.Find("Boss03Bomb(Clone)"));
		Host.Run(6);
		Assert.False(wall.activeSelf);
		Assert.True(Play.Count("Minion02Dead(Clone)") > 0);
		Assert.Equal(0, GameControl.score);
	}

	[Fact]
	public void Minion02WaitsThenChargesTheGuardianAndFreezesIt()
	{
		var player = Play.Game();
		var minion = Play.Spawn("Enemy/Minion02", 0, 1);
		// The Minion02 spawned at (0, 1) must sit still for 0.9 s and move at about -7 in y by 1.1
		// s. By 1.7 s it must be gone, having frozen the guardian for 1.5 and scored 1.
		Host.Run(0.9f);
		Assert.True(Velocity(minion) == Vector2.zero);
		Host.Run(0.2f);
		Assert.Equal(-7, Velocity(minion).y, 1);
		Host.Run(0.6f);
		Assert.Null(Play.Find("Minion02(Clone)"));
		Assert.Equal(1.5f, player.GetComponent<PlayerControl>().freezingTime);
		Assert.Equal(1, GameControl.score);
	}

	[Fact]
	public void GuardianThreeIsFrozenForLess()
	{
		var player = Play.Game(3);
		Play.Spawn("Enemy/Minion02", 0, 1);
		Host.Run(1.7f);
		// Guardian 3 takes 1.05 instead of 1.5 from the same charge, which is 70% of the time.
		Assert.Equal(1.05f, player.GetComponent<PlayerControl>().freezingTime, 3);
	}

	[Theory]
	[InlineData(1, true)]
	[InlineData(4, false)]
	public void Minion03TakesAHitPerInvincibleWindowAndGuardianFourCutsItsHp(int player, bool alive)
	{
		Play.Game(player);
		Play.Spawn("Enemy/Minion03", 0, 1);
		// The same damage skill on a Minion03 at (0, 1) must leave it alive with no score for
		// guardian 1, but kill it for 4 points with guardian 4.
		Play.Skill("SkillDamage", 0, 1, 1.5f);
		Host.Run(0.6f);
		Assert.Equal(alive, Play.Find("Minion03(Clone)") != null);
		Assert.Equal(alive ? 0 : 4, GameControl.score);
	}

	[Fact]
	public void Minion04SplitsIntoThreeSmallOnesWhoseShieldImmunityWearsOff()
	{
		var player = Play.Game();
		Play.Spawn("Enemy/Minion04", 0, 2);
		Host.Step();
		// GameControl.allMinionIsDead is held true for exactly one frame between steps. After the
		// next step the big minion must be gone, with three small ones and one point.
		GameControl.allMinionIsDead = true;
		Host.Step();
		GameControl.allMinionIsDead = false;
		Host.Step();
		Assert.Null(Play.Find("Minion04(Clone)"));
		Assert.Equal(3, Play.Count("Minion04(Small)(Clone)"));
		Assert.Equal(1, GameControl.score);

		player.GetComponent<PlayerControl>().shield = true;
		var small = Play.Find("Minion04(Small)(Clone)");
		player.transform.position = small.transform.position;
		// Touching a fresh small one within 0.1 s must not destroy it. Later the player is moved
		// off for one step, so the second contact begins anew, and that contact must destroy it.
		Host.Run(0.1f);
		Assert.True(small != null);
		Host.Run(0.5f);
		player.transform.position = new Vector3(2, -2, 0);
		Host.Step();
		var late = Play.Find("Minion04(Small)(Clone)");
		player.transform.position = late.transform.position;
		Host.Run(0.1f);
		Assert.True(late == null);
	}

	[Fact]
	public void Minion04ReachingTheCrystalPaysForItsPiecesAndReleasesNone()
	{
		Play.Game();
		// Spawned at (1, -3.5), next to the crystal: within 0.3 s it must score 1 and leave no
		// small pieces.
		Play.Spawn("Enemy/Minion04", 1, -3.5f);
		Host.Run(0.3f);
		Assert.Equal(1, GameControl.score);
		Assert.Equal(0, Play.Count("Minion04(Small)(Clone)"));
	}

	[Fact]
	public void Minion05WaitsThenRamsTheCrystalAndExplodes()
	{
		Play.Game();
		var minion = Play.Spawn("Enemy/Minion05", 0, 2);
		// It must stand still for 3.9 s and be destroyed by 4.5 s, scoring 4 with one explosion.
		// The 0.25 time scale is the same slow motion a crystal hit gives in GameFlowTests.
		Host.Run(3.9f);
		Assert.True(Velocity(minion) == Vector2.zero);
		Host.Run(0.6f);
		Assert.True(minion == null);
		Assert.Equal(4, GameControl.score);
		Assert.Equal(1, Play.Count("Minion05Explosion(Clone)"));
		Assert.Equal(0.25f, Time.timeScale);
	}

	[Fact]
	public void Minion05HitBeforeItsLaunchGivesLess()
	{
		var player = Play.Game();
		Play.Spawn("Enemy/Minion05", 0, 2);
		Host.Step();
		// A shielded touch one frame after spawning, before the launch, must give 2 points instead
		// of 4 and no explosion.
		player.GetComponent<PlayerControl>().shield = true;
		player.transform.position = new Vector3(0, 2, 0);
		Host.Run(0.1f);
		Assert.Equal(2, GameControl.score);
		Assert.Equal(0, Play.Count("Minion05Explosion(Clone)"));
	}

	[Fact]
	public void Minion07StopsChangesColourAndExplodesIntoAFreezingArea()
	{
		var player = Play.Game();
		var minion = Play.Spawn("Enemy/Minion07", 0, 1);
		Host.Step();
		// A shielded touch must halt it, start its TweenColor and turn off its collider with no
		// score yet. Two seconds later it must be gone with 4 points, its explosion present and
		// the guardian frozen for 1.5.
		player.GetComponent<PlayerControl>().shield = true;
		player.transform.position = new Vector3(0, 1, 0);
		Host.Run(0.1f);
		Assert.True(Velocity(minion) == Vector2.zero);
		Assert.True(minion.GetComponent<TweenColor>().enabled);
		Assert.False(minion.GetComponent<BoxCollider2D>().enabled);
		Assert.Equal(0, GameControl.score);
		Host.Run(2);
		Assert.True(minion == null);
		Assert.Equal(4, GameControl.score);
		Assert.NotNull(Play.Find("Minion07Explosion(Clone)"));
		Assert.Equal(1.5f, player.GetComponent<PlayerControl>().freezingTime);
	}
}
