/*
 * Shows the whole-egg sprite while the egg is dragged and the half-egg sprite otherwise; both
 * sprite ids are looked up once at Start.
 */
using UnityEngine;

public class EggScript : MonoBehaviour {
    private Predmet _pred;
    private tk2dSprite _sprite;
    private int halfEgg, fullEgg;
	// Use this for initialization
	void Start () {
        this._pred = this.gameObject.GetComponent<Predmet>();
        this._sprite = this.gameObject.GetComponent<tk2dSprite>();
        halfEgg = _sprite.GetSpriteIdByName("half-egg");
        fullEgg = _sprite.GetSpriteIdByName("egg");
	}
	
	// Update is called once per frame
	void Update () {
        // The sprite is set only when it differs, so SetSprite does not run again on every frame.
        if (_pred != null && _pred._item != null) { 
            if (_pred._item.beingDrag) { if (_sprite.spriteId != fullEgg) { _sprite.SetSprite(fullEgg); } }
            else { if (_sprite.spriteId != halfEgg) { _sprite.SetSprite(halfEgg); } }
        }
	}
}
