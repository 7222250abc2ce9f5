// Starts the game for a test as a fresh launch would: the engine emptied, the scripts' static fields back to
// their first values, the example's scenes and assets registered, then the named scene loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
	/// <summary>
	/// Snapshot of every writable static field in the scripts' assembly. It is taken once and
	/// written back on each launch, so state left by one test never reaches the next.
	/// </summary>
	private static Dictionary<FieldInfo, object> statics;

	public static void Launch(string scene, Action setup = null)
	{
		Assembly scripts = typeof(Hudscript).Assembly;
		// Constants and readonly fields cannot be written back, so they are skipped. Fields of an
		// open generic type have no value to read, so those types are skipped too.
		IEnumerable<FieldInfo> fields = scripts.GetTypes().Where((Type t) => !t.IsGenericTypeDefinition).SelectMany((Type t) => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)).Where((FieldInfo f) => !f.IsLiteral && !f.IsInitOnly);
		// The snapshot is taken on the first call only, before any test has changed a static.
		// Later calls reuse it.
		if (statics == null)
		{
			statics = fields.ToDictionary((FieldInfo f) => f, (FieldInfo f) => f.GetValue(null));
		}
		foreach (KeyValuePair<FieldInfo, object> kv in statics)
		{
			kv.Key.SetValue(null, kv.Value);
		}
		EngineHost.Reset();
		// A fixed seed makes every Random-driven outcome, such as medical-kit drops, repeat on
		// each run.
		UnityEngine.Random.InitState(7);
		Scenes.Register();
		// Setup runs after the scenes are registered and before the load, so the prefs and
		// Constants it sets are in place when the scene's scripts start.
		setup?.Invoke();
		EngineHost.Load(scene);
	}

	// The free-roam city with the chosen hero (mode "1" of the menu's pohuai).
	public static Hudscript FreeRoam(int hero = 0)
	{
		Launch("GamePlay", delegate
		{
			Constants.selectedCharacter = hero;
			PlayerPrefs.SetString("shijian", "1");
		});
		// Free roam has no instructions to wait out; one frame is enough.
		EngineHost.Step();
		return Hudscript.inst;
	}

	// A mission level with the chosen hero, run until the instructions end and the enemies wake.
	public static Hudscript Mission(int level, int hero = 0)
	{
		Launch("GamePlay", delegate
		{
			Constants.selectedCharacter = hero;
			Constants.selectedLevel = level;
			PlayerPrefs.SetString("shijian", "0");
		});
		// Waits up to 30 s for the instructions to end and the gameplay UI to appear.
		// Hudscript.inst is null until the scene creates it.
		EngineHost.RunUntil(() => Hudscript.inst != null && Hudscript.inst.gameplayUI.activeSelf, 30f);
		return Hudscript.inst;
	}

	public static T Find<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectOfType<T>();

	public static GameObject Named(string name) => EngineHost.Find(name);

	// The hero's attack as its animation plays it: the press, the start event, the fist meeting the target, the end event.
	public static void Attack(Hudscript hud, Collider target, bool kick = false)
	{
		if (kick)
		{
			hud.OnKickPressed();
		}
		else
		{
			hud.OnPunchPress();
		}
		hud.Player.SendMessage("AttackStartEvent", kick ? "kick" : "punch");
		// The fist is the collider on Quantao.Co, not the hero's body collider.
		EngineHost.Contact(hud.Player.GetComponent<Quantao>().Co.GetComponent<Collider>(), target);
		EngineHost.Step();
		hud.Player.SendMessage("AttackEndEvent", "end");
	}

	// A mission foe's left-arm attack as its animation plays it: the enable event, the arm meeting the target, the disable event.
	public static void Blow(EnemyAI foe, Collider target)
	{
		foe.gameObject.SendMessage("L_Arm_collider_enable");
		EngineHost.Contact(foe.L_Arm.GetComponent<Collider>(), target);
		foe.gameObject.SendMessage("L_Arm_collider_disable");
	}
}
