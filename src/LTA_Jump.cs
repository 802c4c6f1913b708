/*
 * Throws an object from FromPos with starting velocity u under acceleration a, and sets it back to
 * FromPos once finished.
 */
using UnityEngine;

public class LTA_Jump : LTAnimation
{
	public Vector3 u;
	public Vector3 a;
	public Vector3 FromPos;

	public void Activate(Vector3? fromPos, Vector3 u, Vector3 a, float startDelay,
		bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		FromPos = fromPos != null ? fromPos.Value : transform.localPosition;
		this.u = u;
		this.a = a;

		// The duration is the time for y to rise and fall back to its start, 2·u.y/−a.y; for
		// example, u.y = 5 and a.y = −10 give 1 s. a.y must be negative for this to be positive.
		float duration = u.y / -a.y * 2;
		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}

	protected override void OnUpdate(float ellapsed)
	{
		transform.localPosition = finished ? FromPos : FromPos + u * ellapsed + a * ellapsed * ellapsed / 2;
	}
}
