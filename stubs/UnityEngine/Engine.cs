// Stand-in for the engine (UnityEngine): the scene, the frame loop and the entry points the host and the tests drive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA") ?? Path.Combine(Directory.GetCurrentDirectory(), "data");
		public static string ServerHost = Environment.GetEnvironmentVariable("GAME_SERVER");
		public static int ScreenWidth = 640, ScreenHeight = 960;

		internal const float FrameTime = 1f / 60f;
		// Boxes closer than this touch without overlapping.
		const float Slop = 0.01f;
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool building;
		internal static double time, realtime, levelLoadTime;
		internal static float timeScale = 1f;
		internal static int frameCount;
		internal static string loadedLevelName = "";
		internal static Touch[] touches = new Touch[0];

		static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static string pendingLevel;
		static List<Object> pendingDestroy = new List<Object>();
		static List<Coroutine> coroutines = new List<Coroutine>();
		static List<InvokeTimer> invokes = new List<InvokeTimer>();
		static List<Touch> nextTouches = new List<Touch>();
		static Dictionary<long, Contact> contacts = new Dictionary<long, Contact>();
		static Dictionary<Type, Dictionary<string, MethodInfo[]>> methodCache = new Dictionary<Type, Dictionary<string, MethodInfo[]>>();

		class InvokeTimer { public MonoBehaviour owner; public string method; public double at; }
		class Contact { public Collider a, b; public bool trigger; }

		public static string RedirectUrl(string url)
		{
			if (string.IsNullOrEmpty(ServerHost) || url == null || !url.StartsWith("http://", StringComparison.OrdinalIgnoreCase))
				return url;
			int start = "http://".Length;
			int end = url.IndexOfAny(new[] { '/', '?', '#' }, start);
			return "http://" + ServerHost + (end < 0 ? "" : url.Substring(end));
		}

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		public static void LoadScene(string name)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build)) {
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null && !go.keep)
					DestroyNow(go);
			}
			loadedLevelName = name;
			levelLoadTime = time;
			bool wasBuilding = building;
			building = true;
			try {
				build();
			} catch (Exception e) {
				LogException(e);
			} finally {
				building = wasBuilding;
			}
			if (!building) {
				foreach (GameObject go in objects.ToArray()) {
					if (!go.destroyed && go.transform.parent == null)
						Sync(go);
				}
			}
		}

		public static void Frame()
		{
			frameCount++;
			// Each frame adds exactly a sixtieth of a second, scaled by timeScale; Unity uses the
			// measured length of the real frame.
			time += FrameTime * timeScale;
			realtime += FrameTime;
			// A touch queued by Touch is seen for one frame only. Unity keeps a finger's touch
			// across frames, with changing phases, until the finger lifts.
			touches = nextTouches.ToArray();
			nextTouches.Clear();

			List<MonoBehaviour> list = Behaviours();
			foreach (MonoBehaviour mb in list) {
				if (mb.started || !Running(mb))
					continue;
				mb.started = true;
				Message(mb, "Start");
			}
			Each("Update");
			StepCoroutines();
			foreach (InvokeTimer t in invokes.ToArray()) {
				if (t.owner.destroyed) {
					invokes.Remove(t);
				} else if (time >= t.at - 1e-5) {
					invokes.Remove(t);
					if (!Message(t.owner, t.method))
						Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
				}
			}
			Each("LateUpdate");
			// OnGUI runs once per frame here; Unity calls it once per GUI event, so at least twice
			// in a frame.
			Each("OnGUI");
			// Physics runs once per frame here, after LateUpdate and OnGUI. Unity steps it in the
			// fixed-update loop before Update, zero or more times a frame, and sends contact
			// messages there.
			Contacts();
			DestroyPending();
			if (pendingLevel != null) {
				string level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
			touches = new Touch[0];
		}

		public static void Frames(int n)
		{
			for (int i = 0; i < n; i++)
				Frame();
		}

		public static void Touch(Vector2 position, TouchPhase phase)
		{
			nextTouches.Add(new Touch(position, phase));
		}

		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour mb in Behaviours()) {
				if (!mb.destroyed && mb.gameObject.activeInHierarchy)
					Message(mb, "OnApplicationPause", paused);
			}
		}

		public static void MakePrefab(GameObject go)
		{
			foreach (GameObject g in go.Hierarchy()) {
				g.asset = true;
				objects.Remove(g);
				foreach (Component c in g.components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null) {
						mb.isOn = false;
						StopCoroutines(mb, null);
					}
				}
			}
		}

		public static GameObject FindAny(string name)
		{
			foreach (GameObject go in objects) {
				if (!go.destroyed && go.name == name)
					return go;
			}
			return null;
		}

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) {
				if (!go.destroyed && go.transform.parent == null)
					DestroyNow(go);
			}
			objects.Clear();
			pendingDestroy.Clear();
			pendingLevel = null;
			coroutines.Clear();
			invokes.Clear();
			nextTouches.Clear();
			contacts.Clear();
			touches = new Touch[0];
			time = realtime = levelLoadTime = 0;
			frameCount = 0;
			timeScale = 1f;
			loadedLevelName = "";
			building = false;
			Random.Reset();
			PlayerPrefs.Load();
		}

		// ---- internals ----

		internal static void LoadLevel(string name)
		{
			pendingLevel = name;
		}

		internal static void LogException(Exception e)
		{
			while (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
			if (e.StackTrace == null)
				return;
			foreach (string line in e.StackTrace.Split('\n')) {
				string l = line.TrimEnd('\r');
				// the engine's own frames (reflection, the loop) are left out, as the engine console shows only script frames
				if (l.Trim().Length == 0 || l.Contains("(wrapper managed-to-native)") || l.Contains(" System.Reflection.") || l.Contains(" UnityEngine.Engine."))
					continue;
				Console.WriteLine(l);
			}
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				if (go.destroyed)
					continue;
				foreach (Component c in go.components) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb != null)
						list.Add(mb);
				}
			}
			return list;
		}

		static bool Running(MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy && !mb.gameObject.asset;
		}

		static void Each(string message)
		{
			foreach (MonoBehaviour mb in Behaviours()) {
				if (mb.started && Running(mb))
					Message(mb, message);
			}
		}

		// Methods of the script's own classes (not the engine's), private ones included.
		internal static MethodInfo[] Methods(Type type, string name)
		{
			Dictionary<string, MethodInfo[]> byName;
			if (!methodCache.TryGetValue(type, out byName))
				methodCache[type] = byName = new Dictionary<string, MethodInfo[]>();
			MethodInfo[] found;
			if (byName.TryGetValue(name, out found))
				return found;
			List<MethodInfo> list = new List<MethodInfo>();
			for (Type t = type; t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType) {
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
					if (m.Name != name || m.IsGenericMethodDefinition)
						continue;
					// an override is listed once, by its most derived class
					if (list.Exists(o => o.GetBaseDefinition() == m.GetBaseDefinition()))
						continue;
					list.Add(m);
				}
			}
			found = list.ToArray();
			byName[name] = found;
			return found;
		}

		// Calls a method by name with no argument or one argument; false when there is no such method.
		internal static bool Message(Object target, string name, object arg = null, bool hasArg = false)
		{
			MethodInfo method = null;
			foreach (MethodInfo m in Methods(target.GetType(), name)) {
				ParameterInfo[] ps = m.GetParameters();
				if (hasArg && ps.Length == 1 && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) {
					method = m;
					break;
				}
				if (ps.Length == 0 && method == null)
					method = m;
			}
			if (method == null)
				return false;
			object result = null;
			try {
				result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null);
			} catch (Exception e) {
				LogException(e);
				return true;
			}
			IEnumerator routine = result as IEnumerator;
			MonoBehaviour mb = target as MonoBehaviour;
			if (routine != null && mb != null)
				StartCoroutine(mb, routine, name);
			return true;
		}

		internal static bool Message(Object target, string name, object arg)
		{
			return Message(target, name, arg, true);
		}

		// Brings the scripts of a hierarchy in line with its state: Awake once active, OnEnable/OnDisable as they become live.
		internal static void Sync(GameObject root)
		{
			if (building)
				return;
			foreach (GameObject go in root.Hierarchy()) {
				if (go.destroyed || go.asset)
					continue;
				foreach (Component c in go.components.ToArray()) {
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null || mb.destroyed)
						continue;
					bool active = go.activeInHierarchy;
					if (active && !mb.awoken) {
						mb.awoken = true;
						Message(mb, "Awake");
					}
					bool on = mb.awoken && !mb.destroyed && mb.enabled && go.activeInHierarchy;
					if (on && !mb.isOn) {
						mb.isOn = true;
						Message(mb, "OnEnable");
					} else if (!on && mb.isOn) {
						mb.isOn = false;
						Message(mb, "OnDisable");
					}
					if (!go.activeInHierarchy)
						StopCoroutines(mb, null);
				}
			}
		}

		internal static void Destroy(Object obj)
		{
			if (obj == null)
				return;
			if (!pendingDestroy.Contains(obj))
				pendingDestroy.Add(obj);
		}

		static void DestroyPending()
		{
			while (pendingDestroy.Count > 0) {
				Object obj = pendingDestroy[0];
				pendingDestroy.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if ((object)obj == null || obj.destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null) {
				List<GameObject> all = go.Hierarchy();
				foreach (GameObject g in all) {
					foreach (Component c in g.components.ToArray()) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.isOn) {
							mb.isOn = false;
							Message(mb, "OnDisable");
						}
					}
				}
				foreach (GameObject g in all) {
					foreach (Component c in g.components.ToArray()) {
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && mb.awoken && !mb.destroyed)
							Message(mb, "OnDestroy");
					}
				}
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in all) {
					g.destroyed = true;
					objects.Remove(g);
					foreach (Component c in g.components) {
						c.destroyed = true;
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null)
							StopCoroutines(mb, null);
					}
				}
				return;
			}
			Component comp = obj as Component;
			if (comp != null) {
				if (comp is Transform) {
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					return;
				}
				MonoBehaviour mb = comp as MonoBehaviour;
				if (mb != null && mb.isOn) {
					mb.isOn = false;
					Message(mb, "OnDisable");
				}
				if (mb != null && mb.awoken)
					Message(mb, "OnDestroy");
				comp.gameObject.components.Remove(comp);
				comp.destroyed = true;
				if (mb != null)
					StopCoroutines(mb, null);
				return;
			}
			obj.destroyed = true;
		}

		// ---- coroutines and Invoke ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (routine == null)
				return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine co = new Coroutine();
			co.owner = owner;
			co.routine = routine;
			co.methodName = name;
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, string name)
		{
			foreach (MethodInfo m in Methods(owner.GetType(), name)) {
				if (!typeof(IEnumerator).IsAssignableFrom(m.ReturnType) || m.GetParameters().Length != 0)
					continue;
				IEnumerator routine;
				try {
					routine = (IEnumerator)m.Invoke(owner, null);
				} catch (Exception e) {
					LogException(e);
					return null;
				}
				return StartCoroutine(owner, routine, name);
			}
			Debug.LogError("Coroutine '" + name + "' couldn't be started!");
			return null;
		}

		internal static void StopCoroutines(MonoBehaviour owner, string name)
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.owner == (object)owner && (name == null || co.methodName == name)) {
					co.done = true;
					coroutines.Remove(co);
				}
			}
		}

		static void Step(Coroutine co)
		{
			co.lastFrame = frameCount;
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				LogException(e);
				more = false;
			}
			if (co.done)
				return;
			if (!more) {
				co.done = true;
				coroutines.Remove(co);
				foreach (Coroutine waiter in co.waiters.ToArray()) {
					if (!waiter.done && waiter.wait == co)
						Step(waiter);
				}
				co.waiters.Clear();
				return;
			}
			co.wait = co.routine.Current;
			WaitForSeconds ws = co.wait as WaitForSeconds;
			if (ws != null)
				co.waitUntil = time + ws.seconds;
			Coroutine child = co.wait as Coroutine;
			if (child != null && !child.done)
				child.waiters.Add(co);
		}

		static void StepCoroutines()
		{
			foreach (Coroutine co in coroutines.ToArray()) {
				if (co.done)
					continue;
				if (co.owner.destroyed) {
					co.done = true;
					coroutines.Remove(co);
					continue;
				}
				if (co.lastFrame == frameCount)
					continue;
				object w = co.wait;
				if (w is WaitForSeconds && time < co.waitUntil - 1e-5)
					continue;
				if (w is Coroutine && !((Coroutine)w).done)
					continue;
				if (w is WWW && !((WWW)w).isDone)
					continue;
				if (w is AsyncOperation && !((AsyncOperation)w).isDone)
					continue;
				Step(co);
			}
		}

		internal static void Invoke(MonoBehaviour owner, string method, float delay)
		{
			invokes.Add(new InvokeTimer { owner = owner, method = method, at = time + delay });
		}

		// ---- physics: motion and contacts ----

		// Bodies move first; then a pair of boxes with a body between them touches: a trigger pair
		// when the boxes overlap, a solid pair also when one rests against the other.
		static void Contacts()
		{
			List<Collider> all = new List<Collider>();
			List<Rigidbody> moving = new List<Rigidbody>();
			foreach (GameObject go in objects) {
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component c in go.components) {
					Collider col = c as Collider;
					if (col != null && col.enabled)
						all.Add(col);
					if (c is Rigidbody)
						moving.Add((Rigidbody)c);
				}
			}
			Dictionary<long, Contact> now = new Dictionary<long, Contact>();
			Rigidbody[] bodies = new Rigidbody[all.Count];
			Bounds[] boxes = new Bounds[all.Count];
			for (int i = 0; i < all.Count; i++)
				bodies[i] = all[i].attachedRigidbody;
			foreach (Rigidbody rb in moving)
				Move(rb, all, bodies);
			for (int i = 0; i < all.Count; i++)
				boxes[i] = all[i].bounds;
			for (int i = 0; i < all.Count; i++) {
				Rigidbody ra = bodies[i];
				for (int j = i + 1; j < all.Count; j++) {
					Rigidbody rb = bodies[j];
					if ((object)ra == null && (object)rb == null || (object)ra == rb)
						continue;
					Collider a = all[i], b = all[j];
					bool trigger = a.isTrigger || b.isTrigger;
					// Every collider is taken as its axis-aligned bounds box, so a sphere or a
					// rotated box touches by its box, unlike Unity's shape tests.
					float[] o = Overlap(boxes[i], boxes[j]);
					int touching = 0;
					foreach (float d in o) {
						if (d <= Slop)
							touching++;
					}
					if (Math.Min(o[0], Math.Min(o[1], o[2])) < -Slop || touching > (trigger ? 0 : 1))
						continue;
					long key = Key(a, b);
					Contact c = new Contact { a = a, b = b, trigger = trigger };
					now[key] = c;
					Contact old;
					if (!contacts.TryGetValue(key, out old)) {
						ContactMessage(c, c.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
					} else if (old.trigger != c.trigger) {
						ContactMessage(old, old.trigger ? "OnTriggerExit" : "OnCollisionExit");
						ContactMessage(c, c.trigger ? "OnTriggerEnter" : "OnCollisionEnter");
					} else if (!c.trigger) {
						ContactMessage(c, "OnCollisionStay");
					}
				}
			}
			foreach (KeyValuePair<long, Contact> kv in contacts) {
				if (!now.ContainsKey(kv.Key))
					ContactMessage(kv.Value, kv.Value.trigger ? "OnTriggerExit" : "OnCollisionExit");
			}
			contacts = now;
		}

		// A body that is not kinematic, in scaled time: gravity, its velocity on the axes its
		// constraints leave free and its spin about z; then it is pushed out of each solid box it
		// overlaps, along the free axis of least overlap, and loses its velocity on that axis.
		static void Move(Rigidbody rb, List<Collider> all, Rigidbody[] bodies)
		{
			float dt = FrameTime * timeScale;
			if (rb.isKinematic || dt <= 0f)
				return;
			int frozen = (int)rb.constraints;
			// Drag and mass are not used here, while Unity slows each body by its drag.
			Vector3 v = rb.velocity + (rb.useGravity ? Physics.gravity * dt : Vector3.zero);
			float[] vel = { v.x, v.y, v.z };
			for (int axis = 0; axis < 3; axis++) {
				if ((frozen & (2 << axis)) != 0)
					vel[axis] = 0f;
			}
			Transform t = rb.transform;
			t.position += new Vector3(vel[0], vel[1], vel[2]) * dt;
			// Unity turns a body about all three axes by its angular velocity; this stub turns it
			// only about z.
			if ((rb.constraints & RigidbodyConstraints.FreezeRotationZ) == 0)
				t.Rotate(new Vector3(0f, 0f, rb.angularVelocity.z * dt * 180f / Mathf.PI));
			for (int i = 0; i < all.Count; i++) {
				if ((object)bodies[i] != rb || all[i].isTrigger)
					continue;
				for (int j = 0; j < all.Count; j++) {
					if ((object)bodies[j] == rb || all[j].isTrigger)
						continue;
					Bounds own = all[i].bounds, other = all[j].bounds;
					float[] o = Overlap(own, other);
					int axis = -1;
					for (int a = 0; a < 3; a++) {
						if ((frozen & (2 << a)) == 0 && (axis < 0 || o[a] < o[axis]))
							axis = a;
					}
					if (axis < 0 || Math.Min(o[0], Math.Min(o[1], o[2])) <= 0f)
						continue;
					float[] push = new float[3];
					push[axis] = Axis(own.center, axis) < Axis(other.center, axis) ? -o[axis] : o[axis];
					t.position += new Vector3(push[0], push[1], push[2]);
					// The body alone moves out of the overlap and stops on that axis, with no
					// bounce or friction. Unity's solver shares the push between two moving bodies
					// by mass and applies the colliders' materials.
					vel[axis] = 0f;
				}
			}
			rb.velocity = new Vector3(vel[0], vel[1], vel[2]);
		}

		// How far two boxes overlap on each axis; negative for a gap.
		static float[] Overlap(Bounds a, Bounds b)
		{
			float[] o = new float[3];
			for (int axis = 0; axis < 3; axis++)
				o[axis] = Math.Min(Axis(a.max, axis), Axis(b.max, axis)) - Math.Max(Axis(a.min, axis), Axis(b.min, axis));
			return o;
		}

		static float Axis(Vector3 v, int axis)
		{
			return axis == 0 ? v.x : axis == 1 ? v.y : v.z;
		}

		static long Key(Collider a, Collider b)
		{
			return ((long)a.id << 32) | (uint)b.id;
		}

		static void ContactMessage(Contact c, string message)
		{
			Deliver(c.a, c.b, message, c.trigger);
			Deliver(c.b, c.a, message, c.trigger);
		}

		static void Deliver(Collider self, Collider other, string message, bool trigger)
		{
			if (self.destroyed || other.destroyed)
				return;
			object arg = trigger ? (object)other : new Collision(other);
			List<GameObject> targets = new List<GameObject> { self.gameObject };
			Rigidbody rb = self.attachedRigidbody;
			if (rb != null && rb.gameObject != self.gameObject)
				targets.Add(rb.gameObject);
			foreach (GameObject go in targets) {
				if (go.destroyed || !go.activeInHierarchy)
					continue;
				foreach (Component comp in go.components.ToArray()) {
					MonoBehaviour mb = comp as MonoBehaviour;
					if (mb != null && !mb.destroyed)
						Message(mb, message, arg);
				}
			}
		}
	}
}
