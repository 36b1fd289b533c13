/*
 * Tracks a bowl recipe as a set of flags: eggs go in, then salt and pepper are used on the bowl,
 * then the whisk mixes it. canUseOnObject and useOnGameObject gate those steps in that order.
 * secUpdate turns the flags into the content sprite and turns the Predmet component on only once
 * the mix is done.
 */
using UnityEngine;

public class BowlScript : Container {
    private Predmet _pred;
    public bool mixed = false;
    public bool salted = false;
    public bool pepered = false;
    public int eggsIn = 0;
    public bool areEggsIn = false;
    private tk2dSprite content;
    LevelHandler _lvlhan = LevelHandler.getHandler();
    public override bool canPutInObject(GameObject o) {
        if (o.name.Equals("egg")) {
            if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn && audio) {
                audio.Play();
            }
            return true;
        }
        return false;
    }
    public override bool canUseOnObject(GameObject o) {
        if (o.name.Equals("Whisk")) {
            // The whisk is offered only after eggs, salt and pepper are in, and only once, because
            // mixed blocks it afterwards.
            return areEggsIn && salted && pepered && !mixed;
        } else if (o.name.Equals("Salt")) {
            return areEggsIn;
        } else if (o.name.Equals("Peper")) {
            return areEggsIn;
        }
        return false;
        
    }
    public override void useOnGameObject(GameObject o) {
        // These checks repeat those in canUseOnObject, so a use that skips that check still cannot
        // mix early or season an empty bowl.
        if (this.salted && this.pepered && o.name.Equals("Whisk") && this.areEggsIn) {
            this.mixed = true;
        }
        if (this.areEggsIn) {
            if (o.name.Equals("Salt")) {
                this.salted = true;
            }
            if (o.name.Equals("Peper")) {
                this.pepered = true;
            }
        }
    }

    public override void secUpdate() {
        // The first two calls only cache components and return, so the recipe state shows from the
        // third call on.
        if (_pred == null) {
            _pred = this.gameObject.GetComponent<Predmet>();
            return;
        }
        if (content == null) {
            content = this.gameObject.transform.GetChild(0).gameObject.GetComponent<tk2dSprite>();
            return;
        }
        
        // The three counts are checked in order and each later match overwrites the sprite. With
        // three eggs the bowl shows bowl-e3, and areEggsIn is set, which ends this block for good.
        if (!this.areEggsIn) {
            if (Contains("egg", 1)) {
                content.gameObject.renderer.enabled = true;
                this.eggsIn++;
                this.content.SetSprite(this.content.GetSpriteIdByName("bowl-e1"));
            } else {
                content.gameObject.renderer.enabled = false;
            }
            if (Contains("egg", 2)) {
                content.gameObject.renderer.enabled = true;
                this.eggsIn++;
                this.content.SetSprite(this.content.GetSpriteIdByName("bowl-e2"));
            } 
            if (Contains("egg", 3)) {
                content.gameObject.renderer.enabled = true;
                this.eggsIn++;
                this.content.SetSprite(this.content.GetSpriteIdByName("bowl-e3"));
                this.areEggsIn = true;
            } 
        }
        // The sprite becomes bowl-es with either seasoning, bowl-esp with both and bowl-mixed
        // after whisking; once seasoned, the egg sprites are never shown again.
        if (this.salted || this.pepered) {
            content.gameObject.renderer.enabled = true;
            this.content.SetSprite(this.content.GetSpriteIdByName("bowl-es"));
            if (this.pepered && this.salted) {
                this.content.SetSprite(this.content.GetSpriteIdByName("bowl-esp"));
                if (this.mixed) {
                    this.content.SetSprite(this.content.GetSpriteIdByName("bowl-mixed"));
                    this._pred.enabled = true;
                }
            }
        } else {
            // Predmet is switched off while the bowl is unseasoned; between seasoning and mixing
            // it keeps whatever state it had.
            this._pred.enabled = false;
        }
        
    }
}
