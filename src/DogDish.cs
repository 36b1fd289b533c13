/*
 * Handles the dog's dish: the dish accepts five named items, and secUpdate turns its contents into
 * a dogDishState of 0, 1 or 2 in the level data. Reaching 2 also sets fridgeState and swaps the
 * angry dog for the calm one; DogScript and FridgeScript read both values from the same level
 * data.
 */
using UnityEngine;

public class DogDish : Container
{
    public GameObject angryDog;
    public GameObject calmDog;
    LevelHandler _lvlhan = LevelHandler.getHandler();
    public static string[] acceptableItems = {"box1","box2","can1","can2","waterBottle"};

    public override bool canPutInObject(GameObject o) {
        foreach (string a in acceptableItems) {
            if (a.Equals(o.name)) { 
                        if (!(audio == null)) {
                            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn) { 
                                audio.Play();
                        }
                    }
                    return true; 
            } 
        }
        return false;
    }
    public override bool canUseOnObject(GameObject o) {
        return false;
    }
    public override void useOnGameObject(GameObject o) {
        
    }

    public override void secUpdate() {
        // value is 2 only when all five items are inside, 1 when at least one is, and 0 otherwise;
        // for example, can1 and box2 alone give 1.
        int value = 0;
        if (Contains("box1") && Contains("box2") && Contains("can1") && Contains("can2") && Contains("waterBottle")) {
            value = 2;
        } else 
        if (Contains("can1")) {
            value = 1;
        } else
        if (Contains("can2")) {
            value = 1;
        } else
        if (Contains("box1")) {
            value = 1;
        } else
        if (Contains("box2")) {
            value = 1;
        } else
        if (Contains("waterBottle")) {
            value = 1;
        }
        // Writing only on a change keeps the dog swap and the fridge flag from firing on every
        // update.
        if (_lvlhan.getLevelData(LevelHandler.getHandler().currentLevel, "dogDishState") != value) {
            _lvlhan.appendData(LevelHandler.getHandler().currentLevel, "dogDishState", value);
            if (value == 2) {
                // This appendData call takes no level argument, unlike the call above it.
                _lvlhan.appendData("fridgeState", 1);
                angryDog.SetActive(false);
                calmDog.SetActive(true);
            }
        }
        // The dish shows as filled once anything is in it and is not switched back here if items
        // leave.
        if (value != 0) {
            GameObject dish = GameObject.Find("dogDish");
            dish.transform.GetChild(0).renderer.enabled = false;
            dish.transform.GetChild(1).renderer.enabled = true;
        }
    }
}
