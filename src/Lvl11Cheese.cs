/*
 * Every frame, the Predmet is enabled exactly while cheeseProductionState is 2.
 */
using UnityEngine;

public class Lvl11Cheese : MonoBehaviour {

	private void Start () {

	}


	void Update () {
        Predmet pr = this.gameObject.GetComponent<Predmet>();
        pr.enabled = LevelHandler.getHandler().getLevelData("cheeseProductionState") == 2;
	}
}
