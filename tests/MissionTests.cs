using UnityEngine;
using Xunit;

public class MissionTests
{
	[Fact]
	public void Job15_LevelOneIsWonByPunchingEveryEnemy()
	{
		Hudscript hud = Game.Mission(1);
		foreach (HealthController enemy in Object.FindObjectsOfType<HealthController>())
		{
			if (!enemy.isPlayer)
			{
				Game.Attack(hud, enemy.GetComponent<Collider>());
			}
		}
		EngineHost.Run(3.5f);
		Assert.True(hud.levelCompleteScreen.activeSelf);
		Assert.Equal(2, GameData.GetCurrentLevel());
		Assert.Equal(160, GameData.GetRewardCoin());
	}
}
