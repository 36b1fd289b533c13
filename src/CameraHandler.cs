/*
 * Drives the main camera through static state, one step for each progress call. The first call
 * finds the camera and its tk2dCamera. The intro sequence then waits for the "Mouse" object and
 * zooms in near it, then eases back to the default view. progressMovement moves CURRENT toward
 * DEST, and appendCurrent clamps the result and writes it to the camera. moveTo reads CURRENT, so
 * progress must have run at least once before it is called.
 */
using UnityEngine;

public class CameraHandler {

	private static CameraState PAST_CURRENT;

	private static CameraState FULLSCREEN = new CameraState();
	
	/// <summary>
	/// DEST starts equal to the default state, so the first progressMovement call finds CURRENT
	/// already there and clears DEST.
	/// </summary>
	private static CameraState DEST = FULLSCREEN;
	
	private static CameraState CURRENT;

	private static Camera cam;
	private static tk2dCamera tkcam;

	/// <summary>
	/// Values: -1 waits to zoom on the mouse, 0 is zoomed in, 1 has gone back to the full view.
	/// Nothing here moves it past 1.
	/// </summary>
	public static int state = -1;

	private static GameObject mouse;

	private static int movementType = 0;

	private static float movementSpeed = 1f;
	
	private static float maxZoom = 10f;

	private static bool[] maxZoomTriggers = new bool[2];

	public static void progress(){
		
		if(cam == null){

			cam =  Camera.main;
			tkcam = cam.GetComponent<tk2dCamera>();

		}

		if(state == -1){

			if(mouse != null){

				if(!isCameraMoving()){
					state = 0;
					// Mode 2 with speed 1 covers the whole gap in one step, so the zoom to 3.5
					// lands in a single call. Arrival is then detected on the next call.
					moveTo(new CameraState(){position = new Vector3(mouse.transform.position.x - 1024, mouse.transform.position.y - 768, 0), ZOOM = 3.5f}, 2, 1f);
				}

			}else{
				
				mouse = GameObject.Find("Mouse");

			}

		}

		if(state == 0 ){
			
			if(mouse != null){
				
				if(!isCameraMoving()){
					state = 1;
					// With speed 100, each step covers 1/100 of what is left. For example, x goes
					// 500 → 495 → 490.05, until x falls in the same 20-unit cell as the target.
					moveTo(new CameraState(), 2, 100f);

				}
				
			}else{
				
				mouse = GameObject.Find("Mouse");
				
			}
			
		}

		progressMovement();
		appendCurrent();

	}

	private static void appendCurrent(){
		float realZoom = CURRENT.ZOOM;

		Vector3 goalPos = new Vector3(CURRENT.position.x, CURRENT.position.y, -10);

		float minimumWidth = 2048f;
		float minimumHeight = 1536f;

		// The visible span shrinks as zoomScale grows. At zoomScale 2 it is 1024 by 768. zoomScale
		// is read before this call sets ZoomFactor.
		float width = minimumWidth /tkcam.zoomScale;
		float height = minimumHeight/tkcam.zoomScale;
		if(goalPos.y + height < 0 ){
			goalPos.y = -height;
			maxZoomTriggers[1] = true;
		}
		if(goalPos.x + width <0){
			goalPos.x = -width;
			maxZoomTriggers[0] = true;
		}
		// Example: width 1024 with x 800 gives 800+512 = 1312, which is over 1024, so x becomes
		// 1024-512 = 512. Each clamp marks its axis, and the marks stay set until the next moveTo.
		if(goalPos.y + height/2 > minimumHeight/2){
			goalPos.y = minimumHeight/2 - height/2;
			maxZoomTriggers[1] = true;
		}
		if(goalPos.x + width/2 > minimumWidth/2){
			goalPos.x = minimumWidth/2 - width/2;
			maxZoomTriggers[0] = true;
		}
		// Once both axes have been clamped during this move, the current zoom is stored as
		// maxZoom.
		if(maxZoomTriggers[0] && maxZoomTriggers[1]){
			maxZoom = realZoom;
		}
		
		tkcam.ZoomFactor = realZoom;
		cam.transform.position = goalPos;
	}

	private static void progressMovement(){
		
		if(CURRENT == null){
			
			CURRENT = new CameraState();
			
		}
		
		if(DEST != null){
			
			// Arrival compares x and y in 20-unit cells and zoom to within 0.01. For example, 395
			// and 381 both give 19.
			if((int)CURRENT.position.x / 20 == (int)DEST.position.x /20 &&
			   (int)CURRENT.position.y / 20 == (int)DEST.position.y /20 &&
			   Mathf.Abs(CURRENT.ZOOM - DEST.ZOOM) < 0.01f){
				
				DEST = null;
				
				return;
				
			}

			// Instant
			if(movementType == 0){
				
				// Mode 0 copies the target at once. DEST is cleared on the following call.
				CURRENT.position = new Vector3(DEST.position.x, DEST.position.y, -10);
				CURRENT.ZOOM = DEST.ZOOM;

			}

			// Smooth variable rate
			if(movementType == 1){
				
				// The step is a fixed share of the full distance from the start snapshot, so the
				// speed is constant. At speed 1, each call covers 1/100 of the span, so it takes
				// about 100 calls.
				float xError = (DEST.position.x - PAST_CURRENT.position.x)/100*movementSpeed;
				float yError = (DEST.position.y - PAST_CURRENT.position.y)/100*movementSpeed;
				float zError = (DEST.ZOOM - PAST_CURRENT.ZOOM)/100*movementSpeed;
				
				CURRENT.position = new Vector3(CURRENT.position.x + xError, CURRENT.position.y + yError, -10);
				CURRENT.ZOOM = CURRENT.ZOOM + zError;
				
			}

			// Smooth constant rate
			if(movementType == 2){
				
				// The step is the remaining gap divided by movementSpeed, so the motion slows as
				// it nears the target.
				float xError = (DEST.position.x - CURRENT.position.x)/movementSpeed;
				float yError = (DEST.position.y - CURRENT.position.y)/movementSpeed;
				float zError = (DEST.ZOOM - CURRENT.ZOOM)/movementSpeed;
				
				CURRENT.position = new Vector3(CURRENT.position.x + xError, CURRENT.position.y + yError, -10);
				CURRENT.ZOOM = CURRENT.ZOOM + zError;
				
			}

		}
		
	}

	public static void moveTo(CameraState destination, int _movementType, float _movementSpeed){
		// The snapshot lets mode 1 keep the same step size for the whole move. It reads CURRENT,
		// which is null until progressMovement has run.
		PAST_CURRENT = new CameraState();
		PAST_CURRENT.position = new Vector3(CURRENT.position.x, CURRENT.position.y, CURRENT.position.z);
		PAST_CURRENT.ZOOM = CURRENT.ZOOM;

		DEST = destination;
		movementType = _movementType;
		movementSpeed = _movementSpeed;
		// Starts a new move with the zoom limit and both axis marks reset.
		maxZoom = 10;
		maxZoomTriggers[0] = false;
		maxZoomTriggers[1] = false;
	}

	public static bool isCameraMoving(){
		return DEST != null;
	}
}

public class CameraState{
	public float ZOOM = 1f;
	/// <summary>
	/// The default state, zoom 1 at (0,0,-10), is the full view and the target of the return move.
	/// </summary>
	public Vector3 position = new Vector3(0,0,-10);
}
