/*
 * UIManager passes every touch to Track each frame. Track claims a finger whose touch begins
 * inside the zone while the stick is shown, then turns that finger's offset from the zone's centre
 * into joystickPosition. It shifts the stick by up to half its own size from the centre. When the
 * finger ends, is cancelled or the root is hidden, the stick lets go and recentres. The zone is
 * held in screen pixels measured from the top, and Center puts any sprite in its middle.
 */
using UnityEngine;
using Obnotia.Graphics;

namespace Obnotia.Renlavio
{
	// A stick that follows a touch begun in its zone: joystickPosition is -1..1 each way, y up, and 0 when released.
	public class UIJoystick : Sprite
	{
		public Vector2 joystickPosition;

		private Rect m_zone;
		private string m_normalTexture;
		private string m_highlightedTexture;
		private int m_fingerId = -1;

		public UIJoystick(UIManager manager, string textureName) : base(manager, textureName)
		{
			m_normalTexture = m_highlightedTexture = textureName;
		}

		// touchZone is in fractions of the screen from the top left.
		public static UIJoystick CreateRelative(UIManager manager, string textureName, Rect touchZone, float buttonWidth, float buttonHeight)
		{
			UIJoystick joystick = new UIJoystick(manager, textureName);
			// Fractions become pixels. On a 960 x 640 screen, the zone (0, 0.5, 0.25, 0.5) becomes
			// x 0, y 320, width 240 and height 320.
			joystick.m_zone = new Rect(touchZone.x * Screen.width, touchZone.y * Screen.height, touchZone.width * Screen.width, touchZone.height * Screen.height);
			joystick.Center(joystick);
			return joystick;
		}

		public void setJoystickHighlightedFilename(string textureName)
		{
			m_highlightedTexture = textureName;
		}

		public void addBackgroundSprite(string textureName)
		{
			Center(new Sprite(manager, textureName));
		}

		internal void Track(Touch touch)
		{
			float x = touch.position.x - (m_zone.x + m_zone.width * 0.5f);
			// Touch y counts from the bottom, so it is flipped to count from the top before the
			// offset from the zone's centre is taken.
			float y = (Screen.height - touch.position.y) - (m_zone.y + m_zone.height * 0.5f);
			// m_fingerId < 0 lets only one finger drive the stick at a time. A touch exactly on
			// the zone's edge can still claim it.
			if (touch.phase == TouchPhase.Began && m_fingerId < 0 && shown && System.Math.Abs(x) <= m_zone.width * 0.5f && System.Math.Abs(y) <= m_zone.height * 0.5f)
			{
				m_fingerId = touch.fingerId;
				textureName = m_highlightedTexture;
			}
			// Touches from other fingers leave the stick as it is.
			if (touch.fingerId != m_fingerId)
			{
				return;
			}
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled || UIRoot.instance.hidden)
			{
				m_fingerId = -1;
				joystickPosition = new Vector2(0, 0);
				textureName = m_normalTexture;
				Center(this);
				return;
			}
			// -y turns the offset back to y up. With a zone 240 wide, a touch 60 pixels right of
			// centre gives 60 / 120 = 0.5. A touch beyond the edge clamps to 1.
			joystickPosition = new Vector2(Clamp(x / (m_zone.width * 0.5f)), Clamp(-y / (m_zone.height * 0.5f)));
			Center(this);
			// Position y is negative downward, so a positive joystickPosition.y moves the stick
			// up. With x 0.5 and width 100, the stick sits 25 pixels right of centre.
			position = position + new Vector3(joystickPosition.x * width * 0.5f, joystickPosition.y * height * 0.5f, 0);
		}

		private void Center(Sprite sprite)
		{
			// Half the spare room on each side centres the sprite: a zone 240 wide and a sprite
			// 100 wide give x = zone.x + 70.
			sprite.position = new Vector3(m_zone.x + (m_zone.width - sprite.width) * 0.5f, -(m_zone.y + (m_zone.height - sprite.height) * 0.5f), sprite.zIndex);
		}

		private static float Clamp(float value)
		{
			return System.Math.Max(-1f, System.Math.Min(1f, value));
		}
	}
}
