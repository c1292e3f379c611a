/*
 * Builds a fresh Host with a UIRoot and a UIManager for every test, then checks buttons,
 * animations, layouts, sprite frames and the joystick. Touches are given in top-left coordinates,
 * and Touch flips y with Screen.height into the bottom-up screen coordinates the components read.
 * Host.RunFrame advances time so the components handle the touches set for that frame.
 */
using Obnotia.Graphics;
using Obnotia.Math.Easing;
using Obnotia.Renlavio;
using UnityEngine;
using Xunit;

public class UITests
{
	private UIManager m_manager;

	public UITests()
	{
		Host.Reset();
		new GameObject("UIRoot").AddComponent<UIRoot>();
		m_manager = new GameObject("UIManager").AddComponent<UIManager>();
	}

	// x, y from the top left, down one frame and up the next.
	private static void Tap(float x, float y)
	{
		// A touch begins in one frame and ends in the next. Touches are then cleared, so later
		// frames see no finger.
		Host.SetTouches(Touch(0, x, y, TouchPhase.Began));
		Host.RunFrame(0.1f);
		Host.SetTouches(Touch(0, x, y, TouchPhase.Ended));
		Host.RunFrame(0.1f);
		Host.SetTouches();
	}

	private static Touch Touch(int finger, float x, float y, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.fingerId = finger;
		// Flips y, so y 0 here is the top of the screen.
		touch.position = new Vector2(x, Screen.height - y);
		touch.phase = phase;
		return touch;
	}

	[Fact]
	public void ATouchFiresOnlyShownButtonsUnderIt()
	{
		int touches = 0;
		UIButton button = UIButton.CreateRelative(m_manager, "hb_play_n.png", "hb_play_d.png");
		button.PositionFromTopLeft(0.5f, 0.5f);
		button.onTouchDown += sender => touches++;
		AudioClip click = new AudioClip();
		click.name = "click";
		button.touchDownSound = click;
		UIAbsoluteLayout layout = new UIAbsoluteLayout();
		layout.AddChild(button);

		// A tap on the button fires it once and records its touch-down sound, while a tap at x 300
		// misses.
		Tap(520, 370);
		Assert.Equal(1, touches);
		Assert.Contains("sound click", Host.TakeEvents());
		Tap(300, 370);
		Assert.Equal(1, touches);
		button.hidden = true;
		Tap(520, 370);
		button.hidden = false;
		layout.hidden = true;
		Tap(520, 370);
		// A hidden button or a hidden layout blocks the tap, and so does a hidden root.
		Assert.Equal(1, touches);
		layout.hidden = false;
		UIRoot.instance.hidden = true;
		Tap(520, 370);
		Assert.Equal(1, touches);
		UIRoot.instance.hidden = false;
		UIRoot.instance.mute = true;
		Tap(520, 370);
		// A muted root still lets the button fire but records no sound.
		Assert.Equal(2, touches);
		Assert.DoesNotContain("sound click", Host.TakeEvents());
	}

	[Fact]
	public void AnimationCompletesOnceAfterItsDurationAndTwiceThatWithAutoreverse()
	{
		Sprite sprite = m_manager.AddSpriteRelativeTopLeft("hb_play_n.png", 0, 0);
		int plain = 0;
		sprite.scaleFromTo(0.3f, Vector3.one, new Vector3(2, 2, 1), Sinusoidal.easeOut).onComplete = () => plain++;
		int reversed = 0;
		UIAnimation animation = sprite.scaleFromTo(0.3f, Vector3.one, new Vector3(2, 2, 1), Sinusoidal.easeOut);
		animation.autoreverse = true;
		animation.onComplete = () => reversed++;
		for (int i = 0; i < 2; i++)
		{
			Host.RunFrame(0.1f);
		}
		Assert.Equal(0, plain);
		Host.RunFrame(0.1f);
		// The plain animation lasts 0.3 s: it is not done after 0.2 s, done after 0.3 s, and ends
		// at scale 2.
		Assert.Equal(1, plain);
		Assert.Equal(0, reversed);
		Assert.Equal(2f, sprite.localScale.x, 3);
		Host.RunFrame(0.25f);
		Assert.Equal(0, reversed);
		Host.RunFrame(0.1f);
		Assert.Equal(1, plain);
		// With autoreverse, completion waits for the way back: not done at 0.55 s, done at 0.65 s,
		// back at scale 1.
		Assert.Equal(1, reversed);
		Assert.Equal(1f, sprite.localScale.x, 3);
		Host.RunFrame(1f);
		// A whole further second adds no second completion.
		Assert.Equal(1, reversed);
	}

	[Fact]
	public void LayoutPositionMovesItsChildren()
	{
		Sprite sprite = m_manager.AddSpriteRelativeTopLeft("hb_panel01.png", 0.5f, 0.25f);
		Assert.Equal(new Vector3(240, -320, 0), sprite.position);
		UIAbsoluteLayout layout = new UIAbsoluteLayout();
		layout.AddChild(sprite);
		layout.position = new Vector2(100, -50);
		// Moving the layout to (100, -50) adds that to the child: 240 + 100 and -320 - 50.
		Assert.Equal(new Vector3(340, -370, 0), sprite.position);
		layout.PositionFromBottomLeft(0, 0);
		// Placed from the bottom left at 0, the sprite's bottom edge lies 640 down.
		Assert.Equal(640, -sprite.position.y + sprite.height);
	}

	[Fact]
	public void SpriteAnimationShowsTheChosenFrame()
	{
		Sprite sprite = m_manager.AddSpriteRelativeTopLeft("hb_hp01.png", 0, 0);
		SpriteAnimation frames = sprite.AddSpriteAnimation("lifes", "hb_hp05.png", "hb_hp04.png", "hb_hp03.png");
		// Frames are numbered from 0 in the order given, so 2 is hb_hp03.png.
		frames.GotoAndStop(2);
		Assert.Equal("hb_hp03.png", sprite.textureName);
		frames.GotoAndStop(0);
		Assert.Equal("hb_hp05.png", sprite.textureName);
		frames.hidden = true;
		// Hiding the animation hides its sprite.
		Assert.False(sprite.shown);
	}

	[Fact]
	public void JoystickFollowsATouchBegunInItsZoneUntilReleased()
	{
		UIJoystick joystick = UIJoystick.CreateRelative(m_manager, "hb_stick_off.png", new Rect(0, 0.5f, 0.5f, 0.5f), 0.1f, 0.1f);
		joystick.setJoystickHighlightedFilename("hb_stick_on.png");
		Host.SetTouches(Touch(3, 360, 400, TouchPhase.Began));
		Host.RunFrame(0.1f);
		// A touch that begins in the zone moves the stick and switches it to the highlighted
		// texture.
		Assert.Equal(0.5f, joystick.joystickPosition.x, 3);
		Assert.Equal(0.5f, joystick.joystickPosition.y, 3);
		Assert.Equal("hb_stick_on.png", joystick.textureName);
		Host.SetTouches(Touch(3, 0, 640, TouchPhase.Moved));
		Host.RunFrame(0.1f);
		// Dragging past the zone clamps both axes at -1.
		Assert.Equal(-1f, joystick.joystickPosition.x, 3);
		Assert.Equal(-1f, joystick.joystickPosition.y, 3);
		Host.SetTouches(Touch(3, 0, 640, TouchPhase.Ended));
		Host.RunFrame(0.1f);
		Assert.Equal(0f, joystick.joystickPosition.x);
		Assert.Equal(0f, joystick.joystickPosition.y);
		Assert.Equal("hb_stick_off.png", joystick.textureName);
		Host.SetTouches(Touch(4, 800, 100, TouchPhase.Began));
		Host.RunFrame(0.1f);
		// Ending the touch centres the stick and restores its texture. A new finger that begins
		// outside the zone leaves it centred.
		Assert.Equal(0f, joystick.joystickPosition.x);
	}
}
