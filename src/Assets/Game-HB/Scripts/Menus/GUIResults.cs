/*
 * Shows the end-of-game results screen. Awake starts the attached audio source and, when sound is
 * on, adds one of three voice clips picked at random. Start builds a panel with a background, the
 * navigation buttons and the run's stats read from Stats. Each button plays a short scale pulse
 * and changes scene only once that pulse completes.
 */
using UnityEngine;
using Obnotia.Graphics;
using Obnotia.Renlavio;
using Obnotia.Utils;
using Obnotia.Math.Easing;

public class GUIResults : MonoBehaviour
{
	public static int NUM_SHOW_ACHIEVEMENT = 61;

	public UIManager uiHud;

	public AudioClip sndClick;
	public AudioClip voiceIntroA;
	public AudioClip voiceIntroB;
	public AudioClip voiceIntroC;

	Vector2 m_offset;

	UIAbsoluteLayout m_resultsPanel;
	
	public void Awake ()
	{
		// When Game.uncensored is false, clips A and C are replaced by the resources loaded here,
		// overriding what was assigned; B is kept.
		if(Game.uncensored == false) {
			voiceIntroA = (AudioClip)Resources.Load("audio/voices_c/24_C_SeeYaLaterHB_HeDoesntGiveAShit");
			voiceIntroC = (AudioClip)Resources.Load("audio/voices_c/26_C_HesReallyPrettyBadAss");
		}

		if(Game.soundEnabled)
		{
			this.audio.Play();
			// r of 0 plays A, 1 plays B, and any other value plays C.
			int r = Obnotia.Utils.Common.GetRandom (0, 4);
			if(r == 0)
				this.audio.PlayOneShot(voiceIntroA);
			else if(r == 1)
				this.audio.PlayOneShot(voiceIntroB);
			else
				this.audio.PlayOneShot(voiceIntroC);
		}
	}

	private void Start()
	{
		m_resultsPanel = new UIAbsoluteLayout();
		m_offset = UIRelative.GetScreenOffsets();

		m_resultsPanel.AddChild(uiHud.AddSpriteRelativeTopLeft("hb_screens_itsover.png", 0, 0, false));

		UIButton btn1 = UIButton.CreateRelative(uiHud,
				"hb_tryagain_n.png", "hb_tryagain_d.png");
		btn1.PositionFromTopLeftFixed(0.12f, 0.7f);
		btn1.onTouchDown += OnTouchDownRestart;
		btn1.touchDownSound = sndClick;
		m_resultsPanel.AddChild(btn1);

		UIButton btn2 = UIButton.CreateRelative(uiHud, "hb_trophies_n.png", "hb_trophies_d.png");
		btn2.PositionFromTopLeftFixed(0.29f, 0.7f);
		btn2.onTouchDown += OnTouchDownShowTrophies;
		btn2.touchDownSound = sndClick;
		m_resultsPanel.AddChild(btn2);

		UIButton btn3 = UIButton.CreateRelative(uiHud,
				"hb_mainmenu_n.png", "hb_mainmenu_d.png");
		btn3.PositionFromTopLeftFixed(0.46f, 0.7f);
		btn3.onTouchDown += OnTouchDownMainMenu;
		btn3.touchDownSound = sndClick;
		m_resultsPanel.AddChild(btn3);

		// The fourth button exists only when Game.haveCheckPoint is set, and takes the next slot
		// at 0.63, keeping the 0.17 spacing.
		if(Game.haveCheckPoint)
		{
			UIButton btn4 = UIButton.CreateRelative(uiHud,
						"hb_tryagainday5_n.png", "hb_tryagainday5_d.png");
			btn4.PositionFromTopLeftFixed(0.63f, 0.7f);
			btn4.onTouchDown += OnTouchDownCheckPoint;
			btn4.touchDownSound = sndClick;
			m_resultsPanel.AddChild(btn4);
		}
		
		UIText txt = new UIText (uiHud, "gui/arial", "arial_0.png");
		UIText txt2 = new UIText (uiHud, "gui/tahoma", "tahoma_0.png");

		// Each stat label is placed the same way: x is a percent from the left plus the screen
		// offset, and y is a fixed percent from the top, scaled by resizeFactor and then reduced
		// by the offset's y.
		float x = UIRelative.xPercentFrom (UIxAnchor.Left, 0.43f);
		x += m_offset.x;
		float y = UIRelative.yPercentFixedFrom (UIyAnchor.Top, 0.34f);
		y *= UIRelative.resizeFactor;
		y -= m_offset.y;
		// PadLeft fills with zeros to a minimum width, so a score of 1234 shows as 001234; longer
		// values are shown in full, not cut.
		txt2.AddTextInstance (Stats.totalScore.ToString().PadLeft (6, '0'), x, y, 1.4f * UIRelative.resizeFactor, 1, new Color(0.23f, 0, 0));
		
		x = UIRelative.xPercentFrom (UIxAnchor.Left, 0.63f);
		x += m_offset.x;
		y = UIRelative.yPercentFixedFrom (UIyAnchor.Top, 0.43f);
		y *= UIRelative.resizeFactor;
		y -= m_offset.y;
		txt2.AddTextInstance (Stats.animalsEaten.ToString().PadLeft (4, '0'), x, y, 1.1f * UIRelative.resizeFactor, 1, new Color(0.23f, 0, 0));
		
		x = UIRelative.xPercentFrom (UIxAnchor.Left, 0.63f);
		x += m_offset.x;
		y = UIRelative.yPercentFixedFrom (UIyAnchor.Top, 0.49f);
		y *= UIRelative.resizeFactor;
		y -= m_offset.y;
		txt2.AddTextInstance (Stats.onlyGameMice.ToString().PadLeft (4, '0'), x, y, 1.1f * UIRelative.resizeFactor, 1, new Color(0.23f, 0, 0));
		
		x = UIRelative.xPercentFrom (UIxAnchor.Left, 0.665f);
		x += m_offset.x;
		y = UIRelative.yPercentFixedFrom (UIyAnchor.Top, 0.54f);
		y *= UIRelative.resizeFactor;
		y -= m_offset.y;
		// daysCounter is shown plus one, so a count of 0 reads as 01.
		txt2.AddTextInstance ((Stats.daysCounter + 1).ToString().PadLeft (2, '0'), x, y, 1.1f * UIRelative.resizeFactor, 1, new Color(0.23f, 0, 0));

		x = UIRelative.xPercentFrom (UIxAnchor.Left, 0.28f);
		x += m_offset.x;
		y = UIRelative.yPercentFixedFrom (UIyAnchor.Top, 0.72f);
		y *= UIRelative.resizeFactor;
		y -= m_offset.y;
		txt.AddTextInstance (Stats.rankName, x, y, 1.45f * UIRelative.resizeFactor, 1, new Color(1, 0, 0, 1));
		m_resultsPanel.position = m_offset;

		// Mutes the UI root when sound is off, so the buttons' touchDownSound clicks follow the
		// same setting.
		UIRoot.instance.mute = Game.soundEnabled == false;
	}

	private void OnTouchDownRestart(UIButton sender)
	{
		// Scales to 1.2 over 0.1 seconds and back because of autoreverse; the scene load waits in
		// onComplete so the pulse is seen first.
		UIAnimation anim = sender.scaleFromTo (0.1f, new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1), Sinusoidal.easeOut);
		anim.autoreverse = true;
		Game.useCheckPoint = false;
		anim.onComplete = delegate () {
			Application.LoadLevel("Game");
		};
	}

	private void OnTouchDownCheckPoint(UIButton sender)
	{
		UIAnimation anim = sender.scaleFromTo (0.1f, new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1), Sinusoidal.easeOut);
		anim.autoreverse = true;
		// Same as restart, except that useCheckPoint is set true before the game scene is
		// reloaded.
		Game.useCheckPoint = true;
		anim.onComplete = delegate () {
			Application.LoadLevel("Game");
		};
	}

	private void OnTouchDownMainMenu(UIButton sender)
	{
		UIAnimation anim = sender.scaleFromTo (0.1f, new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1), Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = delegate () {
			Application.LoadLevel("Titlescreen");
		};
	}

	private void OnTouchDownShowTrophies(UIButton sender)
	{
		UIAnimation anim = sender.scaleFromTo (0.1f, new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1), Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = delegate () {
			// whoCalls is set before LoadLevel, so the value is already in place when the Trophies
			// scene starts.
			GUITrophies.whoCalls = GUITrophies.RESULTS_WINDOW;
			Application.LoadLevel("Trophies");
		};
	}
}
