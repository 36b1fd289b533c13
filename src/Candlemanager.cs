/*
 * Runs a five-candle puzzle from fires and level data. After a 100-step start delay, each physics
 * step checks whether all five fires are active with none queued to go out. If so, it records
 * cheeseState and disables itself. Nonzero "Nin" keys link the fires: when a linked fire is out, a
 * fixed mapping queues another fire to go out one second later through a coroutine.
 */
using UnityEngine;
using System.Collections;

public class Candlemanager : MonoBehaviour {
    public GameObject[] fires;
    private LevelHandler lh = LevelHandler.getHandler();
    private int delay = 100;
    /// <summary>
    /// _unliting[i] is true while fire i waits in WaitThenPutOut. It blocks a second coroutine for
    /// the same fire and counts as unlit in the pass check.
    /// </summary>
    private bool[] _unliting = new bool[5];

	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
        delay--;
        if (delay <= 0)
        {
            // Clamping holds delay at zero, so the start delay never runs again.
            delay = 0;
            bool pass = true;
            for (int i = 0; i < 5; i++)
            {
                if(!fires[i].activeInHierarchy || _unliting[i]) {
                    pass = false;
                    break;
                }
            }
            if (pass)
            {
                LevelHandler.getHandler().appendData("cheeseState", 1);
                enabled = false;
            }
            // Fixed chain: when fire 4 is out it queues fire 0, fire 2 queues fire 4, fire 1
            // queues fire 2 and fire 3 queues fire 1, each only while the out fire's "Nin" key is
            // nonzero.
            if (lh.getLevelData("4in") != 0)
            {
                if (fires[4].activeInHierarchy == false)
                {
                    unlit(0);
                }
            }
            if (lh.getLevelData("2in") != 0)
            {
                if (fires[2].activeInHierarchy == false)
                {
                    unlit(4);
                }
            }
            if (lh.getLevelData("1in") != 0)
            {
                if (fires[1].activeInHierarchy == false)
                {
                    unlit(2);
                }
            }
            if (lh.getLevelData("3in") != 0)
            {
                if (fires[3].activeInHierarchy == false)
                {
                    unlit(1);
                }
            }
        }
	}

    private void unlit(int i)
    {
        if (!_unliting[i])
        {
            _unliting[i] = true;
            StartCoroutine(WaitThenPutOut(i));
        }
    }

    private void unlitAll()
    {
        for (int i = 0; i < 5; i++)
        {
            unlit(i);
        }
    }

    private IEnumerator WaitThenPutOut(int i)
    {
        yield return new WaitForSeconds(1.0f);
        fires[i].SetActive(false);
        _unliting[i] = false;
        // The key uses the index of the fire just put out. For example, i = 4 reads "4in" and
        // passes 1 to appendData only when that value is already nonzero.
        if (lh.getLevelData(i + "in") != 0)
            lh.appendData(i + "in", 1);
    }
}
