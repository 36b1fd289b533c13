/*
 * Opens a door once the shared numerical keyboard holds the required code. A click, pressed and
 * released within 180 units, opens the keyboard if none is open. While this object owns the open
 * keyboard, any step whose input equals requiredInput unlocks it: the input is cleared, the
 * keyboard closes and the closed door is swapped for the opened one.
 */
using UnityEngine;

public class TreasureScript : MonoBehaviour {
    public bool opened;
    public string requiredInput;

    public GameObject openedDoor;
    public GameObject closedDoor;
    
    bool unlocked;
	bool mouseDown;
    public NumericalKeyboard numericalKeyboard;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
        if (!unlocked)
        {
            if (hoverTest())
            {
                if (Input.GetMouseButton(0))
                {
                    mouseDown = true;
                }
                else
                {
                    // The click fires on release, and only if the cursor stayed in range; leaving
                    // the range resets mouseDown.
                    if (mouseDown)
                    {
                        mouseDown = false;
                        OnClick();
                    }
                }
            }
            else
            {
                mouseDown = false;
            }
        }
        // If the keyboard closes, this object gives up ownership, so input typed after the
        // keyboard is reopened by another click does not unlock it.
        if (opened)
        {
            if (!NumericalKeyboard.opened)
            {
                opened = false;
            }
        }
        if (opened && NumericalKeyboard.opened && numericalKeyboard.InPut.Equals(requiredInput))
        {
            unlock();
        }
    }

    void unlock()
    {
        unlocked = true;
        numericalKeyboard.InPut = string.Empty;
        opened = false;
        NumericalKeyboard.opened = false;
        openedDoor.SetActive(true);
        closedDoor.SetActive(false);
    }

    public void OnClick()
    {
        if (!NumericalKeyboard.opened)
        {
            opened = true;
            numericalKeyboard.activeDelay = 0.5f;
            NumericalKeyboard.opened = true;
        }
    }

    public bool hoverTest()
    {
        Vector3 mouse_in_game = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float distance = Mathf.Sqrt((transform.position.x - mouse_in_game.x) * (transform.position.x - mouse_in_game.x)
                                + (transform.position.y - mouse_in_game.y) * (transform.position.y - mouse_in_game.y));
        if (distance < 180)
        {
            return true;
        }
        return false;
    }
}
