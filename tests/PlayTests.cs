using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The game as it is played, through the scenes that the start builds and its typed commands.
/// </summary>
public class PlayTests : GameTest
{
	[Fact]
	public void Splash_BricksFallAndBounceTheTitleFadesInTheSubtitleBlinks()
	{
		Load("SplashScene");
		Program.Frames(0.5f);
		var s = Scenes.splash;
		// After half a second the bricks are still up at 18 and the title is fully transparent;
		// once everything settles they rest at 2 and the title is opaque.
		Assert.All(s.bricks, b => Assert.Equal(18, b.transform.localPosition.y));
		Assert.Equal(0, s.Title.GetComponent<Renderer>().material.color.a);

		Program.Settle();
		Assert.All(s.bricks, b => Assert.Equal(2, b.transform.localPosition.y, 3));
		Assert.Equal(1, s.Title.GetComponent<Renderer>().material.color.a, 3);
		Assert.False(s.subtitle.GetComponent<LTA_MatBlink>().finished);
		// The terrain's child count has to fall between one and three times 40 * 58.
		Assert.InRange(Scenes.terrain.transform.Cast<Transform>().Count(), 40 * 58, 3 * 40 * 58);
	}

	[Fact]
	public void Tap_LoadsTheGameScene()
	{
		Program.Begin("SplashScene", 1);

		// The data folder is fresh, so the tap opens level 1.
		Assert.Contains("LEVEL 1", Program.Run("tap"));
		Assert.Equal("GameScene", Scenes.current);
	}

	[Fact]
	public void Intro_ShowsTheLevelAndOneMonsterGroupDashesInAndOutThenTheBoardIsBuilt()
	{
		PlayerPrefs.SetInt("current", 2);
		PlayerState.Load();
		Load("GameScene");
		Program.Frames(1);
		var start = game.sceneStart;
		Assert.Equal("LEVEL 2", start.levelText.text);
		Assert.Single(start.monsterGroups, g => g.activeSelf);
		Assert.Equal(0, start.transform.localPosition.x, 3);
		// The field has no cells until the intro leaves; afterwards it holds 100, one for each
		// cell of the 10 by 10 board.
		Assert.Empty(game.field.transform.Cast<Transform>());

		Program.Settle();
		Assert.Equal(-14, start.transform.localPosition.x, 3);
		Assert.Equal(100, game.field.transform.Cast<Transform>().Count());
	}

	[Fact]
	public void Board_Level1HasItsSlotByHandTheTipAndTheBanner()
	{
		StartGame(1);
		var screen = Program.Screen();

		var board = Board(screen);
		Assert.Equal('2', board[5, 5]);
		// The digit is the slot's creature kind, and every other cell is empty. Kind k shows as
		// goal letter 'A' + k - 1, so kind 2 shows as B.
		Assert.Equal(99, Count(board, c => c == '.'));
		Assert.Contains("goals: B\n", screen);
		Assert.Equal("LEVEL 1", game.levelText.text);
		Assert.Contains("TIP", screen);
		Assert.Contains("banner-ad-unit loaded at Bottom", output.ToString());
		Assert.Contains("banner-ad-unit shown", output.ToString());
	}

	[Fact]
	public void Board_OtherLevelsAreRandomWithTheirGoalsRoundRobin()
	{
		StartGame(7);
		var screen = Program.Screen();

		var slots = Board(screen).Cast<char>().Where(char.IsDigit).Select(c => c - '0').ToList();
		Assert.Equal(7, slots.Count);
		var counts = Enumerable.Range(1, 4).Select(k => slots.Count(s => s == k)).ToArray();
		// Goals are listed round-robin by kind. With counts {3, 1, 2, 1}, round 0 gives A B C D,
		// round 1 gives A C and round 2 gives A, so the line reads "A B C D A C A". Seven rounds
		// cover every case, because seven slots cap each count.
		var expected = Enumerable.Range(0, 7).SelectMany(round => Enumerable.Range(1, 4).Where(k => counts[k - 1] > round)).Select(k => (char)('A' + k - 1));
		Assert.Contains("goals: " + string.Join(" ", expected) + "\n", screen);
		Assert.DoesNotContain("TIP", screen);
	}

	[Fact]
	public void Deal_ThreePiecesSlideIntoTheTrayWithCreaturesOfTheBoardAndRock()
	{
		StartGame(3);
		var kinds = Engine().grid.specialSlots;

		var tray = Tray();
		Assert.Equal(new[] { 0, 1, 2 }, tray.Select(p => p.index));
		// The three pieces sit at x = -4, 0 and 4. Each carries at most one creature, and that
		// creature is always a kind found on the board.
		Assert.Equal(new[] { -4f, 0f, 4f }, tray.Select(p => p.transform.localPosition.x));
		Assert.All(tray, p => Assert.Equal(-7, p.transform.localPosition.y, 3));
		Assert.All(tray, p => Assert.InRange(p.piece.bricks.Count(b => b.special > 0), 0, 1));
		Assert.All(tray.SelectMany(p => p.piece.bricks).Where(b => b.special > 0), b => Assert.Contains(b.special, kinds));
		Assert.All(tray, p => Assert.False(p.GetComponent<LTA_Shake>().finished));
	}

	[Fact]
	public void Drag_LightsTheCellsWhereThePieceWouldLand()
	{
		StartGame(1);
		// On level 1, input is held until the tip has been tapped away.
		Program.Run("tip");
		SetPiece(0, 9);

		var held = Board(Program.Run("drag 0 3 4"));

		// Type 9 is expected to cover a 2 by 2 block whose corner is at the drag cell, so cells
		// (3, 4) to (4, 5) light up.
		Assert.Equal(4, Count(held, c => c == '+'));
		Assert.True(new[] { held[3, 4], held[4, 4], held[3, 5], held[4, 5] }.All(c => c == '+'));
	}

	[Fact]
	public void Drop_FillsTheCellsLetsACreatureOffItsSlotVanishAndPlaysTheSound()
	{
		StartGame(1);
		Program.Run("tip");
		PlayerState.Value.mute = false;
		SetPiece(0, 3, 2);

		// The second board in the output is the one after the drop.
		var board = Board(Program.Run("drag 0 0 0"), 1);

		Assert.Equal(3, Count(board, c => c == '#'));
		Assert.True(board[0, 0] == '#' && board[0, 1] == '#' && board[1, 0] == '#');
		Assert.DoesNotContain(Tray(), p => p.index == 0);
		Assert.Contains("[sound] drop sound", output.ToString());
	}

	[Fact]
	public void Drop_WhereThePieceDoesNotFitSendsItBackToTheTray()
	{
		StartGame(2);
		SetPiece(0, 9);
		// The brick at (4, 5) lies under the square's cells, so the drop is refused. The piece
		// then goes back to its tray place at (-4, -7) with no parent.
		Fill((x, y) => x == 4 && y == 5);

		var board = Board(Program.Run("drag 0 3 4"), 1);

		Assert.Equal(1, Count(board, c => c == '#'));
		var piece = Tray().First();
		Assert.Null(piece.transform.parent);
		Assert.Equal(-4, piece.transform.localPosition.x, 3);
		Assert.Equal(-7, piece.transform.localPosition.y, 3);
	}

	[Fact]
	public void Clear_AFullLineClearsInAWaveAndScores()
	{
		StartGame(1);
		Program.Run("tip");
		PlayerState.Value.mute = false;
		// Nine bricks from Fill, one from the piece at (0, 0) and ten for the full row give 9 + 1
		// + 10 = 20.
		Fill((x, y) => y == 0 && x > 0);
		SetPiece(0, 0);

		var board = Board(Program.Run("drag 0 0 0"), 1);

		Assert.Equal(0, Count(board, c => c == '#'));
		Assert.Equal(20, Engine().score);
		Assert.Contains("[sound] clear line sound", output.ToString());
	}

	[Fact]
	public void Clear_ACreatureOnItsSlotRemovesOneGoalAndTheRestCloseUp()
	{
		StartGame(4);
		var grid = Engine().grid;
		int sx = 0, sy = 0;
		// Walks the cells row by row: x wraps from 9 to 0 and moves y on, until it reaches the
		// first special slot.
		while (!grid[sx, sy].isSpecialSlot) {
			sx = (sx + 1) % 10;
			sy += sx == 0 ? 1 : 0;
		}
		var kind = grid[sx, sy].slot;
		// Filling the rest of column sx lets the matching creature, dropped on the slot, complete
		// the column.
		Fill((x, y) => x == sx && y != sy);
		SetPiece(0, 0, kind);

		var screen = Program.Run("drag 0 " + sx + " " + sy);

		Assert.Equal('.', Board(screen, 1)[sx, sy]);
		var left = grid.specialSlots.Select(k => (char)('A' + k - 1)).OrderBy(c => c);
		var goals = game.goal.targetContainer.transform.Cast<Transform>().OrderBy(t => t.localPosition.x).ToList();
		Assert.Equal(left, goals.Select(t => t.GetComponent<SpriteRenderer>().sprite.name.Last()).Select(c => (char)('A' + c - '1')).OrderBy(c => c));
		// Level 4 starts with four goals, so three are left, and they close up to x = 0, 1 and 2.
		// A goal sprite's name ends in the kind's digit, which is mapped to its letter for the
		// comparison.
		Assert.Equal(new[] { 0f, 1f, 2f }, goals.Select(t => t.localPosition.x));
	}

	[Fact]
	public void Win_SavesProgressAndStartsTheNextLevel()
	{
		StartGame(1);
		Program.Run("tip");
		// The creature of kind 2 completes column 5 on level 1's only slot, which finishes the
		// level.
		Fill((x, y) => x == 5 && y != 5);
		SetPiece(0, 0, 2);

		var screen = Program.Run("drag 0 5 5");

		Assert.Equal(1, PlayerState.Value.finishedLevel);
		Assert.Equal(2, PlayerPrefs.GetInt("current"));
		Assert.Contains("LEVEL 2", screen);
		// Level 2's new board has two slots.
		Assert.Equal(2, Count(Board(screen, 1), char.IsDigit));
	}

	[Fact]
	public void GameOver_OpensTheMenuAndPlayRestartsTheLevel()
	{
		StartGame(2);
		// A checkerboard of bricks, with each tray piece set to type 18, is expected to leave no
		// move, so the game over menu opens.
		Fill((x, y) => (x + y) % 2 == 0);
		for (int i = 0; i < 3; i++) {
			SetPiece(i, 18);
		}

		Assert.Contains("MENU: GAME OVER", Program.Run("wait 0.5"));

		var screen = Program.Run("play");
		Assert.Contains("LEVEL 2", screen);
		Assert.Equal(0, Count(Board(screen), c => c == '#'));
		Assert.DoesNotContain("MENU", screen);
	}

	[Fact]
	public void Menu_PlayClosesSoundIsSavedTheLevelListStartsALevelAndHomeLeaves()
	{
		// "finished" is set before StartGame reloads PlayerState, so the level list reaches level
		// 8.
		PlayerPrefs.SetInt("finished", 7);
		StartGame(2);

		Assert.Contains("sound off | level list 1-8 (2)", Program.Run("menu"));
		Assert.DoesNotContain("MENU", Program.Run("play"));
		Program.Run("menu");
		Assert.Contains("sound on", Program.Run("sound"));
		// Sound starts off; the toggle is saved right away as mute = 0.
		Assert.Equal(0, PlayerPrefs.GetInt("mute"));
		Assert.Contains("LEVEL 8", Program.Run("level 8"));
		Program.Run("menu");
		Program.Run("home");
		Assert.Equal("SplashScene", Scenes.current);
		Assert.Contains("banner-ad-unit destroyed", output.ToString());
	}

	[Fact]
	public void Eye_HidesTheBricksWhileHeld()
	{
		StartGame(2);
		Fill((x, y) => x == 0 && y == 0);

		// The board is hidden only on the screen that the eye command prints; the next screen
		// shows the brick again.
		Assert.NotEqual('#', Board(Program.Run("eye"))[0, 0]);
		Assert.Equal('#', Board(Program.Screen())[0, 0]);
	}

	[Fact]
	public void Tip_HoldsInputUntilItIsTapped()
	{
		StartGame(1);

		Assert.Contains("takes no tap", Program.Run("menu"));
		Assert.Contains("tap it first", Program.Run("drag 0 0 0"));
		Assert.DoesNotContain("TIP", Program.Run("tip"));
		Assert.Contains("MENU", Program.Run("menu"));
	}

	[Fact]
	public void Goals_MoreThanEightShowACounterThatPopsWhenItChanges()
	{
		StartGame(10);
		// Ten goals are more than eight, so a counter is shown in place of the icons.
		Assert.Contains("goals: goal icon x 10", Program.Screen());

		game.goal.removeTarget(Engine().grid.specialSlots[0]);
		Program.Frames(0.1f);
		Assert.Equal("9", game.goal.counterText.text);
		// A new LTA_Scale on the counter is what makes it pop.
		Assert.NotNull(game.goal.counterText.GetComponent<LTA_Scale>());
	}

	[Fact]
	public void Progress_FinishedAndCurrentLevelAndMuteSurviveARestart()
	{
		PlayerState.Value.finishedLevel = 4;
		PlayerState.Value.currentLevel = 5;
		PlayerState.Value.mute = false;
		PlayerState.Save();
		// Clearing Value forces Load to read the settings back from disk.
		PlayerState.Value = null;

		PlayerState.Load();
		Program.Begin("GameScene", 1);

		Assert.Equal(4, PlayerState.Value.finishedLevel);
		Assert.False(PlayerState.Value.mute);
		Assert.Contains("LEVEL 5", Program.Screen());
	}

	[Fact]
	public void Sample_LoadsCountsAndSavesTheUndoTokens()
	{
		// The player is a static shared between tests, so it is reset here.
		GarnoroSaveLoad.player = new Player();
		Program.Begin("SampleScene", 1);
		Program.Begin("SampleScene", 1);

		var log = output.ToString();
		Assert.Contains("GarnoroSaveLoad.player.showAds: yes", log);
		Assert.Contains("GarnoroSaveLoad.player.undoTokens: 3", log);
		// The logged count goes up by one at each start, and the file holds one more than the last
		// count logged.
		Assert.Contains("GarnoroSaveLoad.player.undoTokens: 4", log);
		Assert.Contains("\"undoTokens\":5", File.ReadAllText(Application.persistentDataPath + "/1010.da"));
	}

	[Fact]
	public void Sample_AnUnreadableSaveFileKeepsThePlayerData()
	{
		GarnoroSaveLoad.player = new Player() { undoTokens = 7 };
		File.WriteAllText(Application.persistentDataPath + "/1010.da", "not a save");

		// Load on an unreadable file leaves the player already in memory untouched.
		GarnoroSaveLoad.Load();

		Assert.Equal(7, GarnoroSaveLoad.player.undoTokens);
	}
}
