/*
 * Changes local scale linearly from FromScale to ToScale over the duration.
 */
using UnityEngine;

public class LTA_Scale : LTAnimation
{
	public Vector3 FromScale;
	public Vector3 ToScale;
	private Vector3 delta;
	
	public void Activate(Vector3? fromScale, Vector3 toScale, float duration, float startDelay,
	                     bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		FromScale = fromScale != null ? fromScale.Value : transform.localScale;
		ToScale = toScale;
		// delta is the scale change per second; for example, 1 to 2 in 0.1 s is 10 per second.
		// ToScale is set exactly once finished.
		delta = (ToScale - FromScale) / duration;

		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}
	
	protected override void OnUpdate(float ellapsed)
	{
		transform.localScale = finished ? ToScale : FromScale + delta * ellapsed;
	}
}
