/*
 * Builds blocky terrain at start: a 40 by 58 grid of columns, each one to three cubes tall. Every
 * cube is a clone of a template with a random material and is parented under this object.
 */
using UnityEngine;

public class TerrainController : MonoBehaviour {

	public GameObject cube;
	public Material[] mats;

	// Use this for initialization
	void Start () {
		for (int i = -20; i < 20; i ++){
			for (int j = -28; j < 30; j ++){
				// Range(1,7) yields 1 to 6. Values 1 to 3 give height 1, values 4 and 5 give
				// height 2, and 6 gives height 3.
				var r = UnityEngine.Random.Range(1, 7);
				if (r < 4){
					r = 1;
				} else if (r < 6){
					r = 2;
				} else {
					r = 3;
				}
				for (int k = 0; k < r; k ++){
					var o = Instantiate(cube);
					o.GetComponent<Renderer>().material = mats[UnityEngine.Random.Range(0, mats.Length)];
					o.transform.SetParent(transform);
					o.transform.localPosition = new Vector3(i, k, j);
					o.transform.localScale = VAR.V1;
					o.transform.localEulerAngles = VAR.V0;
					o.SetActive(true);
				}
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
