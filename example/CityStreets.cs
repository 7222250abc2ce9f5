// The free-roam city's streets: the story book and its NPC, the first-login guide, coins, chests and other pickups,
// the parkour course, traffic with taxis and their drivers, zone switches, street sellers with their iron men,
// pedestrians and a camera that watches the hero. Groups the HUD switches are handed to its fields. The jump
// power-up the story shows, the car wreck and the elves' HP bar are the city powers' (CityPowers.cs).
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;

public static partial class Scenes
{
	static partial void BuildCityStreets(Transform city)
	{
		Hudscript hud = Object.FindObjectOfType<Hudscript>();
		BuildStory(city, hud);
		Cash("Coin1", city, 0, 190f, 10.6f, -296f);
		Cash("Coin2", city, 1, 191f, 10.6f, -296f);
		GameObject chest = At(Obj("baoxiang", city, typeof(Animator), typeof(bl_MiniMapItem)), 192f, 10.6f, -300f);
		Collider<BoxCollider>(chest, false);
		baoxiang box = chest.AddComponent<baoxiang>();
		box.ani = chest.GetComponent<Animator>();
		box.lin = Obj("lin", chest.transform);
		box.lin.SetActive(false);
		box.parti = Effect("parti", chest.transform);
		for (int i = 1; i <= 2; i++)
		{
			GameObject shop = At(Obj("BuildingProp" + i, city), 180f + 4f * i, 10.6f, -305f);
			Collider<BoxCollider>(shop, false);
			BuildingProp p = shop.AddComponent<BuildingProp>();
			p.BuildingPropType = 2 - i;
			p.parti1 = Obj("parti1", shop.transform);
			p.parti1.SetActive(false);
		}
		GameObject kit = At(Pickup("Medical", 1), 186f, 10.6f, -290f);
		kit.transform.SetParent(city);
		hud.ParkourObj = BuildParkour(city);
		BuildTraffic(city, hud);
		BuildSellers(city, hud);
		GameObject hero = Object.FindObjectOfType<LevelSpawner>().Player[Constants.selectedCharacter];
		At(Obj("LookCamera", city, typeof(Camera)), 195f, 20f, -300f).AddComponent<LookAtCamera>().Player = hero;
	}

	private static GameObject At(GameObject g, float x, float y, float z)
	{
		g.transform.position = new Vector3(x, y, z);
		return g;
	}

	private static GameObject Effect(string name, Transform parent) => Obj(name, parent, typeof(ParticleSystem));

	// An inactive group the HUD or a script switches on.
	private static GameObject Group(string name, Transform parent)
	{
		GameObject g = Obj(name, parent);
		g.SetActive(false);
		return g;
	}

	// The book that starts the story, the story NPC with its rooftop walk, and the first-login guide's steps.
	private static void BuildStory(Transform city, Hudscript hud)
	{
		GameObject book = At(Obj("Book", city, typeof(bl_MiniMapItem)), 195f, 10.6f, -290f);
		Collider<BoxCollider>(book, false);
		book.AddComponent<Pengzhuang>();
		GameObject npc = At(Obj("JuqQngNPC", city, typeof(Animator)), 200f, 10.6f, -280f);
		npc.tag = "JQNPC";
		Collider<CapsuleCollider>(npc, false);
		JuqQngNPC story = npc.AddComponent<JuqQngNPC>();
		story.wayPoints = new Transform[12];
		for (int i = 0; i < 12; i++)
		{
			story.wayPoints[i] = At(Obj("StoryPoint" + i, city), 200.8f + 0.8f * i, 10.6f + 1.87f * i, -278f + 2f * i).transform;
		}
		story.Ui = hud.gameplayUI;
		story.caozuoUi = hud.controlFreakUI;
		story.prop_1 = city.Find("Powers/Propwad")?.gameObject;
		story.instance = Cash("StoryCoin", city, 0, 205.4f, 10.9f, -253f);
		hud.JQNPC = npc;
		Transform guide = hud.GuideObj.transform;
		GameObject[] steps = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			steps[i] = Obj("GuideStep" + (i + 1), guide);
			steps[i].SetActive(i == 0);
		}
		GuideStep("18", guide, 1, steps[0], steps[1]);
		GuideStep("19", guide, 4, steps[1], steps[2]);
		GuideStep("20", guide, 7, steps[2]).controlFreakUI = hud.controlFreakUI;
	}

	private static Guide GuideStep(string name, Transform parent, int type, params GameObject[] steps)
	{
		GameObject g = Obj(name, parent);
		Collider<BoxCollider>(g, true);
		Guide step = g.AddComponent<Guide>();
		step.indexType = type;
		step.AnyObj = steps;
		return step;
	}

	private static GameObject Cash(string name, Transform parent, int type, float x, float y, float z)
	{
		GameObject coin = At(Obj(name, parent), x, y, z);
		Collider<BoxCollider>(coin, false);
		Coin c = coin.AddComponent<Coin>();
		c.CoinType = type;
		c.parti = Effect("parti", coin.transform);
		return coin;
	}

	// Five stages: stepping on lve k locks stage k (its mask) and shows stage k + 1; its chest gives a reward and
	// lets out the stage's enemies; once they are beaten the mask goes (with a tip after stages 3 and 5).
	private static GameObject BuildParkour(Transform city)
	{
		GameObject parkour = At(Group("Parkour", city), 150f, 10.6f, 280f);
		GameObject next = null;
		for (int k = 5; k >= 1; k--)
		{
			GameObject stage = Obj("Stage" + k, parkour.transform);
			stage.transform.localPosition = new Vector3(0f, 0f, 20f * k);
			GameObject mask = Group("Mask" + k, stage.transform);
			GameObject enemies = Group("Enemies" + k, stage.transform);
			Fighter("EnemyJiangcha", "L_Arm", true).transform.SetParent(enemies.transform);
			Stage("lve" + k, stage, mask, enemies).StageObj = next;
			ParkourReward chest = Stage("baoxiang" + k, stage, mask, enemies);
			chest.RewardEffect = Effect("RewardEffect", chest.transform).GetComponent<ParticleSystem>();
			chest.anim = chest.gameObject.AddComponent<Animator>();
			chest.anim.enabled = false;
			stage.SetActive(k == 1);
			next = stage;
		}
		return parkour;
	}

	private static ParkourReward Stage(string name, GameObject stage, GameObject mask, GameObject enemies)
	{
		GameObject g = Obj(name, stage.transform);
		Collider<BoxCollider>(g, false);
		ParkourReward reward = g.AddComponent<ParkourReward>();
		reward.Maskobj = mask;
		reward.EnemyObj = enemies;
		return reward;
	}

	// Zone 2's cars and taxis (driving round a block), zone 3's car, their pedestrians, the zone switches and
	// the refresher that brings gone taxis back.
	private static void BuildTraffic(Transform city, Hudscript hud)
	{
		hud.Scene2Car = Group("Traffic2", city);
		hud.Scene3Car = Group("Traffic3", city);
		hud.Scene2NPC = Group("Walkers2", city);
		hud.Scene3NPC = Group("Walkers3", city);
		Walker("Walker1", hud.Scene2NPC.transform, 13);
		Walker("Walker2", hud.Scene3NPC.transform, 13);
		Transform[] road = new Transform[4];
		for (int i = 0; i < 4; i++)
		{
			road[i] = At(Obj("Road" + i, city), 200f + 60f * (i / 2), 10.6f, -320f + 60f * ((i + 1) % 4 / 2)).transform;
		}
		Car("Car1", hud.Scene2Car.transform, road, 230f, -320f);
		Car("Car2", hud.Scene2Car.transform, road, 260f, -290f);
		Car("Car3", hud.Scene3Car.transform, road, 230f, -260f);
		TaxiCarRefresh refresh = Obj("TaxiCarRefresh", city).AddComponent<TaxiCarRefresh>();
		refresh.carindex = new GameObject[3];
		string[] taxis = new string[] { "Taxi", "Ambulance", "Taxi2" };
		for (int type = 0; type < 3; type++)
		{
			refresh.carindex[type] = Taxi(taxis[type], hud.Scene2Car.transform, road, type);
		}
		for (int i = 2; i <= 4; i++)
		{
			Collider<BoxCollider>(At(Obj("scene" + i, city, typeof(CarPerformance)), 150f, 10.6f, -600f + 300f * i), true);
		}
	}

	// A pedestrian: its body collider, and a trigger around it (which PlayerTrigger uses to let the hero pass).
	private static GameObject Walker(string name, Transform parent, int layer)
	{
		GameObject w = Obj(name, parent, typeof(Animator));
		w.layer = layer;
		Collider<CapsuleCollider>(w, layer == 16);
		Collider<BoxCollider>(w, layer == 13);
		return w;
	}

	private static GameObject Car(string name, Transform parent, Transform[] road, float x, float z)
	{
		GameObject car = At(Obj(name, parent, typeof(NavMeshAgent)), x, 10.6f, z);
		car.tag = "Car";
		Collider<BoxCollider>(car, false);
		NavMeshMovementTraffic drive = car.AddComponent<NavMeshMovementTraffic>();
		drive.waypoints = road;
		drive.DestructionPrefab = Resources.Load<GameObject>("Powers/CarWreck");
		return car;
	}

	// A taxi (type 0, one driver), the burning taxi "Ambulance" (type 1) or a two-driver taxi (type 2).
	private static GameObject Taxi(string name, Transform parent, Transform[] road, int type)
	{
		GameObject car = Car(name, parent, road, 200f, -300f + 10f * type);
		car.tag = "CarTaxi";
		CarTaxi taxi = car.AddComponent<CarTaxi>();
		taxi.anim = car.AddComponent<Animator>();
		taxi.CarType = type;
		taxi.NPCObj = Obj("NPCObj", car.transform);
		if (type == 1)
		{
			Obj("jiuhuche", car.transform);
			Obj("chemen", car.transform);
			Obj("ParticleEffect", car.transform).SetActive(false);
			taxi.TaxiNpcPos = Obj("TaxiNpcPos", parent);
		}
		Transform back = Group("TaxiNpcollider", car.transform).transform;
		Collider<BoxCollider>(back.gameObject, true);
		taxi.TaxiNpc = Driver(taxi, back, type);
		if (type == 2)
		{
			taxi.TaxiNpc1 = Driver(taxi, back, 3);
		}
		return car;
	}

	// A taxi driver (layer 16, asleep in its car until the taxi is hit), fighting on EnemyAiNew type 0.
	private static GameObject Driver(CarTaxi taxi, Transform back, int type)
	{
		GameObject npc = Walker("TaxiNpc", type == 1 ? taxi.NPCObj.transform : taxi.transform, 16);
		npc.SetActive(false);
		EngineHost.Blank(npc.AddComponent<EnemyAiNew>());
		TaxiNpc driver = npc.AddComponent<TaxiNpc>();
		driver.anim = npc.GetComponent<Animator>();
		driver.Cheanim = taxi.anim;
		driver.CarObj = taxi;
		driver.wayPoints = back;
		driver.TaxiNpcType = type;
		EngineHost.Blank(driver);
		return npc;
	}

	// Street sellers NPC_Selling1..6 (layer 14); sellers 4..6 each have a pair of iron men (Elves type 4).
	private static void BuildSellers(Transform city, Hudscript hud)
	{
		hud.NPC = Obj("Sellers", city);
		hud.IronManNpc = Obj("IronMen", city);
		for (int i = 1; i <= 6; i++)
		{
			GameObject seller = At(Obj("NPC_Selling" + i, hud.NPC.transform, typeof(Animator)), 170f + 6f * i, 10.6f, -300f);
			seller.layer = 14;
			Collider<CapsuleCollider>(seller, false);
			seller.AddComponent<NPC>().healthBar = Obj("HealthBar", seller.transform, typeof(Image));
			if (i > 3)
			{
				IronManElf("IronMan" + (2 * i - 7), hud.IronManNpc.transform, 169f + 6f * i);
				IronManElf("IronMan" + (2 * i - 6), hud.IronManNpc.transform, 171f + 6f * i);
			}
		}
	}

	private static void IronManElf(string name, Transform parent, float x)
	{
		GameObject man = At(Obj(name, parent, typeof(Animator)), x, 12f, -297f);
		Collider<BoxCollider>(man, false);
		Elves elf = man.AddComponent<Elves>();
		elf.ElvesType = 4;
		elf.obj = man;
		elf.AttackSystem = Effect("AttackSystem", man.transform);
		EngineHost.Blank(elf);
	}
}
