/*
 * Gives each added object a z 0.01 below the one before, starting at -500, so the z values run
 * -500, -500.01 and so on, in order of addition. It also keeps a list of the objects.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZHandler {

	public static List<GameObject> listedObjects = new List<GameObject>();
	public static float currentZ = -500;

	public static void addObject(GameObject o){
		o.transform.position = new Vector3(o.transform.position.x, o.transform.position.y, currentZ);
		currentZ -= 0.01f;
		listedObjects.Add(o);
	}

}
