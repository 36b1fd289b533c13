/*
 * When activated with wheelM at 2 and wheelB at 1 in the current level, starts the rope pull, ramp
 * animation, wheels and sound once. After the RampAnim clip's length, it stops the rope and wheels
 * and enables the cheese.
 */
using System.Collections;
using UnityEngine;

public class StartButtonScript : ActivateItem
{
    public GameObject Mesh1;
    public GameObject ramprope;
    public GameObject cheese;
    public GameObject[] wheels;
    public bool done = false;

    public override void onStart() 
    {

    }

    public override void onAction()
    {
        if(!done)
        {
            if (LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, "wheelM") == 2 &&
               LevelHandler.getHandler().getLevelData(LevelHandler.getHandler().currentLevel, "wheelB") == 1)
            {

                Mesh1.GetComponent<RopeScript>().pulling = true;

                Animation anim = ramprope.GetComponent<Animation>();
                anim.Play();
                
                if(audio != null && AudioHandler.GetInstance().SoundOn) {
                    audio.Play();
                }
                
                runWheels();
                // done blocks later activations from restarting the sequence.
                done = true;

                // The coroutine waits that many seconds before undoing the running state.
                StartCoroutine(WaitThenDoThings(anim["RampAnim"].length));
            }
        }
    }

    IEnumerator WaitThenDoThings(float time)
    {

        yield return new WaitForSeconds(time);
        Mesh1.GetComponent<RopeScript>().pulling = false;

        stopWheels();

        cheese.GetComponent<Predmet>().enabled = true;
        Debug.Log("Next Animation");
    }

    private void runWheels()
    {
        foreach (GameObject g in wheels)
        {
            // Null slots in the wheels array are skipped.
            if (g != null)
            {
                g.GetComponent<MechanicWheel>().running = true;
            }
        }
    }

    private void stopWheels()
    {
        foreach (GameObject g in wheels)
        {
            if (g != null)
            {
                g.GetComponent<MechanicWheel>().running = false;
            }
        }
    }
}
