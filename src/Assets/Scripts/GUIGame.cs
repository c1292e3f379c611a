/*
 * Runs the in-game HUD: it builds the sprites, joystick, buttons, counters, caption popup and
 * pause and help panels, plays each sound effect and voice line by numeric code, and feeds
 * joystick input to the player every frame. Awake picks alternate voice clips and starts audio,
 * Start builds the layout, and other game code then pushes state in through the public setters and
 * the ShowMessage family, reaching this object through the static instance. Captions and voices
 * share one countdown, m_voiceTimer. While it runs, new trophies, unlocks and waiting messages go
 * into queues, and Update drains them one per frame once it expires. Pause and help buttons act
 * only when their press animation completes, and they switch the shared Game flags for pause,
 * sound, captions and the tutorial.
 */
using System;
using System.Collections;
using UnityEngine;
using Obnotia.Renlavio;
using Obnotia;
using Obnotia.Graphics;
using Obnotia.Math;
using Obnotia.Math.Easing;
using Obnotia.Utils;
using Easing = Obnotia.Math.Easing;
using Sprite = Obnotia.Graphics.Sprite;

public class GUIGame : MonoBehaviour
{
	
	/// <summary>
	/// Values are frame indexes into the faces animation built in Start: WALKING picks
	/// hb_character01 and BITE picks hb_character04, so reordering either the enum or that name
	/// list changes which face ChangeFace shows.
	/// </summary>
	public enum PlayerFace
	{
		WALKING=0,
		OUT=1,
		EATING=2,
		BITE=3,
	}

	// Fxcodes
	public const int FX_CODE_BITE 						= 0;
	/// <summary>
	/// These codes, from FX_CODE_BITE at 0 up to 59, each have exactly one case in playFx that maps
	/// them to one clip field. A new code needs both a constant here and a case there, or playFx
	/// plays nothing for it.
	/// </summary>
	public const int FX_CODE_EAT 						= 1;
	public const int FX_CODE_WALK 						= 2;
	public const int FX_CODE_HIT 						= 3;
	public const int FX_CODE_SLEEP 						= 4;
	public const int FX_CODE_GET_TIME 					= 5;
	public const int FX_CODE_GET_LIFE 					= 6;
	public const int FX_CODE_BEEHOUSE_DESTROY 			= 7;
	public const int FX_CODE_WOOD_DESTROY 				= 8;
	public const int FX_CODE_THORN_DESTROY 				= 9;
	public const int FX_CODE_ANTHILL_DESTROY 			= 10;
	public const int FX_CODE_BEEHOUSE_HIT 				= 11;
	public const int FX_CODE_STONE_HIT 					= 12;
	public const int FX_CODE_MOUSE_APPEARS 				= 13;
	public const int FX_CODE_MOUSE_RUN 					= 14;
	public const int FX_CODE_SNAKE_SSS 					= 15;
	public const int FX_CODE_SNAKE_ATTACK 				= 16;
	public const int FX_CODE_SNAKE_HIT 					= 17;
	public const int FX_CODE_SNAKE_DEFEAT 				= 18;
	public const int FX_CODE_COBRA_SSS 					= 19;
	public const int FX_CODE_COBRA_ATTACK 				= 20;
	public const int FX_CODE_COBRA_HIT 					= 21;
	public const int FX_CODE_COBRA_DEFEAT 				= 22;
	public const int FX_CODE_SCORPION_WALK 				= 23;
	public const int FX_CODE_SCORPION_ATTACK 			= 24;
	public const int FX_CODE_SCORPION_HIT 				= 25;
	public const int FX_CODE_SCORPION_DEFEAT 			= 26;
	public const int FX_CODE_WAKE_UP 					= 27;
	public const int FX_CODE_FALL_SLEEP 				= 28;
	public const int FX_CODE_TIME_UP 					= 29;
	public const int FX_CODE_NEXT_DAY 					= 30;
	public const int FX_CODE_SWITCH_DAY 				= 31;
	public const int FX_CODE_BEE_BZZ 					= 32;
	public const int FX_CODE_DESERT 					= 33;
	public const int FX_CODE_INTRO 						= 34;
	public const int FX_CODE_INTRO_ECO 					= 35;
	public const int FX_CODE_VINE_APPEARS 				= 36;
	public const int FX_CODE_VINE_RUMBLE 				= 37;
	public const int FX_CODE_ROLLING_STONES 			= 38;
	public const int FX_CODE_STONES_WARNING 			= 39;
	public const int FX_CODE_EAGLE_MOVE 				= 40;
	public const int FX_CODE_EAGLE_APPEARS 				= 41;
	public const int FX_CODE_EAGLE_DISSAPEARS 			= 42;
	public const int FX_CODE_EAGLE_GRAB 				= 43;
	public const int FX_CODE_JACKAL_APPEARS 			= 44;
	public const int FX_CODE_JACKAL_MOVE 				= 45;
	public const int FX_CODE_JACKAL_GRAB 				= 46;
	public const int FX_CODE_DOESNT_GIVE_S 				= 47;
	public const int FX_CODE_NOTHING_CANT_STOP 			= 48;
	public const int FX_CODE_MUST_CHILL 				= 49;
	public const int FX_CODE_HELP 						= 50;
	public const int FX_CODE_RUN_OVER_3 				= 51;
	public const int FX_CODE_RUN_OVER_8 				= 52;
	public const int FX_CODE_RUN_OVER_10 				= 53;
	public const int FX_CODE_AFTERBOSS_1 				= 54;
	public const int FX_CODE_AFTERBOSS_3 				= 55;
	public const int FX_CODE_TIMEWARNING_2 				= 56;
	public const int FX_CODE_TIMEWARNING_4 				= 57;
	public const int FX_CODE_INI_ANIMATION_1 			= 58;
	public const int FX_CODE_INI_ANIMATION_6			= 59;
	
	/// <summary>
	/// Number of digit sprites in each mice-time counter; the mice-time setters show only the last
	/// this-many digits of a value.
	/// </summary>
	private const int MICE_TIME_ELEMENT_LENGTH 			= 2;
	/// <summary>
	/// Digit sprites in the score, and also the pad width used by all three counter setters, which
	/// is why the mice-time setters index from the end of a six-character string.
	/// </summary>
	private const int SCORE_LENGTH 						= 6;
	/// <summary>
	/// SetHealth accepts only 0 to MAX_HEALTH - 1, matching the five health frames built in Start.
	/// </summary>
	private const int MAX_HEALTH 						= 5;
	/// <summary>
	/// Count passed in to build m_selectorBodyImage, which chooses the character frame for
	/// ShowMessage; frames INDEX_ACHIEVEMENT and INDEX_UNLOCKABLE of the same nine-frame animation
	/// are used for trophies and unlocks.
	/// </summary>
	private const int BODY_IMAGES 						= 7;
	/// <summary>
	/// Matches the four help images; the arrow handlers keep m_helpFrameIndex within 0 to
	/// HELP_FRAMES - 1.
	/// </summary>
	private const int HELP_FRAMES 						= 4;
	private const int INDEX_ACHIEVEMENT 				= 7;
	private const int INDEX_UNLOCKABLE 					= 8;
	/// <summary>
	/// Hunger bar fraction below which the bar turns red and blinks and a warning voice plays.
	/// </summary>
	private const float BAR_ALERT_VALUE 				= 0.3f;
	/// <summary>
	/// Seconds between colour flips of the blinking hunger bar.
	/// </summary>
	private const float BAR_BLINK_INTERVAL 				= 0.35f;
	/// <summary>
	/// Set in the constructor; SetHungryValue calls ShowMessage through it.
	/// </summary>
	public static GUIGame instance;
	
	/// <summary>
	/// Assigned outside this code; Start creates every HUD sprite and button through it, so it must
	/// be set before Start runs.
	/// </summary>
	public UIManager uiHud;
	
	//Player
	public AudioClip sndBite;
	public AudioClip sndEat;
	public AudioClip sndWalk;
	public AudioClip sndWakeUp;
	public AudioClip sndFallSleep;
	public AudioClip sndClick;
	public AudioClip sndSleeping;
	public AudioClip sndHit;
	public AudioClip sndGetLife;
	public AudioClip sndGetTime;
	//Enviroment
	public AudioClip sndAnthillDestroy;
	public AudioClip sndBeehouseDestroy;
	public AudioClip sndBeehouseHit;
	public AudioClip sndThornDestroy;
	public AudioClip sndWoodDestroy;
	public AudioClip sndStoneHit;
	//Mice
	public AudioClip sndMouseAppears;
	public AudioClip sndMouseRun;
	//Enemies
	public AudioClip sndSnakeSss;
	public AudioClip sndSnakeAttack;
	public AudioClip sndSnakeHit;
	public AudioClip sndSnakeDefeat;
	public AudioClip sndCobraSss;
	public AudioClip sndCobraAttack;
	public AudioClip sndCobraHit;
	public AudioClip sndCobraDefeat;
	public AudioClip sndScorpionWalk;
	public AudioClip sndScorpionAttack;
	public AudioClip sndScorpionHit;
	public AudioClip sndScorpionDefeat;
	//Enviroment FX
	public AudioClip sndTimeUp;
	public AudioClip sndSwitchDay;
	public AudioClip sndNextDay;
	public AudioClip sndBeeBzz;
	public AudioClip sndDesert;
	public AudioClip sndIntro;
	public AudioClip sndIntroEco;
	public AudioClip sndVinesAppears;
	public AudioClip sndVinesRumble;
	public AudioClip sndRollingStones;
	public AudioClip sndStoneWarning;
	public AudioClip sndEagleAppears;
	public AudioClip sndEagleDissapears;
	public AudioClip sndEagleGrab;
	public AudioClip sndEagleMove;
	public AudioClip sndJackalAppear;
	public AudioClip sndJackalMove;
	public AudioClip sndJackalGrab;	
	public AudioClip sndNothingCantStop;
	//Voices
	public AudioClip sndVoice01;
	public AudioClip sndVoice02;
	public AudioClip sndVoice04;
	public AudioClip sndVoice05;
	public AudioClip sndVoice06;
	public AudioClip sndVoice07;
	public AudioClip sndVoice08;
	public AudioClip sndVoice10;
	public AudioClip sndVoice14;
	public AudioClip sndVoice17;
	public AudioClip sndVoice18;
	public AudioClip sndVoice20;
	public AudioClip sndVoice22;
	public AudioClip sndVoice23;
	public AudioClip sndVoice24;
	public AudioClip sndVoice25;
	public AudioClip sndVoice26;
	public AudioClip sndVoice27;
	public AudioClip sndVoice28;
	public AudioClip sndVoice29;
	public AudioClip sndVoice30;
	public AudioClip sndVoice31;
	public AudioClip sndVoice32;
	public AudioClip sndVoice33;
	public AudioClip sndVoice34;
	public AudioClip sndVoice35;
	public AudioClip sndDontCare;
	public AudioClip sndVoice24Help;
	public AudioClip sndVoice25Runs;
	public AudioClip sndVoice26Runs;
	public AudioClip sndVoice27Runs;
	public AudioClip sndVoice28AfterBoss1;
	public AudioClip sndVoice29AfterBoss3;
	public AudioClip sndVoice30TimeWarning2;
	public AudioClip sndVoice31TimeWarning4;
	public AudioClip sndVoice32IniAnimation1;
	public AudioClip sndVoice33IniAnimation6;
	//Uncensored
	public AudioClip voiceTryAgainB;
	public AudioClip sndVoice03;
	public AudioClip sndVoice09;
	public AudioClip sndVoice11;
	public AudioClip sndVoice12;
	public AudioClip sndVoice13;
	public AudioClip sndVoice15;
	public AudioClip sndVoice16;
	public AudioClip sndVoice19;
	public AudioClip sndVoice21;
	//Censored
	public AudioClip voiceTryAgainA;
	public AudioClip sndDoesntGive;
	public AudioClip sndMustChill;
	public AudioClip sndVoiceCaptionsOff;
	public AudioClip sndVoiceTutorialDying1;
	public AudioClip sndVoiceTutorialDying2;
	public AudioClip sndVoiceTutorialEagle1;
	public AudioClip sndVoiceTutorialEagle2;
	public AudioClip sndVoiceTutorialGreenMouse;
	public AudioClip sndVoiceTutorialJackal1;
	public AudioClip sndVoiceTutorialJackal2;
	public AudioClip sndVoiceTutorialPinkMouse;
	public AudioClip sndVoiceTutorialSleep1;
	public AudioClip sndVoiceTutorialSleep2;
	public AudioClip sndVoiceTutorialVines1;
	public AudioClip sndVoiceTutorialVines2;
	
	//Messages
	private ArrayList mWaitMessageList;
	/// <summary>
	/// Trophy texts waiting for m_voiceTimer to run out; Update shows them before unlocks and
	/// messages.
	/// </summary>
	private ArrayList mWaitAchievementList;
	/// <summary>
	/// Unlock texts waiting the same way, shown after any pending trophies.
	/// </summary>
	private ArrayList mWaitUnlockableList;
	
	//HUD
	private UIProgressBar m_hungryBar;
	/// <summary>
	/// Read every frame by Update to drive the player's force.
	/// </summary>
	private UIJoystick m_pad;
	
	//Score
	private Sprite m_micetimeBar;
	
	//Player
	private SpriteAnimation m_animFaces;

	//Health
	private SpriteAnimation m_animHealth;

	//Body message
	private SpriteAnimation m_animBodies;
	
	//Lifes
	private SpriteAnimation m_lifes;

	//Score
	private SpriteAnimation[] m_digitScore;
	/// <summary>
	/// As with m_digitScore, index 0 of each mice-time array is the ones digit and higher indexes
	/// hold the more significant digits.
	/// </summary>
	private SpriteAnimation[] m_digitMiceTimeCurrent;
	private SpriteAnimation[] m_digitMiceTimeTotal;
	
	/// <summary>
	/// The sound on and off buttons share one position, and so do the captions pair; once the pause
	/// panel is shown, ShowPausePanel and the touch handlers keep one button of each pair visible.
	/// </summary>
	private UIButton m_pausePanelSoundOff;
	private UIButton m_pausePanelSoundOn;
	private UIButton m_pausePanelCaptionsOff;
	private UIButton m_pausePanelCaptionsOn;
	private UIAbsoluteLayout m_pausePanel;
	
	private UIAbsoluteLayout m_helpPanel;
	private UIButton m_helpUp;
	private UIButton m_helpDown;
	private SpriteAnimation m_helpFrames;
	/// <summary>
	/// Current help page, 0 to HELP_FRAMES - 1, kept in step with m_helpFrames by the arrow
	/// handlers and reset by ShowHelpPanel(true).
	/// </summary>
	private int m_helpFrameIndex;

	//Body
	private UIAbsoluteLayout m_popupPanel;
	private UITextInstance m_popupText;
	
	/// <summary>
	/// Centered text for day transitions, filled by ShowMessageDay and emptied by HideMessageDay.
	/// </summary>
	private UITextInstance m_uiMessageDay;

	//Aux
	private float m_barTimer;
	/// <summary>
	/// Seconds left on the current caption or voice line; while above zero, new messages are queued
	/// or dropped instead of shown.
	/// </summary>
	private float m_voiceTimer;
	
	/// <summary>
	/// Supplies the time-warning code SetHungryValue plays for later hunger alerts.
	/// </summary>
	private RandomSelector<int> m_selectorWarningTime;
	private RandomSelector<int> m_selectorBodyImage;
	/// <summary>
	/// Built on the first ShowMessageDay call from the settings data.
	/// </summary>
	private RandomSelector<string> m_selectorTransitionText;
	
	/// <summary>
	/// Runs before Start. When Game.uncensored is false it reads 23 boolean settings named
	/// badwords1 to badwords23 and loads alternate clips from Resources; then, if sound is on, it
	/// starts this object's AudioSource and plays one opening voice line.
	/// </summary>
	public void Awake()
	{
		if(!Game.uncensored)
		{
			//Determine which bad words are set to true on GUIMenu file
			bool[] badWords = new bool[23];
			for(int i = 0; i < badWords.Length; i++)
			{
				// Keys are one-based, so badWords[2] comes from badwords3; bool.Parse throws a
				// FormatException on text that is not a boolean.
				badWords[i] = bool.Parse(GUIMenu.gameData.getDataString("messages", "badwords" + (i + 1), true));
			}
			
			// These three are replaced whenever this branch runs, regardless of the badwords
			// settings.
			voiceTryAgainA = (AudioClip)Resources.Load("audio/voices_c/2_C_HBDontGiveAShit");
			sndDoesntGive = (AudioClip)Resources.Load("audio/voices_c/21_C_HeReallyDoesntGiveAShit");
			sndMustChill = (AudioClip)Resources.Load("audio/voices_c/23_C_MustCHillHolyShitWatchAllOver");
		
			// Each remaining clip is replaced only when its setting is true, and each index is the
			// voice number minus one: index 2 guards sndVoice03, index 8 guards sndVoice09, index
			// 20 guards sndVoice21.
			if(badWords[2])
				sndVoice03 = (AudioClip)Resources.Load("audio/voices_c/12_C_LookAtThatHungryLittleBastard");
			if(badWords[8])
				sndVoice09 = (AudioClip)Resources.Load("audio/voices_c/9_C_BeingStung1000TimesDoesntGiveShitSoHungry");
			if(badWords[10])
				sndVoice11 = (AudioClip)Resources.Load("audio/voices_c/13_C_ThanksForTheTreatStupid");
			if(badWords[11])
				sndVoice12 = (AudioClip)Resources.Load("audio/voices_c/ADD_3_C_TakeTheScrapsYouStupid");
			if(badWords[12])
				sndVoice13 = (AudioClip)Resources.Load("audio/voices_c/14_C_ThanksStupidSeeYaLater");
			if(badWords[14])
				sndVoice15 = (AudioClip)Resources.Load("audio/voices_c/15_C_HBJustSmackShitOutofIt");
			if(badWords[15])
				sndVoice16 = (AudioClip)Resources.Load("audio/voices_c/16_C_LookAtThatSleepyFuck");
			if(badWords[18])
				sndVoice19 = (AudioClip)Resources.Load("audio/voices_c/2_C_HBDontGiveAShit");
			if(badWords[20])
				sndVoice21 = (AudioClip)Resources.Load("audio/voices_c/18_C_WhatACrazyFuck");	
		}
		
		// The loads above must come first, because case 0 below plays voiceTryAgainA, which may
		// just have been replaced.
		if(Game.soundEnabled)
		{
			// Starts the clip the attached AudioSource holds; voice lines are layered over it with
			// PlayOneShot.
			audio.Play();
			// Cases 0 and 1 play a clip directly, case 2 plays FX_CODE_INI_ANIMATION_1 through
			// playFx, and any other value falls to the default and plays FX_CODE_INI_ANIMATION_6.
			switch(Common.GetRandom(0, 4))
			{
			case 0: audio.PlayOneShot(voiceTryAgainA); break;
			case 1: audio.PlayOneShot(voiceTryAgainB); break;
			case 2: playFx(FX_CODE_INI_ANIMATION_1); break;
			default: playFx(FX_CODE_INI_ANIMATION_6); break;
			}
		}
	}
	
	/// <summary>
	/// Runs when Unity creates the component, before Awake, so instance, the queues and the digit
	/// arrays exist before any other method here uses them. The digit arrays are only sized here;
	/// Start fills them.
	/// </summary>
	public GUIGame()
	{
		instance = this;
		m_digitScore = new SpriteAnimation[SCORE_LENGTH];
		m_digitMiceTimeCurrent = new SpriteAnimation[MICE_TIME_ELEMENT_LENGTH];
		m_digitMiceTimeTotal = new SpriteAnimation[MICE_TIME_ELEMENT_LENGTH];
		mWaitAchievementList = new ArrayList();
		mWaitUnlockableList = new ArrayList();
		mWaitMessageList = new ArrayList();
		// The two warning voice codes SetHungryValue draws from after the first hunger alert.
		m_selectorWarningTime = new RandomSelector<int>(new int[] { FX_CODE_TIMEWARNING_2, FX_CODE_TIMEWARNING_4 });
		m_selectorBodyImage = Common.CreateIndexSelector(BODY_IMAGES);
	}
	
	// Use this for initialization
	void Start()
	{	
		// Builds the whole HUD once, and blink state starts off. Order matters in places: the
		// popup panel must be positioned before m_popupText, whose position is computed from it,
		// and the pause and help panels are built hidden and shown later by their handlers.
		m_barTimer = 0;
		
		#region Message
			// Caption panel: a base image plus a character sprite whose nine frames are chosen by
			// the ShowMessage family.
			m_popupPanel = new UIAbsoluteLayout();
			m_popupPanel.AddChild(uiHud.AddSpriteRelativeTopLeft("hb_message_basetext.png", 0, 0.19f, 1));
			
			string[] spriteNames = new string[]
			{
				"hb_message_character01.png",
				"hb_message_character02.png",
				"hb_message_character03.png",
				"hb_message_character04.png",
				"hb_message_character05.png",
				"hb_message_character06.png",
				"hb_message_character07.png",
				"hb_message_character08.png",
				"hb_message_character09.png"};
			// Starts on the first character image; GotoAndStop on m_animBodies switches the frame
			// later.
			Sprite spr = uiHud.AddSpriteRelativeTopLeft("hb_message_character01.png", 0.02f, -0.055f);
			m_animBodies = spr.AddSpriteAnimation("bodies", spriteNames);
			m_popupPanel.AddChild(spr);
		#endregion	

		//initialize input
		if(Game.rightControls)
		{
			// With rightControls the joystick rectangle begins at x 0 and the bite button sits at
			// the bottom right; the other branch mirrors this with the rectangle at x 0.73 and
			// bite at the bottom left.
			Rect joystickBackground = new Rect(0, 0.4f, 0.34f, 0.6f);
			float buttonWidth = 0.14f;
			float buttonHeight = 0.37f;
			m_pad = UIJoystick.CreateRelative(uiHud, "hb_stick_off.png", joystickBackground, buttonWidth, buttonHeight);
			
			m_pad.setJoystickHighlightedFilename("hb_stick_on.png");
			m_pad.addBackgroundSprite("hb_stick_base.png");
			
			UIButton buttonBite = UIButton.CreateRelative(uiHud, "hb_attack_n.png", "hb_attack_d.png", 0, 0);
			buttonBite.PositionFromBottomRight(0.02f, 0.01f);
			buttonBite.onTouchDown += OnTouchDownBite;
	
			// The popup sits at 0.27 in this layout against 0.14 in the other, and it starts
			// hidden until a message is shown.
			m_popupPanel.PositionFromBottomLeft(0, 0.27f);
			m_popupPanel.hidden = true;
		}
		else
		{
			Rect joystickBackground = new Rect(0.73f, 0.4f, 0.34f, 0.6f);
			float buttonWidth = 0.14f;
			float buttonHeight = 0.37f;
			m_pad = UIJoystick.CreateRelative(uiHud, "hb_stick_off.png", joystickBackground, buttonWidth, buttonHeight);
			
			m_pad.setJoystickHighlightedFilename("hb_stick_on.png");
			m_pad.addBackgroundSprite("hb_stick_base.png");
			
			UIButton buttonBite = UIButton.CreateRelative(uiHud, "hb_attack_n.png", "hb_attack_d.png", 0, 0);
			buttonBite.PositionFromBottomLeft(0.02f, 0.01f);
			buttonBite.onTouchDown += OnTouchDownBite;
	
			m_popupPanel.PositionFromBottomLeft(0, 0.14f);
			m_popupPanel.hidden = true;
		}
		
		// One text object serves both the caption text and the day text.
		UIText textGUIGame = new UIText(uiHud, "gui/arial", "arial_0.png");
		float popupTextXPos = UIRelative.xPercentFrom(UIxAnchor.Left, 0.21f, true);
		float popupTextYPos = UIRelative.yPercentFrom(UIyAnchor.Top, 0.05f, true);
		// The panel position is added in x and subtracted in y, so this line depends on the
		// PositionFromBottomLeft call in the branch above having already run.
		m_popupText = textGUIGame.AddTextInstance(String.Empty, popupTextXPos + m_popupPanel.position.x, popupTextYPos - m_popupPanel.position.y, 1.2f * UIRelative.resizeFactor, (int)UIAlign.Left, Color.black);
		
		uiHud.AddSpriteRelativeTopLeft("hb_basecharacter.png", -0.04f, -0.01f);
		
		Sprite basepause = uiHud.AddSpriteRelativeTopLeft("hb_basepause.png", 0f, 0f);
		basepause.PositionFromTopRight(0, 0);

		UIButton buttonPause = UIButton.CreateRelative(uiHud, "hb_pause_n.png", "hb_pause_d.png");
		buttonPause.PositionFromTopRight(0.02f, 0.01f);
		buttonPause.onTouchDown += OnTouchDownPause;
		// Every button given sndClick here and below plays it on touch down, before its animated
		// action runs.
		buttonPause.touchDownSound = sndClick;
		
		#region Player
			// Bar size depends only on whether the screen is taller than 640 pixels, choosing
			// between two fixed size pairs.
			m_hungryBar = UIProgressBar.CreateRelative(uiHud, "hb_hungrybar_carge.png", "hb_hungrybar_front.png", (Screen.height > 640 ? 0.04f : 0.04165f), (Screen.height > 640 ? 0.0445f : 0.044f));
			
			m_hungryBar.PositionFromTopLeft(0.01f, 0.38f);
			
			Sprite spriteCharacter = uiHud.AddSpriteRelativeTopLeft("hb_character01.png", 0.01f, -0.01f);
			string[] spriteFaceNames = new string[]
			{
				"hb_character01.png",
				"hb_character02.png",
				"hb_character03.png",
				"hb_character04.png"};
			m_animFaces = spriteCharacter.AddSpriteAnimation("faces", spriteFaceNames);
		#endregion
		
		// Health frames are listed from hb_hp05 down to hb_hp01, so SetHealth(0) shows hb_hp05 and
		// SetHealth(4) shows hb_hp01.
		Sprite spriteHealth = uiHud.AddSpriteRelativeTopLeft("hb_hp01.png", 0.09f, 0.13f);
		string[] spriteHealthNames = new string[]
		{
			"hb_hp05.png",
			"hb_hp04.png",
			"hb_hp03.png",
			"hb_hp02.png",
			"hb_hp01.png"
		};
		m_animHealth = spriteHealth.AddSpriteAnimation("lifes", spriteHealthNames);

		#region Counters
			
			// Each frame index equals its digit value, which lets the counter setters pass a
			// character minus '0' straight to GotoAndStop.
			string[] spriteNumberNames = new string[]
			{
				"hb_number_0.png",
				"hb_number_1.png",
				"hb_number_2.png",
				"hb_number_3.png",
				"hb_number_4.png",
				"hb_number_5.png",
				"hb_number_6.png",
				"hb_number_7.png",
				"hb_number_8.png",
				"hb_number_9.png"
			};	
			
			//Create score
			for(int i = 0; i < SCORE_LENGTH; ++i)
			{
				// Each further digit moves 0.035 back in the second coordinate, so index 0, the
				// ones digit, sits at one end and index 5 at the other.
				Sprite number = uiHud.AddSpriteRelativeTopLeft("hb_number_0.png", 0.01f, 0.31f - 0.035f * i);
				m_digitScore[i] = number.AddSpriteAnimation("digits", spriteNumberNames);
			}
			
			//Create mice time current
			for(int i = 0; i < MICE_TIME_ELEMENT_LENGTH; ++i)
			{
				// Same spacing for the two current mice-time digits, starting at 0.46.
				Sprite number = uiHud.AddSpriteRelativeTopLeft("hb_number_0.png", 0.31f, 0.46f - 0.035f * i);
				m_digitMiceTimeCurrent[i] = number.AddSpriteAnimation("digitsMiceTimeCurrent", spriteNumberNames);
			}
	
			//Create mice time bar
			m_micetimeBar = uiHud.AddSpriteRelativeTopLeft("hb_number_symbol1.png", 0.31f, 0.49f);
			
			//Create mice time total
			for(int i = 0; i < MICE_TIME_ELEMENT_LENGTH; ++i)
			{
				// Total digits start at 0.55, on the far side of the separator at 0.49 from the
				// current digits.
				Sprite number = uiHud.AddSpriteRelativeTopLeft("hb_number_0.png", 0.31f, 0.55f - 0.035f * i);
				m_digitMiceTimeTotal[i] = number.AddSpriteAnimation("digitsMiceTime", spriteNumberNames);
			}
			
			//Create x
			uiHud.AddSpriteRelativeTopLeft("hb_x.png", 0.14f, 0.06f);
			
			//Create lifes			
			Sprite life = uiHud.AddSpriteRelativeTopLeft("hb_number_0.png", 0.12f, 0.08f);
			// Lives use a single digit sprite, so SetLifes shows one digit.
			m_lifes = life.AddSpriteAnimation("digits", spriteNumberNames);
			
		#endregion
				
		#region Pause
		
			// Both panels are moved by this same screen offset after their children are added.
			Vector2 offsetPanel = UIRelative.GetScreenOffsets();
		
			m_pausePanel = new UIAbsoluteLayout();
			
			Sprite pauseBackground = uiHud.AddSpriteRelativeTopLeft("hb_screen_bgalpha.png", -0.2f, -0.2f);
			// The dimming backdrop is scaled to 1.4 times the screen in each direction behind the
			// panel.
			pauseBackground.SetSize(1.4f * Screen.width, 1.4f * Screen.height);
			m_pausePanel.AddChild(pauseBackground);
			
			m_pausePanel.AddChild(uiHud.AddSpriteRelativeTopLeftFixed("hb_panel01.png", 0.3f, 0.18f));
			
			m_pausePanel.AddChild(uiHud.AddSpriteRelativeTopLeftFixed("hb_title_pause.png", 0.33f, 0.42f));
			
			UIButton buttonContinueGame = UIButton.CreateRelative(uiHud, "hb_back_n.png", "hb_back_d.png");
			buttonContinueGame.PositionFromTopLeftFixed(0.63f, 0.19f);
			buttonContinueGame.onTouchDown += OnTouchDownContinue;
			buttonContinueGame.touchDownSound = sndClick;
			m_pausePanel.AddChild(buttonContinueGame);
			
			UIButton buttonMainMenu = UIButton.CreateRelative(uiHud, "hb_mainmenu_n.png", "hb_mainmenu_d.png");
			buttonMainMenu.PositionFromTopLeftFixed(0.45f, 0.25f);
			buttonMainMenu.onTouchDown += OnTouchDownMainMenu;
			buttonMainMenu.touchDownSound = sndClick;
			m_pausePanel.AddChild(buttonMainMenu);
			
			UIButton buttonHelp = UIButton.CreateRelative(uiHud, "hb_help_n.png", "hb_help_d.png");
			buttonHelp.PositionFromTopLeftFixed(0.45f, 0.375f);
			buttonHelp.onTouchDown += OnTouchDownHelp;
			buttonHelp.touchDownSound = sndClick;
			m_pausePanel.AddChild(buttonHelp);
			
			// Sound off and sound on share this spot; ShowPausePanel chooses which one is visible.
			m_pausePanelSoundOff = UIButton.CreateRelative(uiHud, "hb_sfxoff_n.png", "hb_sfxoff_d.png");
			m_pausePanelSoundOff.PositionFromTopLeftFixed(0.45f, 0.5f);
			m_pausePanelSoundOff.onTouchDown += OnTouchDownSoundOff;
			m_pausePanelSoundOff.touchDownSound = sndClick;
			m_pausePanel.AddChild(m_pausePanelSoundOff);
			
			m_pausePanelSoundOn = UIButton.CreateRelative(uiHud, "hb_sfx_n.png", "hb_sfx_d.png");
			m_pausePanelSoundOn.PositionFromTopLeftFixed(0.45f, 0.5f);
			m_pausePanelSoundOn.onTouchDown += OnTouchDownSoundOn;
			m_pausePanelSoundOn.touchDownSound = sndClick;
			m_pausePanel.AddChild(m_pausePanelSoundOn);

			// Captions off and captions on share this spot, chosen the same way as the sound pair.
			m_pausePanelCaptionsOff = UIButton.CreateRelative(uiHud, "hb_messagesoff_n.png", "hb_messagesoff_d.png");
			m_pausePanelCaptionsOff.PositionFromTopLeftFixed(0.45f, 0.625f);
			m_pausePanelCaptionsOff.onTouchDown += OnTouchDownCaptionsOff;
			m_pausePanelCaptionsOff.touchDownSound = sndClick;
			m_pausePanel.AddChild(m_pausePanelCaptionsOff);
			
			m_pausePanelCaptionsOn = UIButton.CreateRelative(uiHud, "hb_messageson_n.png", "hb_messageson_d.png");
			m_pausePanelCaptionsOn.PositionFromTopLeftFixed(0.45f, 0.625f);
			m_pausePanelCaptionsOn.onTouchDown += OnTouchDownCaptionsOn;
			m_pausePanelCaptionsOn.touchDownSound = sndClick;
			m_pausePanel.AddChild(m_pausePanelCaptionsOn);

			// Set after all children are added; the panel stays hidden until the pause button is
			// pressed.
			m_pausePanel.position = offsetPanel;
			m_pausePanel.hidden = true;

			m_helpPanel = new UIAbsoluteLayout();
			
			Sprite helpBackground = uiHud.AddSpriteRelativeTopLeft("hb_screen_bgalpha.png", -0.2f, -0.2f);
			helpBackground.SetSize(1.4f * Screen.width, 1.4f * Screen.height);
			m_helpPanel.AddChild(helpBackground);
			
			m_helpPanel.AddChild(uiHud.AddSpriteRelativeTopLeftFixed("hb_popup_help.png", 0.1f, 0.015f));
			
			Sprite helpFrame = uiHud.AddSpriteRelativeTopLeftFixed("hb_popup_help01.png", 0.22f, 0.08f);
			string[] frameNames = new string[]
			{
				"hb_popup_help01.png",
				"hb_popup_help02.png",
				"hb_popup_help03.png",
				"hb_popup_help04.png"
			};
			m_helpFrames = helpFrame.AddSpriteAnimation("frames", frameNames);
			m_helpPanel.AddChild(helpFrame);
			// Help opens on the first page.
			m_helpFrameIndex = 0;
			
			m_helpUp = UIButton.CreateRelative(uiHud, "hb_trophye_arrrowup_n.png", "hb_trophye_arrrowup_d.png");
			m_helpUp.PositionFromTopLeftFixed(0.14f, 0.1f);
			m_helpUp.onTouchDown += OnTouchDownHelpUp;
			m_helpUp.touchDownSound = sndClick;
			m_helpPanel.AddChild(m_helpUp);
			
			m_helpDown = UIButton.CreateRelative(uiHud, "hb_trophye_arrrowdown_n.png", "hb_trophye_arrrowdown_d.png");
			m_helpDown.PositionFromTopLeftFixed(0.8f, 0.1f);
			m_helpDown.onTouchDown += OnTouchDownHelpDown;
			m_helpDown.touchDownSound = sndClick;
			m_helpPanel.AddChild(m_helpDown);
			
			UIButton buttonCloseHelp = UIButton.CreateRelative(uiHud, "hb_continue_n.png", "hb_continue_d.png");
			buttonCloseHelp.PositionFromTopLeftFixed(0.75f, 0.86f);
			buttonCloseHelp.onTouchDown += OnTouchDownCloseHelp;
			buttonCloseHelp.touchDownSound = sndClick;
			m_helpPanel.AddChild(buttonCloseHelp);

			m_helpPanel.position = offsetPanel;
			m_helpPanel.hidden = true;
			
		#endregion
		
		#region Day Text
			// Worked example for the day text y on a 640-pixel-tall screen: 320 + 85 × 1 = 405; on
			// a 1280-pixel screen it is 640 + 170 = 810.
			popupTextXPos = UIRelative.xPercentFrom(UIxAnchor.Left, 0.345f, true) + offsetPanel.x;
			popupTextYPos = Screen.height * 0.5f + 85.0f * (Screen.height / 640.0f);
			m_uiMessageDay = textGUIGame.AddTextInstance(String.Empty, popupTextXPos, popupTextYPos, 2f * UIRelative.resizeFactor, (int)UIAlign.Center, new Color(1f, 0.8f, 0f));
		#endregion

		// UI click sounds follow the saved sound setting from the start.
		UIRoot.instance.mute = !Game.soundEnabled;
		
		// The mice-time counter stays hidden until other code calls showMiceTimeCounter(true).
		showMiceTimeCounter(false);
		
		if(Game.showTutorial)
		{
			// Closing this help panel while showTutorial is still set starts the intro instead of
			// returning to the pause panel; see ShowHelpPanel.
			ShowHelpPanel(true); //show controls at start
		}
	}
	
	/// <summary>
	/// Fills the day text with the next transition string. On first use it builds the selector from
	/// the transitionText settings: counter gives N and keys m1 to mN give the strings, so a
	/// counter of 3 reads m1, m2 and m3. Once built, the selector is kept, so later changes to
	/// those settings are not read again.
	/// </summary>
	public void ShowMessageDay()
	{
		if(m_selectorTransitionText == null)
		{
			int numMessages = Game.instance.settings.getDataInt("transitionText", "counter");
			string[] messages = new string[numMessages];
			
			for(int j = 0; j < numMessages; j++)
				messages[j] = Game.instance.settings.getDataString ("transitionText", "m" + (j + 1), false);
				
			m_selectorTransitionText = new RandomSelector<string>(messages);
		}

		m_uiMessageDay.text = m_selectorTransitionText.GetNext();
	}
	
	/// <summary>
	/// Clears the day text; the text instance stays in place for the next ShowMessageDay.
	/// </summary>
	public void HideMessageDay()
	{
		m_uiMessageDay.text = string.Empty;
	}
	
	/// <summary>
	/// Shows the message.
	/// </summary>
	/// <param name='message'> Message.
	/// <param name='idSound'>Voice sample id
	/// <param name='soundTime'>Show the message this seconds. Equals to the voice sample length."
	public bool ShowMessage(string message, int idSound, float soundTime, bool doOverride = false, bool wait = false)
	{
		// Returns false without showing anything while a caption or voice is still running and
		// doOverride is false; with wait it first appends the three arguments to mWaitMessageList
		// so Update can replay them. With doOverride the current caption is replaced and the timer
		// restarts.
		if(m_voiceTimer > 0 && doOverride == false)
		{
			if(wait == true)
			{
				mWaitMessageList.Add(message);
				mWaitMessageList.Add(idSound);
				mWaitMessageList.Add(soundTime);
			}
			return false;
		}			
		
		// Without captions no text or body appears, but m_voiceTimer is still set below, so later
		// messages still wait for this one.
		if(Game.captionsEnabled)
		{
			m_animBodies.GotoAndStop(m_selectorBodyImage.GetNext());
			m_popupText.text = message;
			m_popupPanel.hidden = false;
			m_animBodies.hidden = false;
		}
		
		// Every trophy, unlock or queued message waits until Update counts this down to zero.
		m_voiceTimer = soundTime;
	
		// Returns true even with sound off, since the caption and timer already count as shown.
		if(!Game.soundEnabled)
			return true;
	
		// Ids not listed play nothing; VOICE_EAT_EAT_EAT and VOICE_EAT_EAT_EAT_MICETIME share one
		// clip.
		switch(idSound)
		{
		case (Player.VOICE_THATS_SO_NASTY):			audio.PlayOneShot(sndVoice01);					break;
		case (Player.VOICE_THATS_DISGUSTING):		audio.PlayOneShot(sndVoice02);					break;
		case (Player.VOICE_LOOK_THAT_HUNGRY):		audio.PlayOneShot(sndVoice03);					break;
		case (Player.VOICE_WATCH_OUT):				audio.PlayOneShot(sndVoice04);					break;
		case (Player.VOICE_LOOK_AT_HIM_GO):			audio.PlayOneShot(sndVoice05);					break;
		case (Player.VOICE_OH_MY_GOSH):				audio.PlayOneShot(sndVoice06);					break;
		case (Player.VOICE_STRIKE_ROCK):			audio.PlayOneShot(sndVoice07);					break;
		case (Player.VOICE_EWWW_DISGUSTING):		audio.PlayOneShot(sndVoice08);					break;
		case (Player.VOICE_HES_GETTING_STUNK):		audio.PlayOneShot(sndVoice09);					break;
		case (Player.VOICE_EWWWWW):					audio.PlayOneShot(sndVoice10);					break;
		case (Player.VOICE_THANKS_FOR_THE_TREAT):	audio.PlayOneShot(sndVoice11);					break;
		case (Player.VOICE_TAKE_THAT_SCRAPS):		audio.PlayOneShot(sndVoice12);					break;
		case (Player.VOICE_THANKS_SEE_YOU_LATER):	audio.PlayOneShot(sndVoice13);					break;
		case (Player.VOICE_BACK_HERE):				audio.PlayOneShot(sndVoice14);					break;
		case (Player.VOICE_WHAT_SMACK_THE_S):		audio.PlayOneShot(sndVoice15);					break;
		case (Player.VOICE_LOOK_THAT_SLEEPY_F):		audio.PlayOneShot(sndVoice16);					break;
		case (Player.VOICE_GOODNIGHT):				audio.PlayOneShot(sndVoice17);					break;
		case (Player.VOICE_BITTEN_BY_SNAKE):		audio.PlayOneShot(sndVoice18);					break;
		case (Player.VOICE_HE_DOESNT_GIVE_S):		audio.PlayOneShot(sndVoice19);					break;
		case (Player.VOICE_HE_IS_HUNGRY):			audio.PlayOneShot(sndVoice20);					break;
		case (Player.VOICE_WHAT_A_CRAZY_F):			audio.PlayOneShot(sndVoice21);					break;
		case (Player.VOICE_HOW_GROSS):				audio.PlayOneShot(sndVoice22);					break;
		case (Player.VOICE_LOOK_DIGGING):			audio.PlayOneShot(sndVoice23);					break;
		case (Player.VOICE_LOOK_DIGGING_2):			audio.PlayOneShot(sndVoice24);					break;
		case (Player.VOICE_CANT_STOP_STUPID):		audio.PlayOneShot(sndVoice25);					break;
		case (Player.VOICE_BUSTS_THOSE_ROCKS):		audio.PlayOneShot(sndVoice26);					break;
		case (Player.VOICE_THANKS_FOR_THE_TREAT_2):	audio.PlayOneShot(sndVoice27);					break;
		case (Player.VOICE_EAT_EAT_EAT):
		case (Player.VOICE_EAT_EAT_EAT_MICETIME):	audio.PlayOneShot(sndVoice28);					break;
		case (Player.VOICE_GET_UP):					audio.PlayOneShot(sndVoice29);					break;
		case (Player.VOICE_ATTACK_TREE):			audio.PlayOneShot(sndVoice30);					break;
		case (Player.VOICE_ATTACK_BEE):				audio.PlayOneShot(sndVoice31);					break;
		case (Player.VOICE_TRAPPED_THORNE_A):		audio.PlayOneShot(sndVoice32);					break;
		case (Player.VOICE_TRAPPED_THORNE_B):		audio.PlayOneShot(sndVoice33);					break;
		case (Player.VOICE_WATCH_ROCKS_6):			audio.PlayOneShot(sndVoice34);					break;
		case (Player.VOICE_WATCH_ROCKS_7):			audio.PlayOneShot(sndVoice35);					break;
		case (Player.VOICE_BEAUTY_ENVIRONMENT):		audio.PlayOneShot(sndVoice25Runs);				break;
		case (Player.VOICE_LOOK_SWAGGER):			audio.PlayOneShot(sndVoice26Runs);				break;
		case (Player.VOICE_CRAZY_HE_IS):			audio.PlayOneShot(sndVoice27Runs);				break;
		case (Player.VOICE_WE_IN_DESERT):			audio.PlayOneShot(sndVoice32IniAnimation1);		break;
		case (Player.VOICE_LOOK_BADGER):			audio.PlayOneShot(sndVoice33IniAnimation6);		break;
		case (Player.VOICE_CAPTIONS_OFF):			audio.PlayOneShot(sndVoiceCaptionsOff);			break;
		case (Player.VOICE_TUTORIAL_DYING_1):		audio.PlayOneShot(sndVoiceTutorialDying1);		break;
		case (Player.VOICE_TUTORIAL_DYING_2):		audio.PlayOneShot(sndVoiceTutorialDying2);		break;
		case (Player.VOICE_TUTORIAL_EAGLE_1):		audio.PlayOneShot(sndVoiceTutorialEagle1);		break;
		case (Player.VOICE_TUTORIAL_EAGLE_2):		audio.PlayOneShot(sndVoiceTutorialEagle2);		break;
		case (Player.VOICE_TUTORIAL_GREEN_MOUSE):	audio.PlayOneShot(sndVoiceTutorialGreenMouse);	break;
		case (Player.VOICE_TUTORIAL_JACKAL_1):		audio.PlayOneShot(sndVoiceTutorialJackal1);		break;
		case (Player.VOICE_TUTORIAL_JACKAL_2):		audio.PlayOneShot(sndVoiceTutorialJackal2);		break;
		case (Player.VOICE_TUTORIAL_PINK_MOUSE):	audio.PlayOneShot(sndVoiceTutorialPinkMouse);	break;
		case (Player.VOICE_TUTORIAL_SLEEP_1):		audio.PlayOneShot(sndVoiceTutorialSleep1);		break;
		case (Player.VOICE_TUTORIAL_SLEEP_2):		audio.PlayOneShot(sndVoiceTutorialSleep2);		break;
		case (Player.VOICE_TUTORIAL_VINES_1):		audio.PlayOneShot(sndVoiceTutorialVines1);		break;
		case (Player.VOICE_TUTORIAL_VINES_2):		audio.PlayOneShot(sndVoiceTutorialVines2);		break;	
		}
		
		return true;
	}
	
	/// <summary>
	/// Shows a trophy caption with the fixed achievement frame for three seconds, or queues the
	/// text while any caption is running. Unlike ShowMessage, it ignores Game.captionsEnabled and
	/// plays no voice.
	/// </summary>
	public void ShowMessageTrophy(string message)
	{
		if(m_voiceTimer > 0)
		{
			mWaitAchievementList.Add(message);
			return;
		}
		m_popupText.text= message;
		m_popupPanel.hidden = false;
		m_animBodies.hidden = false;
		m_animBodies.GotoAndStop(INDEX_ACHIEVEMENT);
		m_voiceTimer = 3f;
	}
	
	/// <summary>
	/// Same as ShowMessageTrophy but with the unlock frame and its own queue, which Update drains
	/// after trophies.
	/// </summary>
	public void ShowMessageUnlock(string message)
	{
		
		if(m_voiceTimer > 0)
		{
			mWaitUnlockableList.Add(message);
			return;
		}
		
		m_popupText.text= message;
		m_popupPanel.hidden = false;
		m_animBodies.hidden = false;
		m_animBodies.GotoAndStop(INDEX_UNLOCKABLE);
		m_voiceTimer = 3f;
	}
	
	#region Pause
		/// <summary>
		/// Bites are ignored while the pause panel is open.
		/// </summary>
		private void OnTouchDownBite(UIButton sender)
		{
			if(!m_pausePanel.hidden)
				return;
			
			Game.instance.player.OnBite();
		}

		/// <summary>
		/// Ignored while already paused. Game.instance.paused is set only when ShowPausePanel runs
		/// from the animation's completion, so play continues during the press animation.
		/// </summary>
		private void OnTouchDownPause(UIButton sender)
		{
			if(!m_pausePanel.hidden)
				return;
			
			if(Game.soundEnabled)
				audio.PlayOneShot(sndVoice14);
	
			// As in the other button handlers, the button scales up and back, and the real action
			// waits for onComplete rather than running on touch.
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				ShowPausePanel(true);
			};
		}
		
		/// <summary>
		/// Shows or hides help. Showing resets to page 0 with only the down arrow visible and hides
		/// the pause panel. Hiding normally shows the pause panel again, but on the tutorial
		/// showing it clears Game.showTutorial, hides the whole UI root and starts the intro
		/// instead. It never changes Game.instance.paused itself.
		/// </summary>
		private void ShowHelpPanel(bool show)
		{
			m_helpPanel.hidden = !show;
			if(show) //Reset
			{
				m_helpFrames.GotoAndStop(0);
				m_helpFrameIndex = 0;
				m_helpUp.hidden = true;
				m_helpDown.hidden = false;
			}
			
			// This branch runs only once per tutorial, because the flag is cleared inside it.
			if(!show && Game.showTutorial)
			{
				Game.showTutorial = false;
				UIRoot.instance.hidden = true;
				Game.instance.ShowIntro();
			}
			else
			{
				m_pausePanel.hidden = show;
			}
		}
		
		/// <summary>
		/// Advances a page when the press animation completes. Traced with four pages: from 0 it
		/// goes to 1 and shows the up arrow, from 2 it goes to 3 and hides the down arrow, and at 3
		/// nothing changes.
		/// </summary>
		private void OnTouchDownHelpDown(UIButton sender)
		{
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				if(m_helpFrameIndex < HELP_FRAMES - 1)
				{
					++m_helpFrameIndex;
					m_helpFrames.GotoAndStop(m_helpFrameIndex);
					m_helpUp.hidden = false;
					if(m_helpFrameIndex >= HELP_FRAMES - 1)
					{
						m_helpDown.hidden = true;
					}
				}
			};
		}
		
		/// <summary>
		/// Mirror of OnTouchDownHelpDown: going from 1 to 0 hides the up arrow again, and at 0
		/// nothing changes.
		/// </summary>
		private void OnTouchDownHelpUp(UIButton sender)
		{
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				if(m_helpFrameIndex > 0)
				{
					--m_helpFrameIndex;
					m_helpFrames.GotoAndStop(m_helpFrameIndex);
					m_helpDown.hidden = false;
					if(m_helpFrameIndex <= 0)
					{
						m_helpUp.hidden = true;
					}
				}
			};
		}
		
		/// <summary>
		/// Closing goes through ShowHelpPanel(false), which decides between returning to the pause
		/// panel and starting the intro.
		/// </summary>
		private void OnTouchDownCloseHelp(UIButton sender)
		{
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				ShowHelpPanel(false);
			};
		}

		/// <summary>
		/// Sets Game.instance.paused to match the panel. On show it makes one button of each sound
		/// and captions pair visible from the current Game flags, and unhides the UI root, which
		/// ShowHelpPanel may have hidden after the tutorial.
		/// </summary>
		private void ShowPausePanel(bool show)
		{
			Game.instance.paused = show;
			
			m_pausePanel.hidden = !show;
			
			if(show)
			{
				if(Game.soundEnabled)
				{
					m_pausePanelSoundOn.hidden = false;
					m_pausePanelSoundOff.hidden = true;
				}
				else
				{
					m_pausePanelSoundOff.hidden = false;
					m_pausePanelSoundOn.hidden = true;
				}
				if(Game.captionsEnabled)
				{
					m_pausePanelCaptionsOn.hidden = false;
					m_pausePanelCaptionsOff.hidden = true;
				}
				else
				{
					m_pausePanelCaptionsOff.hidden = false;
					m_pausePanelCaptionsOn.hidden = true;
				}
				if(UIRoot.instance.hidden)
				{
					UIRoot.instance.hidden = false;
				}
			}
		}
		
		/// <summary>
		/// The voice clip plays at once, while the panel closes and play resumes only after the
		/// press animation.
		/// </summary>
		private void OnTouchDownContinue(UIButton sender)
		{
			if(Game.soundEnabled)
				audio.PlayOneShot(sndDontCare);
			
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				ShowPausePanel(false);
			};
		}
		
		/// <summary>
		/// The help voice plays at once; the panels swap after the animation.
		/// </summary>
		private void OnTouchDownHelp(UIButton sender)
		{
			playFx(GUIGame.FX_CODE_HELP);
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				ShowHelpPanel(true);
			};
		}
		
		/// <summary>
		/// The On button is the visible one while captions are enabled, so pressing it disables
		/// them and swaps to the Off button. A caption already on screen stays until m_voiceTimer
		/// runs out.
		/// </summary>
		private void OnTouchDownCaptionsOn(UIButton sender)
		{
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				m_pausePanelCaptionsOn.hidden = true;
				m_pausePanelCaptionsOff.hidden = false;
				Game.captionsEnabled = false;
			};
		}
		
		/// <summary>
		/// Reverse of OnTouchDownCaptionsOn: enables captions and shows the On button.
		/// </summary>
		private void OnTouchDownCaptionsOff(UIButton sender)
		{
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				m_pausePanelCaptionsOn.hidden = false;
				m_pausePanelCaptionsOff.hidden = true;
				Game.captionsEnabled = true;
			};
		}
		
		/// <summary>
		/// Pressed while sound is enabled: turns it off, pauses all audio through
		/// AudioListener.pause and mutes UI sounds.
		/// </summary>
		private void OnTouchDownSoundOn(UIButton sender)
		{
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				m_pausePanelSoundOn.hidden = true;
				m_pausePanelSoundOff.hidden = false;
				Game.soundEnabled = false;
				AudioListener.pause = true;
				UIRoot.instance.mute = true;
			};
		}
	
		/// <summary>
		/// Turns sound back on. If the AudioSource reports it is playing, only the global pause is
		/// lifted; otherwise its clip is started, as when sound was off in Awake and audio.Play was
		/// never called.
		/// </summary>
		private void OnTouchDownSoundOff(UIButton sender)
		{
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				m_pausePanelSoundOff.hidden = true;
				m_pausePanelSoundOn.hidden = false;
	
				Game.soundEnabled = true;
				UIRoot.instance.mute = false;
				if(audio.isPlaying)
				{
					AudioListener.pause = false;
				}
				else
				{
					audio.Play();
				}
			};
		}
				
		/// <summary>
		/// Loads the Titlescreen scene after the press animation.
		/// </summary>
		private void OnTouchDownMainMenu(UIButton sender)
		{
			UIAnimation a = sender.scaleFromTo(0.1f, Vector3.one, new Vector3(1.2f, 1.2f, 1f), Easing.Sinusoidal.easeOut);
			a.autoreverse = true;
			a.onComplete = () =>
			{
				Application.LoadLevel("Titlescreen");
			};
		}
	#endregion		
	
	#region Player
		/// <summary>
		/// Casts the enum to its frame index; see PlayerFace for the mapping.
		/// </summary>
		public void ChangeFace(PlayerFace face)
		{
			m_animFaces.GotoAndStop((int) face);
		}
	#endregion
	
	#region Health
	/// <summary>
	/// Values outside 0 to 4 are ignored, leaving the last valid frame on screen.
	/// </summary>
	public void SetHealth(int health)
	{
		if(health >= 0 && health < MAX_HEALTH)
		{
			m_animHealth.GotoAndStop(health);
		}
	}
	#endregion

	#region Counters
		/// <summary>
		/// Left-pads the score to six characters and sends each character minus 48, the code of
		/// '0', to one digit sprite, reading the string from its end. Example: 42 becomes 000042; i
		/// = 0 reads digit[5], which is '2', so sprite 0 shows 2, sprite 1 shows 4 and the rest
		/// show 0.
		/// </summary>
		public void SetScore(int score)
		{
			string strNumber = score.ToString();
			strNumber = strNumber.PadLeft(SCORE_LENGTH, '0');
			
			char[] digit = strNumber.ToCharArray();
			
			for(int i = 0, j = SCORE_LENGTH; i < j; ++i)
			{
				m_digitScore[i].GotoAndStop(digit[(SCORE_LENGTH - 1) - i] - 48);
			}
		}
		
		/// <summary>
		/// Shows or hides the separator and all four mice-time digits together.
		/// </summary>
		public void showMiceTimeCounter(bool show)
		{
			m_micetimeBar.hidden = !show;
			
			for(int i = 0, j = MICE_TIME_ELEMENT_LENGTH; i < j; ++i)
			{
				m_digitMiceTimeCurrent[i].hidden = !show;
				m_digitMiceTimeTotal[i].hidden = !show;
			}
		}
		
		/// <summary>
		/// Pads to SCORE_LENGTH but fills only two sprites, from digit[5] and digit[4], so only the
		/// last two digits appear. Example: 7 becomes 000007, so sprite 0 shows 7 and sprite 1
		/// shows 0; 123 shows 3 and 2.
		/// </summary>
		public void SetMouseTimeTotal(int miceTimeTotal)
		{
			string strNumber = miceTimeTotal.ToString();
			strNumber = strNumber.PadLeft(SCORE_LENGTH, '0');
			
			char[] digit = strNumber.ToCharArray();
			
			for(int i = 0, j = MICE_TIME_ELEMENT_LENGTH; i < j; ++i)
			{
				m_digitMiceTimeTotal[i].GotoAndStop(digit[(SCORE_LENGTH - 1) - i] - 48);
			}
		}
		
		/// <summary>
		/// Same digit mapping as SetMouseTimeTotal, applied to the current-value sprites.
		/// </summary>
		public void SetMouseTimeCurrent(int miceTimeCurrent)
		{
			string strNumber = miceTimeCurrent.ToString();
			strNumber = strNumber.PadLeft(SCORE_LENGTH, '0');
			
			char[] digit = strNumber.ToCharArray();
			
			for(int i = 0, j = MICE_TIME_ELEMENT_LENGTH; i < j; ++i)
			{
				m_digitMiceTimeCurrent[i].GotoAndStop(digit[(SCORE_LENGTH - 1) - i] - 48);
			}
		}
		
		/// <summary>
		/// Negative counts show as 0.
		/// </summary>
		public void SetLifes(int lifes)
		{
			if(lifes < 0)
			{
				lifes = 0;
			}
			
			m_lifes.GotoAndStop(lifes);
		}

		/// <summary>
		/// Sets the hunger bar and runs its alert; values above 1 are cut to 1. Falling below
		/// BAR_ALERT_VALUE while not blinking turns the bar red, starts the blink timer and plays a
		/// warning. Rising back to the alert value or above while blinking turns it white and stops
		/// the blink. Because Update keeps renewing the timer while the bar stays low, the warning
		/// plays once per drop below the threshold, not on every call.
		/// </summary>
		public void SetHungryValue(float factor)
		{
			if(factor > 1f) 
				factor = 1f;
			
			if(factor < BAR_ALERT_VALUE && m_barTimer <= 0f)
			{
				m_hungryBar.colorBar = Color.red;
				m_barTimer = BAR_BLINK_INTERVAL;
				
				// While Game.firstHungry is set, one of two tutorial voices is chosen at random
				// and passed to ShowMessage with wait, so it is queued rather than lost behind a
				// running caption. Later alerts play a time-warning code through playFx.
				if(Game.firstHungry)
				{
					if(Common.GetRandom(0, 2) == 1)
					{
						Game.instance.player.SelectVoice(Player.VOICE_TUTORIAL_DYING_1);
					}
					else
					{
						Game.instance.player.SelectVoice(Player.VOICE_TUTORIAL_DYING_2);
					}
					// The selectedVoice values are read after SelectVoice has been called with the
					// chosen id, so these two calls keep this order.
					instance.ShowMessage(Game.instance.player.selectedVoiceText, Game.instance.player.selectedVoiceIndex, Game.instance.player.selectedVoiceTime, false, true);
					Game.firstHungry = false;
				}
				else
				{
					playFx(m_selectorWarningTime.GetNext());
				}
			}
			else if(factor >= BAR_ALERT_VALUE && m_barTimer > 0f)
			{
				m_hungryBar.colorBar = Color.white;
				m_barTimer = 0f;
			}
			
			// Stored last; Update's blink check reads this value, so it compares against the
			// latest factor passed here.
			m_hungryBar.value = factor;
		}
	#endregion

	#region FX Handling
		/// <summary>
		/// Plays the clip for an FX code as a one-shot on this object's AudioSource. It does
		/// nothing when sound is off or the code has no case.
		/// </summary>
		public void playFx(int fxCode)
		{
			if(!Game.soundEnabled)
				return;
			
			switch(fxCode)
			{
				case (FX_CODE_BITE):					audio.PlayOneShot(sndBite);				break;
				case  (FX_CODE_EAT):					audio.PlayOneShot(sndEat);				break;
				case  (FX_CODE_WALK):					audio.PlayOneShot(sndWalk);				break;
				case (FX_CODE_WAKE_UP):					audio.PlayOneShot(sndWakeUp);			break;
				case (FX_CODE_FALL_SLEEP):				audio.PlayOneShot(sndFallSleep);		break;
				case (FX_CODE_HIT):						audio.PlayOneShot(sndHit);				break;
				case (FX_CODE_SLEEP):					audio.PlayOneShot(sndSleeping);			break;
				case (FX_CODE_GET_LIFE):				audio.PlayOneShot(sndGetLife);			break;
				case (FX_CODE_GET_TIME):				audio.PlayOneShot(sndGetTime);			break;
				case (FX_CODE_BEEHOUSE_DESTROY):		audio.PlayOneShot(sndBeehouseDestroy);	break;
				case (FX_CODE_ANTHILL_DESTROY):			audio.PlayOneShot(sndAnthillDestroy);	break;
				case (FX_CODE_WOOD_DESTROY):			audio.PlayOneShot(sndWoodDestroy);		break;
				case (FX_CODE_THORN_DESTROY):			audio.PlayOneShot(sndThornDestroy);		break;
				case (FX_CODE_BEEHOUSE_HIT):			audio.PlayOneShot(sndBeehouseHit);		break;
				case (FX_CODE_STONE_HIT):				audio.PlayOneShot(sndStoneHit);			break;
				case (FX_CODE_MOUSE_APPEARS):			audio.PlayOneShot(sndMouseAppears);		break;
				case (FX_CODE_MOUSE_RUN):				audio.PlayOneShot(sndMouseRun);			break;
				case (FX_CODE_SNAKE_SSS):				audio.PlayOneShot(sndSnakeSss);			break;
				case (FX_CODE_SNAKE_ATTACK):			audio.PlayOneShot(sndSnakeAttack);		break;
				case (FX_CODE_SNAKE_HIT):				audio.PlayOneShot(sndSnakeHit);			break;
				case (FX_CODE_SNAKE_DEFEAT):			audio.PlayOneShot(sndSnakeDefeat);		break;
				case (FX_CODE_COBRA_SSS):				audio.PlayOneShot(sndCobraSss);			break;
				case (FX_CODE_COBRA_ATTACK):			audio.PlayOneShot(sndCobraAttack);		break;
				case (FX_CODE_COBRA_HIT):				audio.PlayOneShot(sndCobraHit);			break;
				case (FX_CODE_COBRA_DEFEAT):			audio.PlayOneShot(sndCobraDefeat);		break;
				case (FX_CODE_SCORPION_WALK):			audio.PlayOneShot(sndScorpionWalk);		break;
				case (FX_CODE_SCORPION_ATTACK):			audio.PlayOneShot(sndScorpionAttack);	break;
				case (FX_CODE_SCORPION_HIT):			audio.PlayOneShot(sndScorpionHit);		break;
				case (FX_CODE_SCORPION_DEFEAT):			audio.PlayOneShot(sndScorpionDefeat);	break;
				case (FX_CODE_TIME_UP):					audio.PlayOneShot(sndTimeUp);			break;
				case (FX_CODE_SWITCH_DAY):				audio.PlayOneShot(sndSwitchDay);		break;
				case (FX_CODE_NEXT_DAY):				audio.PlayOneShot(sndNextDay);			break;
				case (FX_CODE_BEE_BZZ):					audio.PlayOneShot(sndBeeBzz); 			break;
				case (FX_CODE_DESERT):					audio.PlayOneShot(sndDesert);			break;
				case (FX_CODE_INTRO):					audio.PlayOneShot(sndIntro);			break;
				case (FX_CODE_INTRO_ECO):				audio.PlayOneShot(sndIntroEco);			break;
				case (FX_CODE_VINE_APPEARS):			audio.PlayOneShot(sndVinesAppears);		break;
				case (FX_CODE_VINE_RUMBLE):				audio.PlayOneShot(sndVinesRumble);		break;
				case (FX_CODE_ROLLING_STONES):			audio.PlayOneShot(sndRollingStones);	break;
				case (FX_CODE_STONES_WARNING):			audio.PlayOneShot(sndStoneWarning);		break;
				case (FX_CODE_EAGLE_APPEARS):			audio.PlayOneShot(sndEagleAppears);		break;
				case (FX_CODE_EAGLE_DISSAPEARS):		audio.PlayOneShot(sndEagleDissapears);	break;
				case (FX_CODE_EAGLE_GRAB):				audio.PlayOneShot(sndEagleGrab);		break;
				case (FX_CODE_EAGLE_MOVE):				audio.PlayOneShot(sndEagleMove);		break;
				case (FX_CODE_JACKAL_APPEARS):			audio.PlayOneShot(sndJackalAppear);		break;
				case (FX_CODE_JACKAL_GRAB):				audio.PlayOneShot(sndJackalGrab);		break;
				case (FX_CODE_JACKAL_MOVE):				audio.PlayOneShot(sndJackalMove);		break;
				case (FX_CODE_DOESNT_GIVE_S):			audio.PlayOneShot(sndDoesntGive);		break;
				case (FX_CODE_NOTHING_CANT_STOP):		audio.PlayOneShot(sndNothingCantStop);	break;
				case (FX_CODE_MUST_CHILL):				audio.PlayOneShot(sndMustChill);		break;
				case (FX_CODE_HELP):					audio.PlayOneShot(sndVoice24Help);		break;
				case (FX_CODE_RUN_OVER_3):				audio.PlayOneShot(sndVoice25Runs);		break;
				case (FX_CODE_RUN_OVER_8):				audio.PlayOneShot(sndVoice26Runs);		break;
				case (FX_CODE_RUN_OVER_10):				audio.PlayOneShot(sndVoice27Runs);		break;
				case (FX_CODE_AFTERBOSS_1):				audio.PlayOneShot(sndVoice28AfterBoss1);break;
				case (FX_CODE_AFTERBOSS_3):				audio.PlayOneShot(sndVoice29AfterBoss3);break;
				case (FX_CODE_TIMEWARNING_2):			audio.PlayOneShot(sndVoice30TimeWarning2);	break;
				case (FX_CODE_TIMEWARNING_4):			audio.PlayOneShot(sndVoice31TimeWarning4);	break;
				case (FX_CODE_INI_ANIMATION_1):			audio.PlayOneShot(sndVoice32IniAnimation1);	break;
				case (FX_CODE_INI_ANIMATION_6):			audio.PlayOneShot(sndVoice33IniAnimation6);	break;
			}
		}
	#endregion
	
	/// <summary>
	/// Runs every frame: shows at most one queued item, advances the hunger blink and caption
	/// timers, and copies joystick input to the player.
	/// </summary>
	public void Update()
	{
		//Show Trophy/Unlock?
		if(mWaitAchievementList.Count > 0 && m_voiceTimer <= 0f)
		{
			// Queues are checked in this order: trophies, then unlocks, then messages. Showing a
			// trophy or unlock sets m_voiceTimer to three seconds, so the later checks in the same
			// frame fail and at most one item appears per frame.
			ShowMessageTrophy((string)mWaitAchievementList[0]);
			mWaitAchievementList.RemoveAt(0);
		}
		if(mWaitUnlockableList.Count > 0 && m_voiceTimer <= 0f)
		{
			ShowMessageUnlock((string)mWaitUnlockableList[0]);
			mWaitUnlockableList.RemoveAt(0);
		}		
		if(mWaitMessageList.Count > 0 && m_voiceTimer <= 0f)
		{
			// Replayed with doOverride and wait left false; m_voiceTimer is zero or below here, so
			// the message is shown rather than queued again.
			ShowMessage((string)mWaitMessageList[0], (int)mWaitMessageList[1], (float)mWaitMessageList[2]);
			// Removing from index 2 down to 0 keeps the lower indexes valid while the triple is
			// taken off the front.
			mWaitMessageList.RemoveAt(2);
			mWaitMessageList.RemoveAt(1);
			mWaitMessageList.RemoveAt(0);
		}	
		
		if(m_barTimer > 0f)
		{
			// When the countdown ends while the bar is still below the alert value, the colour
			// flips and the countdown restarts. If the bar has recovered, the timer is left at
			// zero or below, which lets SetHungryValue start a fresh alert later.
			m_barTimer -= Time.deltaTime;
			if(m_barTimer <= 0f && m_hungryBar.value < BAR_ALERT_VALUE)
			{
				m_hungryBar.colorBar = (m_hungryBar.colorBar == Color.white) ? Color.red : Color.white;
				m_barTimer = BAR_BLINK_INTERVAL;
			}
		}
		
		if(m_voiceTimer > 0)
		{
			// When the caption time runs out, the panel is hidden and its text cleared;
			// m_voiceTimer ends at zero or slightly below.
			m_voiceTimer -= Time.deltaTime;
			//Hide body and message;
			if(m_voiceTimer <= 0)
			{
				m_popupPanel.hidden = true;
				m_popupText.text = String.Empty;
			}
		}
		
		//input
		Game.instance.player.force.x= m_pad.joystickPosition.x;
		// The y component is negated, so the joystick's y axis and the player's force y run in
		// opposite directions; x passes through unchanged.
		Game.instance.player.force.y = -m_pad.joystickPosition.y;
	}
	
	//DEBUG
	[System.Diagnostics.Conditional("DEBUG")]
	public void ShowFps()
	{

	}
}
