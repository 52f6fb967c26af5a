// Stand-in for the engine (UnityEngine): Transform, the parent/child tree with local and world position, rotation and scale.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		Vector3 pos;
		Quaternion rot = Quaternion.identity;
		Vector3 scale = Vector3.one;

		internal Transform()
		{
		}

		public Vector3 localPosition {
			get { return pos; }
			set { pos = value; }
		}

		public Quaternion localRotation {
			get { return rot; }
			set { rot = value; }
		}

		public Vector3 localScale {
			get { return scale; }
			set { scale = value; }
		}

		public Vector3 localEulerAngles {
			get { return rot.eulerAngles; }
			set { rot = Quaternion.Euler(value); }
		}

		public Vector3 position {
			get { return parentTransform != null ? parentTransform.TransformPoint(pos) : pos; }
			set { pos = parentTransform != null ? parentTransform.InverseTransformPoint(value) : value; }
		}

		public Quaternion rotation {
			get { return parentTransform != null ? parentTransform.rotation * rot : rot; }
			set { rot = parentTransform != null ? Quaternion.Inverse(parentTransform.rotation) * value : value; }
		}

		/// <summary>
		/// Multiplies the scales along the parent chain component by component and ignores
		/// rotation, whereas Unity's lossy scale takes rotated parents into account.
		/// </summary>
		public Vector3 lossyScale {
			get { return parentTransform != null ? Vector3.Scale(parentTransform.lossyScale, scale) : scale; }
		}

		public Vector3 right { get { return rotation * Vector3.right; } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Transform parent {
			get { return parentTransform; }
			set {
				if (value == parentTransform)
					return;
				for (Transform t = value; t != null; t = t.parentTransform) {
					if (t == this)
						return;
				}
				Vector3 worldPos = position;
				Quaternion worldRot = rotation;
				Vector3 worldScale = lossyScale;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = worldPos;
				rotation = worldRot;
				Vector3 ps = value != null ? value.lossyScale : Vector3.one;
				scale = new Vector3(Div(worldScale.x, ps.x), Div(worldScale.y, ps.y), Div(worldScale.z, ps.z));
				Engine.Sync(gameObject);
			}
		}

		public Transform root {
			get {
				Transform t = this;
				while (t.parentTransform != null)
					t = t.parentTransform;
				return t;
			}
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/')) {
				Transform found = null;
				foreach (Transform c in t.children) {
					if (c.gameObject.name == part) {
						found = c;
						break;
					}
				}
				if (found == null)
					return null;
				t = found;
			}
			return t;
		}

		public void Rotate(Vector3 eulerAngles)
		{
			rot = rot * Quaternion.Euler(eulerAngles);
		}

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 v = pos + rot * Vector3.Scale(scale, p);
			return parentTransform != null ? parentTransform.TransformPoint(v) : v;
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 v = parentTransform != null ? parentTransform.InverseTransformPoint(p) : p;
			v = Quaternion.Inverse(rot) * (v - pos);
			return new Vector3(Div(v.x, scale.x), Div(v.y, scale.y), Div(v.z, scale.z));
		}

		static float Div(float a, float b)
		{
			return b == 0f ? 0f : a / b;
		}
	}
}
