/*
 * Checks the level data every 33 fixed steps. Once the dish is full (dogDishState 2) while
 * fridgeState is still 0, it swaps the dog's child sprites and sets fridgeState to 1, which
 * FridgeScript picks up to open the fridge.
 */
using UnityEngine;

public class DogScript : MonoBehaviour {
    int updateTimer = 33;
    int fridgeOpenTimer = -1;
	// Use this for initialization
	void Start () {
        // Child 1 is the second dog pose, hidden until the dish is full.
        this.gameObject.transform.GetChild(1).renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
	}

    void FixedUpdate() {
        updateTimer--;
        if (updateTimer <= 0) {
            updateTimer = 33;
            // Both flags are read for the current level; once fridgeState is 1, this branch no
            // longer fires.
            if (LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel,"dogDishState") == 2 && LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, "fridgeState") == 0) {
                fridgeOpenTimer = 99;
                GameObject dish = GameObject.Find("dogDish");
                this.gameObject.transform.GetChild(0).renderer.enabled = false;
                this.gameObject.transform.GetChild(0).transform.GetChild(0).renderer.enabled = false;
                this.gameObject.transform.GetChild(1).renderer.enabled = true;
                LevelHandler.getHandler().appendData("fridgeState", 1);
                
            }
        }
        // fridgeOpenTimer counts down 99 steps and writes fridgeState again at 0; the next step
        // drops it to -1, which stops the countdown.
        if (fridgeOpenTimer != -1) {
            fridgeOpenTimer--;
            if (fridgeOpenTimer == 0) {
                LevelHandler.getHandler().appendData("fridgeState", 1);
            }
        }
    }
}
