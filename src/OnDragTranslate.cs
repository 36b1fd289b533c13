/*
 * Lets the player drag this object with the left mouse button. It follows the cursor in x and y,
 * keeps its z, and snaps back to its starting position if released outside every listed collider.
 * A drag starts only when none is in progress, CustomMouseManager allows clicking and the cursor
 * hovers the object. For the whole drag the object is registered as
 * CustomMouseManager.objectInDrag.
 */
using UnityEngine;

public class OnDragTranslate : MonoBehaviour
{
	private ClickableObject _co;
	private bool beingDrag;
	public Collider2D[] colliders;
	public float radius;
	public AudioSource sound;
	private Vector3 _initialPosition;
	
	private void Start()
	{
		// Captured once, so returnBack always goes to the scene start and not to the last accepted
		// drop.
		this._initialPosition = base.transform.position;
		this._co = new ClickableObject(base.gameObject);
		this._co.SpriteRadius = this.radius;
	}
	
	private void FixedUpdate()
	{
		if (Input.GetMouseButton(0))
		{
			if (!this.beingDrag && CustomMouseManager.CanClickOnObject())
			{
				if (this._co.hoverTest())
				{
					this.beingDrag = true;
					if (this.sound != null && MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
					{
						this.sound.Play();
					}
					CustomMouseManager.objectInDrag = base.gameObject;
				}
			}
			else if (this.beingDrag)
			{
				Vector3 cursor = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				base.transform.position = new Vector3(cursor.x, cursor.y, base.transform.position.z);
			}
		}
		else if (this.beingDrag)
		{
			this.beingDrag = false;
			CustomMouseManager.objectInDrag = null;
			// An empty collider array accepts a drop anywhere.
			if (this.colliders.Length > 0)
			{
				bool droppedOutside = true;
				foreach (Collider2D collider2D in this.colliders)
				{
					// Only the object's pivot point is tested, not its sprite area.
					if (collider2D.OverlapPoint(new Vector2(base.transform.position.x, base.transform.position.y)))
					{
						droppedOutside = false;
						break;
					}
				}
				if (droppedOutside)
				{
					this.returnBack();
				}
			}
		}
	}
	
	public bool IsBeingDrag()
	{
		return this.beingDrag;
	}
	
	public void returnBack()
	{
		base.transform.position = this._initialPosition;
	}
	
}
