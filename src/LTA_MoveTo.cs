/*
 * Eases an object to ToPos: it starts fast and slows to rest exactly at the end of the duration.
 */
using UnityEngine;

public class LTA_MoveTo : LTAnimation
{
	public Vector3 FromPos;
	public Vector3 ToPos;
	private Vector3 a;
	private Vector3 u;
	
	public void Activate(Vector3? fromPos, Vector3 toPos, float duration, float startDelay,
	                     bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		FromPos = fromPos != null ? fromPos.Value : transform.localPosition;
		ToPos = toPos;

		Vector3 dif = ToPos - FromPos;
		// u and a are chosen so the velocity reaches zero at the duration, and the distance
		// covered is u·t + a·t²/2 = 2d − d = d. For example, d = 1 and t = 0.1 give u = 20 and a =
		// −200.
		u = 2 * dif / duration;
		a = -u / duration;

		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}
	
	protected override void OnUpdate(float ellapsed)
	{
		transform.localPosition = finished ? ToPos : FromPos + u * ellapsed + a * ellapsed * ellapsed / 2;
	}
}
