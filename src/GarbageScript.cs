/*
 * Plays this object's impact sound on any collision whose relative speed exceeds 500, when sound
 * is on.
 */
using UnityEngine;

public class GarbageScript : MonoBehaviour {
    
	// Use this for initialization
	void Start () {
	
	}

    void OnCollisionEnter(Collision collision) {
        if (collision.relativeVelocity.magnitude > 500 && audio != null) {
            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn) {
                audio.Play();
            }
        }
    }
}
