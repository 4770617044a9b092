// Stand-in for the ex2D sprite plug-in's sprite: which atlas sprite it shows, its size and its scale.
// Nothing is drawn. Not ex2D's code.
using UnityEngine;

public class exSprite : Renderer
{
	public exAtlas atlas;
	public int index = -1;
	public Vector2 scale = new Vector2(1, 1);
	public float width, height;

	public Rect boundingRect => new Rect(-width * scale.x / 2, -height * scale.y / 2, width * scale.x, height * scale.y);

	public override Bounds bounds => new Bounds(transform.position, new Vector3(width * Mathf.Abs(scale.x), height * Mathf.Abs(scale.y), 0));

	/// <summary>The name of the sprite shown, "none" when there is none.</summary>
	public string spriteName => atlas != null && index >= 0 && index < atlas.names.Count ? atlas.names[index] : "none";

	public void SetSprite(exAtlas newAtlas, int newIndex, bool useTextureOffset = true)
	{
		atlas = newAtlas;
		index = newIndex;
	}
}
