/*
 * Builds the controls screen, where the player picks the left-hand or right-hand control scheme
 * stored in Game.rightControls. Each scheme has a pair at one position: a button with the normal
 * image and a plain sprite with the pressed image. At any time exactly one item of each pair is
 * visible, so the chosen scheme shows as a static pressed sprite and the other as a tappable
 * button. Every touch handler returns unless m_state is 2 and pulses the touched button. The back
 * button sets m_state to 1, and OnFadeOut loads the Titlescreen level.
 */
using UnityEngine;
using Obnotia;
using Obnotia.Math;
using Obnotia.Math.Easing;
using Obnotia.Data;
using Obnotia.Graphics;
using Obnotia.Renlavio;

public class GUIControlsScreen : FadeScreen {
	
	/// <summary>
	/// Pressed-image sprites drawn over the same spots as m_right and m_left, shown in place of the
	/// button whose scheme is selected.
	/// </summary>
	Sprite m_rightOn;
	Sprite m_leftOn;
	UIButton m_left;
	UIButton m_right;
	
	void Start() {
		
		UIAbsoluteLayout screen = new UIAbsoluteLayout();
		
		screen.AddChild( uiManager.AddSpriteRelativeTopLeft( "hb_screen_background.jpg", 0, 0, true ) );
		
		screen.AddChild( uiManager.AddSpriteRelativeTopLeft( "hb_title_controls.png", 0.01f, 0.38f, true ) );
		
		screen.AddChild( uiManager.AddSpriteRelativeTopLeft( "hb_text_leftcontrols.png", 0.65f, 0.2f, true ) );
		screen.AddChild( uiManager.AddSpriteRelativeTopLeft( "hb_text_rightcontrols.png", 0.25f, 0.6f, true ) );
		
		UIButton back = UIButton.CreateRelative( uiManager, "hb_back_n.png", "hb_back_d.png" );
		back.PositionFromTopLeft( 0.81f, 0.01f, true );
		back.onTouchDown += OnTouchDownContinue;
		back.touchDownSound = sndClick;
		screen.AddChild( back );
		
		m_left = UIButton.CreateRelative( uiManager, "hb_leftcontrols_n.png", "hb_leftcontrols_d.png" );
		m_left.PositionFromTopLeft( 0.5f, 0.5f, true );
		m_left.onTouchDown += OnTouchDownLeft;
		screen.AddChild( m_left );
		
		m_leftOn = uiManager.AddSpriteRelativeTopLeft( "hb_leftcontrols_d.png", 0.5f, 0.5f, true );
		screen.AddChild( m_leftOn );
		
		m_right = UIButton.CreateRelative( uiManager, "hb_rightcontrols_n.png", "hb_rightcontrols_d.png" );
		m_right.PositionFromTopLeft( 0.16f, 0.1f, true );
		m_right.onTouchDown += OnTouchDownRight;
		screen.AddChild( m_right );
		
		m_rightOn = uiManager.AddSpriteRelativeTopLeft( "hb_rightcontrols_d.png", 0.16f, 0.1f, true );
		screen.AddChild( m_rightOn );
		
		screen.position = UIRelative.GetScreenOffsetsFixed();
		
		// Example: with Game.rightControls true, m_right is hidden and m_rightOn shown, while
		// m_left stays tappable and m_leftOn is hidden.
		m_left.hidden = !Game.rightControls;
		m_leftOn.hidden = Game.rightControls;
		m_right.hidden = Game.rightControls;
		m_rightOn.hidden = !Game.rightControls;
		
		Init ("black.jpg");
	}
	
	void OnTouchDownContinue( UIButton sender ) {
		if (m_state != 2) return;	
		
		UIAnimation anim = sender.scaleFromTo( 0.1f, new Vector3( 1, 1, 1 ), new Vector3( 1.2f, 1.2f, 1 ), Sinusoidal.easeOut );
		anim.autoreverse = true;
		anim.onComplete = delegate() {
			m_state = 1;
		};	
	}
	
	void OnTouchDownRight( UIButton sender ) {
		if (m_state != 2) return;
		
		UIAnimation anim = sender.scaleFromTo( 0.1f, new Vector3( 1, 1, 1 ), new Vector3( 1.2f, 1.2f, 1 ), Sinusoidal.easeOut );
		anim.autoreverse = true;
		// The swap and the stored setting change only after the pulse animation completes, not at
		// the moment of the touch.
		anim.onComplete = delegate() {
			m_leftOn.hidden = true;
			m_rightOn.hidden = false;
			m_right.hidden = true;
			m_left.hidden = false;
			Game.rightControls = true;
		};	

	}
	
	void OnTouchDownLeft( UIButton sender ) {
		if (m_state != 2) return;

		UIAnimation anim = sender.scaleFromTo( 0.1f, new Vector3( 1, 1, 1 ), new Vector3( 1.2f, 1.2f, 1 ), Sinusoidal.easeOut );
		anim.autoreverse = true;
		// Mirror of OnTouchDownRight: selecting the left scheme shows m_leftOn, brings back the
		// m_right button and stores false in Game.rightControls.
		anim.onComplete = delegate() {
			m_leftOn.hidden = false;
			m_rightOn.hidden = true;
			m_right.hidden = false;
			m_left.hidden = true;
			Game.rightControls = false;
		};	
	}
	
	protected override void OnFadeOut () {
		Application.LoadLevel("Titlescreen");
	}
}
