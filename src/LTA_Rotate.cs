/*
 * Turns an object's local Euler angles linearly from FromEulerAngle to ToEulerAngle over the
 * duration.
 */
using UnityEngine;

public class LTA_Rotate : LTAnimation
{
	public Vector3 FromEulerAngle;
	public Vector3 ToEulerAngle;
	private Vector3 delta;

	public void Activate(Vector3? fromEulerAngle, Vector3 toEulerAngle, float duration, float startDelay,
		bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		FromEulerAngle = fromEulerAngle != null ? fromEulerAngle.Value : transform.localEulerAngles;
		ToEulerAngle = toEulerAngle;
		// Angles are interpolated per component without wrapping, so going from 0 to 360 on y
		// gives one full turn. The end angles are assigned directly once finished.
		delta = (ToEulerAngle - FromEulerAngle) / duration;

		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}

	protected override void OnUpdate(float ellapsed)
	{
		transform.localEulerAngles = finished ? ToEulerAngle : FromEulerAngle + delta * ellapsed;
	}
}
