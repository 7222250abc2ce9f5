// The GamePlay scene: the HUD, the level spawner with the four heroes, the instructions, the camera rig,
// the coin animation, the car lift with a liftable car and the special attack cover; the city's parts are added by the Build... hooks.
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using UnityStandardAssets.Characters.ThirdPerson;

public static partial class Scenes
{
	// The city's parts and the levels' prefabs, each kept in its own file.
	static partial void BuildCityPowers(Transform city);

	static partial void BuildCityEvents(Transform city);

	static partial void BuildCityStreets(Transform city);

	private static void BuildGamePlay()
	{
		Obj("Ads").AddComponent<Android_Unity_Ads>();
		Obj("TDHelper").AddComponent<TDHelper>();
		Hudscript hud = BuildHud();

		GameObject rig = Obj("CameraRig");
		rig.AddComponent<AbstractTargetFollower>();
		GameObject camera = Obj("Main Camera", rig.transform, typeof(Camera));
		camera.tag = "MainCamera";
		camera.AddComponent<LayerBlankingDistance>();

		GameObject coins = Ui("CoinAnimation", hud.transform);
		CoinAnimation coinAnimation = coins.AddComponent<CoinAnimation>();
		coinAnimation.CoinIcon = Ui("CoinIcon", coins.transform, false);
		coinAnimation.KeyIcon = Ui("KeyIcon", coins.transform, false);
		coinAnimation.CoinTarget = Ui("CoinCounter", hud.transform).transform;
		coinAnimation.CoinTarget.localPosition = new Vector3(-500f, 300f, 0f);

		GameObject[] heroes = new GameObject[4];
		for (int i = 0; i < 4; i++)
		{
			heroes[i] = Hero(i);
		}

		SpecialAttackLoading special = Ui("SpecialAttack", hud.gameplayUI.transform).AddComponent<SpecialAttackLoading>();
		special.loadingCover = Ui("Cover", special.transform, false, typeof(Image)).GetComponent<Image>();

		GameObject spawnerObj = Obj("LevelSpawner");
		LevelSpawner spawner = spawnerObj.AddComponent<LevelSpawner>();
		spawner.Player = heroes;
		spawner.Enemy = Resources.Load<GameObject>("Enemy/Enemy");
		spawner.Gangster = Resources.Load<GameObject>("Enemy/Gangster");
		spawner.EnemyJiangcha = Resources.Load<GameObject>("Enemy/EnemyJiangcha");
		spawner.GangsterJiangcha = Resources.Load<GameObject>("Enemy/GangsterJiangcha");
		spawner.finish = Obj("Finish");

		GameObject panel = Ui("InstructionPanel", hud.transform);
		instructions ins = Ui("Instructions", hud.transform).AddComponent<instructions>();
		ins.text = Ui("Text", panel.transform, true, typeof(Text)).GetComponent<Text>();
		ins.mainString = new string[0];
		ins.gamescreen = hud.gameplayUI;
		ins.controlFreakUI = hud.controlFreakUI;
		spawner.ins = ins;
		spawner.Liftables = Obj("Liftables");
		LiftCar(spawner.Liftables.transform);
		EngineHost.Blank(spawner);

		Transform city = Obj("City").transform;
		BuildCityPowers(city);
		BuildCityEvents(city);
		BuildCityStreets(city);
	}

	private static Hudscript BuildHud()
	{
		Transform canvas = Ui("HUD", null).transform;
		Hudscript hud = canvas.gameObject.AddComponent<Hudscript>();
		foreach (string name in new string[] { "pauseScreen", "levelFailedScreen", "levelCompleteScreen", "timesUpScreen", "gameplayUI", "controlFreakUI", "PropPanel", "QuantaoPanel", "durableNumberPanel", "GuidePanel", "GuideObj", "DefensePanel", "DialogBoxPanel", "DialogBoxTipsPanel", "DeathPanel", "MaskPanel", "building5", "Lvel4Image", "LiftBtn", "ThrowBtn" })
		{
			typeof(Hudscript).GetField(name).SetValue(hud, Ui(name, canvas, false));
		}
		hud.Lvel4Text = Ui("Lvel4Text", hud.Lvel4Image.transform, true, typeof(Text));
		hud.Lvel4Text.transform.localPosition = new Vector3(500f, 300f, 0f);
		hud.XuieBg = Ui("XuieBg", canvas, true, typeof(Image));
		hud.PropPanelImage = Ui("PropPanelImage", hud.PropPanel.transform, true, typeof(Image));
		hud.PropPanelText = Ui("PropPanelText", hud.PropPanel.transform, true, typeof(Text));
		hud.kickBtn = Ui("kickBtn", hud.gameplayUI.transform);
		hud.punchBtn = Ui("punchBtn", hud.gameplayUI.transform);
		hud.SelectImage = Many("Select", 9, hud.QuantaoPanel.transform);
		hud.QuantaoPanelContent = Ui("QuantaoPanelContent", hud.QuantaoPanel.transform);
		Many("", 9, hud.QuantaoPanelContent.transform);
		hud.GuidePanelImage = Many("GuidePage", 4, hud.GuidePanel.transform);
		hud.ParkourTipsPanel = Ui("ParkourTipsPanel", canvas, false);
		Many("Tip", 2, hud.ParkourTipsPanel.transform);
		hud.CoinText = Ui("CoinText", canvas, false, typeof(Text)).GetComponent<Text>();
		EngineHost.Blank(hud);
		return hud;
	}

	// A hero: tagged Player, with its fist (Quantao.Co carrying KillEverything), hands for the gloves and health.
	private static GameObject Hero(int index)
	{
		GameObject hero = Obj("Player" + (index + 1), null, typeof(Animator), typeof(CapsuleCollider));
		hero.tag = "Player";
		hero.SetActive(false);
		Quantao quantao = hero.AddComponent<Quantao>();
		quantao.Co = Obj("Fist", hero.transform);
		Collider<BoxCollider>(quantao.Co, true);
		EngineHost.Blank(quantao.Co.AddComponent<KillEverything>());
		EngineHost.Blank(quantao);
		ThirdPersonCharacter character = hero.AddComponent<ThirdPersonCharacter>();
		character.LeftQuantao = Obj("LeftHand", hero.transform);
		character.RightQuantao = Obj("RightHand", hero.transform);
		HealthController health = hero.AddComponent<HealthController>();
		health.isPlayer = true;
		health.power = 100f;
		EngineHost.Blank(health);
		hero.AddComponent<PlayerTrigger>();
		GameObject lift = Obj("CarLift", hero.transform);
		CarLift carLift = lift.AddComponent<CarLift>();
		Collider<BoxCollider>(lift, true);
		carLift.liftCarParent = Obj("LiftCarParent", lift.transform);
		carLift.carTransform = Obj("CarHold", lift.transform, typeof(BoxCollider)).transform;
		carLift.carTransform.GetComponent<BoxCollider>().enabled = false;
		return hero;
	}

	// A car the hero can lift: its trigger box is what the hero's CarLift reaches and, once thrown, the enemy killer;
	// child 1 is its solid box. It rests kinematic (the stand-in has no road to hold it) until it is thrown.
	private static GameObject LiftCar(Transform parent)
	{
		GameObject car = Obj("LiftCar", parent, typeof(Rigidbody));
		car.tag = "LiftCar";
		car.transform.position = new Vector3(2f, 10.6f, 3f);
		car.GetComponent<Rigidbody>().isKinematic = true;
		Collider<BoxCollider>(car, true);
		Obj("Body", car.transform, typeof(MeshRenderer));
		Obj("Solid", car.transform, typeof(BoxCollider));
		ThrowingCarModule module = car.AddComponent<ThrowingCarModule>();
		module.enemyKiller = car;
		module.Fire = Obj("Fire", car.transform);
		module.Fire.SetActive(false);
		EngineHost.Blank(module);
		return car;
	}

	// A mission enemy or gangster: asleep (EnemyAI and agent off) until the instructions end.
	private static GameObject Fighter(string name, string leftArm, bool awake)
	{
		GameObject enemy = Obj(name, null, typeof(Animator), typeof(CapsuleCollider), typeof(bl_MiniMapItem));
		enemy.tag = "Enemy";
		NavMeshAgent agent = enemy.AddComponent<NavMeshAgent>();
		agent.enabled = awake;
		EnemyAI ai = enemy.AddComponent<EnemyAI>();
		ai.enabled = awake;
		ai.followThreshold = 30f;
		ai.attackThreshold = 2f;
		ai.L_Arm = Limb(leftArm, enemy.transform);
		ai.R_Arm = Limb("R_Arm", enemy.transform);
		ai.Leg = Limb("Leg", enemy.transform);
		ai.mouth = Obj("mouth", enemy.transform).transform;
		EngineHost.Blank(ai);
		HealthController health = enemy.AddComponent<HealthController>();
		health.power = 100f;
		health.reward = 20;
		health.healthBar = Obj("HealthBar", enemy.transform, typeof(Image));
		EngineHost.Blank(health);
		EngineHost.Blank(enemy.GetComponent<bl_MiniMapItem>());
		return enemy;
	}

	// An arm or the leg: its trigger is off until EnemyAI's attack event enables it; a contact then deals the blow.
	private static GameObject Limb(string name, Transform enemy)
	{
		GameObject limb = Obj(name, enemy);
		Collider<BoxCollider>(limb, true).enabled = false;
		limb.AddComponent<EnemyAttackCollider>().damage = 2f;
		return limb;
	}
}
