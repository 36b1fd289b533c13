/*
 * The first time wheelState reads 1, disables this object's Nastroj and enables its
 * OnClickTransform; the appended flag keeps the swap from repeating.
 */
using UnityEngine;

public class WheelController : MonoBehaviour {

    private Nastroj _n;
    private OnClickTransform _oct;

    private bool appended = false;

    private void Start () {
        _n = this.gameObject.GetComponent<Nastroj>();
        _oct = this.gameObject.GetComponent<OnClickTransform>();
	}
	
	private void FixedUpdate () {
        if(LevelHandler.getHandler().getLevelData("wheelState") == 1 && !appended) {
            _n.enabled = false;
            appended = true;
            _oct.enabled = true;
        }
	}
}
