/*
 * Moves an object in a straight line from FromPos to ToPos at constant speed.
 */
using UnityEngine;

public class LTA_Pos : LTAnimation
{
	public Vector3 FromPos;
	public Vector3 ToPos;
	
	private Vector3 delta;
	
	public void Activate(Vector3? fromPos, Vector3 toPos, float duration, float startDelay,
	                     bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		FromPos = fromPos != null ? fromPos.Value : transform.localPosition;
		ToPos = toPos;
		// delta is the velocity; for example, moving 14 units in 0.1 s gives 140 per second. A
		// zero duration would divide by zero.
		delta = (ToPos - FromPos) / duration;

		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}
	
	protected override void OnUpdate(float ellapsed)
	{
		transform.localPosition = finished ? ToPos : FromPos + delta * ellapsed;
	}
}
