// Stand-in for the engine (UnityEngine): Object, its lifetime and Instantiate's copy of a hierarchy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	[Flags]
	public enum HideFlags
	{
		HideInHierarchy = 1,
		HideInInspector = 2
	}

	public class Object
	{
		static int lastId;
		[NonSerialized] internal int id = ++lastId;
		[NonSerialized] internal bool destroyed;
		[NonSerialized] string objectName = "";
		[NonSerialized] HideFlags flags;

		public string name {
			get {
				Component c = this as Component;
				return c != null && (object)c.gameObject != null ? c.gameObject.name : objectName;
			}
			set {
				Component c = this as Component;
				if (c != null && (object)c.gameObject != null)
					c.gameObject.name = value;
				else
					objectName = value;
			}
		}

		public HideFlags hideFlags {
			get { return flags; }
			set { flags = value; }
		}

		public static bool operator ==(Object x, Object y)
		{
			bool xNull = (object)x == null || x.destroyed;
			bool yNull = (object)y == null || y.destroyed;
			if (xNull || yNull)
				return xNull && yNull;
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			return !(x == y);
		}

		public static implicit operator bool(Object exists)
		{
			return (object)exists != null && !exists.destroyed;
		}

		public override string ToString()
		{
			return name + " (" + GetType().FullName + ")";
		}

		public static void Destroy(Object obj)
		{
			Engine.Destroy(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component)
				go = ((Component)target).gameObject;
			if ((object)go != null)
				go.transform.root.gameObject.keep = true;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.objects) {
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					return go;
				foreach (Component c in go.components) {
					if (type.IsInstanceOfType(c))
						return c;
				}
			}
			return null;
		}

		public static Object Instantiate(Object original)
		{
			// Either Instantiate overload clones only GameObjects, and any other Object, such as a
			// component, fails this cast and throws, whereas Unity clones a component's whole
			// GameObject and returns the copied component.
			Transform from = ((GameObject)original).transform;
			return Clone(original, from.position, from.rotation);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, position, rotation);
		}

		static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = (GameObject)original;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
			GameObject root = CopyObject(source, null, map, pairs);
			foreach (KeyValuePair<Component, Component> p in pairs) {
				CopyFields(p.Key, p.Value, p.Key.GetType(), map, 0);
				Renderer r = p.Key as Renderer;
				if (r != null && r.mat != null)
					((Renderer)p.Value).mat = new Material(r.mat);
			}
			root.name = source.name + "(Clone)";
			root.transform.localPosition = position;
			root.transform.localRotation = rotation;
			root.transform.localScale = source.transform.localScale;
			Engine.Sync(root);
			return map[original];
		}

		static GameObject CopyObject(GameObject source, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
		{
			GameObject go = new GameObject(source.name);
			go.selfActive = source.selfActive;
			go.tag = source.tag;
			go.layer = source.layer;
			go.hideFlags = source.hideFlags;
			map[source] = go;
			map[source.transform] = go.transform;
			Transform t = go.transform;
			t.hideFlags = source.transform.hideFlags;
			if (parent != null) {
				t.parentTransform = parent;
				parent.children.Add(t);
			}
			t.localPosition = source.transform.localPosition;
			t.localRotation = source.transform.localRotation;
			t.localScale = source.transform.localScale;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component copy = go.AddComponentRaw(c.GetType());
				map[c] = copy;
				pairs.Add(new KeyValuePair<Component, Component>(c, copy));
			}
			foreach (Transform child in source.transform.children)
				CopyObject(child.gameObject, t, map, pairs);
			return go;
		}

		static readonly object Skip = new object();

		// Copies what the engine serializes: public and [SerializeField] fields of the scripts, every field of the engine's own types.
		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map, int depth)
		{
			for (Type t = type; t != null && t != typeof(object); t = t.BaseType) {
				bool engineType = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (f.IsNotSerialized || f.IsInitOnly)
						continue;
					if (!engineType && !f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
						continue;
					object v = CopyValue(f.GetValue(from), f.FieldType, map, depth);
					if (v != Skip)
						f.SetValue(to, v);
				}
			}
		}

		static object CopyValue(object v, Type type, Dictionary<Object, Object> map, int depth)
		{
			// A null serializable field stays null in the copy, whereas Unity's serializer keeps
			// no nulls for such fields, so a clone there gets an empty string, array or list, or a
			// new instance of a serializable class.
			if (v == null)
				return typeof(Object).IsAssignableFrom(type) || Serializable(type) ? null : Skip;
			Object o = v as Object;
			if ((object)o != null) {
				Object copy;
				return map.TryGetValue(o, out copy) ? copy : o;
			}
			Type vt = v.GetType();
			if (vt.IsPrimitive || vt.IsEnum || v is string || vt.IsValueType && vt.Assembly == typeof(Object).Assembly)
				return v;
			if (depth > 7)
				return Skip;
			if (vt.IsArray) {
				Array src = (Array)v;
				Type et = vt.GetElementType();
				Array dst = Array.CreateInstance(et, src.Length);
				for (int i = 0; i < src.Length; i++) {
					object e = CopyValue(src.GetValue(i), et, map, depth + 1);
					if (e != Skip)
						dst.SetValue(e, i);
				}
				return dst;
			}
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>)) {
				Type et = vt.GetGenericArguments()[0];
				IList dst = (IList)Activator.CreateInstance(vt);
				foreach (object e in (IList)v) {
					object c = CopyValue(e, et, map, depth + 1);
					dst.Add(c == Skip ? null : c);
				}
				return dst;
			}
			if (vt.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(vt)) {
				object copy;
				if (vt.IsValueType)
					copy = Activator.CreateInstance(vt);
				else if (vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
					copy = Activator.CreateInstance(vt, true);
				else
					copy = System.Runtime.Serialization.FormatterServices.GetUninitializedObject(vt);
				CopyFields(v, copy, vt, map, depth + 1);
				return copy;
			}
			return Skip;
		}

		static bool Serializable(Type t)
		{
			return t == typeof(string) || t.IsArray || t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) || t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t);
		}
	}

	public enum SendMessageOptions
	{
		RequireReceiver = 0,
		DontRequireReceiver = 1
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }

		public string tag {
			get { return owner.tag; }
			set { owner.tag = value; }
		}

		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }
		public void SendMessage(string methodName, SendMessageOptions options) { owner.SendMessage(methodName, options); }
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled {
			get { return isEnabled; }
			set {
				if (isEnabled == value)
					return;
				isEnabled = value;
				if (this is MonoBehaviour && (object)owner != null)
					Engine.Sync(owner);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, isOn, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Engine.StartCoroutine(this, methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Engine.StopCoroutines(this, methodName);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Invoke(this, methodName, time);
		}
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type)
		{
			ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
			Engine.Message(so, "Awake");
			Engine.Message(so, "OnEnable");
			return so;
		}

		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)CreateInstance(typeof(T));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		/// <summary>
		/// Only a single required type is held here, whereas Unity's attribute also has
		/// constructors taking two or three types, which AddComponent then adds as well.
		/// </summary>
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	[AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
	public abstract class PropertyAttribute : Attribute
	{
	}
}
