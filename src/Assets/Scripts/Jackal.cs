/*
 * Runs one jackal enemy as a state machine that enters the scene, waits, runs to the first
 * standing mouse, grabs it, holds it and then flees off-screen, or flees alone when no mouse was
 * taken in time. A LinealMove drives its position, and the move's OnEndMove event moves the state
 * on when the intro, the run to the mouse or the escape finishes. Update advances the timed and
 * animation-driven states. Static Load must run before any Jackal is built, because the
 * constructor copies the loaded tuning values and GotoState swaps in the loaded meshes. The static
 * instance points at the latest jackal and is cleared when it escapes or is freed.
 */
using UnityEngine;
using System;
using Obnotia.Utils;
using Obnotia.Data;

public class Jackal : Actor
{
	/// <summary>
	/// Set by each constructor and reset to null in OnEndMove after an escape and in Free.
	/// </summary>
	public static Jackal instance;
	
	/// <summary>
	/// Collision box read by Load; the constructor maps COLL_UP to m_collMaxY and COLL_DOWN to
	/// m_collMinY.
	/// </summary>
	private static int COLL_LEFT,
		COLL_RIGHT,
		COLL_UP,
		COLL_DOWN;
	private static double SPEED_TO_ITEM, SPEED_TO_ESCAPE;
	/// <summary>
	/// Countdowns, in the same units as the dt passed to Update, copied into per-instance fields so
	/// each jackal counts down on its own.
	/// </summary>
	private static int TIME_WAIT_TO_ITEM, TIME_WAIT_TO_ESCAPE, TIME_BORING;

	private const string CLIP = "enemies/pf_hb_enemy_coyote_run";
 		
 	private const string MESH_JACKAL = "enemies/pf_hb_enemy_coyote_run";
	/// <summary>
	/// Prefabs loaded once by Load and swapped in by ChangeMesh as the state changes.
	/// </summary>
	private static UnityEngine.Object m_meshCoyoteWithMouse1, m_meshCoyoteWithMouse2,
			m_meshCoyote, m_meshCoyoteHit, m_meshCoyoteGrabMouse1, m_meshCoyoteGrabMouse2;
 	private const string MESH_STAND_MOUSE_1 = "enemies/pf_hb_enemy_coyote_runmouse";
 	private const string MESH_STAND_MOUSE_2 = "enemies/pf_hb_enemy_coyote_runpinkmouse";
	private const string MESH_HIT = "enemies/pf_hb_enemy_coyote_hit";
	private const string MESH_GRAB_1 = "enemies/pf_hb_enemy_coyote_grab_mouse";
	private const string MESH_GRAB_2 = "enemies/pf_hb_enemy_coyote_grab_pinkmouse";
		
	private const string ANIM_STAND = "hb_enemy_coyote_walk";
	private const string ANIM_STAND_MOUSE_1 = "hb_enemy_coyote_walkm01";
	private const string ANIM_STAND_MOUSE_2 = "hb_enemy_coyote_walkm02";
	private const string ANIM_RUN = "hb_enemy_coyote_run";
	private const string ANIM_RUN_MOUSE_1 = "hb_enemy_coyote_runm01";
	private const string ANIM_RUN_MOUSE_2 = "hb_enemy_coyote_runm02";
	private const string ANIM_GRAB_MOUSE_1 = "hb_enemy_coyote_grab01";
	private const string ANIM_GRAB_MOUSE_2 = "hb_enemy_coyote_grab02";
	private const string ANIM_HIT = "hb_enemy_coyote_hit";
	private const string ANIM_ESCAPE_ALONE = "hb_enemy_coyote_run";
	private const string ANIM_ESCAPE_WITH_MOUSE_1 = "hb_enemy_coyote_runm01";
	private const string ANIM_ESCAPE_WITH_MOUSE_2 = "hb_enemy_coyote_runm02";
	private const string ANIM_ATTACK = "hb_snake_attack";
	private const string ANIM_DEFEAT = "hb_snake_defeat";
	private const string ANIM_WARNING = "hb_snake_alert";

	private const int ST_INTRO_TO_SCENE = 1,
			ST_STAND = 2,
			ST_GOTO_ITEM = 3,
			ST_GRAB_ITEM = 4,
			ST_STAND_IN_ITEM = 5,
			ST_ESCAPE_ALONE = 6,
			ST_ESCAPE_WITH_ITEM = 7,
			ST_HIT = 8;

	private const string FX_ANIM = "hb_fx_eat";

	private Mouse m_mouseTarget;
	private int m_mouseType;
	private Obnotia.Utils.LinealMove m_move;
	private int m_timeWaitToItem, m_timeWaitToEscape;
	private int m_timeBoring;
	private double m_speedToItem, m_speedToEscape;
	/// <summary>
	/// Becomes true on entering ST_GRAB_ITEM and never resets, so ST_ESCAPE_ALONE can tell a jackal
	/// that lost its mouse to a bite from one that never got one.
	/// </summary>
	private bool m_grabedItem;
	/// <summary>
	/// Starts at the 550 threshold, so the first Update plays the move sound at once.
	/// </summary>
	private int m_timerMoveSound = 550;
	/// <summary>
	/// Shared by all jackals: the id of the last steal voice that was shown, passed back to
	/// SelectVoiceFromOption on the next escape.
	/// </summary>
	public static int current_steal_voice = -1;
	private static int ITEM_OFFSET_X = 50;

	/// <summary>
	/// The tuning fields are copied before GotoState, so the intro move already uses this jackal's
	/// values.
	/// </summary>
	public Jackal(View view, Factory factory, Vector3 position, EGenerator.ParamsObject parameters)
	: base(factory.GetClip(MESH_JACKAL, position), view, position)
	{
		m_collMinX = COLL_LEFT;
		m_collMaxX = COLL_RIGHT;
		m_collMaxY = COLL_UP;
		m_collMinY = COLL_DOWN;
		
		m_timeBoring = TIME_BORING;
		m_timeWaitToEscape = TIME_WAIT_TO_ESCAPE;
		m_timeWaitToItem = TIME_WAIT_TO_ITEM;
		
		m_speedToEscape = SPEED_TO_ESCAPE;
		m_speedToItem = SPEED_TO_ITEM;
		
		// Speed 0 here; each GotoPosition call gives its own speed.
		m_move = new Obnotia.Utils.LinealMove(0,m_x,m_y);
		m_move.OnEndMove += new System.EventHandler(OnEndMove);
				
		GotoState(ST_INTRO_TO_SCENE);
	
		points = parameters.Points;
		instance = this;
	}
	
	public void OnEndMove(object sender, System.EventArgs e)
	{
		switch(m_state)
		{
		case ST_INTRO_TO_SCENE:
			GotoState(ST_STAND);
			break;
		case ST_GOTO_ITEM:
			// Another jackal or the player's bite may have already flagged this mouse, so the flag
			// works as a claim and the jackal flees empty-handed instead.
			if(m_mouseTarget.isAwaitingDeletion)
				GotoState(ST_ESCAPE_ALONE);
			else {
				// Claiming the mouse marks it for deletion, so its type is copied now for the
				// grab, hold and escape meshes.
				m_mouseTarget.isAwaitingDeletion = true;
				m_mouseType = m_mouseTarget.type;
				GotoState(ST_GRAB_ITEM);
			}
			break;
		case ST_ESCAPE_ALONE:
		case ST_ESCAPE_WITH_ITEM:
			// Only escapes end by deletion; the move reaches x = 1000.
			isAwaitingDeletion = true;
			instance = null;
			break;
		}
	}
	
	public static void Load(XmlData settings)
	{
		m_meshCoyoteWithMouse1 = Resources.Load(MESH_STAND_MOUSE_1);
		m_meshCoyoteWithMouse2 = Resources.Load(MESH_STAND_MOUSE_2);
		m_meshCoyote = Resources.Load(MESH_JACKAL);
		m_meshCoyoteHit = Resources.Load(MESH_HIT);
		m_meshCoyoteGrabMouse1 = Resources.Load(MESH_GRAB_1);
		m_meshCoyoteGrabMouse2 = Resources.Load(MESH_GRAB_2);
				
		COLL_LEFT = settings.getDataInt("jackal","collLeft");
		COLL_RIGHT = settings.getDataInt("jackal","collRight");
		COLL_UP = settings.getDataInt("jackal","collUp");
		COLL_DOWN = settings.getDataInt("jackal","collDown");
		TIME_BORING = settings.getDataInt("jackal","timeBoring");
		SPEED_TO_ITEM = settings.getDataFloat("jackal","speedToItem");
		SPEED_TO_ESCAPE = settings.getDataFloat("jackal","speedToEscape");
		TIME_WAIT_TO_ITEM = settings.getDataInt("jackal","timeWaitToItem");
		TIME_WAIT_TO_ESCAPE = settings.getDataInt("jackal","timeWaitToEscape");
	}

	/// <summary>
	/// Returns early when the state is unchanged, so repeated requests from Update do not restart
	/// animations or sounds.
	/// </summary>
	public override void GotoState(int state)
	{	
		if(m_state == state)
			return;
		m_state = state;
		
		switch(m_state)
		{
			case ST_INTRO_TO_SCENE:
				GUIGame.instance.playFx(GUIGame.FX_CODE_JACKAL_APPEARS);
				ChangeMesh(m_meshCoyote);
				// Walks 300 units right from the spawn point at speed 0.1; OnEndMove then enters
				// ST_STAND.
				m_move.GotoPosition(m_x+300, m_y, 0.1);
				m_clip.animation.Play(ANIM_STAND);
				break;
			case ST_STAND:
				ChangeMesh(m_meshCoyote);
				m_clip.animation.Play(ANIM_STAND);
				// The first jackal of a game shows one of two tutorial voices, picked at random,
				// then clears the flag.
				if (Game.firstJackal){
					if(Obnotia.Utils.Common.GetRandom(0,2) == 1)
						Game.instance.player.SelectVoice(Player.VOICE_TUTORIAL_JACKAL_1);
					else
						Game.instance.player.SelectVoice(Player.VOICE_TUTORIAL_JACKAL_2);
						
					GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, true);
					Game.firstJackal = false;
				} 
				break;
			case ST_GOTO_ITEM:
				ChangeMesh (m_meshCoyote);
				float targetX;
				// Stops ITEM_OFFSET_X short of the mouse, e.g. a mouse at x = 400 gives a target
				// of 350, but never goes left of 1.5 × Player.MIN_X; a mouse at or left of that
				// line sets the target exactly on it.
				if (m_mouseTarget.GetX() <= Player.MIN_X*1.5f)
					targetX = Player.MIN_X*1.5f;
				else
					targetX = m_mouseTarget.GetX() - ITEM_OFFSET_X;
				m_move.GotoPosition(targetX, m_mouseTarget.GetY(), m_speedToItem);
				m_clip.animation.Play(ANIM_RUN);
				break;
			case ST_GRAB_ITEM:
				m_grabedItem = true;
				GUIGame.instance.playFx(GUIGame.FX_CODE_JACKAL_GRAB);
				// Any type other than TYPE_LIFE uses the second mouse's meshes and animations.
				if(m_mouseType == Mouse.TYPE_LIFE) {
					ChangeMesh (m_meshCoyoteGrabMouse1);
					m_clip.animation.Play(ANIM_GRAB_MOUSE_1);
				} else {
					ChangeMesh (m_meshCoyoteGrabMouse2);
					m_clip.animation.Play(ANIM_GRAB_MOUSE_2);
				}
				break;
			case ST_STAND_IN_ITEM:
				if(m_mouseType == Mouse.TYPE_LIFE) {
					ChangeMesh (m_meshCoyoteWithMouse1);
					m_clip.animation.Play(ANIM_STAND_MOUSE_1);
				} else {
					ChangeMesh (m_meshCoyoteWithMouse2);
					m_clip.animation.Play(ANIM_STAND_MOUSE_2);
				}
				break;
			case ST_HIT:
				ChangeMesh (m_meshCoyoteHit);
				m_clip.animation.Play (ANIM_HIT);
				Stats.checkSmackJackal();
				break;
			case ST_ESCAPE_WITH_ITEM:
				// Flees to x = 1000; reaching it triggers deletion in OnEndMove.
				m_move.GotoPosition(1000, m_y, m_speedToEscape);
				
				if(m_mouseType == Mouse.TYPE_LIFE) {
					ChangeMesh (m_meshCoyoteWithMouse1);
					m_clip.animation.Play(ANIM_ESCAPE_WITH_MOUSE_1);
				} else {
					ChangeMesh (m_meshCoyoteWithMouse2);
					m_clip.animation.Play(ANIM_ESCAPE_WITH_MOUSE_2);
				}

				// voces aleatorias al huir con un raton:
				int[] ids = {Player.VOICE_THANKS_FOR_THE_TREAT, Player.VOICE_TAKE_THAT_SCRAPS, Player.VOICE_THANKS_SEE_YOU_LATER, Player.VOICE_BACK_HERE};
  				// t is saved as current_steal_voice only when ShowMessage returns true.
  				int t = Game.instance.player.SelectVoiceFromOption(ids, current_steal_voice);
				Game.instance.player.SelectVoice(t);
				bool stole_voice = GUIGame.instance.ShowMessage (Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, false);
				if (stole_voice) {
					current_steal_voice = t;
				}
				break;
			case ST_ESCAPE_ALONE:
				ChangeMesh (m_meshCoyote);
				m_move.GotoPosition(1000, m_y, m_speedToEscape);
				m_clip.animation.Play(ANIM_ESCAPE_ALONE);
				// ocasionalmente te insulta
				if (m_grabedItem && Obnotia.Utils.Common.GetRandom(0,2) == 0){
					Game.instance.player.SelectVoice(Player.VOICE_WHAT_SMACK_THE_S);
					GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, false);
				}
				
				break;
		}
	}

	/// <summary>
	/// Advances the move and copies its position, runs the move sound, then uses two switches: the
	/// first leaves states whose animation has ended, and the second handles timers for the state
	/// that results, so a grab that just ended already counts down its escape wait in the same
	/// frame.
	/// </summary>
	public override void Update (int dt)
	{		
		m_move.Update(dt);
		
		m_x = (float) m_move.x();
		m_y = (float) m_move.y();
		
		m_timerMoveSound += dt;
		// This timer runs in every state, including the intro and escapes.
		if(m_timerMoveSound >= 550)
		{
			m_timerMoveSound = 0;
			GUIGame.instance.playFx(GUIGame.FX_CODE_JACKAL_MOVE);
		}
		
		switch(m_state)
		{
		case ST_GRAB_ITEM:
			string grabAnim = m_mouseType == Mouse.TYPE_LIFE ? ANIM_GRAB_MOUSE_1 : ANIM_GRAB_MOUSE_2;
			if(!m_clip.animation.IsPlaying(grabAnim))
				GotoState(ST_STAND_IN_ITEM);
			break;
		case ST_HIT:
			if(!m_clip.animation.IsPlaying(ANIM_HIT))
				GotoState(ST_ESCAPE_ALONE);
			break;
		}
		
		switch(m_state)
		{
		case ST_INTRO_TO_SCENE:
			break;
		case ST_STAND:
			// Once this wait reaches zero, the mouse list is checked every frame until a mouse
			// appears.
			m_timeWaitToItem -= dt;
			if(m_timeWaitToItem <= 0) {
				// The loop breaks after its first pass, so it only takes the mouse at index 0, if
				// there is one.
				for(int i=0; i<Game.instance.GetMousesList().Count; i++) {
					m_mouseTarget = (Mouse)Game.instance.GetMousesList()[i];
					GotoState(ST_GOTO_ITEM);
					break;
				}
			}
			// This check still runs after a switch to ST_GOTO_ITEM just above, so an expired
			// boring timer or a sleeping player sends the jackal away alone in the same frame.
			m_timeBoring -= dt;
			if (m_timeBoring <= 0 || Game.instance.player.isSleeping)
				GotoState(ST_ESCAPE_ALONE);
			break;
		case ST_STAND_IN_ITEM:
			m_timeWaitToEscape -= dt;
			// A bite can only hit the jackal while it stands holding a mouse.
			checkCollisionWithPlayerAttack();
			
			if(m_timeWaitToEscape <= 0)
				GotoState(ST_ESCAPE_WITH_ITEM);				
			break;
		}		
		
		
			
		base.Update(dt);
	}

	public override void Free ()
	{
		instance = null;
		base.Free();
	}
	
	/// <summary>
	/// On a bite, the jackal moves to ST_HIT, the game is told about both the enemy and the held
	/// mouse's type, and the eat effect plays at the jackal's position.
	/// </summary>
	private void checkCollisionWithPlayerAttack()
	{
		if(Game.instance.player.CheckBiteCollision(this))
		{
			GotoState(ST_HIT);
			Game.instance.OnPlayerBiteEnemy(this);
			Game.instance.OnPlayerBiteMouseForType(m_mouseType);
			GUIGame.instance.playFx(GUIGame.FX_CODE_EAT);

			Game.instance.fxManager().AddEffect(m_x,m_y,FX_ANIM,Breakable.meshFxHbEat,true,1);
		}
	}
	
	/// <summary>
	/// Returns null until Load has run.
	/// </summary>
	public static UnityEngine.Object getMeshRun()
	{
		return m_meshCoyote;
	}
}
