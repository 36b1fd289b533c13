using UnityEngine;

public class DestroyWhenSoundOn : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Removes itself as soon as sound is on, whether this object or anything else turned it
		// on.
		if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			Destroy(gameObject);
	}

	public void AppendClick() {
		MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn = true;
	}
}
