/*
 * A pan that takes the bowl only while it sits on a disc, then cooks the bowl while that disc's
 * switch is on. After enough cooking steps it renames its content child to omelette, the name
 * PlateScript checks for when the pan is used on the plate.
 */
using UnityEngine;

public class PanScript : Container {
    public static string[] acceptableItems = { "bowl" };
    private tk2dSprite content;
    public int currentDisc = -1;
    bool cooked = false;
    int cookingTime = 0;
    LevelHandler _lvlhan = LevelHandler.getHandler();
    public override bool canPutInObject(GameObject o) {
        foreach (string a in acceptableItems) {
            if (a.Equals(o.name)) { 
                // currentDisc stays -1 until PanDisc sets it, so a pan off the stove refuses the
                // bowl.
                if (currentDisc != -1) { 
                    return true; 
                } 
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
        // The first call only caches the content sprite and returns.
        if (content == null) { this.content = this.gameObject.transform.GetChild(0).gameObject.GetComponent<tk2dSprite>(); return; }
        if (Contains("bowl")) {
            content.gameObject.renderer.enabled = true;
            if (this.currentDisc != -1) {
                // Switch objects are found by name, so Switch N must pair with the disc whose ptr
                // is N.
                GameObject _switch = GameObject.Find("Switch" + this.currentDisc);
                if (this.gameObject.transform.childCount > 0 && _switch != null) {
                    SwitchScript _swsc = _switch.GetComponent<SwitchScript>();
                    if (_swsc._value) {
                        // The cooking sound plays only on the first step with the switch on, while
                        // cookingTime is still 0.
                        if (cookingTime == 0 && !(audio == null)) {
                            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn) {
                                audio.Play();
                            }
                        }
                        // cookingTime rises to 16 over 16 steps with the switch on, and the 17th
                        // step cooks; turning the switch off pauses the count without resetting
                        // it.
                        if (cookingTime > 15) {
                            cooked = true;
                            content.gameObject.name = "omelette";
                            content.SetSprite(content.GetSpriteIdByName("omelette 1"));
                            content.gameObject.transform.localScale = new Vector3(0.82f, 0.35f, 1);
                        } else {
                            cookingTime++;
                        }
                    }
                }
            }
        }
    }
}
