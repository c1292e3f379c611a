/*
 * Shows five buttons that each open a web address read from game data, plus a back button, on top
 * of the fade handling inherited from FadeScreen. Start fills m_urls, lays out the buttons and
 * then calls Init. Leaving goes through m_state and the OnFadeOut override, which loads the title
 * screen.
 */
using UnityEngine;

using Obnotia.Graphics;
using Obnotia.Renlavio;
using Obnotia.Utils;
using Obnotia.Math.Easing;

public class GUIMoregames : FadeScreen
{
	private const int NUMBER_URLS = 5;
	/// <summary>
	/// Holds url_0 to url_4 from the moregames section; each game button's buttonIndex picks its
	/// slot.
	/// </summary>
	private string[] m_urls = new string[NUMBER_URLS];
	
	private void Start()
	{
		for(var i = 0; i < NUMBER_URLS; i++) 
			m_urls[i] = GUIMenu.gameData.getDataString("moregames", "url_" + i);

		UIAbsoluteLayout root = new UIAbsoluteLayout();
		root.AddChild(uiManager.AddSpriteRelativeTopLeft("hb_screens_moregames.jpg", 0, 0));

		UIButton btn1 = UIButton.CreateRelative(uiManager, 
				"hb_moregames_boxheadlite_n.png", "hb_moregames_boxheadlite_d.png");
		btn1.PositionFromTopLeftFixed(0.42f, 0.52f);
		btn1.onTouchDown += OnTouchDownGameButton;
		// buttonIndex must stay within 0 to 4, the bounds of m_urls.
		btn1.buttonIndex = 4;
		btn1.touchDownSound = sndClick;
		root.AddChild(btn1);
		UIButton btn2 = UIButton.CreateRelative(uiManager, 
				"hb_moregames_boxhead_n.png", "hb_moregames_boxhead_d.png");
		btn2.PositionFromTopLeftFixed(0.22f, 0.52f);
		btn2.onTouchDown += OnTouchDownGameButton;
		btn2.buttonIndex = 3;
		btn2.touchDownSound = sndClick;
		root.AddChild(btn2);
		UIButton btn3 = UIButton.CreateRelative(uiManager, 
				"hb_moregames_junglyjump_n.png", "hb_moregames_junglyjump_d.png");
		btn3.PositionFromTopLeftFixed(0.62f, 0.15f);
		btn3.onTouchDown += OnTouchDownGameButton;
		btn3.buttonIndex = 2;
		btn3.touchDownSound = sndClick;
		root.AddChild(btn3);
		UIButton btn4 = UIButton.CreateRelative(uiManager, 
				"hb_moregames_junglyjumplite_n.png", "hb_moregames_junglyjumplite_d.png");
		btn4.PositionFromTopLeftFixed(0.42f, 0.15f);
		btn4.onTouchDown += OnTouchDownGameButton;
		btn4.buttonIndex = 1;
		btn4.touchDownSound = sndClick;
		root.AddChild(btn4);
		UIButton btn5 = UIButton.CreateRelative(uiManager, 
				"hb_moregames_fruitblast_n.png", "hb_moregames_fruitblast_d.png");
		btn5.PositionFromTopLeftFixed(0.22f, 0.15f);
		btn5.onTouchDown += OnTouchDownGameButton;
		btn5.buttonIndex = 0;
		btn5.touchDownSound = sndClick;
		root.AddChild(btn5);

		UIButton btn = UIButton.CreateRelative(uiManager,
				"hb_back_n.png", "hb_back_d.png");
		btn.PositionFromTopLeft(0.81f, 0.01f, true);
		btn.onTouchDown += OnTouchDownContinue;
		btn.touchDownSound = sndClick;
		root.AddChild(btn);

		root.position = UIRelative.GetScreenOffsetsFixed();

		Init("black.png");

	}

	private void OnTouchDownGameButton(UIButton sender)
	{
		UIAnimation anim = sender.scaleFromTo(0.1f, new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1), Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = delegate 
		{
			// The URL opens only after the pulse finishes; sender is captured, so the index read
			// is that of the tapped button.
			Application.OpenURL(m_urls[sender.buttonIndex]);
		};

	}

	private void OnTouchDownContinue(UIButton sender)
	{
		// Taps are ignored unless m_state is 2; after the pulse it is set to 1, and the scene
		// change itself happens in OnFadeOut.
		if(m_state != 2)
			return;

		UIAnimation anim = sender.scaleFromTo(0.1f, new Vector3(1, 1, 1), new Vector3(1.2f, 1.2f, 1), Sinusoidal.easeOut);
		anim.autoreverse = true;
		anim.onComplete = delegate 
		{
			m_state = 1;
		};
	}

	protected override void OnFadeOut()
	{
		Application.LoadLevel("Titlescreen");
	}
}
