/*
 * Register ties each scene name to a builder. Each builder sets current and stores its main
 * controller in a static field, which Program reads. Templates such as bricks, pieces, slots and
 * creatures are built inactive and handed to the controllers that clone them. The positions, tags
 * and sprite names chosen here are the ones Program's Drag, Board and Screen depend on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each scene's objects in code, as the scene files would hold them, with blank named
/// sprites for the art.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Set by whichever builder ran last. The controller fields keep objects from earlier scenes
	/// until overwritten.
	/// </summary>
	public static string current;
	public static SplashController splash;
	public static TerrainController terrain;
	public static TheGameController game;

	public static void Register()
	{
		PlayerLoop.Register("SplashScene", BuildSplash);
		PlayerLoop.Register("GameScene", BuildGame);
		PlayerLoop.Register("SampleScene", BuildSample);
	}

	static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = "Untagged", bool active = true)
	{
		// activeSelf is set directly rather than through SetActive, so no Awake runs here.
		var go = new GameObject(name) { tag = tag, activeSelf = active };
		if (parent != null) {
			go.transform.SetParent(parent.transform);
		}
		// The position must be set after SetParent, which rewrites localPosition to keep the world
		// point: under a parent at (2, 3), a new object's local position becomes (-2, -3).
		go.transform.localPosition = new Vector3(x, y);
		return go;
	}

	static SpriteRenderer Sprite(GameObject go, string sprite)
	{
		var sr = go.AddComponent<SpriteRenderer>();
		// Each sprite is a fresh blank one carrying only a name, and Program draws the board from
		// those names.
		sr.sprite = new Sprite { name = sprite };
		return sr;
	}

	static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	static void Camera()
	{
		// The MainCamera tag is what Camera.main searches for.
		var camera = Make("Main Camera", null, 0, 0, "MainCamera");
		camera.transform.localPosition = new Vector3(0, 0, -10);
		Add<Camera>(camera);
	}

	static GameObject Label(string name, GameObject parent, float y, string text)
	{
		var go = Make(name, parent, 0, y);
		Add<TextMesh>(go).text = text;
		Add<Renderer>(go).sharedMaterial.color = VAR.White;
		return go;
	}

	static void BuildSplash()
	{
		current = "SplashScene";
		Camera();
		var root = Make("splash");
		Add<BoxCollider>(root);
		splash = Add<SplashController>(root);
		splash.bricks = Enumerable.Range(0, 4).Select(i => {
			// i * 2 - 3 places the four bricks at x -3, -1, 1 and 3.
			var b = Make("splash brick " + i, root, i * 2 - 3, 2);
			Add<Renderer>(b);
			return b;
		}).ToArray();
		splash.Title = Label("title", root, 5, "BLOCK PUZZLE");
		splash.subtitle = Label("subtitle", root, -2, "tap to play");

		var t = Make("terrain", null, 0, -8);
		terrain = Add<TerrainController>(t);
		terrain.cube = Make("cube", t, 0, 0, "Untagged", false);
		Add<Renderer>(terrain.cube);
		terrain.mats = new[] { "grass", "dirt", "stone" }.Select(n => new Material { name = n, color = VAR.White }).ToArray();
	}

	static void BuildSample()
	{
		current = "SampleScene";
		var sample = Add<Sample>(Make("sample"));
		sample.purchaser = Add<GarnoroPuchaser>(Make("purchaser"));
	}

	static LTA_MoveTo Button(GameObject go)
	{
		Sprite(go, go.name);
		return Add<LTA_MoveTo>(go);
	}

	static void BuildGame()
	{
		current = "GameScene";
		Camera();
		var creatures = Enumerable.Range(1, 4).Select(k => {
			// The SPECIAL tag is how Board finds a creature under a brick. The brick template and
			// the goal share these templates.
			var c = Make("creature" + k, null, 0, 0, "SPECIAL", false);
			Sprite(c, "creature" + k);
			return c;
		}).ToArray();

		var g = Make("game");
		game = Add<TheGameController>(g);

		var brick = Make("brick", null, 0, 0, "BRICK", false);
		Sprite(brick, "brick");
		game.brickTemplate = Add<BrickController>(brick);
		// BrickController indexes this array by colour minus 1, so colours run from 1 to 9.
		game.brickTemplate.colorSprites = Enumerable.Range(1, 9).Select(i => new Sprite { name = "brick" + i }).ToArray();
		game.brickTemplate.creaturesTemplate = creatures;

		var piece = Make("piece", null, 0, 0, "Untagged", false);
		piece.transform.localScale = new Vector3(0.6f, 0.6f, 1);
		game.pieceTemplate = Add<PieceController>(piece);
		game.pieceTemplate.brickTemplate = game.brickTemplate;
		// The piece's shake is not busy, so Settle does not wait for it.
		Add<LTA_Shake>(piece).busyWhenRunning = false;
		Add<BoxCollider>(piece);

		game.slotTemplate = Make("slot", null, 0, 0, "Untagged", false);
		Sprite(game.slotTemplate, "slot");
		// Board shows any slot child tagged HIGHLIGHT as '+'.
		game.slotHLTemplate = Make("highlight", null, 0, 0, "HIGHLIGHT", false);
		Sprite(game.slotHLTemplate, "highlight");
		game.slotSpecialsTemplate = Enumerable.Range(1, 4).Select(k => {
			var s = Make("special" + k, null, 0, 0, "Untagged", false);
			Sprite(s, "special" + k);
			return s;
		}).ToArray();

		// Drag adds this field offset back when aiming at a cell.
		game.field = Make("field", null, -5, -3);

		var m = Make("menu", null, 0, 0, "Untagged", false);
		game.menu = Add<MenuController>(m);
		game.menu.bg = Make("menu bg", m);
		// 0.8 is above the 0.5 that MenuOpen needs.
		Sprite(game.menu.bg, "menu bg").color = new Color(0, 0, 0, 0.8f);
		game.menu.homeButton = Make("home", m, -3, 0);
		Button(game.menu.homeButton);
		game.menu.playButton = Make("play", m, 3, 0);
		Button(game.menu.playButton);
		var sound = Make("sound", m, -3, -3);
		Button(sound);
		game.menu.soundButton = Add<SoundButtonController>(sound);
		var icon = Make("sound icon", sound);
		Sprite(icon, "speaker");
		game.menu.soundButton.icon = Add<SoundIconController>(icon);
		var waves = Make("sound waves", icon);
		Sprite(waves, "waves");
		game.menu.soundButton.icon.enables = new[] { waves };
		var level = Make("level", m, 0, -6);
		Button(level);
		game.menu.levelButton = Add<LevelButtonController>(level);
		game.menu.levelButton.levelDropDown = Add<Dropdown>(level);
		game.menu.gameOverText = Label("game over", m, 4, "GAME OVER");
		Add<LTA_MoveTo>(game.menu.gameOverText);

		game.levelText = Add<Text>(Make("level text", null, 0, 8));

		var goal = Make("goal", null, -4, 9);
		game.goal = Add<GoalController>(goal);
		game.goal.targetContainer = Make("goal targets", goal);
		game.goal.creaturesTemplate = creatures;
		game.goal.icon = Make("goal icon", goal);
		Sprite(game.goal.icon, "goal icon");
		game.goal.counterCross = Label("goal cross", goal, 0, "x").GetComponent<TextMesh>();
		game.goal.counterText = Label("goal counter", goal, 0, "").GetComponent<TextMesh>();

		var start = Make("scene start");
		game.sceneStart = Add<SceneStartController>(start);
		// The intro counts as busy, so Settle waits for it to finish.
		Add<LTA_DashInOut>(start).busyWhenRunning = true;
		game.sceneStart.curtain = Make("curtain", start);
		Sprite(game.sceneStart.curtain, "curtain").color = VAR.Black;
		Add<LTA_SpriteColor>(game.sceneStart.curtain).ToColor = VAR.Black;
		game.sceneStart.levelText = Add<TextMesh>(Make("intro level text", start, 0, 2));
		var groups = new List<GameObject>();
		for (int i = 0; i < 3; i++) {
			var group = Make("monster group " + i, start, 0, -2);
			for (int k = 1; k <= 4; k++) {
				var monster = Make("monster " + k, group, k * 2 - 5, 0);
				Sprite(monster, "creature" + k);
				// Groups 0 and 2 shake and group 1 springs. Each group holds creatures 1-4 at x
				// -3, -1, 1 and 3.
				if (i % 2 == 0) {
					Add<LTA_Shake>(monster);
				} else {
					Add<LTA_Spring>(monster);
				}
			}
			groups.Add(group);
		}
		game.sceneStart.monsterGroups = groups.ToArray();

		game.menuButton = Add<Button>(Make("menu button", null, 5, 9));
		game.eyeButton = Add<Button>(Make("eye button", null, -5, 9));
		game.dropSound = Add<AudioSource>(Make("drop sound"));
		game.clearLineSound = Add<AudioSource>(Make("clear line sound"));
		var tip = Make("tip", null, 0, 0, "Untagged", false);
		Sprite(tip, "tip");
		Add<BoxCollider>(tip);
		game.tip = Add<TipController>(tip);
	}
}
