/*
 * Makes an object draggable through a ToolItem and tries to drop it into one of two
 * LevelController24 boxes. Each LateUpdate syncs the ToolItem with the transform. On the first
 * frame after a drag ends, the object is checked against each box position: a box that wants its
 * name destroys it, and otherwise it snaps back to where it started. A Z_On_Pickup other than 500
 * sets the object's depth while it is dragged.
 */
using UnityEngine;

public class Object24 : MonoBehaviour {
    public Transform boxPos;
    public LevelController24 controller;

    public Transform boxPos2;
    public LevelController24 controller2;
    
    public ToolItem _toolItem;
    
    public Vector2 anchor = new Vector2(0, 0);
    public float radiusModifier = -1;
    public int ACTION_ANIMATION = 0;
    public float ACTION_TIME = 3.14f;

	public float Z_On_Pickup = 500;
    float Z_Off_Pickup = 500;

    bool WasDrag;
    Vector3 initLocPos;
	// Use this for initialization
	void Start () {
        _toolItem = new ToolItem(gameObject);
        _toolItem.Anchor = anchor;

        initLocPos = transform.localPosition;

        // A negative radius is made positive, so the default -1 becomes 1.
        if (radiusModifier < 0) radiusModifier *= -1;
        _toolItem.SpriteRadius = radiusModifier;

        _toolItem.INITIAL_ACTION_STATE = ACTION_TIME;
        _toolItem.ANIMATION_TYPE = ACTION_ANIMATION;

        Z_Off_Pickup = gameObject.transform.position.z;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void LateUpdate()
    {
        _toolItem.teleport(gameObject.transform.position);
        if (_toolItem.beingDrag)
        {
            WasDrag = true;
        }
        else
        {
            if (WasDrag)
            {
                // A drop counts for a box only within 250 units of it and only if that box's
                // controller wants this object's name.
                if (Vector3.Distance(boxPos.position, transform.position) < (250))
                {
                    if (controller.IsCurrentObject(gameObject.name))
                    {
                        Destroy(gameObject);
                    }
                }

                if (Vector3.Distance(boxPos2.position, transform.position) < (250) && controller2.IsCurrentObject(gameObject.name))
                {
                    Destroy(gameObject);
                }
                else
                {
                    // Returning to the start uses the parent's position plus the local offset
                    // saved in Start.
                    _toolItem.teleport(gameObject.transform.parent.position + initLocPos);
                }
                WasDrag = false;
            }
        }
        _toolItem.Anchor = anchor;
        _toolItem.SpriteRadius = radiusModifier;
        _toolItem.FIXUpdate();
        // 500 means no pickup depth. Otherwise depth switches between Z_On_Pickup while dragged
        // and the depth recorded in Start.
        if (Z_On_Pickup != 500)
        {
            if (_toolItem.beingDrag)
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, Z_On_Pickup);
            else
                gameObject.transform.position = new Vector3(gameObject.transform.position.x, gameObject.transform.position.y, Z_Off_Pickup);
        }
    }
}
