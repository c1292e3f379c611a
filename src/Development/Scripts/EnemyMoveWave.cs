/*
 * Enemy pattern that drifts toward lower x while y swings around its starting value as a sine
 * (wave 0) or a cosine (any other wave), clamped to the lane between LevelManager.WAY_YAXIS_START
 * and WAY_YAXIS_END. With a non-zero limitX, it stops for 300 ms once X reaches that limit, then
 * runs off at speedRun.
 */
using System;

namespace EMovePatterns{
	public class EnemyMoveWave:EnemyMove{
		private const int ST_WALK = 1; // Caminando en ola horizontal
		private const int ST_WAIT = 2; // Espera corta
		private const int ST_RUN	 = 3; // Corriendo fuera de pantalla
		
		private int m_timeElapse;
		private float m_angularSpeed = 0.005f; //diferencia en angulo por milisegundo
		private float m_amplitude = -100; // Amplitud
		
		private float m_baseY;
		private float m_speedX;
		private int m_wave;
		private int m_limitX;
		private float m_speedRun;
	

		public EnemyMoveWave(float x, float y, int wave = 0, int amplitude = 100, float speedx = 0.05f, float angularspeed = 0.002f, int limitX = 0, float speedRun = 0.5f):base(x, y){
			m_baseY = y;
			m_speedX = speedx;
			m_wave = wave;
			m_limitX = limitX;
			m_angularSpeed = angularspeed;
			m_speedRun = speedRun;
			m_amplitude = amplitude;
			OnMove();
			GotoState(ST_WALK);
			
			// Wave 2 starts the clock half a period in, at π / angular speed (1570 ms at 0.002),
			// so its cosine begins near −1 and y near base − amplitude.
			if(m_wave == 2){
				m_timeElapse = (int)(Math.PI/m_angularSpeed);
			}
		}
		
		protected override void GotoState (int state){
			base.GotoState (state);
			if(m_state == ST_WAIT){
				OnStop();
			}else{
				OnMove();
			}
		}
		
		public override void Update (int dt){
			base.Update (dt);
			
			if(m_pause){
				return;
			}
			
			switch(m_state){
				case ST_WALK: // Caminando en ola horizontal
					m_timeElapse += dt;
					m_x -= m_speedX * dt;
					if(m_wave == 0){
						m_y = m_baseY + m_amplitude * (float)(Math.Sin(m_angularSpeed * m_timeElapse));
					}else{
						m_y = m_baseY + m_amplitude * (float)(Math.Cos(m_angularSpeed * m_timeElapse));
					}
								
					//clampeo mis
					if(m_y<EGenerator.LevelManager.WAY_YAXIS_START){
						m_y=EGenerator.LevelManager.WAY_YAXIS_START;
					}
					if(m_y>EGenerator.LevelManager.WAY_YAXIS_END){
						m_y=EGenerator.LevelManager.WAY_YAXIS_END;
					}
								
					// X includes the scroll offset, so scrolling alone can reach the limit; the
					// timer is reset here to time the wait.
					if(m_limitX != 0 && X <= m_limitX){
						m_timeElapse = 0;
						GotoState(ST_WAIT);
					}
					break;
				
				case ST_WAIT: // Espera corta
					m_timeElapse+=dt;
					if(m_timeElapse >= 300){
						GotoState(ST_RUN);
					}
					break;
				
				case ST_RUN: // Corriendo fuera de pantalla
					m_x -= m_speedRun * dt;
					break;
			}
		}
	}
}
