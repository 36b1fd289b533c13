/*
 * Opens the garage when the object is clicked, but only while the levers value is 3 and the pipe
 * puzzle is solved; the garageState value it writes is what GarageScript polls each physics step.
 */
using UnityEngine;

public class ButtonUpScript : MonoBehaviour
{
    private ClickableObject _co;
    private bool mouseDown = false;
	
	private void OnClick ()
	{
 	    if (LevelHandler.getHandler().getLevelData("levers") == 3 && LevelHandler.getHandler().getLevelData("pipestate") == 1)
        {
            LevelHandler.getHandler().appendData("garageState", 1);
        }
	}

    private void Start()
    {
        _co = new ClickableObject(this.gameObject);
	}
	
	private void FixedUpdate ()
	{
        // A click counts only on release while still hovering after a press there; moving off the
        // object drops the press.
        if (_co.hoverTest())
        {
            if(Input.GetMouseButton(0))
            {
                mouseDown = true;
            }
            else if(mouseDown)
            {
                mouseDown = false;
                OnClick();
            }
        }
        else mouseDown = false;
	}
}
