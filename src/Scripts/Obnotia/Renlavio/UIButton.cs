/*
 * UIManager calls TouchDown when a touch begins inside a shown button and the button is topmost.
 * TouchDown passes touchDownSound to the manager, which skips it when it is null or the root is
 * muted, and then raises onTouchDown with the button. Every CreateRelative overload builds the
 * button from the normal texture.
 */
using UnityEngine;
using Obnotia.Graphics;

namespace Obnotia.Renlavio
{
	public class UIButton : Sprite
	{
		public delegate void UIButtonTouchDelegate(UIButton sender);

		public event UIButtonTouchDelegate onTouchDown;

		public AudioClip touchDownSound;
		public int buttonIndex;

		public UIButton(UIManager manager, string textureName) : base(manager, textureName)
		{
		}

		/// <summary>
		/// Uses UIRoot.firstManager, which is null until a UIManager has woken in the scene.
		/// </summary>
		public static UIButton CreateRelative(string normal, string highlighted)
		{
			return CreateRelative(UIRoot.firstManager, normal, highlighted);
		}

		public static UIButton CreateRelative(UIManager manager, string normal)
		{
			return new UIButton(manager, normal);
		}

		// The highlighted texture is the pressed look: the stand-in draws nothing, so only the normal one is shown.
		public static UIButton CreateRelative(UIManager manager, string normal, string highlighted)
		{
			return new UIButton(manager, normal);
		}

		public static UIButton CreateRelative(UIManager manager, string normal, string highlighted, float left, float top)
		{
			UIButton button = new UIButton(manager, normal);
			// This overload takes left before top but PositionFromTopLeft takes top first, so the
			// arguments are passed in swapped order.
			button.PositionFromTopLeft(top, left);
			return button;
		}

		internal void TouchDown()
		{
			manager.PlayTouchDownSound(touchDownSound);
			// With no subscribers the event is null, so this check is needed; the sound has still
			// played.
			if (onTouchDown != null)
			{
				onTouchDown(this);
			}
		}
	}
}
