/*
 * Opens the fridge once fridgeState becomes 1 for the current level: it swaps the closed and open
 * door children and teleports the cheese's Item to a fixed point with z -200. opened makes this
 * happen only once.
 */
using UnityEngine;

public class FridgeScript : MonoBehaviour {
    private Vector3 rotDest = new Vector3(0, 0, 0);
    private Transform door;
    private Transform _tran;
    private GameObject cheese;
    private bool opened;
	// Use this for initialization
	void Start () {
        door = gameObject.transform.GetChild(0);
        _tran = this.gameObject.transform;
        this.cheese = GameObject.Find("cheese");
	}
	
	// Update is called once per frame
	void Update () {
	}

    void FixedUpdate() {
        // fridgeState is polled every fixed step rather than signalled, so any script that sets it
        // to 1 opens the fridge.
        if (LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, "fridgeState") == 1 && !opened) {
            this.opened = true;
            _tran.GetChild(0).renderer.enabled = false;
            _tran.GetChild(1).renderer.enabled = true;
            Item _it = this.cheese.GetComponent<Predmet>()._item;
            _it.teleport(new Vector3(281.84174f, 676.60974f, -200));
        }
    }

    public void requestRotate(Vector3 rot) {
        this.rotDest = rot;
    }
}
