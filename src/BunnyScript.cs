/*
 * Lets one well-timed click scare the bunny: OnBunnyClick moves bunnyState from 0 to 1 and starts
 * a countdown, and FixedUpdate, when it runs out, frees the carrot and sets bunnyState to 2.
 */
using UnityEngine;

public class BunnyScript : MonoBehaviour {
	public Transform carrot;

	bool visible = false;
	/// <summary>
	/// -1 means no countdown is running.
	/// </summary>
	float _delay = -1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		if (_delay != -1) {
			_delay -= Time.fixedDeltaTime;
			if (_delay < 0) {
				_delay = -1;
				carrot.transform.parent = null;
				carrot.GetComponent<Nastroj>().enabled = true;
				LevelHandler.getHandler().appendData("bunnyState", 2);
			}
		}
	}

	public void OnBunnyClick() {
		// A click counts only while the looping Bunny0 clip is between 0.3 and 1.15 seconds into
		// its cycle.
		float animTime = animation["Bunny0"].time % animation["Bunny0"].length;
		if (animTime < 0.3f || animTime > 1.15f)
			return;

		if (LevelHandler.getHandler().getLevelData("bunnyState") == 0) {
			LevelHandler.getHandler().appendData("bunnyState", 1);
			animation["bunnyScared"].speed = 2f;
			animation.CrossFade("bunnyScared");
			// At speed 2 the clip plays in half its length, so a 1.6 s clip gives a 0.8 s delay.
			_delay = animation["bunnyScared"].length / 2;
			if (audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
				audio.Play();
		}
	}
}
