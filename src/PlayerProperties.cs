/*
 * Persistent singleton holding the sound and music flags, both on by default. IOHandler saves and
 * restores them, and quitting the app saves all preferences.
 */
using UnityEngine;

public class PlayerProperties : MonoSingletonPersistent<PlayerProperties> {


	private bool _soundOn = true;

	public bool SoundOn {
		get {
			return _soundOn;
		}
		set {
			_soundOn = value;
		}
	}
	
	private bool _musicOn = true;

	public bool MusicOn {
		get {
			return _musicOn;
		}
		set {
			_musicOn = value;
		}
	}

	void Start () {
	
	}

	void FixedUpdate () {
	
	}

	void OnApplicationQuit () {
		IOHandler.SaveCurrentPreferences();
	}

}
