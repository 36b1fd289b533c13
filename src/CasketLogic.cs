/*
 * Every 50 physics steps, checks whether the level handler holds 2 for all three lock keys; once
 * it does, shows the opened object, hides the closed one and stops checking.
 */
using UnityEngine;
public class CasketLogic : MonoBehaviour {
    public GameObject opened;
    public GameObject closed;
    int checkTimer = 50;
    LevelHandler lh;

	// Use this for initialization
	void Start () {
        lh = LevelHandler.getHandler();
	}
	
	void FixedUpdate () {
        checkTimer--;
        if (checkTimer <= 0)
        {
            checkTimer = 50;
            CheckForStates();
        }
	}

    void CheckForStates()
    {
        if (lh.getLevelData("lock0") == 2 &&
            lh.getLevelData("lock1") == 2 &&
            lh.getLevelData("lock2") == 2)
        {
            opened.SetActive(true);
            closed.SetActive(false);

            // Turning the component off stops FixedUpdate, so the swap runs only once.
            enabled = false;
        }
    }
}
