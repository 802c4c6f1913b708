using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Base of every LTA_ animation: it waits until startAt, then calls OnUpdate each frame with the
/// time since startAt until Duration has passed, or for ever when Duration is null.
/// </summary>
public abstract class LTAnimation : MonoBehaviour
{
	public float? Duration;
	public bool busyWhenRunning;
	public bool DestroyWhenCompleted;
	public bool RemoveWhenCompleted;

	public float startAt;
	public bool finished;

	public event EventHandler OnAnimationFinished;
	public event EventHandler OnGameObjectDestroy;

	private bool running;

	/* the running animations that were started busy */
	private static HashSet<LTAnimation> busy = new HashSet<LTAnimation>();

	/// <summary>
	/// An animation destroyed with its object equals null, and no longer counts.
	/// </summary>
	public static bool isBusy()
	{
		busy.RemoveWhere(a => a == null);
		return busy.Count > 0;
	}

	protected void BaseActivate(float? duration, float startDelay, bool busyWhenRunning, bool destroyWhenCompleted, bool removeWhenCompleted)
	{
		Duration = duration;
		this.busyWhenRunning = busyWhenRunning;
		DestroyWhenCompleted = destroyWhenCompleted;
		RemoveWhenCompleted = removeWhenCompleted;
		startAt = Time.time + startDelay;
		finished = false;
		running = true;
		if (busyWhenRunning)
			busy.Add(this);
		else
			busy.Remove(this);
	}

	public virtual void Activate()
	{
		BaseActivate(Duration, startAt - Time.time, busyWhenRunning, DestroyWhenCompleted, RemoveWhenCompleted);
	}

	public virtual void ActivateNow()
	{
		BaseActivate(Duration, 0, busyWhenRunning, DestroyWhenCompleted, RemoveWhenCompleted);
	}

	/// <summary>
	/// Puts the end state at once, without raising an event.
	/// </summary>
	public void StopNow()
	{
		if (!running)
			return;
		running = false;
		finished = true;
		busy.Remove(this);
		OnUpdate(Time.time - startAt);
	}

	protected abstract void OnUpdate(float ellapsed);

	void Update()
	{
		if (!running || Time.time < startAt)
			return;

		float ellapsed = Time.time - startAt;
		if (Duration != null && ellapsed >= Duration.Value)
			finished = true;
		OnUpdate(ellapsed);
		if (!finished)
			return;

		running = false;
		busy.Remove(this);
		if (OnAnimationFinished != null)
			OnAnimationFinished(this, EventArgs.Empty);
		if (DestroyWhenCompleted)
		{
			if (OnGameObjectDestroy != null)
				OnGameObjectDestroy(this, EventArgs.Empty);
			Destroy(gameObject);
		}
		else if (RemoveWhenCompleted)
			Destroy(this);
	}
}
