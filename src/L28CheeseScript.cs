/*
 * Keeps the cheese invisible until the quiz game writes 3 to screenSwap. It then makes the cheese
 * opaque and enables its Predmet component, checking again every physics step.
 */
using UnityEngine;

public class L28CheeseScript : MonoBehaviour {
    private tk2dSprite _s;
    private Predmet _p;
    private float _alpha;

	// Use this for initialization
	void Start () {
        _s = gameObject.GetComponent<tk2dSprite>();
        _p = gameObject.GetComponent<Predmet>();
	}
	
    void FixedUpdate() {
        if (LevelHandler.getHandler().getLevelData("screenSwap") == 3)
        {
            _s.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
            _p.enabled = true;
            _s.ForceBuild();
        }
        else
        {
            _s.color = new Color(1.0f, 1.0f, 1.0f, 0.0f);
            _s.ForceBuild();
        }
	}
}
