/*
 * Deactivates another object o when this object is clicked, or at once if no click is required,
 * provided up to two level-data values match; it can also write one level-data value. A click
 * counts only while the cursor hovers and CustomMouseManager allows clicking, and it fires when
 * the held button is released.
 */
using UnityEngine;

public class OnClickDisableAnotherObject : MonoBehaviour
{
	private ClickableObject _co;
	public GameObject o;
	public int reqValue0;
	public string reqName0;
	public bool enableReq0 = true;
	public bool enableReq1;
	public int reqValue1;
	public string reqName1;
	public bool enableMod0 = true;
	public int modValue0;
	public string modName0;
	public bool clickRequired = true;
	private Transform _tran;
	private bool mouseDown;
	
	private void OnClick()
	{
		if (!this.enableReq0 || LevelHandler.getHandler().getLevelData(this.reqName0) == this.reqValue0)
		{
			if (!this.enableReq1 || LevelHandler.getHandler().getLevelData(this.reqName1) == this.reqValue1)
			{
				this.o.SetActive(false);
				// Clears the global drag slot so no object stays marked as dragged after the
				// target is hidden.
				CustomMouseManager.objectInDrag = null;
				if (this.enableMod0)
				{
					LevelHandler.getHandler().appendData(this.modName0, this.modValue0);
				}
			}
		}
	}
	
	private void Start()
	{
		if (this.clickRequired)
		{
			this._co = new ClickableObject(base.gameObject);
		}
		this._tran = base.gameObject.transform;
	}
	
	private void FixedUpdate()
	{
		// When o is inactive nothing is checked, so the effect and the data write happen once per
		// time o is active.
		if (this.o.active)
		{
			if (this.clickRequired)
			{
				if (this._co.hoverTest() && CustomMouseManager.CanClickOnObject())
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
	}
}
