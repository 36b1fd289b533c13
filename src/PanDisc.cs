/*
 * A stove disc that a pan can be used on. Using the pan snaps it 75 units above the disc, changes
 * its sprite and stores this disc's ptr in PanScript.currentDisc, which PanScript uses to find the
 * matching Switch.
 */
using UnityEngine;

public class PanDisc : Container {
    public int ptr;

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
        if (o.name.Equals("Pan")) {
            if (!(audio == null)) {
                if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn) { 
                    audio.Play(); 
                }
            }
            // The pan is moved through its tool Item's teleport and keeps its own z.
            o.GetComponent<Nastroj>()._toolItem.teleport(new Vector3(this.gameObject.transform.position.x, this.gameObject.transform.position.y + 75f ,o.transform.position.z));
            tk2dSprite _tk2d = o.GetComponent<tk2dSprite>();
            _tk2d.SetSprite(_tk2d.GetSpriteIdByName("pan-1"));
            o.GetComponent<PanScript>().currentDisc = this.ptr;
        }
    }

    public override void secUpdate() {

    }
}
