/*
 * Parents this object to the main camera and places it at local z -800. The center variant stops
 * there. The upperRight variant reattaches to the camera's "Upper Right" child. Each fixed step it
 * slides a tenth of the way toward VisiblePos when LevelMap.roomPtr is -1, and toward INVisiblePos
 * otherwise.
 */
using UnityEngine;

public class SubCamera : MonoBehaviour {
    private Vector3 VisiblePos = new Vector3(1800f, 520f, -100f);
    private Vector3 INVisiblePos = new Vector3(3200f, 520f, -100f);

    public bool center = false;
    public bool upperRight = false;


	// Use this for initialization
	void Start () {
        transform.parent = Camera.main.gameObject.transform;

        transform.localPosition = new Vector3(0, 0, -800);
        if (center)
        {
            return;
        }

        if (upperRight)
        {
            
            transform.parent = Camera.main.gameObject.transform.FindChild("Upper Right");
            transform.localPosition = new Vector3(0, 0, 10);

            VisiblePos = gameObject.transform.localPosition;

            // On screens narrower than 3:2, such as 4:3 at about 1.33, the shown position moves
            // 275 units left.
            if ((float)Screen.width / (float)Screen.height < 1.5f)
            {
                VisiblePos = VisiblePos + new Vector3(-275f, 0f, 0);
            }

        }
        // Keeps x and y but sets z to -800; for upperRight, FixedUpdate then overwrites z with
        // -100.
        transform.localPosition = new Vector3(transform.localPosition.x , transform.localPosition.y , -800);

	}

	void FixedUpdate () {
        if (upperRight)
        {
            if (LevelMap.roomPtr == -1)
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + (VisiblePos.x - gameObject.transform.localPosition.x) / 10f, gameObject.transform.localPosition.y + (VisiblePos.y - gameObject.transform.localPosition.y) / 10f, -100);
            }
            else
            {
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x + (INVisiblePos.x - gameObject.transform.localPosition.x) / 10f, gameObject.transform.localPosition.y + (INVisiblePos.y - gameObject.transform.localPosition.y) / 10f, -100);
            }
            return;
        }
	}
}
