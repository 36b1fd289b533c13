/*
 * Lets the cheese be used only while no object whose name starts with G lies within 350 units of
 * it. The scan over ZHandler.listedObjects is spread across fixed steps, one object per step, and
 * its result is applied to the Predmet only after a full pass.
 */
using UnityEngine;

public class LVL02Cheese : MonoBehaviour {
    private Predmet _predmet;
    private Transform _tran;
    bool _enabled = false;
    int updateProgress = 0;
    void Start () {
        this._predmet = this.gameObject.GetComponent<Predmet>();
        this._tran = this.gameObject.transform;
	}
    void FixedUpdate() {
        // While the cheese is dragged, the scan pauses and keeps its progress.
        if (_predmet._item.beingDrag) { return; }
        // With 4 listed objects, four steps check indices 0 to 3; the fifth applies the result,
        // resets, and checks index 0 again.
        if (updateProgress >= ZHandler.listedObjects.Count) {
            _predmet.enabled = _enabled;
            updateProgress = 0;
        }
        if (updateProgress == 0) {
            _enabled = true;
        }
        
        
        GameObject o = ZHandler.listedObjects[updateProgress];
        if (o != null && o.name.StartsWith("G")) {
            // Distance is measured in x and y only; z is ignored.
            float dist = Mathf.Sqrt((_tran.position.x - o.transform.position.x) * (_tran.position.x - o.transform.position.x) + (_tran.position.y - o.transform.position.y) * (_tran.position.y - o.transform.position.y));
            if (dist < 350) {
                _enabled = false;
            }
        }
        updateProgress++;
    }
}
