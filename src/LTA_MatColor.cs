/*
 * Fades the renderer's material colour linearly from FromColor to ToColor over the duration.
 */
using UnityEngine;

public class LTA_MatColor : LTAnimation
{
	public Color FromColor;
	public Color ToColor;
	private Material mat;
	private Color delta;

	public void Activate(Color? fromColor, Color toColor, float duration, float startDelay,
		bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		Renderer r = GetComponent<Renderer>();
		// Without a Renderer the animation is never started, and mat stays unset.
		if (r == null)
			return;
		mat = r.material;
		
		FromColor = fromColor != null ? fromColor.Value : mat.color;
		ToColor = toColor;
		// delta is the colour change per second; once finished, the colour is set exactly to
		// ToColor.
		delta = (ToColor - FromColor) / duration;

		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}
	
	protected override void OnUpdate(float ellapsed)
	{
		mat.color = finished ? ToColor : FromColor + delta * ellapsed;
	}
}
