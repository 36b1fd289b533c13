/*
 * Every 10 physics steps, enables the first sprite changer once the Nastroj tool is disabled.
 * After the first changer has changed its sprite, it hands over to a second changer if one exists.
 */
using UnityEngine;

public class INailedIt : MonoBehaviour {

    /*---------------------------INITIALIZARE OBIECTE---------------------------------*/ 
    private SpriteChangingObject[] sco;
    private Nastroj nas;
	private int updateRate = 10;
	
    /*--------------------------START--------------------------*/
    public void Start () {
	    sco = this.gameObject.GetComponents<SpriteChangingObject>();
		nas = this.gameObject.GetComponent<Nastroj>();
	}
	
	public void FixedUpdate () {
		updateRate--;
		if(updateRate <= 0) {
			updateRate = 10;
			if(!nas.enabled) {
				sco[0].enabled = true;
				
                // In the NailPositionBot slot the first changer targets a different sprite and mod
                // value.
                if(this.transform.parent.gameObject.name == "NailPositionBot") {
                    sco[0].ChangeToSprite = "nail-3";
                    sco[0].modValue = 2;
                }
			}
			
			if(sco[0].hasBeenChanged) {
				sco[0].enabled = false;
				if(sco.Length > 1) {
                    sco[1].enabled = true;
                }
			}
		}
	}
}
