/*
 * Hands out the seeds in its serialized list from front to back through nextSeed.
 */
using System.Collections.Generic;
using UnityEngine;

public class SeedbagScript : MonoBehaviour
{
    [SerializeField]
    private List<GameObject> _seeds = new List<GameObject>();

    public GameObject nextSeed
    {
        // Each read removes entries: a seed whose Nastroj is disabled is dropped and the next one
        // is tried. Null comes back once the list is empty.
        get
        {
            if (_seeds.Count > 0)
            {
                GameObject go = _seeds[0];

                if (go.GetComponent<Nastroj>().enabled)
                {
                    _seeds.Remove(go);
                    return go;
                }
                else
                {
                    _seeds.Remove(go);
                    return nextSeed;
                }
            }

            return null;
        }
    }

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
