/*
 * Once garageState is 1, shrinks the door vertically each physics step, then enables the cheese's
 * Predmet and teleports it one time.
 */
using UnityEngine;

public class GarageScript : MonoBehaviour
{
    public GameObject cheese;

    private float state = 1.0f;
    private bool audioPlayed = false;
    private bool ported = false;
    
    private void pullUp() 
    {
        if(!audioPlayed) {
            audioPlayed = true;
            if(audio != null && AudioHandler.GetInstance().SoundOn) {
                audio.Play();
            }
        }
    
        // Scale drops 0.005 per step from 1.0 until it is no longer above 0.15, about 170 steps.
        // The teleport is retried each step until the item exists.
        if(state > 0.15f) {
            state -= 0.005f;

        } else if(!ported) {
            Predmet p = cheese.GetComponent<Predmet>();
            p.enabled = true;
            if (p._item != null)
            {
                p._item.teleport(new Vector3(159.8503f, 294.9957f, -62.005f));
                ported = true;
            }
        }

        this.gameObject.transform.localScale = new Vector3(1.0f, state, 1.0f);
    }

	private void Start ()
	{
	
	}
	
	private void FixedUpdate ()
	{
        if(LevelHandler.getHandler().getLevelData("garageState") == 1)
        {
            pullUp();
        }
	}
}
