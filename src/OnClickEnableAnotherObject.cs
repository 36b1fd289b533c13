/*
 * Activates a target object once level data matches up to two enabled name/value requirements,
 * either when the mouse is released after pressing over this object or, when no click is required,
 * on the next physics step. Activation can play a sound, clears the dragged object, appends a
 * value to level data and can fade in the target's tk2d sprites.
 */
using UnityEngine;
using System.Collections;

public class OnClickEnableAnotherObject : MonoBehaviour 
{

	ClickableObject _co;
	public GameObject o;
	
	public int reqValue0;
	public string reqName0;
	
	public bool enableReq0 = true;
	
	public bool enableReq1	=	false;
	public int reqValue1;
	public string reqName1;
	
	public bool enableMod0 = true;
	public int modValue0;
	public string modName0;
	
	public bool clickRequired = true;
	
	public bool useAlphaOnTK2D;
	
	float _alpha;

	Transform _tran;
	
	public AudioSource audioSource;

	void OnClick() 
	{
		if (enableReq0 == false || LevelHandler.getHandler().getLevelData(reqName0) == reqValue0)
		{
			if (enableReq1 == false || LevelHandler.getHandler().getLevelData(reqName1) == reqValue1)
			{
				o.SetActive( true );
				if ( audioSource != null && AudioHandler.GetInstance().SoundOn == true ) audioSource.Play ();
				CustomMouseManager.objectInDrag = null;
				if(enableMod0 == true)
				{
					LevelHandler.getHandler().appendData(modName0, modValue0);
				}
				if(useAlphaOnTK2D == true)
				{
					StartCoroutine(Appear());
				}
			}
		}
	}

	void Start()
	{
		if (clickRequired)
		{
			// _co exists only when a click is required, and FixedUpdate reads it only in that
			// case.
			_co = new ClickableObject (gameObject);
		}
		
		// nasty code start
		Nastroj nastroj = gameObject.GetComponent<Nastroj>();
		if (nastroj != null && _co != null)
		{
			// A positive radius from Nastroj overrides the sprite's hover radius.
			if (nastroj.radiusModifier > 0.0f)
			{
				_co.SpriteRadius = nastroj.radiusModifier;
			}
		}
		// nasty code end
		
		_tran = gameObject.transform;
	}
	
	bool mouseDown = false;
	void FixedUpdate () 
	{
		if (o.active == false)
		{
			if (clickRequired)
			{
				if (_co.hoverTest() == true && CustomMouseManager.CanClickOnObject())
				{
					if (Input.GetMouseButton(0) == true)
					{
						mouseDown = true;
					}
					else
					{
						// The click counts on release: the button must be held while hovering, and
						// moving off the object clears mouseDown.
						if (mouseDown == true)
						{
							mouseDown = false;
							OnClick();
						}
					}
				}
				else
				{
					mouseDown = false;	
				}
			}
			else
			{
				OnClick();
			}
		}
		else
		{
			mouseDown = false;
		}
	}
	
	IEnumerator Appear()
	{
		yield return new WaitForSeconds(0.03f);
		// Alpha rises by 0.033 every 0.03 s, so reaching 1 takes 31 chained steps (30 steps give
		// 0.99).
		_alpha += 0.033f;
		if (o.activeInHierarchy == true)
		{
			tk2dSprite[] _sprites = o.GetComponentsInChildren<tk2dSprite>();
			foreach(tk2dSprite _s in _sprites)
			{
				_s.color = new Color(_s.color.r, _s.color.g, _s.color.b, _alpha);
				_s.ForceBuild();
			}
		}
		if (_alpha < 1.0f)
		{
			StartCoroutine(Appear());
		}
	}
	
}
