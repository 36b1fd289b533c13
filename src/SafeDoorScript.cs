/*
 * Opens the safe once TreasureKeyboard.unlocked becomes true, after Start clears that static flag:
 * one sound, the open sprite, an enabled cheese Predmet and a hidden keyboard object.
 */
using UnityEngine;

public class SafeDoorScript : MonoBehaviour {
	private tk2dSprite _sp;
	public GameObject cheese;
	bool unlocked=false;
	public GameObject keyboardObject;
	void Start () {
		_sp = this.gameObject.GetComponent<tk2dSprite> ();
		TreasureKeyboard.unlocked = false;
	}
	
	void FixedUpdate () {
		if (!unlocked && TreasureKeyboard.unlocked) {
			unlocked=true;
			if(this.audio!=null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn){
				audio.Play();
			}
			_sp.SetSprite (_sp.GetSpriteIdByName("safe-doorso"));		
			
			cheese.GetComponent<Predmet>().enabled=true;
			keyboardObject.renderer.enabled = false;
		}
	}
}
