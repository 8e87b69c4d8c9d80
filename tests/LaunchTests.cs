/*
 * Checks that the Loading scene gives way to the main menu between 2.9 and 3.4 seconds, with
 * exactly one of six random titles and the default score and timer labels.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LaunchTests
{
	[Fact]
	public void LoadingOpensTheMainMenuAfterThreeSeconds()
	{
		Play.Scene("Loading");
		Host.Run(2.9f);
		Assert.NotNull(Play.Find("Loading"));
		Assert.Null(Play.Find("UI Main(Clone)"));
		Host.Run(0.5f);
		Assert.Null(Play.Find("Loading"));
		Assert.NotNull(Play.Find("/UI Main(Clone)/Main Panel/Start"));
		// Assert.Single passes only when exactly one of Title 01 to Title 06 exists.
		Assert.Single(Enumerable.Range(1, 6), n => Play.Find("/Title Random(Clone)/Title 0" + n) != null);
		Assert.Equal("0", Play.Text("Highest Score"));
		Assert.Equal("60 min", Play.Text("Gift Time"));
		Assert.Equal("20 min", Play.Text("Ads Time"));
	}
}
