using UnityEngine;

/// <summary>
/// A pair of socks (level 21): spawns its two socks in its colour and depth, and marks itself
/// matched once the player brings them together.
/// </summary>
public class PairScript : MonoBehaviour {
	public GameObject SockPrefab;
	public GameObject SockOne;
	public GameObject SockTwo;
	public int CurrentColorPTR;
	public int Z_INDEX;
	public bool matched;
	/// <summary>
	/// The socks appear at random within this distance of the pair's position, one on each side
	/// and at least 200 apart, so they never start matched.
	/// </summary>
	public Vector2 spread = new Vector2(800, 500);

	public Color[] _colors = new Color[] { Color.red, Color.green, Color.blue, Color.yellow, Color.cyan,
			Color.magenta, Color.white, new Color(1.0f, 0.5f, 0.0f), new Color(0.5f, 0.0f, 1.0f) };

	private SockScript _one;
	private SockScript _two;

	void Start () {
		SockOne = Spawn(-1, -2 * Z_INDEX);
		SockTwo = Spawn(1, -2 * Z_INDEX - 1);
		_one = SockOne.GetComponent<SockScript>();
		_two = SockTwo.GetComponent<SockScript>();
	}

	GameObject Spawn (float side, float z) {
		GameObject go = (GameObject)Instantiate(SockPrefab);
		go.transform.position = transform.position + new Vector3(side * Random.Range(100, spread.x), Random.Range(-spread.y, spread.y), z);
		go.SetActive(true);
		return go;
	}

	void Update () {
		// Coloured every frame, as a sock's own Start makes it transparent.
		_one.SetColor(_colors[CurrentColorPTR]);
		_two.SetColor(_colors[CurrentColorPTR]);
		// 200 units, the distance at which lvl21Controller's intro counts a sock as arrived.
		if (!matched && Vector3.Distance(SockOne.transform.position, SockTwo.transform.position) < 200)
		{
			matched = true;
			_one.moveable = false;
			_two.moveable = false;
			_one.DisableColliders(true);
			_two.DisableColliders(true);
		}
	}
}
