using UnityEngine;

/// <summary>
/// A target of the LevelController mini-game: it pops up, a click on it while up is a right hit,
/// and after popping down it waits `delay` seconds before it may pop up again.
/// </summary>
public class Target : MonoBehaviour {
	public LevelController controller;
	public float delay = 0;
	public float cooldown = 1.0f;
	private bool _up = false;
	private ClickableObject _clickableObject;

	void Start () {
		_clickableObject = new ClickableObject(gameObject);
	}

	void Update () {
		if (delay > 0) delay -= Time.deltaTime;
		// The cheese target has no controller, so it takes no hits.
		if (_up && controller != null && Input.GetMouseButtonDown(0) && _clickableObject.hoverTest())
		{
			controller.rightHits++;
			popDown();
		}
	}

	public void popUp () {
		_up = true;
		renderer.enabled = true;
		if (controller != null) controller.objectsUp++;
	}

	public void popDown () {
		if (_up && controller != null) controller.objectsUp--;
		_up = false;
		renderer.enabled = false;
		delay = cooldown;
	}
}
