/*
 * Sprites, texts and animations join a manager through the internal Add methods, and the screen
 * dump reads the sprite and text lists. Each Update walks Input's touches in index order. It
 * records the last touch still down and passes every touch to each joystick. A touch that begins
 * goes to the topmost shown button that contains it. After the touches, the manager advances its
 * animations.
 */
using System.Collections.Generic;
using UnityEngine;
using Obnotia.Graphics;

namespace Obnotia.Renlavio
{
	// Holds a scene's sprites and texts; each frame it hands the touches to its buttons and joysticks
	// and advances its animations.
	public class UIManager : MonoBehaviour
	{
		private List<Sprite> m_sprites = new List<Sprite>();
		private List<UITextInstance> m_texts = new List<UITextInstance>();
		private List<UIAnimation> m_animations = new List<UIAnimation>();
		private Vector2 m_lastTouch;

		void Awake()
		{
			// Only the first manager to wake after UIRoot.Awake reset the field becomes
			// firstManager. Later managers leave it alone.
			if (UIRoot.firstManager == null)
			{
				UIRoot.firstManager = this;
			}
		}

		public IList<Sprite> sprites
		{
			get { return m_sprites; }
		}

		public IList<UITextInstance> texts
		{
			get { return m_texts; }
		}

		public Sprite AddSpriteRelativeTopLeft(string name, float top, float left)
		{
			return AddSpriteRelativeTopLeft(name, top, left, false);
		}

		/// <summary>
		/// fixedSize measures top and left against the design scaled to the screen rather than
		/// against the screen.
		/// </summary>
		public Sprite AddSpriteRelativeTopLeft(string name, float top, float left, bool fixedSize)
		{
			Sprite sprite = new Sprite(this, name);
			sprite.PositionFromTopLeft(top, left, fixedSize);
			return sprite;
		}

		public Sprite AddSpriteRelativeTopLeft(string name, float top, float left, int depth)
		{
			Sprite sprite = AddSpriteRelativeTopLeft(name, top, left, false);
			sprite.zIndex = depth;
			return sprite;
		}

		public Sprite AddSpriteRelativeTopLeftFixed(string name, float top, float left)
		{
			return AddSpriteRelativeTopLeft(name, top, left, true);
		}

		public Sprite AddSpriteRelativeTopLeftFixed(string name, float top, float left, int depth)
		{
			Sprite sprite = AddSpriteRelativeTopLeft(name, top, left, true);
			sprite.zIndex = depth;
			return sprite;
		}

		// The screen point of the touch that is down, or (0, 0) while nothing touches the screen.
		public Vector2 GetLastTouch()
		{
			return m_lastTouch;
		}

		internal void AddSprite(Sprite sprite)
		{
			m_sprites.Add(sprite);
		}

		internal void AddText(UITextInstance text)
		{
			m_texts.Add(text);
		}

		internal void AddAnimation(UIAnimation animation)
		{
			m_animations.Add(animation);
		}

		internal void PlayTouchDownSound(AudioClip clip)
		{
			if (clip == null || UIRoot.instance.mute)
			{
				return;
			}
			// The AudioSource is added on the first sound and reused after that.
			if (audio == null)
			{
				gameObject.AddComponent<AudioSource>();
			}
			audio.PlayOneShot(clip);
		}

		void Update()
		{
			// Resetting each frame makes GetLastTouch return (0, 0) when no touch is down.
			m_lastTouch = new Vector2(0, 0);
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				// Ended and cancelled touches are skipped. When several fingers are down, the one
				// with the highest index wins.
				if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
				{
					m_lastTouch = touch.position;
				}
				// Each joystick gets every touch, including ones that end, so it can release its
				// own finger.
				for (int j = m_sprites.Count - 1; j >= 0; j--)
				{
					UIJoystick joystick = m_sprites[j] as UIJoystick;
					if (joystick != null)
					{
						joystick.Track(touch);
					}
				}
				// A hidden root blocks buttons here. Joysticks check the hidden root themselves in
				// Track.
				if (touch.phase == TouchPhase.Began && !UIRoot.instance.hidden)
				{
					// The last button added is on top: only it takes the touch.
					for (int j = m_sprites.Count - 1; j >= 0; j--)
					{
						UIButton button = m_sprites[j] as UIButton;
						if (button != null && button.shown && button.Contains(touch.position))
						{
							button.TouchDown();
							break;
						}
					}
				}
			}
			// Looping over a copy lets finished animations be removed mid-loop. Animations added
			// by an onComplete callback start on the next frame.
			foreach (UIAnimation animation in m_animations.ToArray())
			{
				if (animation.Update(Time.deltaTime))
				{
					m_animations.Remove(animation);
				}
			}
		}
	}
}
