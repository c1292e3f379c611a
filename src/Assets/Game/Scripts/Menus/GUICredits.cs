/*
 * Builds the credits screen: it plays the voice clip when sound is enabled, layers the background,
 * logos and title images with a back button in a layout offset by
 * UIRelative.GetScreenOffsetsFixed, then calls Init with a fade image. OnFadeOut loads the
 * Titlescreen level.
 */
using UnityEngine;
using Obnotia;
using Obnotia.Math;
using Obnotia.Math.Easing;
using Obnotia.Data;
using Obnotia.Graphics;
using Obnotia.Renlavio;

public class GUICredits : FadeScreen {
	
	public AudioClip voice;

	void Start() {
		if (Game.soundEnabled) {
			audio.PlayOneShot( voice );
		}
		UIAbsoluteLayout screen = new UIAbsoluteLayout();
		
		screen.AddChild( uiManager.AddSpriteRelativeTopLeft( "hb_screen_background.jpg", 0, 0, true ) );
		
		screen.AddChild( uiManager.AddSpriteRelativeTopLeft( "hb_credits_logos.png", 0.15f, 0.35f, true ) );
		
		screen.AddChild( uiManager.AddSpriteRelativeTopLeft( "hb_title_credits.png", 0.01f, 0.415f, true ) );
		
		UIButton back = UIButton.CreateRelative( uiManager, "hb_back_n.png", "hb_back_d.png" );
		back.PositionFromTopLeft( 0.81f, 0.01f, true );
		back.onTouchDown += OnTouchDownContinue;
		back.touchDownSound = sndClick;
		screen.AddChild( back );
		
		screen.position = UIRelative.GetScreenOffsetsFixed();
		
		Init ("black.jpg");
	}
	
	void OnTouchDownContinue( UIButton sender ) {
		// Touches outside state 2 are ignored; otherwise the button pulses to 1.2 and back, and
		// m_state becomes 1 when the animation completes.
		if (m_state != 2) return;	
		
		UIAnimation anim = sender.scaleFromTo( 0.1f, new Vector3( 1, 1, 1 ), new Vector3( 1.2f, 1.2f, 1 ), Sinusoidal.easeOut );
		anim.autoreverse = true;
		anim.onComplete = delegate() {
			m_state = 1;
		};	
		
	}
	
	protected override void OnFadeOut () {
		Application.LoadLevel("Titlescreen");
	}
}
