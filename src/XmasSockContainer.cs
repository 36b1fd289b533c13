/*
 * Takes wanted gifts: a gift whose soundType appears in lookingForSounds is destroyed and counted.
 * GiftManager reads that count.
 */
using UnityEngine;

public class XmasSockContainer : Container {
	public int[] lookingForSounds;

	int _giftsIn = 0;

	public int giftsIn {
		get {
			return _giftsIn;
		}
	}

	public override bool canPutInObject (GameObject o)
	{
		// Nothing can be put inside the sock.
		return false;
	}

	public override bool canUseOnObject(GameObject o)
	{
		// Gifts are recognised by object name.
		return o.name.Equals("Gift");
	}

	public override void useOnGameObject(GameObject o)
	{
		if (o.name.Equals("Gift")) {
			Debug.Log("1");
			GiftScript script = o.GetComponent<GiftScript>();
			bool isWanted = false;
			for (int i = 0; i < lookingForSounds.Length; i++)
			{
				Debug.Log("2: "+script.soundType+":"+lookingForSounds[i]);
				// A gift counts if any entry matches its type.
				if (lookingForSounds[i] == script.soundType)
				{
					isWanted = true;
					Debug.Log("3");
				}
			}
			if (isWanted)
			{
				Destroy(o);
				_giftsIn++;
				if (audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
					audio.Play();
			}
		}
	}

	public override void secUpdate ()
	{
	}
}
