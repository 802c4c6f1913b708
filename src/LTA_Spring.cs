/*
 * Pulses an object's scale between minScale and maxScale along a sine wave, relative to the scale
 * it had in Awake. The period, delay and depth can optionally be randomized. The parameterless
 * entry points pass the inspector fields to the full Activate.
 */
using UnityEngine;

public class LTA_Spring : LTAnimation
{
	private Vector3 oriScale;
	private Vector3 midScale;
	private Vector3 amplitude;
	private float curTimePerCycle;
	
	public float timePerCycle = 0.5f;
	public Vector3 minScale = new Vector3(1f, 0.8f, 1f);
	public Vector3 maxScale = new Vector3(1f, 1.1f, 1f);
	public bool randomize = true;
	
	public void Awake()
	{
		// The base scale is taken once in Awake, so every pulse and the reset once finished
		// multiply this value, not the scale at activation.
		oriScale = transform.localScale;
	}
	
	public override void ActivateNow()
	{
		Activate(timePerCycle, minScale, maxScale, randomize, Duration, 0, busyWhenRunning, DestroyWhenCompleted, RemoveWhenCompleted);
	}
	
	public override void Activate()
	{
		Activate(timePerCycle, minScale, maxScale, randomize, Duration, startAt - Time.time, busyWhenRunning, DestroyWhenCompleted, RemoveWhenCompleted);
	}
	
	public void Activate(float timePerCycle, Vector3 minScale, Vector3 maxScale, bool randomize, float? duration, float startDelay,
	                     bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		this.timePerCycle = timePerCycle;
		this.minScale = minScale;
		this.maxScale = maxScale;
		this.randomize = randomize;
		
		if (randomize)
		{
			timePerCycle *= 1 - Random.value * 0.3f;
			// Unlike LTA_Shake, the random delay here is positive, up to one cycle.
			startDelay = Random.value * timePerCycle;
			
			// Random depth scales each bound's distance from VAR.V1 by a factor between 0.5 and 1.
			minScale = VAR.V1 - (VAR.V1 - minScale) * (Random.value * 0.5f + 0.5f);
			maxScale = VAR.V1 - (VAR.V1 - maxScale) * (Random.value * 0.5f + 0.5f);
		}
		curTimePerCycle = timePerCycle;
		// The sine oscillates around midScale by amplitude. For example, y bounds of 0.8 and 1.1
		// give a mid of 0.95 and an amplitude of 0.15, so y swings between 0.8 and 1.1 of the base
		// scale.
		midScale = (maxScale + minScale) / 2;
		amplitude = (maxScale - minScale) / 2;
		
		BaseActivate(duration, startDelay, busyWhenRunning, destroyWhenCompleted, removeWhenCompleted);
	}
	
	protected override void OnUpdate(float ellapsed)
	{
		transform.localScale = finished ? oriScale : Vector3.Scale(oriScale, midScale + amplitude * Mathf.Sin(ellapsed / curTimePerCycle * Mathf.PI * 2));
	}
}
