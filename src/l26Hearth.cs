/*
 * Waits for all seven robot parts to be marked 1 in level data. It then writes robotState, plays a
 * sound and starts beating: every 30 physics steps the sprite alternates between "heart" and
 * "heart-2".
 */
using UnityEngine;

public class l26Hearth : MonoBehaviour
{
    public GameObject closedDoor;
    public AudioSource audioSource;
    public GameObject openedDoor;
    public tk2dSprite sprite;
    private bool beeping;
    private bool spriteSwap;
    private int spriteSwapDelay = 30;

    // Use this for initialization
    void Start()
    {
    }

    void FixedUpdate()
    {
        if (!beeping)
        {
            if (LevelHandler.getHandler().getLevelData("bulb0") == 1 &&
                LevelHandler.getHandler().getLevelData("bulb1") == 1 &&
                LevelHandler.getHandler().getLevelData("arm") == 1 &&
                LevelHandler.getHandler().getLevelData("anthena") == 1 &&
                LevelHandler.getHandler().getLevelData("head") == 1 &&
                LevelHandler.getHandler().getLevelData("hand") == 1 &&
                LevelHandler.getHandler().getLevelData("hearth") == 1)
            {
                LevelHandler.getHandler().appendData("robotState", 1);
                // beeping is never cleared, so the part check and the sound happen only once.
                beeping = true;
                if (audioSource != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
                {
                    audioSource.Play();
                }
            }
        } else {
            spriteSwapDelay--;
            if (spriteSwapDelay <= 0)
            {
                spriteSwapDelay = 30;
                // The first swap, after 30 steps, shows "heart" because spriteSwap starts false.
                spriteSwap = !spriteSwap;
                if (spriteSwap) {
                    sprite.SetSprite(sprite.GetSpriteIdByName("heart"));
                }else {
                    sprite.SetSprite(sprite.GetSpriteIdByName("heart-2"));
                }
            }
        }
    }
}
