/*
 * Children added here take the layout as their parent. Setting hidden pushes the value to each
 * child added so far, and later children keep their own value. PositionFromBottomLeft measures the
 * group from its children so that its lowest edge lands on the given fraction.
 */
using System.Collections.Generic;
using UnityEngine;
using Obnotia.Graphics;

namespace Obnotia.Renlavio
{
	// Groups sprites: they move with its position and hide with it.
	public class UIAbsoluteLayout : DisplayObject
	{
		private List<Sprite> m_children = new List<Sprite>();
		private bool m_hidden;

		public void AddChild(Sprite child)
		{
			child.parentUIObject = this;
			m_children.Add(child);
		}

		public bool hidden
		{
			get { return m_hidden; }
			set
			{
				m_hidden = value;
				foreach (Sprite child in m_children)
				{
					child.hidden = value;
				}
			}
		}

		public void PositionFromBottomLeft(float bottom, float left)
		{
			float height = 0;
			foreach (Sprite child in m_children)
			{
				// localPosition.y is negative downward, so a child at local y -30 with height 50
				// reaches 80 pixels below the group's top.
				height = System.Math.Max(height, child.height - child.localPosition.y);
			}
			position = new Vector3(left * Screen.width, height - Screen.height * (1 - bottom), zIndex);
		}
	}
}
