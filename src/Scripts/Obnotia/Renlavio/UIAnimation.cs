using UnityEngine;
using Obnotia.Graphics;

namespace Obnotia.Renlavio
{
	// Scales a sprite over time; with autoreverse it scales back, and onComplete is called once at the end.
	public class UIAnimation
	{
		public bool autoreverse;
		public System.Action onComplete;

		private Sprite m_sprite;
		private float m_duration;
		private float m_elapsed;
		private Vector3 m_from;
		private Vector3 m_to;
		private System.Func<float, float> m_ease;
		private bool m_reversed;

		public UIAnimation(Sprite sprite, float duration, Vector3 from, Vector3 to, System.Func<float, float> ease)
		{
			m_sprite = sprite;
			m_duration = duration;
			m_from = from;
			m_to = to;
			m_ease = ease;
		}

		// True once the animation has ended.
		public bool Update(float dt)
		{
			m_elapsed += dt;
			float t = m_elapsed >= m_duration ? 1f : m_ease(m_elapsed / m_duration);
			m_sprite.localScale = new Vector3(m_from.x + (m_to.x - m_from.x) * t, m_from.y + (m_to.y - m_from.y) * t, m_from.z + (m_to.z - m_from.z) * t);
			if (m_elapsed < m_duration)
			{
				return false;
			}
			if (autoreverse && !m_reversed)
			{
				m_reversed = true;
				m_elapsed = 0;
				Vector3 from = m_from;
				m_from = m_to;
				m_to = from;
				return false;
			}
			if (onComplete != null)
			{
				onComplete();
			}
			return true;
		}
	}
}
