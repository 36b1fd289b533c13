using UnityEngine;

/// <summary>
/// One instance for the whole game, made on first use and kept across level loads. A prefab
/// named after the type in Resources gives the instance its settings.
/// </summary>
public class MonoSingletonPersistent<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;

	/// <summary>
	/// Does not rely on Awake, which several subclasses replace without calling it.
	/// </summary>
	public static T GetInstance ()
	{
		if (_instance == null) {
			GameObject prefab = Resources.Load (typeof(T).Name) as GameObject;
			if (prefab != null) {
				_instance = ((GameObject)Instantiate (prefab)).GetComponent<T> ();
			} else {
				_instance = new GameObject (typeof(T).Name).AddComponent<T> ();
			}
			DontDestroyOnLoad (_instance.gameObject);
		}
		return _instance;
	}

	protected virtual void Awake ()
	{
	}
}
