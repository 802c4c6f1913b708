/*
 * Moves an object from rest at FromPos under constant acceleration a, and places it at ToPos once
 * finished.
 */
using UnityEngine;

public class LTA_Fall : LTAnimation
{
	public Vector3 FromPos;
	public Vector3 ToPos;
	public Vector3 a;
	
	private Vector3 u;
	
	public void Activate(Vector3? fromPos, Vector3 toPos, Vector3 a, float startDelay,
	                     bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		FromPos = fromPos != null ? fromPos.Value : transform.localPosition;
		ToPos = toPos;
		this.a = a;
		
		Vector3 dif = ToPos - FromPos;

		// The duration solves dy = a.y·t²/2 using y only; for example, dy = -8 and a.y = -4 give t
		// = 2. dif.y and a.y must have the same sign for the root to be real.
		float duration = Mathf.Sqrt(2 * dif.y / a.y);
		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}
	
	protected override void OnUpdate(float ellapsed)
	{
		transform.localPosition = finished ? ToPos : FromPos + a * ellapsed * ellapsed / 2;
	}
}
