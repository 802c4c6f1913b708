/*
 * Slides an object in from InPosition to StayPosition, holds it there for StayDuration, then
 * slides it out to OutPosition. Two linear LTA_Pos animations do the moving, and their start
 * delays are chained.
 */
using UnityEngine;

public class LTA_DashInOut : LTAnimation
{
	public Vector3 InPosition = new Vector3(14f, 0f, 0f);
	public Vector3 StayPosition = VAR.V0;
	public Vector3 OutPosition = new Vector3(-14f, 0f, 0f);
	public float StayDuration = 1f;
	public float DashInDuration = .1f;
	public float DashOutDuration = .1f;
	public float startDelay;

	private LTA_Pos aIn;
	private LTA_Pos aOut;

	/// <summary>
	/// Both position animations are added in Awake so that Activate only has to configure them.
	/// </summary>
	private void Awake()
	{
		aIn = gameObject.AddComponent<LTA_Pos>();
		aOut = gameObject.AddComponent<LTA_Pos>();
	}

	public override void Activate()
	{
		transform.localPosition = InPosition;
		aIn.Activate(InPosition, StayPosition, DashInDuration, startDelay, true, false, false);
		// The out dash starts after startDelay plus dash-in plus stay; with the defaults that is
		// 1.1 s after startDelay.
		aOut.Activate(StayPosition, OutPosition, DashOutDuration, startDelay + DashInDuration + StayDuration, true, false, false);

		// The base animation spans the whole sequence, so it ends with the out dash. OnUpdate
		// stays empty because the LTA_Pos components do the moving.
		BaseActivate(DashInDuration + StayDuration + DashOutDuration, startDelay, busyWhenRunning, DestroyWhenCompleted, RemoveWhenCompleted);
	}

	protected override void OnUpdate(float ellapsed)
	{
	}
}
