// The prefabs that LevelSpawner.LoadLeve instantiates for mission levels 3-5 (Resources "Level/3".."Level/5"),
// and the key that level 4's gangsters drop: blank placeholders plus the scripts that run each level.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void RegisterLevelAssets()
	{
		EngineHost.Asset("Level/3", Level3);
		EngineHost.Asset("Level/4", Level4);
		EngineHost.Asset("Level/5", Level5);
		// The key (HealthController drops it on level 4, named "key"): the hero touches its trigger and CollisionSystem counts it.
		EngineHost.Asset("prop/key", () => Collider<BoxCollider>(Obj("key", null, typeof(CollisionSystem)), true).gameObject);
	}

	// Level 3, the escort: the ambulance (Checkpoint; its child "Chased", out of the fist's reach, is tagged CarTaxi for
	// the enemies that chase it) drives its three waypoints; three checkpoints each wake their part of the waves held in
	// "Enemy" and "Enemy1" (the spawner adds the level's enemies and gangsters after these: CheckpointCollider wakes 6
	// and 12 in all); a fence blocks the road.
	private static GameObject Level3()
	{
		Transform level = Obj("Level3").transform;
		Transform enemy = LevelWave("Enemy", level, "Enemy", "L_Arm", 4);
		Transform enemy1 = LevelWave("Enemy1", level, "Gangster", "L_Arm_weapon", 11);
		GameObject ambulance = Obj("Ambulance", level, typeof(BoxCollider));
		Obj("Chased", ambulance.transform).tag = "CarTaxi";
		ambulance.transform.localPosition = new Vector3(0f, 10.6f, -5f);
		Checkpoint checkpoint = ambulance.AddComponent<Checkpoint>();
		checkpoint.Ambulance = ambulance;
		checkpoint.wayPoints = new List<Transform>();
		for (int i = 1; i <= 3; i++)
		{
			checkpoint.wayPoints.Add(LevelPlace(Obj("Point" + i, level), 15f * i).transform);
		}
		checkpoint.healthBar = Obj("HealthBar", ambulance.transform, typeof(Image));
		checkpoint.ParticleEffect = LevelHidden("Smoke", ambulance.transform);
		EngineHost.Blank(checkpoint);
		for (int i = 0; i < 3; i++)
		{
			CheckpointCollider gate = LevelGate("Checkpoint" + (i + 1), level, 5f + 15f * i).AddComponent<CheckpointCollider>();
			gate.Id = i;
			gate.Enemy = enemy;
			gate.Enemy1 = enemy1;
		}
		EngineHost.Blank(LevelGate("Fence", level, 25f).AddComponent<CheckpointFemceCollider>());
		return level.gameObject;
	}

	// A wave holder with its sleeping ambulance chasers (EnemyAI type 1) by the road.
	private static Transform LevelWave(string name, Transform level, string fighter, string leftArm, int count)
	{
		Transform wave = Obj(name, level).transform;
		for (int i = 0; i < count; i++)
		{
			GameObject f = Fighter(fighter, leftArm, false);
			f.GetComponent<EnemyAI>().EnemyType = 1;
			f.transform.SetParent(wave);
			LevelPlace(f, 4f * i).transform.localPosition += new Vector3(name == "Enemy" ? 12f : -12f, 0f, 0f);
			f.SetActive(false);
		}
		return wave;
	}

	// Level 4, keys and cage: CheckpointSystem counts the keys; the cage "longzi" (its opening Animator off) ends it.
	private static GameObject Level4()
	{
		Transform level = Obj("Level4").transform;
		Obj("Mission", level, typeof(CheckpointSystem));
		GameObject cage = LevelPlace(Obj("longzi", level, typeof(BoxCollider), typeof(Animator), typeof(CollisionSystem)), 40f);
		cage.GetComponent<Animator>().enabled = false;
		return level.gameObject;
	}

	// Level 5, the boss: it waits above the portal, falls (no gravity of its own: LevelBoss gives its speed), lands on
	// the ground, then chases the hero; EnemyAiNew type 13 takes the hero's blows (layer 16) and ends the mission.
	private static GameObject Level5()
	{
		Transform level = Obj("Level5").transform;
		Obj("Mission", level, typeof(CheckpointSystem));
		LevelPlace(Obj("Ground", level, typeof(BoxCollider)), 20f);
		GameObject boss = Obj("Boss", level, typeof(Animator), typeof(BoxCollider));
		boss.layer = 16;
		boss.transform.localPosition = new Vector3(0f, 55f, 20f);
		boss.AddComponent<Rigidbody>().useGravity = false;
		LevelBoss fall = boss.AddComponent<LevelBoss>();
		fall.Portal = Obj("Portal", level);
		fall.Portal.transform.localPosition = new Vector3(0f, 58f, 20f);
		fall.FallEffect = LevelHidden("FallEffect", boss.transform);
		fall.shadow = LevelHidden("shadow", boss.transform);
		fall.LCollider = LevelHidden("LCollider", boss.transform, typeof(BoxCollider));
		fall.RCollider = LevelHidden("RCollider", boss.transform, typeof(BoxCollider));
		EngineHost.Blank(fall);
		EnemyAiNew ai = boss.AddComponent<EnemyAiNew>();
		ai.EnemyType = 13;
		ai.healthBar = Obj("HealthBar", boss.transform, typeof(Image));
		ai.IsVertigoObj = LevelHidden("Vertigo", boss.transform);
		EngineHost.Blank(ai);
		return level.gameObject;
	}

	private static GameObject LevelPlace(GameObject g, float z)
	{
		g.transform.localPosition = new Vector3(0f, 10.6f, z);
		return g;
	}

	private static GameObject LevelGate(string name, Transform level, float z)
	{
		GameObject gate = LevelPlace(Obj(name, level), z);
		Collider<BoxCollider>(gate, true);
		return gate;
	}

	private static GameObject LevelHidden(string name, Transform parent, params Type[] components)
	{
		GameObject g = Obj(name, parent, components);
		g.SetActive(false);
		return g;
	}
}
