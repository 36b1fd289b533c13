using UnityEngine;

public class ClickableCollider : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
       
	}

	public virtual void OnClick()
	{
        // Logs only the object name.
        Debug.Log( string.Empty + gameObject.name);
	}
}
