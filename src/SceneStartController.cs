/*
 * Plays a level intro. activate sets the caption and curtain colour, shows one random monster
 * group, and clears the flags that Update consumes. On the next frame Update optionally starts the
 * curtain fade, and after delay seconds it activates every child animation except the curtain's.
 * When the LTA_DashInOut animation finishes, all child animations stop and OnSceneDone is raised.
 */
using UnityEngine;
using System;

public class SceneStartController : MonoBehaviour {
	public GameObject curtain;
	public GameObject[] monsterGroups;
	public TextMesh levelText;

	public event EventHandler OnSceneDone;

	float startTime;
	bool fadeIn;
	float delay = 0.5f;
	/// <summary>
	/// Both flags start true so that Update does nothing until activate clears them.
	/// </summary>
	bool started = true;
	bool startedFadeIn = true;

	public void activate(int level, bool fadeIn){
		levelText.text = "LEVEL " + level;

		this.fadeIn = fadeIn;
		if (fadeIn){
			curtain.GetComponent<SpriteRenderer>().color = VAR.C0;
			curtain.GetComponent<LTA_SpriteColor>().FromColor = VAR.C0;
			delay = 0.5f;
		} else {
			curtain.GetComponent<SpriteRenderer>().color = VAR.Black;
			curtain.GetComponent<LTA_SpriteColor>().FromColor = VAR.Black;
			delay = 0.5f;
		}

		// Exactly one group is shown; with an empty array, none is.
		var groupIndex = UnityEngine.Random.Range(0, monsterGroups.Length);
		for (var i = 0; i < monsterGroups.Length; i ++){
			var group = monsterGroups[i];
			group.SetActive(i == groupIndex);
		}

		startTime = Time.time;

		transform.localPosition = GetComponent<LTA_DashInOut>().InPosition;

		started = false;

		startedFadeIn = false;
	}

	// Use this for initialization
	void Start () {
		GetComponent<LTA_DashInOut>().OnAnimationFinished += (object sender, EventArgs e) =>	{			
			foreach (var a in GetComponentsInChildren<LTAnimation>()){
					a.StopNow();
			}

			if (OnSceneDone != null){
				OnSceneDone(this, EventArgs.Empty);
				
			}
		};

		transform.localPosition = GetComponent<LTA_DashInOut>().InPosition;
	}

	// Update is called once per frame
	void Update () {
		if (!startedFadeIn){
			if (fadeIn){
				curtain.GetComponent<LTA_SpriteColor>().Activate(VAR.C0, VAR.Black, 0.5f, 0, true, false, false);
			}
			startedFadeIn = true;
		}

		if (!started && Time.time > startTime + delay ){
			foreach (var a in GetComponentsInChildren<LTAnimation>()){
				if (a.gameObject != curtain){
					a.Activate();
				}
			}

			started= true;
		}
	}
}
