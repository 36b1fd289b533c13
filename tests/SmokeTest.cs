using UnityEngine;
using Xunit;

public class SmokeTest : GameTest
{
	[Fact]
	public void MapStarts ()
	{
		Scene (0);
		Host.LoadLevel (0);
		Host.Run (200);
		Assert.Empty (Host.exceptions);
		Assert.Equal (0, LevelHandler.getHandler ().currentLevel);
	}
}
