using UnityEngine;

/// <summary>
/// Persistent singleton whose update hooks are empty.
/// </summary>
public class ClickColliderController : MonoSingletonPersistent<ClickColliderController> {
	// Use this for initialization
	void Start () {
		
	}
	
	void FixedUpdate () {
		
	}
}
