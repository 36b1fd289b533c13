/*
 * Builds a width-by-height grid of puzzle pieces under this object, 225 by 173 units apart, and
 * stores them in map in row-major order for PuzzleManager to scan.
 */
using UnityEngine;

public class PuzzleGeneratorScript : MonoBehaviour {
    public GameObject PuzzlePrefab;
    public Vector3 scale;
    public PuzzleScript[] map;
    public int width = 8;
    public int height = 8;

	// Use this for initialization
	void Start () {
        map = new PuzzleScript[width * height];
        GeneratePuzzles();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void GeneratePuzzles()
    {
        for (int i = 0; i < width; i++ )
        {
            for(int j = 0; j < height; j++)
            {
                GameObject go = (GameObject)GameObject.Instantiate(PuzzlePrefab);
                PuzzleScript ps = go.GetComponent<PuzzleScript>();
                
                go.transform.parent = gameObject.transform;

                go.transform.localPosition = new Vector3(i * 225, j * 173, -1);

                // Each piece gets a distinct small depth offset. With width 8, the piece at i=2,
                // j=1 gets -0.01*10 = -0.1.
                ps.fixedZ = -0.01f * (i + j * width);
                ps.x = i;
                ps.y = j;
                
                ps.Setup();
                map[j * width + i] = ps;
            }
        }
    }
}
