// Mission levels 3-5 through the example's GamePlay scene and Level/N prefabs: the ambulance escort,
// the keys and the cage, and the falling boss.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;

/// <summary>
/// Mission levels are started through Game.Mission, or through Game.Launch for the boss, and driven
/// by contacts, blows and time.
/// </summary>
public class LevelTests
{
	// Level 3: runs until the ambulance reaches the level's trigger, then delivers their contact.
	private static void Reach(Checkpoint ambulance, string trigger)
	{
		// The gate is a sibling under the ambulance's parent. The wait assumes the ambulance
		// drives toward larger z and fails after 20 s if it has not passed the gate.
		Collider gate = ambulance.transform.parent.Find(trigger).GetComponent<Collider>();
		Assert.True(EngineHost.RunUntil(() => ambulance.transform.position.z >= gate.transform.position.z, 20f));
		EngineHost.Contact(ambulance.GetComponent<Collider>(), gate);
	}

	/// <summary>
	/// A wave member counts as awake only when its object is active and its EnemyAI enabled.
	/// </summary>
	private static bool Awake(Transform wave, int index) => wave.GetChild(index).gameObject.activeSelf && wave.GetChild(index).GetComponent<EnemyAI>().enabled;

	[Fact]
	public void AmbulanceWakesTheWavesWaitsAtTheFenceAndArrives()
	{
		Hudscript hud = Game.Mission(3);
		// Setting the current level to 3 lets the finish advance it to 4, as checked at the end.
		GameData.SetCurrentLevel(3);
		Checkpoint ambulance = Game.Find<Checkpoint>();
		Transform enemies = ambulance.transform.parent.Find("Enemy"), gangsters = ambulance.transform.parent.Find("Enemy1");
		// Level 3 holds 6 chasers and 12 gangsters.
		Assert.Equal(new[] { 6, 12 }, new[] { enemies.childCount, gangsters.childCount });
		Reach(ambulance, "Checkpoint1");
		// Each checkpoint wakes more of both waves: Checkpoint1 reaches chaser 1 and gangster 3
		// but not chaser 2 or gangster 4, Checkpoint2 reaches 3 and 7, and Checkpoint3 reaches 5
		// and 11.
		Assert.True(Awake(enemies, 1) && Awake(gangsters, 3));
		Assert.False(enemies.GetChild(2).gameObject.activeSelf || gangsters.GetChild(4).gameObject.activeSelf);
		Reach(ambulance, "Checkpoint2");
		Assert.True(Awake(enemies, 3) && Awake(gangsters, 7));
		Reach(ambulance, "Fence");
		float z = ambulance.transform.position.z;
		// At the fence the ambulance holds its z for 2 s while the first chaser closes to within 5
		// m.
		EngineHost.Run(2f);
		Assert.Equal(z, ambulance.transform.position.z);
		Assert.True(Vector3.Distance(enemies.GetChild(0).position, ambulance.transform.position) < 5f);
		// A punch landing beside the ambulance touches it too; five punches break the fence.
		Game.Attack(hud, ambulance.GetComponent<Collider>());
		Collider fence = ambulance.transform.parent.Find("Fence").GetComponent<Collider>();
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(z, ambulance.transform.position.z);
			Game.Attack(hud, fence);
		}
		// Neither the punch beside the ambulance nor the fence blows take anything from its 300
		// power.
		Assert.Equal(300f, ambulance.power);
		Reach(ambulance, "Checkpoint3");
		Assert.True(Awake(enemies, 5) && Awake(gangsters, 11));
		Assert.True(EngineHost.RunUntil(() => hud.levelCompleteScreen.activeSelf, 10f));
		// Assert.False uses the engine's bool conversion, so it passes once the ambulance has been
		// destroyed.
		Assert.False(ambulance);
		Assert.Equal(4, GameData.GetCurrentLevel());
		Assert.Equal(50 + hud.levelReward, hud.reward);
		Assert.False(hud.levelFailedScreen.activeSelf);
		Assert.Empty(EngineHost.Errors);
	}

	// A woken chaser's arm hits the ambulance (2 a blow): at 100 it smokes, at 0 the level fails.
	[Fact]
	public void AmbulanceDestroyedByTheChasersFailsTheLevel()
	{
		Hudscript hud = Game.Mission(3);
		Checkpoint ambulance = Game.Find<Checkpoint>();
		Reach(ambulance, "Checkpoint1");
		EnemyAI chaser = ambulance.transform.parent.Find("Enemy").GetChild(0).GetComponent<EnemyAI>();
		Collider body = ambulance.GetComponent<Collider>();
		// 100 blows of 2 take 200 of the ambulance's 300, leaving 100: the smoke shows and the bar
		// reads 1/3, but the level goes on.
		for (int i = 0; i < 100; i++)
		{
			Game.Blow(chaser, body);
		}
		Assert.True(ambulance.ParticleEffect.activeSelf);
		Assert.Equal(1f / 3f, ambulance.healthBar.GetComponent<Image>().fillAmount, 3);
		Assert.False(hud.levelFailedScreen.activeSelf);
		// 50 more blows bring the ambulance to 0. Within 0.2 s the failed screen shows, the HUD
		// hides and time stops.
		for (int i = 0; i < 50; i++)
		{
			Game.Blow(chaser, body);
		}
		EngineHost.Run(0.2f);
		Assert.True(hud.levelFailedScreen.activeSelf);
		Assert.False(hud.gameplayUI.activeSelf);
		Assert.Equal(0f, Time.timeScale);
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void HeroCrossingACheckpointOrTheFenceWakesAndStopsNothing()
	{
		Hudscript hud = Game.Mission(3);
		Transform level = Game.Find<Checkpoint>().transform.parent;
		Collider hero = hud.Player.GetComponent<Collider>();
		// Only the ambulance's contacts count, so the hero crossing Checkpoint1 and the fence
		// wakes no one and leaves the static Femccollision flag false.
		EngineHost.Contact(hero, level.Find("Checkpoint1").GetComponent<Collider>());
		EngineHost.Contact(hero, level.Find("Fence").GetComponent<Collider>());
		Assert.False(level.Find("Enemy").GetChild(0).gameObject.activeSelf || level.Find("Enemy1").GetChild(0).gameObject.activeSelf);
		Assert.False(CheckpointFemceCollider.Femccollision);
		Assert.Empty(EngineHost.Errors);
	}

	// Level 4 with hero 3 (a 280 punch fells a 230 gangster): fells `count` gangsters and returns the keys they drop.
	private static GameObject[] Keys(Hudscript hud, int count)
	{
		// Gangsters are picked by an EnemyAI whose L_Arm is named L_Arm_weapon, skipping the
		// player, and only the first count are attacked. The result holds every key object on the
		// field, not only those just dropped.
		foreach (HealthController g in Object.FindObjectsOfType<HealthController>().Where((HealthController h) => !h.isPlayer && h.GetComponent<EnemyAI>().L_Arm.name == "L_Arm_weapon").Take(count))
		{
			Game.Attack(hud, g.GetComponent<Collider>());
		}
		return Object.FindObjectsOfType<CollisionSystem>().Where((CollisionSystem c) => c.name == "key").Select((CollisionSystem c) => c.gameObject).ToArray();
	}

	private static void Touch(Hudscript hud, GameObject g) => EngineHost.Contact(hud.Player.GetComponent<Collider>(), g.GetComponent<Collider>());

	[Fact]
	public void ThreeKeysCountedOnTheHudOpenTheCage()
	{
		Hudscript hud = Game.Mission(4, 2);
		// Mission 1 at level 4 lets the finish advance to mission 2 and level 5.
		Constants.selectedMission = 1;
		GameData.SetCurrentLevel(4);
		Assert.True(hud.Lvel4Image.activeSelf);
		Assert.False(hud.building.activeSelf);
		GameObject[] keys = Keys(hud, 3);
		Assert.Equal(3, keys.Length);
		for (int i = 0; i < 3; i++)
		{
			Touch(hud, keys[i]);
			// Each pickup raises the HUD count to "i/3" at once.
			Assert.Equal(i + 1 + "/3", hud.Lvel4Text.GetComponent<Text>().text);
			// The key icon flies toward the count and is within 400 units after 0.2 s; 0.6 s later
			// both the icon and the key are gone.
			GameObject icon = Game.Named("KeyIcon(Clone)");
			EngineHost.Run(0.2f);
			Assert.True(icon && Vector3.Distance(icon.transform.position, hud.Lvel4Text.transform.position) < 400f);
			EngineHost.Run(0.6f);
			Assert.False(icon || keys[i]);
		}
		GameObject cage = Game.Named("longzi");
		int reward = hud.reward;
		// With all three keys, touching the cage starts its animator, and within 3.1 s the level
		// completes, adding 50 plus levelReward to the reward.
		Touch(hud, cage);
		Assert.True(cage.GetComponent<Animator>().enabled);
		EngineHost.Run(3.1f);
		Assert.True(hud.levelCompleteScreen.activeSelf);
		Assert.Equal(reward + 50 + hud.levelReward, hud.reward);
		Assert.Equal(5, GameData.GetCurrentLevel());
		Assert.Equal(2, GameData.GetCurrentMission());
		Assert.Empty(EngineHost.Errors);
	}

	[Fact]
	public void CageStaysShutWithTwoKeys()
	{
		Hudscript hud = Game.Mission(4, 2);
		foreach (GameObject key in Keys(hud, 2))
		{
			Touch(hud, key);
		}
		GameObject cage = Game.Named("longzi");
		// With two keys the count stays at 2/3, the cage's animator never starts and no completion
		// shows within 3.5 s.
		Touch(hud, cage);
		EngineHost.Run(3.5f);
		Assert.Equal("2/3", hud.Lvel4Text.GetComponent<Text>().text);
		Assert.False(cage.GetComponent<Animator>().enabled || hud.levelCompleteScreen.activeSelf);
	}

	// Level 5 from the scene load (Game.Mission would wait past the boss's entrance).
	private static LevelBoss Boss()
	{
		Game.Launch("GamePlay", delegate
		{
			Constants.selectedLevel = 5;
			PlayerPrefs.SetString("shijian", "0");
			GameData.SetCurrentLevel(5);
		});
		// Returns right after the load, so the test sees the boss's whole entrance.
		return Game.Find<LevelBoss>();
	}

	private static void Land(LevelBoss boss)
	{
		// The boss counts as landed at height 10.6 or below, and the contact with the Ground
		// sibling then ends its fall.
		Assert.True(EngineHost.RunUntil(() => boss.transform.position.y <= 10.6f, 10f));
		EngineHost.Contact(boss.GetComponent<Collider>(), boss.transform.parent.Find("Ground").GetComponent<Collider>());
	}

	/// <summary>
	/// True only when the hero has control back (gameplay UI shown) and stands within 2.5 m.
	/// </summary>
	private static bool Near(LevelBoss boss) => Hudscript.inst.gameplayUI.activeSelf && Vector3.Distance(boss.transform.position, Hudscript.inst.Player.transform.position) <= 2.5f;

	[Fact]
	public void BossFallsLandsChasesAttacksAndItsDeathCompletesTheMission()
	{
		LevelBoss boss = Boss();
		Animator anim = boss.GetComponent<Animator>();
		// For its first 5.7 s the boss waits at height 55. By 6 s the camera shows its Portal, Xia
		// is set and the boss has begun to fall.
		EngineHost.Run(5.7f);
		Assert.Equal(55f, boss.transform.position.y);
		EngineHost.Run(0.3f);
		Assert.Same(boss.Portal.transform, AbstractTargetFollower.inis.m_Target);
		Assert.True(anim.GetBool("Xia") && boss.transform.position.y < 55f);
		Land(boss);
		EngineHost.Step();
		// Landing sets luodi and shows the fall effect but not the drop effect; control returns to
		// the hero within 5 s.
		Assert.True(anim.GetBool("luodi") && boss.FallEffect.activeSelf && !boss.DrupEffect.activeSelf);
		Hudscript hud = Hudscript.inst;
		Assert.False(hud.gameplayUI.activeSelf);
		Assert.True(EngineHost.RunUntil(() => hud.gameplayUI.activeSelf, 5f));
		Assert.Same(hud.Player.transform, AbstractTargetFollower.inis.m_Target);
		Assert.True(EngineHost.RunUntil(() => Near(boss), 5f));
		EngineHost.Run(3.1f);
		// Passing anim.GetBool as the predicate means at least one of the four attack bools must
		// be set.
		Assert.Contains(new[] { "Attack", "Attack1", "Attack2", "Attack3" }, anim.GetBool);
		// Four punches kill the boss; 3.1 s after Death the level completes and the current level
		// becomes 6.
		for (int i = 0; i < 4; i++)
		{
			Game.Attack(hud, boss.GetComponent<Collider>());
		}
		Assert.True(anim.GetBool("Death"));
		EngineHost.Run(3.1f);
		Assert.True(hud.levelCompleteScreen.activeSelf);
		Assert.Equal(6, GameData.GetCurrentLevel());
		Assert.Empty(EngineHost.Errors);
	}

	// Each attack event hurts the hero by its own amount inside 3 m; one the hero stepped away from misses.
	[Theory]
	[InlineData("Attack3Event", "Attack3End", 0f, 3f)]
	[InlineData("Attack4Event", "Attack4End", 0f, 3f)]
	[InlineData("Attack9Event1", "Attack9End1", 0f, 10f)]
	[InlineData("Attack9Event2", "Attack9End2", 0f, 4f)]
	[InlineData("Attack9Event3", "Attack9End3", 0f, 2f)]
	[InlineData("AttackXiapiEvent", "AttackXiapiEventEnd", 0f, 2f)]
	[InlineData("Attack9Event1", "Attack9End1", 10f, 0f)]
	public void BossAttackEventsHurtTheHeroInReach(string attack, string end, float away, float damage)
	{
		LevelBoss boss = Boss();
		Land(boss);
		Assert.True(EngineHost.RunUntil(() => Near(boss), 10f));
		GameObject hero = Hudscript.inst.Player;
		// The hero starts at 100. Moving him 10 along x before the event takes him out of reach,
		// so Attack9Event1 then deals 0 instead of 10.
		hero.transform.position += new Vector3(away, 0f, 0f);
		EngineHost.Step();
		boss.gameObject.SendMessage(attack, end);
		Assert.Equal(100f - damage, hero.GetComponent<HealthController>().power);
	}
}
