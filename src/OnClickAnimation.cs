/*
 * Plays an Animation when the object is clicked, or at once if no click is required, provided up
 * to two level-data values match. Once the clip's length has passed, it writes one level-data
 * value. OnClick starts the clip and loads its length into _delay. FixedUpdate counts that down
 * and then calls AnimationFinished, which records the result and, unless the component is
 * repeatable, disables it. A click counts when the button is released over the object after being
 * held there.
 */
using UnityEngine;

public class OnClickAnimation : MonoBehaviour
{
	private ClickableObject _co;
	public bool used;
	public int reqValue0;
	public string reqName0;
	public bool enableReq0 = true;
	public bool enableReq1;
	public int reqValue1;
	public string reqName1;
	public bool enableMod0 = true;
	public int modValue0;
	public string modName0;
	public bool repeatable;
	public bool clickRequired = true;
	private Transform _tran;
	public Animation externalAnimation;
	private Animation _anim;
	public AudioSource Sound;
	/// <summary>
	/// -1 means no clip is running; any other value is the seconds left.
	/// </summary>
	private float _delay = -1f;
	private bool mouseDown;
	private bool appended;
	
	private void OnClick()
	{
		if (!this.enableReq0 || LevelHandler.getHandler().getLevelData(this.reqName0) == this.reqValue0)
		{
			if (!this.enableReq1 || LevelHandler.getHandler().getLevelData(this.reqName1) == this.reqValue1)
			{
				this.used = true;
				if (this.Sound != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
				{
					this.Sound.Play();
				}
				this._anim.Play();
				// The countdown uses the length of the Animation's default clip, so other clips on
				// the same component don't affect timing.
				this._delay = this._anim[this._anim.clip.name].length;
			}
		}
	}
	
	private void Start()
	{
		if (this.clickRequired)
		{
			if (base.gameObject.GetComponent<tk2dSprite>() == null)
			{
				Debug.LogError("MISSING TK2dSPRITE ON  : " + base.gameObject.name);
			}
			Nastroj nastroj = base.gameObject.GetComponent<Nastroj>();
			if (nastroj == null)
			{
				this._co = new ClickableObject(base.gameObject);
			}
			else
			{
				// When the object also has a Nastroj, its radius and anchor are copied so the
				// click area matches the tool's.
				this._co = new ClickableObject(base.gameObject);
				this._co.SpriteRadius = nastroj.radiusModifier;
				this._co.Anchor = nastroj.anchor;
			}
		}
		this._tran = base.gameObject.transform;
		this._anim = base.gameObject.GetComponent<Animation>();
		if (this.externalAnimation != null)
		{
			this._anim = this.externalAnimation;
		}
	}
	
	private void FixedUpdate()
	{
		if (this._delay != -1f)
		{
			this._delay -= Time.deltaTime;
			if (this._delay <= 0f)
			{
				this.AnimationFinished();
				this._delay = -1f;
			}
		}
		else if (!this.used || this.repeatable)
		{
			if (this.clickRequired)
			{
				if (this._co.hoverTest())
				{
					if (Input.GetMouseButton(0))
					{
						this.mouseDown = true;
					}
					else if (this.mouseDown)
					{
						this.mouseDown = false;
						this.OnClick();
					}
				}
				else
				{
					this.mouseDown = false;
				}
			}
			else
			{
				this.OnClick();
			}
		}
		else if (!this.appended)
		{
			this.OnClick();
		}
	}
	
	private void AnimationFinished()
	{
		if (this.enableMod0)
		{
			LevelHandler.getHandler().appendData(this.modName0, this.modValue0);
		}
		if (!this.repeatable)
		{
			this.appended = true;
			// Disabling stops FixedUpdate, so a non-repeatable animation writes its data only
			// once.
			base.enabled = false;
		}
	}
	
	private void OnDisable()
	{
		base.StopAllCoroutines();
	}
	
}
