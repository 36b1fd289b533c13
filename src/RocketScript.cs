/*
 * Flies the rocket straight up after launchRocket, with a speed that keeps growing, the emitter
 * shown and looping sound when sound is on. Above height 1000 it destroys itself and enables its
 * colorId in XTextManager.
 */
using UnityEngine;

public class RocketScript : MonoBehaviour
{   
    public int colorId;

    private GameObject _emitter;
    private bool _launched = false;
    
	// Use this for initialization
	void Start ()
    {
        // The first child is the emitter, kept hidden until launch.
        _emitter = transform.GetChild(0).gameObject;
        _emitter.SetActive(false);
	}

    public void launchRocket()
    {
        _launched = true;

        
    }
	
    float speed = 1f;
	void FixedUpdate ()
    {
        if (_launched)
        {
            if (audio != null)
            {
                if (AudioHandler.GetInstance().SoundOn)
                {
                    if (!audio.isPlaying)
                    {
                        audio.Play();
                    }
                }

            }

            _emitter.SetActive(true);

            transform.position += Vector3.up * speed;
            // Speed grows by 0.1 per physics step: 1, 1.1, 1.2 and so on.
            speed += 0.1f;

            if (transform.position.y > 1000f)
            {
                Destroy(gameObject);

                XTextManager.GetInstance().EnableColor(colorId);
            }
        }
	}
}
