/*
 * Toggles a stove switch: each action flips _value, rotates the switch 90 degrees one way or back,
 * and tints the disc named Disc plus pointer reddish or black. PanScript reads _value through the
 * matching Switch object to decide whether to cook.
 */
using UnityEngine;

public class SwitchScript : ActivateItem {
    public int pointer;
    private GameObject _disc;
    public bool _value = false;
	// Use this for initialization
	public override void onStart () {
        // The disc is found by name once, so it must exist when onStart runs.
        this._disc = GameObject.Find("Disc" + this.pointer);
	}
	public override void onAction () {
        tk2dSprite disc = this._disc.GetComponent<tk2dSprite>();
        if (!(audio == null)) {
            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn) {
                audio.Play();
            }
        }
        if (!_value) {
            disc.color = new Color(2, 0.5f, 0.5f, 1);
            this.gameObject.transform.Rotate(new Vector3(0, 0, 90));
            this._value = true;
        } else {
            disc.color = new Color(0, 0, 0, 1);
            this.gameObject.transform.Rotate(new Vector3(0,0,-90));
            this._value = false;
        }
	}
}
