/*
 * Shows one brick by parenting it, setting its position and choosing its colour sprite, where
 * colour 1 uses index 0. For a creature 1-4 it clones the matching template as a child just in
 * front (z -0.1). The animate methods add a scale-to-zero animation to the creature or the brick.
 * Calling animateCreatureVanish on a brick that was given no creature would use a null field.
 */
using UnityEngine;

/// <summary>
/// Shows one brick: its colour sprite, and the creature it carries as a child.
/// </summary>
public class BrickController : MonoBehaviour {
	public Sprite[] colorSprites;
	public GameObject[] creaturesTemplate;

	private GameObject creature;

	public void setBrick(Brick brick, Transform parent, Vector3 localPosition) {
		transform.SetParent (parent);
		transform.localPosition = localPosition;
		GetComponent<SpriteRenderer> ().sprite = colorSprites [brick.color - 1];
		if (brick.special > 0) {
			creature = Instantiate (creaturesTemplate [brick.special - 1]);
			creature.transform.SetParent (transform);
			creature.transform.localPosition = new Vector3 (0, 0, -0.1f);
			creature.SetActive (true);
		}
		gameObject.SetActive (true);
	}

	public void animateCreatureVanish() {
		creature.AddComponent<LTA_Scale> ().Activate (null, VAR.V0, 0.3f, 0, true, true, true);
	}

	public void animateClear(float delay) {
		gameObject.AddComponent<LTA_Scale> ().Activate (null, VAR.V0, 0.2f, delay, true, true, true);
	}
}
