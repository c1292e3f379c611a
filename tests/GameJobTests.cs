/*
 * Plays the real game through GameHost, pressing buttons by texture name, holding the stick at
 * screen points, tapping the badger and letting time pass, then checks game state, shown textures
 * and recorded events. Each test sets static settings such as Game.showTutorial before StartGame,
 * because the base constructor puts them back to their defaults. PlayOn is the step used in long
 * runs: it pushes the badger's hunger time and wakes him when he sleeps, so play can go on until a
 * later day or section.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GameJobTests : HostTest
{
	[Fact]
	public void HelpThenIntroThenTheFirstDaysObjects()
	{
		StartTitle();
		// The base constructor leaves showTutorial true, so play opens the help popup and keeps
		// the game paused until continue is pressed.
		Press("hb_play_n.png");
		Assert.True(Shown("hb_popup_help.png"));
		Assert.True(Game.instance.paused);
		Press("hb_continue_n.png");
		Assert.False(Shown("hb_popup_help.png"));
		Assert.True(UIRoot.instance.hidden);
		// While the intro plays, the UI is hidden and the eagle object is on screen.
		Assert.Contains(GameHost.Screen(), line => line.StartsWith("object pf_hb_enemy_eagle_flying"));
		// After seven seconds the intro has ended: the UI is back and the badger stands at MIN_X
		// on day 1.
		Wait(7f);
		Assert.False(UIRoot.instance.hidden);
		Assert.Equal(Player.MIN_X, Game.instance.player.GetX());
		Assert.Equal(1, Game.instance.GetLevelManager().GetNumDay());
		Wait(4f);
		Assert.Contains(Entities(), e => e.id == Factory.ID_ANTHILL);
	}

	[Fact]
	public void TheJoystickMovesTheBadger()
	{
		StartGame();
		float x = Game.instance.player.GetX();
		float y = Game.instance.player.GetY();
		GameHost.Hold(250, 400);
		Wait(1f);
		// A one-second hold at this point raises X by more than 100 and lowers Y by more than 20.
		Assert.True(Game.instance.player.GetX() > x + 100);
		Assert.True(Game.instance.player.GetY() < y - 20);
		GameHost.Release();
		x = Game.instance.player.GetX();
		Wait(0.5f);
		// Once the stick is released, X does not change over half a second.
		Assert.Equal(x, Game.instance.player.GetX());
	}

	[Fact]
	public void BitingAnAnthillDigsItAndTheMouseInIt()
	{
		Game.showTutorial = false;
		StartGame();
		// The anthill is placed at x 210 on the badger's own row, so the bite can reach it without
		// moving.
		Game.instance.factory.Create(Factory.ID_ANTHILL, 210, (int)Game.instance.player.GetY());
		Press("hb_attack_n.png", 1.2f);
		Assert.True(Happened("sound sndAnthillDestroy"));
		// Up to five more bites, 0.4 s apart, stopping as soon as Stats.onlyGameMice counts the
		// eaten mouse.
		for (int i = 0; i < 5 && Stats.onlyGameMice == 0; i++)
		{
			Press("hb_attack_n.png", 0.4f);
		}
		Assert.Equal(1, Stats.onlyGameMice);
		Assert.Empty(Entities().OfType<Mouse>());
		Assert.Equal(100 + Mouse.POINTS, Game.instance.getPoints());
		Assert.True(Happened("sound sndEat"));
	}

	[Fact]
	public void HitsPutTheBadgerToSleepAndThreeTapsWakeHim()
	{
		Game.showTutorial = false;
		StartGame();
		int y = (int)Game.instance.player.GetY();
		// A rock ball starting at x 500 on his row hits him within 2.5 s and the life bar shows
		// hp03.
		Game.instance.factory.Create(Factory.ID_ROCK_BALL_3, 500, y);
		Wait(2.5f);
		Assert.True(Happened("sound sndHit"));
		Assert.True(Shown("hb_hp03.png"));
		Game.instance.factory.Create(Factory.ID_ROCK_BALL_3, 500, y);
		// A second hit puts him to sleep: objects stop moving and Game.currentLife drops to 2.
		Wait(4f);
		Assert.True(Game.instance.player.isSleeping);
		Assert.Equal(0f, Game.instance.world.GetSpeedObjects());
		Assert.Equal(2, Game.currentLife);
		Vector3 badger = Game.instance.player.GetClip().transform.position;
		// Screen.height minus the world y gives a top-left y, and the extra 10 aims the tap
		// slightly above his position.
		GameHost.Tap(badger.x, Screen.height - badger.y - 10);
		GameHost.Tap(badger.x, Screen.height - badger.y - 10);
		GameHost.Tap(badger.x + 200, Screen.height - badger.y - 10);
		// Two taps on him and one 200 px to the right leave him asleep.
		Assert.True(Game.instance.player.isSleeping);
		GameHost.Tap(badger.x, Screen.height - badger.y - 10);
		// The third tap on him wakes him, so the tap that missed did not reset the count.
		Assert.False(Game.instance.player.isSleeping);
		Assert.True(Happened("sound sndWakeUp"));
		Assert.True(Shown("hb_hp01.png"));
		Assert.True(Game.instance.world.GetSpeedObjects() > 0);
	}

	[Fact]
	public void PausePanelContinuesShowsHelpPagesSwitchesSoundAndCaptionsAndLeaves()
	{
		Game.showTutorial = false;
		StartGame();
		Press("hb_pause_n.png");
		Assert.True(Game.instance.paused);
		Assert.True(Shown("hb_title_pause.png"));
		Press("hb_help_n.png");
		Assert.True(Shown("hb_popup_help01.png"));
		// The down and up arrows step between the two help pages, and continue goes back to the
		// pause panel, not to play.
		Press("hb_trophye_arrrowdown_n.png");
		Assert.True(Shown("hb_popup_help02.png"));
		Press("hb_trophye_arrrowup_n.png");
		Assert.True(Shown("hb_popup_help01.png"));
		Press("hb_continue_n.png");
		Assert.True(Shown("hb_title_pause.png"));
		Press("hb_sfx_n.png");
		Assert.False(Game.soundEnabled);
		Assert.True(Shown("hb_sfxoff_n.png"));
		Press("hb_messageson_n.png");
		Assert.False(Game.captionsEnabled);
		// Back resumes play and closes the pause panel; the panel's main menu button loads the
		// title.
		Press("hb_back_n.png");
		Assert.False(Game.instance.paused);
		Assert.False(Shown("hb_title_pause.png"));
		Press("hb_pause_n.png");
		Press("hb_mainmenu_n.png");
		Assert.Equal("Titlescreen", Host.loadedLevel);
	}

	[Fact]
	public void HungerEndsTheGameOnTheResultsScreen()
	{
		Game.showTutorial = false;
		StartGame();
		// Waits up to 120 s without PlayOn, so nothing feeds the badger, and stops as soon as the
		// level is no longer Game.
		for (int i = 0; i < 120 && Host.loadedLevel == "Game"; i++)
		{
			Wait(1f);
		}
		Assert.Equal("Results", Host.loadedLevel);
		Assert.True(Shown("hb_tryagain_n.png"));
		Assert.Contains(GameHost.Screen(), line => line.StartsWith("text \"" + Stats.rankName + "\""));
	}

	[Fact]
	public void TheDayTextShowsWhileTheScreenIsClosedBetweenDays()
	{
		Game.showTutorial = false;
		StartGame();
		string[] texts = { "The sun goes down on the desert...", "Another night, another hunt...", "The honey badger keeps walking..." };
		string shown = null;
		bool cleared = false;
		// Up to 2000 steps of 0.1 s. The loop ends on the first step after a day text was seen on
		// which none of the three texts is drawn at 331 405.
		for (int i = 0; i < 2000 && !cleared; i++)
		{
			PlayOn(i);
			string text = texts.FirstOrDefault(t => GameHost.Screen().Contains("text \"" + t + "\" 331 405"));
			if (shown == null && text != null)
			{
				shown = text;
				// The text first shows once day 2 has begun, and the UI is hidden while it does.
				Assert.Equal(2, Game.instance.GetLevelManager().GetNumDay());
				Assert.True(UIRoot.instance.hidden);
			}
			// If a text is seen at step 900 and is gone at step 930, cleared becomes true at step
			// 930.
			cleared = shown != null && text == null;
		}
		Assert.NotNull(shown);
		Assert.True(cleared);
	}

	[Fact]
	public void EatingTheMouseOfEveryAnthillInMiceTimeGivesTheBonusBeforeTheDayEnds()
	{
		Game.showTutorial = false;
		StartGame();
		EGenerator.LevelManager levelManager = Game.instance.GetLevelManager();
		// Plays on for at most 400 steps, which is 40 s, until the current day reaches section 4.
		for (int i = 0; i < 400 && levelManager.getCurrentDay().GetSection() != 4; i++)
		{
			PlayOn(i);
		}
		Assert.Equal(4, Stats.miceDaySection4Total);
		int points = Game.instance.getPoints();
		// The stick's zone is the left 34% of the lower 60% of the screen: the badger heads just left of the
		// nearest anthill or mouse ahead of him and bites when he is level with it.
		float width = Screen.width * 0.17f, height = Screen.height * 0.3f;
		// Stops when the bonus is counted or the day changes, with at most 150 steps.
		for (int i = 0; i < 150 && Stats.totalBonusMice == 0 && levelManager.GetNumDay() == 1; i++)
		{
			Player player = Game.instance.player;
			// Target: the mouse or not-yet-deleted anthill with the smallest X that is no more
			// than 20 behind the badger.
			Actor target = Entities().OfType<Mouse>().Cast<Actor>()
				.Concat(Entities().OfType<Breakable>().Where(b => b.type() == Breakable.TYPE_ANTHILL && !b.isAwaitingDeletion))
				.Where(a => a.GetX() > player.GetX() - 20).OrderBy(a => a.GetX()).FirstOrDefault();
			// Each step lets go before holding again, so every hold starts a new touch at this
			// step's point.
			GameHost.Release();
			if (target != null)
			{
				// dx aims 60 to the left of the target. For example, dx 20 gives Clamp(0.5), so x
				// = width * 1.45, and any dx beyond ±40 saturates to 0.1 or 1.9 widths.
				float dx = target.GetX() - 60 - player.GetX(), dy = target.GetY() - player.GetY();
				GameHost.Hold(width + System.Math.Clamp(dx / 40, -1, 1) * width * 0.9f, Screen.height * 0.7f + System.Math.Clamp(dy / 20, -1, 1) * height * 0.9f);
				// Bites only when within 50 horizontally and 25 vertically. GameHost.Press is
				// called directly, so a missing button fails no assertion and adds no wait.
				if (System.Math.Abs(dx) < 50 && System.Math.Abs(dy) < 25)
				{
					GameHost.Press("hb_attack_n.png");
				}
			}
			PlayOn(i);
		}
		GameHost.Release();
		Assert.Equal(1, Stats.totalBonusMice);
		Assert.Equal(4, Stats.miceDaySection4Counter);
		// All four mice of section 4 were eaten, the bonus was given once and added at least 10000
		// points, and day 1 had not yet ended.
		Assert.True(Game.instance.getPoints() >= points + 10000);
		Assert.Equal(1, levelManager.GetNumDay());
	}

	// A tenth of a second of play, fed, and woken with taps on him when he sleeps.
	private void PlayOn(int i)
	{
		Player player = Game.instance.player;
		// Called every step, this keeps hunger from ending the runs that rely on PlayOn.
		player.IncreaseHungryTime(100);
		if (player.isSleeping)
		{
			Vector3 badger = player.GetClip().transform.position;
			// Tap X shifts by 0 to 6 pixels depending on the step.
			GameHost.Tap(badger.x + i % 7, Screen.height - badger.y - 10);
		}
		GameHost.Wait(0.1f);
	}
}
