/*
 * OnHit projects the clip's world position through the main camera to screen pixels and checks it
 * against this frame's touches. Update adds the elapsed milliseconds, so a caller calls both each
 * frame, and NumTouch counts hits until the timer runs out.
 */
using UnityEngine;

namespace Obnotia.Action
{
	// Counts touches that begin near a clip; the count falls back to 0 after resetTime ms without one.
	public class TouchControl
	{
		private float m_radius;
		private int m_resetTime;
		private int m_timeSinceTouch;

		public int NumTouch;

		public TouchControl(float radius, int resetTime)
		{
			m_radius = radius;
			m_resetTime = resetTime;
		}

		public void Update(int dt)
		{
			m_timeSinceTouch += dt;
			if (m_timeSinceTouch >= m_resetTime)
			{
				NumTouch = 0;
			}
		}

		public bool OnHit(GameObject clip)
		{
			Vector3 point = Camera.main.WorldToScreenPoint(clip.transform.position);
			for (int i = 0; i < Input.touchCount; i++)
			{
				Touch touch = Input.GetTouch(i);
				float dx = touch.position.x - point.x;
				float dy = touch.position.y - point.y;
				// The squared distances skip a square root, and a touch exactly on the radius
				// counts. Only the Began phase counts, so a held finger scores once, and at most
				// one hit counts per call.
				if (touch.phase == TouchPhase.Began && dx * dx + dy * dy <= m_radius * m_radius)
				{
					NumTouch++;
					m_timeSinceTouch = 0;
					return true;
				}
			}
			return false;
		}
	}
}
