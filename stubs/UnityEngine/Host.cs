// Stand-in for the Unity engine: the stand-in-only calls of the host and the tests (register a level
// builder, run a frame, set the touches, read the events, reset). Unity itself does these inside the player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		private static List<GameObject> s_objects = new List<GameObject>();
		private static List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		private static List<IEnumerator> s_coroutines = new List<IEnumerator>();
		private static List<string> s_events = new List<string>();
		private static Dictionary<string, System.Action> s_levels = new Dictionary<string, System.Action>();
		internal static string s_pendingLevel;
		internal static Touch[] s_touches = new Touch[0];

		// Called on each MonoBehaviour before its Awake, as the scene's inspector set its fields.
		public static System.Action<MonoBehaviour> inspector;
		public static string resourcesPath;
		public static string loadedLevel { get; private set; }

		static Host()
		{
			Reset();
		}

		public static IEnumerable<GameObject> objects { get { return s_objects.ToArray(); } }

		public static void Reset()
		{
			ClearScene();
			s_events.Clear();
			s_levels.Clear();
			s_pendingLevel = null;
			s_touches = new Touch[0];
			Resources.s_loaded.Clear();
			PlayerPrefs.DeleteAll();
			AudioListener.pause = false;
			Screen.width = 960;
			Screen.height = 640;
			Time.deltaTime = 0;
			inspector = null;
			loadedLevel = null;
			resourcesPath = System.IO.Path.Combine(AppContext.BaseDirectory, "Resources");
		}

		public static void RegisterLevel(string name, System.Action builder)
		{
			s_levels[name] = builder;
		}

		public static void LoadLevel(string name)
		{
			ClearScene();
			loadedLevel = name;
			Record("level " + name);
			System.Action builder;
			if (s_levels.TryGetValue(name, out builder))
			{
				builder();
			}
			else
			{
				Debug.LogError("Level '" + name + "' is not registered");
			}
		}

		public static void SetTouches(params Touch[] touches)
		{
			s_touches = touches;
		}

		public static List<string> TakeEvents()
		{
			List<string> events = new List<string>(s_events);
			s_events.Clear();
			return events;
		}

		// One frame, as Unity runs it: Start for new behaviours, Update for all, coroutines,
		// animations, then the level that LoadLevel asked for.
		public static void RunFrame(float seconds)
		{
			Time.deltaTime = seconds;
			IEnumerator[] waiting = s_coroutines.ToArray();
			foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
			{
				if (!behaviour.m_started && !behaviour.m_destroyed)
				{
					behaviour.m_started = true;
					IEnumerator routine = Call(behaviour, "Start") as IEnumerator;
					if (routine != null && routine.MoveNext())
					{
						s_coroutines.Add(routine);
					}
				}
			}
			foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
			{
				if (behaviour.m_started && !behaviour.m_destroyed)
				{
					Call(behaviour, "Update");
				}
			}
			foreach (IEnumerator routine in waiting)
			{
				if (s_coroutines.Contains(routine) && !routine.MoveNext())
				{
					s_coroutines.Remove(routine);
				}
			}
			foreach (GameObject gameObject in s_objects.ToArray())
			{
				Animation animation = gameObject.animation;
				if (animation != null)
				{
					animation.Advance(seconds);
				}
			}
			if (s_pendingLevel != null)
			{
				string level = s_pendingLevel;
				s_pendingLevel = null;
				LoadLevel(level);
			}
		}

		// Destroys every GameObject of the level, with its behaviours and coroutines.
		private static void ClearScene()
		{
			foreach (GameObject gameObject in s_objects.ToArray())
			{
				Remove(gameObject);
			}
			s_coroutines.Clear();
		}

		internal static void Record(string message)
		{
			s_events.Add(message);
		}

		internal static void Add(GameObject gameObject)
		{
			s_objects.Add(gameObject);
		}

		internal static void AddBehaviour(MonoBehaviour behaviour)
		{
			s_behaviours.Add(behaviour);
			Call(behaviour, "Awake");
		}

		internal static void Remove(GameObject gameObject)
		{
			gameObject.m_destroyed = true;
			s_objects.Remove(gameObject);
			foreach (Component component in gameObject.m_components)
			{
				component.m_destroyed = true;
				s_behaviours.Remove(component as MonoBehaviour);
			}
		}

		// Unity finds Awake, Start and Update by name, public or private, on the class or a base class.
		private static object Call(MonoBehaviour behaviour, string method)
		{
			for (Type type = behaviour.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
			{
				MethodInfo info = type.GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				if (info != null)
				{
					try
					{
						return info.Invoke(behaviour, null);
					}
					catch (TargetInvocationException e)
					{
						System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					}
				}
			}
			return null;
		}
	}
}
