/*
 * Drives a draggable item wrapped around a GameObject, one FIXUpdate call per step. Holding the
 * mouse over the item starts a drag that steers it toward the cursor. On release it looks through
 * GameController.containers for one within reach that accepts it; if found, the item moves onto
 * that container and shrinks away. Otherwise an item with a Rigidbody is teleported to a fixed
 * point. Items without a Rigidbody ease back to lockedPosition when idle.
 * CustomMouseManager.objectInDrag is the shared lock that lets only one object drag at a time.
 */
using UnityEngine;

public class Item : ClickableObject {
    public string name = "Missing item name!";
    public static float spriteMovementSpeed = 2;

    private Vector3 lockedPosition;
    private Rigidbody _rigi = null;
    private Vector3 _defaultScale;

    public bool inContainer = false;

    float scaleBonus = 1;

    bool moveToDestinationRequest = false;
    Vector3 destination = Vector3.zero;
    int kinematicResetTimer = 33;
    public bool beingDrag = false;

    /// <summary>
    /// Steps left before a move request made while not dragging is dropped; reset to 30 when the
    /// item enters a container.
    /// </summary>
    int updateTimer = 30;

    public Item(GameObject obj, string itemName)
        : base(obj)
    {
        name = itemName;
        _defaultScale = _tran.localScale;
        lockedPosition = obj.transform.position;

		_rigi = _o.rigidbody;
    }

    public Item(GameObject obj)
        : base(obj)
    {
        _defaultScale = _tran.localScale;
        lockedPosition = obj.transform.position;

		_rigi = _o.rigidbody;
    }

    public void FIXUpdate()
    {
        _tran.localScale = _defaultScale * scaleBonus;

        if (beingDrag && !Input.GetMouseButton(0))
        {
            //loot drop code
                beingDrag = false;
                if (!beingDrag && !inContainer)
                {
                    foreach (GameObject obj in GameController.containers)
                    {
                        if (obj != null)
                        {
                            Container tempContainer = obj.GetComponent<Container>();
                            if (tempContainer != null)
                            {
                                float dist = Mathf.Sqrt((obj.transform.position.x - _tran.position.x) * (obj.transform.position.x - _tran.position.x) +
                                (obj.transform.position.y - _tran.position.y) * (obj.transform.position.y - _tran.position.y));

                                float radius = SpriteRadius;
                                if (obj.GetComponent<tk2dSprite>() != null)
                                {
                                    tk2dSprite tempSprite = obj.GetComponent<tk2dSprite>();
                                    Bounds bounds = tempSprite.GetUntrimmedBounds();
                                    // Reach grows by a third of the container sprite's diagonal. A
                                    // 300 by 400 sprite adds 500 / 3, about 166.7, before the 1.5
                                    // factor below is applied.
                                    radius += Mathf.Sqrt(bounds.size.x * bounds.size.x + bounds.size.y * bounds.size.y) / 3;
                                }

                                if (dist < radius*1.5 && tempContainer.canPutInObject(_o))
                                {
                                    tempContainer.putAnGameObjectInside(_o);
                                    inContainer = true;
                                    updateTimer = 30;
                                    // The target is 5 units further along z than the container,
                                    // but the movement step only changes x and y, so the item
                                    // keeps its own z.
                                    moveToDestination(new Vector3(obj.transform.position.x, obj.transform.position.y, obj.transform.position.z + 5));
                                    CustomMouseManager.objectInDrag = null;
                                    break;
                                }
                            }
                        }
                    }

                    if (!inContainer && _rigi != null)
                    {
                        // Dropped on nothing: a physics item goes to a fixed world point, which
                        // also becomes its new lockedPosition.
                        teleport(new Vector3(1100, 890, -15));
                    }
                }
            
        }

        if (inContainer)
        {
            if (_rigi != null)
            { _rigi.isKinematic = true; }

            // Scale eases toward 0.005 by a fifth of the gap per step. From 1 it goes 0.801,
            // 0.642, 0.514, 0.413, 0.331, 0.266, so the renderer is hidden on the sixth step.
            scaleBonus += (0.005f - scaleBonus) / 5;
            if (scaleBonus <= 0.3f)
            {
                _rendr.enabled = false;
            }
        }
        else
        {
            if (hoverTest())
            {
                if (Input.GetMouseButton(0) && !beingDrag)
                {
                    drag();
                }
            }
            else if (beingDrag)
            {
                drag();
                kinematicResetTimer = 33;
            }
            else
            {
                scaleBonus += (1f - scaleBonus) / 5;
            }

            // Any step with the button up clears the drag and the shared lock, and a physics item
            // gets its collider back and leaves kinematic mode.
            if (!Input.GetMouseButton(0))
            {
                beingDrag = false;
                CustomMouseManager.objectInDrag = null;
                if (_rigi != null)
                {
                    _o.collider.enabled = true;
                    _rigi.isKinematic = false;
                }
            }
        }

        

        //behaviours
            updateTimer--;
            //interpolate if not being picked
            if (moveToDestinationRequest)
            {
                if (beingDrag)
                {
                    drag();
                }
                // A request made while not dragging is abandoned once updateTimer runs out, so the
                // item stops chasing an old target.
                if (!beingDrag && updateTimer <= 0) // prevents elasticity when NOT being dragged
                {
                    updateTimer = 30;
                    moveToDestinationRequest = false;
                }
                // The arrival test compares coordinates after integer division by 2. An x of 101
                // and 100 both give 50 and match; 101 and 99 give 50 and 49 and do not.
                if ((int)_tran.position.x / 2 == (int)destination.x / 2)
                {
                    if ((int)_tran.position.y / 2 == (int)destination.y / 2)
                    {
                        moveToDestinationRequest = false;
                    }
                }

                 // With spriteMovementSpeed 2, each step halves the remaining x and y gap: 100
                 // units off becomes 50, then 25.
                 _tran.position = new Vector3(_tran.position.x + (destination.x - _tran.position.x) / spriteMovementSpeed, _tran.position.y + (destination.y - _tran.position.y) / spriteMovementSpeed, _tran.position.z);
            }

        // Physics items with an enabled collider are left to the simulation. Items without a
        // Rigidbody are pulled back to lockedPosition whenever they are not dragged or in a
        // container.
        if (!beingDrag && !inContainer)
            {
                if (_rigi != null)
                {
                    if (_o.collider.enabled)
                    {
                        return;
                    }
                }
                else
                {
                    moveToDestination(lockedPosition);
                }
            }
    }

    public void moveToDestination(Vector3 dest)
    {
        moveToDestinationRequest = true;
        destination = dest;
        dest.z = _tran.position.z;
    }

	public void drag()
	{
		if(CustomMouseManager.objectInDrag==null || CustomMouseManager.objectInDrag == _o)
		{
		    CustomMouseManager.objectInDrag = _o;
		    beingDrag = true;
			
			if(_rigi != null)
			{
			    _o.collider.enabled = false;
			    _rigi.isKinematic = true;
			}
			
		    moveToDestination(Camera.main.ScreenToWorldPoint(Input.mousePosition));
		}
	}

	public void teleport(Vector3 dest)
	{
        lockedPosition = dest;
        moveToDestination(dest);
        _tran.position = dest;
    }
}
