/*
 * Shows eight unlockable pictures one at a time, each with a description read from the game XML in
 * uncensored or censored wording. Start loads the texts, builds the picture button and arrows,
 * reloads Stats.gotAchievement from Storage, and then shows frame 0. Once their bounce ends, the
 * arrows step m_frame with wraparound, and OnFrameChange hides the picture unless the matching
 * achievement (62–69) is earned. Tapping the last picture plays a movie, and leaving returns to
 * Titlescreen.
 */
using UnityEngine;
using Obnotia.Renlavio;
using Obnotia.Data;
using Obnotia.Graphics;
using Obnotia.Math.Easing;

public class GUIUnlockables : FadeScreen
{
	private const int FRAMES = 8;
	private SpriteAnimation m_unlockables;
	private UITextInstance m_description;
	private int m_frame;
	private string[] m_texts;
	
	void Start()
	{
		XmlData xmlData = GUIMenu.gameData;
		bool uncensored = Game.uncensored;
		
		m_texts = new string[FRAMES];
		for( int i = 0 ; i < m_texts.Length; i ++ )
		{
			string texts = string.Empty;
			// Each text i has a badwords flag, and bool.Parse throws unless the stored value reads
			// true or false. A flagged text uses its "c" entry unless Game.uncensored is set.
			bool badWords = bool.Parse( xmlData.getDataString("unlockableTxt", "badwords"+i,true) );
			if( uncensored || !badWords )
			{
				texts = xmlData.getDataString("unlockableTxt", "txt"+i,true);
			}
			else
			{
				texts = xmlData.getDataString("unlockableTxt", "txt"+i+"c",true);
				
			}
			
			m_texts[i] = texts;
		}
		
		
		Vector2 offset = UIRelative.GetScreenOffsetsFixed();
		UIAbsoluteLayout layout = new UIAbsoluteLayout();
		
		layout.AddChild( uiManager.AddSpriteRelativeTopLeft("hb_screen_unlockable.jpg",0f,0f ) );
		
		UIButton continueBtn = UIButton.CreateRelative( uiManager, "hb_back_n.png", "hb_back_d.png");
		continueBtn.PositionFromTopLeft(0.81f,0.01f);
		continueBtn.onTouchDown += OnTouchDownContinue;
		continueBtn.touchDownSound = sndClick;
		layout.AddChild( continueBtn );

	
		UIButton arrowLeft = UIButton.CreateRelative( uiManager, "hb_unlockable_arrrowleft_n.png", "hb_unlockable_arrrowleft_d.png");
		arrowLeft.PositionFromTopLeft(0.43f,0.17f);
		arrowLeft.onTouchDown += OnTouchDownLeft;
		arrowLeft.touchDownSound = sndClick;
		layout.AddChild( arrowLeft );	
		
		UIButton arrowRight = UIButton.CreateRelative( uiManager, "hb_unlockable_arrrowright_n.png", "hb_unlockable_arrrowright_d.png");
		arrowRight.PositionFromTopLeft(0.43f,0.78f);
		arrowRight.onTouchDown += OnTouchDownRight;
		arrowRight.touchDownSound = sndClick;
		layout.AddChild( arrowRight );	

		
		UIButton unlockables = UIButton.CreateRelative( uiManager, "hb_unlockable_01.jpg");
		float textX = UIRelative.xPercentFrom( UIxAnchor.Left, 0.304f, true ) + offset.x;
		float textY = UIRelative.yPercentFixedFrom( UIyAnchor.Top, 0.29f ) * UIRelative.resizeFactor - offset.y;		

		// The Y value is negated for this position, while the description text below takes textY
		// directly.
		unlockables.position = new Vector2(textX, -textY);	

	
		string[] unlockableTexturesNames = new string[] {
			"hb_unlockable_01.jpg",
			"hb_unlockable_02.jpg",
			"hb_unlockable_03.jpg",
			"hb_unlockable_04.jpg",
			"hb_unlockable_05.jpg",
			"hb_unlockable_06.jpg",
			"hb_unlockable_07.jpg",
			"hb_unlockable_08.jpg"
		};


		m_unlockables = unlockables.AddSpriteAnimation("unlockables", unlockableTexturesNames);
		unlockables.onTouchDown += OnTouchDownUnlock;
		
		layout.position = offset;
		
		UIText uiTextArial = new UIText( uiManager, "gui/arial", "arial_0.png" );

		textX = UIRelative.xPercentFrom( UIxAnchor.Left, 0.3f, true) + offset.x;
		textY = UIRelative.yPercentFixedFrom( UIyAnchor.Top, 0.755f ) * UIRelative.resizeFactor - offset.y;		

		// The placeholder is replaced as soon as OnFrameChange runs at the end of Start.
		m_description = uiTextArial.AddTextInstance( "Unlockable text description", textX, textY, 1.2f * UIRelative.resizeFactor, 0, Color.yellow);
		
		// Rebuilt from storage on every visit. An achievement counts as earned only when achv_n
		// holds 1, and index 0 stays false.
		Stats.gotAchievement = new bool[Storage.NUM_ACHIEVEMENT + 1];
		for( int i = 1; i <= Storage.NUM_ACHIEVEMENT; i ++ )
		{
			Stats.gotAchievement[i] = ( Storage.loadInt( "achv_" + i, 0) == 1 );	
		}
		
		m_frame = 0;
		OnFrameChange();
		
		Init("black.png");
		
	}
	

	void OnFrameChange()
	{
		bool gotAchievement = true;
		// Frames 0–7 map to achievements 62–69, so Storage.NUM_ACHIEVEMENT must be at least 69.
		// The description always updates, but the picture is shown only when its achievement is
		// earned.
		switch( m_frame )
		{
		case 0:
			gotAchievement = Stats.gotAchievement[62];
			break;
			
		case 1:
			gotAchievement = Stats.gotAchievement[63];
			break;
			
		case 2:
			gotAchievement = Stats.gotAchievement[64];
			break;
			
		case 3:
			gotAchievement = Stats.gotAchievement[65];
			break;
			
		case 4:
			gotAchievement = Stats.gotAchievement[66];
			break;
			
		case 5:
			gotAchievement = Stats.gotAchievement[67];
			break;
			
		case 6:
			gotAchievement = Stats.gotAchievement[68];
			break;
			
		case 7:
			gotAchievement = Stats.gotAchievement[69];
			break;
		}
		
		m_description.text = m_texts[m_frame];
		
		m_unlockables.hidden = !gotAchievement;
		if(gotAchievement)
		{
			m_unlockables.GotoAndStop( m_frame );
		}
		
	}
	
	void OnTouchDownUnlock(UIButton sender)
	{
		if ( m_state != 2)
			return;
		
		// Only the last frame reacts to a tap. Screens under 960 pixels wide get the small movie.
		if ( m_frame == FRAMES - 1 )
		{
			if (Screen.width < 960){
				//Play the small movie
				iPhoneUtils.PlayMovie( "hb_intro_honey_small.mp4", Color.black, iPhoneMovieControlMode.CancelOnInput);	
			}
			else{
				//Play the full size movie
				iPhoneUtils.PlayMovie("hb_intro_honey.mp4", Color.black, iPhoneMovieControlMode.CancelOnInput);	
			}
		}
	}

	
	void OnTouchDownContinue( UIButton sender)
	{
		if ( m_state != 2)
			return;
		
		UIAnimation animation = sender.scaleFromTo(.1f, new Vector3(1,1,1), new Vector3(1.2f,1.2f,1),Sinusoidal.easeOut);
		animation.autoreverse = true;
		animation.onComplete = ()=> 
			{
				m_description.text = string.Empty;
				m_state = 1;
			};
	}
	
	void OnTouchDownRight( UIButton sender)
	{
		if ( m_state != 2)
			return;
		
		UIAnimation animation = sender.scaleFromTo(.1f, new Vector3(1,1,1), new Vector3(1.2f,1.2f,1),Sinusoidal.easeOut);
		animation.autoreverse = true;
		animation.onComplete = ()=> 
			{
				// Wraps forward, so frame 7 becomes 0.
				m_frame = (m_frame + 1) % FRAMES;
				OnFrameChange();
			};
		
	}
	
	void OnTouchDownLeft( UIButton sender)
	{
		if ( m_state != 2)
			return;
		
		UIAnimation animation = sender.scaleFromTo(.1f, new Vector3(1,1,1), new Vector3(1.2f,1.2f,1),Sinusoidal.easeOut);
		animation.autoreverse = true;
		animation.onComplete = ()=> 
			{
				// Adding FRAMES keeps the operand non-negative, so frame 0 wraps to 7 instead of
				// -1.
				m_frame = (m_frame + FRAMES - 1) % FRAMES;
				OnFrameChange();
			};
	}
	
	protected override void OnFadeOut()
	{
		Application.LoadLevel("Titlescreen");
	}
}
