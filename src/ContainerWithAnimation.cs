/*
 * When its event fires, this plays the attached AudioSource if sound is on and starts the
 * Animation. After the clip named anim_name has run for its length, it passes the level value
 * under modName plus one to appendData.
 */
using UnityEngine;
using System.Collections;

public class ContainerWithAnimation : SimpleContainer
{
    public string anim_name = string.Empty;
	// Use this for initialization
    public override void Start()
    {
        base.Start();
    }

    public override void onEvent()
    {
        if(audio != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
        {
            audio.Play();
        }
        Animation anim = gameObject.GetComponent<Animation>();
        anim.Play();
        StartCoroutine(WaitThenDoThings(anim[anim_name].length));
    }
    IEnumerator WaitThenDoThings(float time)
    {
        yield return new WaitForSeconds(time);
        LevelHandler.getHandler().appendData(modName, LevelHandler.getHandler().getLevelData(modName) + 1);
    }
    public override void FixedUpdate()
    {
        base.FixedUpdate();
    }
}
