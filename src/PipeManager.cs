/*
 * Watches the pipe puzzle made of this object's children. Each physics step it samples one pipe's
 * rotation, and after every full pass it checks whether all pipes are correct. On success it
 * records pipestate 1, disables every pipe, plays a sound and deactivates itself 50 steps later. A
 * red or green light, depending on whether the puzzle is solved, toggles every 10 steps.
 */
using UnityEngine;

public class PipeManager : MonoBehaviour
{
    private bool[] pipeCorrect;
    public GameObject red;
    public GameObject red_on;
    public GameObject green;
    public GameObject green_on;
    private bool blinkOn = false;

    private int blinkTimer = 10;

    private int pipeIndex = 0;

    private bool unlocked = false;
    private int dissapearTimer = -1;
	
	private void Start ()
	{
        // Holds one flag for each child except the last four, indexed by child position.
        pipeCorrect = new bool[this.gameObject.transform.GetChildCount() - 4];
	}
	
	private void FixedUpdate ()
	{
        blinkTimer--;
        if (blinkTimer <= 0)
        {
            blinkTimer = 10;
            blinkOn = !blinkOn;

            if(!unlocked)
            {
                red_on.SetActive(blinkOn);
            }
            else
            {
                green_on.SetActive(blinkOn);
            }
        }


	    // The timer starts at -1 and keeps counting below zero until a solve sets it to 50; it
	    // then reaches 0 after 50 steps and the object deactivates.
	    if(dissapearTimer == 0)
	    {
	        this.unlocked = true;
	        this.gameObject.SetActive(false);
	    }
        else
        {
            dissapearTimer--;
        }

	    if(!unlocked)
        {
            // With 3 pipes, steps check pipes 0, 1 and 2; the fourth step resets the index, runs
            // the full check and checks pipe 0 again.
            if (pipeIndex >= pipeCorrect.Length)
            {
                pipeIndex = 0;
                checkAllValues();
            }

            checkValue(pipeIndex);
            pipeIndex++;
        }
	}

    private void checkValue(int i)
    {
        pipeScript ps = this.gameObject.transform.GetChild(i).gameObject.GetComponent<pipeScript>();
        if (ps != null)
        {
            // A pipe counts as correct at rotation 0 or when it is marked unnessary.
            pipeCorrect[i] = (ps.rot == 0 || ps.unnessary);
        }
    }

    private void Disable(int i)
    {
        pipeScript ps = this.gameObject.transform.GetChild(i).gameObject.GetComponent<pipeScript>();
        if (ps != null)
        {
            ps.enabled = false;
        }
    }

    private void checkAllValues()
    {
        if (dissapearTimer > 0) return;

         bool allOK = true;

         foreach(bool b in pipeCorrect)
         {
             if(!b)
             {
                 allOK = false;
             }
         }
         if(allOK)
         {
             unlocked = true;
             LevelHandler.getHandler().appendData("pipestate", 1);

             for(int i = 0; i < pipeCorrect.Length; i++)
             {
                 Disable(i);
             }

             if(audio != null && AudioHandler.GetInstance().SoundOn) {
                audio.Play();
             }

             dissapearTimer = 50;
         }
    }
}
