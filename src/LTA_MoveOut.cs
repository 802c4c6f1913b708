/*
 * Moves an object away from FromPos with starting velocity v and acceleration a for a fixed
 * duration.
 */
using UnityEngine;

public class LTA_MoveOut : LTAnimation
{
	public Vector3 FromPos;
	public Vector3 v;
	public Vector3 a;
	private Vector3 delta;

	public void Activate(Vector3? fromPos, Vector3 v, Vector3 a, float duration, float startDelay,
		bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		FromPos = fromPos != null ? fromPos.Value : transform.localPosition;
		this.v = v;
		this.a = a;

		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}

	protected override void OnUpdate(float ellapsed)
	{
		// Once finished, the position is left where the last update put it rather than reset.
		if (finished)
			return;
		transform.localPosition = FromPos + v * ellapsed + a * ellapsed * ellapsed / 2;
	}

}
