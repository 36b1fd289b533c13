/*
 * Shows the water emitter only while the can's tool action state is above zero, clearing the
 * particles when it hides.
 */
using UnityEngine;

public class WateringCan : MonoBehaviour
{
    public GameObject Emitter;
    public Nastroj nastroj;
    public FlowerScript[] flowers;

    private ParticleSystem particleSystem;

	// Use this for initialization
	void Start () 
	{
        Emitter.SetActive(false);
        particleSystem = Emitter.GetComponent<ParticleSystem>();
        particleSystem.Clear();
    }
	
	void FixedUpdate () 
	{
        if (nastroj._toolItem.ACTION_STATE > 0.0f)
        {
            Emitter.SetActive(true);
        }
        else
        {
            Emitter.SetActive(false);
            // Clearing stops old particles from showing again when the emitter is reactivated.
            particleSystem.Clear();
        }
	}
}
