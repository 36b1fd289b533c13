/*
 * Wraps a tk2d sprite object for circular hover tests against the mouse in world space. Both tests
 * return false when CustomMouseManager disallows clicks. They also derive a radius once from the
 * sprite's untrimmed bounds, raise it to at least 70 and scale it by the absolute x of the
 * object's world scale. hoverTest adds the anchor offset and radius multiplier, while
 * mirrorHoverTest tests a point reflected about x 1024.
 */
using UnityEngine;

public class ClickableObject
{
    private bool _spriteChangeRequest;
    public tk2dSprite sprite;
    public GameObject _o;
    public Transform _tran;
    public Renderer _rendr;
    private Bounds _spriteBounds;
    /// <summary>
    /// -1 marks a radius not yet derived, and once set it is kept for later calls, including the
    /// raise to 70.
    /// </summary>
    private float _spriteRadius = -1;

    private Vector2 _anchor = new Vector2(-1, -1);

    public float SpriteRadius
    {
        get { return _spriteRadius; }
        set { _spriteRadius = value; }
    }

    public Vector2 Anchor
    {
        get { return _anchor; }
        set { _anchor = value; }
    }

    public float totalRadiusModifier = 1;

    /// <summary>
    /// A null object is logged and leaves every field unset. A missing tk2dSprite is only logged,
    /// so hoverTest then uses zero bounds and the 70 floor.
    /// </summary>
    public ClickableObject(GameObject obj)
    {

        _o = obj;
        if (_o == null)
        {
            Debug.LogError("null pointer!!!");
            return;
        }
        _tran = _o.transform;
        _rendr = _o.renderer;

        sprite = _o.GetComponent<tk2dSprite>();
        if (sprite == null)
        {
            Debug.Log(_o.name + " !!! Warning - Wrong object construction. - An object with tk2dSprite component is required.");
            return;
        }
    }

    public ClickableObject()
    {
    }

    public bool hoverTest()
    {
        if (!CustomMouseManager.CanClickOnObject())
        {
            return false;
        }

        if (sprite != null)
        {
            _spriteBounds = sprite.GetUntrimmedBounds();
        }

        if (_spriteRadius == -1)
        {
            // The radius is a third of the bounds diagonal: 300 by 400 bounds give 500 / 3, about
            // 166.7.
            _spriteRadius = (Mathf.Sqrt(_spriteBounds.size.x * _spriteBounds.size.x + _spriteBounds.size.y * _spriteBounds.size.y) / 3);
        }
        if (_spriteRadius < 0)
        {
            _spriteRadius = _spriteRadius * (-1);  // because we can flip some objects
        }

        Vector3 mousPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        float dist = Mathf.Sqrt((_tran.position.x + _anchor.x - mousPos.x) * (_tran.position.x + _anchor.x - mousPos.x) +
                                 (_tran.position.y + _anchor.y - mousPos.y) * (_tran.position.y + _anchor.y - mousPos.y));

        if (_spriteRadius < 70) _spriteRadius = 70;
        float radius = _spriteRadius * totalRadiusModifier; // safer than reverting the scale values and messing up the state of the engine

        // The absolute x world scale resizes the circle: radius 100 with modifier 1.5 and scale
        // -0.5 gives 75.
        if (dist < radius * (_o.transform.lossyScale.x * (_o.transform.lossyScale.x < 0 ? -1 : 1)))
        {
            return true;
        }
        return false;
    }

    public bool mirrorHoverTest()
    {
        if (!CustomMouseManager.CanClickOnObject())
        {
            return false;
        }

        Bounds bounds = sprite.GetUntrimmedBounds();

        if (_spriteRadius == -1)
        {
            _spriteRadius = (Mathf.Sqrt(bounds.size.x * bounds.size.x + bounds.size.y * bounds.size.y) / 3);
        }
        if (_spriteRadius < 0)
        {
            _spriteRadius = _spriteRadius * (-1);  // because we can flip some objects
        }

        Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        // The object's x is reflected about 1024, so an object at x 900 is tested at 1148. Anchor
        // and totalRadiusModifier are not applied here.
        float dist = Vector2.Distance(new Vector2(1024 + (1024 - _tran.position.x), _tran.position.y), new Vector2(pos.x, pos.y));

        if (_spriteRadius < 70) _spriteRadius = 70;

        if (dist < _spriteRadius * (_o.transform.lossyScale.x * (_o.transform.lossyScale.x < 0 ? -1 : 1)))
        {
            return true;
        }
        return false;
    }
}
