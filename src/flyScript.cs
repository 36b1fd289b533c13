/*
 * Simulates a fly that wanders in eased hops inside a fixed area, sits still for random spells,
 * flees the mouse pointer, and dies when clicked or when dragged onto a target. FixedUpdate moves
 * the transform through CURRENT toward DEST and flaps the wing children. The pointer check runs
 * every other step and may change DEST, sittingTimer and dead. Once dead is set, each later step
 * only shows the blood renderer and stops the audio source.
 */
using UnityEngine;

public class flyScript : MonoBehaviour
{
    public Vector3 def0;
    public Vector3 def1;

    Vector3 PAST_CURRENT;
    Vector3 CURRENT;
    /// <summary>
    /// CURRENT is the eased position written to the transform, and DEST is the hop target. Any DEST
    /// outside 0..maxX by 0..maxY forces a new random pick.
    /// </summary>
    Vector3 DEST;
    float maxX = 2048;
    float maxY = 1536;
    /// <summary>
    /// At or below -1 the fly is moving; a value of 0 or more counts down the physics steps it
    /// stays sitting.
    /// </summary>
    int sittingTimer = -1;
    Transform wing0;
    Transform wing1;
    Renderer _blood;
    OnDragTranslate dragTranslate;

    bool dead;
    public GameObject shouldBeDragTo;
    public float minDistance;

    public int reqValue0;
    public string reqName0;
    public bool enableReq0 = true;

    //req1
    public bool enableReq1;
    public int reqValue1;
    public string reqName1;

    public int modValue0;
    public string modName0;
    public bool enableMod0 = true;

    public AudioSource audioSource;

    bool killable = true;

    public Animation animationText;

    Transform _tran;

    private bool hasBeenScared;
    private bool wingSwitch;
	// Use this for initialization
	void Start ()
    {
        _tran = gameObject.transform;

        if (animationText != null)
        {
            wing0 = _tran.GetChild(2);
            wing1 = _tran.GetChild(3);
            _blood = _tran.GetChild(0).gameObject.renderer;
        }
        else
        {
            wing0 = _tran.GetChild(1);
            wing1 = _tran.GetChild(2);
            _blood = _tran.GetChild(0).gameObject.renderer;
        }

        CURRENT = _tran.position;
        DEST = CURRENT;

        dragTranslate = gameObject.GetComponent<OnDragTranslate>();

    }

    private int scareUpdateTimer = 10;
    void FixedUpdate()
    {
        if (dead)
        {
            _blood.enabled = true;

            if (audioSource != null)
            {
                if(AudioHandler.GetInstance().SoundOn)
                {
                    audioSource.Stop();
                }                
                
            }

            return;
        }

        if (dragTranslate != null)
        {
            // While dragged, both points follow the transform so wandering resumes from where the
            // fly is dropped.
            if (dragTranslate.IsBeingDrag())
            {
                DEST = _tran.position;
                CURRENT = DEST;
                return;
            }
        }
        

        sittingTimer--;
        if (sittingTimer <= -1)
        {
            // Range(0,100) yields 0..99, so only 99 passes. That gives a 1 in 100 chance each
            // moving step to sit for the next 132 steps.
            if (Random.Range(0, 100) > 98)
            {
                sittingTimer = 132;
                
                //Sound
                if (audioSource != null)
                {
                    audioSource.Stop();
                }
                return;
            }
            else
            {
                //Audio
                if (audioSource != null)
                {
                    if (AudioHandler.GetInstance().SoundOn)
                    {
                        if (!audioSource.isPlaying)
                        {
                            audioSource.Play();
                        }
                    }
                }



                // A new target is picked in 49 of 100 steps, or whenever DEST is off-area, offset
                // by -99..99 on each axis from CURRENT.
                if (Random.Range(0, 100) > 50 || DEST.x < 0 || DEST.y < 0 || DEST.x > maxX || DEST.y > maxY)
                {
                    DEST = new Vector3(
                        CURRENT.x + Random.Range(0, 100) - Random.Range(0, 100),
                        CURRENT.y + Random.Range(0, 100) - Random.Range(0, 100),
                        0f);
                }

                // The transform gets the position computed on the previous step, before CURRENT
                // advances below.
                _tran.position = CURRENT;

                //check if dest intersects with ad
                AdMob.Ad lastAd = AdMob.AdController.GetInstance().GetLastAd();
                if (lastAd != null)
                {
                    Vector3[] adBounds = new Vector3[2];
                    adBounds[0] = lastAd.bounds.min;
                    adBounds[1] = lastAd.bounds.max;

                    if (DEST.x > adBounds[0].x && DEST.x < adBounds[1].x
                    && DEST.y > adBounds[0].y && DEST.y < adBounds[1].y)
                    {
                        // An off-area DEST skips the move below and forces a fresh pick on the
                        // next step.
                        DEST = new Vector3(-10f, 0f, 0f);
                    }
                }
                

                if (DEST.x > 0 && DEST.y > 0 && DEST.x < maxX && DEST.y < maxY)
                {
                    // Arrival means sharing a 20-unit cell: CURRENT (105, 47) and DEST (118, 59)
                    // both fall in cell (5, 2). The return also skips flapping and the pointer
                    // check.
                    if ((int)CURRENT.x / 20 == (int)DEST.x / 20 &&
                        (int)CURRENT.y / 20 == (int)DEST.y / 20)
                    {
                        DEST = new Vector3(-10f, 0f);
                        return;
                    }

                    // Each step covers a fifth of the remaining gap, so the fly slows as it nears
                    // DEST: from x 100 toward 200 it moves 20, then 16. When scared the first step
                    // is 40.
                    float stepX = (DEST.x - CURRENT.x) / 5;
                    float stepY = (DEST.y - CURRENT.y) / 5;

                    if (hasBeenScared)
                    {
                        stepX *= 2f;
                        stepY *= 2f;
                    }

                    CURRENT = new Vector3(
                        CURRENT.x + stepX,
                        CURRENT.y + stepY,
                        _tran.position.z
                        );
                }
            }



            // Each step the wings are reset to 0 and 180, then both turned by +20 or -20 in turn,
            // giving a flap between those offsets.
            if(wing0.eulerAngles.z != 0)
            {
                wing0.rotation = Quaternion.identity;
                wing0.eulerAngles = new Vector3(0f, 0f, 0f);
            }                
            if (wing1.eulerAngles.z != 180)
            {
                wing1.rotation = Quaternion.identity;
                wing1.eulerAngles = new Vector3(0f, 0f, 180f);
            }
            Vector3 flap = new Vector3(0f, 0f, 50f);
            wingSwitch = !wingSwitch;
            if (wingSwitch)
            {
                flap = new Vector3(0f, 0f, 20f);
            }
            else
            {
                flap = new Vector3(0f, 0f, -20f);
            }
            wing0.Rotate(flap);
            wing1.Rotate(flap);
        }
        else
        {

            //Reset
            if (wing0.eulerAngles.z != def0.z)
            {                
                // While sitting, the wings are held at the z angles of def0 and def1.
                wing0.rotation = Quaternion.identity;
                wing0.eulerAngles = new Vector3(0f, 0f, def0.z);
            }
                
            if (wing1.eulerAngles.z != def1.z) 
            {
                wing1.rotation = Quaternion.identity;
                wing1.eulerAngles = new Vector3(0f, 0f, def1.z);
            }
        }

        //Get scared of mouse        
        scareUpdateTimer--;
        if (scareUpdateTimer <= 0)
        {
            // After the first 10 steps, the pointer is checked every second step.
            scareUpdateTimer = 2;

            float dist = Vector3.Distance(_tran.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));
            // Within 200 units the fly stops sitting and flees: DEST becomes CURRENT plus half the
            // vector pointing away from the pointer, and hasBeenScared doubles its steps.
            if (dist < 200.0f)
            {
                sittingTimer = -1;
                hasBeenScared = true;
                Vector3 fromPointer = CURRENT - Camera.main.ScreenToWorldPoint(Input.mousePosition);

                //Kill
                if (dist < 40f && Input.GetMouseButton(0) && killable)
                {

                    // Only the first kill plays the animation and sound and takes 4 from
                    // CustomMouseManager.clickAmount, which is floored at 0.
                    if (!dead)
                    {
                        dead = true;
                        if (animationText != null)
                        {
                            animationText.Play();
                        }

                        if (audio != null)
                        {
                            if(AudioHandler.GetInstance().SoundOn)
                            {
                                audio.Play();
                            }
                            
                        }

                        CustomMouseManager.clickAmount -= 4;
                        if (CustomMouseManager.clickAmount < 0)
                        {
                            CustomMouseManager.clickAmount = 0;
                        }


                    }

                    //Rotate wings
                    wing0.rotation = Quaternion.identity;
                    // Wings get random angles on the killing step; later steps return early before
                    // reaching this.
                    wing0.eulerAngles = new Vector3(0f, 0f, (float)Random.Range(0,360));
                    wing1.rotation = Quaternion.identity;
                    wing1.eulerAngles = new Vector3(0f, 0f, (float)Random.Range(0, 360));
                }   
                
                DEST = CURRENT + fromPointer / 2.0f;
            }
            else
            {
                hasBeenScared = false;
            }

            if (shouldBeDragTo != null)
            {
                // The Vector2 distance drops z, so only the x and y gap to the target counts.
                dist = Vector2.Distance(_tran.position, shouldBeDragTo.transform.position);
                if (dist < minDistance)
                {
                    if(audio != null)
                    {
                        if(AudioHandler.GetInstance().SoundOn)
                        {
                            audio.Play();
                        }
                        
                    }
                    // Landing on the target ends the fly like a kill: it stops updating, can no
                    // longer be dragged, and is parented at the target's origin.
                    dead = true;
                    dragTranslate.enabled = false;
                    transform.parent = shouldBeDragTo.transform;
                    transform.localPosition = Vector3.zero;

                    //Increment mod value
                    if (LevelHandler.getHandler().getLevelData(reqName0) == reqValue0 || !enableReq0)
                    {
                        if (enableMod0)
                        {
                            // The mod value is appended only if level data reqName0 equals
                            // reqValue0, or if that requirement is disabled.
                            LevelHandler.getHandler().appendData(modName0, modValue0);
                        }
                    }   
                }
            }
        }
    }
}
