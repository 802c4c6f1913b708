using System;
using UnityEngine;

/// <summary>
/// Raises RemoveAdsEventHandler once the store reports the remove-ads purchase paid. No store
/// answers here, so it is never raised.
/// </summary>
public class GarnoroPuchaser : MonoBehaviour {
#pragma warning disable 67
	public event EventHandler RemoveAdsEventHandler;
#pragma warning restore 67
}
