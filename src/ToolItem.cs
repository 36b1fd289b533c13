/*
 * Drives a draggable tool wrapped around a GameObject, one FIXUpdate call per step. On release it
 * collects every enabled Container on objects tagged container that lies within reach and accepts
 * the tool through canUseOnObject. ACTION_STATE then starts at INITIAL_ACTION_STATE and counts
 * down by 0.03 per step, while the tool sits on its container and plays the motion chosen by
 * ANIMATION_TYPE. When the countdown ends, the chosen container's useOnGameObject runs. Outside an
 * action, the tool eases its rotation back to lockedRotation and drags under the shared
 * CustomMouseManager.objectInDrag lock. Tools without a Rigidbody return to lockedPosition.
 */
using UnityEngine;
using System.Collections.Generic;

public class ToolItem : ClickableObject {
    public string _name = "Missing item name!";
    public static float spriteMovementSpeed = 2;

    private Vector3 lockedPosition;
    public Quaternion lockedRotation;
    private Rigidbody _rigi = null;
    private Vector3 _defaultScale;

    /// <summary>
    /// The container the tool snaps to during an action. It starts as the last accepting container
    /// found on release and may be replaced by a better match when the countdown ends.
    /// </summary>
    public Container ACTION_container = null;
    bool moveToDestinationRequest = false;
    Vector3 _destination = Vector3.zero;
    public Vector3 Destination { get { return _destination; } set { _destination = value; } }
    public int ANIMATION_TYPE;

    float scaleBonus = 1;

    /// <summary>
    /// Every container accepted on release; the list is cleared only after an action completes.
    /// </summary>
    private List<Container> ACTION_containers = new List<Container>();

    //Additional parameters for ToolItem instances
    public float ACTION_STATE = -1;
    /// <summary>
    /// ACTION_STATE above -1 means an action is running. Starting from 2 at 0.03 per step, an
    /// action lasts about 67 fixed steps.
    /// </summary>
    public float INITIAL_ACTION_STATE = 2f;

    int updateTimer = 30;
    public bool beingDrag = false;
    public bool playSound = false;

    public ToolItem(GameObject obj, string itemName)
        : base(obj)
    {
        _name = itemName;
        _defaultScale = _tran.localScale;
        lockedPosition = obj.transform.position;
        lockedRotation = obj.transform.rotation;

		_rigi = _o.rigidbody;
    }

    public ToolItem(GameObject obj)
        : base(obj)
    {
        _defaultScale = _tran.localScale;
        lockedPosition = obj.transform.position;
        lockedRotation = obj.transform.rotation;
		
		_rigi = _o.rigidbody;
    }

    public void FIXUpdate()
    {
        _tran.localScale = _defaultScale * scaleBonus;

        // Release step: the button is up while the tool is still marked as dragging from the
        // previous step.
        if (beingDrag && !Input.GetMouseButton(0))
        {
            beingDrag = false;
            if (!beingDrag)
            {
                //drop code
                foreach (GameObject obj in GameObject.FindGameObjectsWithTag("container"))
                {
                    if (obj != null)
                    {
                        // Every Container component on each tagged object is tested, so one object
                        // can offer several targets.
                        Container[] containers = obj.GetComponents<Container>();
                        foreach (Container tempContainer in containers)
                        {
                            if (tempContainer != null && tempContainer.enabled)
                            {
                                float dist = Mathf.Sqrt((obj.transform.position.x - _tran.position.x) * (obj.transform.position.x - _tran.position.x) +
                                (obj.transform.position.y - _tran.position.y) * (obj.transform.position.y - _tran.position.y));

                                float radius = SpriteRadius;
                                // Objects without a tk2dSprite use SpriteRadius alone as the
                                // reach.
                                if (obj.GetComponent<tk2dSprite>() != null)
                                {
                                    tk2dSprite tempSprite = obj.GetComponent<tk2dSprite>();
                                    Bounds bounds = tempSprite.GetUntrimmedBounds();
                                    // The base reach adds a third of the sprite's diagonal; a 300
                                    // by 400 sprite adds about 166.7.
                                    radius += Mathf.Sqrt(bounds.size.x * bounds.size.x + bounds.size.y * bounds.size.y) / 3;
                                    // When currentLevel is 32, reach is divided by 2.5 and scaled
                                    // by the mean absolute x and y world scale and by any
                                    // PaintPart radiusModifier. For example, 250 at scale 0.5
                                    // gives 250 / 2.5 * 0.5 = 50. Other levels only divide by
                                    // 1.25.
                                    if (LevelHandler.getHandler().currentLevel == 32)
                                    {
                                        radius /= 2.5f;
                                        radius *= (Mathf.Abs(obj.transform.lossyScale.x) + Mathf.Abs(obj.transform.lossyScale.y)) / 2;
                                        PaintPart pp = obj.GetComponent<PaintPart>();
                                        if (pp != null)
                                        {
                                            radius *= pp.radiusModifier;
                                        }
                                    }
                                    else
                                    {
                                        radius /= 1.25f;
                                    }
                                }
                                
                                // Every qualifying container is kept, not just the first. If none
                                // qualifies, ACTION_STATE is unchanged and the tool simply drops.
                                if (dist < radius * 1f && tempContainer.canUseOnObject(_o))
                                {
                                    if (playSound && _o.audio != null && !_o.audio.isPlaying && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
                                    {
                                        _o.audio.Play();
                                    }
                                    ACTION_container = tempContainer;

                                    ACTION_containers.Add(tempContainer);
                                    ACTION_STATE = INITIAL_ACTION_STATE;
                                    CustomMouseManager.objectInDrag = null;
                                }

                            }
                        }
                    }
                }
            }
        }

        if (ACTION_STATE > -1)
        {
            ACTION_STATE -= 0.03f;

            if (ACTION_STATE <= 0)
            {
                //find nearest Container
                foreach (Container testContainer in ACTION_containers)
                {
                    if (ACTION_container != null)
                    {
                        float distActiveContainer = Vector3.Distance(_o.transform.position, ACTION_container.transform.position);
                        float distTestContainer = Vector3.Distance(_o.transform.position, testContainer.transform.position);

                        if (LevelHandler.getHandler().currentLevel == 32)
                        {
                            if (testContainer.transform.position.z < ACTION_container.transform.position.z)
                            {
                                ACTION_container = testContainer;
                            }
                        }
                        else
                        {
                            if (distTestContainer < distActiveContainer)
                            {
                                ACTION_container = testContainer;
                            }
                        }
                    }
                }
                // After use, the list and target are cleared but ACTION_STATE stays just at or
                // below 0. On the next step the countdown branch runs once more, finds no
                // container, and sets it to -1.
                if (ACTION_container != null)
                {
                    ACTION_container.useOnGameObject(_o);
                    if (_o.audio != null && _o.audio.isPlaying)
                    {
                        _o.audio.Stop();
                    }
                    ACTION_containers.Clear();
                    ACTION_container = null;
                    return;
                }
                else
                {
                    ACTION_STATE = -1;
                }
            }

            if (ACTION_container != null)
            {
                // Resetting x and y to the container each step keeps the offsets below relative to
                // the container instead of letting them pile up from step to step.
                _tran.position = new Vector3(ACTION_container.gameObject.transform.position.x, ACTION_container.gameObject.transform.position.y, _tran.position.z);
            }

            // A type of 0 falls back to type 4, a rotation of cos(ACTION_STATE) * 50 degrees.
            if (ANIMATION_TYPE == 0)
            {
                ANIMATION_TYPE = 4;
            }

            //1
            if (ANIMATION_TYPE == 1)
            {
                // Tilts around z by up to 10 degrees and hovers 65 units above the container with
                // cosine offsets. At ACTION_STATE 2, cos(16) is about -0.96, giving a tilt near
                // -9.6 degrees.
                _tran.eulerAngles = new Vector3(0, 0, Mathf.Cos(ACTION_STATE * 8) * 10);
                _tran.position = new Vector3(_tran.position.x + Mathf.Cos((ACTION_STATE + 1.57f) * 8) * 20, 65 + _tran.position.y + Mathf.Cos((ACTION_STATE) * 2) * 25 + Mathf.Cos((ACTION_STATE + 1.57f) * 8) * 30, _tran.position.z);
            }
            //2 - used for brush
            if (ANIMATION_TYPE == 2)
            {
                // Tilted to 90 degrees plus or minus 35, and placed 70 right and 125 up from the
                // container.
                _tran.eulerAngles = new Vector3(0, 0, Mathf.Cos(ACTION_STATE * 4) * 35 + 90);
                _tran.position = new Vector3(70 + _tran.position.x + Mathf.Cos((ACTION_STATE + 1.57f) * 8) * 10, 125 + _tran.position.y + Mathf.Cos((ACTION_STATE) * 1) * 5, _tran.position.z);
            }
            //3
            else if (ANIMATION_TYPE == 3)
            {
                _tran.eulerAngles = new Vector3(0, 0, Mathf.Cos(ACTION_STATE * 8) * 20);
            }

            //4
            else if (ANIMATION_TYPE == 4)
            {
                _tran.eulerAngles = new Vector3(0, 0, Mathf.Cos(ACTION_STATE) * 50);
            }
            //5
            else if (ANIMATION_TYPE == 5)
            {
                // The angle changes only while cos(4 * ACTION_STATE) is positive, so the tool
                // holds its last angle for the rest of each cycle. It sits 25 left of and 200
                // below the container.
                if (Mathf.Cos(ACTION_STATE * 4) * 5 * 10 > 0)
                    _tran.eulerAngles = new Vector3(0, 0, Mathf.Cos((ACTION_STATE + 1.5f) * 4) * 5 * 10);

                _tran.position = new Vector3(_tran.position.x - 25, _tran.position.y - 200, _tran.position.z);
            }

            //7
            else if (ANIMATION_TYPE == 7)
            {
                _tran.eulerAngles = new Vector3(0, 0, Mathf.Cos(ACTION_STATE) * 20 + 45);
                _tran.position = new Vector3(220 + _tran.position.x + Mathf.Cos(ACTION_STATE) * 30, 155 + _tran.position.y + Mathf.Cos((ACTION_STATE) * 1) * 45, _tran.position.z);
            }

            else if (ANIMATION_TYPE == 8)
            {
                _tran.eulerAngles = new Vector3(0, 0, Mathf.Cos(ACTION_STATE * 8) * 10);
                // Same motion as type 1 but without the 65-unit lift, and z is forced to -8.
                _tran.position = new Vector3(_tran.position.x + Mathf.Cos((ACTION_STATE + 1.57f) * 8) * 20, _tran.position.y + Mathf.Cos((ACTION_STATE) * 2) * 25 + Mathf.Cos((ACTION_STATE + 1.57f) * 8) * 30, -8);
            }

            else if (ANIMATION_TYPE == 9)
            {
                // Plays the object's Animation on every countdown step, clears the rotation, and
                // sets z to 500 less than lockedPosition.z.
                Animation tankAnim = _o.GetComponent<Animation>();
                tankAnim.Play();
                _tran.eulerAngles = new Vector3(0, 0, 0);
                _tran.position = new Vector3(-300 + _tran.position.x + Mathf.Cos((ACTION_STATE + 1.57f) * 2) * 20, -100 + _tran.position.y, lockedPosition.z - 500);
            }

            else if (ANIMATION_TYPE == 10)
            {
                Animation sprayAnim = _o.GetComponent<Animation>();
                sprayAnim.Play();
            }

            else if (ANIMATION_TYPE == 11)
            {
                Animation sprayAnim = _o.GetComponent<Animation>();
                sprayAnim.Play();
                _tran.position = new Vector3(_tran.position.x + Mathf.Cos((ACTION_STATE / 2f) * 8) * 20, _tran.position.y + Mathf.Cos((ACTION_STATE / 4f)) * 25, _tran.position.z);
            }

            // Still counting down, so hover and drag handling are skipped for this step.
            if (ACTION_STATE > 0)
            {
                return;
            }
        }
        if (ACTION_STATE <= -1)
        {
            // Outside an action, rotation eases back toward lockedRotation at ten times the frame
            // delta.
            _tran.rotation = Quaternion.Lerp(_tran.rotation, lockedRotation, Time.deltaTime * 10f);
        }

        if (hoverTest())
        {
            scaleBonus += (1f - scaleBonus) / 10;
            // moveIntoInventory always returns false, so a press over the tool always starts a
            // drag.
            if (Input.GetMouseButton(0) && !beingDrag && !moveIntoInventory())
            {
                drag();
            }
        }
        else if (beingDrag)
        {
            drag();
            scaleBonus += (1f - scaleBonus) / 5;
        }
        else
        {
            if (_o.collider != null)
            {
                _o.collider.enabled = true;
            }
            scaleBonus += (1f - scaleBonus) / 5;
        }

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
        //behaviours
        updateTimer--;
        //interpolate if not being picked
        if (moveToDestinationRequest)
        {
            if (beingDrag)
            {
                drag();
            }
            // With spriteMovementSpeed 2, each step halves the remaining x and y gap. There is no
            // arrival test here, so the request stays active.
            _tran.position = new Vector3(_tran.position.x + (_destination.x - _tran.position.x) / spriteMovementSpeed, _tran.position.y + (_destination.y - _tran.position.y) / spriteMovementSpeed, _tran.position.z);
        }

        //reset kinematik when it is done
        if (!beingDrag)
        {
            // Tools without a Rigidbody get lockedPosition as their target whenever they are not
            // dragged, so they spring back after a release or an action.
            if (_rigi != null)
            {
                if (_rigi.isKinematic)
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
        _destination = dest;
        dest.z = _tran.position.z;
    }

    public bool moveIntoInventory()
    {
        return false;
    }

    public void drag()
    {
        // Takes the shared drag lock only when it is free or already held by this object.
        if (CustomMouseManager.objectInDrag == null || CustomMouseManager.objectInDrag == _o)
        {
            CustomMouseManager.objectInDrag = _o;
            beingDrag = true;

            if (_rigi != null)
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

    /// <summary>
    /// Also resets the rotation that idle tools ease back to.
    /// </summary>
    public void teleport(Vector3 dest, Quaternion rot)
    {
        lockedPosition = dest;
        lockedRotation = rot;
        moveToDestination(dest);
        _tran.position = dest;
    }
}
