/*
 * Runs the title menu. On start it reads the config resource into a shared XmlData, sets game
 * flags from it and from storage, plays the title clip, and builds the main buttons plus four
 * hidden popup panels: options, extras, reset confirmation and checkpoint choice. Most buttons
 * play a short scale bounce and act when it completes, by loading a scene, opening a URL from
 * config or starting a fade. A popup opens through m_state = ST_FADE_IN with the target in
 * m_nextState, and Update fades the overlay in and then shows that panel. hidePopup hides the
 * panels and sets ST_FADE_OUT, and Update fades back to ST_NONE.
 */
using UnityEngine;
using System.Collections;
using Obnotia.Data;
using Obnotia.Renlavio;
using Obnotia.Graphics;
using Obnotia.Unity;
using System.Text;
using System;

/// <summary>
/// Uses the AudioSource on its own GameObject (audio) for the looping music and the voice line, and
/// uiManager for every sprite and panel button, so that field must be assigned before Start runs.
/// </summary>
public class GUIMenu : MonoBehaviour
{
	/// <summary>
	/// Touch sound for every button except play, which uses sndStart.
	/// </summary>
	public AudioClip sndClick ;
	public AudioClip sndStart ;

	public UIManager uiManager;
	/// <summary>
	/// ST_FADE_IN and ST_FADE_OUT are the only states Update animates. ST_NONE is idle, and
	/// main-menu buttons respond only in it.
	/// </summary>
	const int ST_FADE_IN   = 0;
	const int ST_FADE_OUT  = 1;
	const int ST_NONE = 2;
	
	/// <summary>
	/// Popup-open states, reached from ST_FADE_IN through m_nextState. Update's switch has no case
	/// for them, so the overlay stays at full alpha while a popup is open.
	/// </summary>
	const int ST_EXTRAS  = 3;
	const int ST_OPTIONS  = 4;
	const int ST_CONFIRM_CLEAR = 5;
	const int ST_CHECKPOINT = 6;
	/// <summary>
	/// Alpha change per second. At 3 a full fade takes about 1/3 s: with deltaTime 0.1 the alpha
	/// goes 0.3, 0.6, 0.9, then 1.2, which is clamped to 1 on the fourth frame.
	/// </summary>
	const float ALPHA_SPEED = 3f;

	/// <summary>
	/// Played once by Update, after the clip's "appear" animation ends, and only while sound is
	/// enabled.
	/// </summary>
	public AudioClip voice;

	/// <summary>
	/// Resources path of the title clip. Update drives its animation by the names "appear" and
	/// "stand".
	/// </summary>
	const string CLIP = "gui/pf_hb_main_screen";

	/// <summary>
	/// Filled by Start from the "config" resource and public static, so it stays set after this
	/// scene. The store and video handlers read URLs from it when touched, and onTouchDownOkClear
	/// re-seeds Stats from it.
	/// </summary>
	public static XmlData gameData;
	
	GameObject m_clip;

	/// <summary>
	/// Current menu state (one of the ST_ constants). It starts and returns to ST_NONE.
	/// </summary>
	int m_state 	= ST_NONE;
	/// <summary>
	/// Popup to open once a fade-in completes. It is read only in the ST_FADE_IN case of Update.
	/// </summary>
	int m_nextState = ST_NONE;

	UIAbsoluteLayout m_optionsPanel;
	/// <summary>
	/// The captions and sound buttons come in pairs that share a position. showOptionsPopup and the
	/// toggle handlers keep exactly one of each pair visible.
	/// </summary>
	UIButton m_optionsCaptionsOff;
	UIButton m_optionsCaptionsOn;
	UIButton m_optionsSoundOff;
	UIButton m_optionsSoundOn;
	UIAbsoluteLayout m_extrasPanel;
	UIAbsoluteLayout m_confirmClearPanel;
	UIAbsoluteLayout m_useCheckPointDecisionPanel;
	/// <summary>
	/// Not a child of m_confirmClearPanel, so hiding that panel does not hide it. It is shown and
	/// hidden by setting its text in showConfirmClearPopup and hidePopup.
	/// </summary>
	UITextInstance mConfirmationText;
	/// <summary>
	/// Full-screen overlay whose alpha Update animates behind each popup.
	/// </summary>
	Sprite m_fade;
	/// <summary>
	/// Overlay alpha, kept in 0..1 by the clamps in Update and shared by the fade-in and fade-out.
	/// </summary>
	float m_alphaPopup = 0f;
	
	/// <summary>
	/// Set when the voice is played, so it plays once per menu instance. It stays false while sound
	/// is off, so the voice can still play later if sound is turned on.
	/// </summary>
	bool m_isPlayingVoice = false;
	
	/// <summary>
	/// Runs as a Unity coroutine. If the "config" TextAsset is missing it ends at once, so no flags
	/// are set and no buttons or panels are created.
	/// </summary>
	public IEnumerator Start()
	{
		TextAsset xmlAsset = (TextAsset)Resources.Load("config");

		if(xmlAsset==null)
			yield break;

		byte[] byteData = xmlAsset.bytes;
		// The asset bytes are decoded as UTF-8 before XmlData parses them.
		string xmlText = Encoding.UTF8.GetString(byteData);
		gameData = new XmlData(xmlText);

		Stats.initialize (gameData);

		// bool.Parse accepts only "true" or "false" (any case, surrounding whitespace allowed) and
		// throws a FormatException for any other value, which would end Start here.
		Game.uncensored = bool.Parse(gameData.getDataString("config", "uncensored", true));

		// A stored value of 1 marks a reached checkpoint. Any other value, including the default
		// 0, leaves Game.haveCheckPoint unchanged here.
		if (Storage.loadInt(Storage.ID_CHECK_POINT_REACHED,0)==1) 
		{
			Platform.Warn( "Have Check Point" );
			Game.haveCheckPoint = true;
		}

		// Music starts only if sound is enabled. OnTouchDownSoundOn starts it later if it was
		// never played.
		if(Game.soundEnabled)
			audio.Play();

		m_nextState = m_state = ST_NONE;

		// Placed at the origin with no rotation. Update reads its animation component every frame,
		// so the instance must exist before Update runs.
		m_clip = (GameObject)Instantiate(Resources.Load(CLIP), Vector3.zero, Quaternion.identity );
		
		// Main-menu buttons are created without uiManager and placed by screen fraction. Panel
		// buttons below pass uiManager and use fixed positions.
		UIButton playButton = UIButton.CreateRelative("hb_play_n.png", "hb_play_d.png" );
		playButton.PositionCenterHorizontal(0.7f);
		playButton.onTouchDown+=onTouchDownPlay;
		playButton.touchDownSound = sndStart;
		
		UIButton achievementsButton = UIButton.CreateRelative("hb_trophies_n.png", "hb_trophies_d.png");
		achievementsButton.PositionFromBottomLeft( 0.01f,0.01f );
		achievementsButton.onTouchDown+=onTouchDownAchievements;
		achievementsButton.touchDownSound = sndClick;

		UIButton hbStoreButton = UIButton.CreateRelative("hb_buy_n.png", "hb_buy_d.png");
		hbStoreButton.PositionFromBottomLeft( 0.01f,0.130f );
		hbStoreButton.onTouchDown+=onTouchDownHBStore;
		hbStoreButton.touchDownSound = sndClick;

		UIButton hbVideoButton = UIButton.CreateRelative("hb_tv_n.png", "hb_tv_d.png");
		hbVideoButton.PositionFromBottomLeft( 0.01f,0.25f );
		hbVideoButton.onTouchDown+=onTouchDownHBVideo;
		hbVideoButton.touchDownSound = sndClick;
		
		UIButton extrasButton = UIButton.CreateRelative("hb_extra_n.png", "hb_extra_d.png");
		extrasButton.PositionFromBottomRight( 0.01f,0.25f );
		extrasButton.onTouchDown+=onTouchDownExtras;
		extrasButton.touchDownSound = sndClick;
		
		UIButton clearButton = UIButton.CreateRelative("hb_reset_n.png", "hb_reset_d.png");
		clearButton.PositionFromBottomRight( 0.01f,0.130f );
		clearButton.onTouchDown+=onTouchDownClearPanel;
		clearButton.touchDownSound = sndClick;
		
		UIButton optionsButton = UIButton.CreateRelative("hb_settings_n.png", "hb_settings_d.png");
		optionsButton.PositionFromBottomRight( 0.01f, 0.01f );
		optionsButton.onTouchDown+=onTouchDownOptions;
		optionsButton.touchDownSound = sndClick;
		

		// Placed at -0.2 and sized 1.4 times the screen. Read as screen fractions, it spans -0.2
		// to 1.2 and covers the whole screen with margin. It starts transparent and hidden, and
		// handlers unhide it before a fade-in.
		m_fade = uiManager.AddSpriteRelativeTopLeft( "hb_screen_bgalpha.png", -0.2f, -0.2f, 0);
		m_fade.SetSize (1.4f * Screen.width, 1.4f * Screen.height);
		m_fade.color = new Color(1,1,1,0);
		m_fade.hidden = true;
		
		/***********************************************/
		/*                   OPTIONS PANEL                  */
		/***********************************************/
		m_optionsPanel = new UIAbsoluteLayout();
		// All three small panels use the same background sprite at the same spot, and only one is
		// shown at a time.
		m_optionsPanel.AddChild(uiManager.AddSpriteRelativeTopLeftFixed( "hb_panel01.png",0.30f,0.18f,0));
		m_optionsPanel.AddChild(uiManager.AddSpriteRelativeTopLeftFixed( "hb_title_options.png",0.33f,0.42f,0));
		
		UIButton popupBack = UIButton.CreateRelative(uiManager, "hb_back_n.png", "hb_back_d.png");
		popupBack.PositionFromTopLeftFixed( 0.63f,0.19f);
		popupBack.onTouchDown+=OnTouchDownBack;
		popupBack.touchDownSound = sndClick;
		m_optionsPanel.AddChild(popupBack);

		UIButton optionsControls = UIButton.CreateRelative(uiManager, "hb_controls_n.png", "hb_controls_d.png");
		optionsControls.PositionFromTopLeftFixed( 0.45f, 0.32f );
		optionsControls.onTouchDown+=onTouchDownControls;
		optionsControls.touchDownSound = sndClick;
		m_optionsPanel.AddChild(optionsControls);
		
		// Despite its field name, this button is shown while sound is on. Touching it turns sound
		// off.
		m_optionsSoundOff = UIButton.CreateRelative(uiManager, "hb_sfx_n.png", "hb_sfx_d.png");
		m_optionsSoundOff.PositionFromTopLeftFixed( 0.45f,0.445f );
		m_optionsSoundOff.onTouchDown+=OnTouchDownSoundOff;
		m_optionsSoundOff.touchDownSound = sndClick;
		m_optionsPanel.AddChild(m_optionsSoundOff);

		// Shown while sound is off. Touching it turns sound on.
		m_optionsSoundOn = UIButton.CreateRelative(uiManager, "hb_sfxoff_n.png", "hb_sfxoff_d.png");
		m_optionsSoundOn.PositionFromTopLeftFixed( 0.45f,0.445f );
		m_optionsSoundOn.onTouchDown+=OnTouchDownSoundOn;
		m_optionsSoundOn.touchDownSound = sndClick;
		m_optionsPanel.AddChild(m_optionsSoundOn);

		// Shown while captions are off. Its handler turns captions on.
		m_optionsCaptionsOff = UIButton.CreateRelative(uiManager, "hb_messagesoff_n.png", "hb_messagesoff_d.png");
		m_optionsCaptionsOff.PositionFromTopLeftFixed( 0.45f,0.57f );
		m_optionsCaptionsOff.onTouchDown+=OnTouchDownCaptionsOff;
		m_optionsCaptionsOff.touchDownSound = sndClick;
		m_optionsPanel.AddChild(m_optionsCaptionsOff);
		
		// Shown while captions are on. Its handler turns captions off.
		m_optionsCaptionsOn = UIButton.CreateRelative(uiManager, "hb_messageson_n.png", "hb_messageson_d.png");
		m_optionsCaptionsOn.PositionFromTopLeftFixed( 0.45f,0.57f );
		m_optionsCaptionsOn.onTouchDown+=OnTouchDownCaptionsOn;
		m_optionsCaptionsOn.touchDownSound = sndClick;
		m_optionsPanel.AddChild(m_optionsCaptionsOn);
		
		// Each panel is moved by the screen offsets so its fixed-position children line up with
		// the relative layout.
		m_optionsPanel.position = UIRelative.GetScreenOffsets();
		m_optionsPanel.hidden = true;


		/***********************************************/
		/*                   EXTRAS PANEL                  */
		/***********************************************/
		m_extrasPanel = new UIAbsoluteLayout();
		m_extrasPanel.AddChild(uiManager.AddSpriteRelativeTopLeftFixed( "hb_panel01.png",0.30f,0.18f,0));
		m_extrasPanel.AddChild(uiManager.AddSpriteRelativeTopLeftFixed( "hb_title_extras.png",0.33f,0.42f,0));
		
		UIButton extrasBack = UIButton.CreateRelative(uiManager, "hb_back_n.png", "hb_back_d.png");
		extrasBack.PositionFromTopLeftFixed( 0.63f,0.19f );
		extrasBack.onTouchDown+=OnTouchDownBack;
		extrasBack.touchDownSound = sndClick;
		m_extrasPanel.AddChild(extrasBack);
		
		
		UIButton extrasUnlock = UIButton.CreateRelative(uiManager, "hb_unlockeable_n.png", "hb_unlockeable_d.png");
		extrasUnlock.PositionFromTopLeftFixed( 0.45f,0.32f );
		extrasUnlock.onTouchDown+=onTouchDownUnlockable;
		extrasUnlock.touchDownSound = sndClick;
		m_extrasPanel.AddChild(extrasUnlock);
		
		
		UIButton extrasAbout = UIButton.CreateRelative(uiManager, "hb_aboutus_n.png", "hb_aboutus_d.png");
		extrasAbout.PositionFromTopLeftFixed( 0.45f,0.45f );
		extrasAbout.onTouchDown+=onTouchDownAbout;
		extrasAbout.touchDownSound = sndClick;
		m_extrasPanel.AddChild(extrasAbout);
		
		UIButton extrasCredits = UIButton.CreateRelative(uiManager, "hb_credits_n.png", "hb_credits_d.png");
		extrasCredits.PositionFromTopLeftFixed( 0.45f,0.58f );
		extrasCredits.onTouchDown+=onTouchDownCredits;
		extrasCredits.touchDownSound = sndClick;
		m_extrasPanel.AddChild(extrasCredits);
		
		UIButton extrasMoreGames = UIButton.CreateRelative(uiManager, "hb_moregames_n.png", "hb_moregames_d.png");
		extrasMoreGames.PositionFromTopLeftFixed( 0.45f,0.71f );
		extrasMoreGames.onTouchDown+=onTouchDownMoreGames;
		extrasMoreGames.touchDownSound = sndClick;
		m_extrasPanel.AddChild(extrasMoreGames);
		
		m_extrasPanel.position = UIRelative.GetScreenOffsets();
		m_extrasPanel.hidden = true;
		
		
		/***********************************************/
		/*                   CONFIRM CLEAR PANEL                  */
		/***********************************************/
		m_confirmClearPanel = new UIAbsoluteLayout();
		m_confirmClearPanel.AddChild(uiManager.AddSpriteRelativeTopLeftFixed( "hb_panel01.png",0.30f,0.18f,0));
		m_confirmClearPanel.AddChild(uiManager.AddSpriteRelativeTopLeftFixed( "hb_title_resetgame.png",0.33f,0.36f,0));
		
		UIText textArial = new UIText(uiManager, "gui/arial", "arial_0.png");
		mConfirmationText = new UITextInstance();
		// x is 0.33 of the width from the left plus the horizontal screen offset. y is the fixed
		// 0.48 from the top scaled by resizeFactor, minus the vertical offset. The text scale 1.2
		// is also multiplied by resizeFactor.
		float x = UIRelative.xPercentFrom(UIxAnchor.Left,0.33f) + UIRelative.GetScreenOffsets().x;		
		float y = UIRelative.yPercentFixedFrom(UIyAnchor.Top,0.33f+0.15f) * UIRelative.resizeFactor - UIRelative.GetScreenOffsets().y;	
		mConfirmationText = textArial.AddTextInstance( string.Empty, x, y, 1.2f*UIRelative.resizeFactor);
		
		
		// Cancel shares OnTouchDownBack with the back buttons, so it only closes the popup.
		UIButton optionNo = UIButton.CreateRelative(uiManager, "hb_cancel_n.png", "hb_cancel_d.png");
		optionNo.PositionFromTopLeftFixed( 0.63f, 0.19f );
		optionNo.onTouchDown+=OnTouchDownBack;
		optionNo.touchDownSound = sndClick;
		m_confirmClearPanel.AddChild(optionNo);
		
		UIButton optionYes = UIButton.CreateRelative(uiManager, "hb_ok_n.png", "hb_ok_d.png");
		optionYes.PositionFromTopLeftFixed( 0.63f, 0.70f );
		optionYes.onTouchDown+=onTouchDownOkClear;
		optionYes.touchDownSound = sndClick;
		m_confirmClearPanel.AddChild(optionYes);
		
		m_confirmClearPanel.position = UIRelative.GetScreenOffsets();
		m_confirmClearPanel.hidden = true;
		

		/***********************************************/
		/*              Use Checkpoint panel                  */
		/***********************************************/
		m_useCheckPointDecisionPanel = new UIAbsoluteLayout();
		// This panel has its own background sprite and layout, and its back button sits at 0.68
		// instead of 0.63.
		m_useCheckPointDecisionPanel.AddChild(uiManager.AddSpriteRelativeTopLeftFixed( "hb_panelstart.png", 0.1f,0.18f,0));
		
		// The "hb_day1" button starts without the checkpoint, and the "hb_day5" button below
		// starts from it.
		UIButton optionDayInit = UIButton.CreateRelative(uiManager, "hb_day1_n.png", "hb_day1_d.png" );
		optionDayInit.PositionFromTopLeftFixed( 0.3f, 0.35f );
		optionDayInit.onTouchDown+=onTouchDownPlayCheckpointNo;
		optionDayInit.touchDownSound = sndClick;
		m_useCheckPointDecisionPanel.AddChild(optionDayInit);
		
		UIButton optionDayCheckpoint = UIButton.CreateRelative(uiManager, "hb_day5_n.png", "hb_day5_d.png" );
		optionDayCheckpoint.PositionFromTopLeftFixed( 0.5f, 0.35f );
		optionDayCheckpoint.onTouchDown+=onTouchDownPlayCheckpointYes;
		optionDayCheckpoint.touchDownSound = sndClick;
		m_useCheckPointDecisionPanel.AddChild(optionDayCheckpoint);
		
		UIButton checkpointDecisionBack = UIButton.CreateRelative(uiManager, "hb_back_n.png", "hb_back_d.png");
		checkpointDecisionBack.PositionFromTopLeftFixed( 0.68f, 0.2f );
		checkpointDecisionBack.onTouchDown+=OnTouchDownBack;
		checkpointDecisionBack.touchDownSound = sndClick;
		m_useCheckPointDecisionPanel.AddChild(checkpointDecisionBack);
		
		m_useCheckPointDecisionPanel.position = UIRelative.GetScreenOffsets();
		m_useCheckPointDecisionPanel.hidden = true;
		
		// Syncs the UI mute with the sound setting so button touch sounds follow it.
		UIRoot.instance.mute = !Game.soundEnabled;
	}
	
	/// <summary>
	/// Acts only in ST_NONE with the options, extras and confirm panels hidden. The decision panel
	/// needs no check here, because while it is open m_state is ST_CHECKPOINT.
	/// </summary>
	public void onTouchDownPlay(UIButton sender)
	{
		if(m_state != ST_NONE)
			return;
		
		if(!m_optionsPanel.hidden)
			return;

		if(!m_extrasPanel.hidden)
			return;

		if(!m_confirmClearPanel.hidden)
			return;


		var anim = sender.scaleFromTo(0.2f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;

		// With no checkpoint, the choice is forced to "no" and the Game scene loads right after
		// the bounce.
		if (!Game.haveCheckPoint) 
		{
			Game.useCheckPoint = false;

			anim.onComplete = () =>
			{
				Application.LoadLevel("Game");
			};
		}
		else 
		{
			// If the decision panel is already open, the bounce still plays but no action is
			// attached.
			if (!m_useCheckPointDecisionPanel.hidden) 
			{
				return;
			}

			// The overlay is unhidden now, at alpha 0, and the fade starts only when the bounce
			// completes.
			m_fade.hidden = false;

			anim.onComplete = () => 
			{
				m_state = ST_FADE_IN;
				m_nextState = ST_CHECKPOINT;
			};
		}

	}

	/// <summary>
	/// Reached from the checkpoint panel, while m_state is ST_CHECKPOINT, so there is no m_state
	/// check. The flag is set before the bounce, and the scene loads after it.
	/// </summary>
	public void onTouchDownPlayCheckpointYes(UIButton sender)
	{
		if(!m_optionsPanel.hidden)
			return;

		if(!m_extrasPanel.hidden)
			return;
		
		if(!m_confirmClearPanel.hidden)
			return;

		Game.useCheckPoint = true;

		var anim = sender.scaleFromTo(0.2f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;

		anim.onComplete = () =>
		{
			Application.LoadLevel("Game");
		};
	}

	/// <summary>
	/// Same as the "yes" handler, but it loads the Game scene with useCheckPoint false.
	/// </summary>
	public void onTouchDownPlayCheckpointNo(UIButton sender)
	{
		if(!m_optionsPanel.hidden)
			return;
		
		if(!m_extrasPanel.hidden)
			return;
		
		if(!m_confirmClearPanel.hidden)
			return;

		Game.useCheckPoint = false;

		var anim = sender.scaleFromTo(0.2f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		
		anim.onComplete = () =>
		{
			Application.LoadLevel("Game");
		};
	}
	
	/// <summary>
	/// Passes the same guards as the other main-menu buttons, but plays only the bounce. No action
	/// follows.
	/// </summary>
	public void onTouchDownGameCenter(UIButton sender)
	{
		if(m_state != ST_NONE)
			return;
		
		if(!m_optionsPanel.hidden)
			return;

		if(!m_extrasPanel.hidden)
			return;

		if(!m_confirmClearPanel.hidden)
			return;

		if(!m_useCheckPointDecisionPanel.hidden)
			return;
		
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
	}
	
	/// <summary>
	/// The bounce plays first. Only on its completion does the state enter ST_FADE_IN, so Update's
	/// fade and the panel appear after the animation.
	/// </summary>
	public void onTouchDownExtras(UIButton sender)
	{
		if(m_state != ST_NONE)
			return;
		
		if(!m_optionsPanel.hidden)
			return;

		if(!m_extrasPanel.hidden)
			return;

		if(!m_confirmClearPanel.hidden)
			return;

		if(!m_useCheckPointDecisionPanel.hidden)
			return;

		m_fade.hidden = false;

		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			m_state 	= ST_FADE_IN;
			m_nextState = ST_EXTRAS;
		};
	}
	
	/// <summary>
	/// Same flow as extras. The sound and caption buttons are picked when showOptionsPopup runs
	/// after the fade.
	/// </summary>
	public void onTouchDownOptions(UIButton sender)
	{
		if(m_state != ST_NONE)
			return;
		
		if(!m_optionsPanel.hidden)
			return;

		if(!m_extrasPanel.hidden)
			return;

		if(!m_confirmClearPanel.hidden)
			return;

		if(!m_useCheckPointDecisionPanel.hidden)
			return;

		m_fade.hidden = false;

		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			m_state 	= ST_FADE_IN;
			m_nextState = ST_OPTIONS;
		};
	}
	
	/// <summary>
	/// Opens the reset confirmation. Nothing is cleared until OK is touched there.
	/// </summary>
	public void onTouchDownClearPanel(UIButton sender)
	{		
		if(m_state != ST_NONE)
			return;
		
		if(!m_optionsPanel.hidden)
			return;

		if(!m_extrasPanel.hidden)
			return;

		if(!m_confirmClearPanel.hidden)
			return;

		if(!m_useCheckPointDecisionPanel.hidden)
			return;
		
		m_fade.hidden = false;
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			m_state 	= ST_FADE_IN;
			m_nextState = ST_CONFIRM_CLEAR;
		};
	}

	/// <summary>
	/// The URL is read from the config section "hb_store", key "url", only after the bounce
	/// completes.
	/// </summary>
	public void onTouchDownHBStore(UIButton sender)
	{		
		if(m_state != ST_NONE)
			return;
		
		if(!m_optionsPanel.hidden)
			return;

		if(!m_extrasPanel.hidden)
			return;

		if(!m_confirmClearPanel.hidden)
			return;

		if(!m_useCheckPointDecisionPanel.hidden)
			return;
		
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			string urlString = gameData.getDataString("hb_store", "url", true);
			Application.OpenURL(urlString); 
		};
	}

	/// <summary>
	/// Same as the store button, with the URL from the "hb_video" section.
	/// </summary>
	public void onTouchDownHBVideo(UIButton sender)
	{		
		if(m_state != ST_NONE)
			return;
		
		if(!m_optionsPanel.hidden)
			return;

		if(!m_extrasPanel.hidden)
			return;

		if(!m_confirmClearPanel.hidden)
			return;

		if(!m_useCheckPointDecisionPanel.hidden)
			return;

		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			string urlString = gameData.getDataString("hb_video", "url", true);
			Application.OpenURL(urlString); 
		};
	}

	/// <summary>
	/// whoCalls is set right away, during the bounce, so GUITrophies sees it when the Trophies
	/// scene loads on completion.
	/// </summary>
	public void onTouchDownAchievements(UIButton sender)
	{		
		if(m_state != ST_NONE)
			return;
		
		if(!m_optionsPanel.hidden)
			return;

		if(!m_extrasPanel.hidden)
			return;

		if(!m_confirmClearPanel.hidden)
			return;

		if(!m_useCheckPointDecisionPanel.hidden)
			return;

		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			Application.LoadLevel("Trophies");
		};
		
		GUITrophies.whoCalls = GUITrophies.MENU_WINDOW; //0 means I've been called by MainMenu
	}
	
	/// <summary>
	/// Clears all stored data, then re-initialises Stats from the config, in that order, so stats
	/// start from config defaults. The popup closes only after the bounce.
	/// </summary>
	public void onTouchDownOkClear(UIButton sender)
	{

		Storage.Clear();
		Stats.initialize (gameData);
		
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f), Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			hidePopup();
		};
	}
	
	/// <summary>
	/// This handler and those through onTouchDownControls have no state checks of their own. They
	/// are wired to buttons inside the extras and options panels.
	/// </summary>
	public void onTouchDownUnlockable(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			Application.LoadLevel("Unlockable");
		};
	}
	
	public void onTouchDownCredits(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			Application.LoadLevel("Credits");
		};
	}
	public void onTouchDownAbout(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			Application.LoadLevel("About");
		};
	}
	
	public void onTouchDownMoreGames(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			Application.LoadLevel("Moregames");
		};
	}
	
	public void onTouchDownControls(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			Application.LoadLevel("Controls");
		};
	}
	
	void showExtrasPopup()
	{
		m_extrasPanel.hidden = false;
	}
	
	/// <summary>
	/// Picks one button from each pair to match the current settings. For example, with sound off,
	/// the "hb_sfxoff" button shows and the "hb_sfx" button stays hidden.
	/// </summary>
	void showOptionsPopup()
	{
		m_optionsPanel.hidden = false;
		
		if(!Game.soundEnabled)
		{
			m_optionsSoundOff.hidden = true;
			m_optionsSoundOn.hidden = false;
		}
		else
		{
			m_optionsSoundOff.hidden = false;
			m_optionsSoundOn.hidden = true;
		}
		
		if(Game.captionsEnabled)
		{
			m_optionsCaptionsOn.hidden = false;
			m_optionsCaptionsOff.hidden = true;
		}
		else
		{
			m_optionsCaptionsOff.hidden = false;
			m_optionsCaptionsOn.hidden = true;
		}
	}
	
	void showConfirmClearPopup()
	{
		m_confirmClearPanel.hidden = false;
		// This text is cleared again in hidePopup, which hides it because it is not part of the
		// panel.
		mConfirmationText.text = "Are you sure you want to \n   reset your progress ?";
	}

	void showCheckPointDecisionPopup()
	{
		m_useCheckPointDecisionPanel.hidden = false;
	}

	/// <summary>
	/// Hides every open panel and starts the fade-out. It does not check m_state, so it works from
	/// any popup state.
	/// </summary>
	void hidePopup()
	{
		if(!m_optionsPanel.hidden)
			m_optionsPanel.hidden = true;
		
		if(!m_extrasPanel.hidden)
			m_extrasPanel.hidden = true;

		if(!m_useCheckPointDecisionPanel.hidden)
			m_useCheckPointDecisionPanel.hidden = true;
		
		if(!m_confirmClearPanel.hidden)
		{
			m_confirmClearPanel.hidden = true;
			mConfirmationText.text = "";
		}
		
		// Update lowers the alpha from its current value, normally 1, to 0 and then returns to
		// ST_NONE.
		m_state = ST_FADE_OUT;
	}
	
	/// <summary>
	/// Used by every back and cancel button. The popup closes after the bounce.
	/// </summary>
	private void OnTouchDownBack(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			hidePopup();
		};
	}
	
	/// <summary>
	/// After the bounce, it swaps the visible button and enables sound and UI sounds.
	/// </summary>
	private void OnTouchDownSoundOn(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			m_optionsSoundOn.hidden = true;
			m_optionsSoundOff.hidden = false;
			Game.soundEnabled = true;
			UIRoot.instance.mute = false;
			
			// If the source still reports playing, only the global pause is lifted. Otherwise the
			// music is started, as when sound was off at Start.
			if(audio.isPlaying)
				AudioListener.pause = false;
			else
			{
				audio.Play();
			}
		};
	}
	
	/// <summary>
	/// The music is paused through the global AudioListener rather than stopped, so turning sound
	/// on again can resume it.
	/// </summary>
	private void OnTouchDownSoundOff(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			m_optionsSoundOn.hidden = false;
			m_optionsSoundOff.hidden = true;
			Game.soundEnabled = false;
			AudioListener.pause = true;
			UIRoot.instance.mute = true;
		};
	}
	
	/// <summary>
	/// Wired to the button shown while captions are on. It turns captions off and shows the other
	/// button.
	/// </summary>
	private void OnTouchDownCaptionsOn(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			m_optionsCaptionsOn.hidden = true;
			m_optionsCaptionsOff.hidden = false;
			Game.captionsEnabled = false;
		};
	}
	
	/// <summary>
	/// Wired to the button shown while captions are off. It turns captions on and swaps the buttons
	/// back.
	/// </summary>
	private void OnTouchDownCaptionsOff(UIButton sender)
	{
		var anim = sender.scaleFromTo(0.1f, new Vector3(1f,1f,1f), new Vector3(1.2f, 1.2f, 1f),Obnotia.Math.Easing.Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = () =>
		{
			m_optionsCaptionsOn.hidden = false;
			m_optionsCaptionsOff.hidden = true;
			Game.captionsEnabled = true;
		};
	}
	
	/// <summary>
	/// Runs every frame. It drives the title clip first, then the overlay fade state machine.
	/// </summary>
	public void Update()
	{
		// While "appear" plays nothing happens. After it ends, "stand" is requested every frame,
		// and the voice plays once if sound is enabled.
		if(!m_clip.animation.IsPlaying("appear"))
		{
			if(!m_isPlayingVoice && Game.soundEnabled)
			{
				m_isPlayingVoice = true;
				audio.PlayOneShot(voice);
			}
			m_clip.animation.Play("stand");
		}
		
		switch(m_state)
		{
		case ST_FADE_IN:
			
			// Alpha rises by ALPHA_SPEED times the frame time. See ALPHA_SPEED for a worked
			// example.
			m_alphaPopup += ALPHA_SPEED * Time.deltaTime;
			
			if(m_alphaPopup >= 1f)
			{
				m_alphaPopup = 1f;
				m_fade.color = new Color(1f,1f,1f,1f);
				
				// The state becomes the popup state, which the switch does not handle, so the
				// overlay holds at alpha 1 until hidePopup starts ST_FADE_OUT.
				m_state = m_nextState;
				
				if(m_nextState == ST_EXTRAS)
					showExtrasPopup();
				else if(m_nextState == ST_OPTIONS)
					showOptionsPopup();
				else if(m_nextState == ST_CONFIRM_CLEAR)
					showConfirmClearPopup();
				else if(m_nextState == ST_CHECKPOINT)
					showCheckPointDecisionPopup();
			}
			else
				m_fade.color = new Color(1f,1f,1f,m_alphaPopup);
			
			
			break;
		case ST_FADE_OUT:
			
			// Alpha falls from its current value. At 0 it is clamped, and the menu returns to
			// ST_NONE so main buttons respond again.
			m_alphaPopup -= ALPHA_SPEED * Time.deltaTime;
			
			if(m_alphaPopup <= 0f)
			{
				m_alphaPopup = 0f;
				m_fade.color = new Color(1f,1f,1f, 0f);
				
				m_state = ST_NONE;
			}
			else
				m_fade.color = new Color(1f,1f,1f,m_alphaPopup);
			
			break;
		}
		
	}
}
