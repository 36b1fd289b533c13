/*
 * Snaps this clay piece into the first free, seeded slot near it, plays a spade animation and
 * records an optional level value. It then disables itself so the placement happens once.
 */
using UnityEngine;

public class ClayScript : MonoBehaviour {

    public Transform[] positions;
    public int modValue;
    public string modName;
    
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () 
	{
        for(int i = 0; i < positions.Length; i++) {
            Transform slot = positions[i];
            // Slot i pairs with the level key "seed" + i, and a slot is taken only if it is empty,
            // seeded and within 100 units.
            if(slot.childCount == 0 && LevelHandler.getHandler().getLevelData("seed" + i) == 1 
                && Vector3.Distance(slot.position, this.transform.position) < 100.0f)
            {
                this.transform.parent.parent.gameObject.animation.Play("SpadeAnim3");
                this.transform.parent = slot;
                this.transform.localPosition = Vector3.zero + new Vector3(0, 0, -1.0f);
                this.transform.localScale = Vector3.one;
                this.transform.localRotation = Quaternion.identity;

                if (modName != string.Empty)
                {
                    LevelHandler.getHandler().appendData(LevelHandler.getHandler().currentLevel, modName, modValue);
                }

                // Disabling also stops SpadeScript from picking this clay up again, because it
                // only takes clay whose ClayScript is enabled.
                this.enabled = false;

                if(audio != null && AudioHandler.GetInstance().SoundOn) {
                    audio.Play();
                }

                break;
            }
        }
	}
}
