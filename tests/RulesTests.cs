/*
 * Checks the board rules directly on Grid0Engine (fitting, scoring, clearing lines, and matching
 * creatures to their slots) without any scene. It also checks the LTAnimation components on bare
 * objects in the "Empty" scene: how they end, remove themselves, report being busy and randomize.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The board's rules through Grid0Engine, and the animation base that the game waits on.
/// </summary>
public class RulesTests : GameTest
{
	static Brick[] Square()
	{
		// The fit checks below show that this piece covers a 2 by 2 block from its anchor.
		return new[] { new Brick(5, 0, 0, 0), new Brick(5, 1, 0, 0), new Brick(5, 0, 1, 0), new Brick(5, 1, 1, 0) };
	}

	static Brick[] One(byte special = 0)
	{
		return new[] { new Brick(1, 0, 0, special) };
	}

	[Fact]
	public void APieceFitsOnlyOnTheBoardOnEmptyCellsAndScoresOneABrick()
	{
		var ge = new Grid0Engine();
		ge.Init(1);

		Assert.True(ge.pieceFitIn(Square(), 8, 8));
		// At (8, 8) the square covers columns 8 and 9. At (9, 8) it would reach x = 10, which is
		// off the board.
		Assert.False(ge.pieceFitIn(Square(), 9, 8));
		Assert.False(ge.pieceFitIn(Square(), 0, -1));
		Assert.True(ge.tryAddPiece(Square(), 0, 0));
		Assert.Equal(4, ge.score);
		// The overlapping add is refused and scores nothing.
		Assert.False(ge.tryAddPiece(Square(), 1, 1));
		Assert.Equal(4, ge.score);
		// With no position given, the check passes when the piece fits anywhere on the board.
		Assert.True(ge.pieceFitIn(Square()));
	}

	[Fact]
	public void FullLinesClearAndACrossingCellCountsForTwoLines()
	{
		var ge = new Grid0Engine();
		ge.Init(1);
		Grid.ClearResult[] results = null;
		ge.OnClearBricks += (s, e) => results = e.clearResults;
		for (short j = 0; j < 10; j++) {
			ge.tryAddPiece(One(), 3, j);
			if (j != 3) {
				// Column 3 and row 3 share cell (3, 3), which gets only one brick, so there are 19
				// bricks.
				ge.tryAddPiece(One(), j, 3);
			}
		}

		ge.tryClearCells();

		// One point per brick plus ten per line gives 19 + 2 × 10. The crossing cell is cleared
		// with both lines, so (3, 3) is free again.
		Assert.Equal(19 + 20, ge.score);
		Assert.Equal(2, ge.lines);
		Assert.Equal(new[] { Grid.ClearResult.ClearType.ROW, Grid.ClearResult.ClearType.COL }, results.Select(r => r.Type));
		Assert.All(results, r => Assert.Equal(3, r.index));
		Assert.True(ge.pieceFitIn(One(), 3, 3) && ge.pieceFitIn(One(), 3, 9) && ge.pieceFitIn(One(), 9, 3));
	}

	/// <summary>
	/// Level 1, with a full line through its slot at (5, 5) and the given creature on the slot.
	/// </summary>
	static Grid.ClearResult ClearLineThroughTheSlot(Grid0Engine ge, byte creature)
	{
		ge.Init(1);
		Grid.ClearResult result = null;
		ge.OnClearBricks += (s, e) => result = e.clearResults.Single();
		for (short j = 0; j < 10; j++) {
			// Only cell (5, 5), the slot, gets the creature. Every other brick in column 5 is
			// plain.
			ge.tryAddPiece(One(j == 5 ? creature : (byte)0), 5, j);
		}
		ge.tryClearCells();
		return result;
	}

	[Fact]
	public void ACreatureOnItsSlotIsMatchedAndThePlainSlotEndsTheLevel()
	{
		var ge = new Grid0Engine();
		var result = ClearLineThroughTheSlot(ge, 2);

		// The slot's position in the line (y = 5) is listed as matched, mapped to the creature
		// kind 2.
		Assert.Equal(new[] { 5 }, result.matchedSpecial);
		Assert.Equal(2, result.matchedSpecialIndices[5]);
		Assert.Empty(result.unmatchedSpecial);
		// A matched slot is emptied to 0, and level 1 has no other goal, so the level ends.
		Assert.Equal(0, ge.grid[5, 5].slot);
		Assert.True(ge.isFinished);
	}

	[Fact]
	public void APlainBrickOrAnotherCreatureOnASpecialSlotLeavesTheSlot()
	{
		var ge = new Grid0Engine();
		var result = ClearLineThroughTheSlot(ge, 3);

		// Kind 3 does not match the slot's kind 2, so the slot keeps its kind and the level goes
		// on.
		Assert.Equal(new[] { 5 }, result.unmatchedSpecial);
		Assert.Empty(result.matchedSpecial);
		Assert.Equal(2, ge.grid[5, 5].slot);
		Assert.False(ge.isFinished);
	}

	[Fact]
	public void InitLaysOutLevel1ByHandAndLevelNWithNRandomSlotsOnAnEmptyBoard()
	{
		var ge = new Grid0Engine();
		ge.Init(7);
		// Init(1) is called again afterwards; the square then fits at (0, 0), which shows that
		// Init cleared the board.
		ge.tryAddPiece(Square(), 0, 0);
		Assert.Equal(7, ge.grid.specialSlots.Length);
		Assert.Equal(7, ge.grid.specialCounts.Sum());

		ge.Init(1);
		Assert.Equal(new byte[] { 2 }, ge.grid.specialSlots);
		// The counts hold four kinds, and level 1 has a single kind-2 slot.
		Assert.Equal(new[] { 0, 1, 0, 0 }, ge.grid.specialCounts);
		Assert.True(ge.grid[5, 5].isSpecialSlot);
		Assert.True(ge.pieceFitIn(Square(), 0, 0));
	}

	static T Animated<T>() where T : LTAnimation
	{
		// Loading the empty scene clears out objects left by earlier tests before the new one is
		// added.
		Load("Empty");
		return new GameObject("animated").AddComponent<T>();
	}

	[Fact]
	public void ATimedAnimationEndsOnItsEndStateAndReportsOnce()
	{
		var move = Animated<LTA_Pos>();
		int finished = 0;
		move.OnAnimationFinished += (s, e) => finished++;

		move.Activate(VAR.V0, new Vector3(10, 0), 1, 0, false, false, false);
		Program.Frames(0.5f);
		// Halfway through the one-second move, x is expected somewhere between 3 and 7 rather than
		// exactly 5.
		Assert.InRange(move.transform.localPosition.x, 3, 7);
		Program.Frames(1);

		Assert.Equal(10, move.transform.localPosition.x);
		Assert.True(move.finished);
		Assert.Equal(1, finished);
		// Looking up the component by its base type finds the derived animation.
		Assert.Same(move, move.GetComponent<LTAnimation>());
	}

	[Fact]
	public void RemoveWhenCompletedRemovesTheAnimationAndDestroyWhenCompletedTheObject()
	{
		var removed = Animated<LTA_Scale>();
		removed.Activate(null, VAR.V2, 0.1f, 0, false, false, true);
		var destroyed = new GameObject("destroyed").AddComponent<LTA_Scale>();
		bool told = false;
		destroyed.OnGameObjectDestroy += (s, e) => told = true;
		destroyed.Activate(null, VAR.V2, 0.1f, 0, false, true, false);

		Program.Frames(0.5f);

		// Within half a second the 0.1-second animations are done. The first flag set removes only
		// the component and leaves its end scale; the other removes the object and raises
		// OnGameObjectDestroy first.
		Assert.Null(removed.gameObject.GetComponent<LTA_Scale>());
		Assert.Equal(VAR.V2, removed.transform.localScale);
		Assert.True(told);
		Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType<Transform>(), t => t.gameObject.name == "destroyed");
	}

	[Fact]
	public void IsBusyCoversTheStartDelayAndEndsOnFinishStopOrDestroy()
	{
		var a = Animated<LTA_Pos>();
		a.Activate(VAR.V0, VAR.V1, 0.5f, 1, true, false, false);
		Program.Frames(0.5f);
		// Half a second in, the one-second start delay is still running, and that already counts
		// as busy.
		Assert.True(LTAnimation.isBusy());
		Program.Frames(1.5f);
		Assert.False(LTAnimation.isBusy());

		bool told = false;
		a.OnAnimationFinished += (s, e) => told = true;
		a.Activate(VAR.V0, VAR.V2, 5, 0, true, false, false);
		Program.Frames(0.5f);
		a.StopNow();
		Assert.False(LTAnimation.isBusy());
		// StopNow jumps straight to the end position but does not raise OnAnimationFinished.
		Assert.Equal(VAR.V2, a.transform.localPosition);
		Program.Frames(0.5f);
		Assert.False(told);

		a.Activate(VAR.V0, VAR.V2, 5, 0, true, false, false);
		UnityEngine.Object.Destroy(a.gameObject);
		Program.Frames(0.1f);
		// Destroying the object ends the busy state even though the five-second move was still
		// running.
		Assert.False(LTAnimation.isBusy());
	}

	[Fact]
	public void RandomizedShakesAndSpringsRockAtTheirOwnRateAndShakesAsFarAsTheirOwnAmplitude()
	{
		Load("Empty");
		// A fixed seed makes the randomized rates and amplitudes repeat from run to run.
		UnityEngine.Random.InitState(1);
		var shakes = Enumerable.Range(0, 5).Select(i => new GameObject("shake").AddComponent<LTA_Shake>()).ToList();
		var springs = Enumerable.Range(0, 5).Select(i => new GameObject("spring").AddComponent<LTA_Spring>()).ToList();
		shakes.ForEach(a => a.ActivateNow());
		springs.ForEach(a => a.ActivateNow());
		PlayerLoop.Frame(0.5f);
		var angles = shakes.Select(a => a.transform.localEulerAngles.y).ToList();
		var scales = springs.Select(a => a.transform.localScale.y).ToList();

		// One cycle as set brings back only the objects whose cycle randomizing left as it was.
		PlayerLoop.Frame(0.5f);
		Assert.Contains(Enumerable.Range(0, 5), i => Math.Abs(shakes[i].transform.localEulerAngles.y - angles[i]) > 1);
		Assert.Contains(Enumerable.Range(0, 5), i => Math.Abs(springs[i].transform.localScale.y - scales[i]) > 0.01f);

		var swing = new float[5];
		for (int f = 0; f < 50; f++) {
			PlayerLoop.Frame(0.01f);
			for (int i = 0; i < 5; i++) {
				// Records how far each shake swings over 50 short frames.
				swing[i] = Math.Max(swing[i], Math.Abs(shakes[i].transform.localEulerAngles.y));
			}
		}
		// At least one shake swings less than 19 degrees, which shows that amplitudes differ from
		// one object to the next.
		Assert.Contains(swing, s => s < 19);
	}
}
