/*
 * Runs the plate animation after an omelette lands on it. It plays a one-time sound and slides the
 * plate left 4.5 units per fixed step until x passes -580. It then shows the empty plate sprite,
 * detaches the omelette, attaches the cheese, and slides back until x reaches 257. There the
 * cheese's Predmet, turned off at Start, is turned on.
 */
using UnityEngine;

public class PlateMonoBH : MonoBehaviour {
    private GameObject cheese;
    private Predmet _cheeseItem;
    public bool omeleteIn = false;
    private Transform _tran;
    private bool returning = false;
    private tk2dSprite _sprite;
    private bool audioPlayed = false;
	// Use this for initialization
	void Start () {
        this._tran = this.gameObject.transform;
        this.cheese = GameObject.Find("cheese");
        this._cheeseItem = this.cheese.GetComponent<Predmet>();
        this._sprite = this.gameObject.GetComponent<tk2dSprite>();
        this._cheeseItem.enabled = false;
	}
	void FixedUpdate () {
        if (omeleteIn) {
            // audioPlayed limits the sound to one play even though omeleteIn stays true.
            if (!(audio == null) && !audioPlayed) {
                if (!(audio == null)) {
                    if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn) {
                        audio.Play();
                    }
                }
                audioPlayed = true;
            }
            if (!returning) {
                _tran.position = new Vector3( _tran.position.x - 4.5f, _tran.position.y, _tran.position.z);
                // During the outward slide, child 0 is held 16 units above the plate's centre.
                _tran.GetChild(0).localPosition = new Vector3(0, 16, _tran.GetChild(0).localPosition.z);
                if (_tran.position.x < -580) {
                    returning = true;
                    _sprite.SetSprite("plte");
                    // Child 0 is detached first, so the cheese, parented next, takes its place as
                    // the plate's child.
                    _tran.GetChild(0).transform.parent = null;
                    cheese.transform.parent = _tran;
                }
            }
            if (returning) {
                // The return stops at x 257, and from then on the cheese's Predmet is turned on
                // every step.
                if (_tran.position.x < 257) {
                    _tran.position = new Vector3(_tran.position.x + 4.5f, _tran.position.y, _tran.position.z);
                } else {
                    this._cheeseItem.enabled = true;
                }
            }
		
		}
	}
}
