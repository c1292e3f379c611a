/*
 * The UIProgressBar is itself the front sprite. A second bar sprite is parented to it at an offset
 * given in screen fractions. Setting value changes only the bar's width, measured against the
 * front sprite's width.
 */
using UnityEngine;
using Obnotia.Graphics;

namespace Obnotia.Renlavio
{
	// A front sprite over a bar whose width follows value (0..1).
	public class UIProgressBar : Sprite
	{
		private Sprite m_bar;
		private float m_value = 1f;

		public UIProgressBar(UIManager manager, string textureName) : base(manager, textureName)
		{
		}

		public static UIProgressBar CreateRelative(UIManager manager, string barTexture, string frontTexture, float barLeft, float barTop)
		{
			UIProgressBar progressBar = new UIProgressBar(manager, frontTexture);
			progressBar.m_bar = new Sprite(manager, barTexture);
			progressBar.m_bar.parentUIObject = progressBar;
			// barLeft and barTop are screen fractions turned into pixels, with y negated downward
			// like other positions.
			progressBar.m_bar.localPosition = new Vector3(barLeft * Screen.width, -barTop * Screen.height, 0);
			return progressBar;
		}

		public float value
		{
			get { return m_value; }
			set
			{
				m_value = value;
				// With a front width of 200, value 0.25 gives a 50-pixel bar. The value is not
				// clamped, and the bar keeps its texture width until value is first set.
				m_bar.width = value * width;
			}
		}

		public Color colorBar
		{
			get { return m_bar.color; }
			set { m_bar.color = value; }
		}
	}
}
