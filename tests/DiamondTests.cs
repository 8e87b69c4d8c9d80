/*
 * Checks dropped diamonds in a started game: each test spawns the Item/Diamond template, advances
 * the host clock by fixed amounts, then reads GameControl.getDiamond, label texts, played sounds
 * or whether the diamond is gone. Comparing the diamond with null goes through Object's overloaded
 * ==, so a destroyed diamond reads as null although the test still holds the reference.
 */
using UnityEngine;
using Xunit;

/// <summary>Dropped diamonds: scatter, pickup range, homing and payout.</summary>
public class DiamondTests
{
	[Fact]
	public void ADiamondScattersThenHomesOntoANearGuardianAndPaysOne()
	{
		var player = Play.Game();
		var diamond = Play.Spawn("Item/Diamond", 0, -2.5f);
		Host.Run(0.5f);
		Assert.False(diamond.GetComponent<BoxCollider2D>().enabled);
		Assert.InRange(diamond.transform.position.x, -1, 1);
		player.transform.position = diamond.transform.position + new Vector3(0.5f, 0, 0);
		Host.Run(0.6f);
		Assert.True(diamond == null);
		Assert.Equal(1, GameControl.getDiamond);
		Assert.Equal("+ 1", Play.Text("Get Diamond(Clone)"));
		Assert.Contains("diamond", Host.sounds);
		Assert.Equal("1", Play.Text("Diamond Label"));
	}

	[Theory]
	[InlineData(0, false)]
	[InlineData(1, true)]
	public void TheMagnetSkillWidensThePickupRange(int magnet, bool picked)
	{
		var player = Play.Game(key: "SkillMagnet", value: magnet);
		var diamond = Play.Spawn("Item/Diamond", 0, 0);
		Host.Run(1.1f);
		// The player is placed 1.1 units to the side. Going by the data rows, that is out of reach
		// with SkillMagnet 0 and within reach with SkillMagnet 1.
		player.transform.position = diamond.transform.position + new Vector3(1.1f, 0, 0);
		Host.Run(1.5f);
		Assert.Equal(picked, diamond == null);
	}

	[Fact]
	public void AnUncollectedDiamondVanishesAfterFiveSeconds()
	{
		Play.Game();
		var diamond = Play.Spawn("Item/Diamond", 0, 3);
		Host.Run(4.9f);
		Assert.True(diamond != null);
		Host.Run(0.2f);
		Assert.True(diamond == null);
	}

	[Fact]
	public void DoubleDiamondPaysTwo()
	{
		Play.Game(key: "DoubleDiamond", value: 1);
		Play.Spawn("Item/Diamond", 0, -3);
		Host.Run(2.5f);
		Assert.Equal(2, GameControl.getDiamond);
		Assert.Equal("+ 2", Play.Text("Get Diamond(Clone)"));
	}
}
