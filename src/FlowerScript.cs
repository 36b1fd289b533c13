/*
 * A container that grows its flower animation when the matching tool is used on it with clay in
 * place. It also counts grown flowers across all instances to unlock the stone.
 */
using UnityEngine;

public class FlowerScript : Container
{
    /// <summary>
    /// Shared by every flower and reset to zero by each flower's Start; the stone key is written
    /// when the count reaches exactly 2.
    /// </summary>
    static int totalFlowerGrown = 0;

    public GameObject ToolToChange;

    public GameObject butterfly;

    public Transform clayPosition;

    public FlowerScript secondFlower;

    public bool used;

    public int ptr;

    public bool forceAnimOnTool;

    Animation animation;
    private float speed;

    public override bool canPutInObject(GameObject o)
    {
        // another container should take care of it
        return false;
    }

    public override bool canUseOnObject(GameObject o)
    {
        // The tool is matched by name, not by reference, and at least one child must sit under
        // clayPosition.
        if (o.name.Equals(ToolToChange.name) && clayPosition.childCount > 0)
        {
            return true;
        }

        return false;
    }


    public override void useOnGameObject(GameObject o)
    {
        if (o.name.Equals(ToolToChange.name))
        {
            speed = 1;
        }
    }


    public override void secUpdate()
    {

    }

    public override void Start()
    {
        animation = this.gameObject.GetComponent<Animation>();
        animation["FlowerAnim"].speed = 0;

        totalFlowerGrown = 0;
    }

    public override void FixedUpdate()
    {
        // Eases the animation speed toward the target by 1/50 of the gap each step: from 0 toward
        // 1 it goes 0.02, then 0.0396, and so on.
        animation["FlowerAnim"].speed = animation["FlowerAnim"].speed + (speed - animation["FlowerAnim"].speed) / 50.0f;
    }

    public void unlockStone()
    {
        totalFlowerGrown++;

        if (totalFlowerGrown == 2)
        {
            LevelHandler.getHandler().appendData("stone", 1);
        }
    }

    public void enableBufferfly()
    {

        // Only when this flower's butterfly is hidden are the second flower's butterfly and its
        // child meshes shown.
        if (!butterfly.renderer.enabled)
        {
            foreach (MeshRenderer mr in secondFlower.butterfly.GetComponentsInChildren<MeshRenderer>())
            {
                mr.enabled = true;
            }
            secondFlower.butterfly.renderer.enabled = true;
        }
        if(audio != null && AudioHandler.GetInstance().SoundOn) {
            audio.Play();
        }
    }
}
