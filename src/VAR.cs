/*
 * Shared constant vectors and colours: zero, uniform scales 1, 1.5 and 2, transparent, white and
 * black.
 */
using UnityEngine;

public static class VAR {
	public static Vector3 V0 = new Vector3(0,0,0);
	public static Vector3 V1 = new Vector3(1,1,1);
	public static Vector3 V1_5 = new Vector3(1.5f,1.5f,1.5f);
	public static Vector3 V2 = new Vector3(2,2,2);
	public static Color C0 = new Color (0, 0, 0, 0);
	public static Color White = new Color (1, 1, 1, 1);
	public static Color Black = new Color (0, 0, 0, 1);
}
