// Replaces 2D Toolkit's tk2dBaseSprite (stand-in): keeps the current sprite's name, colour and scale; nothing is drawn.
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	// The current sprite; the art is blank, of placeholderSize.
	public string spriteName;
	public Vector2 placeholderSize = new Vector2(32f, 32f);

	[SerializeField] Color _color = Color.white;
	[SerializeField] Vector3 _scale = Vector3.one;

	public Color color
	{
		get { return _color; }
		set { _color = value; }
	}

	public Vector3 scale
	{
		get { return _scale; }
		set { _scale = value; }
	}

	public bool SetSprite(string name)
	{
		spriteName = name;
		return true;
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		tk2dSpriteDefinition def = new tk2dSpriteDefinition();
		def.name = spriteName;
		return def;
	}

	public Bounds GetUntrimmedBounds()
	{
		Vector3 lossy = transform.lossyScale;
		Vector3 size = new Vector3(placeholderSize.x * _scale.x * lossy.x, placeholderSize.y * _scale.y * lossy.y, 0f);
		return new Bounds(transform.position, size);
	}
}
