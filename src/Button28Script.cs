/*
 * Makes a clickable answer button for the GameScript quiz. At Start it registers with GameScript
 * to get its index. When player-owned, a press and release over it reports its target answer to
 * GameScript.
 */
using UnityEngine;

public class Button28Script : MonoBehaviour {
    public GameScript GS;
    public bool target;
    public bool playerOwned;
    private int _id;
    private ClickableObject _co;
    private bool mouseDown;

	// Use this for initialization
	void Start () {
        _co = new ClickableObject(this.gameObject);
        _id = GS.GetButtonId(this);
	}
	
	void FixedUpdate () {
        // Scale eases back toward one each step, so the 0.5 shrink from OnClick plays as a short
        // pop.
        transform.localScale =  Vector3.Lerp(transform.localScale, Vector3.one, Time.deltaTime * 5.0f);
        if (playerOwned)
        {
            if (_co.hoverTest() && CustomMouseManager.CanClickOnObject())
            {
                // The click fires on release. mouseDown remembers the press, and leaving the
                // button or being blocked from clicking clears it.
                if (Input.GetMouseButton(0))
                {
                    mouseDown = true;
                }
                else if (mouseDown)
                {
                    mouseDown = false;

                    OnClick();
                    GS.AppendClick(target, _id);
                }
            }
            else
            {
                mouseDown = false;
            }
        }
	}
    public void OnClick()
    {
        transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }
}
