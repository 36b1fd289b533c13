/*
 * Opens the microwave door once MicrowaveKeyboard.unlocked becomes true: one sound, the open
 * sprite and an enabled cheese Predmet. Start clears that static flag first.
 */
using UnityEngine;

public class MicrowaveDoorScript : MonoBehaviour {
	private tk2dSprite _sp;
	public GameObject cheese;
	bool unlocked=false;
	void Start () {
		_sp = this.gameObject.GetComponent<tk2dSprite> ();
		MicrowaveKeyboard.unlocked = false;
	}
	
	void FixedUpdate () {
		if (!unlocked && MicrowaveKeyboard.unlocked) {
			if(this.audio!=null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn){
				audio.Play();
			}
			unlocked=true;
			_sp.SetSprite (_sp.GetSpriteIdByName("microwave-doorso"));
			cheese.GetComponent<Predmet>().enabled=true;

		}
	}
}
