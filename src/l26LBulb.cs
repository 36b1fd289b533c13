/*
 * Each physics step, reads level data and the bulb tool's drag state to choose the darkness
 * overlay and the two bulb sprites. Dragging the tool or having bulb1 set turns the darkness on,
 * unless all seven robot parts are marked.
 */
using UnityEngine;

public class l26LBulb : MonoBehaviour {
    public GameObject darkness;
    public Nastroj nastroj;
    public tk2dSprite sprite;
    public tk2dSprite sprite2;

	// Use this for initialization
	void Start () {
	}
	
	void FixedUpdate () {
        bool show = nastroj._toolItem.beingDrag || LevelHandler.getHandler().getLevelData("bulb1") == 1;
        if (LevelHandler.getHandler().getLevelData("bulb0") == 1 &&
            LevelHandler.getHandler().getLevelData("bulb1") == 1 &&
            LevelHandler.getHandler().getLevelData("arm") == 1 &&
            LevelHandler.getHandler().getLevelData("anthena") == 1 &&
            LevelHandler.getHandler().getLevelData("head") == 1 &&
            LevelHandler.getHandler().getLevelData("hand") == 1 &&
            LevelHandler.getHandler().getLevelData("hearth") == 1)
        {
            // Completing all parts overrides the drag and bulb1 cases: darkness goes off and both
            // sprites use "light bulb2".
            show = false;
            sprite2.SetSprite(sprite.GetSpriteIdByName("light bulb2"));
        }
        if (show)
        {
            darkness.SetActive(true);
            sprite.SetSprite(sprite.GetSpriteIdByName("light bulb"));
            sprite2.SetSprite(sprite.GetSpriteIdByName("light bulb"));
        }else{
            darkness.SetActive(false);
            // Outside the complete case, sprite2 keeps whatever sprite it was last given.
            sprite.SetSprite(sprite.GetSpriteIdByName("light bulb2"));
        }
	}
}
