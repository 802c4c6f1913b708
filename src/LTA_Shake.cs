/*
 * Rocks an object's local rotation around its starting angles along a sine wave, optionally
 * varying the period, phase and amplitude for each object. The parameterless Activate and
 * ActivateNow pass the inspector fields to the full Activate.
 */
using UnityEngine;

public class LTA_Shake : LTAnimation
{
	private Vector3 oriEulerAngles;
	private float curTimePerCycle;
	private Vector3 curAmplitude;
	
	public float timePerCycle = 0.5f;
	public Vector3 amplitude = new Vector3(0, 20f, 0);
	public bool randomize = true;
	
	public override void ActivateNow()
	{
		Activate(timePerCycle, amplitude, randomize, Duration, 0, busyWhenRunning, DestroyWhenCompleted, RemoveWhenCompleted);
	}
	
	public override void Activate()
	{
		Activate(timePerCycle, amplitude, randomize, Duration, startAt - Time.time, busyWhenRunning, DestroyWhenCompleted, RemoveWhenCompleted);
	}
	
	public void Activate(float timePerCycle, Vector3 amplitude, bool randomize, float? duration, float startDelay,
	                     bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		this.timePerCycle = timePerCycle;
		this.amplitude = amplitude;
		this.randomize = randomize;
		
		// The rest angles are captured at activation, and the object returns to them once
		// finished.
		this.oriEulerAngles = transform.localEulerAngles;
		
		if (randomize)
		{
			// Randomizing shortens the period by up to 30%, sets a negative start delay of up to
			// one cycle, and scales the amplitude to 50–100%. For example, 0.5 s and 20° become
			// 0.35–0.5 s and 10–20°.
			timePerCycle *= 1 - Random.value * 0.3f;
			startDelay = -Random.value * timePerCycle;
			
			amplitude *= (Random.value * 0.5f + 0.5f);
		}
		// Randomized values go only into the cur fields, while the public fields keep the inputs,
		// so a later Activate randomizes afresh.
		curTimePerCycle = timePerCycle;
		curAmplitude = amplitude;
		
		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}
	
	protected override void OnUpdate(float ellapsed)
	{
		transform.localEulerAngles = finished ? oriEulerAngles : oriEulerAngles + curAmplitude * Mathf.Sin(ellapsed / curTimePerCycle * Mathf.PI * 2);
	}
}
