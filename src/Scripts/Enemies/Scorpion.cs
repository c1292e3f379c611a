/*
 * Implements a scorpion enemy as a state machine (stand, walk, warning, attack, hit, defeat), plus
 * a boss variant. Static Load must run before any instance is built, because the constructor
 * copies the collision box and warning range from static fields that Load fills. Each Update first
 * runs state changes driven by finished animations, then checks for a player bite, starts a
 * warning when the player is in range, and hurts the player during an attack. It then moves the
 * scorpion through its EnemyMove pattern. The pattern's move and stop events switch between walk
 * and stand.
 */
using System;
using UnityEngine;

using Obnotia.Utils;
using Obnotia.Data;

public class Scorpion : Actor
{
	public static string CLIP = "enemies/pf_hb_enemy_scorpion";
	public static UnityEngine.Object mesh;
	
	/// <summary>
	/// State codes stored in m_state; GotoState ignores a request for the state already held.
	/// </summary>
	protected const int ST_STAND = 1;
	protected const int ST_WALK = 2;
	protected const int ST_HIT = 3;
	protected const int ST_ATTACK = 4;
	protected const int ST_DEFEAT = 5;
	protected const int ST_WARNING = 6;
	
	/// <summary>
	/// Reduced by dt each Update and clamped at 0; bite checks run only while it is 0.
	/// </summary>
	public int timerInvulnerable;
	
	/// <summary>
	/// Shared by every instance and filled by Load; if Load never ran, instances copy zeros.
	/// </summary>
	protected static float COLL_LEFT;
	protected static float COLL_RIGHT;
	protected static float COLL_UP;
	protected static float COLL_DOWN;
	protected static float WARNING_DISTANCE_X;
	protected static float WARNING_DISTANCE_Y;
	
	protected float m_warningDistanceX;
	protected float m_warningDistanceY;
	
	/// <summary>
	/// Set to m_cooldownAttack when an attack animation ends and reduced by dt each Update; a new
	/// warning can start only once it is 0 or less. With a cooldown of 1000 and dt 16, that takes
	/// 63 updates.
	/// </summary>
	protected int m_cooldownAttackTimeElapse = 0;
	protected EMovePatterns.EnemyMove m_move;
	protected String ANIM_IDLE = "hb_scorpion_stand";
	protected String ANIM_WALK = "hb_scorpion_walk";
	protected String ANIM_HIT = "hb_scorpion_Defeat";
	protected String ANIM_ATTACK = "hb_scorpion_Attack";
	protected String ANIM_DEFEAT = "hb_scorpion_Defeat";
	protected String ANIM_WARNING = "hb_scorpion_Alert";
	protected int m_cooldownAttack = 1000;
	protected int m_bonusTime = 1000;
	protected int m_lifes = 1;
	protected int m_timerWalkSnd = 1000;

	public Scorpion(View view, Factory factory, Vector3 position, EGenerator.ParamsObject parameters) : base(
		factory.GetClip(CLIP, position),
		view, position)
	{
		// Settings values are truncated to int; COLL_UP sets the maximum Y and COLL_DOWN the
		// minimum Y.
		m_collMinX = (int)COLL_LEFT;
		m_collMaxX = (int)COLL_RIGHT;
		m_collMaxY = (int)COLL_UP;
		m_collMinY = (int)COLL_DOWN;
		m_warningDistanceX = WARNING_DISTANCE_X;
		m_warningDistanceY = WARNING_DISTANCE_Y;
		m_bonusTime = parameters.BonusTime;
		points = parameters.Points;
		m_cooldownAttack = parameters.Cooldown;
		m_lifes = parameters.Life;
		damage = parameters.Damage;				
		
		// m_move must exist before GotoState, which sets m_move.Pause.
		SettingMove(parameters);
		GotoState(ST_STAND);
		if (m_move.IsInMove)
		{
			GotoState(ST_WALK);
		}
	}
	
	private void SettingMove(EGenerator.ParamsObject parameters)
	{
		
		// MoveType 1 gives a simple walk, 2 a wave; 0 and any other value give the plain
		// EnemyMove.
		switch (parameters.MoveType)
		{
			case 0:	
				m_move = new EMovePatterns.EnemyMove(m_x, m_y);
				break;
			case 1:	
				m_move = new EMovePatterns.EnemyMoveSimpleWalk(m_x, m_y, parameters.Wait, parameters.SpeedRun);																	
				break;
			case 2:	
				m_move = new EMovePatterns.EnemyMoveWave(m_x, m_y, parameters.WavePattern, 
					parameters.Amplitude, parameters.SpeedXwave, parameters.AngularSpeed, 
					parameters.LimitXdash, parameters.SpeedRun);
				break;
			default: 
				m_move = new EMovePatterns.EnemyMove(m_x, m_y);
				break;
		}
			
		// The handlers call GotoState whatever the current state is, so a move or stop event can
		// end a warning, attack or hit early.
		m_move.OnMoveHandler += OnMoveHandler;
		m_move.OnStopHandler += OnStopHandler;
	}
	
	private void OnMoveHandler(object sender, EventArgs evt)
	{
		GotoState(ST_WALK);	
	}
	
	private void OnStopHandler(object sender, EventArgs evt)
	{
		GotoState(ST_STAND);	
	}		
		

	public static void Load(XmlData settings)
	{				
		mesh = Resources.Load(CLIP);
		COLL_LEFT = settings.getDataInt("scorpion", "collLeft");
		COLL_RIGHT = settings.getDataInt("scorpion", "collRight");
		COLL_UP = settings.getDataInt("scorpion", "collUp");
		COLL_DOWN = settings.getDataInt("scorpion", "collDown");	
		WARNING_DISTANCE_X = settings.getDataFloat("scorpion", "warningDistanceX");
		WARNING_DISTANCE_Y = settings.getDataFloat("scorpion", "warningDistanceY");		
	}
	
	public override void GotoState(int state)
	{
		// Returning early keeps a repeated request from restarting the animation or sound effect.
		if (m_state == state)
			return;
		
		m_state = state;

		switch (state)
		{
			case ST_STAND:
				// Stand and walk let the pattern move; every other state pauses it.
				m_move.Pause = false;
				m_clip.animation.Play(ANIM_IDLE);				
				break;
			
			case ST_WALK:
				m_move.Pause = false;	
				m_clip.animation.Play(ANIM_WALK);				
				break;
			
			case ST_HIT:
				m_move.Pause = true;
				m_clip.animation.Play(ANIM_HIT);
				GUIGame.instance.playFx(GUIGame.FX_CODE_SCORPION_HIT);
				break;
			
			case ST_ATTACK:
				m_move.Pause = true;
				m_clip.animation.Play(ANIM_ATTACK);
				GUIGame.instance.playFx(GUIGame.FX_CODE_SCORPION_ATTACK);
				break;
			
			case ST_DEFEAT:
				m_move.Pause = true;
				m_clip.animation.Play(ANIM_DEFEAT);
				GUIGame.instance.playFx(GUIGame.FX_CODE_SCORPION_DEFEAT); 
				// Defeat records the kill through checkEat, which the boss overrides to do
				// nothing.
				checkEat();
				break;
			
			case ST_WARNING:	
				m_move.Pause = true;
				m_clip.animation.Play(ANIM_WARNING);
				break;
		}
		
	}
	
	
	public virtual void checkEat()
	{
		Stats.checkEatScorpions();
	}
	
	public override void Update(int dt)
	{
		// Animation-driven changes: warning leads to attack, and a finished attack or hit goes
		// back to walk or stand. Only a finished attack restarts the cooldown.
		switch(m_state)
		{
			case ST_ATTACK:
				if (!m_clip.animation.IsPlaying(ANIM_ATTACK))
				{
					m_cooldownAttackTimeElapse = m_cooldownAttack;
					if (m_move.IsInMove)
					{
						GotoState(ST_WALK);
					}
					else
					{
						GotoState(ST_STAND);
					}
				}

				break;			
			
			case ST_HIT:
				if (!m_clip.animation.IsPlaying(ANIM_HIT))
				{
					if (m_move.IsInMove)
					{
						GotoState(ST_WALK);
					}
					else
					{
						GotoState(ST_STAND);
					}
				}
				break;			
			
			case ST_WARNING:
				if (!m_clip.animation.IsPlaying(ANIM_WARNING))
				{
					GotoState(ST_ATTACK);
				}	
				break;
		}
		
		// While the player sleeps, the rest is skipped: no invulnerability countdown, collisions,
		// cooldown or movement, and base.Update is not called.
		if (Game.instance.player.isSleeping) return;
		
				
		timerInvulnerable -= dt;
		
		if ( timerInvulnerable <= 0 )
		{
			timerInvulnerable = 0;
		}
		
		if ((m_state != ST_HIT) && (m_state != ST_DEFEAT) && (timerInvulnerable <= 0) ) 
		{
			checkCollisionWithPlayerAttack();
		}

		switch (m_state)
		{
			case ST_STAND:
			case ST_WALK:
				// The player must be at or left of the scorpion. For example, m_x 500 and player X
				// 420 give 80, which is in range when warningDistanceX is 100. A player X of 520
				// gives -20, which fails.
				if ((m_cooldownAttackTimeElapse <= 0) && 
				    ((m_x - Game.instance.player.GetX() >=0) && (m_x - Game.instance.player.GetX() <= m_warningDistanceX)) &&
					Mathf.Abs(Game.instance.player.GetY() - m_y) <= m_warningDistanceY)
				{
					GotoState(ST_WARNING);
				}	
				break;
			case ST_ATTACK:
				// Checked on every attack update, so OnPlayerHitEnemy runs on each one in which
				// HitTest succeeds.
				if (HitTest(Game.instance.player))
				{
					Game.instance.OnPlayerHitEnemy(this);
				}	
				break;
		}
		m_cooldownAttackTimeElapse -= dt;
		
		m_move.Update(dt);
		// Position always comes from the move pattern and overrides any other change to m_x or
		// m_y.
		m_x = m_move.X; 
		m_y = m_move.Y;

		
		// The scorpion is flagged for deletion once it moves past X = -100.
		if (m_x < -100)
		{
			isAwaitingDeletion = true;
		}

		base.Update(dt);
	}
	
	/// <summary>
	/// Adds smoke at a fraction of the screen, shifted by a random signed offset: X by
	/// GetRandom(0,3) tenths, Y by hundredths. With percentX .5, xSignal -1 and an offset of .2, X
	/// is 0.3 * Screen.width.
	/// </summary>
	public void addExtraEffect(float percentX, float percentY)
	{
		int ySignal = Obnotia.Utils.Common.GetRandom(0,2) == 0 ? 1 : -1;
		float perY = Obnotia.Utils.Common.GetRandom(0,3) * .01f;
		int xSignal = Obnotia.Utils.Common.GetRandom(0,2) == 0 ? 1 : -1;
		float perX = Obnotia.Utils.Common.GetRandom(0,3) * .1f;

		Game.instance.fxManager().AddEffect(Screen.width * (percentX + (xSignal * perX)), Screen.height * (percentY + (ySignal * perY)), "hb_fx_smoke", Breakable.meshFxHbSmoke, true, 1);
	}
	
	public virtual void dieEffect()
	{
		Game.instance.fxManager().AddEffect(m_x, m_y, "hb_fx_eat", Breakable.meshFxHbEat, true, 1);
	}
	
	/// <summary>
	/// Each bite costs one life. At zero the scorpion is deleted, the kill is counted, the player
	/// gets m_bonusTime of hunger time and the die effect plays. Otherwise it enters the hit state
	/// with a hit effect rotated 270 degrees about X.
	/// </summary>
	private void checkCollisionWithPlayerAttack()
	{
		if (Game.instance.player.CheckBiteCollision(this)) 
		{
			Game.instance.player.isEating = true;
			--m_lifes;
			GUIGame.instance.playFx(GUIGame.FX_CODE_EAT);
			if (m_lifes <=0) 
			{
				isAwaitingDeletion = true;
				checkEat();
				Game.instance.OnPlayerBiteEnemy(this);
				Game.instance.player.IncreaseHungryTime(m_bonusTime);
				dieEffect();
			}
			else
			{
				GotoState(ST_HIT);
				Effect effect = Game.instance.fxManager().AddEffect( m_x + 50f,
			                     					m_y + 20f,
			                                       "hb_fx_hit", Breakable.meshFxPlayerHit, true, 1);
				effect.Rotation(90f * 3f, 1, 0, 0);																	
				m_move.OnHitCorrection();
			}
		}
	}
}

public class ScorpionBoss : Scorpion
{
	public static string CLIP_BOSS = "enemies/pf_hb_enemy_scorpionboss";
	public static UnityEngine.Object meshBoss;

	public ScorpionBoss(View view, Factory factory, Vector3 position, EGenerator.ParamsObject parameters) : base(
		view, factory, position, parameters)
	{
		// The box is scaled up from the shared values: the left edge doubles and the others grow
		// by half. COLL_LEFT -40 becomes -80.
		m_collMinX = (int)(COLL_LEFT * 2.0f);
		m_collMaxX = (int)(COLL_RIGHT * 1.5f);
		m_collMaxY = (int)(COLL_UP * 1.5f);
		m_collMinY = (int)(COLL_DOWN * 1.5f);
		m_warningDistanceX = WARNING_DISTANCE_X * 1.5f;
		m_warningDistanceY = WARNING_DISTANCE_Y * 1.5f;				
		
		// Swaps the base scorpion's mesh for the one ScorpionBoss.Load loaded.
		ChangeMesh(meshBoss)	;

		ANIM_IDLE = "hb_scorpionboss_stand";
		ANIM_WALK = "hb_scorpionboss_walk";
		ANIM_HIT = "hb_scorpionboss_defeat";
		ANIM_ATTACK = "hb_scorpionboss_attack";
		ANIM_DEFEAT = "hb_scorpionboss_defeat";
		ANIM_WARNING = "hb_scorpionboss_alert";
		
		// The base constructor already set STAND or WALK, so GotoState would return early and
		// never play the boss animations. Resetting to -1 forces them to play.
		m_state = -1;
		GotoState(ST_STAND);
		if (m_move.IsInMove)
		{
			GotoState(ST_WALK);
		}
	}
	
	/// <summary>
	/// Plays one of two sounds and a larger eat effect with four offset copies, then five
	/// screen-relative smoke bursts.
	/// </summary>
	public override void dieEffect()
	{
		if (Obnotia.Utils.Common.GetRandom(0,2) == 0) {
			GUIGame.instance.playFx(GUIGame.FX_CODE_AFTERBOSS_1);
		} else {
			GUIGame.instance.playFx(GUIGame.FX_CODE_AFTERBOSS_3);
		}
		Game.instance.fxManager().AddEffect(m_x, m_y, "hb_fx_eat", Breakable.meshFxHbEat, true, 2);

		Game.instance.fxManager().AddEffect(m_x, m_y + 50, "hb_fx_eat", Breakable.meshFxHbEat, true, 1);

		Game.instance.fxManager().AddEffect(m_x - 50, m_y, "hb_fx_eat", Breakable.meshFxHbEat, true, 1);

		Game.instance.fxManager().AddEffect(m_x + 50, m_y, "hb_fx_eat", Breakable.meshFxHbEat, true, 1);
		
		addExtraEffect(.5f, .6f);
		addExtraEffect(.2f, .6f);
		addExtraEffect(.9f, .6f);
		addExtraEffect(.5f, .4f);
		addExtraEffect(.5f, .8f);
	}
	
	/// <summary>
	/// Empty, so eating a boss adds nothing to the scorpion eat count, whether by bite or defeat.
	/// </summary>
	public override void checkEat()
	{	
	}
	
	/// <summary>
	/// Hides Scorpion.Load and loads only the boss mesh; Scorpion.Load must still run for the
	/// collision and warning values the boss scales.
	/// </summary>
	public static void Load(XmlData settings)
	{				
		meshBoss = Resources.Load(CLIP_BOSS);
	}
}
