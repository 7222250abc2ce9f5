// The free-roam city's powers: the snacks shops, the jump power-up, parked cars to wreck (guilt), and the Resources
// prefabs they lead to: the three elves with their HP bar, the helicopter, the zombie and the car wreck.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Characters.ThirdPerson;

public static partial class Scenes
{
	private const int ParkedCars = 40;

	static partial void RegisterPowerAssets()
	{
		EngineHost.Asset("Elves/AttackElves", () => PowerElf("AttackElves", 1, false));
		EngineHost.Asset("Elves/TreatmentElves", () => PowerElf("TreatmentElves", 2, false));
		EngineHost.Asset("Elves/IronMan", () => PowerElf("IronMan", 1, true));
		EngineHost.Asset("UI/ElvesBar", PowerElvesBar);
		EngineHost.Asset("Helicopter/Helicopter", PowerHelicopter);
		EngineHost.Asset("Enemy/zombie", PowerZombie);
		EngineHost.Asset("Powers/CarWreck", () => Obj("CarWreck"));
	}

	static partial void BuildCityPowers(Transform city)
	{
		Transform powers = Obj("Powers", city).transform;
		foreach (string shop in new string[] { "snacks", "snacks_1" })
		{
			GameObject snacks = Obj(shop, powers);
			Collider<BoxCollider>(snacks, false);
			snacks.AddComponent<prop>();
			snacks.transform.position = new Vector3(shop == "snacks" ? 192f : 185f, 10.57f, -288f);
		}
		GameObject jump = Obj("Propwad", powers);
		Collider<BoxCollider>(jump, true);
		jump.AddComponent<Propwad>();
		jump.transform.position = new Vector3(188.78f, 10.57f, -300f);
		jump.SetActive(false);
		GameObject wreck = Resources.Load<GameObject>("Powers/CarWreck");
		for (int i = 0; i < ParkedCars; i++)
		{
			GameObject car = Obj("ParkedCar" + (i + 1), powers, typeof(BoxCollider), typeof(NavMeshAgent));
			car.tag = "Car";
			car.AddComponent<NavMeshMovementTraffic>().DestructionPrefab = wreck;
			car.transform.position = new Vector3(170f + 4f * (i % 10), 10.57f, -280f + 6f * (i / 10));
		}
		GameObject ground = Obj("CityGround", powers, typeof(BoxCollider));
		ground.layer = 8;
		ground.transform.position = new Vector3(188.78f, 10f, -293.94f);
	}

	// An elf: its HP bar follows obj (itself); attack/hit effects play, combustion and explosion wait to be shown.
	private static GameObject PowerElf(string name, int type, bool animated)
	{
		GameObject elf = Obj(name);
		if (animated)
		{
			elf.AddComponent<Animator>();
		}
		Elves elves = elf.AddComponent<Elves>();
		elves.ElvesType = type;
		elves.obj = elf;
		foreach (string system in new string[] { "AttackSystem", "HitSystem", "ExplosionSystem", "CombustionSystem" })
		{
			GameObject effect = Obj(system, elf.transform, typeof(ParticleSystem));
			effect.SetActive(system == "AttackSystem" || system == "HitSystem");
			typeof(Elves).GetField(system).SetValue(elves, effect);
		}
		return elf;
	}

	private static GameObject PowerElvesBar()
	{
		GameObject bar = Ui("ElvesBar", null);
		bar.AddComponent<HpFollow>().imagebar = Ui("Bar", bar.transform, true, typeof(Image)).GetComponent<Image>();
		return bar;
	}

	// The helicopter: flames (kaihuo), two damage effects and the crash effect; no elf targeted at first.
	private static GameObject PowerHelicopter()
	{
		GameObject heli = Obj("Helicopter", null, typeof(Animator), typeof(MeshRenderer), typeof(BoxCollider));
		heli.AddComponent<Rigidbody>().useGravity = false;
		Helicopter h = heli.AddComponent<Helicopter>();
		h.kaihuo = Obj("kaihuo", heli.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		h.jiedian = Obj("jiedian", heli.transform);
		h.texiao = PowerHidden("texiao", heli.transform);
		h.texiao1 = PowerHidden("texiao1", heli.transform);
		h.texiao2 = PowerHidden("texiao2", heli.transform);
		return heli;
	}

	// The blast zombie (EnemyAiNew type 1, layer 16, tag Enemy1): its explosion collider and effect wait hidden.
	private static GameObject PowerZombie()
	{
		GameObject zombie = Obj("zombie", null, typeof(Animator), typeof(AudioSource), typeof(bl_MiniMapItem), typeof(BoxCollider));
		zombie.tag = "Enemy1";
		zombie.layer = 16;
		zombie.AddComponent<CapsuleCollider>().enabled = false;
		EnemyAiNew ai = zombie.AddComponent<EnemyAiNew>();
		ai.EnemyType = 1;
		ai.Collider = PowerHidden("Collider", zombie.transform);
		Collider<BoxCollider>(ai.Collider, true);
		ai.Collider.AddComponent<EnemyExplosion>();
		ai.ExplosionEffect = PowerHidden("ExplosionEffect", zombie.transform);
		ai.healthBar = Obj("HealthBar", zombie.transform, typeof(Image));
		ai.IsVertigoObj = PowerHidden("IsVertigoObj", zombie.transform);
		EngineHost.Blank(ai);
		EngineHost.Blank(zombie.GetComponent<bl_MiniMapItem>());
		return zombie;
	}

	// A scene part shown later by its script.
	private static GameObject PowerHidden(string name, Transform parent)
	{
		GameObject g = Obj(name, parent);
		g.SetActive(false);
		return g;
	}
}
