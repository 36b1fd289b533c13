/*
 * Pulling the cork hides the water, turns on the key's Predmet and leaves the cork at a fixed spot
 * with its second sprite.
 */
using UnityEngine;

public class CorkScript : ActivateItem {
    public GameObject water;
    public GameObject key;
	// Use this for initialization
	public override void onStart () {
	
	}
	public override void onAction () {
        water.renderer.enabled = false;
        Predmet _predm = key.GetComponent<Predmet>();
        // Turning on the key's Predmet here is what frees the key; the cork itself is then moved
        // to a fixed world point with z -8.
        _predm.enabled = true;
        if (!(audio == null)) {
            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn) {
                audio.Play();
            }
        }
        this.gameObject.transform.position = new Vector3(563f,908f, -8f);
        tk2dSprite _sprite = this.gameObject.GetComponent<tk2dSprite>();
        _sprite.SetSprite(_sprite.GetSpriteIdByName("cork2"));
	}
}
