/*
 * Starts the scene's persistent singletons and keeps a static list of objects tagged "container".
 * It passes per-frame input and fixed-step ticks on to other handlers. Awake records the starting
 * time scale and level index, then Start fetches the other singletons and fills the list. Static
 * helpers cover screen geometry and pausing, and public methods open links for the UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour
{

	private static bool _buyStarted = false;
	/// <summary>
	/// This static list survives scene loads and holds whatever reloadObjects found last, so it
	/// must be refilled after a new scene loads.
	/// </summary>
	public static List<GameObject> containers = new List<GameObject> ();

	private static int _levelIndex;
	private NetworkConfig networkConfig;

	private static Tracker _tracker;
	private static bool _facebookInitialized = false;


	/// <summary>
	/// PlayPhysics uses this to undo PausePhysics. It is set in Awake and stays 0 until an Awake
	/// runs.
	/// </summary>
	private static float _timeScale;
	
	private static bool _UIControllsWindowVisible;
	
	
	private static void _onInit ()
	{
		Debug.Log("Facebook was initialized.");
	}
	
	
	private void Awake ()
	{
		ReviewLink.GetLink ();
		
		_timeScale = Time.timeScale;
		
		LevelHandler.getHandler().currentLevel = Application.loadedLevel;
		// Both fields start as the loaded level. Start sets currentLevel again but leaves
		// levelToLoad alone.
		LevelHandler.getHandler().levelToLoad = Application.loadedLevel;
		MonoSingletonPersistent<InterfaceHandler>.GetInstance ();
		MonoSingletonPersistent<SceneController>.GetInstance ();
	}
	
	
	
	
	// Use this for initialization
	private void Start ()
	{
		
		if (!_facebookInitialized) {
			_facebookInitialized = true;
		}

		networkConfig = MonoSingletonPersistent<NetworkConfig>.GetInstance ();
		
		LevelHandler.getHandler().currentLevel = Application.loadedLevel;

		reloadObjects();
		
		MonoSingletonPersistent<InterfaceHandler>.GetInstance ();
		MonoSingletonPersistent<AudioHandler>.GetInstance ();
		MonoSingletonPersistent<AskForReviewController>.GetInstance ();
		MonoSingletonPersistent<Tracker>.GetInstance ();
		MonoSingletonPersistent<AdMob.AdController>.GetInstance ();
		MonoSingletonPersistent<CheeseGoogleAnalytics>.GetInstance ();
		
		
	}
	
	public static void reloadObjects() {
		// Clearing first keeps repeated calls from adding duplicates.
		containers.Clear ();
		containers.AddRange(GameObject.FindGameObjectsWithTag ("container"));
	}


	// Update is called once per frame
	private void Update ()
	{
		
		CustomMouseManager.progress ();
		
		// This only applies on level 0. If roomPtr is set, a press returns it to -1 and resets the
		// zoom; if roomPtr is already -1, a press quits.
		if (Input.GetKeyDown (KeyCode.Escape) && (LevelHandler.getHandler().currentLevel == 0)) {
			if (LevelMap.roomPtr != -1) {
				LevelMap.roomPtr = -1;
					ZoomerScript.ResetZoomOn();
				} else {	
						Application.Quit ();
				}
		}
	}
	
	
	private void FixedUpdate ()
	{
		IOHandler.ProgressClass ();
		LevelHandler.getHandler().progress();
	}


	
	
	public static void TrackEvent (int _levelID, int _attempts, int _hasStars, int _hasHours)
	{
		
	}
	
	

	public  void loadLevel () {
		
		
	}
	
	public void PurchaseHasBeenCanceled (string _msg)
	{
		_buyStarted = false;
	}
	
	private void OnLevelWasLoaded ()
	{
	
	
	}	
	
	
	
	public static Rect BoundsToScreenRect (Bounds bounds)
	{
	    // Cache the min and max corners of the Bounds
	    Vector3 min = bounds.min;
	    Vector3 max = bounds.max;
	 
	    // Determine the screen coordinates and x/y minimums of the
	    // upper-left and lower-right corners of the Bounds
	    Vector3 point1 = Camera.main.WorldToScreenPoint (new Vector3 (min.x, max.y, 0));
	    Vector3 point2 = Camera.main.WorldToScreenPoint (new Vector3 (max.x, min.y, 0));
	 
	    // Return as a Rect
	    return new Rect (point1.x, Screen.height - point1.y, point2.x - point1.x, point1.y - point2.y);
	}
	
	public static Vector3 BoundsToSize (Bounds bounds)
	{
	    // Cache the min and max corners of the Bounds
	    Vector3 min = bounds.min;
	    Vector3 max = bounds.max;
	 
	    // Determine the upper-left and lower-right corners of the Bounds
	    Vector3 point1 = new Vector3 (min.x, max.y, 0);
	    Vector3 point2 = new Vector3 (max.x, min.y, 0);
	 
	    
	    // Return width and height as a Vector3
	    return new Vector3 ( point2.x - point1.x, point1.y - point2.y, 0.0f);
	}
	
	public static bool IsObjectAtScreen (GameObject _o)
	{
		
		Vector3 _position = Camera.main.WorldToScreenPoint (_o.transform.position);
		
		Rect _boundsRect = BoundsToScreenRect (_o.renderer.bounds);
		
		// The object's centre passes if it lies on the screen widened by the rect's width and
		// height on each side. With width 50 on an 800-pixel screen, x may run from -50 to 850.
		return _position.x >= -_boundsRect.width && _position.x <= Screen.width + _boundsRect.width && _position.y >= -_boundsRect.height && _position.y <= Screen.height + _boundsRect.height;
		
	}
	
	
	public static void PausePhysics ()
	{
		
		// A scale of zero stops scaled time and FixedUpdate calls until PlayPhysics runs.
		Time.timeScale = 0;
		
	}
	
	
	public static void PlayPhysics ()
	{
		
		Time.timeScale = _timeScale;
		
	}
	
	
	
	public static void Reset ()
	{

	
	}	
	

	
	

	
	public void OpenMoreGames() {
		
		string _url = networkConfig.GetValue ("url_more");
		
		// Only null falls back to the built-in address; an empty value is passed on unchanged.
		if (_url != null) {
			Application.OpenURL (_url);	
		} else {
			Application.OpenURL ("http://www.galdalin.cz");	
		}
		
		
		
	}
	
	public void ClickOnEllaza() {
	    Application.OpenURL ("http://ellaza.net/?utm_source=game&utm_medium=banner&utm_campaign=worldofcheese");	
	}
	
	public void OpenBuySavethesnail() {
	    Application.OpenURL ("https://play.google.com/store/apps/details?id=cz.lorvavik.savethesnail");	
	}
	
}
