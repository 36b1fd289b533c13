/*
 * Lets the player grab a sock pair and drag it, but only while lvl21Controller is idle. On the
 * first frame of a press it raycasts from the main camera. If the hit collider's name starts with
 * Sock, its parent becomes picked. While the button is held, a movable picked object follows the
 * cursor in x and y and the camera is frozen. Releasing clears both.
 */
using UnityEngine;

public class SockPickScript : MonoBehaviour {
    public AudioSource clickSound;
    public GameObject picked;
    public Camera2D camera;
    public lvl21Controller lvl21Controller;
    public int RayCastLayer = 10;
    bool mouseDown;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // In every other state input is ignored, so nothing can be grabbed during the pick
        // animations or fades.
        if (lvl21Controller.CurrentState != (int)lvl21Controller.state.idle)
            return;

        if (Input.GetMouseButton(0)) {
            // mouseDown marks a press already handled, so the raycast runs only once per press.
            if (!mouseDown) {
                mouseDown = true;
                if (picked == null) {
                    Ray ray = UnityEngine.Camera.main.ScreenPointToRay(Input.mousePosition);
                    RaycastHit rch = new RaycastHit();
                    if (Physics.Raycast(ray, out rch, 10000.0f))
                    {
                        GameObject go = rch.collider.gameObject;
                        if (go.name.StartsWith("Sock")) {
                            go = go.transform.parent.gameObject;
                            if (go != null) {
                                picked = go;
                                if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
                                    if (clickSound != null)
                                        clickSound.Play();
                            }
                        }
                    }
                }
            }
            else {
                if (picked != null) {
					Vector3 mouse_in_game = UnityEngine.Camera.main.ScreenToWorldPoint(Input.mousePosition);
                    SockScript ss = picked.GetComponent<SockScript>();
					if (ss != null)
					{
						if (ss.moveable)
						{
							picked.transform.position = new Vector3(mouse_in_game.x, mouse_in_game.y, picked.transform.position.z);
							if (!camera.freezed)
							{							
								camera.freezed = true;
							}
						}
					}
                }
            }
        }
        else {
            mouseDown = false;
            picked = null;
            if (camera.freezed) {
                camera.freezed = false;
            }
        }
	}
}
