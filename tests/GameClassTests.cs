/*
 * Drives a running game through the engine and checks the game classes from the outside. It covers
 * ground movement and hit boxes, world speed factors, menu fades, thorns, scorpions, bees, rock
 * balls and the beehouse's tree. Most tests create an entity through the factory, let time pass or
 * tap the screen, and then read positions, counters, recorded events and shown sprites.
 */
using System.Linq;
using Obnotia.Data;
using Obnotia.Graphics;
using Obnotia.Renlavio;
using UnityEngine;
using Xunit;

public class GameClassTests : HostTest
{
	[Fact]
	public void TheGroundCarriesActorsLeftUnlessTheWorldIsPaused()
	{
		Game.showTutorial = false;
		StartGame();
		Breakable rock = (Breakable)Game.instance.factory.Create(Factory.ID_ROCK_A, 900, 300);
		Wait(1f);
		float speed = Game.instance.world.GetSpeedObjects();
		// The expected x counts one second as 30 frames, each moving the rock by speed times 33 ms
		// of dt. For example, 900 - speed * 990.
		Assert.Equal(900 - speed * 33 * 30, rock.GetX(), 2);
		Game.instance.world.Pause(true);
		float x = rock.GetX();
		Wait(1f);
		// A paused world gives the ground a speed of 0, so Actor.Update leaves the rock where it
		// was.
		Assert.Equal(x, rock.GetX());
		Game.instance.world.Pause(false);
		Wait(7f);
		Assert.DoesNotContain(rock, Entities());
	}

	[Fact]
	public void HitBoxesMeetWhenActorsOverlap()
	{
		Game.showTutorial = false;
		StartGame();
		Player player = Game.instance.player;
		Actor near = (Actor)Game.instance.factory.Create(Factory.ID_ROCK_A, (int)player.GetX() + 100, (int)player.GetY());
		Actor far = (Actor)Game.instance.factory.Create(Factory.ID_ROCK_A, (int)player.GetX() + 400, (int)player.GetY());
		Game.instance.world.Pause(true);
		// hitBox stays empty until Actor.Update sets it, so a frame must run first. Pausing keeps
		// both rocks at their distances of 100 and 400 from the player.
		Wait(0.1f);
		Assert.True(near.HitTest(player));
		Assert.True(player.HitTest(near));
		Assert.False(far.HitTest(player));
	}

	[Fact]
	public void WorldFactorsScaleTheBaseSpeeds()
	{
		XmlData settings = new XmlData(((TextAsset)Resources.Load("config")).text);
		World.Load(settings);
		World world = new World(new GameObject("Factory").AddComponent<Factory>());
		float ground = world.GetSpeedObjects();
		float scroll = world.GetSpeedWorld();
		Assert.Equal(settings.getDataFloat("world", "speedObjects"), ground);
		world.UpdateSpeedObjectsBaseByFactor(1.5f);
		world.UpdateSpeedObjectsBaseByFactor(1.5f);
		world.UpdateSpeedWorldByFactor(2f);
		// The factor applies to the base speed rather than compounding: two calls with 1.5 leave
		// the ground at 1.5 times, not 2.25 times.
		Assert.Equal(ground * 1.5f, world.GetSpeedObjects(), 4);
		Assert.Equal(scroll * 2f, world.GetSpeedWorld(), 4);
		world.Pause(true);
		Assert.Equal(0f, world.GetSpeedObjects());
		// Pausing stops only the ground; the world's scroll speed keeps its factor.
		Assert.Equal(scroll * 2f, world.GetSpeedWorld(), 4);
		Assert.Equal(960, World.maxX);
	}

	/// <summary>
	/// This class hides UnityEngine.Screen inside these tests, which is why other lines name
	/// UnityEngine.Screen in full.
	/// </summary>
	private class Screen : FadeScreen
	{
		public int fadeOuts;
		public int state { get { return m_state; } set { m_state = value; } }

		/// <summary>
		/// The host calls Start and then Update in the same frame, so the fade begins in the first
		/// frame.
		/// </summary>
		void Start()
		{
			Init("black.png");
		}

		protected override void OnFadeOut()
		{
			fadeOuts++;
		}
	}

	[Fact]
	public void FadeScreenFadesInToShownAndLeavesOnce()
	{
		new GameObject("UIRoot").AddComponent<UIRoot>();
		UIManager manager = new GameObject("UIManager").AddComponent<UIManager>();
		// The inspector runs before Awake, so the screen already has its manager when Start calls
		// Init.
		Host.inspector = behaviour => { if (behaviour is FadeScreen) ((FadeScreen)behaviour).uiManager = manager; };
		Screen screen = new GameObject("Screen").AddComponent<Screen>();
		// Alpha goes from 1 to 0.7 (1 - 3 * 0.1). The screen is still fading in and the black
		// sprite is still shown.
		Host.RunFrame(0.1f);
		Assert.Equal(0, screen.state);
		Assert.Equal("black.png", GameHost.FindShown("black.png").textureName);
		// 0.7 - 0.9 falls below 0, so the alpha is clamped, the sprite is hidden and the state
		// becomes 2.
		Host.RunFrame(0.3f);
		Assert.Equal(2, screen.state);
		Assert.Null(GameHost.FindShown("black.png"));
		screen.state = 1;
		// Fading out brings the alpha to 0.6 and shows the sprite again.
		Host.RunFrame(0.2f);
		Assert.Equal(0, screen.fadeOuts);
		Assert.NotNull(GameHost.FindShown("black.png"));
		Host.RunFrame(0.2f);
		// The first of these frames reaches 1.2, which is clamped to 1 and calls OnFadeOut. The
		// second frame must not call it again.
		Host.RunFrame(0.2f);
		Assert.Equal(1, screen.fadeOuts);
	}

	private Thorn CatchTheBadger()
	{
		Game.showTutorial = false;
		StartGame();
		// The thorn starts 100 pixels ahead of the player on his row.
		Thorn thorn = (Thorn)Game.instance.factory.Create(Factory.ID_THORN_A, (int)Game.instance.player.GetX() + 100, (int)Game.instance.player.GetY());
		Wait(0.2f);
		Assert.False(Game.instance.player.CanRecievedDamage());
		Assert.True(Happened("sound sndVinesAppears"));
		return thorn;
	}

	[Fact]
	public void ThornLetsTheBadgerGoWhenTappedLifeTimes()
	{
		Thorn thorn = CatchTheBadger();
		int freed = Stats.getOutThornCounter;
		int points = Game.instance.getPoints();
		for (int i = 0; i < 3; i++)
		{
			Assert.False(Game.instance.player.CanRecievedDamage());
			Vector3 p = thorn.GetClip().transform.position;
			// Tap takes y from the top, while the clip's y grows upward from the bottom.
			GameHost.Tap(p.x + i, UnityEngine.Screen.height - p.y);
		}
		Assert.True(Game.instance.player.CanRecievedDamage());
		Assert.Equal(freed + 1, Stats.getOutThornCounter);
		Assert.Equal(points + thorn.points, Game.instance.getPoints());
		Assert.True(Shown("hb_hp01.png"));
	}

	[Fact]
	public void ThornHurtsTheBadgerWhenHeIsNotFreeInTime()
	{
		Thorn thorn = CatchTheBadger();
		int stuck = Stats.notGetOutThornCounter;
		// He is still held after 2.7 s in all; the extra half second ends the catch.
		Wait(2.5f);
		Assert.False(Game.instance.player.CanRecievedDamage());
		Wait(0.5f);
		Assert.Equal(stuck + 1, Stats.notGetOutThornCounter);
		Assert.True(Happened("sound sndHit"));
		Assert.True(Shown("hb_hp03.png"));
		Wait(2f);
		Assert.True(Game.instance.player.CanRecievedDamage());
	}

	[Fact]
	public void AScorpionThatWaitsStartsWalkingWhenItsWaitIsOver()
	{
		Game.showTutorial = false;
		StartGame();
		Scorpion scorpion = (Scorpion)Game.instance.factory.Create(Factory.ID_SCORPION_2, 900, (int)Game.instance.player.GetY() - 100);
		Assert.Equal(1500, EGenerator.EntitiesObjects.GetParams(Factory.ID_SCORPION_2).Wait);
		// 1.3 s falls before the 1500 wait of this kind and 1.7 s after it.
		Wait(1.3f);
		Assert.False(scorpion.GetClip().animation.IsPlaying("hb_scorpion_walk"));
		Wait(0.4f);
		Assert.True(scorpion.GetClip().animation.IsPlaying("hb_scorpion_walk"));
	}

	[Fact]
	public void BeesBuzzAroundTheirBeehouseAndLeaveWhenItBreaks()
	{
		Game.showTutorial = false;
		StartGame();
		Breakable beehouse = (Breakable)Game.instance.factory.Create(Factory.ID_BEEHOUSE, 900, 300);
		// Single also checks that creating the beehouse makes exactly one swarm.
		Bees bees = Entities().OfType<Bees>().Single();
		Wait(2f);
		Assert.True(Happened("sound sndBeeBzz"));
		Assert.Equal(beehouse.GetX(), bees.GetX(), 0);
		bees.gotoDissapearState();
		Wait(0.5f);
		Assert.Contains(bees, Entities());
		Wait(1f);
		Assert.DoesNotContain(bees, Entities());
	}

	[Fact]
	public void ARockBallTappedAwayAsItReachesTheBadgerDoesNotHurtHim()
	{
		Game.showTutorial = false;
		StartGame();
		Player player = Game.instance.player;
		RockBall rock = (RockBall)Game.instance.factory.Create(Factory.ID_ROCK_BALL_1, (int)player.GetX() + 150, (int)player.GetY());
		// This steps one frame at a time, for at most 90 frames, so the tap comes on the first
		// frame the rock touches the player.
		for (int i = 0; i < 90 && !player.HitTest(rock); i++)
		{
			Wait(GameHost.FRAME);
		}
		Vector3 p = rock.GetClip().transform.position;
		GameHost.Tap(p.x, UnityEngine.Screen.height - p.y);
		Assert.True(rock.isAwaitingDeletion);
		Assert.True(player.CanRecievedDamage());
		Assert.False(Happened("sound sndHit"));
	}

	[Fact]
	public void ARockBallsWarningVoiceIsRememberedOnlyWhenItIsShown()
	{
		Game.showTutorial = false;
		StartGame();
		RockBall.current_voice_appear_rock = -1;
		// A long message is kept on screen so that no rock ball's warning voice can be shown.
		GUIGame.instance.ShowMessage("busy", Player.VOICE_GOODNIGHT, 100f, true);
		for (int i = 0; i < 12; i++)
		{
			Game.instance.factory.Create(Factory.ID_ROCK_BALL_1, 900, 300);
		}
		Wait(1.2f);
		Assert.Equal(-1, RockBall.current_voice_appear_rock);
	}

	[Fact]
	public void ABeehouseThatScrollsAwayWhileItsTreeShakesTakesTheTreeAlong()
	{
		Game.showTutorial = false;
		StartGame();
		Breakable beehouse = (Breakable)Game.instance.factory.Create(Factory.ID_BEEHOUSE, 210, (int)Game.instance.player.GetY());
		Press("hb_attack_n.png", 0f);
		GameObject tree = null;
		for (int i = 0; i < 30 && tree == null; i++)
		{
			Wait(GameHost.FRAME);
			tree = Host.objects.FirstOrDefault(o => o.name == "pf_honeybudger_attacktree_tree");
		}
		// As Unity plays the effect's clip when it is made.
		tree.animation.Play("hb_tree_shaking");
		// At x -150 the beehouse has scrolled away while the tree is still shaking.
		beehouse.SetX(-150);
		Wait(2 * GameHost.FRAME);
		Assert.DoesNotContain(beehouse, Entities());
		Assert.DoesNotContain(tree, Host.objects);
	}
}
