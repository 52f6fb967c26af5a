/*
 * Wraps one GameObject so its transform, tk2dSprite and tk2dSpriteAnimator can be driven through a
 * single object. The constructor looks up and caches all three once. The properties and methods
 * then read and write those cached references. Colour and scale calls go through the extension
 * methods in MyException, and animation calls forward straight to the animator.
 */
using UnityEngine;

public class AnimationObj2D
{
	// 缓冲对象
	private GameObject cache_gameobject;
	public GameObject CacheGameObject { get { return cache_gameobject; } set { cache_gameobject = value; } }

	// 缓冲Transform
	private Transform cache_transform;
	public Transform CacheTransform { get { return cache_transform; } set { cache_transform = value; } }
	
	// 缓冲TK2D
	private tk2dSprite sprite;

	// Animation
	private tk2dSpriteAnimator animation2d;
	
	public AnimationObj2D(GameObject obj)
	{
		// Cache
		cache_gameobject = obj;
		cache_transform = cache_gameobject.transform;

		// If the object lacks either component, the field stays null and every sprite or animation
		// call below throws a NullReferenceException.
		sprite = CacheGameObject.GetComponent<tk2dSprite>();
		animation2d = CacheGameObject.GetComponent<tk2dSpriteAnimator>();
	}
	
	public Transform Parent { get { return CacheTransform.parent; } set { cache_transform.parent = value; } }
	
	// Transform
	public Vector3 Position { get { return CacheTransform.position; } set { cache_transform.position = value; } }
	public Vector3 LocalPosition { get { return CacheTransform.localPosition; } set { cache_transform.localPosition = value; } }
	/// <summary>
	/// Rotation reads and writes localRotation, not the world rotation, while Position is world
	/// space.
	/// </summary>
	public Quaternion Rotation { get { return CacheTransform.localRotation; } set { cache_transform.localRotation = value; } }

	public tk2dSprite Sprite2D { get { return sprite; } }

	public tk2dSpriteAnimator Animation2D { get { return animation2d; } }
	
	public void SetSprite(string texname) { 

		sprite.SetSprite(texname); 
	}

	public void SetSpriteColor (Color color) { sprite.SetColor(color); }
	public void SetSpriteColor (float alpha) { sprite.SetColor(alpha); }

	/// <summary>
	/// Goes through the MyException extension: z is forced to 1. With transform true it writes the
	/// transform's localScale, otherwise the sprite's own scale.
	/// </summary>
	public void SetSpriteScale (float scale, bool transform = false) { sprite.SetScale(scale, transform); }
	/// <summary>
	/// Only x changes; y and z are copied from the current sprite.scale, so scalex 2 on a sprite at
	/// (1, 0.5, 1) gives (2, 0.5, 1).
	/// </summary>
	public void SetSpriteScaleX (float scalex, bool transform = false) { sprite.SetScale(new Vector3(scalex, sprite.scale.y, sprite.scale.z), transform); }
	public void SetSpriteScaleY (float scaley, bool transform = false) { sprite.SetScale(new Vector3(sprite.scale.x, scaley, sprite.scale.z), transform); }
	public void SetSpriteScale (Vector3 scale, bool transform = false) { sprite.SetScale(scale, transform); }

	public void AnimationPlay() { Animation2D.Play(); }
	public void AnimationPlay(string animaname) { Animation2D.Play(animaname); }
	
	public void AnimationPause() { Animation2D.Pause(); }
	
	public void AnimationStop() { Animation2D.Stop(); }
	
	public bool AnimationIsPlaying(string animaname) { return Animation2D.IsPlaying(animaname); }
}
