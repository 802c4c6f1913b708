/*
 * Gives every test a fresh data folder and its own captured console, plus helpers that load
 * scenes, start a level, reach the board engine and tray, and read boards back from printed
 * screens. Tests run one at a time because the player loop, the environment variable and the
 * console are shared across the process.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test gets its own data folder, and the output of the sound and ads stand-ins.
/// </summary>
public abstract class GameTest
{
	protected readonly StringWriter output = new StringWriter();

	protected GameTest()
	{
		// A new folder per test keeps saved settings from leaking between tests; it has to be set
		// before PlayerState.Load reads from it.
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString()));
		PlayerState.Load();
		Console.SetOut(output);
	}

	protected static TheGameController game {
		get { return Scenes.game; }
	}

	protected static void Load(string scene)
	{
		Scenes.Register();
		// Frame(0) keeps the clock still and builds and wakes the scene at the frame's end, so the
		// scene's Start calls run only on the next frame.
		PlayerLoop.Register("Empty", () => { });
		SceneManager.LoadScene(scene);
		PlayerLoop.Frame(0);
	}

	protected static void StartGame(int level)
	{
		// PlayerState is reloaded so that it picks up the level just written.
		PlayerPrefs.SetInt("current", level);
		PlayerState.Load();
		Program.Begin("GameScene", 1);
	}

	protected static Grid0Engine Engine()
	{
		return (Grid0Engine)typeof(TheGameController).GetField("ge", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(game);
	}

	protected static PieceController[] Tray()
	{
		return UnityEngine.Object.FindObjectsOfType<PieceController>().OrderBy(p => p.index).ToArray();
	}

	/// <summary>
	/// Deals a known piece type into the tray, the way newPiece does.
	/// </summary>
	protected static void SetPiece(int index, int type, byte special = 0)
	{
		var p = Tray().First(t => t.index == index);
		p.setPiece(Engine(), type, index, special, p.transform.localPosition);
	}

	protected static void Fill(Func<int, int, bool> where)
	{
		for (short x = 0; x < 10; x++) {
			for (short y = 0; y < 10; y++) {
				if (where(x, y)) {
					Engine().tryAddPiece(new[] { new Brick(1, 0, 0, 0) }, x, y);
				}
			}
		}
	}

	/// <summary>
	/// The which-th board printed in text, as [x, y].
	/// </summary>
	protected static char[,] Board(string text, int which = 0)
	{
		// A board row reads like "3 . . # . . . . . . .": the leading digit is y, and the cell for
		// x sits at column 2 + 2x, so that row sets [2, 3] to '#'. Cells of rows that are not
		// found stay '\0'.
		var lines = text.Split('\n').Where(l => Regex.IsMatch(l, @"^\d( \S){10}$")).Skip(which * 10).Take(10).ToList();
		var board = new char[10, 10];
		foreach (var l in lines) {
			for (int x = 0; x < 10; x++) {
				board[x, l[0] - '0'] = l[2 + 2 * x];
			}
		}
		return board;
	}

	protected static int Count(char[,] board, Func<char, bool> what)
	{
		return board.Cast<char>().Count(what);
	}
}
