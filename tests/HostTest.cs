using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Obnotia.Graphics;
using Xunit;

// Each test starts from a fresh stand-in and the game's settings as a new install has them.
public abstract class HostTest
{
	/// <summary>
	/// Holds every event taken from Host, so events from earlier waits can still be found.
	/// </summary>
	protected List<string> m_events = new List<string>();

	/// <summary>
	/// These statics outlive a test, so each one is set back to its default here.
	/// </summary>
	protected HostTest()
	{
		Host.Reset();
		Game.showTutorial = true;
		Game.soundEnabled = true;
		Game.captionsEnabled = true;
		Game.rightControls = true;
		Game.haveCheckPoint = false;
		Game.useCheckPoint = false;
		GUITrophies.whoCalls = 0;
		EGenerator.LevelManager.isTransitioning = false;
		EGenerator.LevelManager.isOnMiceTime = false;
	}

	protected void Wait(float seconds)
	{
		GameHost.Wait(seconds);
		Collect();
	}

	protected void Press(string texture, float wait = 0.5f)
	{
		// Fails the test when the texture is not on screen, instead of pressing nothing.
		Assert.True(GameHost.Press(texture), texture + " is not shown");
		Wait(wait);
	}

	protected bool Shown(string texture)
	{
		return GameHost.FindShown(texture) != null;
	}

	protected bool Happened(string e)
	{
		// Collects first, so events since the last wait count.
		Collect();
		return m_events.Contains(e);
	}

	protected void Collect()
	{
		m_events.AddRange(Host.TakeEvents());
	}

	// Splash, then the title screen.
	protected void StartTitle()
	{
		GameHost.Start();
		Wait(0.5f);
		Assert.Equal("Titlescreen", Host.loadedLevel);
	}

	// The title's play button, the help panel closed when it shows, and the intro played.
	protected void StartGame()
	{
		StartTitle();
		Press("hb_play_n.png");
		Assert.Equal("Game", Host.loadedLevel);
		// The help panel shows only when showTutorial is set.
		if (Game.showTutorial)
		{
			Press("hb_continue_n.png");
		}
		// Seven seconds covers the intro.
		Wait(7f);
		Assert.False(Game.showIntro);
	}

	protected IEnumerable<Entity> Entities()
	{
		return Game.instance.entities.Cast<Entity>();
	}
}
