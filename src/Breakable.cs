/*
 * Defines a breakable obstacle in a side-scrolling level: rocks, thorns, trunks, holes, anthills
 * and beehouses that the player can bite apart. The static Load must run before any instance is
 * built, because it fills the shared prefabs, touch sizes, collision boxes and tuning values that
 * the constructor and Update read. Each instance moves through a small state machine in Update:
 * idle (collision and proximity checks), hit (lose a life), freeze (wait for a tree-shake effect)
 * and defeat (play a break effect, then flag itself for deletion). On defeat it may spawn a mouse
 * or an enemy, chosen from a per-day table.
 */
using UnityEngine;
using Obnotia.Utils;
using Obnotia.Data;

public class Breakable : Actor
{
	public const string TYPE_ROCK_A 	= "pf_hb_lvl01_daylight_rock";
	public const string TYPE_ROCK_B 	= "pf_hb_lvl01_daylight_rock02";
	public const string TYPE_THORN_A 	= "pf_hb_lvl01_daylight_thorn01";
	public const string TYPE_THORN_B 	= "pf_hb_lvl01_daylight_thorn02";
	public const string TYPE_TRUNK_A 	= "pf_hb_lvl01_daylight_smalltrunk";
	public const string TYPE_TRUNK_B	= "pf_hb_lvl01_daylight_trunk";
	public const string TYPE_HOLE 		= "pf_hb_lvl01_daylight_hole";
	public const string TYPE_ANTHILL 	= "pf_hb_lvl01_daylight_anthill";
	public const string TYPE_BEEHOUSE 	= "pf_hb_lvl01_daylight_beehouse";
	public const string TYPE_THORN_TRAMP = "pf_hb_lvl01_daylight_thornattack";
	public const string TYPE_ROCK_ROLL 	= "pf_hb_lvl01_daylight_rockroll";


	private const string TYPE_FX_ALERT 			= "pf_hb_fx_alert";
	private const string TYPE_FX_SLASH 			= "pf_hb_fx_slash_thorn";
	private const string TYPE_FX_SLEEP 			= "pf_hb_fx_honeybadger_sleep";
	private const string TYPE_FX_PLAYER_HIT 	= "pf_hb_fx_hit";
	private const string TYPE_FX_ANTHILL 		= "pf_hb_fx_break_anthill";
	private const string TYPE_FX_ROCK 			= "pf_hb_fx_break_rock";
	private const string TYPE_FX_THORN 			= "pf_hb_fx_break_thorn";
	private const string TYPE_FX_WOOD 			= "pf_hb_fx_break_wood";
	private const string TYPE_FX_HB_EAT 		= "pf_hb_fx_honeybadger_eat";

	private const string	ANIM_FX_ANTHILL 	= "fx_anthill";
	private const string	ANIM_FX_ROCK 		= "fx_break_rock";
	private const string	ANIM_FX_THORN 		= "hb_fx_thorn";
	private const string	ANIM_FX_WOOD 		= "hb_fx_break_wood";
	private const string ANIM_FX_TREE         = "hb_tree_shaking";

	/// <summary>
	/// Horizontal reach, in the same units as m_x, within which a breakable ahead of the player
	/// counts as near. Load overwrites it from settings.
	/// </summary>
	public static int	DISTANCE_TO_CHECK = 100;
	public static int	TOUCH_WIDTH = 200;
	public static int	TOUCH_HEIGHT = 109;
	public static int   TREE_BONUS_TIME = 500;

	/// <summary>
	/// Collision boxes as {left, right, up, down} offsets; setCollisionDimensions maps them to min
	/// X, max X, max Y and min Y. Load overwrites them all from settings, so these literals only
	/// hold until Load runs.
	/// </summary>
	public static int[] ANTHILL_COLL= new int[]{-75,50,37,-25};
	public static int[] BEEHOUSE_COLL= new int[]{-25,60,10,-70};
	public static int[] HOLE_COLL= new int[]{-50,40,10,-10};
	public static int[] ROCK_A_COLL= new int[]{-75,70,37,-50};
	public static int[] ROCK_BALL_COLL= new int[]{-75,70,37,-50};
	public static int[] THORN_A_COLL= new int[]{-75,100,60,10};
	public static int[] TRUNK_A_COLL= new int[]{-65,60,40,-30};
	public static Object meshAnthill;
	public static Object meshBeehouse;
	public static Object meshHole;
	public static Object meshRockA;
	public static Object meshRockB;
	public static Object meshThornA;
	public static Object meshThornB;
	public static Object meshTrunkA;
	public static Object meshTrunkB;
	public static Object meshThornTramp;
	public static Object meshRockRoll;

	public static Object meshFxDay1;
	public static Object meshFxDay2;
	public static Object meshFxDay3;
	public static Object meshFxDay4;
	public static Object meshFxDay5;
	public static Object meshFxDay6;
	public static Object meshFxDay7;
	public static Object meshFxDay8;
	public static Object meshFxDay9;
	public static Object meshFxDay10;
	public static Object meshFxDayTrans;
	public static Object meshFxAlert;
	public static Object meshFxBigAlert;
	public static Object meshFxSleep;
	public static Object meshFxPlayerHit;
	public static Object meshFxAnthill;
	public static Object meshFxWood;
	public static Object meshFxRock;
	public static Object meshFxThorn;
	public static Object meshFxHbEat;
	public static Object meshFxHbSmoke;
	public static Object meshFinger;
	public static Object meshFxTree;
	public static Object meshFxGameOver;
    public static Object meshFxMiceTime;
    public static Object meshFxMiceTimeBonus;
    public static Object meshFxBitten;

	/// <summary>
	/// Spawn tables for days 1 to 10, indexed by day minus one. Only the value 313 leads to a
	/// mouse; every other value is passed to the factory as an enemy id.
	/// </summary>
	private int[][] idsDays;

	/// <summary>
	/// Shared by every instance, so each new Breakable resets the scroll speed to zero for all of
	/// them; Update subtracts SPEED * dt from m_x each frame.
	/// </summary>
	public static float SPEED;

	public static int MIN_SPAWN_TIME;
	public static int MAX_SPAWN_TIME;
	public static int LOG_MIN_SPAWN_TIME;
	public static int LOG_MAX_SPAWN_TIME;
	public static int LOG_MIN_SPAWN;
	public static int LOG_MAX_SPAWN;
	public static int VINE_MIN_SPAWN_TIME;
	public static int VINE_MAX_SPAWN_TIME;
	public static int VINE_MIN_SPAWN;
	public static int VINE_MAX_SPAWN;
	public static int STONE_MIN_SPAWN_TIME;
	public static int STONE_MAX_SPAWN_TIME;
	public static int STONE_MIN_SPAWN;
	public static int STONE_MAX_SPAWN;
	public static int LARVA_MIN_SPAWN_TIME;
	public static int LARVA_MAX_SPAWN_TIME;
	public static int LARVA_MIN_SPAWN;
	public static int LARVA_MAX_SPAWN;

	/// <summary>
	/// States of the machine driven by Update; GotoState ignores a request for the state already
	/// held.
	/// </summary>
	private const int ST_IDLE 					= 1;
	private const int ST_HIT 					= 2;
	private const int ST_DEFEAT 				= 3;
	private const int ST_FREEZE                 = 4;

	private string m_animFxName;

	private Vector3 m_data3;
	private Quaternion m_q;

	private Entity m_fx;
	private Entity m_treeFx;

	private Object m_mouseMesh;
	private Object m_fxMesh;
	/// <summary>
	/// Bites needed to break the object. The constructor overrides it from the generator parameters
	/// when they are given.
	/// </summary>
	private int m_hitLifes = 1;
	/// <summary>
	/// Cleared once the player has collided with this object near the left edge, so
	/// OnPlayerHitEnemy fires at most once per instance.
	/// </summary>
	private bool m_checkCollision = true;

	/// <summary>
	/// Starts at 500 so the stone-hit sound plays on the first frame of biting a rock, then again
	/// each time 500 more units of dt build up.
	/// </summary>
	private int m_timerRockSnd = 500;

	/// <summary>
	/// Remember the last voice line actually shown in each category, across all instances, and are
	/// passed back into SelectVoiceFromOption.
	/// </summary>
	public static int current_voice_attack_beetree = -1;
	public static int current_voice_attack_dighole = -1;
	public static int current_voice_disgusting = -1;

	/// <summary>
	/// Offset of the tree-shake effect from this object's clip position, reapplied every frame
	/// while that effect lives.
	/// </summary>
	private float m_treeOffsetX = 80;
	private float m_treeOffsetY = -12;

	private string 			m_type;

	private Rect 			m_touchRect;
	private int 			m_mouseType;
	private bool 			m_mouse_on;

	private Bees m_bees;

    /// <summary>
    /// Tracks whether this object set itself as the player's nearActor, so it clears that reference
    /// only when it was the one that set it.
    /// </summary>
    private bool m_wasNearToPlayer;
	public static bool thorn_enable_finger = true;

	/// <summary>
	/// Instantiates the prefab at the given position and sets up per-type collision, break effect
	/// and spawn tables. Load must have run first, since the break-effect prefab and collision box
	/// come from static fields it fills.
	/// </summary>
	public Breakable (Object obj, string strClip, View view, Vector3 position, EGenerator.ParamsObject parameters = null)
        : base ((GameObject)GameObject.Instantiate (obj, position, Quaternion.identity), view, position)
	{
		// Uses the clip name as the type key. For a name missing from setCollisionDimensions'
		// switch, coll stays null.
		setCollisionDimensions(strClip);

		GotoState(ST_IDLE);

		// Every new Breakable sets the shared SPEED to zero.
		SPEED = 0;

		m_type = strClip;
		if(m_type == TYPE_HOLE)
		{
			Stats.addAppearDigHole();
		}

		// Anthill, hole and beehouse share the anthill break effect; types not listed here keep a
		// null effect prefab and animation name.
		switch(strClip)
		{
			case TYPE_ANTHILL:
			case TYPE_HOLE:
			case TYPE_BEEHOUSE:
				m_animFxName = ANIM_FX_ANTHILL;
				m_fxMesh = meshFxAnthill;
				break;
			case TYPE_ROCK_A:
			case TYPE_ROCK_B:
				m_animFxName = ANIM_FX_ROCK;
				m_fxMesh = meshFxRock;
				break;
			case TYPE_THORN_A:
			case TYPE_THORN_B:
				m_animFxName = ANIM_FX_THORN;
				m_fxMesh = meshFxThorn;
				break;
			case TYPE_TRUNK_A:
			case TYPE_TRUNK_B:
				m_animFxName = ANIM_FX_WOOD;
				m_fxMesh = meshFxWood;
				break;
		}

		// Picks a mouse mesh and type at random.
		int r = Common.GetRandom(0, 2);
		if(r == 0)
		{
			m_mouseMesh = Mouse.meshLife;
			m_mouseType = Mouse.TYPE_LIFE;
		}
		else
		{
			m_mouseMesh = Mouse.meshTime;
			m_mouseType = Mouse.TYPE_TIME;
		}

		m_data3 = new Vector3();

		m_touchRect = new Rect(0,0,TOUCH_WIDTH,TOUCH_HEIGHT);

		// Turns the break effect 270 degrees about the X axis; it is applied only to the rock,
		// anthill, hole and beehouse effects.
		m_q = Quaternion.AngleAxis(270, new Vector3(1,0,0));

		// Only anthills spawn a mouse or enemy on defeat; m_mouse_on is never set for other types.
		if(m_type == TYPE_ANTHILL)
		{
			m_mouse_on = true;
		}
		
		if(parameters != null)
		{
			points = parameters.Points;
			damage = parameters.Damage;
			m_hitLifes = parameters.Life;
		}
		
		// Day 1 always yields a mouse id. On day 3 (row 2), 7 of 10 entries are 313, so an index
		// picked from that row leads to a mouse 7 times in 10 when no override applies.
		idsDays = new int[10][];
		
		idsDays[0] = new int[] { 313 };
		idsDays[1] = new int[] { 313,313,313,313,313,313,313,103,104,105 };
		idsDays[2] = new int[] { 313,313,313,313,313,313,313,101,103,104 };
		idsDays[3] = new int[] { 313,313,313,313,101,103,104,105,106,107 };
		idsDays[4] = new int[] { 313,313,313,313,101,102,102,103,104,105 };
		idsDays[5] = new int[] { 313,313,313,313,101,102,103,103,104,105 };
		idsDays[6] = new int[] { 313,313,313,101,102,102,103,104,105,106 };
		idsDays[7] = new int[] { 313,313,313,101,102,103,104,105,106,107 };
		idsDays[8] = new int[] { 313,313,101,102,102,103,104,105,106,107 };
		idsDays[9] = new int[] { 313,313,101,102,102,102,102,102,104,105 };

	}
	
	/// <summary>
	/// Loads every shared prefab and reads tuning from the "breakables" settings section. Call it
	/// once before creating any Breakable; the collision arrays are written in place.
	/// </summary>
	public static void Load(XmlData settings)
	{
		Breakable.meshAnthill 		= Resources.Load("objects/"+TYPE_ANTHILL);
		Breakable.meshBeehouse 		= Resources.Load("objects/"+TYPE_BEEHOUSE);
		Breakable.meshHole 			= Resources.Load("objects/"+TYPE_HOLE);
		Breakable.meshRockA 		= Resources.Load("objects/"+TYPE_ROCK_A);
		Breakable.meshRockB 		= Resources.Load("objects/"+TYPE_ROCK_B);
		Breakable.meshThornA 		= Resources.Load("objects/"+TYPE_THORN_A);
		Breakable.meshThornB 		= Resources.Load("objects/"+TYPE_THORN_B);
		Breakable.meshTrunkA		= Resources.Load("objects/"+TYPE_TRUNK_A);
		Breakable.meshTrunkB 		= Resources.Load("objects/"+TYPE_TRUNK_B);
		Breakable.meshThornTramp	= Resources.Load("objects/"+TYPE_THORN_TRAMP);
		Breakable.meshRockRoll 		= Resources.Load("objects/"+TYPE_ROCK_ROLL);

		Breakable.meshFxDay1	 	= Resources.Load("gui/pf_hb_day1_nosign");
		Breakable.meshFxDay2	 	= Resources.Load("gui/pf_hb_day2_nosign");
		Breakable.meshFxDay3	 	= Resources.Load("gui/pf_hb_day3_nosign");
		Breakable.meshFxDay4 		= Resources.Load("gui/pf_hb_day4_nosign");
		Breakable.meshFxDay5	 	= Resources.Load("gui/pf_hb_day5_nosign");
		Breakable.meshFxDay6	 	= Resources.Load("gui/pf_hb_day6_nosign");
		Breakable.meshFxDay7 		= Resources.Load("gui/pf_hb_day7_nosign");
		Breakable.meshFxDay8 		= Resources.Load("gui/pf_hb_day8_nosign");
		Breakable.meshFxDay9	 	= Resources.Load("gui/pf_hb_day9_nosign");
		Breakable.meshFxDay10	 	= Resources.Load("gui/pf_hb_day10_nosign");
		Breakable.meshFxDayTrans 	= Resources.Load("gui/pf_hb_transition_screen2");
		Breakable.meshFxGameOver 	= Resources.Load("gui/pf_hb_gameover_title");
        Breakable.meshFxMiceTime = Resources.Load("gui/pf_hb_title_micetime");
        Breakable.meshFxMiceTimeBonus = Resources.Load("gui/pf_hb_title_micetime_bonus");
        Breakable.meshFxBitten = Resources.Load("gui/pf_hb_transtion_screen");
		Breakable.meshFxBigAlert 	= Resources.Load("fx/pf_hb_fx_big_alert");
		Breakable.meshFxAlert 		= Resources.Load("fx/"+TYPE_FX_ALERT);
		Breakable.meshFxSleep 		= Resources.Load("fx/"+TYPE_FX_SLEEP);
		Breakable.meshFxPlayerHit	= Resources.Load("fx/"+TYPE_FX_PLAYER_HIT);
		Breakable.meshFxAnthill	 	= Resources.Load("fx/"+TYPE_FX_ANTHILL);
		Breakable.meshFxWood 		= Resources.Load("fx/"+TYPE_FX_WOOD);
		Breakable.meshFxRock	 	= Resources.Load("fx/"+TYPE_FX_ROCK);
		Breakable.meshFxThorn 		= Resources.Load("fx/"+TYPE_FX_THORN);
		Breakable.meshFxHbEat	 	= Resources.Load("fx/"+TYPE_FX_HB_EAT);
		Breakable.meshFxHbSmoke		= Resources.Load("fx/pf_hb_fx_smoke");
		Breakable.meshFinger 		= Resources.Load("fx/pf_hb_tap");
		Breakable.meshFxTree		= Resources.Load("player/pf_honeybudger_attacktree_tree");

		// Replaces the default touch size; the constructor builds m_touchRect from these values.
		Breakable.TOUCH_WIDTH			= settings.getDataInt("breakables","touchWidth");
		Breakable.TOUCH_HEIGHT			= settings.getDataInt("breakables","touchHeight");

		Breakable.MIN_SPAWN_TIME 	= settings.getDataInt("breakables", "minSpawnTime");
		Breakable.MAX_SPAWN_TIME 	= settings.getDataInt("breakables", "maxSpawnTime");

		ANTHILL_COLL[0] = settings.getDataInt("breakables", "anthillColl_L");
		ANTHILL_COLL[1] = settings.getDataInt("breakables", "anthillColl_R");
		ANTHILL_COLL[2] = settings.getDataInt("breakables", "anthillColl_U");
		ANTHILL_COLL[3] = settings.getDataInt("breakables", "anthillColl_D");

		BEEHOUSE_COLL[0] = settings.getDataInt("breakables", "beehouseColl_L");
		BEEHOUSE_COLL[1] = settings.getDataInt("breakables", "beehouseColl_R");
		BEEHOUSE_COLL[2] = settings.getDataInt("breakables", "beehouseColl_U");
		BEEHOUSE_COLL[3] = settings.getDataInt("breakables", "beehouseColl_D");

		HOLE_COLL[0] = settings.getDataInt("breakables", "holeColl_L");
		HOLE_COLL[1] = settings.getDataInt("breakables", "holeColl_R");
		HOLE_COLL[2] = settings.getDataInt("breakables", "holeColl_U");
		HOLE_COLL[3] = settings.getDataInt("breakables", "holeColl_D");

		ROCK_A_COLL[0] = settings.getDataInt("breakables", "rockAColl_L");
		ROCK_A_COLL[1] = settings.getDataInt("breakables", "rockAColl_R");
		ROCK_A_COLL[2] = settings.getDataInt("breakables", "rockAColl_U");
		ROCK_A_COLL[3] = settings.getDataInt("breakables", "rockAColl_D");

		THORN_A_COLL[0] = settings.getDataInt("breakables", "thornAColl_L");
		THORN_A_COLL[1] = settings.getDataInt("breakables", "thornAColl_R");
		THORN_A_COLL[2] = settings.getDataInt("breakables", "thornAColl_U");
		THORN_A_COLL[3] = settings.getDataInt("breakables", "thornAColl_D");

		TRUNK_A_COLL[0] = settings.getDataInt("breakables", "trunkAColl_L");
		TRUNK_A_COLL[1] = settings.getDataInt("breakables", "trunkAColl_R");
		TRUNK_A_COLL[2] = settings.getDataInt("breakables", "trunkAColl_U");
		TRUNK_A_COLL[3] = settings.getDataInt("breakables", "trunkAColl_D");

		ROCK_BALL_COLL[0] = settings.getDataInt("breakables", "rockBallColl_L");
		ROCK_BALL_COLL[1] = settings.getDataInt("breakables", "rockBallColl_R");
		ROCK_BALL_COLL[2] = settings.getDataInt("breakables", "rockBallColl_U");
		ROCK_BALL_COLL[3] = settings.getDataInt("breakables", "rockBallColl_D");		
		
		Breakable.TREE_BONUS_TIME = settings.getDataInt("breakables", "treeBonusTime");
		Breakable.DISTANCE_TO_CHECK = settings.getDataInt("breakables", "distanceToCheck");
	}

	/// <summary>
	/// Re-entering the current state is ignored, so repeated GotoState calls for the same state are
	/// harmless.
	/// </summary>
	public override void GotoState (int state)
	{
		if(m_state == state)
			return;

		m_state = state;
	}

	/// <summary>
	/// Runs one frame of the state machine, then scrolls the object left and deletes it once it
	/// passes x = -100. Nothing happens, not even scrolling, while the player sleeps.
	/// </summary>
	public override void Update (int dt)
	{
		if (Game.instance.player.isSleeping) 
			return;
		
		switch (m_state)
		{
			case ST_IDLE:
				// Holes are never bitten, collided with or tracked as near; they only scroll.
				if(m_type == TYPE_HOLE)
					break;
				else if(m_checkCollision && !Game.instance.player.isSleeping &&
				        !Game.instance.player.isOnHit && HitTest(Game.instance.player))
				{
	                    // A colliding object always becomes the player's nearActor, whether or not
	                    // the player is biting.
	                    m_wasNearToPlayer = true;
	                    Game.instance.player.nearActor = this;

					// Biting breaks any non-rock type at once by moving to the hit state. Rocks
					// only play a repeating stone sound and never leave idle this way.
					if(Game.instance.player.isBitting && m_type != TYPE_ROCK_A && m_type != TYPE_ROCK_B)
					{
						GotoState(ST_HIT);
						break;
					}
					else if(Game.instance.player.isBitting && (m_type == TYPE_ROCK_A||m_type == TYPE_ROCK_B))
					{
						m_timerRockSnd += dt;
						if(m_timerRockSnd >= 500)
						{
							m_timerRockSnd = 0;
							GUIGame.instance.playFx(GUIGame.FX_CODE_STONE_HIT);
						}
					}
					
					// A collision that lasts until the object reaches x <= 100 counts as the
					// player running into it. Collision checks stop after that, so the hit is
					// reported once.
					if(m_x <= 100)
					{
						m_checkCollision = false;
						
						Game.instance.OnPlayerHitEnemy(this);
					}
				}
				else if(!HitTest(Game.instance.player)){
					// Near without touching means ahead of the player within DISTANCE_TO_CHECK
					// horizontally and 50 vertically. Example: player at x 300, object at 380,
					// distance 100 gives 80, so it is near.
					if(m_x > Game.instance.player.GetX() && (m_x - Game.instance.player.GetX()) <= DISTANCE_TO_CHECK && Mathf.Abs(m_y - Game.instance.player.GetY()) <= 50){
	                        m_wasNearToPlayer = true;
	                        Game.instance.player.nearActor = this;
					} else if (m_wasNearToPlayer) {
	                        m_wasNearToPlayer = false;
	                        Game.instance.player.nearActor = null;
					}
				}
				break;
			case ST_HIT:
				// The hit state lasts one frame: it takes a life, then moves to freeze or defeat.
				m_hitLifes--;

				if(m_type == TYPE_BEEHOUSE)
				{

					// A beehouse with 3 lives reaches 2 on its first bite, which is when the
					// attack voice line is tried.
					if(m_hitLifes == 2){
						int[] possibleVoices = new int[] { Player.VOICE_ATTACK_TREE, Player.VOICE_ATTACK_BEE };
						int random_type = Game.instance.player.SelectVoiceFromOption(possibleVoices, current_voice_attack_beetree);
						
						Game.instance.player.SelectVoice(random_type);
						
						bool showed = GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText,Game.instance.player.selectedVoiceIndex,Game.instance.player.selectedVoiceTime);
						if(showed)  current_voice_attack_beetree = random_type;
					}

					// Every bite on a beehouse extends the player's hungry time and spawns the
					// tree-shake effect, which the freeze and defeat states wait on.
					Game.instance.player.IncreaseHungryTime(TREE_BONUS_TIME);
				 

					m_data3.x = m_x;
					m_data3.y = m_y;
					m_data3.z = m_z;
					
					m_treeFx = new Entity((GameObject)GameObject.Instantiate(meshFxTree, m_data3, Quaternion.identity), m_view, m_data3, true);
					m_treeFx.UpdateClipPosition(m_clip.transform.position.x+m_treeOffsetX, m_clip.transform.position.y+m_treeOffsetY, m_clip.transform.position.z);
					
				}

							

				// Lives remain, so the clip goes transparent and the object waits in freeze until
				// the tree-shake animation ends. Freeze reads m_treeFx, which only the beehouse
				// branch above creates.
				if(m_hitLifes > 0)
				{
					m_clip.renderer.material.SetColor ("_Color", new Color(1.0f,1.0f,1.0f,0) );
					GotoState(ST_FREEZE);
					GUIGame.instance.playFx(GUIGame.FX_CODE_BEEHOUSE_HIT);
				}
				else
				{
					m_clip.renderer.material.SetColor ("_Color", new Color(1.0f,1.0f,1.0f,0f) );

					// Beehouses defer their break effect until the tree shake ends (see the defeat
					// state); other types spawn it right away.
					if(m_type != TYPE_BEEHOUSE)
					{
						m_data3.x = m_x;
						m_data3.y = m_y;
						m_data3.z = m_z;
						
						m_fx = new Entity((GameObject)GameObject.Instantiate(m_fxMesh, m_data3, Quaternion.identity), m_view, m_data3, true);
	
						// Trunk and thorn effects keep their prefab rotation; all others get m_q.
						if (m_type != TYPE_TRUNK_A && m_type != TYPE_TRUNK_B && m_type != TYPE_THORN_A && m_type != TYPE_THORN_B) 
						{
							m_fx.GetClip().transform.rotation = m_q;
						}
					}
					 
					GotoState(ST_DEFEAT);
					
					// Reports the break and clears nearActor so the player no longer targets this
					// defeated object.
					Game.instance.onPlayerBiteBreakable(this);
					Game.instance.player.nearActor = null;
					
					if(m_type == TYPE_ANTHILL){
						if(Common.GetRandom(0, 2) == 0){
							int[] possibleVoices = new int[] { Player.VOICE_LOOK_DIGGING, Player.VOICE_LOOK_DIGGING_2 };
							int random_type = Game.instance.player.SelectVoiceFromOption(possibleVoices, current_voice_attack_dighole);
							
							Game.instance.player.SelectVoice(random_type);
							
							bool showed = GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText,Game.instance.player.selectedVoiceIndex,Game.instance.player.selectedVoiceTime);
							if(showed)  current_voice_attack_dighole = random_type;
						}
					}
					
					switch(m_type)
					{
						case TYPE_ANTHILL:
							GUIGame.instance.playFx(GUIGame.FX_CODE_ANTHILL_DESTROY);
							break;
						case TYPE_BEEHOUSE:
							GUIGame.instance.playFx(GUIGame.FX_CODE_BEEHOUSE_DESTROY);
							
							Stats.checkEatLarvas();
							
							if(Common.GetRandom(0, 2) == 0){
								int[] possibleVoices = new int[] { Player.VOICE_EWWW_DISGUSTING, Player.VOICE_HES_GETTING_STUNK, Player.VOICE_EWWWWW };
								int random_type = Game.instance.player.SelectVoiceFromOption(possibleVoices, current_voice_disgusting);
								
								Game.instance.player.SelectVoice(random_type);
								
								bool showed = GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText,Game.instance.player.selectedVoiceIndex,Game.instance.player.selectedVoiceTime);
								if(showed)  current_voice_disgusting = random_type;
							}
							
							break;
						case TYPE_THORN_A:
						case TYPE_THORN_B:
							GUIGame.instance.playFx(GUIGame.FX_CODE_THORN_DESTROY);
							break;
						case TYPE_TRUNK_A:
						case TYPE_TRUNK_B:
							GUIGame.instance.playFx(GUIGame.FX_CODE_WOOD_DESTROY);
							
							break;
					}
					
					// A linked swarm is dismissed and reported to the game as an enemy bite.
					if(m_bees != null)
					{
						m_bees.gotoDissapearState();
						Game.instance.OnPlayerBiteEnemy(this);
					}

					// Shifts the spawn point 10 units right for every type but the anthill. Only
					// anthills reach the spawn block below, so the shift never affects a spawn.
					if(m_type != TYPE_ANTHILL)
					{
						m_data3.x += 10;
					}
					if(m_mouse_on)
					{
						
						// Days past 10 are clamped to 10, so day 12 uses row 9. The day is used as
						// a 1-based index.
						int day = Game.instance.GetLevelManager().GetNumDay();
						
						if(day >= 10) day = 10;
						
						int indiceDia = day-1;
						
						int[] idsD = idsDays[indiceDia];
						
						int indiceArray = Common.GetRandom(0, idsD.Length);
						
						int idElemento = idsD[indiceArray];
						
						// Priority: section 4 of the day always gives a life mouse, the pink-only
						// mode always gives a time mouse, and only otherwise does the table entry
						// decide.
						if(Game.instance.GetLevelManager().getCurrentDay().GetSection() == 4 )
						{
							Mouse mouse = new Mouse(Mouse.meshLife, m_view, m_data3, this, m_type);
							mouse.type = Mouse.TYPE_LIFE;
							Game.instance.addEntity(mouse);
							GUIGame.instance.playFx(GUIGame.FX_CODE_MOUSE_APPEARS);
						}
						else if (Game.onlyPinkMice)
						{
							Mouse mouse = new Mouse(Mouse.meshTime, m_view, m_data3, this, m_type);
							mouse.type = Mouse.TYPE_TIME;
							Game.instance.addEntity(mouse);
							GUIGame.instance.playFx(GUIGame.FX_CODE_MOUSE_APPEARS);
						}
						else if(idElemento == 313)
						{
							if(Common.GetRandom(0, 2) == 0)
							{
								Mouse mouse = new Mouse(Mouse.meshTime, m_view, m_data3, this, m_type);
								mouse.type = Mouse.TYPE_TIME;
								Game.instance.addEntity(mouse);
								GUIGame.instance.playFx(GUIGame.FX_CODE_MOUSE_APPEARS);
							}
							else
							{
								Mouse mouse = new Mouse(Mouse.meshLife, m_view, m_data3, this, m_type);
								mouse.type = Mouse.TYPE_LIFE;
								Game.instance.addEntity(mouse);
								GUIGame.instance.playFx(GUIGame.FX_CODE_MOUSE_APPEARS);
							}
						}
						else if(idElemento == Factory.ID_COBRA || idElemento == Factory.ID_SNAKE)
						{
							Cobra cobra = (Cobra)Game.instance.factory.Create(Factory.ID_SNAKE, (int)m_x, (int)m_y);
							cobra.timerInvulnerable = 500;
						}
						else
						{
							// Any other id is created through the factory and cast to Scorpion.
							Scorpion scorpion = (Scorpion)Game.instance.factory.Create(idElemento, (int)m_x, (int)m_y);
							scorpion.timerInvulnerable = 500;
						}
					}
					
				}
				break;
			case ST_FREEZE:
				{
					// Keeps the tree-shake effect pinned to the clip. When its animation stops,
					// the clip becomes opaque again and the object returns to idle for the next
					// bite.
					m_treeFx.UpdateClipPosition(m_clip.transform.position.x+m_treeOffsetX, m_clip.transform.position.y+m_treeOffsetY, m_clip.transform.position.z);
					if(!m_treeFx.GetClip().animation.IsPlaying(ANIM_FX_TREE))
					{
						m_clip.renderer.material.SetColor ("_Color", new Color(1.0f,1.0f,1.0f,1) );
						GotoState(ST_IDLE);
						destroyTreeFx();
					}
				}
				
				break;
			case ST_DEFEAT:
				// For a beehouse, defeat first waits for the tree shake. Once it ends, the break
				// effect is created, and from then on m_treeFx is null so this block is skipped.
				if(m_type == TYPE_BEEHOUSE && m_treeFx != null)
				{
					m_treeFx.UpdateClipPosition(m_clip.transform.position.x+m_treeOffsetX, m_clip.transform.position.y+m_treeOffsetY, m_clip.transform.position.z);
					if(!m_treeFx.GetClip().animation.IsPlaying(ANIM_FX_TREE))
					{
						destroyTreeFx();
						
						m_data3.x = m_x;
						m_data3.y = m_y;
						m_data3.z = m_z;
						
						m_fx = new Entity((GameObject)GameObject.Instantiate(m_fxMesh, m_data3, Quaternion.identity), m_view, m_data3, true);
	
						if (m_type != TYPE_TRUNK_A && m_type != TYPE_TRUNK_B && m_type != TYPE_THORN_A && m_type != TYPE_THORN_B) 
						{
							m_fx.GetClip().transform.rotation = m_q;
						}
						
					}
					else break;
				}
				
				// The break effect follows the clip, which keeps scrolling. When its animation
				// ends, the object flags itself for deletion and frees both effects.
				m_fx.UpdateClipPosition(m_clip.transform.position.x, m_clip.transform.position.y, m_clip.transform.position.z);
				
				if(!m_fx.GetClip().animation.IsPlaying(m_animFxName))
				{
					isAwaitingDeletion = true;
					destroyFx();
					destroyTreeFx();
					// The dig-hole stat counts only anthills whose break animation finished, not
					// ones that scroll off first.
					if(m_type == TYPE_ANTHILL)
					{
						Stats.addDigHole();
					}
				}
				break;
		}

		// Scrolling runs in every state. Passing x = -100 deletes the object and frees its effects
		// even mid-animation.
		m_x -= SPEED * dt;

		if(m_x < -100)
		{
			isAwaitingDeletion = true;
			destroyFx();
			destroyTreeFx();
		}

		base.Update (dt);
	}

	/// <summary>
	/// Frees the break effect if present and nulls the field, so repeated calls do nothing.
	/// </summary>
	public void destroyFx()
	{
		if(m_fx != null)
		{
			m_fx.Free();
			m_fx = null;
		}
	}

	public void destroyTreeFx()
	{
		if(m_treeFx != null)
		{
			m_treeFx.Free();
			m_treeFx = null;
		}
	}

	/// <summary>
	/// Copies the per-type collision box into the base collision bounds, in {minX, maxX, maxY,
	/// minY} order. Example: the default anthill box {-75, 50, 37, -25} gives minX -75, maxX 50,
	/// maxY 37, minY -25.
	/// </summary>
	public void setCollisionDimensions(string strClip)
	{
		int[] coll = null;
		switch (strClip)
		{
			case TYPE_ANTHILL:
				coll = (int[]) ANTHILL_COLL.Clone();
				break;
			case TYPE_HOLE:
				coll = (int[]) HOLE_COLL.Clone();
				break;
			case TYPE_BEEHOUSE:
				coll = (int[]) BEEHOUSE_COLL.Clone();
				break;
			case TYPE_ROCK_A:
			case TYPE_ROCK_B:
				coll = (int[]) ROCK_A_COLL.Clone();
				break;
			case TYPE_THORN_A:
			case TYPE_THORN_B:
				coll = (int[]) THORN_A_COLL.Clone();
				break;
			case TYPE_TRUNK_A:
			case TYPE_TRUNK_B:
				coll = (int[]) TRUNK_A_COLL.Clone();
				break;
		}

		m_collMinX = coll[0];
		m_collMaxX = coll[1];
		m_collMaxY = coll[2];
		m_collMinY = coll[3];
	}

	/// <summary>
	/// True only for the hole type, which Update never collides with or breaks.
	/// </summary>
	public bool isHole()
	{
		return m_type == TYPE_HOLE;
	}

	/// <summary>
	/// Links a bee swarm; defeating this object then dismisses the swarm.
	/// </summary>
	public void setBees(Bees _bee){
		m_bees = _bee;
	}

	public string type(){return m_type;}
}
