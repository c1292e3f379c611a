/*
 * Drives the menu screens from the title, either by pressing buttons by texture or by loading a
 * level directly with Host.LoadLevel. Each test then checks Host.loadedLevel, shown textures,
 * static settings, PlayerPrefs and the recorded sound, url, movie and level events. Values written
 * to PlayerPrefs before StartTitle set up saved progress, such as a reached checkpoint or won
 * achievements, that the screens then show or clear.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuJobTests : HostTest
{
	[Fact]
	public void SplashPlaysTheMovieThenShowsTheTitle()
	{
		StartTitle();
		// The first three events must come in this order: the splash level, the intro movie, then
		// the title level.
		Assert.Equal(new[] { "level Splash", "movie hb_intro_honey_small.mp4", "level Titlescreen" }, m_events.Take(3));
		Assert.True(Shown("hb_play_n.png"));
	}

	[Fact]
	public void PlayStartsTheGame()
	{
		StartTitle();
		Press("hb_play_n.png");
		Assert.True(Happened("sound sndStart"));
		Assert.Equal("Game", Host.loadedLevel);
		// A plain start does not use the checkpoint.
		Assert.False(Game.useCheckPoint);
	}

	[Fact]
	public void PlayWithACheckPointOffersDayFive()
	{
		PlayerPrefs.SetInt(Storage.ID_CHECK_POINT_REACHED, 1);
		Game.showTutorial = false;
		StartTitle();
		// With a reached checkpoint saved, play stays on the title and offers a day choice
		// instead. The 1 s wait lets that choice appear.
		Press("hb_play_n.png", 1f);
		Assert.Equal("Titlescreen", Host.loadedLevel);
		Assert.True(Shown("hb_day1_n.png"));
		Press("hb_day5_n.png");
		Assert.Equal("Game", Host.loadedLevel);
		Assert.True(Game.useCheckPoint);
		// Choosing day 5 starts the game with the checkpoint in use on day 5.
		Assert.Equal(5, Game.instance.GetLevelManager().GetNumDay());
	}

	[Fact]
	public void OptionsSwitchSoundAndCaptionsAndOpenControls()
	{
		StartTitle();
		Press("hb_settings_n.png");
		Assert.True(Shown("hb_title_options.png"));
		Press("hb_sfx_n.png");
		Assert.False(Game.soundEnabled);
		// Turning sound effects off also pauses the AudioListener, and the button swaps to its off
		// texture.
		Assert.True(AudioListener.pause);
		Assert.True(Shown("hb_sfxoff_n.png"));
		Press("hb_messageson_n.png");
		Assert.False(Game.captionsEnabled);
		Press("hb_controls_n.png");
		Assert.Equal("Controls", Host.loadedLevel);
	}

	/// <summary>
	/// Runs once per row: the extras button pressed and the level it must load. Back, given 1 s,
	/// returns to the title.
	/// </summary>
	[Theory]
	[InlineData("hb_unlockeable_n.png", "Unlockable")]
	[InlineData("hb_aboutus_n.png", "About")]
	[InlineData("hb_credits_n.png", "Credits")]
	[InlineData("hb_moregames_n.png", "Moregames")]
	public void ExtrasOpenTheirScreensAndBackLeadsToTheTitle(string button, string level)
	{
		StartTitle();
		Press("hb_extra_n.png");
		Assert.True(Shown("hb_title_extras.png"));
		Press(button);
		Assert.Equal(level, Host.loadedLevel);
		Press("hb_back_n.png", 1f);
		Assert.Equal("Titlescreen", Host.loadedLevel);
	}

	[Fact]
	public void BackClosesTheExtrasPanel()
	{
		StartTitle();
		Press("hb_extra_n.png");
		// Back only closes the panel, and the options button on the title still works afterwards.
		Press("hb_back_n.png");
		Assert.False(Shown("hb_title_extras.png"));
		Press("hb_settings_n.png");
		Assert.True(Shown("hb_title_options.png"));
	}

	[Fact]
	public void ResetClearsTheProgress()
	{
		PlayerPrefs.SetInt(Storage.ID_CHECK_POINT_REACHED, 1);
		PlayerPrefs.SetInt(Storage.ID_WIN_ACHIEVEMENT_01, 1);
		StartTitle();
		Press("hb_reset_n.png");
		// Reset first asks for confirmation, and the dialog text starts with "Are you sure".
		Assert.Contains(GameHost.Screen(), line => line.StartsWith("text \"Are you sure"));
		Press("hb_ok_n.png");
		Assert.False(PlayerPrefs.HasKey(Storage.ID_CHECK_POINT_REACHED));
		Assert.False(Game.haveCheckPoint);
		// Confirming deletes the checkpoint key, clears haveCheckPoint and clears
		// gotAchievement[1], which is set by ID_WIN_ACHIEVEMENT_01.
		Assert.False(Stats.gotAchievement[1]);
	}

	[Fact]
	public void StoreAndVideoOpenTheirUrls()
	{
		StartTitle();
		Press("hb_buy_n.png");
		Press("hb_tv_n.png");
		// Happened keeps every event collected so far, so both url events can be checked after
		// both presses.
		Assert.True(Happened("url http://localhost/honeybadger/store"));
		Assert.True(Happened("url http://localhost/honeybadger/video"));
	}

	[Fact]
	public void TrophiesShowTheRankAndScrollAndReturnToTheTitle()
	{
		PlayerPrefs.SetInt(Storage.ID_WIN_ACHIEVEMENT_01, 1);
		PlayerPrefs.SetInt(Storage.ID_WIN_ACHIEVEMENT_05, 1);
		StartTitle();
		Press("hb_trophies_n.png", 1f);
		Assert.Equal("Trophies", Host.loadedLevel);
		Assert.True(Shown("hb_tittle_howgross.png"));
		Assert.True(Shown("hb_achievement_01.png"));
		// The first page shows achievement 01 and its name but no up arrow.
		Assert.False(Shown("hb_trophye_arrrowup_n.png"));
		Assert.Contains("text \"" + Stats.ACHIV_01_NAME + "\"", string.Join("\n", GameHost.Screen()));
		Press("hb_trophye_arrrowdown_n.png");
		Assert.False(Shown("hb_achievement_01.png"));
		Assert.True(Shown("hb_achievement_05.png"));
		// The down arrow moves to a page that shows achievement 05 with the text of ACHIV_04_NAME,
		// and the up arrow appears.
		Assert.Contains("text \"" + Stats.ACHIV_04_NAME + "\"", string.Join("\n", GameHost.Screen()));
		Assert.True(Shown("hb_trophye_arrrowup_n.png"));
		Press("hb_back_n.png", 1f);
		Assert.Equal("Titlescreen", Host.loadedLevel);
	}

	[Fact]
	public void TrophiesCalledFromTheResultsReturnThere()
	{
		StartTitle();
		Host.LoadLevel("Results");
		Wait(0.2f);
		Press("hb_trophies_n.png", 1f);
		Assert.Equal("Trophies", Host.loadedLevel);
		Press("hb_back_n.png", 1f);
		// When the trophies screen is opened from the results, back returns to the results rather
		// than the title.
		Assert.Equal("Results", Host.loadedLevel);
	}

	[Fact]
	public void ControlsChoiceMovesTheGameJoystick()
	{
		StartTitle();
		Host.LoadLevel("Controls");
		Wait(0.5f);
		// The controls screen starts with only the left-controls choice shown.
		Assert.False(Shown("hb_rightcontrols_n.png"));
		Press("hb_leftcontrols_n.png");
		Assert.False(Game.rightControls);
		Assert.True(Shown("hb_rightcontrols_n.png"));
		Press("hb_back_n.png", 1f);
		Press("hb_play_n.png");
		Assert.Equal("Game", Host.loadedLevel);
		// After choosing left controls, the game puts the stick on the right half of the screen
		// and the attack button on the left.
		Assert.True(GameHost.FindShown("hb_stick_off.png").position.x > Screen.width / 2);
		Assert.True(GameHost.FindShown("hb_attack_n.png").position.x < Screen.width / 2);
	}

	[Fact]
	public void MoreGamesOpenTheirUrls()
	{
		StartTitle();
		Host.LoadLevel("Moregames");
		Wait(0.5f);
		Press("hb_moregames_fruitblast_n.png");
		Press("hb_moregames_boxheadlite_n.png");
		Assert.True(Happened("url http://localhost/moregames/fruitblast"));
		Assert.True(Happened("url http://localhost/moregames/boxheadlite"));
	}

	[Fact]
	public void UnlockablesBrowseAndPlayTheMovie()
	{
		PlayerPrefs.SetInt(Storage.ID_WIN_ACHIEVEMENT_59, 1);
		StartTitle();
		Host.LoadLevel("Unlockable");
		Wait(0.5f);
		// With only achievement 59 won, image 01 is not shown. After 62 and 69 are saved and the
		// level is reloaded, it is.
		Assert.False(Shown("hb_unlockable_01.jpg"));
		PlayerPrefs.SetInt(Storage.ID_WIN_ACHIEVEMENT_62, 1);
		PlayerPrefs.SetInt(Storage.ID_WIN_ACHIEVEMENT_69, 1);
		Host.LoadLevel("Unlockable");
		Wait(0.5f);
		Assert.True(Shown("hb_unlockable_01.jpg"));
		Press("hb_unlockable_arrrowright_n.png");
		Assert.False(Shown("hb_unlockable_01.jpg"));
		Assert.False(Shown("hb_unlockable_02.jpg"));
		Press("hb_unlockable_arrrowleft_n.png");
		// From the page reached by one right press, two left presses come to image 08, and
		// pressing that image plays the movie.
		Press("hb_unlockable_arrrowleft_n.png");
		Assert.True(Shown("hb_unlockable_08.jpg"));
		Press("hb_unlockable_08.jpg");
		Assert.True(Happened("movie hb_intro_honey.mp4"));
	}

	/// <summary>
	/// Each row gives the results button, the level it loads and whether the checkpoint is then in
	/// use. Only the day-5 retry uses the saved checkpoint.
	/// </summary>
	[Theory]
	[InlineData("hb_tryagain_n.png", "Game", false)]
	[InlineData("hb_tryagainday5_n.png", "Game", true)]
	[InlineData("hb_mainmenu_n.png", "Titlescreen", false)]
	public void ResultsButtons(string button, string level, bool checkPoint)
	{
		PlayerPrefs.SetInt(Storage.ID_CHECK_POINT_REACHED, 1);
		StartTitle();
		Host.LoadLevel("Results");
		Wait(0.2f);
		Press(button);
		Assert.Equal(level, Host.loadedLevel);
		Assert.Equal(checkPoint, Game.useCheckPoint);
	}
}
