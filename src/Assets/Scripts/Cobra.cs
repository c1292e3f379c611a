/*
 * Implements a ground enemy in three variants (cobra, snake, snake boss), chosen by the clip path
 * passed to the constructor, which picks that variant's animation names, meshes and collision box.
 * Load must run first, because it fills the static meshes and the collision and warning-distance
 * settings that every instance copies or reads. Each frame, Update runs a small state machine
 * (idle, warning, attack, hit) driven by animation completion and player proximity. It also lets
 * the player bite the enemy to use up its lives, and reports the enemy's own attack to Game once
 * per attack. GotoState swaps mesh, animation and sound on each transition.
 */
using System;

using Obnotia.Data;
using Obnotia.Utils;
using UnityEngine;
using EGenerator;

public class Cobra : Actor
{
	/// <summary>
	/// Values stored in m_type. TYPE_COBRA is also what m_type holds when the clip matches no
	/// variant, because the field defaults to 0.
	/// </summary>
	public const			int     TYPE_COBRA 			= 0;
	public const			int     TYPE_SNAKE 			= 1;
	public const			int     TYPE_SNAKE_BOSS 	= 2;
	/// <summary>
	/// The constructor compares its clip argument against these three paths by string equality to
	/// choose the variant.
	/// </summary>
	public const			string  CLIP 				= "enemies/pf_hb_enemy_cobra_stand";
	public const			string  CLIP_SNAKE 			= "enemies/pf_hb_enemy_snake_stand";
	public const			string  CLIP_SNAKE_BOSS 	= "enemies/pf_hb_enemy_cobraboss_stand";
	
	private const 			string 	ANIM_IDLE 			= "hb_cobra_stand";
	private const 			string 	ANIM_HIT 			= "hb_cobra_hit";
	private const 			string  ANIM_ATTACK 		= "hb_cobra_attack";
	private const 			string  ANIM_DEFEAT 		= "hb_cobra_defeat";
	private const 			string  ANIM_WARNING 		= "hb_cobra_alert";
	
	private const 			string 	ANIM_SNAKE_IDLE 	= "hb_snake_stand";
	private const 			string 	ANIM_SNAKE_HIT 		= "hb_snake_hit";
	private const 			string  ANIM_SNAKE_ATTACK 	= "hb_snake_attack";
	private const 			string  ANIM_SNAKE_DEFEAT 	= "hb_snake_defeat";
	private const 			string  ANIM_SNAKE_WARNING 	= "hb_snake_alert";
	
	private const 			string ANIM_SNAKE_BOSS_IDLE	= "hb_cobraboss_stand";
	private const 			string ANIM_SNAKE_BOSS_HIT	= "hb_cobraboss_hit";
	private const 			string  ANIM_SNAKE_BOSS_ATTACK 	= "hb_cobraboss_attack";
	private const 			string  ANIM_SNAKE_BOSS_DEFEAT 	= "hb_cobraboss_defeat";
	private const 			string  ANIM_SNAKE_BOSS_WARNING 	= "hb_cobraboss_alert";
	
	
	// maquina de estados
	private const			int ST_IDLE     = 1;
	private const			int ST_HIT      = 2;
	private const			int ST_ATTACK   = 3;
	/// <summary>
	/// ST_DEFEAT has no case in GotoState, so entering it only records the state. Update treats it
	/// like ST_HIT for bite immunity and position locking.
	/// </summary>
	private const			int ST_DEFEAT   = 4;
	private const			int ST_WARNING  = 5;
	
	private const 			string COBRA_MESH_STAND = "enemies/pf_hb_enemy_cobra_stand";
	private const 			string COBRA_MESH_HIT 	= "enemies/pf_hb_enemy_cobra_defeat";
	private const 			string COBRA_MESH_ATTACK = "enemies/pf_hb_enemy_cobra_attack";
	
	private const 			string SNAKE_MESH_STAND = "enemies/pf_hb_enemy_snake_stand";
	private const 			string SNAKE_MESH_HIT 	= "enemies/pf_hb_enemy_snake_defeat";
	private const 			string SNAKE_MESH_ATTACK = "enemies/pf_hb_enemy_snake_attack";
	
	private const 			string SNAKE_BOSS_MESH_STAND = "enemies/pf_hb_enemy_cobraboss_stand";
	private const 			string SNAKE_BOSS_MESH_HIT 	= "enemies/pf_hb_enemy_cobraboss_hit";
	private const 			string SNAKE_BOSS_MESH_ATTACK = "enemies/pf_hb_enemy_cobraboss_attack";
	
	private const 			string FX_ANIM 				= "hb_fx_eat";
	
	
	public static UnityEngine.Object meshCobraIntro = null;
	public static UnityEngine.Object meshSnakeIntro;
	
	/// <summary>
	/// Counts down by dt each Update and is clamped at 0; while it is above 0 the player cannot
	/// bite this enemy.
	/// </summary>
	public int timerInvulnerable;
	
	/// <summary>
	/// Collision box and warning distances read from the cobra settings by Load. They are shared by
	/// every instance and stay 0 until Load runs.
	/// </summary>
	private static int COLL_LEFT;
	private static int COLL_RIGHT;
	private static int COLL_UP;
	private static int COLL_DOWN;
	private static float WARNING_DISTANCE_X;
	private static float WARNING_DISTANCE_Y;

	
	private string 			m_animIdle;
	private string 			m_animHit;
	private string 			m_animAttack;
	private string 			m_animWarning;
	
	/// <summary>
	/// Cooldown from parameters. It is copied into m_attackTimer each time the attack state starts,
	/// and the timer must drop to 0 or below before a new warning can begin.
	/// </summary>
	private int 			m_attackTimerBase;
	private int 			m_attackTimer;
	
	// meshes de ataque
	private static  UnityEngine.Object 	m_meshAttack;
	/// <summary>
	/// Loaded once by Load and shared across all instances; the constructor copies the matching
	/// trio into the m_meshCurrent fields.
	/// </summary>
	private static  UnityEngine.Object 	m_meshHit;
	private static  UnityEngine.Object 	m_meshStand;
	
	private static  UnityEngine.Object 	m_meshSnakeAttack;
	private static  UnityEngine.Object 	m_meshSnakeHit;
	private static  UnityEngine.Object 	m_meshSnakeStand;
	
	private static  UnityEngine.Object 	m_meshSnakeBossAttack;
	private static  UnityEngine.Object 	m_meshSnakeBossHit;
	private static  UnityEngine.Object 	m_meshSnakeBossStand;
	
	private			UnityEngine.Object 	m_meshCurrentAttack;
	private 		UnityEngine.Object 	m_meshCurrentHit;
	private 		UnityEngine.Object 	m_meshCurrentStand;
	
	/// <summary>
	/// Latch that limits OnPlayerHitEnemy to one call per attack. It is set on the first overlap
	/// and cleared when the attack animation ends.
	/// </summary>
	private			bool				m_isAttacking;
	
	/// <summary>
	/// Bites remaining. Each successful bite subtracts one, and the enemy is eaten when this
	/// reaches 0 or below.
	/// </summary>
	private			int					m_hitLifes;
	
	private			int					m_bonusTime;
	
	private			int					m_type;
	
	
	public Cobra(string _clip, View view,
	             Factory factory,
	             Vector3 position,
	                EGenerator.ParamsObject parameters) : base (factory.GetClip(_clip, position), view, position)
	{
		
		// Base collision box from the shared settings; the boss branch below overwrites it.
		m_collMinX = COLL_LEFT; 
		m_collMaxX = COLL_RIGHT;
		m_collMaxY = COLL_UP;
		m_collMinY = COLL_DOWN;
		
		if(_clip==CLIP)
		{
			
			m_animIdle				= 	ANIM_IDLE;
			m_animHit				= 	ANIM_HIT;      
			m_animAttack			= 	ANIM_ATTACK;      
			m_animWarning			= 	ANIM_WARNING;
			
			
			m_meshCurrentAttack 	= 	m_meshAttack;
			m_meshCurrentHit		= 	m_meshHit;
			m_meshCurrentStand		= 	m_meshStand;
			
			m_type					= TYPE_COBRA;
		}
		else if (_clip==CLIP_SNAKE)
		{
			m_animIdle			= 	ANIM_SNAKE_IDLE;
			m_animHit			= 	ANIM_SNAKE_HIT;      
			m_animAttack	    = 	ANIM_SNAKE_ATTACK;      
			m_animWarning	    = 	ANIM_SNAKE_WARNING;
			
			m_meshCurrentAttack = m_meshSnakeAttack;
			m_meshCurrentHit	= m_meshSnakeHit;
			m_meshCurrentStand	= m_meshSnakeStand;

			m_type				= TYPE_SNAKE;
		}
		else if(_clip == CLIP_SNAKE_BOSS)
		{
			
			// The boss box is enlarged, the left side by 1.8 and the others by 1.5, then truncated
			// to int. For example, COLL_LEFT 20 gives 36 and COLL_RIGHT 20 gives 30.
			m_collMinX = (int)(COLL_LEFT * 1.8f); 
			m_collMaxX = (int)(COLL_RIGHT * 1.5f);
			m_collMaxY = (int)(COLL_UP * 1.5f);
			m_collMinY = (int)(COLL_DOWN * 1.5f);
			
			m_animIdle			= 	ANIM_SNAKE_BOSS_IDLE;
			m_animHit			= 	ANIM_SNAKE_BOSS_HIT;      
			m_animAttack	    = 	ANIM_SNAKE_BOSS_ATTACK;      
			m_animWarning	    = 	ANIM_SNAKE_BOSS_WARNING;
			
			m_meshCurrentAttack = m_meshSnakeBossAttack;
			m_meshCurrentHit	= m_meshSnakeBossHit;
			m_meshCurrentStand	= m_meshSnakeBossStand;
			m_type				= TYPE_SNAKE_BOSS;
		}
		
		// Runs before the parameter fields below are set; the idle state only needs the mesh and
		// animation chosen above.
		GotoState(ST_IDLE);
		
		m_bonusTime 			= parameters.BonusTime;
		m_attackTimerBase 		= parameters.Cooldown;
		
		m_hitLifes				= parameters.Life;
		
		damage 					= parameters.Damage;
		
		points 					= parameters.Points;
	}
	
	/// <summary>
	/// Must run before any Cobra is constructed, since constructors copy these statics. Calling it
	/// again changes them only for instances built afterwards.
	/// </summary>
	public static void Load(XmlData settings)
	{
		meshCobraIntro = Resources.Load("enemies/pf_hb_enemy_cobra_cutscene");
		meshSnakeIntro = Resources.Load("enemies/pf_hb_enemy_snake_cutscene");
		
		m_meshAttack = Resources.Load(COBRA_MESH_ATTACK);
		m_meshHit    = Resources.Load(COBRA_MESH_HIT);
		m_meshStand	 = Resources.Load(COBRA_MESH_STAND);
		
		m_meshSnakeAttack = Resources.Load(SNAKE_MESH_ATTACK);
		m_meshSnakeHit    = Resources.Load(SNAKE_MESH_HIT);
		m_meshSnakeStand	 = Resources.Load(SNAKE_MESH_STAND);
		
		m_meshSnakeBossAttack = Resources.Load(SNAKE_BOSS_MESH_ATTACK);
		m_meshSnakeBossHit    = Resources.Load(SNAKE_BOSS_MESH_HIT);
		m_meshSnakeBossStand	 = Resources.Load(SNAKE_BOSS_MESH_STAND);
		
		COLL_LEFT   = settings.getDataInt("cobra", "collLeft");
		COLL_RIGHT  = settings.getDataInt("cobra", "collRight");
		COLL_UP     = settings.getDataInt("cobra", "collUp");
		COLL_DOWN   = settings.getDataInt("cobra", "collDown");
		
		WARNING_DISTANCE_X = settings.getDataFloat("cobra", "warningDistanceX");
		WARNING_DISTANCE_Y = settings.getDataFloat("cobra", "warningDistanceY");
	}
	
	
	public override void GotoState(int state)
    {
        // Re-entering the current state is ignored, so animations and sounds do not restart every
        // frame.
        if(m_state == state) 
		{
            return;
        }
        m_state = state;
        switch(state)
        {
			case ST_IDLE:
                ChangeMesh(m_meshCurrentStand);
                m_clip.animation.Play(m_animIdle);
            break;
        	case ST_HIT:
				ChangeMesh(m_meshCurrentHit);
				 m_clip.animation.Play(m_animHit);
				
				// Only the cobra has its own sounds; the snake and the boss both use the snake
				// sounds.
				if(m_type==TYPE_COBRA)
				{
					GUIGame.instance.playFx(GUIGame.FX_CODE_COBRA_HIT);
				}
				else
				{
					GUIGame.instance.playFx(GUIGame.FX_CODE_SNAKE_HIT);
				}
            break;
			case ST_ATTACK:
				ChangeMesh(m_meshCurrentAttack);
				 m_clip.animation.Play(m_animAttack);
			
				 // Starts the cooldown at the beginning of the attack; Update decrements it every
				 // frame in any state.
				 m_attackTimer  = m_attackTimerBase;
				
				if(m_type==TYPE_COBRA)
				{
					GUIGame.instance.playFx(GUIGame.FX_CODE_COBRA_ATTACK);
				}
				else
				{
					GUIGame.instance.playFx(GUIGame.FX_CODE_SNAKE_ATTACK);
				}
			
			break;
			case ST_WARNING:
				ChangeMesh(m_meshCurrentStand);
				 m_clip.animation.Play(m_animWarning);
			
				if(m_type==TYPE_COBRA)
				{
					GUIGame.instance.playFx(GUIGame.FX_CODE_COBRA_SSS);
				}
				else
				{
					GUIGame.instance.playFx(GUIGame.FX_CODE_SNAKE_SSS);
				}
			break;
        }
    }
	
	/// <summary>
	/// Spawns a smoke effect at a screen-fraction position with a small random offset: a few tenths
	/// of the width on x and a few hundredths of the height on y. Each offset's sign is a separate
	/// coin flip. For example, percentX 0.5 with GetRandom returning 2 and a negative sign gives
	/// 0.3 of Screen.width.
	/// </summary>
	public void addExtraEffect(float percentX, float percentY)
	{
		int signX = (Common.GetRandom(0,2)==0?1:-1);
		float randomPercentY = Common.GetRandom(0,3)*0.01f;
		
		int signY = (Common.GetRandom(0,2)==0?1:-1);
		float randomPercentX = Common.GetRandom(0,3)*0.1f;
		
		Game.instance.fxManager().AddEffect(Screen.width * (percentX + (signY*randomPercentX)), Screen.height * (percentY + (signX*randomPercentY)), "hb_fx_smoke", Breakable.meshFxHbSmoke, true, 1.0f);
		
	}
	
	
	/******************************************************************************************/
	/***** UPDATE *****/
	/******************************************************************************************/
	public override void Update(int dt)
	{
		// Animation-driven transitions: attack and hit return to idle once their clip stops, and
		// warning leads into attack once the alert clip ends.
		switch(m_state)
		{
			// revisamos si ha terminado de atacar
			case ST_ATTACK:
				if(!m_clip.animation.IsPlaying(m_animAttack))
				{
					GotoState(ST_IDLE);
					
					// Clearing the latch here lets the next attack report a hit again.
					m_isAttacking=false;
				}
			break;
			// ya no le cobra al personaje si ya termina de ser golpeado
			case ST_HIT:
				if(!m_clip.animation.IsPlaying(m_animHit))
				{
					GotoState(ST_IDLE);
				}
			break;
			case ST_WARNING:
				if(!m_clip.animation.IsPlaying(m_animWarning))
				{
					GotoState(ST_ATTACK);
				}
			break;
		}
		
		// revisamos si el player está durmiendo
		if(Game.instance.player.isSleeping)
		{
			// While the player sleeps, nothing below runs: no warning, no timer countdowns, no
			// bites or attacks, and no base.Update.
			return;
		}
		
		// revisamos si hay proximidad de ataque
		if(m_state == ST_IDLE &&
			m_attackTimer<=0 && 
		   (m_x - Game.instance.player.GetX() >= 0) && 
		   (m_x - Game.instance.player.GetX()) <= WARNING_DISTANCE_X && 
		   Mathf.Abs(Game.instance.player.GetY() - m_y)<=WARNING_DISTANCE_Y)
		{
			// Warning starts only from idle with the cooldown expired and the player at or to the
			// left of the enemy. For example, m_x 500 and player x 380 give 120, which passes if
			// WARNING_DISTANCE_X is at least 120; the vertical gap must also be within
			// WARNING_DISTANCE_Y.
			GotoState(ST_WARNING);
		}
		
		
		// restamos el temporizador de invulnerabilidad
		timerInvulnerable -= dt;
		if(timerInvulnerable <= 0) 
		{
			timerInvulnerable = 0;
		}
		
		// revisamos colision con player
		if(timerInvulnerable <= 0 && m_state != ST_DEFEAT && m_state != ST_HIT && Game.instance.player.CheckBiteCollision(this))
		{
			// A bite counts only when the enemy is not invulnerable and not already in hit or
			// defeat, so one hit animation absorbs one bite.
			Game.instance.player.isEating = true;
			
			m_hitLifes--;
			Game.instance.OnPlayerBiteEnemy(this);
			GUIGame.instance.playFx(GUIGame.FX_CODE_EAT);
			
			if(m_hitLifes>0)
			{
				// An enemy that survives the bite is pushed 100 units to the right.
				m_x+=100f;
			}
			
			if(m_hitLifes <= 0)
			{	
				// The boss gets a larger eat burst: one effect at scale 2.0 at its centre, three
				// more 50 units around it, and five random smoke puffs at fixed screen fractions.
				if(m_type == TYPE_SNAKE_BOSS)
				{
					if(Common.GetRandom(0,2)==0)
					{
						GUIGame.instance.playFx(GUIGame.FX_CODE_AFTERBOSS_1);
					}
					else
					{
						GUIGame.instance.playFx(GUIGame.FX_CODE_AFTERBOSS_3);
					}
					
					Game.instance.fxManager().AddEffect(m_x, m_y, FX_ANIM, Breakable.meshFxHbEat, true, 2.0f);
					
					Game.instance.fxManager().AddEffect(m_x,m_y+50f,FX_ANIM, Breakable.meshFxHbEat, true, 1.0f);
					Game.instance.fxManager().AddEffect(m_x-50f,m_y, FX_ANIM, Breakable.meshFxHbEat, true, 1.0f);
					Game.instance.fxManager().AddEffect(m_x+50f,m_y, FX_ANIM, Breakable.meshFxHbEat, true, 1.0f);
					
					
					addExtraEffect(0.5f, 0.6f);
					addExtraEffect(0.2f, 0.6f);
					addExtraEffect(0.9f, 0.6f);
					addExtraEffect(0.5f, 0.4f);
					addExtraEffect(0.5f, 0.8f);
					
				}
				else
				{
					Game.instance.fxManager().AddEffect(m_x, m_y, FX_ANIM, Breakable.meshFxHbEat, true, 1.0f);	
				}
				
				
				// Only marked for removal, so the rest of this Update still runs for the enemy
				// this frame.
				isAwaitingDeletion = true;
				Game.instance.player.IncreaseHungryTime(m_bonusTime);
				

				if(m_type==TYPE_COBRA)
				{
					GUIGame.instance.playFx(GUIGame.FX_CODE_COBRA_DEFEAT);
					Stats.checkEatCobra();
				}
				else if (m_type==TYPE_SNAKE)
				{
					GUIGame.instance.playFx(GUIGame.FX_CODE_SNAKE_DEFEAT);
					
					Stats.checkEatSnake();
				}
				else if (m_type==TYPE_SNAKE_BOSS)
				{
					// The boss uses the cobra defeat sound and records no stat.
					GUIGame.instance.playFx(GUIGame.FX_CODE_COBRA_DEFEAT);
				}
			}
			else
			{
				// The hit state blocks further bites until its animation ends and Update returns
				// it to idle.
				GotoState(ST_HIT);
				
				
				// animacion de golpeado
				Effect fx = Game.instance.fxManager().AddEffect(m_x, m_y, "hb_fx_hit", Breakable.meshFxPlayerHit, true, 1.0f);
				fx.Rotation(270, 1, 0, 0);
			}
			
		}
		
		// The cooldown counts down in every state and may go below 0, which the warning check
		// treats as expired.
		if(m_attackTimer>0)
		{
			m_attackTimer-=dt;
		}
		
		// revisamos si la serpiente le golpea al player
		if(m_state == ST_ATTACK && HitTest(Game.instance.player) && !m_isAttacking)
		{
			// Reported once per attack, even if the overlap lasts several frames.
			m_isAttacking=true;
			Game.instance.OnPlayerHitEnemy(this);
		}
		
		if(m_state == ST_HIT || m_state == ST_DEFEAT)
		{
			if(m_hitLifes <= 0)
			{
				// Keeps the enemy locked 125 units to the right of the player.
				m_x = Game.instance.player.GetX() + 125f;
			}
		}
		
		// revisamos si el enemigo salió de la pantalla
		if(m_x < -100)
		{
			// An enemy past x -100 is marked for removal.
			isAwaitingDeletion = true;
		}
		
		// The base update runs last, after this frame's position changes.
		base.Update(dt);
	}
	
	public int type()
	{
		return m_type;
	}
}
