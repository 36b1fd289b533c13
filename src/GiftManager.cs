/*
 * Hands each gift a distinct type. It awards cheeseGift once every sock holds two gifts.
 */
using UnityEngine;

public class GiftManager : MonoSingleton<GiftManager> {
	public XmasSockContainer[] socks;
	bool[] _giftTypes = new bool[8];
	public AudioSource[] sounds;
	public AudioSource magic;

	public int getFreeGiftType() {
		// Starts at a random index from 0 to 8; 8 skips the loop and the call simply retries.
		for (int i = Random.Range(0, 9); i < _giftTypes.Length; i++)
			if (!_giftTypes[i]) {
				_giftTypes[i] = true;
				return i;
			}
		return getFreeGiftType();
	}

	/// <summary>
	/// Any sock short of two gifts ends this step early; once all are filled the component disables
	/// itself.
	/// </summary>
	void FixedUpdate() {
		foreach (XmasSockContainer sock in socks)
			if (sock.giftsIn != 2)
				return;

		LevelHandler.getHandler().appendData("cheeseGift", 1);
		if (magic != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
			magic.Play();
		enabled = false;
	}
}
