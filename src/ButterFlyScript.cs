/*
 * Moves a butterfly sprite inside the rectangle from zero to maxX by zero to maxY, sizes it by its
 * height, flaps its wings and flees the mouse. Each fixed step either counts down a random rest or
 * eases CURRENT toward DEST, while a separate countdown runs the scare check that rewrites DEST.
 * The transform takes CURRENT before CURRENT advances, so the drawn position trails by one step.
 * Child 0 must be the blood sprite and children 1 and 2 the wings.
 */
using UnityEngine;

public class ButterFlyScript : MonoBehaviour
{
    Vector3 PAST_CURRENT;
    Vector3 CURRENT;
    Vector3 DEST;

    bool dead=false;
    bool hasBeenScared=false;
    int sittingTimer = -1;

    float maxX = 800*2.56f;
    float maxY = 800*1.92f;

    Transform _tran;
    Transform wing0;
    Transform wing1;
    Renderer _blood;

    bool wingSwitch=false;
    float wingTimer=0;

    public Vector3 def0;
    public Vector3 def1;

    void Start()
    {
        _tran = this.gameObject.transform;
        wing0 = _tran.GetChild(1);
        wing1 = _tran.GetChild(2);
        _blood = _tran.GetChild(0).gameObject.renderer;
        CURRENT = _tran.position;
        DEST = CURRENT;
    }

    int scareUpdateTimer = 10;

    void FixedUpdate()
    {
       

        // Lower objects draw larger: y 0 gives 3, y 900 gives 1 and y 1350 gives 0, while results
        // below zero become 0.1. Scale also sets step size, wander range and scare radius.
        float scale = (0.75f - _tran.position.y / 1800f) * 4;
        if (scale < 0) scale = 0.1f;

        _tran.localScale = new Vector3(scale, scale, _tran.localScale.z);

        if (dead)
        {
            _blood.enabled = true;
        }
        else
        {
            sittingTimer--;

            // A positive sittingTimer means resting, with no movement or flapping, though the
            // scare check still runs.
            if (sittingTimer <= -1)
            {

                // The float draw passes about once in two hundred steps.
                if (UnityEngine.Random.Range(0f, 100f) > 99.5f)
                {
                    sittingTimer = 132;
                }

                // The integer draw covers 0 to 99, so values 91 to 99 re-roll DEST on about 9
                // percent of steps, and an out-of-bounds DEST is always re-rolled.
                if (UnityEngine.Random.Range(0, 100) > 90 || DEST.x < 0 || DEST.y < 0 || DEST.x > maxX || DEST.y > maxY)
                {
                    // Each axis moves by the difference of two draws times 2 times scale, giving a
                    // range of -198 to +198 times scale.
                    DEST = new Vector3(CURRENT.x + (UnityEngine.Random.Range(0, 100) * scale * 2) - (UnityEngine.Random.Range(0, 100) * scale * 2), CURRENT.y + (UnityEngine.Random.Range(0, 100) * scale * 2) - (UnityEngine.Random.Range(0, 100) * scale * 2), 0);
                }

                

                _tran.position = CURRENT;

                if (DEST.x > 0 && DEST.y > 0 && DEST.x < maxX && DEST.y < maxY)
                {
                    // Arrival means sharing a 20-unit cell on both axes, and the x of -10 then
                    // forces a fresh DEST on the next moving step.
                    if ((int)(CURRENT.x / 20) == (int)(DEST.x / 20) && (int)(CURRENT.y / 20) == (int)(DEST.y / 20))
                    {
                        DEST = new Vector3(-10, 0, 0);
                        return;
                    }
                    else
                    {
                        // Each step covers 1/70 of the remaining gap times scale, doubled when
                        // scared: a 700-unit gap at scale 1 gives 10.
                        float xDif = (DEST.x - CURRENT.x)/70;
                        float yDif = (DEST.y - CURRENT.y)/70;

                        xDif *= scale;
                        yDif *= scale;

                        if (hasBeenScared)
                        {
                            xDif *= 2;
                            yDif *= 2;
                        }

                        CURRENT = new Vector3(CURRENT.x + xDif, CURRENT.y + yDif , -30 * scale);
                    }
                }
                //flapping animation
                wingTimer += 0.3f;
                wing0.localScale = new Vector3(Mathf.Sin(wingTimer), wing0.localScale.y, wing0.localScale.z);
                wing1.localScale = new Vector3(Mathf.Sin(wingTimer), wing0.localScale.y, wing0.localScale.z);

                
            }

            //Scare Reaction
            scareUpdateTimer--;
            if (scareUpdateTimer <= 0)
            {
                scareUpdateTimer = 2;
                float dist = Vector3.Distance(_tran.position, Camera.main.ScreenToWorldPoint(Input.mousePosition));
                if (dist < 200*scale)
                {
                    sittingTimer = -1;
                    hasBeenScared = true;
                    Vector3 mouseDif = CURRENT - Camera.main.ScreenToWorldPoint(Input.mousePosition);

                    // mouseDif points from the cursor to the butterfly, so the new DEST lies half
                    // that distance further away.
                    DEST = CURRENT + (mouseDif/2f);
                }
                else
                {
                    hasBeenScared = false;
                }
            }
        }
    }
}
