/*
 * Drives background music from the player's settings each physics step. The music and sound flags
 * are read from and written to the persistent PlayerProperties instance, and the music plays or
 * stops to match. Global audio is paused only when both flags are off.
 */
using UnityEngine;

[RequireComponent(typeof(AudioListener))]
[RequireComponent(typeof(AudioSource))]
public class AudioHandler : MonoSingletonPersistent<AudioHandler> {

	public bool MusicOn {
		get { return MonoSingletonPersistent<PlayerProperties>.GetInstance().MusicOn;}  
		set { MonoSingletonPersistent<PlayerProperties>.GetInstance().MusicOn = value;}
	}
	public bool SoundOn {
		get { return MonoSingletonPersistent<PlayerProperties>.GetInstance().SoundOn;}  
		set { MonoSingletonPersistent<PlayerProperties>.GetInstance().SoundOn = value;}
	}
	private AudioListener audioListener;
	/// <summary>
	/// Static, so the clip is loaded only by the first instance to wake; later instances reuse it.
	/// </summary>
	static private AudioSource music;
	
	void Awake () {
		if (music == null) {
			music = gameObject.GetComponent<AudioSource>();
			music.playOnAwake = false;
			music.clip = Resources.Load ("audio/cheesehudba") as AudioClip;
			Debug.Log ("AWAKED");
		}
		DontDestroyOnLoad(this.gameObject);
	}
	void Start () {
		audioListener = gameObject.GetComponent<AudioListener> ();
	}
	
	
	void FixedUpdate () {
		if (MusicOn) {
			if(LevelHandler.getHandler().currentLevel == 0)
			music.volume = 0.5f;
			else
			music.volume = 0.8f;
			AudioListener.pause = false;
			if (music != null && !music.isPlaying) {
				music.Play();
			}
		} else {
			// Runs whenever music is off, so the global pause then follows the sound flag alone.
			if(!SoundOn)
				AudioListener.pause = true;
			else
				AudioListener.pause = false;
			if (music.isPlaying) {
				music.Stop();
			}
		}
		if(SoundOn)
			AudioListener.pause = false;
	}

}
