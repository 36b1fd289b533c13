/*
 * Turns off its GameObject at start unless the current localization LangID equals _langReq.
 */
using UnityEngine;

public class OnlyOnLocalization : MonoBehaviour {
	
	public string _langReq = "en";

	void Start () {
		if(MonoSingletonPersistent<Localization>.GetInstance().LangID != _langReq){
			gameObject.SetActive(false);
		}
	}
	
	void Update () {
	
	}
}
