/*
 * Runs a target-shooting round: while fewer than 10 hits are scored and no target is up, it pops a
 * random target. It shows the score as n/10 and raises the cheese target once 10 hits are reached.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelController : MonoBehaviour {

    private int _rightHits = 0;
    public tk2dTextMesh label;
    public GameObject cheeseTarget;
    private bool finished = false;

    public int rightHits
    {
        get
        {
            return _rightHits;
        }
        set
        {
            _rightHits = value;
            // Any write flags the label for a rebuild on the next physics step.
            _labelUpdate = true;
        }
    }

    private bool _labelUpdate = false;

	public List<GameObject> positions = new List<GameObject>();
    public int max_objectsUp = 1;
    public int objectsUp = 0;
    
	// Use this for initialization
	void Start () {
	    foreach(GameObject g in positions)
        {
            if(g != null)
            {
                Target t = g.GetComponent<Target>();
                t.controller = this;
                t.popDown();
            }
        }
	}
	
	void FixedUpdate () 
	{
        if (rightHits < 10 && objectsUp == 0)
		{
            // Random.Range with ints excludes the upper bound, so every index is valid; a null
            // entry just skips this step.
            GameObject g = positions[Random.Range(0, positions.Count)];
            if (g != null)
            {
                Target t = g.GetComponent<Target>();
                if (t.delay <= 0)
                {
                    t.popUp();
                }
            }
        }

        if (this._labelUpdate)
        {
            // Capping through the setter sets the flag again, which the next line clears.
            if (rightHits > 10) rightHits = 10;

            this._labelUpdate = false;
            label.text = string.Empty + rightHits + "/" + 10;
            label.ForceBuild();
        }

        if(rightHits == 10 && !finished)
        {
            // finished keeps the cheese target from being popped more than once.
            finished = true;

            cheeseTarget.SetActive(true);
            Target t = cheeseTarget.GetComponent<Target>();
            t.popUp();
        }
	}
}
