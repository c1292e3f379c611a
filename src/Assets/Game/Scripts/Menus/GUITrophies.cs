/*
 * Builds the trophy screen: a rank banner, digit and progress bar chosen from Stats.rankLetter, a
 * back button, and a list that shows three achievements at a time with up and down arrows.
 * loadData must run first because it sizes every array that Start later fills with sprites and
 * text rows. mFirstAchievInList is the shared page cursor: the arrow handlers move it by ROWS and
 * clamp it, then OrderAchievement redraws the three visible slots from it. When the fade-out ends,
 * whoCalls decides whether the Results or the Titlescreen scene loads.
 */
using UnityEngine;
using Obnotia.Renlavio;
using Obnotia.Graphics;
using Obnotia.Math.Easing;

public class GUITrophies : FadeScreen
{
	public const int MENU_WINDOW = 0;
	public const int RESULTS_WINDOW = 1;
	
	/// <summary>
	/// Chooses the scene OnFadeOut loads; any value other than RESULTS_WINDOW leads to Titlescreen.
	/// Being static, it keeps its value across scene loads until something reassigns it.
	/// </summary>
	public static int whoCalls = MENU_WINDOW;       //0 = titlescreen, 1 = results
	
	/// <summary>
	/// Number of the first achievement on the visible page of three. The arrow handlers keep it
	/// between 1 and NUM_SHOW_ACHIEVEMENT - 2 (59), so 59–61 is the last page.
	/// </summary>
	private int mFirstAchievInList = 1;

	/// <summary>
	/// Added to each stored slot position when OrderAchievement places an earned achievement.
	/// </summary>
	private Vector2 mOffset;

	private UIButton mGoUp;
	private UIButton mGoDown;
	
	/// <summary>
	/// Cleared while an arrow's bounce animation runs, so repeated taps are ignored until the
	/// animation completes.
	/// </summary>
	private bool mEnableUp = true;
	private bool mEnableDown = true;
	
	private const int ROWS = 3;
	/// <summary>
	/// Vertical step between list rows: row i sits at OFFSET_Y_* + DELTA_Y * i, so the first three
	/// rows are at 0.23, 0.428 and 0.626.
	/// </summary>
	private const float DELTA_Y = 0.198f;
	private const float OFFSET_Y_ICON = 0.23f;
	private const float OFFSET_Y_BASE = 0.23f;
	private const float OFFSET_X_ICON = 0.17f;
	private const float OFFSET_X_BASE = 0.15f;
	
	/// <summary>
	/// One text row per visible slot (ROWS of them), rewritten by OrderAchievement on every page
	/// change.
	/// </summary>
	private UITextInstance[] mAchievementText;
	/// <summary>
	/// Indexed by achievement number; entry 0 is built but no sprite is ever made for it.
	/// </summary>
	private string[] mAchivTexturesNames;
	private string[] mAchivText;
	
	//General var for the achievements
	private static int NUM_SHOW_ACHIEVEMENT = 61;
	
	private Sprite[] mAchivSprites;
	private Sprite[] mAchivSpritesBack;
	
	/// <summary>
	/// The three slot positions, captured from the first three created sprites and reused for
	/// whichever achievements are on the current page.
	/// </summary>
	private Vector2[] mIconPosition;
	private Vector2[] mBasePosition;
	
	void Start () 
	{
		
		// Must come first, because it allocates the arrays used below.
		loadData();
		
		// Screen offsets applied to the whole layout at the end and subtracted from the list and
		// text coordinates.
		Vector2 offset = UIRelative.GetScreenOffsets();
		UIAbsoluteLayout layout = new UIAbsoluteLayout();
		
		layout.AddChild( uiManager.AddSpriteRelativeTopLeftFixed("hb_popup_trophies.png",0f,0f) );
		
		//Up and Dowm Arrows

		//up		
		mGoUp = UIButton.CreateRelative( uiManager, "hb_trophye_arrrowup_n.png", "hb_trophye_arrrowup_d.png");
		mGoUp.PositionFromTopLeftFixed(0.08f,0.8f);
		mGoUp.onTouchDown += OnTouchDownTrophiesUp;
		mGoUp.touchDownSound = sndClick;
		layout.AddChild( mGoUp );
		
		//Down
		
		mGoDown = UIButton.CreateRelative( uiManager, "hb_trophye_arrrowdown_n.png", "hb_trophye_arrrowdown_d.png");
		mGoDown.PositionFromTopLeftFixed(0.82f,0.8f);
		mGoDown.onTouchDown += OnTouchDownTrophiesDown;
		mGoDown.touchDownSound = sndClick;
		layout.AddChild( mGoDown );
		
		//Ranks
		string[] rankTexturesNames = new string[] {
			"hb_tittle_howgross.png",
			"hb_title_thatsdisgusting.png",
			"hb_title_thanksstupid.png",
			"hb_title_lookatyougo.png",
			"hb_title_thatssonasty.png",
			"hb_title_prettybadass.png",
			"hb_title_hungrylilbastard.png",
			"hb_title_youtakewhatyouwant.png",
			"hb_title_youdontgiveashit.png",
			"hb_title_crazynastyass.png",

		};
		
		// Each rank image list has ten frames, and the switch below picks one frame for all three
		// images.
		Sprite imageRanks = uiManager.AddSpriteRelativeTopLeftFixed("hb_tittle_howgross.png",0.13f,0.20f);
		SpriteAnimation imageRanksNames = imageRanks.AddSpriteAnimation("imageRanksNames", rankTexturesNames);
		layout.AddChild(imageRanks);
		
		//var letters
		string[] rankLetterTexturesNames = new string[] {
			"hb_number_0.png",
			"hb_number_1.png",
			"hb_number_2.png",
			"hb_number_3.png",
			"hb_number_4.png",
			"hb_number_5.png",
			"hb_number_6.png",
			"hb_number_7.png",
			"hb_number_8.png",
			"hb_number_9.png",

		};
		
		Sprite imageRanksLetters = uiManager.AddSpriteRelativeTopLeftFixed("hb_number_0.png",0.13f,0.07f);
		SpriteAnimation imageRanksLetterNames = imageRanksLetters.AddSpriteAnimation("imageRanksLetterNames", rankLetterTexturesNames);
		layout.AddChild(imageRanksLetters);
		
		//var letters bar
		string[] rankBarTexturesNames = new string[] {
			"hb_popup_trophiesbar0.png",
			"hb_popup_trophiesbar1.png",
			"hb_popup_trophiesbar2.png",
			"hb_popup_trophiesbar3.png",
			"hb_popup_trophiesbar4.png",
			"hb_popup_trophiesbar5.png",
			"hb_popup_trophiesbar6.png",
			"hb_popup_trophiesbar7.png",
			"hb_popup_trophiesbar8.png",
			"hb_popup_trophiesbar9.png",
			
		};
		
		Sprite imageRanksBar= uiManager.AddSpriteRelativeTopLeftFixed("hb_popup_trophiesbar0.png",0.25f,0.074f);
		SpriteAnimation imageRanksBarNames = imageRanksBar.AddSpriteAnimation("imageRanksBarNames", rankBarTexturesNames);
		layout.AddChild(imageRanksBar);
		
		
		// Letters J through A map to frames 0 through 9 on the banner, digit and bar together; for
		// example, "C" shows frame 7 of each. Any other letter leaves the three images as they
		// were created.
		switch( Stats.rankLetter )
		{
		case "J":
			imageRanksNames.GotoAndStop(0);
			imageRanksLetterNames.GotoAndStop(0);
			imageRanksBarNames.GotoAndStop(0);
			break;
		
		case "I":
			imageRanksNames.GotoAndStop(1);
			imageRanksLetterNames.GotoAndStop(1);
			imageRanksBarNames.GotoAndStop(1);
			break;
		case "H":
			imageRanksNames.GotoAndStop(2);
			imageRanksLetterNames.GotoAndStop(2);
			imageRanksBarNames.GotoAndStop(2);
			break;
		
		case "G":
			imageRanksNames.GotoAndStop(3);
			imageRanksLetterNames.GotoAndStop(3);
			imageRanksBarNames.GotoAndStop(3);
			break;
		
		case "F":
			imageRanksNames.GotoAndStop(4);
			imageRanksLetterNames.GotoAndStop(4);
			imageRanksBarNames.GotoAndStop(4);
			break;
		
		
		case "E":
			imageRanksNames.GotoAndStop(5);
			imageRanksLetterNames.GotoAndStop(5);
			imageRanksBarNames.GotoAndStop(5);
			break;
		
		
		case "D":
			imageRanksNames.GotoAndStop(6);
			imageRanksLetterNames.GotoAndStop(6);
			imageRanksBarNames.GotoAndStop(6);
			break;
		
		
		case "C":
			imageRanksNames.GotoAndStop(7);
			imageRanksLetterNames.GotoAndStop(7);
			imageRanksBarNames.GotoAndStop(7);
			break;
		
		case "B":
			imageRanksNames.GotoAndStop(8);
			imageRanksLetterNames.GotoAndStop(8);
			imageRanksBarNames.GotoAndStop(8);
			break;
			
		case "A":
			imageRanksNames.GotoAndStop(9);
			imageRanksLetterNames.GotoAndStop(9);
			imageRanksBarNames.GotoAndStop(9);
			break;
		}
		
		//Button to close this screen
		
		UIButton continueBtn = UIButton.CreateRelative( uiManager, "hb_back_n.png", "hb_back_d.png");
		continueBtn.PositionFromTopLeftFixed(0.75f,0.01f);
		continueBtn.onTouchDown += OnTouchDownContinue;
		continueBtn.touchDownSound = sndClick;
		layout.AddChild( continueBtn );
		
		
		mIconPosition = new Vector2[ROWS];
		mBasePosition = new Vector2[ROWS];
		
		// Adds 0.02 to the vertical placement of every list row on screens taller than 640 pixels.
		float ipadOffsetX = Screen.height > 640 ? 0.02f : 0f;
		
		// Creates a base and an icon sprite for every achievement from 1 to 61. Achievement n is
		// placed at row n-1, one DELTA_Y further down each time, until OrderAchievement moves the
		// shown ones onto the three slot positions.
		for(int i = 0; i < (mAchivSprites.Length -1); i++)
		{
			
			mAchivSpritesBack[i+1] = uiManager.AddSpriteRelativeTopLeftFixed("hb_screen_trophybaseon.png",
			                                                                OFFSET_Y_BASE + ipadOffsetX + DELTA_Y * i  - offset.y / Screen.height * UIRelative.resizeFactor,
			                                                                OFFSET_X_BASE + offset.x / Screen.height, 1 );
			
			mAchivSprites[i+1] = uiManager.AddSpriteRelativeTopLeftFixed(mAchivTexturesNames[i+1],
			                                                             OFFSET_Y_ICON + ipadOffsetX + DELTA_Y * i - offset.y / Screen.height * UIRelative.resizeFactor,
			                                                             OFFSET_X_ICON + offset.x / Screen.height, 0 );
			
			// Only achievements 1–3 record their positions. This gives the three fixed slots kept
			// in mIconPosition and mBasePosition.
			if( i + 1 <= ROWS)
			{
				mIconPosition[i] = mAchivSprites[i+1].position;
				mBasePosition[i] = mAchivSpritesBack[i+1].position;
			}
			
			layout.AddChild( mAchivSpritesBack[i+1] );
			layout.AddChild( mAchivSprites[i+1] );
			
		}
		
		
		
		//Now create the texts of the achievements
		UIText uiTextArial = new UIText( uiManager, "gui/arial", "arial_0.png" );
		
		float textX = UIRelative.xPercentFrom( UIxAnchor.Left, 0.43f, true ) + offset.x;
		float textY = UIRelative.yPercentFixedFrom( UIyAnchor.Top, 0.34f) * UIRelative.resizeFactor - offset.y;
		
		for( int i = 0; i < mAchievementText.Length; i ++ )
		{
			textX = UIRelative.xPercentFrom( UIxAnchor.Left, 0.45f, false ) - offset.x;
			// Rows are 0.20 apart, at 0.26, 0.46 and 0.66 from the top, and are scaled by
			// resizeFactor.
			textY = UIRelative.yPercentFixedFrom( UIyAnchor.Top, 0.26f + (0.20f * i) ) * UIRelative.resizeFactor - offset.y;
			
			mAchievementText[i] = uiTextArial.AddTextInstance( string.Empty, textX, textY, 1.2f * UIRelative.resizeFactor, 0, Color.black);
		}
		
		
		layout.position = offset;
		
		// Hides every list sprite so that OrderAchievement starts from a blank list. Slot 0 was
		// never created, so the loop starts at 1.
		for( int i = 1; i < mAchivSprites.Length; i ++ )
		{
			mAchivSprites[i].hidden = true;
			mAchivSpritesBack[i].hidden = true;
		}
		
		//Empty the text
		for( int i = 0; i < mAchievementText.Length; i ++ )
		{
			mAchievementText[i].text = string.Empty;
		}
		
		// Shows the first page (achievements 1–3). The up arrow is hidden because the cursor
		// cannot move above this page.
		OrderAchievement();
		mGoUp.hidden = true;
		
		Init( "black.png");
		
	}
	
	/// <summary>
	/// Ignored unless m_state is 2. After the back button's bounce finishes, m_state is set to 1.
	/// </summary>
	private void OnTouchDownContinue(UIButton sender)
	{
		if(m_state != 2)
			return;
		
		var animation = sender.scaleFromTo(.1f, new Vector3(1,1,1), new Vector3(1.2f,1.2f,1),Sinusoidal.easeOut);
		animation.autoreverse = true;
		animation.onComplete = ()=> { m_state = 1; };
	}
	
	
	/// <summary>
	/// Moves the page up by ROWS, clamped at 1, and redraws at once. The enable flag is restored
	/// only when the bounce completes; at that point the up arrow hides if the first page was
	/// reached, and the down arrow reappears. For example, from 4 a tap gives 1 and hides the
	/// button.
	/// </summary>
	private void OnTouchDownTrophiesUp(UIButton sender)
	{
		if(!mEnableUp)
			return;
		
		mEnableUp = false;
		
		var animation = sender.scaleFromTo(.1f, new Vector3(1,1,1), new Vector3(1.2f,1.2f,1),Sinusoidal.easeOut);
		animation.autoreverse = true;        
		animation.onComplete = ()=> 
			{
				mEnableUp = true;
				if( mFirstAchievInList <= 1 )
				{
					sender.hidden = true;
				}
			mGoDown.hidden = false;
			};
		
		// Starting from the clamped last page 59, taps give 56, 53 and so on, down to 1.
		mFirstAchievInList -= ROWS;
		
		if( mFirstAchievInList <= 1)
		{
			mFirstAchievInList = 1;
		}
		
		OrderAchievement();
	}
	
	/// <summary>
	/// Works like the up handler in reverse: it steps down by ROWS and clamps at 59, so the page
	/// never runs past achievement 61. For example, from 58 a tap gives 61, which is clamped to 59
	/// and shows 59–61.
	/// </summary>
	private void OnTouchDownTrophiesDown(UIButton sender)
	{
		if(!mEnableDown)
			return;
		
		mEnableDown = false;
		
		var animation = sender.scaleFromTo(.1f, new Vector3(1,1,1), new Vector3(1.2f,1.2f,1),Sinusoidal.easeOut);
		animation.autoreverse = true;        
		animation.onComplete = ()=> 
			{
				mEnableDown = true;
				// Uses the same 59 threshold as the clamp below, so the down arrow hides exactly
				// when the last page is showing.
				if( mFirstAchievInList >= NUM_SHOW_ACHIEVEMENT - 2 )
				{
					sender.hidden = true;
				
				}
			mGoUp.hidden = false;
			};
		
		mFirstAchievInList += ROWS;
		
		if( mFirstAchievInList >= NUM_SHOW_ACHIEVEMENT - 2 )
		{
			mFirstAchievInList = NUM_SHOW_ACHIEVEMENT - 2;
		}
		
		OrderAchievement();
	}
	
	/// <summary>
	/// Runs when the fade ends and picks the next scene from whoCalls.
	/// </summary>
	protected override void OnFadeOut()
	{
		if (whoCalls == RESULTS_WINDOW)
			Application.LoadLevel("Results");
		else
			Application.LoadLevel("Titlescreen");
	}
	
	/// <summary>
	/// Walks every achievement from 1 to 61. Those outside the window
	/// mFirstAchievInList..mFirstAchievInList+2 are hidden; those inside take the next slot, with
	/// iCount running from 1 to 3. An earned achievement is moved to its slot's stored position
	/// plus mOffset, an unearned one stays hidden, and in both cases its name is written to that
	/// slot's text row. For example, with mFirstAchievInList at 4, achievements 4, 5 and 6 fill
	/// slots 0, 1 and 2.
	/// </summary>
	public void OrderAchievement()
	{
		
		int iCount = 1;
		
		for(int i = 1; i < mAchivSprites.Length; i++)
		{
			if(i < mFirstAchievInList || i > mFirstAchievInList + 2)
			{
				mAchivSprites[i].hidden = true;
				mAchivSpritesBack[i].hidden = true;
			}
			else
			{
				
				// A null Stats.gotAchievement makes every achievement count as unearned; otherwise
				// the array needs an entry for every index up to 61.
				if( Stats.gotAchievement != null && Stats.gotAchievement[i] )
				{ 
					mAchivSprites[i].hidden = false;
					mAchivSpritesBack[i].hidden = false;
					mAchivSprites[i].position = mIconPosition[iCount-1] + mOffset;
					mAchivSpritesBack[i].position = mBasePosition[iCount-1] + mOffset;
				}
				else
				{
					mAchivSprites[i].hidden = true;
					mAchivSpritesBack[i].hidden = true;
				}
				
				//Set the text
				if( mAchivText[i] != null )
				{
					mAchievementText[iCount - 1].text = mAchivText[i];
				}
				
				iCount ++;
			}
		}
	}
	
	
	/// <summary>
	/// Builds the per-achievement texture names and display names, plus the ROWS text slots; Start
	/// calls it before creating any sprite.
	/// </summary>
	private void loadData()
	{
		mAchivTexturesNames = new string[NUM_SHOW_ACHIEVEMENT + 1];
		mAchivText = new string[NUM_SHOW_ACHIEVEMENT + 1];
		mAchievementText = new UITextInstance[ROWS];
		
		//BUILD THE ARRAYS	
		for(int i = 0; i < mAchivTexturesNames.Length; i++)
		{
			// Pads to two digits: 1 gives hb_achievement_01.png and 12 gives
			// hb_achievement_12.png.
			string AchivNumber = "0" + i;
			if(i > 9)
			{
				AchivNumber = ""+i;
			}
			mAchivTexturesNames[i] = "hb_achievement_" + AchivNumber + ".png";
		}
		
		mAchivSprites = new Sprite[NUM_SHOW_ACHIEVEMENT + 1];
		mAchivSpritesBack = new Sprite[NUM_SHOW_ACHIEVEMENT + 1];
		
		//Set the achievement texts
		mAchivText[1] = Stats.ACHIV_01_NAME;
		mAchivText[2] = Stats.ACHIV_02_NAME;
		mAchivText[3] = Stats.ACHIV_03_NAME;
		mAchivText[4] = Stats.ACHIV_04_NAME;
		mAchivText[5] = Stats.ACHIV_05_NAME;
		mAchivText[6] = Stats.ACHIV_06_NAME;
		mAchivText[7] = Stats.ACHIV_07_NAME;
		mAchivText[8] = Stats.ACHIV_08_NAME;
		mAchivText[9] = Stats.ACHIV_09_NAME;
		mAchivText[10] = Stats.ACHIV_10_NAME;
		mAchivText[11] = Stats.ACHIV_11_NAME;
		mAchivText[12] = Stats.ACHIV_12_NAME;
		mAchivText[13] = Stats.ACHIV_13_NAME;
		mAchivText[14] = Stats.ACHIV_14_NAME;
		mAchivText[15] = Stats.ACHIV_15_NAME;
		mAchivText[16] = Stats.ACHIV_16_NAME;
		mAchivText[17] = Stats.ACHIV_17_NAME;
		mAchivText[18] = Stats.ACHIV_18_NAME;
		mAchivText[19] = Stats.ACHIV_19_NAME;
		
		mAchivText[20] = Stats.ACHIV_20_NAME;
		mAchivText[21] = Stats.ACHIV_21_NAME;
		mAchivText[22] = Stats.ACHIV_22_NAME;
		mAchivText[23] = Stats.ACHIV_23_NAME;
		mAchivText[24] = Stats.ACHIV_24_NAME;
		mAchivText[25] = Stats.ACHIV_25_NAME;
		mAchivText[26] = Stats.ACHIV_26_NAME;
		mAchivText[27] = Stats.ACHIV_27_NAME;
		mAchivText[28] = Stats.ACHIV_28_NAME;
		mAchivText[29] = Stats.ACHIV_29_NAME;
		
		mAchivText[30] = Stats.ACHIV_30_NAME;
		mAchivText[31] = Stats.ACHIV_31_NAME;
		mAchivText[32] = Stats.ACHIV_32_NAME;
		mAchivText[33] = Stats.ACHIV_33_NAME;
		mAchivText[34] = Stats.ACHIV_34_NAME;
		mAchivText[35] = Stats.ACHIV_35_NAME;
		mAchivText[36] = Stats.ACHIV_36_NAME;
		mAchivText[37] = Stats.ACHIV_37_NAME;
		mAchivText[38] = Stats.ACHIV_38_NAME;
		mAchivText[39] = Stats.ACHIV_39_NAME;
		
		mAchivText[40] = Stats.ACHIV_40_NAME;
		mAchivText[41] = Stats.ACHIV_41_NAME;
		mAchivText[42] = Stats.ACHIV_42_NAME;
		mAchivText[43] = Stats.ACHIV_43_NAME;
		mAchivText[44] = Stats.ACHIV_44_NAME;
		mAchivText[45] = Stats.ACHIV_45_NAME;
		mAchivText[46] = Stats.ACHIV_46_NAME;
		mAchivText[47] = Stats.ACHIV_47_NAME;
		mAchivText[48] = Stats.ACHIV_48_NAME;
		mAchivText[49] = Stats.ACHIV_49_NAME;
		
		mAchivText[50] = Stats.ACHIV_50_NAME;
		mAchivText[51] = Stats.ACHIV_51_NAME;
		mAchivText[52] = Stats.ACHIV_52_NAME;
		mAchivText[53] = Stats.ACHIV_53_NAME;
		mAchivText[54] = Stats.ACHIV_54_NAME;
		mAchivText[55] = Stats.ACHIV_55_NAME;
		mAchivText[56] = Stats.ACHIV_56_NAME;
		mAchivText[57] = Stats.ACHIV_57_NAME;
		mAchivText[58] = Stats.ACHIV_58_NAME;
		mAchivText[59] = Stats.ACHIV_59_NAME;
		
		mAchivText[60] = Stats.ACHIV_60_NAME;
		mAchivText[61] = Stats.ACHIV_61_NAME;
	}
}
