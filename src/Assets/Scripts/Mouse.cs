/*
 * Runs a mouse pickup that dashes about 100 units right, stands in the game's mouse list where
 * jackals can target it, then runs off to World.maxX when its wait runs out or it stands too far
 * left. Its type comes from which loaded prefab it was built from, so static Load must run first.
 * A player bite while it stands or runs eats it, and Free takes it off the list.
 */
using System;
using Obnotia.Data;
using Obnotia.Utils;
using UnityEngine;

public class Mouse : Actor
{
	private const string MESH_LIFE = "enemies/pf_hb_enemy_mouse";
	private const string MESH_TIME = "enemies/pf_hb_enemy_mouse02";
	private const string ANIM_IDLE = "hb_mouse_stand";
	private const string ANIM_RUN = "hb_mouse_run";

	private const int ST_DISPLACE = 0,
					  ST_STAND = 1,
					  ST_RUN = 2;
	
	/// <summary>
	/// Defaults that Load overwrites from the "mouse" settings.
	/// </summary>
	public static float SPEED = 0.2f;
	public static int POINTS = 150,
					  BONUS_TIME = 2000,
					  TIME_TO_RUN = 2000,
					  COLL_LEFT = -40,
					  COLL_RIGHT = 40,
					  COLL_UP = 75,
					  COLL_DOWN = 50;
	/// <summary>
	/// TYPE_TIME has no initializer, so it is 0, which is also the default of type when obj matches
	/// neither prefab.
	/// </summary>
	public static int TYPE_LIFE = 1,
						TYPE_TIME;
	private const string FX_ANIM = "hb_fx_eat";

	public int type;	
	public static UnityEngine.Object meshLife, meshTime;
	private UnityEngine.Object m_fxMesh;
	private Breakable m_breakable;
	private int m_timerToRun;
	private Obnotia.Utils.LinealMove m_move;
	/// <summary>
	/// Starts at 400, so the first run sound plays 100 units of dt after running begins; GotoState
	/// also plays one on entering ST_DISPLACE.
	/// </summary>
	private int m_timerRunSnd = 400;
	
	public Mouse(UnityEngine.Object obj,View view, Vector3 position, Breakable breakable, string breakableType)
	: base ((GameObject)UnityEngine.Object.Instantiate(obj,position,Quaternion.identity),view,position)
	{
		m_collMinX = COLL_LEFT;
		m_collMaxX = COLL_RIGHT;
		m_collMaxY = COLL_UP;
		m_collMinY = COLL_DOWN;
		
		m_fxMesh = Breakable.meshFxHbEat;
		m_breakable = breakable;
		// Compares references against the prefabs loaded by Load.
		if(obj == meshLife)
		{
			type = TYPE_LIFE;
			// voz al aparecer un raton verde
			if (Game.firstGreenMouse){
				Game.instance.player.SelectVoice(Player.VOICE_TUTORIAL_GREEN_MOUSE);
				GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, true);
				Game.firstGreenMouse = false;
			}
		}
		else if(obj == meshTime) 
		{
			type = TYPE_TIME;
			// voz al aparecer un raton rosa
			if (Game.firstPinkMouse){
				Game.instance.player.SelectVoice(Player.VOICE_TUTORIAL_PINK_MOUSE);
				GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, true);
				Game.firstPinkMouse = false;
			}
		} 
		
		m_timerToRun = TIME_TO_RUN;
		
		m_move = new Obnotia.Utils.LinealMove(SPEED,m_x,m_y);
		m_move.OnEndMove += new System.EventHandler(OnEndMove);
		
		GotoState(ST_DISPLACE);
	}
	
	/// <summary>
	/// The end of the run deletes the mouse, and the end of the first dash makes it stand.
	/// </summary>
	private void OnEndMove(object sender, System.EventArgs args)
	{
		if(m_state == ST_RUN)
			isAwaitingDeletion = true;
		else
			GotoState(ST_STAND);
	}
		
	public static void Load(Obnotia.Data.XmlData settings)
	{
		meshLife = Resources.Load(MESH_LIFE);
		meshTime = Resources.Load(MESH_TIME);
		
		SPEED = settings.getDataFloat("mouse","runSpeed");
		POINTS = settings.getDataInt("mouse","points");
		BONUS_TIME = settings.getDataInt("mouse","bonusTime");
		TIME_TO_RUN = settings.getDataInt("mouse","waitToRun");
		COLL_LEFT = settings.getDataInt("mouse","collLeft");
		COLL_RIGHT = settings.getDataInt("mouse","collRight");
		COLL_UP = settings.getDataInt("mouse","collUp");
		COLL_DOWN = settings.getDataInt("mouse","collDown");
	}

	public override void GotoState (int state)
	{	
		if(m_state == state)
			return;
		m_state = state;

		switch(m_state)
		{
			case ST_DISPLACE:
				// Clamps the dash target to 91% of World.maxX; with maxX = 1000 a mouse at x = 900
				// stops at 910, not 1000.
				float x = m_x + 100;
				
				// para que no aparezcan tan a la derecha
				if (x > 0.91f * World.maxX)
					x = 0.91f * World.maxX;

				m_move.GotoPosition(x,m_y,0);
				m_clip.animation.Play(ANIM_RUN);
				
				GUIGame.instance.playFx(GUIGame.FX_CODE_MOUSE_RUN);
				break;
			case ST_STAND:
				m_clip.animation.Play(ANIM_IDLE);
				// Only standing mice are listed, so jackals never target one that is still dashing
				// in.
				Game.instance.GetMousesList().Add(this);
				break;
			case ST_RUN:
				// Resyncs the move to the current position before the run starts.
				m_move.SetPosition(m_x,m_y);
				m_move.GotoPosition(World.maxX,m_y,0);
				
				// Removed here so jackals stop choosing it while it runs.
				Game.instance.GetMousesList().Remove(this);
				m_clip.animation.Play(ANIM_RUN);
				break;
		}
	}

	public override void Update (int dt)
	{
		if(m_state == ST_DISPLACE) {
			m_x = (float) m_move.x();
			m_y = (float) m_move.y();
		} else if (m_state == ST_STAND) {
			m_timerToRun -= dt;
			// Runs once the timer drops below zero or the mouse stands at or left of 1.5 ×
			// Player.MIN_X, the same line jackals clamp their approach to.
			if((m_timerToRun < 0) || (m_x <= Player.MIN_X*1.5f))
				GotoState(ST_RUN);
			CheckCollisionWithPlayerAttack();
		} else if (m_state == ST_RUN) {
			m_x = (float) m_move.x();
			m_y = (float) m_move.y();
			
			CheckCollisionWithPlayerAttack();
			
			m_timerRunSnd += dt;
			if(m_timerRunSnd >= 500)
			{
				m_timerRunSnd = 0;
				GUIGame.instance.playFx(GUIGame.FX_CODE_MOUSE_RUN);
			}	
		}
		
		// The move is advanced after its position is read, so the drawn position trails the move
		// by one frame.
		m_move.Update(dt);
		
		base.Update(dt);
	}
		
	/// <summary>
	/// On a bite, the mouse flags the player as eating, tells the game, plays the sound for its
	/// type, adds the eat effect and marks itself for deletion.
	/// </summary>
	private void CheckCollisionWithPlayerAttack()
	{
		if(Game.instance.player.CheckBiteCollision(this))
		{
			Game.instance.player.isEating = true;
			Game.instance.OnPlayerBiteMouse(this);
			GUIGame.instance.playFx(GUIGame.FX_CODE_EAT);
			if(type == TYPE_LIFE)
				GUIGame.instance.playFx(GUIGame.FX_CODE_GET_LIFE);
			else if(type == TYPE_TIME)
				GUIGame.instance.playFx(GUIGame.FX_CODE_GET_TIME);

			Game.instance.fxManager().AddEffect(m_x,m_y,FX_ANIM,Breakable.meshFxHbEat,true,1);
			
			isAwaitingDeletion = true;
			
			Stats.checkEatMice();
		}
	}
	
	/// <summary>
	/// Eaten standing mice are still in the list, so Free removes them there.
	/// </summary>
	public override void Free ()
	{
		Game.instance.GetMousesList().Remove(this);
		base.Free();
	}

}
