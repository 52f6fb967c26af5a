using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// What the scene builders share: objects, components, serialized fields, button wiring and
/// blank placeholder art.
/// </summary>
public static class Build
{
	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null)
	{
		GameObject obj = new GameObject(name);
		if (parent != null)
		{
			obj.transform.parent = parent.transform;
		}
		obj.transform.localPosition = new Vector3(x, y, 0);
		if (tag != null)
		{
			obj.tag = tag;
		}
		return obj;
	}

	// Sets a field (private and [SerializeField] ones too) or property as the scene file would;
	// an int given for an enum (private enums too) is converted to it.
	public static void Set(object target, string name, object value)
	{
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			FieldInfo field = type.GetField(name, flags);
			if (field != null)
			{
				field.SetValue(target, Value(field.FieldType, value));
				return;
			}
			PropertyInfo property = type.GetProperty(name, flags);
			if (property != null && property.GetSetMethod(true) != null)
			{
				property.SetValue(target, Value(property.PropertyType, value), null);
				return;
			}
		}
		throw new MissingMemberException(target.GetType().Name, name);
	}

	static object Value(Type type, object value)
	{
		return type.IsEnum && value is int ? Enum.ToObject(type, value) : value;
	}

	public static object Get(object target, string name)
	{
		for (Type type = target.GetType(); type != null; type = type.BaseType)
		{
			const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
			FieldInfo field = type.GetField(name, flags);
			if (field != null)
			{
				return field.GetValue(target);
			}
			PropertyInfo property = type.GetProperty(name, flags);
			if (property != null)
			{
				return property.GetValue(target, null);
			}
		}
		throw new MissingMemberException(target.GetType().Name, name);
	}

	// A blank sprite of the given size.
	public static tk2dSprite Sprite(string name, GameObject parent = null, float x = 0, float y = 0, float width = 32, float height = 32)
	{
		GameObject obj = Make(name, parent, x, y);
		obj.AddComponent<Renderer>().size = new Vector3(width, height, 0);
		tk2dSprite sprite = obj.AddComponent<tk2dSprite>();
		sprite.placeholderSize = new Vector2(width, height);
		sprite.spriteName = name;
		return sprite;
	}

	public static tk2dTextMesh Text(string name, GameObject parent = null, string text = "")
	{
		tk2dTextMesh mesh = Make(name, parent).AddComponent<tk2dTextMesh>();
		mesh.text = text;
		return mesh;
	}

	public static BoxCollider Box(GameObject obj, float width = 32, float height = 32, bool trigger = false)
	{
		BoxCollider box = obj.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 32);
		box.isTrigger = trigger;
		return box;
	}

	// A tappable object whose press and release go to sendobj as OnButtonDown and OnButtonUp.
	public static OnButton Tap(GameObject obj, GameObject sendobj)
	{
		Box(obj);
		OnButton button = obj.AddComponent<OnButton>();
		button.sendobj = sendobj;
		button.state = ButtonState.OnMouseDown | ButtonState.OnMouseUp;
		return button;
	}

	// An NGUI button whose click runs the callback.
	public static UIButton Button(string name, GameObject parent, EventDelegate.Callback click)
	{
		GameObject obj = Make(name, parent);
		Box(obj);
		UIButton button = obj.AddComponent<UIButton>();
		if (click != null)
		{
			button.onClick.Add(new EventDelegate(click));
		}
		return button;
	}

	// A clip of blank frames; the last frame carries the event its handler waits for.
	public static tk2dSpriteAnimationClip Clip(string name, int frames = 4, string lastevent = null, bool loop = false)
	{
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = name;
		clip.fps = 12;
		clip.wrapMode = loop ? tk2dSpriteAnimationClip.WrapMode.Loop : tk2dSpriteAnimationClip.WrapMode.Once;
		clip.frames = new tk2dSpriteAnimationFrame[frames];
		for (int i = 0; i < frames; i++)
		{
			clip.frames[i] = new tk2dSpriteAnimationFrame();
			clip.frames[i].spriteName = name + i;
		}
		clip.frames[frames - 1].eventInfo = lastevent;
		return clip;
	}

	public static tk2dSpriteAnimator Animator(GameObject obj, params tk2dSpriteAnimationClip[] clips)
	{
		tk2dSpriteAnimator animator = obj.AddComponent<tk2dSpriteAnimator>();
		animator.Library = new tk2dSpriteAnimation();
		animator.Library.clips = clips;
		return animator;
	}

	// Kept out of the scene, as a prefab asset.
	public static GameObject Prefab(GameObject obj)
	{
		Engine.MakePrefab(obj);
		return obj;
	}
}
