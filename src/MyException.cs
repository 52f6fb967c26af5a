/*
 * Extension methods for Unity and tk2d types. They cover vector component setters, renderer and
 * collider toggles, a launch helper for rigidbodies, colour and alpha setters, scale setters, text
 * formatting and bit-flag tests. Each method acts only on the object it extends, and only
 * PrefabMake calls elsewhere.
 */
using UnityEngine;
using System;

// -------------------------------------------------------
// オリジナルの拡張メソッドを定義する専用クラス
// -------------------------------------------------------
public static class MyException
{
	/// <summary>
	/// Vector3 is a struct, so a by-ref receiver is needed to change the caller's variable; the
	/// whole vector is rebuilt with only x replaced.
	/// </summary>
	public static void SetX(this ref Vector3 _this, float x)
	{
		_this = new Vector3(x, _this.y, _this.z);
	}
	
	public static void SetY(this ref Vector3 _this, float y)
	{
		_this = new Vector3(_this.x, y, _this.z);
	}

	/// <summary>
	/// Each component is checked for null first, so objects with only some of the renderer, 3D
	/// collider or 2D collider still work.
	/// </summary>
	public static void Enable (this GameObject _this) {
		if (_this.renderer != null) {
			_this.renderer.enabled = true;
		}
		if (_this.collider != null) {
			_this.collider.enabled = true;
		}
		if (_this.collider2D != null) {
			_this.collider2D.enabled = true;
		}
	}
	
	public static void Disable (this GameObject _this) {
		if (_this.renderer != null) {
			_this.renderer.enabled = false;
		}
		if (_this.collider != null) {
			_this.collider.enabled = false;
		}
		if (_this.collider2D != null) {
			_this.collider2D.enabled = false;
		}
	}

	/// <summary>
	/// Launches the object in direction arg_dir at speed arg_velocity, spinning about z at
	/// arg_z_rote. Any object without a rigidbody is left untouched.
	/// </summary>
	public static void ZRoteBlowOff (this GameObject _this, Vector3 arg_dir, float arg_velocity, float arg_z_rote, RigidbodyConstraints arg_flag = RigidbodyConstraints.FreezeRotationZ|RigidbodyConstraints.FreezePositionX|RigidbodyConstraints.FreezePositionY) {

		if (_this.rigidbody == null) {return;}

		_this.rigidbody.useGravity = true;
		_this.rigidbody.isKinematic = false;
		_this.rigidbody.angularDrag = 0f;
		// FreezeAll minus arg_flag unfreezes exactly the bits in arg_flag. With the default, only
		// x and y movement and z rotation stay free.
		_this.rigidbody.constraints = RigidbodyConstraints.FreezeAll & ~arg_flag;

		// Normalising first makes arg_velocity the actual speed, whatever the length of arg_dir.
		Vector3 dir = arg_dir.normalized;
		_this.rigidbody.velocity = dir * arg_velocity;
		_this.rigidbody.angularVelocity = new Vector3(0, 0, arg_z_rote);
	}

	/// <summary>
	/// Drops z and keeps x and y.
	/// </summary>
	public static Vector2 Vec2 (this Vector3 _this) {
		return new Vector2(_this.x, _this.y);
	}

	public static void SetColor (this Material _this, Color arg_color) { _this.color = arg_color;  }
	// colorのa値だけを0〜1で変更する
	public static void SetColor (this Material _this, float arg_alpha) { _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha); }

	// Color X
	public static void SetColor (this ref Color _this, Color arg_color) { _this = arg_color; }
	// colorのa値だけを0〜1で変更する
	public static void SetColor (this ref Color _this, float arg_alpha) { _this = new Color(_this.r, _this.g, _this.b, arg_alpha); }
	
	// tk2dColor
	public static void SetColor (this tk2dSprite _this, Color arg_color) { _this.color = arg_color; }
	// colorのa値だけを0〜1で変更する
	public static void SetColor (this tk2dSprite _this, float arg_alpha) { _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha); }

	// tk2dColor
	public static void SetColor (this tk2dBaseSprite _this, Color arg_color) { _this.color = arg_color; }
	// colorのa値だけを0〜1で変更する
	public static void SetColor (this tk2dBaseSprite _this, float arg_alpha) { _this.color = new Color(_this.color.r, _this.color.g, _this.color.b, arg_alpha); }

	// scale tk2dSprite
	public static void SetScale (this tk2dSprite _this, float arg_scale, bool arg_transform = false) {

		if (arg_transform) {
			_this.transform.localScale = new Vector3(arg_scale, arg_scale, 1f);
		} else {
			_this.scale = new Vector3(arg_scale, arg_scale, 1f);
		}
	}
	
	public static void SetScale (this tk2dSprite _this, Vector3 arg_scale, bool arg_transform = false) {
		
		if (arg_transform) {
			_this.transform.localScale = arg_scale;
		} else {
			_this.scale = arg_scale;
		}
	}

	// scale tk2dSpriteAnimator
	public static void SetScale (this tk2dSpriteAnimator _this, float arg_scale, bool arg_transform = false) {
		
		if (arg_transform) {
			_this.transform.localScale = new Vector3(arg_scale, arg_scale, 1f);
		} else {
			_this.Sprite.scale = new Vector3(arg_scale, arg_scale, 1f);
		}
	}
	
	public static void SetScale (this tk2dSpriteAnimator _this, Vector3 arg_scale, bool arg_transform = false) {
		
		if (arg_transform) {
			_this.transform.localScale = arg_scale;
		} else {
			_this.Sprite.scale = arg_scale;
		}
	}

	/// <summary>
	/// A null animation is ignored, and one already playing is not restarted.
	/// </summary>
	public static void CheckPlay (this UnityEngine.Animation _this) {
		if (_this != null) {
			if (!_this.isPlaying) {
				_this.Play ();
			}
		}
	}

	public static void SetActive (this tk2dSprite _this, bool arg_flag) {
		_this.gameObject.SetActive(arg_flag);
	}

	public static void SetActive (this tk2dSpriteAnimator _this, bool arg_flag) {
		_this.gameObject.SetActive(arg_flag);
	}

	/// <summary>
	/// Full white marks the sprite usable and gray marks it disabled. Colliders that exist are
	/// toggled at the same time so input follows the look.
	/// </summary>
	public static void Enable (this tk2dSprite _this) {

		_this.color = Color.white;
		if (_this.collider != null) {
			_this.collider.enabled = true;
		}
		if (_this.collider2D != null) {
			_this.collider2D.enabled = true;
		}
	}
	
	public static void Disable (this tk2dSprite _this) {
		_this.color = Color.gray;
		if (_this.collider != null) {
			_this.collider.enabled = false;
		}
		if (_this.collider2D != null) {
			_this.collider2D.enabled = false;
		}
	}

	public static void Enable (this tk2dClippedSprite _this) {
		
		_this.color = Color.white;
		if (_this.collider != null) {
			_this.collider.enabled = true;
		}
		if (_this.collider2D != null) {
			_this.collider2D.enabled = true;
		}
	}
	
	public static void Disable (this tk2dClippedSprite _this) {
		_this.color = Color.gray;
		if (_this.collider != null) {
			_this.collider.enabled = false;
		}
		if (_this.collider2D != null) {
			_this.collider2D.enabled = false;
		}
	}

	// float
	public static void SetTextFloat (this tk2dTextMesh _this, float value, string format = "")
	{
		// An empty format uses the default ToString; otherwise the format applies, so 3.5 with
		// "F2" gives "3.50".
		_this.text = format == string.Empty ? value.ToString() : value.ToString(format);
	}
	
	// int
	public static void SetTextInt (this tk2dTextMesh _this, int value, string format = "")
	{
		_this.text = format == string.Empty ? value.ToString() : value.ToString(format);
	}

	/// <summary>
	/// True when the two values share any set bit, not all bits of arg_flag. So 6 and 3 give true,
	/// and a zero flag always gives false.
	/// </summary>
	public static bool HasFlag (this System.Enum _this, System.Enum arg_flag)
	{
		return ((Convert.ToInt64(_this) & Convert.ToInt64(arg_flag)) != 0);
	}

	public static bool HasFlag (this int _this, int flag)
	{
		return ((_this & flag) != 0);
	}

	/// <summary>
	/// The Y position freeze follows the gravity setting, so the body can move vertically only
	/// while gravity is on; other constraint bits are kept.
	/// </summary>
	public static void SetGravity(this Rigidbody _this, bool arg_flag) {

		_this.useGravity = arg_flag;

		if (arg_flag) {
			_this.constraints &= ~RigidbodyConstraints.FreezePositionY;
		} else {
			_this.constraints |= RigidbodyConstraints.FreezePositionY;
		}
	}

	public static GameObject PrefabMake(this GameObject _this) {
		return PublicMethod.PrefabMake(_this);
	}
}
