/*
 * A switch that flips its on state on each action and plays its sound when allowed. On hides the
 * darkness, shows UpperNum, hides BottomNum and shows the switch-on sprite; off reverses all three
 * and shows the switch-off sprite.
 */
using UnityEngine;

public class LightSwitchScript :ActivateItem {
	
	public GameObject UpperNum;
	public GameObject BottomNum;
	public GameObject darkness;

	public bool _value = false;


	public override void onStart() {
		
	}

	public override void onAction() {
		_value = !_value;
		if(this.audio!=null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn){
			audio.Play();
		}
		if (_value) {
			tk2dSprite sprite = gameObject.GetComponent<tk2dSprite> ();
			darkness.renderer.enabled = false;
			UpperNum.renderer.enabled = true;
			BottomNum.renderer.enabled = false;
			sprite.SetSprite (sprite.GetSpriteIdByName ("switch-on"));
		} else {

			tk2dSprite sprite = gameObject.GetComponent<tk2dSprite> ();
			darkness.renderer.enabled = true;
			BottomNum.renderer.enabled = true;
			UpperNum.renderer.enabled = false;
			sprite.SetSprite (sprite.GetSpriteIdByName ("switch-off"));
		}



	}   

	
}
