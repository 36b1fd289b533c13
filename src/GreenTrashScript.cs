/*
 * Accepts only objects whose exact name is in acceptableItems, playing rightSound on a match when
 * sound is on. A rejected object gets a false result and no sound.
 */
using UnityEngine;

public class GreenTrashScript : Container {
    LevelHandler _lvlhan = LevelHandler.getHandler();
    public static string[] acceptableItems = { "G1G", "G2G", "G3G" };
    public AudioSource rightSound;
    public AudioSource wrongSound;

    public override bool canPutInObject(GameObject o) {
        foreach (string a in acceptableItems) {
            if (a.Equals(o.name)) {
                if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn && rightSound != null) {
                    rightSound.Play();
                }
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Nothing can be used on this bin, and its use and update hooks do nothing.
    /// </summary>
    public override bool canUseOnObject(GameObject o) {
        return false;
    }
    public override void useOnGameObject(GameObject o) {

    }

    public override void secUpdate() {

    }
}
