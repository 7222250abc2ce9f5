// The Resources folder: prefabs the scripts load by path, as blank placeholders with the components looked up.
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Level data prefabs are registered for Levels plus one levels, lvl1 through lvl21.
	/// </summary>
	public const int Levels = 20;

	/// <summary>
	/// A partial method that is given no body anywhere compiles to nothing, and its call at the end
	/// of RegisterAssets is dropped with it.
	/// </summary>
	static partial void RegisterLevelAssets();

	static partial void RegisterPowerAssets();

	static partial void RegisterEventAssets();

	static partial void RegisterStreetAssets();

	private static void RegisterAssets()
	{
		// Fighter's last argument switches the NavMeshAgent and EnemyAI on together, so the
		// Jiangcha variants start awake and the plain ones start asleep.
		EngineHost.Asset("Enemy/Enemy", () => Fighter("Enemy", "L_Arm", false));
		EngineHost.Asset("Enemy/Gangster", () => Fighter("Gangster", "L_Arm_weapon", false));
		EngineHost.Asset("Enemy/EnemyJiangcha", () => Fighter("EnemyJiangcha", "L_Arm", true));
		EngineHost.Asset("Enemy/GangsterJiangcha", () => Fighter("GangsterJiangcha", "L_Arm_weapon", true));
		for (int i = 1; i <= Levels + 1; i++)
		{
			// A for loop has one shared variable, so without this copy every lambda would read its
			// final value, 22.
			int level = i;
			EngineHost.Asset("LevelDetails/lvl" + level, () => LevelData(level));
		}
		EngineHost.Asset("prop/Medical", () => Pickup("Medical", 1));
		foreach (string effect in new string[] { "zhongji", "zhongji1", "putong", "Huo", "Zhiliao", "Lei", "hudun" })
		{
			EngineHost.Asset("Effects/" + effect, () => Obj(effect));
		}
		foreach (string tip in new string[] { "Z2", "Z3" })
		{
			EngineHost.Asset("UI/" + tip, new Sprite());
		}
		RegisterLevelAssets();
		RegisterPowerAssets();
		RegisterEventAssets();
		RegisterStreetAssets();
	}

	// A level's data: where the hero starts, two enemies and a gangster with their health, timer, reward, finish.
	private static GameObject LevelData(int level)
	{
		GameObject data = Obj("lvl" + level);
		LevelDetails details = data.AddComponent<LevelDetails>();
		details.player = Obj("Player", data.transform).transform;
		details.player.position = new Vector3(0f, 10.6f, 0f);
		details.enemies = new EnemyData[2];
		for (int i = 0; i < details.enemies.Length; i++)
		{
			details.enemies[i] = Obj("Enemy" + (i + 1), data.transform).AddComponent<EnemyData>();
			details.enemies[i].transform.position = new Vector3(10f + 5f * i, 10.6f, 20f);
			// Health, timer and reward grow with the level; at level 3, enemies get 160 health,
			// gangsters 210, the timer 75 seconds and the reward 300.
			details.enemies[i].health = 100f + 20f * level;
		}
		// Only level 4 gets three gangsters, placed at x -10, -15 and -20; every other level gets
		// one, at x -10.
		details.gangsters = new GangstersData[level == 4 ? 3 : 1];
		for (int i = 0; i < details.gangsters.Length; i++)
		{
			details.gangsters[i] = Obj("Gangster" + (i + 1), data.transform).AddComponent<GangstersData>();
			details.gangsters[i].transform.position = new Vector3(-10f - 5f * i, 10.6f, 20f);
			details.gangsters[i].health = 150f + 20f * level;
		}
		details.timer = 60f + 5f * level;
		details.reward = 100 * level;
		details.finish = Obj("Finish", data.transform).transform;
		details.finish.position = new Vector3(0f, 10.6f, 60f);
		// mainString holds a single entry, the level's goal line.
		details.mainString = new string[] { "Level " + level + ": defeat every enemy before the time runs out!" };
		return data;
	}

	// A pickup of the prop script (type 1: the medical kit, +10 HP on touch).
	private static GameObject Pickup(string name, int type)
	{
		GameObject pickup = Obj(name, null, typeof(MeshRenderer));
		Collider<BoxCollider>(pickup, true);
		pickup.AddComponent<prop>().PropType = type;
		return pickup;
	}
}
