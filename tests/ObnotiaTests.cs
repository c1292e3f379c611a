/*
 * Unit-checks movement, geometry, random choice and touch counting from the shared library by
 * calling each object directly with chosen times, coordinates and touches, then checking the exact
 * results.
 */
using System.Collections.Generic;
using Obnotia.Action;
using Obnotia.Math;
using Obnotia.Utils;
using UnityEngine;
using Xunit;

public class ObnotiaTests
{
	[Fact]
	public void LinealMoveReachesItsTargetOnceAndStopsThere()
	{
		LinealMove move = new LinealMove(0.1, 0, 0);
		int ends = 0;
		move.OnEndMove += (sender, e) => ends++;
		// Target (30, 40) is 50 away at 0.05 per unit of time, so after 500 it has covered 25:
		// that is (15, 20), with no end event yet.
		move.GotoPosition(30, 40, 0.05);
		move.Update(500);
		Assert.Equal(15, move.x(), 3);
		Assert.Equal(20, move.y(), 3);
		Assert.Equal(0, ends);
		// The next 1200 would overshoot, but the move stops on (30, 40) and raises OnEndMove only
		// once.
		move.Update(600);
		move.Update(600);
		Assert.Equal(30, move.x());
		Assert.Equal(40, move.y());
		Assert.Equal(1, ends);
	}

	[Fact]
	public void LinealMoveWithSpeedZeroUsesTheConstructorsSpeed()
	{
		LinealMove move = new LinealMove(0.2, 10, 0);
		// A speed of 0 falls back to the constructor's 0.2: 250 × 0.2 = 50, so x goes from 10 to
		// 60.
		move.GotoPosition(110, 0, 0);
		move.Update(250);
		Assert.Equal(60, move.x(), 3);
	}

	[Fact]
	public void RectanglesIntersectOnlyWhenTheyOverlap()
	{
		Rectangle box = new Rectangle(0, 0, 10, 10);
		Assert.True(box.Intersects(new Rectangle(9, 9, 5, 5)));
		Assert.True(box.Intersects(new Rectangle(2, 2, 2, 2)));
		// Rectangles that only share an edge do not count as intersecting, while any real overlap,
		// even a corner, does.
		Assert.False(box.Intersects(new Rectangle(10, 0, 5, 5)));
		Assert.False(box.Intersects(new Rectangle(0, -5, 10, 5)));
		box.SetLimits(20, 20, 30, 30);
		Assert.False(box.Intersects(new Rectangle(9, 9, 5, 5)));
	}

	[Fact]
	public void RandomSelectorNeverRepeatsTheLastItem()
	{
		RandomSelector<int> selector = Common.CreateIndexSelector(2);
		HashSet<int> seen = new HashSet<int>();
		int last = selector.GetNext();
		for (int i = 0; i < 50; i++)
		{
			int next = selector.GetNext();
			Assert.NotEqual(last, next);
			seen.Add(next);
			last = next;
		}
		Assert.Equal(new HashSet<int> { 0, 1 }, seen);
		// With two indexes the selector alternates and still yields both values. A one-item
		// selector returns that item.
		Assert.Equal("only", new RandomSelector<string>(new[] { "only" }).GetNext());
	}

	[Fact]
	public void GetRandomExcludesItsUpperBound()
	{
		for (int i = 0; i < 100; i++)
		{
			Assert.InRange(Common.GetRandom(0, 2), 0, 1);
		}
	}

	[Fact]
	public void TouchControlCountsTouchesNearTheClipAndForgetsThemAfterItsTime()
	{
		Host.Reset();
		GameObject clip = new GameObject("rock");
		clip.transform.position = new Vector3(500, 300, 0);
		TouchControl control = new TouchControl(200, 2000);
		// The 200 works as a distance: a touch 150 px from the clip counts, and one 250 px away
		// does not.
		Assert.False(control.OnHit(clip));
		Host.SetTouches(Touch(650, 300, TouchPhase.Began));
		Assert.True(control.OnHit(clip));
		Host.SetTouches(Touch(650, 300, TouchPhase.Stationary));
		// Only a touch in the Began phase counts, so the same finger held still adds nothing.
		Assert.False(control.OnHit(clip));
		Host.SetTouches(Touch(500, 550, TouchPhase.Began));
		Assert.False(control.OnHit(clip));
		control.Update(1500);
		Host.SetTouches(Touch(450, 250, TouchPhase.Began));
		Assert.True(control.OnHit(clip));
		Assert.Equal(2, control.NumTouch);
		control.Update(1999);
		Assert.Equal(2, control.NumTouch);
		control.Update(1);
		// The count clears 2000 after the last counted touch, not the first: 1500 + 1999 still
		// keeps 2, and one more unit clears it.
		Assert.Equal(0, control.NumTouch);
	}

	private static Touch Touch(float x, float y, TouchPhase phase)
	{
		Touch touch = new Touch();
		touch.position = new Vector2(x, y);
		touch.phase = phase;
		return touch;
	}
}
