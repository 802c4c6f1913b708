/*
 * Raises OnClick when the tip object is clicked, passing EventArgs.Empty.
 */
using System;
using UnityEngine;

public class TipController : MonoBehaviour {
	public event EventHandler OnClick;

	void Start () {
	}
	void Update () {
	}

	void OnMouseDown () {
		if (this.OnClick != null) {
			this.OnClick (this, EventArgs.Empty);
		}
	}
}
