// The city's events: the house boss, the tower defense (its lead, portals, field and the Defense hero) and the
// thief, with the Resources prefabs their scripts load: the wave foes and the bullets.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	// The tower defense lead stands here; the portals, the field and the Defense hero are placed around it.
	private static readonly Vector3 TowerSpot = new Vector3(156.46f, 10.6f, -276.41f);

	static partial void RegisterEventAssets()
	{
		EngineHost.Asset("Enemy/Missile", () => Missile("Missile", 1));
		EngineHost.Asset("Enemy/TreeEnemy", () => Tree("TreeEnemy", 0));
		EngineHost.Asset("Enemy/TrueBullet", () => Bullet("TrueBullet", typeof(TrueBullet)));
		EngineHost.Asset("Enemy/HouseBullet", () => Bullet("HouseBullet", typeof(HousesBullet)));
		// The wave zombie (Enemy/zombie) and the iron man elf that joins at the end (Elves/IronMan, UI/ElvesBar)
		// come with the city's powers.
		EngineHost.Asset("Effects/NukeVerticalExplosionFire", () => Obj("NukeVerticalExplosionFire"));
	}

	static partial void BuildCityEvents(Transform city)
	{
		Hudscript hud = UnityEngine.Object.FindObjectOfType<Hudscript>();
		BuildHouseBoss(city);
		BuildTowerDefense(city, hud);
		BuildThief(city, hud);
	}

	// A tower-defense foe on EnemyAiNew (layer 16, tag Enemy1, as the elves hunt them) with its health bar.
	private static EnemyAiNew Foe(string name, int type, params Type[] parts)
	{
		GameObject foe = Obj(name, null, parts);
		foe.layer = 16;
		foe.tag = "Enemy1";
		Collider<BoxCollider>(foe, false);
		EnemyAiNew ai = foe.AddComponent<EnemyAiNew>();
		ai.EnemyType = type;
		ai.healthBar = Obj("HealthBar", foe.transform, typeof(Image));
		return ai;
	}

	// The bomber: walks up and explodes; its blast collider (EnemyExplosion) and effect wait switched off.
	// The capsule is for the giant that the guilt calls (BlastBoosEnemy switches the box for it).
	private static GameObject Bomber(string name, int type)
	{
		EnemyAiNew ai = Foe(name, type, typeof(Animator), typeof(AudioSource));
		ai.gameObject.AddComponent<CapsuleCollider>().enabled = false;
		ai.Collider = Obj("Collider", ai.transform);
		Collider<BoxCollider>(ai.Collider, true);
		ai.Collider.AddComponent<EnemyExplosion>();
		ai.Collider.SetActive(false);
		ai.ExplosionEffect = Obj("ExplosionEffect", ai.transform);
		ai.ExplosionEffect.SetActive(false);
		EngineHost.Blank(ai);
		return ai.gameObject;
	}

	// The tree: its attack clip carries the NewEvent that throws a TrueBullet.
	private static GameObject Tree(string name, int type)
	{
		EnemyAiNew ai = Foe(name, type, typeof(Animator), typeof(bl_MiniMapItem));
		ai.GetComponent<Animator>().runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip { name = "attack" });
		EngineHost.Blank(ai);
		return ai.gameObject;
	}

	private static GameObject Missile(string name, int type)
	{
		GameObject missile = Obj(name, null, typeof(Animator), typeof(AudioSource));
		missile.layer = 16;
		missile.tag = "Enemy1";
		Collider<BoxCollider>(missile, false);
		NpcDeformed npc = missile.AddComponent<NpcDeformed>();
		npc.TypeNpc = type;
		npc.healthBar = Obj("HealthBar", missile.transform, typeof(Image));
		npc.ExplosionEffect = Obj("ExplosionEffect", missile.transform);
		npc.ExplosionEffect.SetActive(false);
		EngineHost.Blank(npc);
		return missile;
	}

	private static GameObject Bullet(string name, Type script)
	{
		GameObject bullet = Obj(name);
		Collider<BoxCollider>(bullet, true);
		bullet.AddComponent(script);
		return bullet;
	}

	private static GameObject Spot(string name, Transform parent, float x, float y, float z, bool active = true)
	{
		GameObject spot = Obj(name, parent);
		spot.transform.position = new Vector3(x, y, z);
		spot.SetActive(active);
		return spot;
	}

	// The house boss: asleep (animator off) until the hero touches its top; arms hit, the head holds its health.
	private static void BuildHouseBoss(Transform city)
	{
		GameObject house = Spot("HouseBoss", city, 215f, 10.6f, -300f);
		Animator anim = house.AddComponent<Animator>();
		anim.enabled = false;
		anim.runtimeAnimatorController = new RuntimeAnimatorController(new AnimationClip { name = "Touzhi" });
		Houses houses = house.AddComponent<Houses>();
		houses.anim = anim;
		houses.obj = Spot("Muzzle", house.transform, 215f, 20f, -300f);
		houses.TopCollder = Obj("Top", house.transform, typeof(BoxCollider));
		HousesTopCollder top = houses.TopCollder.AddComponent<HousesTopCollder>();
		top.anim = anim;
		top.Lbox = HouseArm("LeftArm", house.transform);
		top.Rbox = HouseArm("RightArm", house.transform);
		top.effect_left = Spot("EffectLeft", house.transform, 212f, 12f, -300f, false);
		top.effect_right = Spot("EffectRight", house.transform, 218f, 12f, -300f, false);
		GameObject head = Obj("Head", house.transform, typeof(BoxCollider));
		houses.Health = head;
		top.Headobj = head;
		Houseshp hp = head.AddComponent<Houseshp>();
		hp.healthBar = Obj("HealthBar", head.transform, typeof(Image));
		hp.obj = house;
		hp.HouseshpType = 2;
		hp.reward_1 = Spot("HouseReward", city, 215f, 10.6f, -300f, false);
		EngineHost.Blank(hp);
		EngineHost.Blank(top);
	}

	private static BoxCollider HouseArm(string name, Transform house)
	{
		GameObject arm = Obj(name, house);
		arm.AddComponent<HousesRAttackCollder>();
		arm.SetActive(false);
		return Collider<BoxCollider>(arm, true);
	}

	// The tower defense: the lead (touched, it opens three portals), the wave parent, the field that marches last,
	// the trigger round the lead that calls the Defense hero, and the camera spots the script cuts to.
	private static void BuildTowerDefense(Transform city, Hudscript hud)
	{
		GameObject root = Obj("TowerDefenseObj", city);
		GameObject lead = Spot("TowerDefenseLead", root.transform, TowerSpot.x, TowerSpot.y, TowerSpot.z);
		lead.tag = "TowerDefenseLead";
		Collider<BoxCollider>(lead, false);
		lead.AddComponent<Rigidbody>().useGravity = false;
		TowerDefense td = lead.AddComponent<TowerDefense>();
		td.anim = lead.AddComponent<Animator>();
		td.TowerDefenseObj = root;
		td.GameplayUI = hud.gameplayUI;
		td.Joystick_Region = hud.JoystickRegion;
		td.Jump_Button = Ui("JumpButton", hud.controlFreakUI.transform);
		td.DialogBoxPanel = hud.DialogBoxPanel;
		td.DialogBoxTipsPanel = hud.DialogBoxTipsPanel;
		td.HealthBarObj = Obj("HealthBarObj", lead.transform);
		td.healthBar = Obj("HealthBar", td.HealthBarObj.transform, typeof(Image));
		td.Portalpos = Spot("Portalpos", root.transform, TowerSpot.x - 30f, 10.6f, TowerSpot.z, false);
		td.Portalpos1 = Spot("Portalpos1", root.transform, TowerSpot.x, 10.6f, TowerSpot.z + 30f, false);
		td.Portalpos2 = Spot("Portalpos2", root.transform, TowerSpot.x + 30f, 10.6f, TowerSpot.z, false);
		td.Portal = Spot("Portal", root.transform, TowerSpot.x, 30f, TowerSpot.z + 15f);
		td.Porta2 = Spot("Porta2", root.transform, TowerSpot.x, 30f, TowerSpot.z - 40f);
		td.Porta3 = Spot("Porta3", root.transform, 152f, 30f, -346.3f);
		td.Porta4 = Spot("Porta4", root.transform, TowerSpot.x, 50f, TowerSpot.z - 20f);
		td.EnemyObjParet = Obj("EnemyObjParet", root.transform);

		td.EnemyObj = Obj("EnemyObj", root.transform);
		GameObject[] field = new GameObject[] { Bomber("zombie", 10), Tree("TreeEnemy1", 12), Missile("NpcDeformed", 2) };
		for (int i = 0; i < field.Length; i++)
		{
			field[i].transform.SetParent(td.EnemyObj.transform);
			field[i].transform.position = new Vector3(TowerSpot.x - 10f + 10f * i, 10.81f, TowerSpot.z - 40f);
			MonoBehaviour ai = field[i].GetComponent<EnemyAiNew>() ?? (MonoBehaviour)field[i].GetComponent<NpcDeformed>();
			ai.enabled = false;
		}
		td.EnemyObj.SetActive(false);

		GameObject zone = Obj("DefenseZone", lead.transform);
		Collider<BoxCollider>(zone, true);
		zone.AddComponent<TowerDefenseCollider>();

		td.Defense = Spot("Defense", root.transform, 152f, 25.68f, -346.3f);
		td.Defense.AddComponent<Animator>();
		td.Defense.AddComponent<Rigidbody>().useGravity = false;
		TowerDefenseCollider hero = td.Defense.AddComponent<TowerDefenseCollider>();
		hero.DefensePanel = hud.DefensePanel;
		hero.Defense = td.Defense;
		hero.luoeffect = Obj("luoeffect", td.Defense.transform);
		hero.luoeffect.SetActive(false);
		EngineHost.Blank(hero);
		td.Defense.SetActive(false);
	}

	// The thief: its trigger wakes it; it drills between waypoints under the street (local y 7.8, as it moves).
	private static void BuildThief(Transform city, Hudscript hud)
	{
		hud.ThiefPos = Obj("ThiefPos", city);
		GameObject thief = Spot("Thief", hud.ThiefPos.transform, 215f, 11f, -330f);
		thief.layer = 16;
		Collider<BoxCollider>(thief, true);
		thief.AddComponent<Animator>();
		ThiefEnemy enemy = thief.AddComponent<ThiefEnemy>();
		enemy.StealSource = thief.AddComponent<AudioSource>();
		enemy.GoleEffe = Spot("GoleEffe", thief.transform, 215f, 11f, -330f, false).AddComponent<ParticleSystem>();
		enemy.Dixiaeffects = Spot("Dixiaeffects", thief.transform, 215f, 11f, -330f, false);
		EnemyAiNew ai = thief.AddComponent<EnemyAiNew>();
		ai.healthBar = Obj("HealthBar", thief.transform, typeof(Image));
		EngineHost.Blank(ai);
		thief.SetActive(false);

		GameObject trigger = Spot("ThiefTrigger", hud.ThiefPos.transform, 200f, 10.6f, -305f);
		Collider<BoxCollider>(trigger, true);
		ThiefTrigger wake = trigger.AddComponent<ThiefTrigger>();
		wake.ThiefObj = thief;
		wake.wayPoints = new List<Transform>();
		for (int i = 0; i < 3; i++)
		{
			wake.wayPoints.Add(Spot("ThiefPoint" + (i + 1), hud.ThiefPos.transform, 230f + 15f * i, 7.8f, -330f + 10f * i).transform);
		}
	}
}
