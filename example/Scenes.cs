// What the Unity editor's scenes and Resources folder hold for this game, rebuilt for the engine stand-in:
// each scene is blank placeholders (no art) plus the scripts that carry behaviour, wired as the scripts expect.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	public const string Boot = "StartScene";

	public static void Register()
	{
		EngineHost.Scene(Boot, BuildBoot);
		EngineHost.Scene("MenuScene", BuildMenu);
		EngineHost.Scene("LoadingScene", BuildLoading);
		EngineHost.Scene("GamePlay", BuildGamePlay);
		RegisterAssets();
	}

	// A scene object (or, inside EngineHost.Asset, a prefab part) under parent.
	public static GameObject Obj(string name, Transform parent = null, params Type[] components)
	{
		GameObject g = new GameObject(name, components);
		if (parent != null)
		{
			g.transform.SetParent(parent);
			g.transform.localPosition = new Vector3(0f, 0f, 0f);
		}
		return g;
	}

	public static GameObject Ui(string name, Transform parent, bool active = true, params Type[] components)
	{
		GameObject g = Obj(name, parent, new Type[] { typeof(RectTransform) }.Concat(components).ToArray());
		g.SetActive(active);
		return g;
	}

	public static GameObject[] Many(string prefix, int count, Transform parent, params Type[] components)
	{
		return Enumerable.Range(0, count).Select((int i) => Ui(prefix + (i + 1), parent, true, components)).ToArray();
	}

	public static T Collider<T>(GameObject g, bool trigger) where T : Collider
	{
		T c = g.AddComponent<T>();
		c.isTrigger = trigger;
		return c;
	}

	private static void BuildBoot()
	{
		EngineHost.Blank(Obj("Canvas").AddComponent<startLoading>());
	}

	private static void BuildLoading()
	{
		EngineHost.Blank(Obj("Canvas").AddComponent<LoadingScene>());
	}
}
