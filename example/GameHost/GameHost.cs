// The rest of the host's part that Unity played for the Honey Badger scripts: it builds each scene with the
// objects it held, runs frames and turns commands into touches.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using Obnotia.Graphics;
using Obnotia.Renlavio;

public static class GameHost
{
	public const float FRAME = 1f / 30f;

	private static UIManager s_manager;
	private static Touch[] s_held = new Touch[0];

	// Registers a builder for each level and loads the first one.
	public static void Start()
	{
		s_held = new Touch[0];
		Host.inspector = Fill;
		Register("Splash", false, typeof(GUISplash));
		Register("Titlescreen", true, typeof(GUIMenu));
		Register("Game", true, typeof(GUIGame), typeof(Factory));
		Register("Results", true, typeof(GUIResults));
		Register("Trophies", true, typeof(GUITrophies));
		Register("Unlockable", true, typeof(GUIUnlockables));
		Register("Credits", true, typeof(GUICredits));
		Register("About", true, typeof(GUIAbout));
		Register("Moregames", true, typeof(GUIMoregames));
		Register("Controls", true, typeof(GUIControlsScreen));
		Host.LoadLevel("Splash");
	}

	private static void Register(string level, bool ui, params Type[] behaviours)
	{
		Host.RegisterLevel(level, () =>
		{
			if (ui)
			{
				new GameObject("UIRoot").AddComponent<UIRoot>();
				s_manager = new GameObject("UIManager").AddComponent<UIManager>();
			}
			for (int i = 0; i < behaviours.Length; i++)
			{
				GameObject gameObject = new GameObject(behaviours[i].Name);
				if (i == 0)
				{
					gameObject.AddComponent<AudioSource>();
				}
				gameObject.AddComponent(behaviours[i]);
			}
		});
	}

	// As the scene's inspector: the managers, and a clip named after each public AudioClip field.
	private static void Fill(MonoBehaviour behaviour)
	{
		foreach (FieldInfo field in behaviour.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (field.FieldType == typeof(UIManager))
			{
				field.SetValue(behaviour, s_manager);
			}
			else if (field.FieldType == typeof(AudioClip))
			{
				AudioClip clip = new AudioClip();
				clip.name = field.Name;
				field.SetValue(behaviour, clip);
			}
		}
	}

	public static void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FRAME); i > 0; i--)
		{
			Host.RunFrame(FRAME);
		}
	}

	// x, y: pixels from the top left. The touch is down one frame and up the next.
	public static void Tap(float x, float y)
	{
		Frame(Touch(1, x, y, TouchPhase.Began));
		Frame(Touch(1, x, y, TouchPhase.Ended));
		Host.SetTouches(s_held);
	}

	public static void Hold(float x, float y)
	{
		Frame(Touch(0, x, y, TouchPhase.Began));
		s_held = new Touch[] { Touch(0, x, y, TouchPhase.Stationary) };
		Host.SetTouches(s_held);
	}

	public static void Release()
	{
		if (s_held.Length > 0)
		{
			s_held[0].phase = TouchPhase.Ended;
			Frame();
			s_held = new Touch[0];
		}
		Host.SetTouches(s_held);
	}

	// Taps the middle of the shown sprite with that texture; false when none is shown.
	public static bool Press(string texture)
	{
		Sprite sprite = FindShown(texture);
		if (sprite == null)
		{
			return false;
		}
		Tap(sprite.position.x + sprite.width * 0.5f, -sprite.position.y + sprite.height * 0.5f);
		return true;
	}

	public static Sprite FindShown(string texture)
	{
		if (UIRoot.instance == null || UIRoot.firstManager == null)
		{
			return null;
		}
		IList<Sprite> sprites = UIRoot.firstManager.sprites;
		for (int i = sprites.Count - 1; i >= 0; i--)
		{
			if (sprites[i].shown && sprites[i].textureName == texture)
			{
				return sprites[i];
			}
		}
		return null;
	}

	// The shown sprites (texture and rectangle from the top left), the shown texts and the game objects.
	public static List<string> Screen()
	{
		List<string> lines = new List<string>();
		if (UIRoot.instance != null && UIRoot.firstManager != null)
		{
			foreach (Sprite sprite in UIRoot.firstManager.sprites)
			{
				if (sprite.shown)
				{
					lines.Add(string.Format(CultureInfo.InvariantCulture, "sprite {0} {1:0} {2:0} {3:0} {4:0}", sprite.textureName, sprite.position.x, -sprite.position.y, sprite.width, sprite.height));
				}
			}
			foreach (UITextInstance text in UIRoot.firstManager.texts)
			{
				if (!string.IsNullOrEmpty(text.text))
				{
					lines.Add(string.Format(CultureInfo.InvariantCulture, "text \"{0}\" {1:0} {2:0}", text.text.Replace("\n", "\\n"), text.position.x, text.position.y));
				}
			}
		}
		foreach (GameObject gameObject in Host.objects)
		{
			Animation animation = gameObject.animation;
			if (animation != null)
			{
				Vector3 p = gameObject.transform.position;
				lines.Add(string.Format(CultureInfo.InvariantCulture, "object {0} {1:0} {2:0} {3:0} {4}", gameObject.name, p.x, p.y, p.z, animation.isPlaying ? animation.clipName : "-"));
			}
		}
		return lines;
	}

	private static void Frame(params Touch[] touches)
	{
		List<Touch> all = new List<Touch>(s_held);
		all.AddRange(touches);
		Host.SetTouches(all.ToArray());
		Host.RunFrame(FRAME);
	}

	private static Touch Touch(int finger, float x, float y, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.fingerId = finger;
		touch.position = new Vector2(x, UnityEngine.Screen.height - y);
		touch.phase = phase;
		return touch;
	}
}
