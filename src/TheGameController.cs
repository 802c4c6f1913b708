/*
 * Runs one level of a block-placement puzzle, from building the board to a win or a game over. A
 * new game runs in two steps: NewGame_Step1 schedules cleanup of the old board and starts the
 * intro, and the intro's OnSceneDone event calls NewGame_Step2, which builds the engine, goals and
 * slot objects. Update then drives play, refilling the three-piece tray, checking for game over
 * and moving to the next level. Piece events feed drops into Grid0Engine, whose OnFillCells and
 * OnClearBricks events draw bricks and clear animations back into the slots array.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TheGameController : MonoBehaviour {
	public BrickController brickTemplate;
	public PieceController pieceTemplate;
	public GameObject slotTemplate;
	public GameObject slotHLTemplate;
	public GameObject[] slotSpecialsTemplate;
	public GameObject field;
	public MenuController menu;
	public Text levelText;
	public GoalController goal;
	public SceneStartController sceneStart;
	public Button menuButton;
	public Button eyeButton;
	public AudioSource dropSound;
	public AudioSource clearLineSound;
	public TipController tip;

	/// <summary>
	/// Created anew for each level in NewGame_Step2; it is null until the first intro finishes.
	/// </summary>
	private Grid0Engine ge;

	private bool isGameOver;

	/// <summary>
	/// Slot objects stored row-major at y * Level.GRIDCOL + x; entries are null after gameCleanUp.
	/// </summary>
	private GameObject[] slots = new GameObject[100];
	/// <summary>
	/// The three tray pieces; a null entry means that piece has been placed or destroyed.
	/// </summary>
	private PieceController[] pieces = new PieceController[3];

	private bool adShowing = false;
	private AdControl ac = new AdControl();

	private bool eyeDown = false;

	/// <summary>
	/// 1 = cleanup and intro pending, 2 = building the level, 3 = playing, 4 = level won or game
	/// over; Update only acts in stage 3.
	/// </summary>
	private int gameStage = 0;
	/// <summary>
	/// Time at which the scheduled cleanup runs, or -1 when none is pending.
	/// </summary>
	private float gameCleanUpStartAt = -1;

	void Start () {
		menu.OnHome += OnHome;
		menu.OnPlay += OnPlay;
		menu.OnLevelSelect += OnLevelSelect;
		sceneStart.OnSceneDone += (object sender, EventArgs e) => {
			NewGame_Step2 (PlayerState.Value.currentLevel);
		};
		tip.OnClick += Tip_OnClick;
		NewGame_Step1 (false);
	}

	private void Tip_OnClick(object sender, EventArgs e)
	{
		showTip (false);
	}

	/// <summary>
	/// Destroys any banner before leaving the scene.
	/// </summary>
	private void OnHome (object sender, EventArgs e)
	{
		if (adShowing) {
			adShowing = false;
			ac.destoryBanner ();
		}
		SceneManager.LoadScene("SplashScene");
	}

	/// <summary>
	/// Resuming from the menu restarts the current level only if the game had ended.
	/// </summary>
	private void OnPlay (object sender, EventArgs e)
	{
		enableInput (true);
		if (isGameOver) {
			NewGame_Step1 (false);
		}
	}

	private void OnLevelSelect(object sender, MenuController.LevelSelectEventArgs e)
	{
		PlayerState.Value.currentLevel = e.level;
		enableInput (true);
		NewGame_Step1 (false);
	}

	/// <summary>
	/// While held, hides every brick and special so the slots beneath can be seen; input stays off
	/// until release.
	/// </summary>
	public void OnEyeDown()
	{
		if (!eyeButton.enabled) {
			return;
		}
		enableInput (false);
		eyeDown = true;

		foreach (Transform t in field.GetComponentsInChildren<Transform>()) {
			if (t.tag == "BRICK" || t.tag == "SPECIAL") {
				t.gameObject.SetActive (false);
			}
		}
	}

	public void OnEyeUp()
	{
		// Ignores a release whose press was rejected because the eye button was disabled.
		if (!eyeDown) {
			return;
		}
		enableInput (true);
		eyeDown = false;

		// includeInactive must be true, since the bricks hidden by OnEyeDown are inactive and
		// would otherwise be skipped.
		foreach (Transform t in field.GetComponentsInChildren<Transform>(true)) {
			if (t.tag == "BRICK" || t.tag == "SPECIAL") {
				t.gameObject.SetActive (true);
			}
		}
	}

	public void OnMenuClick()
	{
		if (!menuButton.enabled) {
			return;
		}
		openMenu (false);
	}

	private void openMenu(bool showGameOver)
	{
		enableInput (false);
		menu.openMenu (showGameOver);
	}

	// the real work in cleaning up the game is done in gameCleanUp()
	// gameCleanUp(delay) is called to schedule an execution of the real gameCleanUp() after a delay to allow bricks to "blink".
	private void gameCleanUp(float delay)
	{
		gameCleanUpStartAt = UnityEngine.Time.time + delay;
	}
	/// <summary>
	/// Destroys all tray pieces and slot objects, which also takes their child bricks and
	/// highlights with them.
	/// </summary>
	private void gameCleanUp()
	{
		gameCleanUpStartAt = -1;

		for (int i = 0; i < pieces.Length; i++) {
			if (pieces [i] != null) {
				Destroy (pieces [i].gameObject);
				pieces [i] = null;
			}
		}
		for (int y = 0; y < Level.GRIDROW; y++) {
			for (int x = 0; x < Level.GRIDCOL; x++) {
				if (slots [y * Level.GRIDCOL + x] != null) {
					Destroy (slots [y * Level.GRIDCOL + x]);
				}
				slots [y * Level.GRIDCOL + x] = null;
			}
		}
	}

	/// <summary>
	/// Destroys any current banner first, so requesting a new one leaves just one on screen.
	/// </summary>
	private void showAd()
	{
		if (adShowing) {
			adShowing = false;
			ac.destoryBanner ();
		}
		ac.requestBanner();
		ac.showBanner ();
		adShowing = true;
	}

	private void NewGame_Step1(bool fadeIn)
	{
		gameStage = 1;

		// Cleanup waits one second so bricks from the last clear can finish blinking before the
		// board is removed.
		gameCleanUp (1.0f);
		sceneStart.activate(PlayerState.Value.currentLevel, fadeIn);

		isGameOver = false;
	}

	private void NewGame_Step2(int level)
	{
		gameStage = 2;

		showAd ();
		// The tip is shown only on level 1, and input stays off until it is clicked away.
		showTip (level == 1);
		
		ge = new Grid0Engine ();
		ge.OnFillCells += OnFillCells;
		ge.OnClearBricks += OnClearBricks;
		ge.Init (level);
		levelText.text = "LEVEL " + level;

		// Interleaves goal targets by special type, taking one of each remaining type per pass;
		// counts {2,1,0,1} give goals [1,2,4,1]. A copy is used so the grid's own counts stay
		// unchanged.
		var sc = new int[4];
		Array.Copy(ge.grid.specialCounts, sc, 4);
		var goals = new List<int>();
		while (sc [0] > 0 || sc [1] > 0 || sc [2] > 0 || sc [3] > 0) {
			for (int x = 0; x < 4; x++) {
				if (sc [x] > 0) {
					sc [x]--;
					goals.Add (x + 1);
				}
			}
		}
		goal.setGoal (goals.ToArray());

		for (int y = 0; y < Level.GRIDROW; y++) {
			for (int x = 0; x < Level.GRIDCOL; x++) {
				// Special slots use the template at index slot - 1, so slot value 1 maps to
				// slotSpecialsTemplate[0].
				GameObject go = (ge.grid[x,y].isSpecialSlot) ?
					Instantiate (slotSpecialsTemplate [ge.grid [x, y].slot - 1]) : Instantiate (slotTemplate);
				go.transform.SetParent (field.transform);
				// The 0.5 offset centres each slot on its integer cell.
				go.transform.localPosition = new Vector3 (x+0.5f, y+0.5f, slotTemplate.transform.localPosition.z);
				go.SetActive (true);
				slots [y * Level.GRIDCOL + x] = go;
			}
		}

		gameStage = 3;
	}

	void Update ()
	{
		// delayed-gameCleanUp() gets called here
		if (gameCleanUpStartAt >= 0 && gameCleanUpStartAt <= UnityEngine.Time.time) {
			gameCleanUp ();
		}

		// continue game on stage
		if (gameStage == 3) {
			// A win waits until all animations finish, so the last clear plays before the next
			// level starts.
			if (ge.isFinished && !LTAnimation.isBusy ()) {
				gameStage = 4;

				// finishedLevel only ever grows, so replaying an earlier level does not lower it.
				if (PlayerState.Value.finishedLevel < PlayerState.Value.currentLevel) {
					PlayerState.Value.finishedLevel = PlayerState.Value.currentLevel;
				}

				PlayerState.Value.currentLevel++;
				// currentLevel is capped at 100, so finishing level 100 replays it.
				if (PlayerState.Value.currentLevel > 100) {
					PlayerState.Value.currentLevel = 100;
				}
				PlayerState.Save ();

				NewGame_Step1 (true);
			} else if (!ge.isFinished) {
				bool allPiecesSpent = true;
				for (int i = 0; i < pieces.Length; i++) {
					if (pieces [i] != null) {
						allPiecesSpent = false;
					}
				}
				// The tray is refilled only when all three pieces are used.
				if (allPiecesSpent) {
					newRound ();
				}

				bool fit = false;
				for (int i = 0; i < pieces.Length; i++) {
					if (pieces [i] != null && ge.pieceFitIn (pieces [i].piece.bricks)) {
						fit = true;
						break;
					}
				}
				// The game ends when no remaining tray piece fits anywhere, which is checked again
				// after a refill in the same frame.
				if (!fit) {
					setGameOver ();
				}
			}
		}
	}

	private void newRound()
	{
		Resources.UnloadUnusedAssets ();
		// One randomly chosen tray index is passed true for ensureFit.
		int lucky = UnityEngine.Random.Range (0, 3);
		for (int i = 0; i < pieces.Length; i++) {
			if (pieces [i] == null) {
				newPiece (i, lucky == i);
			}
		}
	}

	private void newPiece(int index, bool ensureFit)
	{
		int pieceId;
		ensureFit = false;
		do {
			pieceId = Piece.getNextRandom ();
		} while (ensureFit && !ge.pieceFitIn (Piece.GetBricks(pieceId)));
		// Index 0 goes left (-4), index 1 in the centre (0) and index 2 right (4); each slides up
		// from y -20 to -7.
		int offsetX = (index == 0) ? -4 : ((index == 2) ? 4 : 0);
		Vector3 startPos = new Vector3 (offsetX, -20f, pieceTemplate.transform.localPosition.z);
		Vector3 pos = new Vector3 (offsetX, -7f, pieceTemplate.transform.localPosition.z);
		PieceController pc = Instantiate(pieceTemplate);
		pc.OnPieceMove += OnPieceMove;
		pc.OnPieceDrop += OnPieceDrop;
		// About half the pieces carry a special type taken from the engine; the rest get 0.
		byte specId = (UnityEngine.Random.Range (0, 2) == 0) ? ge.getRandomSpecialSlot() : (byte)0;
		pc.setPiece (ge, pieceId, index, specId, pos);
		pc.field = field;
		pc.transform.localPosition = startPos;
		pc.gameObject.SetActive (true);
		pieces [index] = pc;

		pc.gameObject.AddComponent<LTA_MoveTo>().Activate(startPos, pos, 0.5f, index * 0.08f, true, false, true);
	}

	private void OnPieceMove(object sender, PieceController.EventArgsPieceMove e)
	{
		// The dragged position is rounded to the nearest cell, the same way tryDrop rounds it, so
		// the highlight matches where a drop would land.
		int x = Mathf.RoundToInt (e.piece.Position.x);
		int y = Mathf.RoundToInt (e.piece.Position.y);
		if (ge.pieceFitIn (e.piece.piece.bricks, x, y)) {
			List<int> highlight = new List<int>();
			foreach (Brick b in e.piece.piece.bricks) {
				highlight.Add((y + b.offsetY) * Level.GRIDCOL + x + b.offsetX);
			}
			highlightCells (highlight.ToArray ());
		} else {
			highlightCells (null);
		}
	}

	private void OnPieceDrop(object sender, PieceController.EventArgsPieceDrop e)
	{
		// abort is true when the engine rejects the placement; the drop sound plays only on
		// success when not muted.
		e.abort = !tryDrop (e.piece);
		if (!e.abort && !PlayerState.Value.mute) {
			dropSound.Play ();
		}
		highlightCells (null);
	}

	/// <summary>
	/// Passing null removes every highlight; otherwise a slot is highlighted only if its index is
	/// in the list, and no slot ever gets a second highlight.
	/// </summary>
	private void highlightCells(int[] indices = null)
	{
		for (int i = 0; i < slots.Length; i++) {
			Transform oldHL = null;
			foreach (Transform t in slots[i].transform) {
				if (t.tag == "HIGHLIGHT") {
					oldHL = t;
				}
			}
			if (indices != null && indices.Contains (i)) {
				// highlight this slot
				if (oldHL == null) {
					GameObject go = Instantiate (slotHLTemplate);
					go.transform.SetParent (slots [i].transform);
					go.transform.localPosition = new Vector3 (0f, 0f, 0.001f);
					go.SetActive (true);
				}
			} else {
				// remove highlight if exists
				if (oldHL != null) {
					Destroy (oldHL.gameObject);
				}
			}
		}
	}

	private void OnFillCells(object sender, EventArgsFillCells e)
	{
		foreach (Brick b in e.bricks) {
			int x = e.x + b.offsetX;
			int y = e.y + b.offsetY;
			BrickController bc = Instantiate (brickTemplate);
			bc.setBrick (b, slots [y * Level.GRIDCOL + x].transform, new Vector3 (0, 0, -0.5f));

			// A special brick keeps its special only if it lands on a slot of the same type;
			// otherwise it plays a vanish animation and becomes plain.
			if (b.special > 0) {
				if (ge.grid [x, y].slot != b.special) {
					bc.animateCreatureVanish ();
					b.special = 0;
				}
			}
		}
	}

	private void OnClearBricks(object sender, EventArgsClearBricks e)
	{
		if (!PlayerState.Value.mute) {
			clearLineSound.Play ();
		}
		foreach (Grid.ClearResult r in e.clearResults) {
			// For ROW results r.index is passed as the column and j walks the rows; each cell gets
			// 0.05 s more delay, so the first clears at 0.05 and the tenth at 0.5.
			if (r.Type == Grid.ClearResult.ClearType.ROW) {
				float delay = 0;
				for (int j = 0; j < Level.GRIDROW; j++) {
					delay += 0.05f;
					var special = r.matchedSpecial.Contains (j);
					clearBrick (r.index, j,
						special || r.unmatchedSpecial.Contains(j) , special , special? r.matchedSpecialIndices[j] : -1, delay);
				}
			} else {
				float delay = 0;
				for (int j = 0; j < Level.GRIDCOL; j++) {
					delay += 0.05f;
					var special = r.matchedSpecial.Contains (j);
					clearBrick (j, r.index,
						special || r.unmatchedSpecial.Contains(j) , special, special? r.matchedSpecialIndices[j] : -1, delay);
				}
			}
		}
	}

	private void clearBrick(int c, int r, bool special, bool specialMatched, int specialIndex, float delay)
	{
		Transform trans = slots [r * Level.GRIDCOL + c].transform;
		foreach (Transform t in trans) {
			BrickController bc = t.GetComponent<BrickController> ();
			if (bc != null) {
				bc.animateClear (delay);
				// A matched special turns its slot back into a plain slot sprite.
				if (specialMatched) {
					trans.GetComponent<SpriteRenderer> ().sprite = slotTemplate.GetComponent<SpriteRenderer> ().sprite;
				}
			}
		}

		// Goal targets are removed only for matched specials with a positive index; unmatched ones
		// pass -1.
		if (specialMatched && specialIndex > 0) {
			goal.removeTarget (specialIndex);
		}
	}

	private bool tryDrop(PieceController piece)
	{
		// On success the piece's tray entry is cleared so Update can see it as used, and
		// tryClearCells then may raise OnClearBricks.
		if (ge.tryAddPiece (piece.piece.bricks, (short)Mathf.RoundToInt (piece.Position.x), (short)Mathf.RoundToInt (piece.Position.y))) {
			Destroy (piece.gameObject);
			pieces [piece.index] = null;

			ge.tryClearCells ();
			return true;
		} else {
			return false;
		}
	}

	private void setGameOver()
	{
		gameStage = 4;
		isGameOver = true;
		openMenu (true);
	}

	private void enableInput(bool enable)
	{
		menuButton.enabled = enable;
		eyeButton.enabled = enable;
		for (int i = 0; i < pieces.Length; i++) {
			if (pieces [i] != null) {
				pieces [i].enabled = enable;
			}
		}
	}

	private void showTip(bool show)
	{
		tip.gameObject.SetActive (show);
		enableInput (!show);
	}
}
