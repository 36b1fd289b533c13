/*
 * Builds a checkerboard of tk2dSprite tiles, scatters pawns and one horse on random free cells,
 * and runs a capture game on it. Tiles, colour flags and units share the flat index x * _height +
 * y across _map, _colorMap and _objects. In the selecting state FixedUpdate aims the arrow from
 * the horse at the first blue tile and spawns a pawn there if the cell is empty. ClickedOn moves
 * the horse onto blue tiles, removes pawns it lands on and starts the finish countdown once all
 * are taken.
 */
using UnityEngine;

public class FieldManager : MonoBehaviour {

    public GameObject fieldPrefab;
    public GameObject horsePrefab;
    public GameObject pawnPrefab;
    public Transform arrowTransform;
    private Transform arrowTransformTarget;
    public ArrowScript arrow;
    public AudioSource movement;
    public AudioSource knockout;
    public AudioSource victory;
    [SerializeField]
    private int _width;
    [SerializeField]
    private int _height;
    private bool _reconstructionRequired = true;
    private int _horsePointer;
    private tk2dSprite[] _map;
    private bool[] _colorMap;
    private FieldObject[] _objects;
    private int _destroyedEnemies;

    private ChessState _state;
    private FieldScript _enabledField;
    /// <summary>
    /// Starts far above zero so the close-down branch stays out of reach during play. ClickedOn
    /// drops it to 2 seconds after the last capture, and it only ticks while the UI controls are
    /// hidden.
    /// </summary>
    private float _finishDelay = 100000000;
    /// <summary>
    /// Number of captures needed for victory: the six pawns placed at start, plus one for each pawn
    /// spawned at an arrow target.
    /// </summary>
    private int _unitsToDestroy = 6;
    private float ColorFactor = 1;

    /// <summary>
    /// Changing either size flags a rebuild, which runs on the next FixedUpdate.
    /// </summary>
    public int Height { get { return _height; } set { _height = value; _reconstructionRequired = true; } }
    public int Width { get { return _width; } set { _width = value; _reconstructionRequired = true; } }
    /// <summary>
    /// _horsePointer is the cell the horse was spawned in. Moving the horse updates only its X and
    /// Y, not this index.
    /// </summary>
    private FieldObject Horse { get { return _objects[_horsePointer]; } }

    void Start () {
        AdMob.AdController.GetInstance().AllAdsVisible = false;
    }
	
	void FixedUpdate () {
        if (_reconstructionRequired)
        {
            GenerateFields();
            // Pawns are placed first and the horse last, so RandomizeUnits sets _horsePointer to a
            // cell not taken by a pawn.
            RandomizeUnits(pawnPrefab, _unitsToDestroy);
            RandomizeUnits(horsePrefab, 1);
        }

        if (!InterfaceHandler.GetInstance().UIControllsVisible) _finishDelay -= Time.deltaTime;
        if(_finishDelay <= 0)
        {
            // Stores 9 under the "screen" key, brings ads back and deactivates the board, which
            // ends these updates.
            LevelHandler.getHandler().appendData("screen", 9);
            AdMob.AdController.GetInstance().AllAdsVisible = true; 
            gameObject.SetActive(false);
        }

        if(_state == ChessState.selecting)
        {
            if (arrowTransformTarget != null)
            {
                arrowTransform.position = Vector3.MoveTowards(arrowTransform.position, arrowTransformTarget.position, 5f);
            }
            // A zero BasePosition marks the arrow as not yet aimed. The search below sets it, so
            // the search repeats only until a blue tile is found.
            if (Horse != null && arrow.BasePosition == Vector3.zero)
            {
                arrowTransform.position = Horse.transform.position;
                // _map is filled column by column, so the first blue tile in column order becomes
                // the target.
                foreach (var place in _map)
                {
                    if (place.color == Color.blue)
                    {
                        arrow.BasePosition = Horse.transform.position;
                        arrowTransform.position = Horse.transform.position;
                        arrow.TargetPosition = arrowTransform;

                        arrowTransformTarget = place.transform;
                        _enabledField = place.gameObject.GetComponent<FieldScript>();
                        int x = _enabledField.X;
                        int y = _enabledField.Y;

                        // An empty target gets a fresh pawn, which also raises the number of
                        // captures needed for victory.
                        if (_objects[x * _height + y] == null)
                        {
                            // new opponent is comming!

                            var go = (GameObject)Instantiate(pawnPrefab);
                            go.transform.parent = gameObject.transform;
                            // Cells are 236 units apart; units sit at z -2, one step closer than
                            // the tiles at z -1.
                            go.transform.localPosition = Vector3.zero + new Vector3(x * 236, y * 236, -2);
                            go.SetActive(true);

                            var unit = go.GetComponent<FieldObject>();
                            unit.FieldManager = this;
                            unit.X = x;
                            unit.Y = y;
                            _objects[x * _height + y] = unit;
                            _unitsToDestroy += 1;
                        }


                        break;
                    }
                }
            }
            
        }

	}

    void GenerateFields()
    {
        _reconstructionRequired = false;
        _map = new tk2dSprite[_width * _height];
        _colorMap = new bool[_width * _height];
        _objects = new FieldObject[_width * _height];

        int idx = 0;
        int idxPlace = 0;
        for (int w = 0; w < _width; w++)
        {
            // idx grows once per column as well as once per cell, which shifts the parity between
            // columns. For a 2 x 2 board idx runs 1, 2, 3 and then 4, 5, 6, giving black at (0,0)
            // and (1,1) and white at (0,1) and (1,0).
            idx += 1;
            for (int h = 0; h < _height; h++)
            {
                idx += 1;
                var go = (GameObject)Instantiate(fieldPrefab);
                go.transform.parent = gameObject.transform;
                go.transform.localPosition = Vector3.zero + new Vector3(w * 236, h * 236, -1);
                go.SetActive(true);
                var field = go.GetComponent<FieldScript>();
                field.X = w;
                field.Y = h;
                var sprite = go.GetComponent<tk2dSprite>();

                if (idx % 2 == 0)
                {
                    sprite.color = Color.black;
                    // Records the black cells so DeHighLight can restore each tile's base colour.
                    _colorMap[idxPlace] = true;
                }
                _map[idxPlace] = sprite;
                // idxPlace equals w * _height + h, the same index used by the other arrays.
                idxPlace++;
            }
        }
    }

    void RandomizeUnits(GameObject _prefab, int amount)
    {
        int i = 0;
        // Tries up to ten million random cells, skipping occupied ones, and stops once amount
        // units are placed. With fewer free cells it ends with fewer units.
        for (int idx = 0; idx < 10000000; idx++)
        {
            var x = Random.Range(0, _width);
            var y = Random.Range(0, _height);
            if (_objects[x * _height + y] == null)
            {
                var go = (GameObject)Instantiate(_prefab);
                go.transform.parent = gameObject.transform;
                go.transform.localPosition = Vector3.zero + new Vector3(x * 236, y * 236, -2);
                go.SetActive(true);
                var unit = go.GetComponent<FieldObject>();
                unit.FieldManager = this;
                unit.X = x;
                unit.Y = y;
                _objects[x * _height + y] = unit;
                // Type 1 marks the horse, and its cell becomes the Horse lookup.
                if (unit.Type == 1)
                {
                    _horsePointer = x * _height + y;
                }

                i++;
                if (i == amount) break;
            }
        }
    }

    public void DeHighLightAll()
    {
        for (int i = 0; i < _width; i++)
        {
            for (int j = 0; j < _height; j++)
            {
                DeHighLight(i, j);
            }
        }
    }

    public void HighLight(int x, int y, Color _color)
    {
        // Paints the tile blue, the colour FixedUpdate and ClickedOn treat as a reachable tile.
        _map[x * _height + y].color = Color.blue;
    }

    public void DeHighLight(int x, int y)
    {
        _map[x * _height + y].color = _colorMap[x * _height + y] ? Color.black : Color.white;
    }

    public void ClickedOn(FieldScript _fieldScript)
    {
        // Outside the playing state, only the arrow's target tile accepts a click. Clicking it
        // switches to playing and hides the arrow.
        if(_state != ChessState.playing && _fieldScript != _enabledField)
        {
            return;
        }

        if(_fieldScript == _enabledField)
        {
            _enabledField = null;
            _state = ChessState.playing;
            arrow.gameObject.SetActive(false);
        }
        var sprite = _fieldScript.gameObject.GetComponent<tk2dSprite>();
        if(sprite.color == Color.blue)
        {
            Horse.X = _fieldScript.X;
            Horse.Y = _fieldScript.Y;

            if(movement != null && AudioHandler.GetInstance().SoundOn) movement.Play();

            var _destroyedUnit = _objects[_fieldScript.X * _height + _fieldScript.Y];

            if(_destroyedUnit != null)
            {
                if(_destroyedUnit.Type != 1)
                {
                    _destroyedEnemies += 1;
                    if(knockout != null && AudioHandler.GetInstance().SoundOn) knockout.Play();

                    _objects[_fieldScript.X * _height + _fieldScript.Y] = null;
                    // Random.Range with equal integer bounds returns that bound, so the captured
                    // pawn moves to column Width + 4, off the board, on a random row.
                    _destroyedUnit.X = Random.Range(Width + 4, Width + 4);
                    _destroyedUnit.Y = Random.Range(0, Height);

                    // On victory this plays a sound, sets the 2-second countdown that FixedUpdate
                    // uses to close the board, and refreshes the level.
                    if (_destroyedEnemies == _unitsToDestroy)
                    {
                        if (victory != null && AudioHandler.GetInstance().SoundOn) victory.Play();

                        _finishDelay = 2f;
                        LevelHandler.getHandler().RefreshForLevel(LevelHandler.getHandler().currentLevel);
                    }
                }
            }
        }
    }
}
