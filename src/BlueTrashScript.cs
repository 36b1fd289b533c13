/*
 * Decides whether a dropped object may go into this bin by matching its exact name against
 * acceptableItems, playing a confirm or reject sound when sound is on.
 */
using UnityEngine;

public class BlueTrashScript : Container {
    LevelHandler _lvlhan = LevelHandler.getHandler();
    public static string[] acceptableItems = { "G1B", "G2B", "G3B" };
    public AudioSource rightSound;
    public AudioSource wrongSound;

    public override bool canPutInObject(GameObject o) {
        foreach (string a in acceptableItems) {
            // The comparison is by exact, case-sensitive name, so a clone must carry the bare name
            // to be accepted.
            if (a.Equals(o.name)) {
                if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn && rightSound != null) {
                    rightSound.Play();
                }
                return true;
            }
        }
        // Reached only when no name matched; a null wrongSound simply means silence.
        if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn && wrongSound != null) {
            wrongSound.Play();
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
