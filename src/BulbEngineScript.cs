using UnityEngine;
using System.Collections.Generic;

public class BulbEngineScript : MonoBehaviour {
	List<GameObject> map = new List<GameObject> ();
	// Use this for initialization
	void Start () {

		int x = 0;
		int y = 0;

		// Loop wraps x after 3, so 16 bulbs become x 0..3, y 0..3, the last being Bulb33, on
		// LightBulb's four-wide map.
		for (int i = 0; i < 16; ++i) {
		GameObject bulb= (GameObject)GameObject.Instantiate(GameObject.Find("Bulb"));
			bulb.name="Bulb"+x+""+y;
			map.Add(bulb);
			x++;
			if(x > 3){
				x = 0;
				y++;
			}
		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
