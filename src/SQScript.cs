/*
 * A clickable colored square that moves to the next of five colors on each click, with its correct
 * color read from its object name. After each click it checks every square registered in the
 * shared SQManager list. When all match, it records electricity 1, which stops further clicks on
 * every square.
 */
using System.Collections.Generic;
using UnityEngine;

public class SQScript : MonoBehaviour
{
    private ClickableObject _co;
    public SQManager sQManager;
    private List<SQScript> allSQs {
        get {
            return sQManager.allSQs;
        }
    }

    private bool unlocked = false;

    private bool mouseDown = false;
    private string[] names = new string[5] { "blue", "red", "yellow", "pink", "green" };
    /// <summary>
    /// -1 means no starting color has been chosen yet, and updateColor then picks one at random.
    /// </summary>
    public int ptr = -1;
    /// <summary>
    /// -2 means the target color has not yet been read from the name.
    /// </summary>
    public int rightPtr = -2;

    private void Start()
    {
        _co = new ClickableObject(this.gameObject);
        _co.SpriteRadius = 90.0f;
        allSQs.Add(this);
     }

    private void FixedUpdate()
    {
        updateColor();

        if(!unlocked)
        {
            if (_co.hoverTest())
            {
                if (Input.GetMouseButton(0))
                {
                    mouseDown = true;
                }
                else if (mouseDown)
                {
                    mouseDown = false;
                    // A click counts only on release while still hovering after a press there, and
                    // is ignored once electricity is 1.
                    if (unlocked == false && LevelHandler.getHandler().getLevelData("electricity") != 1)
                    {
                        ptr++;

                        if(audio != null && AudioHandler.GetInstance().SoundOn) {
                            audio.Play();
                        }

                        updateColor();
                        checkAll();
                    }
                }
            }
            else mouseDown = false;
        }
    }

    private void updateColor() {

        if(rightPtr == -2) {
            setCurrentRightPtr();
        }


        if(ptr == -1) {
            ptr = UnityEngine.Random.Range(0, 5);
        }
        

        // Wraps past the last color: clicking at 4 (green) gives 5, which becomes 0 (blue).
        if (ptr >= 5) ptr -= 5;

        _co.sprite.SetSprite(_co.sprite.GetSpriteIdByName("sq-" + names[ptr]));

    }

    private void setCurrentRightPtr() {
        // Skips the first three characters and matches the end of the rest against the color
        // names. With no match, rightPtr stays -2 and the lookup repeats each step.
        string name = this.gameObject.name.Substring(3);

        for(int i = 0; i < names.Length; i++) {
            if(name.EndsWith(names[i])) {
                rightPtr = i;
                break;
            }
        }
    }

    public void checkAll()
    {
        bool allGood = true;

        foreach (SQScript ss in allSQs)
        {
            // Null entries are skipped, so a destroyed square does not block the check.
            if (ss != null && ss.ptr != ss.rightPtr)
            {
                allGood = false;
                break;
            }
        }

        if (allGood)
        {
            unlocked = true;
            LevelHandler.getHandler().appendData("electricity", 1);
        }
    }
}
