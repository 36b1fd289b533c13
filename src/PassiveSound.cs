/*
 * Plays the attached AudioSource while AudioHandler has sound on. Looping clips restart whenever
 * they stop, other clips play once, and all playback stops when sound is off.
 */
using UnityEngine;

public class PassiveSound : MonoBehaviour
{
	private bool _audioPlayed;
	
	private void Start()
	{
	}
	
	private void FixedUpdate()
	{
		if (base.audio != null)
		{
			if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			{
				if (base.audio.loop)
				{
					if (!base.audio.isPlaying)
					{
						base.audio.Play();
					}
				}
				else if (!this._audioPlayed)
				{
					base.audio.Play();
					this._audioPlayed = true;
				}
			}
			else if (base.audio.isPlaying)
			{
				base.audio.Stop();
			}
		}
	}
}
