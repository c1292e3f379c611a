using System;

namespace Obnotia.Utils
{
	// Moves a point in a straight line toward a target at a speed in px per ms.
	public class LinealMove
	{
		public event EventHandler OnEndMove;

		private double m_speed;
		private double m_currentSpeed;
		private double m_x;
		private double m_y;
		private double m_targetX;
		private double m_targetY;
		private bool m_moving;

		public LinealMove(double speed, double x, double y)
		{
			m_speed = speed;
			SetPosition(x, y);
		}

		// A speed of 0 moves at the speed given to the constructor.
		public void GotoPosition(double x, double y, double speed)
		{
			m_targetX = x;
			m_targetY = y;
			m_currentSpeed = speed == 0 ? m_speed : speed;
			m_moving = true;
		}

		public void SetPosition(double x, double y)
		{
			m_x = x;
			m_y = y;
		}

		public double x()
		{
			return m_x;
		}

		public double y()
		{
			return m_y;
		}

		public void Update(int dt)
		{
			if (!m_moving)
			{
				return;
			}
			double dx = m_targetX - m_x;
			double dy = m_targetY - m_y;
			double distance = System.Math.Sqrt(dx * dx + dy * dy);
			double step = m_currentSpeed * dt;
			if (step >= distance)
			{
				m_x = m_targetX;
				m_y = m_targetY;
				m_moving = false;
				if (OnEndMove != null)
				{
					OnEndMove(this, EventArgs.Empty);
				}
			}
			else
			{
				m_x += dx / distance * step;
				m_y += dy / distance * step;
			}
		}
	}
}
