using UnityEngine;
using Xunit;

public class RaceTests
{
	[Fact]
	public void J1TheBusDrivesTheEndlessRoad ()
	{
		GameManager game = Play.Race();
		Play.Run("seconds 1");
		float z1 = game.playerTransform.position.z;
		int score1 = game.score;
		Play.Run("seconds 4");
		Assert.True(game.playerTransform.position.z > z1 + 30f);
		Assert.True(game.score > score1);
		Assert.True(Play.Find("RoadPiece0").transform.position.z > game.playerTransform.position.z);
		Assert.Contains("km/h", Play.Find<UILabel>("SpeedLabel").text);
		Assert.Equal("00:05", Play.Find<UILabel>("TimerLabel").text);
	}
}
