/*
 * Keeps the toggle, its icon and the saved mute flag in step. Every assignment to enableSound,
 * including the one in Start, updates the icon and saves PlayerState.
 */
using UnityEngine;

public class SoundButtonController : MonoBehaviour {
	
	void Start () {
		this.enableSound = !PlayerState.Value.mute;
	}

	public SoundIconController icon;

	bool _enableSound = false;

	public bool enableSound {
		set {
			_enableSound = value;
			icon.enableSound = _enableSound;

			PlayerState.Value.mute = !_enableSound;
			PlayerState.Save();
		}
		get {
			return _enableSound;
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
