/*
 * Fills a dropdown with level numbers based on saved progress, and converts its zero-based
 * selection back into a one-based level.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelButtonController : MonoBehaviour {
	
	public Dropdown levelDropDown;

	public void loadOptions(){
		levelDropDown.options.Clear();
		// There are always between 5 and 100 entries. For example, finishedLevel 7 yields 8
		// entries, which includes the next unplayed level.
		int max = Mathf.Min (100, Mathf.Max (5, PlayerState.Value.finishedLevel + 1));
		for (int i = 1; i <= max; i++){
			levelDropDown.options.Add(new Dropdown.OptionData(i.ToString()));
		}
		levelDropDown.value = PlayerState.Value.currentLevel - 1;
		levelDropDown.RefreshShownValue();
	}

	public int selectedLevel {
		get {
			return levelDropDown.value + 1;
		}
	}

	// Use this for initialization
	void Start () {
		loadOptions();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
