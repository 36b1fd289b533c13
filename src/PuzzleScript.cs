/*
 * One puzzle piece. Setup sets the material mask from its grid cell, builds a flat quad and
 * records its home Position. It then either starts the piece placed or throws it to a random spot
 * on the left or right. PuzzleManager picks it with hoverTest and drags it with moveToCursor, and
 * the piece snaps home when the cursor comes within 35 units of Position. FixedUpdate pins placed
 * pieces at their home x,y and keeps loose ones at depth -50 plus fixedZ.
 */
using UnityEngine;

public class PuzzleScript : MonoBehaviour {
    public int x;
    public int y;

    bool _inPosition;
    public bool InPosition {
        get { return _inPosition; }
        set { _inPosition = value; }
    }

    Mesh mesh;
    public Vector3 _position;
    public Vector3 Position {
        get { return _position; }
        set { _position = value; }
    }
    float step = 0.125f;
    float height = 9.85f;
    float width = 9.85f;
    public float fixedZ = -1;

    /// <summary>
    /// The quad lies in the XZ plane, 9.85 by 9.85 and centred on the origin; triangles 0-2-1 and
    /// 2-3-1 cover it.
    /// </summary>
    void CreateMesh()
    {
        mesh = new Mesh();
        MeshFilter mf = GetComponent<MeshFilter>();
        mf.mesh = mesh;
        mesh.vertices = new Vector3[] {
            new Vector3(-width/2, 0, -height/2),
            new Vector3(width/2, 0, -height/2),
            new Vector3(-width/2, 0, height/2),
            new Vector3(width/2, 0, height/2)
        };
        mesh.triangles = new int[]{ 
            0, 2, 1,
            2, 3, 1
        };
        mesh.uv = new Vector2[] {
            new Vector2(0, 0),
            new Vector2(1, 0),
            new Vector2(0, 1),
            new Vector2(1, 1)
        };
        // texStep is 0.125*1.555 = 0.194375, larger than the 0.125 cell step, so neighbouring
        // tiles overlap. For x=2, y=3 the tile spans u 0.25..0.444 and v 0.375..0.569.
        float texStep = step * 1.555f;
        mesh.uv1 = new Vector2[] {
            new Vector2(this.x * this.step + texStep, this.y * this.step + texStep),
            new Vector2(this.x * this.step, this.y * this.step + texStep),
            new Vector2(this.x * this.step + texStep, this.y * this.step),
            new Vector2(this.x * this.step, this.y * this.step)
        };
    }

    void FixedUpdate()
    {
        // Cells with x or y equal to 0 or 7 are forced placed every step, so in an 8 by 8 grid
        // only the inner 6 by 6 can be loose.
        if (this.x == 0 || this.y == 0 || this.x == 7 || this.y == 7)
        {
            _inPosition = true;
        }
        if (_inPosition)
        {
            transform.position = new Vector3(_position.x, _position.y, -1);
        }
        else
        {
            transform.position = new Vector3(transform.position.x, transform.position.y, -50+fixedZ);
        }
    }

    public bool hoverTest()
    {
        // Only x and y count; the piece is hovered within 180 world units of the cursor.
        Vector3 mouse_in_game = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float distance = Mathf.Sqrt((transform.position.x - mouse_in_game.x) * (transform.position.x - mouse_in_game.x)
                                + (transform.position.y - mouse_in_game.y) * (transform.position.y - mouse_in_game.y));
        if (distance < 180)
        {
            return true;
        }
        return false;
    }

    public void moveToCursor()
    {
        Vector3 mouse_in_game = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The cursor point takes the home z, so only the flat distance decides the 35-unit snap.
        if (Vector3.Distance(new Vector3(mouse_in_game.x, mouse_in_game.y, _position.z), _position) < 35)
        {
            _inPosition = true;
            if (audio != null)
                if (MonoSingletonPersistent<AudioHandler>.GetInstance().SoundOn)
                    audio.Play();
        }
        else
        {
            transform.position = new Vector3(mouse_in_game.x, mouse_in_game.y, _position.z);
        }
    }

    public void Setup()
    {
        float texStep = step * 1.555f;
        
        if (Odd())
        {
            // Odd() is true when x+y is even, and those cells get _texMult 0, the rest 1; the mask
            // scale and offset match in both branches.
            gameObject.renderer.materials[0].SetTextureScale("_MaskTex", new Vector2(texStep, texStep));
            gameObject.renderer.materials[0].SetTextureOffset("_MaskTex", new Vector2(this.x * this.step, this.y * this.step));
            gameObject.renderer.materials[0].SetFloat("_texMult", 0.0f);
        }
        else
        {
            gameObject.renderer.materials[0].SetTextureScale("_MaskTex", new Vector2(texStep, texStep));
            gameObject.renderer.materials[0].SetTextureOffset("_MaskTex", new Vector2(this.x * this.step , this.y * this.step));
            gameObject.renderer.materials[0].SetFloat("_texMult", 1.0f);
        }

        CreateMesh();
        // Position is taken before any random move, so it holds the slot the generator set.
        SetThisPosition();
        // Values 71..99, 29 in 100, start the piece placed; the rest are scattered.
        if (Random.Range(0, 100) > 70)
        {
            _inPosition = true;
        }
        else
        {
            RandomizePosition();
        }
    }
    
    public void SetThisPosition()
    {
        _position = new Vector3(transform.position.x, transform.position.y, transform.position.z + fixedZ);
    }

    void RandomizePosition()
    {
        // x lands in 1900..2099, or in -100..49 for 49 draws in 100; y lands in 400..1499.
        float x = Random.Range(1900, 2100);
        if (Random.Range(0, 100) > 50)
        {
            x = Random.Range(-100, 50);
        }
        float y = Random.Range(400, 1500);
        float z = transform.position.z + fixedZ;
        transform.position = new Vector3(x, y, z);
    }

    public bool Odd()
    {
        return (x + y) % 2 == 0;
    }
}
