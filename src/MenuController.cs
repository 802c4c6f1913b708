/*
 * Animates a menu in and out and forwards its button clicks as events. The first openMenu records
 * each element's resting position and the background colour, derives offscreen positions 100 units
 * away, and parks everything there. Later opens and closes tween between those pairs. Play and
 * level clicks close the menu before raising their event. closeMenu needs openMenu to have run
 * first, because until then the stored positions and colours are all zero.
 */
using UnityEngine;
using System;

public class MenuController : MonoBehaviour {
	public GameObject bg;
	public GameObject homeButton;
	public GameObject playButton;
	public SoundButtonController soundButton;
	public LevelButtonController levelButton;
	public GameObject gameOverText;

	/// <summary>
	/// Remembered so that closeMenu animates the game-over text out only when openMenu animated it
	/// in.
	/// </summary>
	public bool showingGameOver;

	Color cBg0;
	Color cBg1;
	Vector3 posHome0;
	Vector3 posPlay0;
	Vector3 posSound0;
	Vector3 posLevel0;
	Vector3 posGameOver0;
	Vector3 posHome1;
	Vector3 posPlay1;
	Vector3 posSound1;
	Vector3 posLevel1;
	Vector3 posGameOver1;

	/// <summary>
	/// Guards the one-time capture in openMenu; every later open reuses the captured values.
	/// </summary>
	bool initialized;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public event EventHandler OnHome;
	public event EventHandler OnPlay;
	public event EventHandler<LevelSelectEventArgs> OnLevelSelect;

	public void OnHomeClick(){
		if (OnHome != null){
			OnHome (this, EventArgs.Empty);
		}
	}

	public void OnPlayClick(){
		closeMenu();

		if (OnPlay != null){
			OnPlay (this, EventArgs.Empty);
		}
	}

	public void OnSoundClick(){
		soundButton.enableSound = !soundButton.enableSound;
	}

	public class LevelSelectEventArgs : EventArgs{
		public int level;

		public LevelSelectEventArgs(int level){
			this.level = level;
		}
	}

	/// <summary>
	/// The level is read from the dropdown at click time, already converted to one-based by
	/// selectedLevel.
	/// </summary>
	public void OnLevelButtonClick(){
		closeMenu();

		if (OnLevelSelect != null)
			OnLevelSelect(this, new LevelSelectEventArgs(levelButton.selectedLevel));
	}

	void setColor(GameObject o, Color c){
		o.GetComponent<SpriteRenderer>().color = c;
	}

	public void openMenu(bool showGameOver){

		showingGameOver = showGameOver;

		if (!initialized){

			cBg0 = bg.GetComponent<SpriteRenderer>().color;
			// The same colour with alpha 0 serves as the background's hidden state.
			cBg1 = new Color(cBg0.r, cBg0.g, cBg0.b, 0);

			posHome0 = homeButton.transform.localPosition;
			posPlay0 = playButton.transform.localPosition;
			posSound0 = soundButton.transform.localPosition;
			posLevel0 = levelButton.transform.localPosition;
			posGameOver0 = gameOverText.transform.localPosition;

			// Home and sound slide 100 units left, play slides right, level slides down, and the
			// game-over text slides up.
			posHome1 = new Vector3(posHome0.x - 100, posHome0.y, posHome0.z);
			posPlay1 = new Vector3(posPlay0.x + 100, posPlay0.y, posPlay0.z);
			posSound1 = new Vector3(posSound0.x - 100, posSound0.y, posSound0.z);
			posLevel1 = new Vector3(posLevel0.x, posLevel0.y - 100, posLevel0.z);
			posGameOver1 = new Vector3(posGameOver0.x, posGameOver0.y + 100, posGameOver0.z);

			// Parks everything offscreen and makes the background transparent, so the first open
			// animates in from there.
			homeButton.transform.localPosition = posHome1;
			playButton.transform.localPosition = posPlay1;
			soundButton.transform.localPosition = posSound1;
			levelButton.transform.localPosition = posLevel1;
			gameOverText.transform.localPosition = posGameOver1;

			setColor(bg, cBg1);

			initialized = true;
		}

		this.gameObject.SetActive(true);

		// Tweens each element from its offscreen pair back to its resting position.
		homeButton.GetComponent<LTA_MoveTo>().Activate(posHome1, posHome0, 0.2f, 0.1f, true, false, false);
		playButton.GetComponent<LTA_MoveTo>().Activate(posPlay1, posPlay0, 0.2f, 0.1f, true, false, false);
		soundButton.GetComponent<LTA_MoveTo>().Activate(posSound1, posSound0, 0.2f, 0.1f, true, false, false);
		levelButton.GetComponent<LTA_MoveTo>().Activate(posLevel1, posLevel0, 0.2f, 0.1f, true, false, false);
						
		// A new LTA_SpriteColor component is added to the background on every open and close.
		bg.AddComponent<LTA_SpriteColor>().Activate(cBg1, cBg0, 0.3f, 0, true, false, true);

		if (showGameOver) {
			gameOverText.GetComponent<LTA_MoveTo>().Activate(posGameOver1, posGameOver0, 0.2f, 0.1f, true, false, false);
		} else {
			// Without a game over, the text is snapped offscreen instead of animated.
			gameOverText.transform.localPosition = posGameOver1;
		}
	}

	public void closeMenu(){

		// Reverses the opening tweens, passing 0 where opening passed 0.1.
		homeButton.GetComponent<LTA_MoveTo>().Activate(posHome0, posHome1, 0.2f, 0, true, false, false);
		playButton.GetComponent<LTA_MoveTo>().Activate(posPlay0, posPlay1, 0.2f, 0, true, false, false);
		soundButton.GetComponent<LTA_MoveTo>().Activate(posSound0, posSound1, 0.2f, 0, true, false, false);
		levelButton.GetComponent<LTA_MoveTo>().Activate(posLevel0, posLevel1, 0.2f, 0, true, false, false);
		
		bg.AddComponent<LTA_SpriteColor>().Activate(cBg0, cBg1, 0.3f, 0, true, false, true);

		if (showingGameOver) {
			gameOverText.GetComponent<LTA_MoveTo>().Activate(posGameOver0, posGameOver1, 0.2f, 0, true, false, false);
		} else {
			gameOverText.transform.localPosition = posGameOver1;
		}
	}
}
