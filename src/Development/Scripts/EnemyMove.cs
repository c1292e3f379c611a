/*
 * Base movement pattern for enemies. Subclasses move the logical position m_x, m_y, while Update
 * adds up the world's object scroll in m_xRender, and X returns the sum of the two. OnStop and
 * OnMove raise the matching event and set IsInMove.
 */
using UnityEngine;

using System;
using Obnotia.Utils;

namespace EMovePatterns{
	public class EnemyMove{
		public event EventHandler OnStopHandler;
		public event EventHandler OnMoveHandler;

		protected LinealMove m_LinealMove;
		protected Int32 m_state;
		protected Boolean m_pause;
		protected Boolean m_isInMove;
		protected float m_x;
		protected float m_xRender;
		protected float m_y;

		public EnemyMove(float x, float y){
			m_x = x;
			m_y = y;
			m_LinealMove = new LinealMove(0, m_x, m_y);
			m_LinealMove.OnEndMove += new EventHandler(OnEndLinealMove);
		}								
		
		public float X{
			set{m_x = value;}
			get{return m_x+m_xRender;}
		}

		public float Y{
			set{m_y = value;}
			get{return m_y;}
		}

		public Boolean Pause{
			set{m_pause = value;}
			get{return m_pause;}
		}			

		public Boolean IsInMove{
			get {return m_isInMove;}
			set { m_isInMove = value; }
		}

		public void OnHitCorrection(){
			// Pushes the logical x forward by 70 units; the scroll offset is left as it is.
			m_x += 70f;
		}

		protected virtual void OnStop(){
			if(OnStopHandler != null){
				OnStopHandler(this, null); 
			}			
			m_isInMove = false;
		}

		protected virtual void OnMove(){
			if(OnMoveHandler != null){
				OnMoveHandler(this, null); 
			}
			m_isInMove = true;
		}
		
		protected virtual void OnEndLinealMove(System.Object sender, EventArgs evt){			
		}

		protected virtual void GotoState(Int32 state){
			m_state = state;
		}

		public virtual void Update(Int32 dt){
			// Subclasses call this first; e.g. a scroll speed of 0.2 with dt 20 subtracts 4 from
			// the offset.
			m_xRender -= Game.instance.world.GetSpeedObjects() * dt;
		}
	}
}
