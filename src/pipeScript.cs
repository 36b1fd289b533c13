/*
 * A pipe piece that starts at a random quarter-turn rotation and turns a further 90 degrees on
 * each click. PipeManager reads rot to judge the puzzle.
 */
using UnityEngine;

public class pipeScript : MonoBehaviour
{
    private ClickableObject _co;
	private bool mouseDown = false;

	public int rot;
	public bool unnessary = false;

	private void Start ()
	{
		_co = new ClickableObject(this.gameObject);
		rot = Random.Range(0, 4);
		if(rot >= 4)
		{
			rot -= 4;
		}

        Transform trans = this.gameObject.transform;
        trans.rotation = Quaternion.identity;
        trans.eulerAngles = new Vector3(0, 0, 90 * rot);
        
	}
	
	private void FixedUpdate ()
	{
		if(unnessary)
		{
			// Pipes marked unnessary always report rotation 0, so they count as correct whatever
			// angle they show.
			rot = 0;
		}
		
        if(_co.hoverTest())
        {
            
            if(Input.GetMouseButton(0))
            {
                mouseDown = true;
            }
            else if(mouseDown)
            {
                mouseDown = false;
                
                if(audio != null && AudioHandler.GetInstance().SoundOn) {
                    audio.Play();
                }
                
                rotate();
            }
        }
        else mouseDown = false;
	}

	private void rotate()
	{
	    rot++;
		// Keeps rot in 0–3: from 3 a click gives 4, which wraps to 0 and resets the angle to 0
		// degrees.
		if (rot >= 4)
		{
			rot -= 4;
		}

        Transform trans = this.gameObject.transform;
        trans.rotation = Quaternion.identity;
        trans.eulerAngles = new Vector3(0, 0, 90 * rot);
	}
}
