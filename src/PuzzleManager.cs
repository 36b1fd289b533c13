/*
 * Drives dragging and completion for the generated puzzle grid. While the mouse is held and the UI
 * controls are hidden, it picks a hovered piece that is not yet placed and moves it to the cursor
 * each step until the piece reports itself in position. It publishes the dragged object to
 * CustomMouseManager. Once every slot in map is placed, it squashes its own x scale, shows
 * objectToUnlock and finally deactivates itself.
 */
using UnityEngine;

public class PuzzleManager : MonoBehaviour {
    public PuzzleGeneratorScript _gen;
    public PuzzleScript pick;

    public GameObject objectToUnlock;
    public bool finished = false;

	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
        if (!finished)
        {
            if (Input.GetMouseButton(0) && !MonoSingletonPersistent<InterfaceHandler>.GetInstance().UIControllsVisible)
            {
                if (pick == null)
                {
                    for (int i = 0; i < _gen.map.Length; i++)
                    {
                        PuzzleScript ps = _gen.map[i];
                        if (!ps.InPosition)
                            if (ps.hoverTest())
                            {
                                if (pick != null)
                                {
                                    // Among overlapping hovered pieces the lower z wins, which is
                                    // the piece with the higher grid index.
                                    if (pick.transform.position.z > ps.transform.position.z)
                                    {
                                        pick = ps;
                                    }
                                }
                                else
                                {
                                    pick = ps;
                                }
                            }
                    }
                }
                else
                {
                    // When the held piece snaps into place it is released, so the next step starts
                    // a fresh pick.
                    if (!pick.InPosition)
                    {
                        pick.moveToCursor();
                    }
                    else
                    {
                        pick = null;
                    }
                }
            }
            else
            {
                // Releasing the button or showing the UI drops the pick.
                pick = null;
            }

            if (pick == null)
            {
                CustomMouseManager.objectInDrag = null;
            }
            else
            {
				CustomMouseManager.objectInDrag = pick.gameObject;
			}
        }
            CheckForFinish();
            if (finished)
            {
                // Each step keeps 1 - deltaTime*5 of the x scale. At a 0.02 s step that keeps 90%,
                // so a scale of 1 falls below 0.05 after 29 steps.
                gameObject.transform.localScale = Vector3.Lerp(gameObject.transform.localScale, new Vector3(0 , 1, 1), Time.deltaTime * 5);
                objectToUnlock.SetActive(true);
                
                if (gameObject.transform.localScale.x < 0.05f)
                {
                    gameObject.SetActive(false);
                    if (CustomMouseManager.objectInDrag == pick.gameObject)
                    {
                       CustomMouseManager.objectInDrag = null;
                    }
                }
            }
    }

    /// <summary>
    /// Null slots are not counted, so finishing needs every slot filled and placed.
    /// </summary>
    void CheckForFinish()
    {
        int placed = 0;
        for (int i = 0; i < _gen.map.Length; i++)
        {
            PuzzleScript ps = _gen.map[i];
            if (ps != null)
            {
                placed += (ps.InPosition == false ? 0 : 1);
            }
        }
        if (placed == _gen.map.Length)
        {
            finished = true;
        }
    }
}
