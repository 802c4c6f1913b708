/*
 * Shows a row of goal creatures, one per entry of the goal array, and animates their removal.
 * setGoal destroys the previous row and rebuilds it at local x = 0, 1, 2 and so on. removeTarget
 * spins the first creature of a matching type, and when that spun object is destroyed, padTargets
 * slides the remaining ones left to close the gap. Each frame, Update shows the row while eight or
 * fewer targets remain; above eight it hides the row and shows an icon with a numeric count
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoalController : MonoBehaviour
{
	public GameObject targetContainer;
	public GameObject[] creaturesTemplate;
	public GameObject icon;
	public TextMesh counterCross;
	public TextMesh counterText;
	private List<Target> targets = new List<Target>();

	private class Target
	{
		public int targetType;
		public GameObject gameObject;
	}

	public void setGoal(int[] goal)
	{
		//Clean up
		foreach (Target target in targets)
		{
			Destroy(target.gameObject);
		}
		targets.Clear();

		int i = 0;
		foreach (int targetType in goal)
		{
			Target target = new Target();
			target.targetType = targetType;
			// Goal values are 1-based, so type 1 uses creaturesTemplate[0]; a type of 0 or one
			// past the template count throws.
			target.gameObject = Instantiate(creaturesTemplate[targetType-1]);
			target.gameObject.transform.SetParent(targetContainer.transform);
			target.gameObject.transform.localPosition = new Vector3(i++, 0);
			target.gameObject.transform.localScale = VAR.V1;
			target.gameObject.SetActive(true);

			targets.Add(target);
		}
	}

	public void removeTarget(int targetType)
	{
		int index = -1;

		for (int i = 0; i < targets.Count; i++)
		{
			if (targets[i].targetType == targetType)
			{
				index = i;
				break;
			}
		}

		if (index >= 0)
		{
			GameObject go = targets[index].gameObject;
			// The target leaves the list before the spin starts, so padTargets, which runs when
			// the spun object is destroyed, lays out only the survivors.
			targets.RemoveAt(index);

			LTA_Rotate rotate = go.AddComponent<LTA_Rotate>();
			rotate.OnGameObjectDestroy += delegate(object sender, System.EventArgs e) {
				padTargets();
			};
			rotate.Activate(null, new Vector3(0,360,0), 0.5f, 0, true, true, true);
		}
	}
	
	void Start() { }

	private void padTargets()
	{
		float delay = 0f;
		float posX = 0f;
		
		for (int j = 0; j < targets.Count; j++)
		{
			// posX counts slots, and only targets to the right of their slot move. For example,
			// removing the second of three leaves x = 0 and 2, so the one at 2 slides to 1. Each
			// target that moves starts 0.05 s after the one before.
			if (targets[j].gameObject.transform.localPosition.x > posX)
			{
				Vector3 newPos = targets[j].gameObject.transform.localPosition;
				newPos.x = posX;
				
				targets[j].gameObject.AddComponent<LTA_MoveTo>().Activate(null, newPos, 0.1f, delay, true, false, true);
				delay += 0.05f;
			}
			posX++;
		}
	}

	// Update is called once per frame
	void Update () 
	{
		if (targets.Count <= 8)
		{
			icon.SetActive(false);
			counterCross.gameObject.SetActive(false);
			counterText.gameObject.SetActive(false);
			targetContainer.SetActive(true);
        }
        else
		{
			icon.SetActive(true);
			counterCross.gameObject.SetActive(true);
			counterText.gameObject.SetActive(true);
			targetContainer.SetActive(false);

			// The text is compared first so the pop animation plays only when the count changes,
			// not every frame.
			if (counterText.text != targets.Count.ToString())
			{
				counterText.text = targets.Count.ToString();
				// Two scale animations are stacked: one grows from VAR.V1 to VAR.V2 over 0.1 s,
				// and one starts at 0.3 s and scales back to VAR.V1.
				counterText.gameObject.AddComponent<LTA_Scale>().Activate(VAR.V1, VAR.V2, 0.1f, 0, true, false, true);
				counterText.gameObject.AddComponent<LTA_Scale>().Activate(null, VAR.V1, 0.1f, 0.3f, true, false, true);
			}
		}

	}
}
