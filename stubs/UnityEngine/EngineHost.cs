// Stand-in for Unity's engine (UnityEngine.dll): the host side, what the Unity editor and player do around the scripts.
// Only the example and the tests call it: run frames, register scenes and Resources assets, deliver contacts,
// press input buttons, and give a script's unset art fields blank placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class EngineHost
	{
		private static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();

		internal static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

		internal static readonly HashSet<string> s_Pressed = new HashSet<string>();

		private static string s_PendingScene;

		// The fixed frame length, in unscaled seconds.
		public static float FrameTime = 0.02f;

		public static string ActiveScene { get; private set; }

		public static bool QuitRequested { get; internal set; }

		// Told each scene name as it is loaded.
		public static event Action<string> SceneLoaded;

		// The console: the last messages the scripts logged; printed too when Echo is set.
		public static readonly List<string> Console = new List<string>();

		public static bool Echo;

		internal static void Logged(string message)
		{
			if (Console.Count >= 1000)
			{
				Console.RemoveAt(0);
			}
			Console.Add(message);
			if (Echo)
			{
				System.Console.WriteLine(message);
			}
		}

		// Exceptions the scripts threw (Unity logs them and goes on).
		public static readonly List<string> Errors = new List<string>();

		// Forgets everything: scene objects, scenes, assets, time, PlayerPrefs (the file too, when one is named).
		public static void Reset(string prefsFile = null)
		{
			Engine.Clear();
			s_Scenes.Clear();
			s_Assets.Clear();
			s_Pressed.Clear();
			s_PendingScene = null;
			ActiveScene = null;
			QuitRequested = false;
			Errors.Clear();
			Console.Clear();
			PlayerPrefs.Open(prefsFile);
		}

		public static void Scene(string name, Action build)
		{
			s_Scenes[name] = build;
		}

		// A prefab for Resources.Load: built outside the scene, its scripts asleep until it is instantiated.
		public static GameObject Asset(string path, Func<GameObject> build)
		{
			Engine.BuildingPrefab = true;
			try
			{
				GameObject prefab = build();
				s_Assets[path] = prefab;
				return prefab;
			}
			finally
			{
				Engine.BuildingPrefab = false;
			}
		}

		public static void Asset(string path, Object asset)
		{
			s_Assets[path] = asset;
		}

		// A scene object by name, active or not (the editor's hierarchy search).
		public static GameObject Find(string name) => Engine.Objects().FirstOrDefault((GameObject g) => g.name == name);

		// Loads at once (SceneManager.LoadScene from a script waits for the end of the frame, as in Unity).
		public static void Load(string name)
		{
			if (!s_Scenes.TryGetValue(name, out Action build))
			{
				throw new ArgumentException("Scene '" + name + "' is not registered with the host.");
			}
			s_PendingScene = null;
			ActiveScene = name;
			Engine.LoadScene(build);
			SceneLoaded?.Invoke(name);
		}

		internal static void RequestScene(string name)
		{
			s_PendingScene = name;
		}

		// A scene requested between frames (a button press) loads before the frame's scripts run.
		public static void Step()
		{
			if (s_PendingScene != null)
			{
				Load(s_PendingScene);
			}
			Engine.Step(FrameTime);
			s_Pressed.Clear();
			if (s_PendingScene != null)
			{
				Load(s_PendingScene);
			}
		}

		// Runs frames for this many unscaled seconds, or until Application.Quit.
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !QuitRequested; i--)
			{
				Step();
			}
		}

		// Runs frames until the condition holds; false if it did not within the time given.
		public static bool RunUntil(Func<bool> condition, float seconds)
		{
			for (int i = (int)Math.Round(seconds / FrameTime); i > 0; i--)
			{
				if (condition())
				{
					return true;
				}
				Step();
			}
			return condition();
		}

		// Input.GetButtonDown(name) answers true during the next frame.
		public static void Press(string button)
		{
			s_Pressed.Add(button);
		}

		// What Unity's physics reports when two colliders meet: OnTriggerEnter/Stay/Exit (phase "Enter", "Stay", "Exit")
		// on both objects, each told the other's collider; where neither is a trigger, OnCollision... with a Collision.
		// Nothing where either collider is disabled or its object inactive.
		public static void Contact(Collider a, Collider b, string phase = "Enter")
		{
			if (!Object.Alive(a) || !Object.Alive(b) || !a.enabled || !b.enabled || !a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy)
			{
				return;
			}
			bool trigger = a.isTrigger || b.isTrigger;
			Tell(a, b, trigger, phase);
			Tell(b, a, trigger, phase);
		}

		private static void Tell(Collider self, Collider other, bool trigger, string phase)
		{
			if (!Object.Alive(self) || !Object.Alive(other) || !self.gameObject.activeInHierarchy)
			{
				return;
			}
			object arg = trigger ? (object)other : new Collision(other);
			string message = (trigger ? "OnTrigger" : "OnCollision") + phase;
			foreach (MonoBehaviour m in self.gameObject.m_Components.OfType<MonoBehaviour>().ToArray())
			{
				if (!m.m_Destroyed && m.enabled && m.m_Awoken)
				{
					Engine.Call(m, message, arg);
				}
			}
		}

		// Blank placeholders for a script's unset art fields (public or [SerializeField], not [HideInInspector]):
		// GameObjects, UI parts, sounds, effects, sprites and materials, each a child of the script's object.
		public static T Blank<T>(T script) where T : Component
		{
			for (Type t = script.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.GetCustomAttribute<HideInInspector>() != null || f.GetValue(script) != null)
					{
						continue;
					}
					Object blank = Placeholder(f.FieldType, f.Name, script.transform);
					if (blank != null)
					{
						f.SetValue(script, blank);
					}
				}
			}
			return script;
		}

		private static readonly Type[] s_Art = new Type[]
		{
			typeof(GameObject), typeof(Image), typeof(Text), typeof(Slider), typeof(Button), typeof(AudioSource),
			typeof(ParticleSystem), typeof(Renderer), typeof(MeshRenderer), typeof(Animation), typeof(Animator), typeof(Camera)
		};

		private static Object Placeholder(Type type, string name, Transform parent)
		{
			if (type == typeof(Sprite) || type == typeof(Material))
			{
				return (Object)Activator.CreateInstance(type);
			}
			if (!s_Art.Contains(type))
			{
				return null;
			}
			bool ui = typeof(UIBehaviour).IsAssignableFrom(type);
			GameObject g = ui ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
			g.transform.SetParent(parent);
			g.transform.localPosition = new Vector3(0f, 0f, 0f);
			return type == typeof(GameObject) ? g : (Object)g.AddComponent(type == typeof(Renderer) ? typeof(MeshRenderer) : type);
		}

		internal static void Fail(MonoBehaviour m, string message, Exception e)
		{
			string text = m.GetType().Name + "." + message + " on " + m.name + ": " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace;
			Errors.Add(text);
			System.Console.Error.WriteLine(text);
		}
	}
}
