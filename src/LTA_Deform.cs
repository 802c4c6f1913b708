/*
 * Scales an object from FromScale toward PeakScale and back along half a sine wave over the
 * duration, and sets FromScale once finished.
 */
using UnityEngine;

public class LTA_Deform : LTAnimation
{
	public Vector3 FromScale;
	public Vector3 PeakScale;
	
	private float delta;
	
	public void Activate(Vector3? fromScale, Vector3 peakScale, float duration, float startDelay,
		bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		FromScale = fromScale != null ? fromScale.Value : transform.localScale;
		PeakScale = peakScale;
		// delta maps the duration onto 0..π. For example, a duration of 0.5 gives 2π per second,
		// so the peak comes at 0.25 s.
		delta = Mathf.PI / duration;

		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}
	
	protected override void OnUpdate(float ellapsed)
	{
		if (finished)
			transform.localScale = FromScale;
		else
			transform.localScale = FromScale + (PeakScale - FromScale) * Mathf.Sin(ellapsed * delta);
	}
}
