/*
 * Each click restarts this object's animation if one is present and stopAnimation is set, then
 * moves to the next page. Only the current page stays active, and going past the last one loads
 * scene 0.
 */
using UnityEngine;

public class ViewNextPageButton : MonoBehaviour {

	public GameObject[] scenes = {};
	
	public bool stopAnimation = true;

	private int _currentScene;
	
	void OnClickButton(){

		if(this.animation != null && stopAnimation){
		
			if(this.animation.isPlaying){
				this.animation.Stop();
			}
		
			this.animation.Play();
		
		}

		_currentScene ++;

		UpdateScenes();
			

	}

	private void UpdateScenes(){
		// Example with 3 scenes: the clicks show scene 1, then scene 2, and the third click
		// reaches 3 and loads scene 0.
		if(_currentScene == scenes.Length){
			Application.LoadLevel(0);
		}else{
			for(int i = 0; i< scenes.Length; i++){
				scenes[i].SetActive(_currentScene == i);
			}
		}
	} 
}
