using UnityEngine;

/// <summary>
/// Name of the object that must be placed inside for the door to open; canPutInObject accepts only
/// this name, and key2 when it is required.
/// </summary>
public class Door : Container 
{
	public string key;

	/// <summary>
	/// When false, key2 is ignored and key alone opens the door.
	/// </summary>
	public bool key2Required = false;
	public string key2;

	public bool opened=false;


	tk2dSprite sprite;

	public string unlockSprite;

	int cookingTime = 0;

	public bool withLock=true;
	
	/// <summary>
	/// Only the object named by key can be put in, and the one named by key2 when it is required.
	/// </summary>
	public override bool canPutInObject(GameObject o) {
		if (o.name.Equals (key) || (key2Required && o.name.Equals (key2))) {
				return true;
		}
		return false;
	}

	public override bool canUseOnObject(GameObject o) {
		return false;

	} 

	public override void useOnGameObject(GameObject o) {
	} 

	/// <summary>
	/// Runs repeatedly, so the opened flag makes the sound, sprite swap and downward shift happen
	/// only once.
	/// </summary>
	public override void secUpdate() {
		if (sprite == null) {
			sprite = gameObject.GetComponent<tk2dSprite> ();
		}
		if (Contains (key)) {
			if (Contains (key2) || !key2Required) {
				if (!opened) {
					if(this.audio!=null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn){
						audio.Play();
					}
					opened = true;

					if (withLock) {
						// A null or empty unlockSprite falls back to "door-o".
						if (string.IsNullOrEmpty (unlockSprite)) {
							unlockSprite = "door-o";
						}

						sprite.SetSprite (sprite.GetSpriteIdByName (unlockSprite));
					} else {
						sprite.SetSprite (sprite.GetSpriteIdByName ("doors3-o"));
					}
					// Shifts the door down 28 units to line up the open sprite; without the opened
					// guard it would drift on every update.
					gameObject.transform.position = new Vector3 (gameObject.transform.position.x, gameObject.transform.position.y-28, gameObject.transform.position.z);


				}

			}
		}
	}

}
