/*
 * An eagle enemy that flies in, hovers, swoops onto the first mouse in the game's list, grabs it
 * and flies off with it. If the player's bite lands while it holds the mouse, it plays a hit and
 * leaves empty-handed. GotoState sets the movement, mesh, animation and sounds for each state;
 * OnEndMove advances the state when the LinealMove reaches its target; Update runs the wait,
 * boredom and escape timers and polls for finished animations. Load fills the static settings and
 * meshes that the constructor copies, so it runs before any eagle is built. The static instance
 * refers to the live eagle and is cleared when it leaves or is freed.
 */
using UnityEngine;

using System;
using EGenerator;
using Obnotia.Utils;

public class Eagle:Actor{
	private const string CLIP = "enemies/pf_hb_enemy_eagle_flying";
	private const string MESH_EAGLE = "enemies/pf_hb_enemy_eagle_flying";
	private const string MESH_WITH_MOUSE_1 = "enemies/pf_hb_enemy_eagle_flying_mouse";
	private const string MESH_WITH_MOUSE_2 = "enemies/pf_hb_enemy_eagle_flying_pinkmouse";
	
	private const string ANIM_STAND = "hb_enemy_eagle_fly";
	private const string ANIM_STAND_MOUSE_1 = "hb_enemy_eagle_flymouse";
	private const string ANIM_STAND_MOUSE_2 = "hb_enemy_eagle_flypinkmouse";
	private const string ANIM_LANDING = "hb_enemy_eagle_landing";
	private const string ANIM_GRAB_MOUSE_1 = "hb_enemy_eagle_grab";
	private const string ANIM_GRAB_MOUSE_2 = "hb_enemy_eagle_grab";
	private const string ANIM_HIT = "hb_enemy_eagle_hit";
	private const string ANIM_ESCAPE_ALONE = "hb_enemy_eagle_fly";
	private const string ANIM_ESCAPE_WITH_MOUSE_1 = "hb_enemy_eagle_flymouse";
	private const string ANIM_ESCAPE_WITH_MOUSE_2 = "hb_enemy_eagle_flypinkmouse";
	private const string ANIM_ATTACK = "hb_snake_attack";
	private const string ANIM_DEFEAT = "hb_snake_defeat";
	private const string ANIM_WARNING = "hb_snake_alert";
	
	private const int ST_INTRO_TO_SCENE = 1;
	private const int ST_STAND = 2;
	private const int ST_GOTO_ITEM = 3;
	private const int ST_GRAB_ITEM = 4;
	private const int ST_STAND_IN_ITEM = 5;
	private const int ST_ESCAPE_ALONE = 6;
	private const int ST_ESCAPE_WITH_ITEM = 7;
	private const int ST_HIT = 8;
	
	private const String FX_ANIM = "hb_fx_eat";
	
	//ids para contrar in-game
	public static Eagle instance;
	
	//variables xml
	private static int COLL_LEFT; //esquinas del rectangulo de colision	
	private static int COLL_RIGHT;
	private static int COLL_UP;
	private static int COLL_DOWN;
	
	private static double SPEED_TO_ITEM; //velocidad en mm/seg
	private static double SPEED_TO_ESCAPE; //velocidad en mm/seg
	private static int TIME_WAIT_TO_ITEM; //ms
	private static int TIME_WAIT_TO_ESCAPE; //ms
	private static int TIME_BORING; //ms

	private static UnityEngine.Object m_meshEagleWithMouse1;
	private static UnityEngine.Object m_meshEagleWithMouse2;
	private static UnityEngine.Object m_meshEagle;
	
	
	//variables
	private Mouse m_mouseTarget;
	/// <summary>
	/// Type of the grabbed mouse, copied when the grab starts so the mesh, the animations and the
	/// bite report still know it after the mouse is marked for deletion.
	/// </summary>
	private int m_mouseType;
	private LinealMove m_move;
	/// <summary>
	/// Per-eagle countdowns in milliseconds, copied from the static settings so each eagle runs
	/// down its own copies.
	/// </summary>
	private int m_timeWaitToItem;
	private int m_timeWaitToEscape;
	private int m_timeBoring;
	private double m_speedToItem; //velocidad en mm/seg
	private double m_speedToEscape; //velocidad en mm/seg
	
	
	/// <summary>
	/// Starts at the 450 ms threshold so the first Update plays a flap sound at once, then again
	/// every 450 ms of accumulated dt.
	/// </summary>
	private int m_timerWingsFX=450;//sonido aleteo
	/// <summary>
	/// Set on grabbing; lets the empty-handed escape know the eagle lost a mouse.
	/// </summary>
	private bool m_grabedItem;
	
	/// <summary>
	/// Shared by all eagles: the steal line last actually shown, passed to SelectVoiceFromOption
	/// when choosing the next one.
	/// </summary>
	public static int current_steal_voice=-1;
	
	public Eagle(View view, Factory factory, Vector3 position, ParamsObject parameters):base(factory.GetClip(CLIP, position), view, position){
		m_collMinX = COLL_LEFT;
		m_collMaxX = COLL_RIGHT;
		// The up setting becomes the max Y bound and the down setting the min Y bound.
		m_collMaxY = COLL_UP;
		m_collMinY = COLL_DOWN;
		
		m_timeBoring = TIME_BORING;
		m_timeWaitToEscape = TIME_WAIT_TO_ESCAPE;
		m_timeWaitToItem = TIME_WAIT_TO_ITEM;
		m_speedToEscape = SPEED_TO_ESCAPE;
		m_speedToItem = SPEED_TO_ITEM;
		
		// The mover starts at the spawn position; its end-of-move event is what takes the eagle
		// out of the intro, swoop and escape states.
		m_move = new LinealMove(0, m_x, m_y);
		m_move.OnEndMove += new EventHandler(OnEndMove);
		
		GotoState(ST_INTRO_TO_SCENE);
		points = parameters.Points;
		instance = this;
	}

	public void OnEndMove(object sender, EventArgs e){
		switch(m_state){
			case ST_INTRO_TO_SCENE: 
				GotoState(ST_STAND);
				break;
			case ST_GOTO_ITEM:
				// By arrival the mouse may already be marked for deletion; if not, it is claimed
				// here by marking it, and its type is kept before it goes.
				if(m_mouseTarget.isAwaitingDeletion){
					GotoState(ST_ESCAPE_ALONE);
				}
				else{
					m_mouseTarget.isAwaitingDeletion = true;
					m_mouseType = m_mouseTarget.type;
					GotoState(ST_GRAB_ITEM);
				}
				break;
			
			case ST_ESCAPE_ALONE:
			case ST_ESCAPE_WITH_ITEM:					
				// Reaching the escape target ends the eagle: it is queued for deletion and stops
				// being the shared instance.
				isAwaitingDeletion = true;		
				instance = null;
				break;
		}
	}
	
	public static void Load(Obnotia.Data.XmlData settings){
		m_meshEagleWithMouse1=Resources.Load(MESH_WITH_MOUSE_1);
		m_meshEagleWithMouse2=Resources.Load(MESH_WITH_MOUSE_2);
		m_meshEagle=Resources.Load(MESH_EAGLE);
		
		COLL_LEFT = settings.getDataInt("eagle", "collLeft");
		COLL_RIGHT = settings.getDataInt("eagle", "collRight");
		COLL_UP = settings.getDataInt("eagle", "collUp");
		COLL_DOWN = settings.getDataInt("eagle", "collDown");
		TIME_BORING=settings.getDataInt("eagle", "timeBoring");
		SPEED_TO_ITEM = settings.getDataFloat("eagle", "speedToItem");
		SPEED_TO_ESCAPE = settings.getDataFloat("eagle", "speedToEscape");
		TIME_WAIT_TO_ITEM = settings.getDataInt("eagle", "timeWaitToItem");
		TIME_WAIT_TO_ESCAPE = settings.getDataInt("eagle", "timeWaitToEscape");
	}
	
	public override void GotoState(int state) {
		// Re-entering the current state is ignored, so sounds, moves and animations are not
		// restarted.
		if (m_state == state) {
			return;
		}
		m_state = state;
		
		switch (state) {
			case ST_INTRO_TO_SCENE:
				GUIGame.instance.playFx(GUIGame.FX_CODE_EAGLE_APPEARS);//eagle scream
				ChangeMesh(m_meshEagle);
				// Entry glide of 300 units along +x from the spawn point at speed 0.1; arrival
				// leads to ST_STAND.
				m_move.GotoPosition(m_x+300, m_y, 0.1);
				m_clip.animation.Play(ANIM_STAND);
				break;
			
			case ST_STAND:
				ChangeMesh(m_meshEagle);
				m_clip.animation.Play(ANIM_STAND);
				// While Game.firstEagle is set, the eagle plays one of two tutorial lines chosen
				// by GetRandom(0, 2), then clears the flag.
				if(Game.firstEagle){
					//Choose first or second voice
					if(Common.GetRandom(0,2)==1)Game.instance.player.SelectVoice(Player.VOICE_TUTORIAL_EAGLE_1);//eagle first voice
					else Game.instance.player.SelectVoice(Player.VOICE_TUTORIAL_EAGLE_2);//eagle second voice
					GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, true);
					Game.firstEagle=false;
				}
				break;

			case ST_GOTO_ITEM:
				ChangeMesh(m_meshEagle);
				float target;
				// The landing x never goes below 1.5 × Player.MIN_X; otherwise the eagle stops
				// ITEM_OFFSET_X (50) short of the mouse, e.g. a mouse at x 400, above that floor,
				// gives a target of 350.
				if(m_mouseTarget.GetX()<=Player.MIN_X*1.5f){
					target=Player.MIN_X*1.5f;
				}
				else{
					target=m_mouseTarget.GetX()-ITEM_OFFSET_X;
				}
				
				m_move.GotoPosition(target, m_mouseTarget.GetY(), m_speedToItem);
				m_clip.animation.Play(ANIM_LANDING);
				break;

			case ST_GRAB_ITEM:
				m_grabedItem = true;
				GUIGame.instance.playFx(GUIGame.FX_CODE_EAGLE_GRAB);//eagle steal
				if(m_mouseType == Mouse.TYPE_LIFE){
					ChangeMesh(m_meshEagleWithMouse1);
					m_clip.animation.Play(ANIM_GRAB_MOUSE_1);
				}else{
					ChangeMesh(m_meshEagleWithMouse2);
					m_clip.animation.Play(ANIM_GRAB_MOUSE_2);
				}
				break;

			case ST_STAND_IN_ITEM:
				if(m_mouseType == Mouse.TYPE_LIFE){
					ChangeMesh(m_meshEagleWithMouse1);
					m_clip.animation.Play(ANIM_STAND_MOUSE_1);
				}else{
					ChangeMesh(m_meshEagleWithMouse2);
					m_clip.animation.Play(ANIM_STAND_MOUSE_2);
				}				
				break;
			
			case ST_HIT:
				ChangeMesh(m_meshEagle);
				m_clip.animation.Play(ANIM_HIT);
				Stats.checkCatchEagle();
				break;
			
			case ST_ESCAPE_WITH_ITEM:
				GUIGame.instance.playFx(GUIGame.FX_CODE_EAGLE_DISSAPEARS);//eagle escape
				m_move.GotoPosition(1000, m_y, m_speedToEscape);
				if(m_mouseType == Mouse.TYPE_LIFE){
					ChangeMesh(m_meshEagleWithMouse1);
					m_clip.animation.Play(ANIM_ESCAPE_WITH_MOUSE_1);
				}else{
					ChangeMesh(m_meshEagleWithMouse2);
					m_clip.animation.Play(ANIM_ESCAPE_WITH_MOUSE_2);
				}
				
				//steal voice. Play or not
				int[] optionsVoices={Player.VOICE_THANKS_FOR_THE_TREAT, Player.VOICE_TAKE_THAT_SCRAPS, Player.VOICE_THANKS_SEE_YOU_LATER, Player.VOICE_BACK_HERE, Player.VOICE_THANKS_FOR_THE_TREAT_2};
				// current_steal_voice changes only when ShowMessage reports the line played, so a
				// refused message is not recorded as the last steal line.
				int newVoice=Game.instance.player.SelectVoiceFromOption(optionsVoices,current_steal_voice);
				Game.instance.player.SelectVoice(newVoice);//eagle steal
				bool played=GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, false);
				if(played){
					current_steal_voice=newVoice;
				}
				break;

			case ST_ESCAPE_ALONE:
				GUIGame.instance.playFx(GUIGame.FX_CODE_EAGLE_DISSAPEARS);//eagle escape
				ChangeMesh(m_meshEagle);
				m_move.GotoPosition(1000, m_y, m_speedToEscape);
				m_clip.animation.Play(ANIM_ESCAPE_ALONE);
				// The shame line can follow only a grab, that is a bite while holding a mouse, and
				// then only when GetRandom(0, 2) returns 0.
				if(m_grabedItem && Common.GetRandom(0, 2) == 0){
					Game.instance.player.SelectVoice(Player.VOICE_WHAT_SMACK_THE_S);//eagle shame
					GUIGame.instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, false);
				}
				break;
		}
	}

	private static int ITEM_OFFSET_X = 50;
	public override void Update(int dt) {
		// Position is read from the mover each frame, so the eagle goes only where the LinealMove
		// targets take it.
		m_move.Update(dt);
		m_x = (float)m_move.x();
		m_y = (float)m_move.y();
		
		m_timerWingsFX+=dt;
		if(m_timerWingsFX>=450){
			m_timerWingsFX=0;
			GUIGame.instance.playFx(GUIGame.FX_CODE_EAGLE_MOVE);//eagle flap sound
		}

		// First pass: leave the grab and hit states once their animations stop. Both grab
		// constants name the same clip, so checking one covers both mouse types.
		switch (m_state) {
			case ST_GRAB_ITEM:
				if(m_clip.animation.IsPlaying(ANIM_GRAB_MOUSE_1) == false){
					GotoState(ST_STAND_IN_ITEM);
				}
				break;

			case ST_HIT:
				if(m_clip.animation.IsPlaying(ANIM_HIT) == false){
					GotoState(ST_ESCAPE_ALONE);
				}
				break;
		}

		// This pass sees any state set above in the same frame.
		switch (m_state) {
			case ST_INTRO_TO_SCENE:
				break;

			case ST_STAND:
				m_timeWaitToItem -= dt;
				if(m_timeWaitToItem <= 0){
					// Once the wait runs out, each frame takes the first mouse in the game's list
					// if there is one; the break and the state change make it a single pick.
					int i = 0;
					while(i < Game.instance.GetMousesList().Count){
						m_mouseTarget = (Mouse)Game.instance.GetMousesList()[i];
						GotoState(ST_GOTO_ITEM);
					    break;
					}
				}
                // Boredom counts from the start of ST_STAND, and this check runs after the swoop
                // check in the same frame, so an expired timer or a sleeping player sends the
                // eagle away empty even if a swoop has just begun.
                m_timeBoring -= dt;
                if (m_timeBoring <= 0 || Game.instance.player.isSleeping)
                {
                    GotoState(ST_ESCAPE_ALONE);
                }
				break;
			
			case ST_STAND_IN_ITEM:
				// While holding the mouse, each frame checks the player's bite before the escape
				// timer.
				m_timeWaitToEscape -= dt;
				checkCollisionWithPlayerAttack();
				if(m_timeWaitToEscape <= 0){
					GotoState(ST_ESCAPE_WITH_ITEM);
				}
				break;
		}
		base.Update(dt);

	}
	
	public override void Free () {
		instance=null;
		base.Free ();
	}

	private void checkCollisionWithPlayerAttack() {
		if(Game.instance.player.CheckBiteCollision(this)){
			GotoState(ST_HIT);
			// Reports the bite on the eagle and also the type of mouse it held.
			Game.instance.OnPlayerBiteEnemy(this);
			Game.instance.OnPlayerBiteMouseForType(m_mouseType);
			GUIGame.instance.playFx(GUIGame.FX_CODE_EAT);//mice chewing
			Game.instance.fxManager().AddEffect(m_x, m_y, FX_ANIM, Breakable.meshFxHbEat, true, 1.0f);
		}
	}
	
	/// <summary>
	/// The plain eagle mesh set by Load; null before Load runs.
	/// </summary>
	public static UnityEngine.Object getMesh(){
		return m_meshEagle;
	}
}
