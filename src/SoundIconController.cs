/*
 * Shows the sound state by toggling the listed objects and tinting every child renderer white when
 * sound is on and light grey when it is off.
 */
using UnityEngine;

public class SoundIconController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public GameObject[] enables;
	bool _enableSound;

	Color c0 = VAR.White;
	Color c1 = new Color(0.7f, 0.7f, 0.7f, 1);

	public bool enableSound {
		set {
			_enableSound = value;
			foreach (GameObject enable in enables){
				enable.SetActive(_enableSound);
			}
			foreach (Renderer r in GetComponentsInChildren<Renderer>()){
				// Reading material gives each renderer its own material instance, so the tint
				// leaves shared materials alone.
				r.material.color = (_enableSound ? c0 : c1);
			}
		} 
		get {
			return _enableSound;
		}
	}
}
