using UnityEngine;

namespace Obnotia.Renlavio
{
	public enum UIAlign
	{
		Left,
		Center
	}

	// A font of a manager: it makes the text instances that the screen shows.
	public class UIText
	{
		private UIManager m_manager;

		public string fontName;
		public string textureName;

		public UIText(UIManager manager, string fontName, string textureName)
		{
			m_manager = manager;
			this.fontName = fontName;
			this.textureName = textureName;
		}

		public UITextInstance AddTextInstance(string text, float x, float y, float scale)
		{
			return AddTextInstance(text, x, y, scale, (int)UIAlign.Left, Color.white);
		}

		// x and y are pixels from the top left.
		public UITextInstance AddTextInstance(string text, float x, float y, float scale, int align, Color color)
		{
			UITextInstance instance = new UITextInstance();
			instance.text = text;
			instance.position = new Vector2(x, y);
			instance.scale = scale;
			instance.align = (UIAlign)align;
			instance.color = color;
			m_manager.AddText(instance);
			return instance;
		}
	}

	public class UITextInstance
	{
		public string text = string.Empty;
		public Vector2 position;
		public float scale = 1f;
		public UIAlign align;
		public Color color = Color.white;
	}
}
