/*
 * Scales its object uniformly to the last started Camera2D's zoom divided by 768, so 384 gives
 * half size.
 */
using UnityEngine;

public class CameraIndependent : MonoBehaviour
{
	private Transform _tran;
	private Camera2D _cam;


    void Start () 
	{
		_tran = gameObject.transform;
		_cam = Camera2D.lastCamera;
	}
	
	void Update () 
	{
		float scale = 1 - (1 - ( _cam.zoom/ 768f) );
		_tran.localScale = new Vector3(scale, scale, scale);
	}


}
