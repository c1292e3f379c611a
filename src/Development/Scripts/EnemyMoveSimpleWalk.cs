/*
 * Enemy pattern that waits a given number of ms, then walks toward lower x at a fixed speed per
 * ms; a wait of 0 starts it walking at once.
 */
using UnityEngine;

namespace EMovePatterns{
	public class EnemyMoveSimpleWalk:EnemyMove{
		private const int ST_WAIT = 1;
		private const int ST_FORWARD = 2;
		
		private int m_timeWait;
		private float m_speed;

		public EnemyMoveSimpleWalk(float x, float y, int timeWait = 3000, float speed = 0.35f):base(x, y){
			m_timeWait = timeWait;
			m_speed = speed;				
			if(m_timeWait == 0){
				GotoState(ST_FORWARD);
			}else{
				GotoState(ST_WAIT);
			}
		}
		
		protected override void GotoState (int state){
			base.GotoState (state);
			switch(m_state){
				case ST_WAIT: OnStop(); break;					
				case ST_FORWARD: OnMove(); break;
			}
		}
		
		public override void Update (int dt){
			base.Update (dt);
			
			// Pause freezes only the walk; base.Update has already applied the scroll.
			if(m_pause){
				return;
			}
			
			switch(m_state){
				case ST_WAIT:
					m_timeWait -= dt;
					if(m_timeWait <= 0){
						GotoState(ST_FORWARD);
					}
					break;
				
				case ST_FORWARD:
					// The default speed of 0.35 at dt 20 moves 7 units toward lower x per frame.
					m_x -= m_speed * dt;
					break;
			}
		}
	}
}
