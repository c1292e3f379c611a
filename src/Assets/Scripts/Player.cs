/*
 * Runs the player character as a small state machine of walking, biting, hit, asleep and caught.
 * The static Load must run before any Player is built, because the constructor and Update read the
 * static speeds, bounds, hunger time, collision offsets and message tables it fills. GotoState
 * swaps mesh, animation and HUD face for each state. Entering sleep also costs a life and picks a
 * caption. Each Update advances sound timers, ends finished animations, counts wake-up touches
 * while asleep and drains hunger toward game over. It then moves the player by `force` with rock
 * collision, clamps to the bounds and rebuilds the hit and attack boxes.
 */
using System;
using UnityEngine;
using Obnotia;
using Obnotia.Utils;
using Obnotia.Action;
using Obnotia.Data;
using Obnotia.Math;

public class Player : Actor {

		/// <summary>
		/// Speeds read in Load; Update multiplies them by dt, the matching force component and
		/// m_factorSpeed to get the displacement for one frame.
		/// </summary>
		public static float SPEED_X, SPEED_Y;

		/// <summary>
		/// Bounds read in Load; Update clamps m_x and m_y into them after every move, and a player
		/// pinned exactly at MIN_X can break rocks.
		/// </summary>
		public static int INIT_X, INIT_Y, MIN_X, MIN_Y, MAX_Y;
		private static int MAX_X, HUNGRY_TIME, SLEEP_TIME;

		/// <summary>
		/// Movement input per axis. When both components are non-zero, Update scales each by 0.7 in
		/// place, so (1,1) becomes (0.7,0.7), a diagonal of length about 0.99 instead of 1.41.
		/// </summary>
		public Vector2 force = new Vector2();

		// colisao
		private static int COLL_LEFT, COLL_RIGHT, COLL_UP, COLL_DOWN;
		private static int COLL_ATTACK_MIN_X, COLL_ATTACK_MAX_X;

		/// <summary>
		/// Target for the next bite; when non-null at bite time it is cast to Breakable, so only
		/// Breakable actors may be stored here.
		/// </summary>
		public Actor nearActor = null;
		/// <summary>
		/// Picks the eating variant of the walk animation; Update clears it once neither eating
		/// animation is still playing.
		/// </summary>
		public bool isEating;

		/// <summary>
		/// Counts down by dt from HUNGRY_TIME; reaching zero or below starts the game-over effect.
		/// </summary>
		private float m_hungryTime;
		private bool m_isSleeping;

		// colisoes do attack
		protected int m_collAttackMinX;
		protected int m_collAttackMaxX;

		/// <summary>
		/// Shares the hitBox's vertical extent but uses the attack offsets horizontally; rebuilt at
		/// the end of Update and tested by CheckBiteCollision.
		/// </summary>
		protected Rectangle m_attackBox;

		/// <summary>
		/// Shared by all instances and filled once by Load; ChangeMesh swaps between them per
		/// state.
		/// </summary>
		private static UnityEngine.Object m_meshWalk;
		private static UnityEngine.Object m_meshWalkEating;
		private static UnityEngine.Object m_meshScratch;
		private static UnityEngine.Object m_meshAttack;
		private static UnityEngine.Object m_meshAttack2;
		private static UnityEngine.Object m_meshTree;
		private static UnityEngine.Object m_meshHit;
		private static UnityEngine.Object m_meshSleep;

		public bool debugAttack;

		/// <summary>
		/// Elapsed dt since the last footstep or snore sound; reset to 0 each time it reaches
		/// m_timerWalkingSndCheck.
		/// </summary>
		private int m_timerWalkingSnd;
		/// <summary>
		/// Screen-space area that counts wake-up touches; only its position is refreshed when
		/// entering sleep.
		/// </summary>
		private Rect m_touchRect;
		private Vector3 m_data3;
		/// <summary>
		/// Touches inside m_touchRect since falling asleep; reset when it reaches m_touchsToWakeUp.
		/// </summary>
		private int m_touchCounter;
		private Effect m_fxSleep;

		private float m_nextX;
		private float m_nextY;
		private float m_disX;
		private float m_disY;

		private static string[] m_messages;
		private static string[] m_voices;
		private static float[] m_voicesTime;
		/// <summary>
		/// Static, so one selected voice is shared by every caller of SelectVoice, including other
		/// actors.
		/// </summary>
		private static int m_selectedVoice;

		private int m_timerWalkingSndCheck = 1250;
		private Vector2 m_prevTouch = new Vector2();
		private int m_touchsToWakeUp = 3;
		/// <summary>
		/// Animation Update waits on while biting; OnBite also reads it to choose between the eat
		/// and bite sounds.
		/// </summary>
		private string m_attack_anim = ANIM_ATTACK;
		private float m_factorSpeed = 1f;
		/// <summary>
		/// World speed at or above which the run animations replace the walk ones.
		/// </summary>
		private float m_minimumWorldSpeedForRun = 1f;

		public const int VOICE_THATS_SO_NASTY = 0;
		public const int VOICE_THATS_DISGUSTING = 1;
		public const int VOICE_LOOK_THAT_HUNGRY = 2;
		public const int VOICE_WATCH_OUT = 3;
		public const int VOICE_LOOK_AT_HIM_GO = 4;
		public const int VOICE_OH_MY_GOSH = 5;
		public const int VOICE_STRIKE_ROCK = 6;
		public const int VOICE_EWWW_DISGUSTING = 7;
		
		public const int VOICE_HES_GETTING_STUNK = 8;
		public const int VOICE_EWWWWW = 9;
		public const int VOICE_THANKS_FOR_THE_TREAT = 10;
		public const int VOICE_TAKE_THAT_SCRAPS = 11;
		public const int VOICE_THANKS_SEE_YOU_LATER = 12;
		public const int VOICE_BACK_HERE = 13;
		public const int VOICE_WHAT_SMACK_THE_S = 14;
		public const int VOICE_LOOK_THAT_SLEEPY_F = 15;
		public const int VOICE_GOODNIGHT = 16;
		public const int VOICE_BITTEN_BY_SNAKE = 17;
		public const int VOICE_HE_DOESNT_GIVE_S = 18;
		public const int VOICE_HE_IS_HUNGRY = 19;
		public const int VOICE_WHAT_A_CRAZY_F = 20;
		public const int VOICE_HOW_GROSS = 21;
		public const int VOICE_LOOK_DIGGING = 22;
		public const int VOICE_LOOK_DIGGING_2 = 23;
		public const int VOICE_CANT_STOP_STUPID = 24;
		public const int VOICE_BUSTS_THOSE_ROCKS = 25;
		public const int VOICE_THANKS_FOR_THE_TREAT_2 = 26;
		public const int VOICE_EAT_EAT_EAT = 27;
		public const int VOICE_GET_UP = 28;
		public const int VOICE_ATTACK_TREE = 29;
		public const int VOICE_ATTACK_BEE = 30;
		public const int VOICE_TRAPPED_THORNE_A = 31;
		public const int VOICE_TRAPPED_THORNE_B = 32;
		public const int VOICE_WATCH_ROCKS_6 = 33;
		public const int VOICE_WATCH_ROCKS_7 = 34;
		public const int VOICE_BEAUTY_ENVIRONMENT = 35;
		public const int VOICE_LOOK_SWAGGER = 36;
		public const int VOICE_CRAZY_HE_IS = 37;
		public const int VOICE_WE_IN_DESERT = 38;
		public const int VOICE_LOOK_BADGER = 39;
		public const int VOICE_EAT_EAT_EAT_MICETIME = 40;
		public const int VOICE_CAPTIONS_OFF = 41;
		public const int VOICE_TUTORIAL_DYING_1 = 42;
		public const int VOICE_TUTORIAL_DYING_2 = 43;
		public const int VOICE_TUTORIAL_EAGLE_1 = 44;
		public const int VOICE_TUTORIAL_EAGLE_2 = 45;
		public const int VOICE_TUTORIAL_GREEN_MOUSE = 46;
		public const int VOICE_TUTORIAL_JACKAL_1 = 47;
		public const int VOICE_TUTORIAL_JACKAL_2 = 48;
		public const int VOICE_TUTORIAL_PINK_MOUSE = 49;
		public const int VOICE_TUTORIAL_SLEEP_1 = 50;
		public const int VOICE_TUTORIAL_SLEEP_2 = 51;
		public const int VOICE_TUTORIAL_VINES_1 = 52;
		public const int VOICE_TUTORIAL_VINES_2 = 53;
		
		/// <summary>
		/// Last voice used for each situation, -1 meaning none yet; passed to SelectVoiceFromOption
		/// so the same caption is not picked twice in a row.
		/// </summary>
		public static int current_voice_wakeup= -1;
		
		private static int m_currentVoiceStandup = -1;
		private static int m_currentVoiceCatched = -1;
		// load clips
		private const string CLIP_WALK = "player/pf_honeybadger_walk";
		private const string CLIP_WALK_EATING = "player/pf_hb_honeybudger_walk_eating";
		private const string CLIP_TREE = "player/pf_honeybudger_attacktree_honeybudger";
		private const string CLIP_SCRATCH = "player/pf_honeybadger_scratch";
		private const string CLIP_SLEEP = "player/pf_honeybadger_sleep";
		private const string CLIP_HIT = "player/pf_honeybadger_hit";
		private const string CLIP_ATTACK = "player/pf_honeybadger_attack";
		private const string CLIP_ATTACK2 = "player/pf_honeybadger_attack02";
		
		// animations
		private const string ANIM_WALK = "hb_walk";
		private const string ANIM_WALK_EATING = "hb_walk_eating";
		private const string ANIM_RUN_EATING = "hb_run_eating";
		private const string ANIM_SCRATCH = "hb_scratch";
		private const string ANIM_RUN = "hb_run";
		private const string ANIM_BITTING = "hb_eating";
		private const string ANIM_BITTING2 = "hb_eating02";
		private const string ANIM_ATTACK = "hb_bitting";
		private const string ANIM_ATTACK_TREE = "hb_attack_tree";
		private const string ANIM_HIT = "hb_hit";
		private const string ANIM_STAND_SLEEP = "hb_stand_sleep";
		
		// m_states
		private const int ST_WALK = 1;
		private const int ST_RUN = 3;
		private const int ST_BITTING = 6;
		private const int ST_ATTACK = 7;
		private const int ST_HIT = 8;
		private const int ST_STAND_SLEEP = 10;
		private const int ST_CATCHED = 11;
		

		/// <summary>
		/// Lets other classes reuse the walk and tree meshes loaded by Load.
		/// </summary>
		public static UnityEngine.Object getMeshWalk ()
		{
				return m_meshWalk;
		}
		
		public static UnityEngine.Object getMeshtree ()
		{
				return m_meshTree;
		}		

	/// <summary>
	/// These read the static tables at m_selectedVoice, so they are valid only after Load and while
	/// the index is below the loaded message count.
	/// </summary>
	public int selectedVoiceIndex {
		get { return m_selectedVoice; }	
	}

	public string selectedVoiceText {
		get { return m_messages[m_selectedVoice]; }	
	}
	
	public float selectedVoiceTime {
		get { return m_voicesTime[m_selectedVoice]; }	
	}
	
	public bool isSleeping{
		get { return m_isSleeping; }
	}
	
	public bool isBitting{
		get{ return m_state == ST_BITTING;} 
	}

	public bool isOnHit{
		get{ return m_state == ST_HIT;} 
	}

		
		// construtor
		public Player (View view, Factory factory, Vector3 position) : base (factory.GetClip (CLIP_WALK, position), view, position)
		{
				force = new Vector2();
				GotoState (ST_WALK);

				m_hungryTime = HUNGRY_TIME;
				m_isSleeping = false;

				m_collMinX = COLL_LEFT;
				m_collMaxX = COLL_RIGHT;
				// Up and down offsets are subtracted from m_y when the boxes are built, so COLL_UP
				// sets the top edge and COLL_DOWN the bottom edge.
				m_collMaxY = COLL_UP;
				m_collMinY = COLL_DOWN;


				m_collAttackMinX = COLL_ATTACK_MIN_X;
				m_collAttackMaxX = COLL_ATTACK_MAX_X;
				m_attackBox = new Rectangle(0,0,0,0);

				debugAttack = false;

				m_data3 = new Vector3();
				// Width is the body width and height the full vertical extent; x and y are filled
				// in when sleep starts.
				m_touchRect = new Rect(0,0,COLL_RIGHT - COLL_LEFT, COLL_UP + COLL_DOWN);

				m_nextX = m_x;
				m_nextY = m_y;

				m_minimumWorldSpeedForRun = Game.instance.world.getMinimumWorldSpeedToRun();
		}

		// load
		public static void Load (XmlData settings)
		{
				m_meshWalk = Resources.Load (CLIP_WALK);
				m_meshWalkEating = Resources.Load (CLIP_WALK_EATING);
				m_meshTree = Resources.Load (CLIP_TREE);
				m_meshAttack = Resources.Load (CLIP_ATTACK);
				m_meshAttack2 = Resources.Load (CLIP_ATTACK2);
				m_meshHit = Resources.Load (CLIP_HIT);
				m_meshSleep = Resources.Load (CLIP_SLEEP);
				m_meshScratch = Resources.Load (CLIP_SCRATCH);

				SPEED_X = settings.getDataFloat("player", "speedX");
				SPEED_Y = settings.getDataFloat("player", "speedY");

				INIT_X = settings.getDataInt("player", "initX");
				INIT_Y = settings.getDataInt("player", "initY");
				MIN_X = settings.getDataInt("player", "minX");
				MAX_X = settings.getDataInt("player", "maxX");
				MIN_Y = settings.getDataInt("player", "minY");
				MAX_Y = settings.getDataInt("player", "maxY");

				HUNGRY_TIME = settings.getDataInt("player", "hungryTime");
				SLEEP_TIME = settings.getDataInt("player", "sleepTime");

				COLL_LEFT = settings.getDataInt("player", "collLeft");
				COLL_RIGHT = settings.getDataInt("player", "collRight");
				COLL_UP = settings.getDataInt("player", "collUp");
				COLL_DOWN = settings.getDataInt("player", "collDown");
				COLL_ATTACK_MIN_X = settings.getDataInt("player", "collAttackLeft");
				COLL_ATTACK_MAX_X = settings.getDataInt("player", "collAttackRight");
				
				// The VOICE_ constants index these arrays, so the counter must be at least 54 for
				// every constant to be usable.
				int count = settings.getDataInt("messages", "counter");
				m_messages = new string[count];
				m_voices = new string[count];
				m_voicesTime = new float[count];

				// Settings keys are 1-based while the arrays are 0-based: i = 0 reads badwords1,
				// m1 or m1c, s1 and t1.
				for (int i = 0; i < count; ++i) 
				{
					string msg = String.Empty;
					// Boolean.Parse throws unless the stored text is "true" or "false", ignoring
					// case and surrounding spaces.
					bool badword = Boolean.Parse(settings.getDataString("messages", "badwords" + (i + 1), true));
					
					// Flagged messages use the censored key with suffix "c" unless the game runs
					// uncensored.
					if(Game.uncensored || !badword)
					{
						msg = settings.getDataString("messages", "m" + (i + 1), true);	
					}
					else
					{
						msg = settings.getDataString("messages", "m" + (i + 1) +"c", true);	
					}
					
					m_messages[i] = msg;
					m_voices[i] = settings.getDataString("messages", "s" + (i + 1), true);
					m_voicesTime[i] = settings.getDataFloat("messages", "t" + (i + 1));
				}
				
		}
		
		/// <summary>
		/// Restarts the plain walk or run visuals without touching m_state; needed because
		/// GotoState returns early when the state is already ST_WALK.
		/// </summary>
		public void forceGoToStateWalking()
		{
				ChangeMesh (m_meshWalk);
				if (Game.instance.world.GetSpeedWorld() < m_minimumWorldSpeedForRun)
				{
					m_clip.animation.Play (ANIM_WALK);
				}
				else
				{
					m_clip.animation.Play (ANIM_RUN);
				}
				GUIGame.instance.ChangeFace(GUIGame.PlayerFace.WALKING);
		}
		
		// goto state
		public override void GotoState (int state)
		{
				// Re-entering the current state does nothing, so repeated requests neither restart
				// the animation nor take a second life for one sleep.
				if (m_state == state)
				{
						return;
				}

				m_state = state;

				// The floating sleep effect is released whenever any other state is entered.
				if (m_state != ST_STAND_SLEEP && m_fxSleep != null)
				{
					m_fxSleep.isAwaitingDeletion = true;
					m_fxSleep = null;
				}

				switch (state)
				{
						case ST_WALK : 
							if (isEating)
							{
								ChangeMesh (m_meshWalkEating);
								if (Game.instance.world.GetSpeedWorld() < m_minimumWorldSpeedForRun)
								{
									m_clip.animation.Play (ANIM_WALK_EATING);
								}
								else
								{
									m_clip.animation.Play (ANIM_RUN_EATING);
								}
								GUIGame.instance.ChangeFace(GUIGame.PlayerFace.EATING);
							}
							else
							{
								ChangeMesh (m_meshWalk);
								if (Game.instance.world.GetSpeedWorld() < m_minimumWorldSpeedForRun)
								{
									m_clip.animation.Play (ANIM_WALK);
								}
								else
								{
									m_clip.animation.Play (ANIM_RUN);
								}
								GUIGame.instance.ChangeFace(GUIGame.PlayerFace.WALKING);
							}
							break;
						case ST_STAND_SLEEP:
							
							ChangeMesh (m_meshSleep);
							m_clip.animation.Play (ANIM_STAND_SLEEP);
							GUIGame.instance.ChangeFace(GUIGame.PlayerFace.OUT);

							// area de toque
							m_data3 = Camera.main.WorldToScreenPoint (m_clip.transform.position);
							m_touchRect.x = m_data3.x - (COLL_RIGHT - COLL_LEFT) * 0.5f;
							m_touchRect.y = m_data3.y;

							Game.instance.showFinger(m_x, m_y + 5);

							// diminui os lifes
							Game.currentLife --;
							GUIGame.instance.SetLifes(Game.currentLife);
							
							// testa se perdeu
							if (Game.currentLife < 0)
							{
									Effect effect = Game.instance.fxManager ().AddEffect (0, 0, "gameover_title", Breakable.meshFxGameOver, false);
									effect.OnEndAnimation +=onEndFxGameOver;
									GUIGame.instance.SetHungryValue(0.0f);
									Stats.saveStats();
									Stats.checkRank();
							}
							
							Stats.checkFallSleep();
							
							// The first sleep shows one of two tutorial captions, passing true as
							// the last argument; later sleeps rotate through the regular captions.
							if(Game.firstSleep)
							{
								if(Common.GetRandom(0,2) == 1)
								{
									SelectVoice(VOICE_TUTORIAL_SLEEP_1);
								}
								else
								{	
									SelectVoice(VOICE_TUTORIAL_SLEEP_2);
								}
								GUIGame.instance.ShowMessage (selectedVoiceText, selectedVoiceIndex, selectedVoiceTime, false, true);
								Game.firstSleep = false;
							}
							else 
							{
								if(Game.instance.playerBittenBySnake)
								{
									int[] options = new int[]{VOICE_LOOK_THAT_SLEEPY_F,VOICE_BITTEN_BY_SNAKE,VOICE_GOODNIGHT,VOICE_GET_UP};
									m_currentVoiceStandup = SelectVoiceFromOption (options, m_currentVoiceStandup);
									Game.instance.playerBittenBySnake = false;
								}
								else
								{
										int[] options = new int[]{VOICE_LOOK_THAT_SLEEPY_F,VOICE_GOODNIGHT,VOICE_GET_UP};
										
										// The snake caption is not in this three-entry list.
										// Swapping it for VOICE_GET_UP keeps the filter in
										// SelectVoiceFromOption to exactly two survivors.
										if(m_currentVoiceStandup == VOICE_BITTEN_BY_SNAKE)
										{
											m_currentVoiceStandup = VOICE_GET_UP;
										}
										
										m_currentVoiceStandup = SelectVoiceFromOption (options, m_currentVoiceStandup);
								}

								SelectVoice(m_currentVoiceStandup);
								
								GUIGame.instance.ShowMessage (selectedVoiceText, selectedVoiceIndex, selectedVoiceTime, false);
							}
						break;
						case ST_BITTING : 
							// The target's type picks scratching for anthills and the tree attack
							// for beehouses; for any other type the mesh, animation and
							// m_attack_anim stay as they were.
							if (nearActor != null)
							{
								if (((Breakable)nearActor).type() == Breakable.TYPE_ANTHILL)
								{
									ChangeMesh (m_meshScratch);
									m_clip.animation.Play(ANIM_SCRATCH);
									m_attack_anim = ANIM_SCRATCH;
								}
								else if (((Breakable)nearActor).type() == Breakable.TYPE_BEEHOUSE)
								{
									ChangeMesh (m_meshTree);
									m_clip.animation.Play(ANIM_ATTACK_TREE);
									m_attack_anim = ANIM_ATTACK_TREE;
								}
								
								GUIGame.instance.ChangeFace(GUIGame.PlayerFace.EATING);
							}		
							else
							{
								// sorteia animacao aqui
								if (Common.GetRandom(0,2) == 0)
								{
									ChangeMesh (m_meshAttack);
									m_clip.animation.Play(ANIM_BITTING);
									m_attack_anim = ANIM_BITTING;
								}
								else
								{
									ChangeMesh (m_meshAttack2);
									m_clip.animation.Play(ANIM_BITTING2);
									m_attack_anim = ANIM_BITTING2;
								}
								GUIGame.instance.ChangeFace(GUIGame.PlayerFace.BITE);
							}
							break;
						case ST_HIT : 
							ChangeMesh (m_meshHit);
							m_clip.animation.Play (ANIM_HIT);
							
							GUIGame.instance.playFx (GUIGame.FX_CODE_HIT);
							break;
						// Plays the hit animation; Update keeps replaying it until
						// OnCatched(false) moves the player back to walking.
						case ST_CATCHED:
							 
							ChangeMesh (m_meshHit);
							m_clip.animation.Play (ANIM_HIT);
							
							if(Game.firstCatched)
							{
								if(Common.GetRandom(0,2) == 1)
								{
									SelectVoice(VOICE_TUTORIAL_VINES_1);
								}
								else
								{	
									SelectVoice(VOICE_TUTORIAL_VINES_2);
								}
								GUIGame.instance.ShowMessage (selectedVoiceText, selectedVoiceIndex, selectedVoiceTime, false, true);
								Game.firstCatched = false;
							}
							else 
							{
								int[] options = new int[]{VOICE_TRAPPED_THORNE_A,VOICE_TRAPPED_THORNE_B};
								m_currentVoiceCatched = SelectVoiceFromOption (options, m_currentVoiceCatched);
								SelectVoice(m_currentVoiceCatched);
								
								GUIGame.instance.ShowMessage (selectedVoiceText, selectedVoiceIndex, selectedVoiceTime, false);
							}
							
							break;
						// Entering ST_ATTACK changes only m_state and drops any sleep effect.
						case ST_ATTACK :
							break;
				}
		}

		// called by touch controll
		public void OnBite ()
		{
			if (!CanRecievedDamage())
			{
					return;
			}

			GotoState (ST_BITTING);
			
			if (m_attack_anim == ANIM_ATTACK_TREE)
			{
				GUIGame.instance.playFx (GUIGame.FX_CODE_EAT);
			}
			else
			{
				GUIGame.instance.playFx (GUIGame.FX_CODE_BITE);
			}
		}
		
		/// <summary>
		/// Uses the attack box built by the last Update, and only while in the biting state.
		/// </summary>
		public bool CheckBiteCollision (Actor npc)
		{
				if (m_state == ST_BITTING)
				{
						if (m_attackBox.Intersects (npc.hitBox))
						{
								return true;
						}
				}
				
				return false;
		}

		// adiciona comida
		public void IncreaseHungryTime (int val)
		{
				if (m_hungryTime < HUNGRY_TIME)
				{
						m_hungryTime += val;
				}
		}

		// called on hit request
		public void OnHit ()
		{
				GotoState (ST_HIT);
				Effect effect = Game.instance.fxManager ().AddEffect (m_x + 20, m_y, "hb_fx_hit", Breakable.meshFxPlayerHit, true);
				effect.Rotation (270, 1, 0, 0);
		}

		// called on sleeping request
		public void OnSleep ()
		{
				m_isSleeping = true;
				GUIGame.instance.playFx (GUIGame.FX_CODE_FALL_SLEEP);
				GotoState (ST_HIT);
		}

		// ends the game
		public void onEndFxGameOver (object sender, EventArgs e)
		{
				Application.LoadLevel ("Results");
		}


		// update
		public override void Update (int dt)
		{
				// Every 1250 dt units one footstep sound plays, or a snore while standing asleep.
				m_timerWalkingSnd += dt;
				if(m_timerWalkingSnd >= m_timerWalkingSndCheck)
				{	
					m_timerWalkingSnd = 0;
					if(m_state != ST_STAND_SLEEP)
					{
						GUIGame.instance.playFx (GUIGame.FX_CODE_WALK);
					}
					else
					{
						GUIGame.instance.playFx (GUIGame.FX_CODE_SLEEP);
					}
				}
			
				switch(m_state)
				{
					case ST_WALK:
						// The eating walk ends when both eating animations have stopped.
						// forceGoToStateWalking is used because the state stays ST_WALK.
						if(isEating)
						{
							if(    (!m_clip.animation.IsPlaying(ANIM_WALK_EATING))
								&& (!m_clip.animation.IsPlaying(ANIM_RUN_EATING)))
							{
								isEating = false;
								forceGoToStateWalking();
							}
						}
						break;
					case ST_BITTING:
						// A bite lasts exactly as long as the animation chosen in GotoState.
						if (!m_clip.animation.IsPlaying(m_attack_anim))
						{
							GotoState (ST_WALK);
						}
						break;
					case ST_CATCHED:
						if (!m_clip.animation.IsPlaying(ANIM_HIT))
						{
							m_clip.animation.Play(ANIM_HIT);
						}
						break;
					case ST_HIT:
						if (!m_clip.animation.IsPlaying(ANIM_HIT))
						{
							// When the hit animation ends, a sleeping player goes to
							// ST_STAND_SLEEP with a sleep effect 60 units to the left, created
							// only once; otherwise walking resumes.
							if (m_isSleeping)
							{
								GotoState (ST_STAND_SLEEP);
								if (m_fxSleep == null)
								{
										m_fxSleep = Game.instance.fxManager ().AddEffect (m_x - 60, m_y, "hb_fx_sleep", Breakable.meshFxSleep, true);
										m_fxSleep.Rotation (270, 1, 0, 0);
								}
							}
							else
							{
								GotoState (ST_WALK);
							}
						}
						break;
				}


				// A touch counts only when the last touch position differs from the previous
				// frame's, so one unchanged position is not counted every frame. Touches outside
				// the rect add nothing and reset nothing.
				if (m_isSleeping)
				{
						if (m_prevTouch != UIRoot.firstManager.GetLastTouch())
						{
								if (m_touchRect.Contains (UIRoot.firstManager.GetLastTouch()))
								{
										m_touchCounter ++;
										if (m_touchCounter >= m_touchsToWakeUp)
										{
												m_touchCounter = 0;
												m_isSleeping = false;
												Game.instance.hideFinger();
										}
								}
						}
						
						if (!m_isSleeping)
						{
								GotoState (ST_WALK);
								m_isSleeping = false;	
								
								Game.instance.OnPlayerAwake();
								
								// Setting the timer to its limit makes the next Update play a
								// footstep at once.
								m_timerWalkingSnd = m_timerWalkingSndCheck;
								GUIGame.instance.playFx (GUIGame.FX_CODE_WAKE_UP);
								
								Game.instance.OnPlayerAwake();

									int[] options = new int[]{VOICE_HE_DOESNT_GIVE_S,VOICE_CANT_STOP_STUPID};
									current_voice_wakeup = SelectVoiceFromOption (options, current_voice_wakeup);
									
									SelectVoice(current_voice_wakeup);
									
									GUIGame.instance.ShowMessage (selectedVoiceText,selectedVoiceIndex, selectedVoiceTime, false);
						}
						
						m_prevTouch = UIRoot.firstManager.GetLastTouch();
				}
				
				// Hunger does not drain during mice time. After it reaches zero this block is
				// skipped, so the game-over effect starts once, unless food raises the value
				// again. The bar shows the remaining fraction: 15000 of 30000 gives 0.5.
				if (m_hungryTime > 0)
				{
						if(!EGenerator.LevelManager.isOnMiceTime)
						{
							m_hungryTime -= dt;
						}
						if (m_hungryTime > 0)
						{
								GUIGame.instance.SetHungryValue( m_hungryTime / HUNGRY_TIME );
						}
						else
						{
								Effect effect = Game.instance.fxManager ().AddEffect (0, 0, "gameover_title", Breakable.meshFxGameOver, false);
								effect.OnEndAnimation += onEndFxGameOver;
								GUIGame.instance.SetHungryValue(0.0f);
								
								Stats.saveStats();
								Stats.checkRank();

						}
				}

				// While hit, the player slides left at half SPEED_X with no input or collision;
				// SPEED_X 0.2 and dt 16 move it 1.6 units.
				if (m_state == ST_HIT)
				{
						m_x -= 0.5f * SPEED_X * dt;
				}
				else if (m_state != ST_STAND_SLEEP && m_state != ST_CATCHED)
				{
						m_nextX = m_x;
						m_nextY = m_y;

						
						if ((force.x != 0) && (force.y != 0))
						{
							force.x *= 0.7f;
							force.y *= 0.7f;
						}

						m_disX = SPEED_X * m_factorSpeed * force.x * dt;
						m_disY = SPEED_Y * m_factorSpeed * force.y * dt;

						m_nextX += m_disX;
						m_nextY += m_disY;

						// colisoes		
						Actor act;
						// Each ROCK_A entity is tested up to three times, each test using the next
						// position as corrected so far. First all vertical and 30% of the
						// horizontal movement is undone. Then the player is pushed back by 1.5
						// times the travel plus the world scroll. Last, a player still blocked at
						// MIN_X breaks the rock.
						for (int i = 0; i < Game.instance.entities.Count; ++i)
						{
							Entity entity = (Entity)(Game.instance.entities[i]);

							if (entity.id == Factory.ID_ROCK_A)
							{
								act = (Actor)Game.instance.entities[i];
								if (CheckBlockCollision (act))
								{
										m_nextY -= m_disY;
										m_nextX -= (m_disX * 0.3f);
								}

								if (CheckBlockCollision (act))
								{
										if (m_disX >= 0)
										{
												// The world's object speed is added in the direction
												// of travel: m_disX 2, object speed 0.1 and dt 16
												// give 3.6, so m_nextX drops by 5.4.
												m_disX += Game.instance.world.GetSpeedObjects () * dt;
										}
										else
										{
												m_disX -= Game.instance.world.GetSpeedObjects () * dt;
										}
										m_nextX -= (m_disX * 1.5f);
								}

								// destroi a rocha
								if (CheckBlockCollision (act))
								{
										// se bateu no fim da tela faz tremer
										if (m_x == MIN_X)
										{
												Game.instance.OnPlayerHitLimitScreen ();
												act.isAwaitingDeletion = true;
												Game.instance.OnPlayerHitEnemy(act);

												Effect effect = Game.instance.fxManager ().AddEffect (act.GetX (), act.GetY (), "fx_break_rock", Breakable.meshFxRock, true);
												effect.Rotation (270, 1, 0, 0);
												
												if (Common.GetRandom(0,2) == 0)
												{
													// lamenta do tombo
													int[] options = new int[]{VOICE_OH_MY_GOSH, VOICE_STRIKE_ROCK, VOICE_BUSTS_THOSE_ROCKS };
													SelectVoice(options[Common.GetRandom(0,3)]);
													GUIGame.instance.ShowMessage (selectedVoiceText, selectedVoiceIndex, selectedVoiceTime, false, false);
												}
										}
								}
							}
						}
						
						m_x = m_nextX;
						m_y = m_nextY;
				}

				// verifica se esta nos limites
				if (m_x < MIN_X)
				{
						m_x = MIN_X;
				}
				else if (m_x > MAX_X)
				{
						m_x = MAX_X;
				}

				if (m_y < MIN_Y)
				{
						m_y = MIN_Y;
				}
				else if (m_y > MAX_Y)
				{
						m_y = MAX_Y;
				}

				// atualiza posicao
				m_view.Locate (this);
				m_transform.position = position;
				// atualiza colisoes
				hitBox.SetLimits (m_x + m_collMinX, m_y - m_collMaxY, m_x + m_collMaxX, m_y - m_collMinY);
				m_attackBox.SetLimits (m_x + m_collAttackMinX, m_y - m_collMaxY, m_x + m_collAttackMaxX, m_y - m_collMinY);
		}

		/// <summary>
		/// Tests the tentative m_nextX and m_nextY with a box whose top uses only half of
		/// m_collMaxY. hitBox is left at these limits until the end of Update rebuilds it.
		/// </summary>
		public bool CheckBlockCollision (Actor act)
		{
				hitBox.SetLimits (m_nextX + m_collMinX, m_nextY - m_collMaxY * 0.5f, m_nextX + m_collMaxX, m_nextY - m_collMinY);
				return HitTest (act);
		}

		/// <summary>
		/// Called with true to trap the player and with false to release it into walking.
		/// </summary>
		public void OnCatched (bool catched)
		{
				if (catched)
				{
						GotoState (ST_CATCHED);
				}
				else
				{
						GotoState (ST_WALK);
				}
		}

		/// <summary>
		/// Damage, bites and rock contact are ignored while hit, asleep or caught.
		/// </summary>
		public bool CanRecievedDamage ()
		{
				if (m_state == ST_HIT)
				{
						return false;
				}
				else if (m_isSleeping)
				{
						return false;
				}
				else if (m_state == ST_CATCHED)
				{
						return false;
				}
				return true;
		}
		
		/// <summary>
		/// Re-rolls until the pick differs from the current voice. It ends because the five options
		/// are distinct and at most one equals the current voice. The result is stored but no
		/// message is shown here.
		/// </summary>
		public void SelectEatAnimalVoice()
		{
				int[] options = new int[]{VOICE_THATS_SO_NASTY, VOICE_THATS_DISGUSTING, VOICE_LOOK_THAT_HUNGRY, VOICE_HOW_GROSS, VOICE_EAT_EAT_EAT};
			int randomIndex = m_selectedVoice;
					while (randomIndex == m_selectedVoice)
				{
						randomIndex = options [Common.GetRandom (0, options.Length)];
				}
				
				m_selectedVoice = randomIndex;
		}
		
		/// <summary>
		/// With -1 any option may be returned. Otherwise currentOption must appear exactly once in
		/// options so the filtered array is full: options {A,B,C} with current B leaves {A,C}.
		/// </summary>
		public int SelectVoiceFromOption(int[] options, int currentOption)
		{
			if(currentOption == -1)
			{
				return options[Common.GetRandom (0, options.Length)];
			}
			int[] optionCheck = new int[options.Length - 1];
			int counter = 0;
			for(int i = 0; i < options.Length; ++i)
			{
				if(options[i] != currentOption)
				{
					optionCheck[counter] = options[i];
					counter++;
				}
			}

			return optionCheck[Common.GetRandom (0, optionCheck.Length)];
		}
		
		public float getCurrentHungryTime()
		{
			return m_hungryTime;
		}
		
		public int getHungryTime()
		{
			return HUNGRY_TIME;
		}
		
		/// <summary>
		/// Stores the index without a bound check; the selectedVoice properties index the static
		/// tables with it later.
		/// </summary>
		public void SelectVoice(int id)
		{
			m_selectedVoice = id;
		}
		
		/// <summary>
		/// Scales both axes of normal movement; the hit slide ignores it.
		/// </summary>
		public void setPlayerFactorSpeed(float playerFactorSpeed)
		{
			m_factorSpeed = playerFactorSpeed;
		}
}
