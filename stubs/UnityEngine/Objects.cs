// Stand-in for the Unity engine: objects, components and assets, keeping their state so that the game's
// scripts run and a host can read what they did. Nothing is rendered and no sound is played.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool m_destroyed;

		public string name { get; set; }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			// Only the name is carried over, whereas Unity appends "(Clone)" to a copy's name; the
			// components are added fresh with default field values, whereas Unity copies the
			// original's values.
			GameObject copy = new GameObject(source.name);
			copy.layer = source.layer;
			foreach (Component component in source.m_components)
			{
				if (!(component is Transform))
				{
					copy.AddComponent(component.GetType());
				}
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.transform.localScale = source.transform.localScale;
			return copy;
		}

		public static void Destroy(Object obj)
		{
			// Removal is immediate and a component passed in is ignored, whereas Unity destroys
			// either kind after the current Update loop.
			GameObject gameObject = obj as GameObject;
			if (gameObject != null)
			{
				Host.Remove(gameObject);
			}
		}
	}

	public class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();

		public int layer;

		public GameObject(string name) : this(name, false)
		{
		}

		internal GameObject(string name, bool asset)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			if (!asset)
			{
				Host.Add(this);
			}
		}

		public Transform transform { get; private set; }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.m_gameObject = this;
			m_components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour != null)
			{
				if (Host.inspector != null)
				{
					Host.inspector(behaviour);
				}
				Host.AddBehaviour(behaviour);
			}
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			foreach (Component component in m_components)
			{
				if (component is T)
				{
					return (T)component;
				}
			}
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject { get { return m_gameObject; } }
		public Transform transform { get { return m_gameObject.transform; } }
		public AudioSource audio { get { return m_gameObject.GetComponent<AudioSource>(); } }
	}

	public class Behaviour : Component
	{
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_started;
	}

	public class Transform : Component
	{
		private Transform m_parent;

		public Vector3 localPosition;
		public Vector3 eulerAngles;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Transform parent
		{
			get { return m_parent; }
			set
			{
				Vector3 world = position;
				m_parent = value;
				position = world;
			}
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Material
	{
		private Dictionary<string, Color> m_colors = new Dictionary<string, Color>();
		private Dictionary<string, Vector2> m_offsets = new Dictionary<string, Vector2>();

		public void SetColor(string propertyName, Color color) { m_colors[propertyName] = color; }
		public void SetTextureOffset(string propertyName, Vector2 offset) { m_offsets[propertyName] = offset; }
	}

	// Every clip lasts CLIP_LENGTH seconds; the frame loop advances the time.
	public class Animation : Behaviour
	{
		public const float CLIP_LENGTH = 1f;

		private float m_time;

		public string clipName { get; private set; }
		public bool isPlaying { get; private set; }

		public bool Play(string animation)
		{
			if (!(isPlaying && clipName == animation))
			{
				clipName = animation;
				m_time = 0;
				isPlaying = true;
			}
			// Always true here, even for a clip the object lacks; Unity returns false when the
			// animation cannot be played.
			return true;
		}

		public bool Play()
		{
			if (clipName == null)
			{
				return false;
			}
			return Play(clipName);
		}

		public void Stop()
		{
			isPlaying = false;
		}

		public bool IsPlaying(string animation)
		{
			return isPlaying && clipName == animation;
		}

		internal void Advance(float seconds)
		{
			if (!isPlaying)
			{
				return;
			}
			m_time += seconds;
			if (m_time >= CLIP_LENGTH - 0.0001f)
			{
				isPlaying = false;
			}
		}
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Host.Record("music " + gameObject.name);
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip != null)
			{
				Host.Record("sound " + clip.name);
			}
		}
	}

	public static class AudioListener
	{
		public static bool pause;
	}

	public class AudioClip : Object
	{
	}

	public class TextAsset : Object
	{
		public byte[] bytes { get; internal set; }
		public string text { get { return System.Text.Encoding.UTF8.GetString(bytes); } }
	}

	// Orthographic: one world unit is one screen pixel, origin at the bottom left.
	public class Camera
	{
		private static Camera s_main = new Camera();

		public static Camera main { get { return s_main; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return position;
		}
	}
}
