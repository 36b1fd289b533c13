/*
 * Makes a gift open on a quick tap. Start claims a free type from GiftManager, and onDown/onUp
 * time the press. A short tap plays the animation and, half a second later, that type's sound.
 */
using UnityEngine;
using System.Collections;

public class GiftScript : MonoBehaviour {
	public Nastroj nastroj;
	public GameObject unactiveWhenActive;
	public int soundType = 0;
	float _initTime = 0;
	// Use this for initialization
	void Start () {
		soundType = MonoSingleton<GiftManager>.GetInstance().getFreeGiftType();
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		// Dragging is allowed only while the blocking object is inactive.
		nastroj.enabled = !unactiveWhenActive.activeInHierarchy;
	}

	public void onDown() {
		_initTime = Time.time;

	}

	public void onUp() {
		float diff = Time.time - _initTime;
		Debug.Log(diff);
		// A press under 0.1 s counts as a tap only when the blocking object and the interface
		// controls are both hidden.
		if (diff < 0.1f && !unactiveWhenActive.activeInHierarchy && !MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible) {
			// Ends any drag the tap started so the gift stays put while it animates.
			nastroj._toolItem.beingDrag = false;
			animation.Play();
			StartCoroutine(delayedSound());
		}

	}

	public void onClick() {

	}

	public void onRelease() {

	}

	IEnumerator delayedSound() {
		yield return new WaitForSeconds(0.5f);
		if (MonoSingleton<GiftManager>.GetInstance().sounds[soundType] != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			MonoSingleton<GiftManager>.GetInstance().sounds[soundType].Play();
	}
}
