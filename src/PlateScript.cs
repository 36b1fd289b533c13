/*
 * Lets the pan be used on the plate. If the pan holds a child named omelette, that child moves
 * onto the plate and PlateMonoBH is flagged to start the serving animation.
 */
using UnityEngine;

public class PlateScript : Container {
    private PlateMonoBH _mono;
    LevelHandler _lvlhan = LevelHandler.getHandler();

    public override bool canPutInObject(GameObject o) {
        return false;
    }
    public override bool canUseOnObject(GameObject o) {
        if (o.name.Equals("Pan")) {
            return true;
        } 
        return false;
    }
    public override void useOnGameObject(GameObject o) {
        // Only the pan's first child is checked, and PanScript must already have renamed it
        // omelette.
        if (o.name.Equals("Pan") && o.transform.childCount != 0 && o.transform.GetChild(0).name.Equals("omelette")) {
            // Local x and y are zeroed while the omelette is still under the pan, which centres it
            // on the pan; reparenting then keeps that world position.
            o.transform.GetChild(0).transform.localPosition = new Vector3(0 ,0 , o.transform.GetChild(0).transform.localPosition.z);
            o.transform.GetChild(0).transform.parent = this.gameObject.transform;
            // PlateMonoBH is looked up lazily here and in secUpdate, so it is found whichever of
            // the two runs first.
            if (this._mono == null) { this._mono = this.gameObject.GetComponent<PlateMonoBH>(); }
            this._mono.omeleteIn = true;
        }
    }
    public override void secUpdate() {
        if (this._mono == null) {
            this._mono = this.gameObject.GetComponent<PlateMonoBH>();
        }
    }
}
