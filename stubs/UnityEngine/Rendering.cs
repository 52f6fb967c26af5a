// Stand-in for the engine (UnityEngine): renderers and materials that keep their values, the orthographic camera, Screen and the GUI pieces.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		bool isEnabled = true;
		[NonSerialized] internal Material mat;
		public Vector3 size;

		public bool enabled {
			get { return isEnabled; }
			set { isEnabled = value; }
		}

		/// <summary>
		/// Bounds here come from the size field set by hand, unlike Unity, where a renderer's
		/// bounds follow the mesh it draws.
		/// </summary>
		public Bounds bounds { get { return Collider.Box(transform, Vector3.zero, size); } }

		public Material material {
			// With no material set this makes a new white material, whereas Unity's
			// renderer.material copies the renderer's shared material.
			get {
				if (mat == null)
					mat = new Material();
				return mat;
			}
			set { mat = value; }
		}
	}

	public class Material : Object
	{
		Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();

		public Material()
		{
			color = Color.white;
		}

		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			offsets = new Dictionary<string, Vector2>(source.offsets);
		}

		public Color color { get; set; }

		public Vector2 mainTextureOffset {
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			offsets[propertyName] = offset;
		}

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5f;
		public float nearClipPlane = 0.3f;

		public static Camera main {
			get {
				foreach (GameObject go in Engine.objects) {
					if (go.destroyed || !go.activeInHierarchy || go.tag != "MainCamera")
						continue;
					foreach (Component c in go.components) {
						Camera cam = c as Camera;
						if (cam != null && cam.enabled)
							return cam;
					}
				}
				return null;
			}
		}

		float HalfWidth { get { return orthographicSize * Engine.ScreenWidth / Engine.ScreenHeight; } }

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / HalfWidth + 1f) * 0.5f * Engine.ScreenWidth, (local.y / orthographicSize + 1f) * 0.5f * Engine.ScreenHeight, local.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 local = new Vector3((position.x / Engine.ScreenWidth * 2f - 1f) * HalfWidth, (position.y / Engine.ScreenHeight * 2f - 1f) * orthographicSize, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			return new Vector3(position.x * Engine.ScreenWidth, position.y * Engine.ScreenHeight, position.z);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(ScreenToWorldPoint(new Vector3(position.x, position.y, nearClipPlane)), transform.forward);
		}
	}

	public static class Screen
	{
		public static int width { get { return Engine.ScreenWidth; } }
		public static int height { get { return Engine.ScreenHeight; } }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }
	}

	public enum TextAnchor
	{
		UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; }
	}

	public class GUIStyle
	{
		GUIStyleState normalState = new GUIStyleState();

		public int fontSize { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public GUIStyleState normal { get { return normalState; } set { normalState = value; } }
	}

	public static class GUI
	{
		/// <summary>
		/// Draws nothing in this stub, unlike Unity, which draws the label during OnGUI.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
		}
	}
}
