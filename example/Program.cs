/*
 * Runs the game as a text console. Main takes a scene name and an optional seed from the
 * arguments. Begin builds and settles that scene, then each typed line goes to Run. Run refuses a
 * command the current screen cannot take, calls the handler that a tap, drag or click would reach,
 * and waits for animations with Settle. Screen and Board then draw what the built objects show,
 * reading sprite names, tags, active flags and positions rather than the game's data, so a
 * maintainer changing those names in the scene builders must change the readers here too.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The start: does the engine's part, loading the scenes and running frames, and turns typed
/// commands into the player's taps and drags.
/// </summary>
public static class Program
{
	/// <summary>
	/// Each PlayerLoop.Frame call advances this fixed step, so Frames(1) runs about 30 frames.
	/// </summary>
	const float frame = 1f / 30;

	public static void Main(string[] args)
	{
		// The first argument that is not all digits is the scene: "GameScene 42" gives GameScene
		// with seed 42, and "7" alone gives SplashScene with seed 7.
		var scene = args.FirstOrDefault(a => !a.All(char.IsDigit)) ?? "SplashScene";
		if (!new[] { "SplashScene", "GameScene", "SampleScene" }.Contains(scene)) {
			Console.WriteLine("usage: [SplashScene|GameScene|SampleScene] [seed]");
			return;
		}
		// With no number, the seed is -1, and Begin then leaves the generator unseeded.
		Begin(scene, args.Where(a => a.All(char.IsDigit)).Select(int.Parse).FirstOrDefault(-1));
		Console.WriteLine(Screen());
		Console.WriteLine("commands: tap, drag P X Y, menu, play, home, sound, level N, eye, tip, wait S, quit");
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit") {
			// Echoing piped input keeps each command next to its output in a transcript.
			if (Console.IsInputRedirected) {
				Console.WriteLine("> " + line);
			}
			Console.WriteLine(Run(line));
		}
	}

	public static void Begin(string scene, int seed)
	{
		if (seed >= 0) {
			UnityEngine.Random.InitState(seed);
		}
		Scenes.Register();
		UnityEngine.SceneManagement.SceneManager.LoadScene(scene);
		// Settling first lets the opening animations finish before the first screen is printed.
		Settle();
	}

	public static void Frames(float seconds)
	{
		for (float t = 0; t < seconds; t += frame) {
			PlayerLoop.Frame(frame);
		}
	}

	/// <summary>
	/// Runs frames until no animation has been busy for 0.6 s, or for 10 s at most.
	/// </summary>
	public static void Settle()
	{
		float quiet = 0;
		// Example: if animations stay busy until t = 1.0, quiet then grows by one frame at a time
		// and the loop stops near t = 1.6. Only animations started with busyWhenRunning count.
		for (float t = 0; t < 10 && quiet < 0.6f; t += frame) {
			PlayerLoop.Frame(frame);
			quiet = LTAnimation.isBusy() ? 0 : quiet + frame;
		}
	}

	static bool MenuOpen {
		get {
			var menu = Scenes.game.menu;
			// A menu that is active but whose background alpha is 0.5 or less counts as closed.
			// The scene builds the background at 0.8.
			return menu.gameObject.activeSelf && menu.bg.GetComponent<SpriteRenderer>().color.a > 0.5f;
		}
	}

	public static string Run(string line)
	{
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) {
			return Screen();
		}
		// game stays null outside GameScene, so every command that uses it is refused on the next
		// line before the switch can dereference it.
		var game = Scenes.current == "GameScene" ? Scenes.game : null;
		if (game == null && new[] { "drag", "menu", "play", "home", "sound", "level", "eye", "tip" }.Contains(words[0])) {
			return words[0] + " is for the game screen";
		}
		switch (words[0]) {
		case "tap":
			if (Scenes.current != "SplashScene") {
				return "there is no splash screen to tap";
			}
			Scenes.splash.gameObject.SendMessage("OnMouseDown");
			break;
		case "drag":
			int p, x, y;
			if (words.Length != 4 || !int.TryParse(words[1], out p) || !int.TryParse(words[2], out x) || !int.TryParse(words[3], out y)) {
				return "drag P X Y: a tray piece 0-2 and a board cell";
			}
			if (game.tip.gameObject.activeSelf) {
				return "the tip covers the pieces: tap it first";
			}
			// FindObjectsOfType searches only active objects, so the inactive piece template is
			// never matched.
			var piece = UnityEngine.Object.FindObjectsOfType<PieceController>().FirstOrDefault(c => c.index == p);
			if (piece == null || !piece.enabled) {
				return piece == null ? "there is no piece " + p + " in the tray" : "the pieces take no drag now";
			}
			return Drag(piece, x, y);
		case "menu":
			if (!game.menuButton.enabled) {
				return "the menu button takes no tap now";
			}
			game.OnMenuClick();
			break;
		case "play":
		case "home":
		case "sound":
		case "level":
			if (!MenuOpen) {
				return "the menu is not open";
			}
			if (words[0] == "play") {
				game.menu.OnPlayClick();
			} else if (words[0] == "home") {
				game.menu.OnHomeClick();
			} else if (words[0] == "sound") {
				game.menu.OnSoundClick();
			} else {
				int n;
				var list = game.menu.levelButton.levelDropDown;
				if (words.Length != 2 || !int.TryParse(words[1], out n) || n < 1 || n > list.options.Count) {
					return "the level list offers 1 to " + list.options.Count;
				}
				// The command counts levels from 1 but the list from 0: "level 3" sets value 2.
				list.value = n - 1;
				game.menu.OnLevelButtonClick();
			}
			break;
		case "eye":
			if (!game.eyeButton.enabled) {
				return "the eye button takes no tap now";
			}
			// Board runs between press and release, so the returned picture is the board while the
			// eye is held. No Settle follows.
			game.OnEyeDown();
			var hidden = Board();
			game.OnEyeUp();
			return hidden;
		case "tip":
			if (!game.tip.gameObject.activeSelf) {
				return "there is no tip to tap";
			}
			game.tip.gameObject.SendMessage("OnMouseDown");
			break;
		case "wait":
			float s;
			if (words.Length != 2 || !float.TryParse(words[1], out s)) {
				return "wait S: seconds";
			}
			// The screen comes back without Settle, so animations may be caught part way.
			Frames(s);
			return Screen();
		default:
			return "unknown command: " + words[0];
		}
		Settle();
		return Screen();
	}

	/// <summary>
	/// Presses the piece, moves it so that its lowest-left cell is over cell (x, y), and lets go.
	/// </summary>
	static string Drag(PieceController piece, int x, int y)
	{
		var camera = Camera.main.transform.position;
		var field = Scenes.game.field.transform.localPosition;
		// Camera.ScreenToWorldPoint adds the camera position back, so a world point minus the
		// camera gives its screen point.
		Input.mousePosition = piece.transform.position - camera;
		piece.gameObject.SendMessage("OnMouseDown");
		// Example with the camera at x 0, y 0 and the field at (-5, -3): a piece 2 wide and 1 high
		// dropped at cell (3, 4) gets mouse x = 3 + 1 - 5 = -1 and y = 4 + 0.5 - 2 - 3 = -0.5.
		Input.mousePosition = new Vector3(x + piece.piece.w / 2f + field.x - camera.x, y + piece.piece.h / 2f - 2 + field.y - camera.y);
		piece.gameObject.SendMessage("OnMouseDrag");
		// Taken before release, this picture shows the highlighted cells where the piece would
		// land.
		var held = Board();
		piece.gameObject.SendMessage("OnMouseUp");
		Settle();
		// A piece destroyed on release equals null, which is taken to mean it was placed. A piece
		// still present went back.
		return held + (piece == null ? "\n" : "\nthe piece does not fit there: it went back to the tray\n") + Screen();
	}

	static char Letter(string sprite)
	{
		// The sprite name's last digit 1-4 becomes A-D: "creature3" gives 'C'.
		return (char)('A' + sprite.Last() - '1');
	}

	public static string Screen()
	{
		if (Scenes.current == "SplashScene") {
			var s = Scenes.splash;
			return "splash: brick heights " + string.Join(" ", s.bricks.Select(b => b.transform.localPosition.y.ToString("0.0")))
				+ ", title alpha " + s.Title.GetComponent<Renderer>().material.color.a.ToString("0.00")
				+ ", subtitle alpha " + s.subtitle.GetComponent<Renderer>().material.color.a.ToString("0.00")
				+ ", terrain cubes " + Scenes.terrain.transform.Cast<Transform>().Count(t => t.gameObject.activeSelf)
				+ "\n(tap to play)";
		}
		if (Scenes.current == "SampleScene") {
			return "1010.da: " + File.ReadAllText(Application.persistentDataPath + "/1010.da");
		}
		var g = Scenes.game;
		var sb = new StringBuilder();
		sb.AppendLine(g.levelText.text);
		if (g.goal.counterText.gameObject.activeSelf) {
			sb.AppendLine("goals: " + g.goal.icon.name + " x " + g.goal.counterText.text);
		} else {
			// Without a counter, the goal targets are listed left to right by their x position as
			// creature letters.
			sb.AppendLine("goals: " + string.Join(" ", g.goal.targetContainer.transform.Cast<Transform>().OrderBy(t => t.localPosition.x).Select(t => Letter(t.GetComponent<SpriteRenderer>().sprite.name))));
		}
		sb.AppendLine(Board());
		var pieces = UnityEngine.Object.FindObjectsOfType<PieceController>().Where(p => p.piece != null).OrderBy(p => p.index).ToArray();
		// Each tray column is 8 characters wide, matching the 8 cells drawn per piece in the rows
		// below.
		sb.AppendLine("tray: " + string.Join("", pieces.Select(p => ("piece " + p.index).PadRight(8))).TrimEnd());
		// Rows go from the tallest piece's top down to offsetY 0, so bricks appear as they stand.
		// An empty tray gives no rows.
		for (int row = pieces.Select(p => p.piece.h).DefaultIfEmpty(0).Max() - 1; row >= 0; row--) {
			sb.AppendLine("      " + string.Join("", pieces.Select(p => new string(Enumerable.Range(0, 8).Select(x => {
				var b = p.piece.bricks.FirstOrDefault(k => k.offsetX == x && k.offsetY == row);
				return b == null ? ' ' : b.special > 0 ? (char)('A' + b.special - 1) : '#';
			}).ToArray()))).TrimEnd());
		}
		if (g.tip.gameObject.activeSelf) {
			sb.AppendLine("TIP (tap it; the pieces wait)");
		}
		if (MenuOpen) {
			var list = g.menu.levelButton.levelDropDown;
			sb.AppendLine("MENU" + (g.menu.showingGameOver ? ": GAME OVER" : "") + " | home | play | sound " + (g.menu.soundButton.enableSound ? "on" : "off")
				+ " | level list 1-" + list.options.Count + " (" + (list.value + 1) + ")");
		}
		return sb.ToString().TrimEnd();
	}

	/// <summary>
	/// Row 9 at the top: . a plain slot, 1-4 a special slot, # a brick, A-D a creature on a brick,
	/// + a lit cell.
	/// </summary>
	static string Board()
	{
		var cells = new char[10, 10];
		var any = false;
		foreach (Transform slot in Scenes.game.field.transform) {
			var sr = slot.GetComponent<SpriteRenderer>();
			// Children of the field without a SpriteRenderer are not slots and are passed over.
			if (sr == null) {
				continue;
			}
			any = true;
			// A special slot shows its sprite name's last character: "special3" gives '3'.
			var c = sr.sprite.name == "slot" ? '.' : sr.sprite.name.Last();
			// Children are read in order and a later match overwrites an earlier one. An inactive
			// brick counts as empty.
			foreach (Transform t in slot) {
				var creature = t.GetComponentsInChildren<Transform>().FirstOrDefault(k => k.tag == "SPECIAL");
				if (t.tag == "HIGHLIGHT") {
					c = '+';
				} else if (t.tag == "BRICK" && t.gameObject.activeSelf) {
					c = creature == null ? '#' : Letter(creature.GetComponent<SpriteRenderer>().sprite.name);
				}
			}
			// Slot local positions within the field are floored to the cell index, with x first.
			cells[(int)Math.Floor(slot.localPosition.x), (int)Math.Floor(slot.localPosition.y)] = c;
		}
		if (!any) {
			return "(no board)";
		}
		var sb = new StringBuilder();
		// Row 9 is printed first, so y grows upward as on screen.
		for (int y = 9; y >= 0; y--) {
			sb.AppendLine(y + " " + string.Join(" ", Enumerable.Range(0, 10).Select(x => cells[x, y])));
		}
		return sb.Append("  0 1 2 3 4 5 6 7 8 9").ToString();
	}
}
