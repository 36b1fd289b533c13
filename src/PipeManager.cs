using UnityEngine;

/// <summary>
/// Polls one pipe child per physics step and unlocks when every pipe reads as correct.
/// </summary>
public class PipeManager : MonoBehaviour
{
    private bool[] bValues;
    public GameObject red;
    public GameObject red_on;
    public GameObject green;
    public GameObject green_on;
    private bool beepV = false;

    private int beep = 10;

    private int ptr = 0;

    private bool unlocked = false;
    private int dissapearTimer = -1;
	
	private void Start ()
	{
        // The last four children are not pipes, so they are left out of the checks.
        bValues = new bool[this.gameObject.transform.GetChildCount() - 4];
	}
	
	private void FixedUpdate ()
	{
        beep--;
        // The light toggles every 10 steps: red while locked, green once unlocked.
        if (beep <= 0)
        {
            beep = 10;
            beepV = !beepV;

            if(!unlocked)
            {
                red_on.SetActive(beepV);
            }
            else
            {
                green_on.SetActive(beepV);
            }
        }


	    // After a solve, the timer counts down 50 steps and then hides the puzzle. Below zero it
	    // just keeps decreasing.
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
            // The full check runs only after a complete pass over all pipes.
            if (ptr >= bValues.Length)
            {
                ptr = 0;
                checkAllValues();
            }

            checkValue(ptr);
            ptr++;
        }
	}

    private void checkValue(int i)
    {
        pipeScript ps = this.gameObject.transform.GetChild(i).gameObject.GetComponent<pipeScript>();
        if (ps != null)
        {
            // A pipe counts as correct at rotation 0, or when it is marked as not needed.
            bValues[i] = (ps.rot == 0 || ps.unnessary);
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
        // Returns early while the hide countdown is running.
        if (dissapearTimer > 0) return;

         bool allOK = true;

         foreach(bool b in bValues)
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

             for(int i = 0; i < bValues.Length; i++)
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
