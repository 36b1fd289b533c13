/*
 * Drives a snail that shuttles left and right, spawning a random piece of garbage at the left edge
 * and releasing it at the right edge. Start builds nine far-off templates from the scene's G
 * objects. FixedUpdate moves the snail 8 units per step and counts spawned pieces not yet in a
 * container. It stops spawning when that count would reach MaxAmountOfObjectsIn.
 */
using UnityEngine;
using System.Collections.Generic;

public class SnailScript : MonoBehaviour {
    private GameObject objectPushing = null;
    private Predmet _predmet = null;
    public GameObject eyesL;
    private GameObject head;
    private tk2dSprite _headSprite;
    private GameObject eyesR;
    public bool way;
    private Transform _tran;
    private int amountOfObjectsIn = 0;
    private List<GameObject> garbage = new List<GameObject>();
    private List<GameObject> createdObjects = new List<GameObject>();
    int MaxAmountOfObjectsIn = 10;

    void Start () {
        _tran = this.gameObject.transform;
        eyesR = _tran.GetChild(1).gameObject;
        head = _tran.GetChild(2).gameObject;
        _headSprite = head.GetComponent<tk2dSprite>();
        // For i from 1 to 3, the three clones land at indices (i*3)-3, +1 and +2, that is 0-2, 3-5
        // and 6-8, which is why each rename uses those indices.
        for (int i = 1; i < 3+1; i++) {
            garbage.Add((GameObject)Instantiate(GameObject.Find("G" + i + "R"), new Vector3(-99000, -99000, _tran.position.z), _tran.rotation));
            // Renaming strips the (Clone) suffix that Instantiate adds, so the bins can match the
            // bare name.
            garbage[(i*3)-3].name = "G" + i + "R";
            garbage.Add((GameObject)Instantiate(GameObject.Find("G" + i + "G"), new Vector3(-90000, -99000, _tran.position.z), _tran.rotation)); 
            garbage[(i * 3)+1-3].name = "G" + i + "G";
            garbage.Add((GameObject)Instantiate(GameObject.Find("G" + i + "B"), new Vector3(-90000, -99000, _tran.position.z), _tran.rotation));
            garbage[(i * 3) + 2 - 3].name = "G" + i + "B";
        }
	}
    void FixedUpdate() {
        //Dirty tho, works
        foreach (GameObject a in createdObjects) {
            // At most one placed piece is removed per step; the break is needed because changing
            // the list inside the foreach would throw on the next iteration.
            if (a != null) {
                Predmet _pr = a.GetComponent<Predmet>();
                if (_pr != null && _pr._item != null && _pr._item.inContainer) {
                    createdObjects.Remove(a);
                    amountOfObjectsIn--;
                    break;
                }
            }
        }
        // With 9 pieces out, a snail heading left parks once it passes x -640.
        if (amountOfObjectsIn + 1 >= MaxAmountOfObjectsIn && !way) { if (_tran.position.x < -640) { return; }   }
        if (!way) {
            this.audio.enabled = false;
            _tran.localScale = new Vector3(-1, 1, 1);
            eyesR.renderer.enabled = true;
            _tran.position = new Vector3(_tran.position.x - 8, _tran.position.y, _tran.position.z);
            // On the way back, the last piece is dropped from objectPushing once its y is 520 or
            // below; its Predmet was already turned on at the right edge.
            if (objectPushing != null) {
                if (objectPushing.transform.position.y > 520f) {
                    
                } else {
                    this._predmet.enabled = true;
                    objectPushing = null;
                }
                
            }
            // At the left edge the head sprite resets; while the cap is reached the spawn is
            // skipped and way is left unchanged, so the snail stays parked.
            if (_tran.position.x < -650) {
                _headSprite.SetSprite(_headSprite.GetSpriteIdByName("snail-1"));
                if (amountOfObjectsIn + 1 >= MaxAmountOfObjectsIn) {return;}
                amountOfObjectsIn++;
                objectPushing = null;
                if (objectPushing == null) {
                    int rand = Random.Range(0, garbage.Count);
                    // The new piece appears 300 to the right of and 250 above the snail at z -15.
                    // It takes the template's bare name and keeps its Predmet off until the right
                    // edge.
                    objectPushing = (GameObject)Instantiate(garbage[rand], new Vector3(_tran.position.x + 300, _tran.position.y + 250, -15), _tran.rotation);
                    createdObjects.Add(objectPushing);
                    objectPushing.name = garbage[rand].name;
                    _predmet = objectPushing.GetComponent<Predmet>();
                    _predmet.enabled = false;
                }
                way = !way;
            }
        }
        else {
            // The travel sound runs only on the rightward leg, and only when sound is on.
            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn) {
                this.audio.enabled = true;
            } else {
                this.audio.enabled = false;
            }
            _tran.localScale = new Vector3(1, 1, 1);
            eyesR.renderer.enabled = false;
            _tran.position = new Vector3(_tran.position.x + 8, _tran.position.y, _tran.position.z);
            // Past x 500 the carried piece's Predmet is turned on and the snail turns back;
            // objectPushing is still set here because it is cleared only on the leftward leg.
            if (_tran.position.x > 500) {
                _headSprite.SetSprite(_headSprite.GetSpriteIdByName("snail-2"));
                _predmet = objectPushing.GetComponent<Predmet>();
                _predmet.enabled = true;
                way = !way;
            } 
        }
	}
}
