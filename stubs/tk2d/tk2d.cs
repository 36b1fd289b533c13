// Stand-in for the 2D Toolkit (tk2d) sprite package: sprites with a collection of named sprite
// definitions whose sizes the host gives (as the art would), text meshes, the tk2d camera and the
// UI scrollbar. Only the members the game's scripts use; nothing is drawn.
using System;
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	public Vector3 size;
	public tk2dSpriteDefinition (string name, float width, float height) { this.name = name; size = new Vector3 (width, height, 0); }
}

public class tk2dSpriteCollectionData
{
	public tk2dSpriteDefinition[] spriteDefinitions;
	public tk2dSpriteCollectionData (params tk2dSpriteDefinition[] definitions) { spriteDefinitions = definitions; }
}

[RequireComponent (typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection = new tk2dSpriteCollectionData (new tk2dSpriteDefinition ("sprite", 0, 0));
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public int GetSpriteIdByName (string name)
	{
		int id = Array.FindIndex (Collection.spriteDefinitions, d => d.name == name);
		if (id < 0) Debug.LogError ("tk2dSprite: no sprite named " + name);
		return Math.Max (id, 0);
	}

	public void SetSprite (int id) { spriteId = id; }
	public void SetSprite (string name) { spriteId = GetSpriteIdByName (name); }
	public tk2dSpriteDefinition GetCurrentSpriteDef () { return Collection.spriteDefinitions [spriteId]; }
	public void ForceBuild () { }

	// Local bounds, centred on the object, at the sprite's scale.
	public Bounds GetBounds () { return new Bounds (Vector3.zero, Vector3.Scale (GetCurrentSpriteDef ().size, scale)); }
	public Bounds GetUntrimmedBounds () { return GetBounds (); }
}

public class tk2dTextMesh : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public void ForceBuild () { }
	public void Commit () { }
}

public class tk2dCamera : MonoBehaviour
{
	public float zoomScale = 1;
	public float ZoomFactor { get { return zoomScale; } set { zoomScale = value; } }
}

public class tk2dUIScrollbar : MonoBehaviour
{
	public float Value;
	public void SetScrollPercentWithoutEvent (float value) { Value = value; }
}
