/*
 * A Sprite adds itself to its manager when constructed, which lists it for touches, animations and
 * screen dumps. The Position methods turn screen fractions into the top-left pixel position,
 * negating y and keeping zIndex. SpriteAnimation swaps the sprite's texture name to a chosen
 * frame.
 */
using UnityEngine;
using Obnotia.Renlavio;

namespace Obnotia.Graphics
{
	// A textured rectangle. Its position is its top-left corner in pixels, y negative downward.
	public class Sprite : DisplayObject
	{
		// Missing art is a blank placeholder texture of this size.
		public const float TEXTURE_SIZE = 100f;

		private UIManager m_manager;

		public string textureName;
		public float width;
		public float height;
		public bool hidden;

		public Sprite(UIManager manager, string textureName)
		{
			m_manager = manager;
			this.textureName = textureName;
			// With a screen 320 pixels high, resizeFactor is 0.5, so a new sprite is 50 x 50
			// pixels.
			width = height = TEXTURE_SIZE * UIRelative.resizeFactor;
			color = Color.white;
			manager.AddSprite(this);
		}

		public UIManager manager
		{
			get { return m_manager; }
		}

		public bool shown
		{
			// Reads UIRoot.instance, so a UIRoot must already exist in the scene.
			get { return !hidden && !UIRoot.instance.hidden; }
		}

		// A touch point in Unity's screen pixels, from the bottom left.
		public bool Contains(Vector2 touch)
		{
			// Flips y to top-down and includes the edges. With screen height 640 and touch y 600,
			// top is 40. A sprite at position.y -20 and height 50 spans 20..70, so the touch is
			// inside.
			float top = Screen.height - touch.y;
			return touch.x >= position.x && touch.x <= position.x + width && top >= -position.y && top <= -position.y + height;
		}

		public void SetSize(float width, float height)
		{
			this.width = width;
			this.height = height;
		}

		public SpriteAnimation AddSpriteAnimation(string name, params string[] frames)
		{
			return new SpriteAnimation(this, name, frames);
		}

		/// <summary>
		/// The manager advances the animation in its Update and drops it when it reports
		/// completion.
		/// </summary>
		public UIAnimation scaleFromTo(float duration, Vector3 from, Vector3 to, System.Func<float, float> ease)
		{
			UIAnimation animation = new UIAnimation(this, duration, from, to, ease);
			m_manager.AddAnimation(animation);
			return animation;
		}

		public void PositionFromTopLeft(float top, float left, bool fixedSize = false)
		{
			// With fixedSize, the fractions apply to the 960 x 640 design scaled to the screen,
			// not to the screen itself.
			position = new Vector3(left * UIRelative.Width(fixedSize), -top * UIRelative.Height(fixedSize), zIndex);
		}

		public void PositionFromTopLeftFixed(float top, float left)
		{
			PositionFromTopLeft(top, left, true);
		}

		public void PositionFromTopRight(float top, float right)
		{
			// The right edge sits at the fraction from the right. Screen width 960, right 0.1 and
			// width 100 give x = 864 - 100 = 764.
			position = new Vector3(Screen.width * (1 - right) - width, -top * Screen.height, zIndex);
		}

		public void PositionFromBottomLeft(float bottom, float left)
		{
			// Because position is the top corner, adding height puts the sprite's bottom edge at
			// the fraction from the bottom. With bottom 0, y = height - Screen.height.
			position = new Vector3(left * Screen.width, height - Screen.height * (1 - bottom), zIndex);
		}

		public void PositionFromBottomRight(float bottom, float right)
		{
			position = new Vector3(Screen.width * (1 - right) - width, height - Screen.height * (1 - bottom), zIndex);
		}

		public void PositionCenterHorizontal(float top)
		{
			position = new Vector3((Screen.width - width) * 0.5f, -top * Screen.height, zIndex);
		}
	}

	// Frames of textures for one sprite: GotoAndStop shows one of them.
	public class SpriteAnimation
	{
		private Sprite m_sprite;
		private string[] m_frames;

		public string name;

		public SpriteAnimation(Sprite sprite, string name, string[] frames)
		{
			m_sprite = sprite;
			this.name = name;
			m_frames = frames;
		}

		public bool hidden
		{
			get { return m_sprite.hidden; }
			set { m_sprite.hidden = value; }
		}

		public void GotoAndStop(int frame)
		{
			// A frame outside m_frames throws IndexOutOfRangeException.
			m_sprite.textureName = m_frames[frame];
		}
	}

	public struct UVRect
	{
	}
}
