/*
 * Each physics step, lets the attached SpriteChangingObject run only while the pipes window is not
 * active in the hierarchy.
 */
using UnityEngine;

public class DoorFix : MonoBehaviour
{
    private SpriteChangingObject sco;
    public GameObject pipesWindow;
	
	private void Start ()
	{
        sco = this.gameObject.GetComponent<SpriteChangingObject>();
	}
	
	private void FixedUpdate ()
	{
        sco.enabled = !pipesWindow.activeInHierarchy;
	}
}
