// Stand-in for the engine (UnityEngine): GameObject, its components, active state, finding and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool selfActive = true, keep, asset;
		Transform trans;
		string objectTag = "Untagged";
		int objectLayer;

		public GameObject(string name)
		{
			this.name = name;
			trans = new Transform();
			trans.owner = this;
			components.Add(trans);
			Engine.objects.Add(this);
		}

		public Transform transform { get { return trans; } }
		public GameObject gameObject { get { return this; } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public int layer {
			get { return objectLayer; }
			set { objectLayer = value; }
		}

		/// <summary>
		/// Any string is stored as the tag here, whereas Unity throws when the tag is not one
		/// defined in the project's tag list.
		/// </summary>
		public string tag {
			get { return objectTag; }
			set { objectTag = value; }
		}

		public bool activeSelf { get { return selfActive; } }

		public bool activeInHierarchy {
			get { return selfActive && (trans.parent == null || trans.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (selfActive == value)
				return;
			selfActive = value;
			Engine.Sync(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent rc in componentType.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (rc.m_Type0 != null && (object)GetComponent(rc.m_Type0) == null)
					AddComponent(rc.m_Type0);
			}
			Component c = AddComponentRaw(componentType);
			Engine.Sync(this);
			return c;
		}

		internal Component AddComponentRaw(Type componentType)
		{
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.owner = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component
		{
			return (T)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (type.IsInstanceOfType(c) && !c.destroyed)
					return c;
			}
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>(false);
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			return GetComponentsInChildren<T>(false);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive) where T : Component
		{
			List<T> list = new List<T>();
			foreach (GameObject go in Hierarchy()) {
				if (!includeInactive && !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components) {
					T t = c as T;
					if (t != null && !c.destroyed)
						list.Add(t);
				}
			}
			return list.ToArray();
		}

		/// <summary>
		/// The name is compared whole, so a name holding '/' finds only an object literally named
		/// that way, while Unity walks the hierarchy along such a path.
		/// </summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects) {
				if (!go.destroyed && go.activeInHierarchy && go.name == name)
					return go;
			}
			return null;
		}

		/// <summary>
		/// A tag that is not defined at all gives null in this stub, as an unused tag does, whereas
		/// Unity throws for an undefined tag.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in Engine.objects) {
				if (!go.destroyed && go.activeInHierarchy && go.tag == tag)
					return go;
			}
			return null;
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, null, false, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, true, SendMessageOptions.RequireReceiver);
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			Send(methodName, null, false, options);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options)
		{
			Send(methodName, value, true, options);
		}

		void Send(string methodName, object value, bool hasArg, SendMessageOptions options)
		{
			bool received = false;
			// inactive objects get no messages
			foreach (Component c in activeInHierarchy ? components.ToArray() : new Component[0]) {
				if (c is MonoBehaviour && !c.destroyed && Engine.Message(c, methodName, value, hasArg))
					received = true;
			}
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		internal List<GameObject> Hierarchy()
		{
			List<GameObject> list = new List<GameObject>();
			Collect(list);
			return list;
		}

		void Collect(List<GameObject> list)
		{
			list.Add(this);
			foreach (Transform child in trans.children)
				child.gameObject.Collect(list);
		}
	}
}
