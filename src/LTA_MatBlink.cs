using UnityEngine;

/// <summary>
/// Fades the material alpha in and out for as long as it runs.
/// </summary>
public class LTA_MatBlink : LTAnimation
{
	/* những thông số của chuyển động */
	//thời gian chuyển động của 1 cycle mờ đi tới sáng lên rồi mờ đi
	public float cycleTime;
	public Color startColor;
	private float delta;

	//Material của object
	private Material mat;
	private Color color;

	public void Activate(Color? startColor, float cycleTime, float startDelay,
	                     bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		// Without a Renderer nothing is set up and the animation never starts.
		Renderer r = GetComponent<Renderer>();
		if (r == null)
			return;
		mat = r.material;

		this.startColor = startColor != null ? startColor.Value : mat.color;

		this.cycleTime = cycleTime;
		delta = Mathf.PI / cycleTime;
		color = this.startColor;

		// Passing null as duration here.
		base.BaseActivate(null, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}

	protected override void OnUpdate(float ellapsed)
	{
		//thay đổi alpha của startColor theo hàm sin
		color.a = Mathf.Abs(startColor.a * Mathf.Sin(ellapsed * delta + 0.5f * Mathf.PI));

		mat.color = finished ? startColor : color;
	}
}
